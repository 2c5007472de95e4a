using UnityEngine;

/// <summary>
/// Reads and writes CsaveData on the device (PlayerPrefs, as JSON).
/// </summary>
public class CgameSaveData
{
	private const string		cKey = "gameSaveData";

	/// <summary>
	/// Reads what is kept; nothing kept gives the start values, and data that cannot be read
	/// gives the start values with CsaveData.Error set to broken.
	/// </summary>
	public static void Load()
	{
		string json = PlayerPrefs.GetString( cKey, string.Empty );
		if( string.IsNullOrEmpty( json ) ){
			CsaveData.SetRead( new CsaveData.sData(), CsaveData.eError.non );
			return;
		}
		try {
			CsaveData.SetRead( JsonUtility.FromJson<CsaveData.sData>( json ), CsaveData.eError.non );
		} catch( System.Exception ){
			Debug.LogWarning( "CgameSaveData: the saved data cannot be read" );
			CsaveData.SetRead( new CsaveData.sData(), CsaveData.eError.broken );
		}
	}

	/// <summary>
	/// Writes CsaveData.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetString( cKey, JsonUtility.ToJson( CsaveData.Data ) );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes what is kept.
	/// </summary>
	public static void Delete()
	{
		PlayerPrefs.DeleteKey( cKey );
		PlayerPrefs.Save();
	}
}
