/// <summary>
/// フォントのアンカー（TextAnchorと同じ並び）
/// </summary>
public enum eFontAnchor
{
	ul,		// 左上
	uc,		// 上
	ur,		// 右上
	ml,		// 左
	mc,		// 中央
	mr,		// 右
	ll,		// 左下
	lc,		// 下
	lr,		// 右下
}
