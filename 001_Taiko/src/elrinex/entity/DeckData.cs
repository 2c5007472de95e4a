using System;

namespace elrinex.entity
{
	/// <summary>
	/// One deck: three gods and three students by unique id.
	/// </summary>
	[Serializable]
	public class DeckData
	{
		public int deckNo;
		public string name;
		public bool mainFlag;
		public long[] userGodIds;
		public long[] userStudentIds;
	}
}
