using mt.ae;
using UnityEngine;

/// <summary>
/// AE用のボタン制御.
/// </summary>
public class CguiButton : CguiAe
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CguiButton()
	{
	}
}
