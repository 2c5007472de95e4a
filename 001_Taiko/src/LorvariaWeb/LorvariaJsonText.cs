using System;

namespace LorvariaWeb
{
	/// <summary>
	/// 購入レシートのテキスト（JsonUtilityで書いて送る）
	/// </summary>
	[Serializable]
	public class LorvariaJsonText
	{
	}
}
