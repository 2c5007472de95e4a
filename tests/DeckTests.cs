// The deck edit, opened with the flow manager as the host's `flow` does, over the server stand-in,
// after a login as the title does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DeckTests : Stage
	{

		public DeckTests()
		{
			BootAndLogIn();
			// Deck number, next flow and chosen god are static, so each test starts from deck 0
			// with no next flow and no chosen god.
			CgameStatus.deckNo = 0;
			CmenuStatus.NextFlow = eFlowList.non;
			CmenuStatus.SelectGodBoxUniqueID = 0;
		}

		public override void Dispose()
		{
			CgameStatus.deckNo = 0;
			CmenuStatus.SelectDeckGodIdx = 0;
			CmenuStatus.SelectGodBoxUniqueID = 0;
			// The tutorial test sets a helper; clearing it keeps it from leaking into the next
			// test.
			CmenuStatus.SelectHelperCp = null;
			base.Dispose();
		}

		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); }

		private static string Text( string path )
		{
			return GameObject.Find( path ).GetComponentInChildren<UnityEngine.UI.Text>().text;
		}

		/// <summary>
		/// Asks the server for the deck list again, so that CdeckStatus shows what the server kept.
		/// </summary>
		private static Cdeck ServerDeck( int deckNo )
		{
			// Fetching the list again means the asserts check what the server kept, not values the
			// screen only set locally.
			Cserver.ReceiveDeckList();
			Settle();
			return CdeckStatus.GetDeck( deckNo );
		}

		[Fact]
		public void InTheTutorialsConfirmTheChosenDeckShowsAlone()
		{
			CgameStatus.deckNo = 1;
			// With a tutorial id set and a helper chosen, only the chosen deck (number 1, shown as
			// "Deck 2") is listed, hence "1/1" instead of "x/10".
			CuserStatus.GetUserData().tutorialID = 1;
			CmenuStatus.SelectHelperCp = CcharaBox.Instance.GetParam( 0 );
			Run( "flow deck_edit" );
			Assert.Equal( "Deck 2", Text( "deck_edit/all/name" ) );
			Assert.Equal( "1/1", Text( "deck_edit/all/no" ) );
		}

		[Fact]
		public void TheDeckEditShowsTheDeckAndThePadTurnsIt()
		{
			Run( "flow deck_edit" );
			Assert.Equal( "Deck 1", Text( "deck_edit/all/name" ) );
			Assert.Equal( "MAIN", Text( "deck_edit/all/main" ) );
			Assert.Equal( "Mina", Text( "deck_edit/all/chara0/name" ) );
			Assert.Equal( "Aurora", Text( "deck_edit/all/god0/name" ) );

			Run( "tap deck_edit/right" );
			Assert.Equal( "Deck 2", Text( "deck_edit/all/name" ) );
			Assert.Equal( "2/10", Text( "deck_edit/all/no" ) );
			// The main mark is empty for any deck other than the main one.
			Assert.Equal( "", Text( "deck_edit/all/main" ) );
		}

		[Fact]
		public void MainMakesTheDeckOnShowTheMainDeck()
		{
			Run( "flow deck_edit" );
			Run( "tap deck_edit/right" );
			Run( "tap deck_edit/all/main_btn" );
			Assert.Equal( "MAIN", Text( "deck_edit/all/main" ) );
			Assert.Equal( 1, CuserStatus.GetUserData().mainDeck );
			ServerDeck( 1 );
			// After a fresh fetch the main deck is still 1, so the choice was sent to the server.
			Assert.Equal( 1, CuserStatus.GetUserData().mainDeck );
		}

		[Fact]
		public void TheNameButtonRenamesTheDeckCutToTenCharacters()
		{
			Run( "flow deck_edit" );
			Run( "tap deck_edit/all/name_btn" );
			Run( "type Morning Stars" );
			Run( "frames 10" );
			// "Morning Stars" has 13 characters; the first ten, "Morning St", are shown and kept
			// by the server.
			Assert.Equal( "Morning St", Text( "deck_edit/all/name" ) );
			Assert.Equal( "Morning St", ServerDeck( 0 ).teamName );
		}

		[Fact]
		public void PickingACharacterPutsItInTheSlotAndOneAlreadyInTheDeckSwaps()
		{
			Run( "flow deck_edit" );
			Run( "tap deck_edit/all/chara0" );
			Run( "tap deck_edit/chara_select/list/row3" );
			Run( "frames 10" );
			// Row 3 is the character with uniqueID 10, so slot 0 goes from 7 to 10.
			Assert.Equal( 10L, ServerDeck( 0 ).units[ 0 ].charaNo );

			Run( "tap deck_edit/all/chara1" );
			Run( "tap deck_edit/chara_select/list/row3" );
			Run( "frames 10" );
			Cdeck deck = ServerDeck( 0 );
			// Picking 10 again for slot 1, where 8 sat, swaps them: 8, 10, 9 rather than 10 twice.
			Assert.Equal( new long[] { 8, 10, 9 }, new[] { deck.units[ 0 ].charaNo, deck.units[ 1 ].charaNo, deck.units[ 2 ].charaNo } );
		}

		[Fact]
		public void AGodPickedInTheGodBoxComesBackIntoItsSlot()
		{
			Run( "flow deck_edit" );
			Run( "tap deck_edit/all/god0" );
			Run( "frames 60" );
			Run( "tap god_box/box/list/row4" );
			Run( "tap god_box/god_status_mini/deck" );
			Run( "frames 60" );
			long god = CmenuStatus.SelectGodBoxUniqueID;
			// The slot started with god 7, so a different id shows the pick in the god box
			// replaced it.
			Assert.NotEqual( 7L, god );
			Assert.Equal( "Deck 1", Text( "deck_edit/all/name" ) );
			Assert.Equal( CgodBox.Instance.GetParam( god ).name, Text( "deck_edit/all/god0/name" ) );
			Assert.Equal( god, ServerDeck( 0 ).units[ 0 ].godNo );
		}

		[Fact]
		public void MainOnTheMainDeckAndAnUnchangedNameSendNothing()
		{
			Run( "flow deck_edit" );
			Run( "tap deck_edit/all/main_btn" );
			Run( "tap deck_edit/all/name_btn" );
			Run( "type Deck 1" );
			Run( "frames 10" );
			// Main on the deck that is already main and a name typed unchanged send neither
			// request.
			Assert.DoesNotContain( "deck/set_main", _log.ToString() );
			Assert.DoesNotContain( "deck/set_name", _log.ToString() );
			Assert.Equal( "Deck 1", Text( "deck_edit/all/name" ) );

			// The screen answers again after the keyboard.
			Run( "tap deck_edit/right" );
			// The pad still turns the deck after the keyboard closes.
			Assert.Equal( "Deck 2", Text( "deck_edit/all/name" ) );
		}
	}
}
