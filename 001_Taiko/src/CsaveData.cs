/// <summary>
/// What the game keeps on the device between runs. CgameSaveData reads it; each change is
/// written back at once.
/// </summary>
public class CsaveData
{
	/// <summary>
	/// How the last read went.
	/// </summary>
	public enum eError
	{
		non,		// read, or nothing was saved yet
		broken,		// the saved data could not be read
	}

	/// <summary>
	/// The values, as they are written.
	/// </summary>
	[System.Serializable]
	public class sData
	{
		public int			count;
		public bool			shop;
		public int			agreementVer;
		public bool			pushRegister;
		public bool			pushCheck;
	}

	private static sData		_data = new sData();
	private static eError		_error = eError.non;

	/// <summary>
	/// How the last read went.
	/// </summary>
	public static eError Error
	{
		get { return _error; }
	}

	/// <summary>
	/// How many times the player has gone from a box or a deck to training.
	/// </summary>
	public static int count
	{
		get { return _data.count; }
		set { _data.count = value; CgameSaveData.Save(); }
	}

	/// <summary>
	/// Whether the player has bought in the shop.
	/// </summary>
	public static bool Shop
	{
		get { return _data.shop; }
		set { _data.shop = value; CgameSaveData.Save(); }
	}

	/// <summary>
	/// The version of the terms of use that the player has agreed to.
	/// </summary>
	public static int AgreementVer
	{
		get { return _data.agreementVer; }
		set { _data.agreementVer = value; CgameSaveData.Save(); }
	}

	/// <summary>
	/// Whether the device is registered for push notifications.
	/// </summary>
	public static bool PushRegister
	{
		get { return _data.pushRegister; }
		set { _data.pushRegister = value; CgameSaveData.Save(); }
	}

	/// <summary>
	/// Whether the player has been asked about push notifications.
	/// </summary>
	public static bool PushCheck
	{
		get { return _data.pushCheck; }
		set { _data.pushCheck = value; CgameSaveData.Save(); }
	}

	/// <summary>
	/// Puts every value back to its start and writes them.
	/// </summary>
	public static void Initialize()
	{
		_data = new sData();
		CgameSaveData.Save();
	}

	/// <summary>
	/// Removes what is kept on the device (after the player's data has moved to another device).
	/// </summary>
	public static void Clear()
	{
		_data = new sData();
		CgameSaveData.Delete();
	}

	/// <summary>
	/// The values, for CgameSaveData.
	/// </summary>
	public static sData Data
	{
		get { return _data; }
	}

	/// <summary>
	/// Takes what CgameSaveData has read.
	/// </summary>
	public static void SetRead( sData data, eError error )
	{
		_data = data;
		_error = error;
	}
}
