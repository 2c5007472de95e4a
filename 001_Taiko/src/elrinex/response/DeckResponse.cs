using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the deck requests.
	/// </summary>
	[Serializable]
	public class DeckResponse : ResponseBase
	{
		public List<DeckData> deckData;	// the decks
	}
}
