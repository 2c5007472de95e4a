/// <summary>
/// One entry of CitemBox.RequestItem's list: an item and how many are held.
/// </summary>
public struct sItem
{
	public int itemID;		//!<ItemMasterData id
	public int count;		//!<所持数
}
