/// <summary>
/// Constants shared by several screens.
/// </summary>
public class CcommonDefine
{
	// ソートの種類 (the keys of the sort window; each one distinct)
	public const int SORT_ID = 0;			//!<入手順
	public const int SORT_STAR = 1;			//!<星の多い順
	public const int SORT_RARELITY = 2;		//!<レアリティの低い順
	public const int SORT_ELEMENT = 3;		//!<属性順
	public const int SORT_STR = 4;			//!<攻撃力順
	public const int SORT_COOPSTR = 5;		//!<支援攻撃力順
	public const int SORT_HP = 6;			//!<HP順
	public const int SORT_DEF = 7;			//!<防御順
	public const int SORT_SPEED = 8;		//!<速さ順
	public const int SORT_RARER = 9;		//!<種族特効順
	public const int SORT_LV = 10;			//!<レベル順
	public const int SORT_MOVETYPE = 11;	//!<移動タイプ順
	public const int SORT_ORDERNO = 12;		//!<図鑑順
}
