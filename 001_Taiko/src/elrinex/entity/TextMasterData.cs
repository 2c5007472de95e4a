using System;

namespace elrinex.entity
{
	/// <summary>
	/// One UI text (master table); Cserver.GetMasterTextText reads it.
	/// </summary>
	[Serializable]
	public class TextMasterData
	{
		public int id;
		public string text;
	}
}
