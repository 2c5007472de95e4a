// The gacha screens (Cgacha, CgachaList, CgachaResult) as the program joins them: the game booted,
// the player logged in as the title does, the flow opened as the host's `flow` command does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests that drive the gacha flow the way a player would, by sending host commands such as
	/// "flow gacha" and "tap &lt;path&gt;". Each test then reads back what the screen shows from
	/// the host's text dump, and checks the player's holdings and the server's gacha response. A
	/// new instance is built for each test, so every test starts from a reset remembered-gacha
	/// index and a freshly booted, logged-in player. Every tap goes through Run, which lets the
	/// flow play thirty frames, so dialogs, screen changes and server replies have finished before
	/// the next assertion. Two kinds of log line serve as evidence: the flow manager's note that it
	/// cannot open the gacha animation shows that a draw was handed on, and the absence of a
	/// purchase line shows that nothing was bought.
	/// </summary>
	public class GachaTests : Stage
	{

		public GachaTests()
		{
			// The gacha screen keeps the gacha last on show in a static, as the game does: each test starts at the first.
			typeof( Cgacha ).GetField( "_prevGachaIdx", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, 0 );
			BootAndLogIn();
		}


		/// <summary>
		/// After the command, Run settles, plays thirty frames so that opening animations and
		/// dialogs can advance, and settles again, so that anything those frames started is
		/// finished before the caller looks at the screen or the log.
		/// </summary>
		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); StandInPlayer.Frames( 30 ); Settle(); }

		/// <summary>The text a font dummy shows, by the path of its object.</summary>
		private static string Shown( string path )
		{
			// Dump lines read "<path>/font(Clone): <text>". Matching on the whole prefix,
			// separator included, keeps a path from matching a longer sibling path that begins
			// with it. The first such line wins, and the result is null when no line matches.
			string line = Host.Program.Dump().Split( '\n' ).FirstOrDefault( l => l.StartsWith( path + "/font(Clone): " ) );
			// For example, "gacha/menu/current/window/left_count/font(Clone): 300" yields "300".
			// Splitting on '\n' alone can leave a trailing '\r', so it is trimmed off.
			return line == null ? null : line.Substring( path.Length + "/font(Clone): ".Length ).TrimEnd( '\r' );
		}

		/// <summary>What the player holds: free diamonds, characters and items.</summary>
		private static (int dia, int gods, int items) Held()
		{
			// Only item 130001 is counted among items. The value is a tuple, so one equality check
			// can compare all three counts at once.
			return ( CuserStatus.GetUserData().freeDia, CgodBox.Instance.GetParamCount(), CitemBox.Instance.GetItemNum( 130001 ) );
		}

		private const string Buy = "gacha/menu/buy/";
		private const string Window = "gacha/menu/current/window/";
		/// <summary>
		/// Button 0 of the gacha dialog is the one that confirms. Button 1, tapped in the refusal
		/// test, declines.
		/// </summary>
		private const string Yes = "tap gacha/dlg/btn0/btn_dlg";

		[Fact]
		public void OneDrawIsConfirmedThenPaidDrawnIntoTheBoxesAndHandedToTheAnimation()
		{
			Run( "flow gacha" );
			// Before any draw, the window counts read 300 and 200, and the left button offers one
			// draw for 30.
			Assert.Equal( new[] { "300", "200", "1", "30", "10", "300" },
				new[] { Window + "left_count", Window + "right_count", Buy + "left/buy_button/draws", Buy + "left/buy_button/price", Buy + "right/buy_button/draws", Buy + "right/buy_button/price" }.Select( Shown ) );
			var before = Held();

			Run( "tap " + Buy + "left/buy_button" );
			// The purchase waits on the confirmation. The null-conditional lets this check pass
			// whether the appear list is missing or empty.
			Assert.Null( Cserver.gachaResponse.gachaAppearData?.FirstOrDefault() );
			Run( Yes );

			var after = Held();
			// A confirmed single draw takes 30 free diamonds, the price shown on the left button.
			Assert.Equal( before.dia - 30, after.dia );
			Assert.Equal( "170", Shown( Window + "right_count" ) );
			Assert.Single( Cserver.gachaResponse.gachaAppearData );
			// A single prize is either one more character or three more of item 130001, so either
			// change satisfies this check.
			Assert.True( after.gods == before.gods + 1 || after.items == before.items + 3 );
			// The flow then asks for the gacha animation. The flow manager logs that it cannot
			// open that screen, and that log line is the evidence that the draw was handed on.
			Assert.Contains( "CflowManager: gacha_anim is not part of this build", Log() );
		}

		[Fact]
		public void ADrawRememberedPastTheEndOfAShorterListOpensOnTheFirst()
		{
			// An index of 5 is past the end of the gacha list. The screen falls back to the first
			// gacha, which the next line confirms by its one-draw price of 30.
			typeof( Cgacha ).GetField( "_prevGachaIdx", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).SetValue( null, 5 );
			Run( "flow gacha" );
			Assert.Equal( new[] { "1", "30" }, new[] { Buy + "left/buy_button/draws", Buy + "left/buy_button/price" }.Select( Shown ) );
		}

		[Fact]
		public void SayingNoToTheConfirmationSpendsNothingAndTheButtonsWorkAgain()
		{
			Run( "flow gacha" );
			var before = Held();
			Run( "tap " + Buy + "right/buy_button" );
			Run( "tap gacha/dlg/btn1/btn_dlg" );
			Assert.Equal( before, Held() );
			// Declining sends no purchase request, so no purchase_gacha line appears in the log.
			Assert.DoesNotContain( "purchase_gacha", Log() );

			Run( "tap " + Buy + "right/buy_button" );
			Run( Yes );
			Assert.Equal( before.dia - 200, Held().dia );
			// The same button still works after a refusal: ten draws cost 200 diamonds and bring
			// back ten appear entries.
			Assert.Equal( 10, Cserver.gachaResponse.gachaAppearData.Count );
		}

		[Fact]
		public void TheArrowsTurnRoundTheEndsAndAFreeDrawGoesWithoutAsking()
		{
			Run( "flow gacha" );
			// Pressing the left arrow from the first gacha wraps round to the last one, a one-draw
			// gacha on the centre button with a price of 0.
			Run( "tap gacha/menu/arrow_left/button" );
			Assert.Equal( "1", Shown( Buy + "center/buy_button/draws" ) );
			Assert.Equal( "0", Shown( Buy + "center/buy_button/price" ) );
			var before = Held();

			// No confirmation tap follows: at price 0 the draw is made at once and no diamonds are
			// spent.
			Run( "tap " + Buy + "center/buy_button" );
			Assert.Equal( before.dia, Held().dia );
			Assert.Single( Cserver.gachaResponse.gachaAppearData );
			Assert.Contains( "CflowManager: gacha_anim is not part of this build", Log() );
		}

		[Fact]
		public void TheLineUpButtonOpensTheListOfTheGachaOnShowWithItsRates()
		{
			Run( "flow gacha" );
			Run( "tap gacha/list/button" );
			// God 101 is on the line-up twice, at 30 and 7: its row shows its first entry's rate.
			Assert.Equal( new[] { "30%", "20%", "10%", "3%", "30%" },
				Enumerable.Range( 0, 5 ).Select( i => Shown( "gacha_list/list/rows/r" + i + "/lineup_row/rate" ) ) );
			// The fourth row carries a four-star rarity.
			Assert.Equal( "****", Shown( "gacha_list/list/rows/r3/lineup_row/star" ) );
		}

		[Fact]
		public void TheLongLineUpScrollsAndEachRowShowsItsOwnPrizesKindIcons()
		{
			Run( "flow gacha" );
			Run( "tap gacha/menu/arrow_left/button" );
			Run( "tap gacha/list/button" );
			// A scroll offset of 160 moves the list down, and the two frames that follow let the
			// rows refill from the new position.
			GameObject.Find( "gacha_list/list" ).GetComponent<CguiGlAll>().Offset = 160f;
			StandInPlayer.Frames( 2 );
			// Two rows down, the last row shows the tenth prize: god 106, of kind 1.
			Assert.Equal( "1", Shown( "gacha_list/list/rows/r7/lineup_row/lv" ) );
			// The kind icon's sprite is kept in a private field, so it is read through reflection
			// and checked by its resource name.
			Sprite rui = (Sprite)typeof( mt.ae.CmtAELayer ).GetField( "_sprite", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance )
				.GetValue( GameObject.Find( "gacha_list/list/rows/r7/lineup_row/rui0" ).GetComponent<mt.ae.CmtAELayer>() );
			Assert.Equal( "file/6101", rui?.name );
		}

		[Fact]
		public void AnItemPrizeTileShowsTheQuantityTheServerGave()
		{
			int[] ids = { 130001, 130002, 80001 };
			Run( "flow gacha" );
			// The right arrow moves to the gacha whose centre button draws from these three items,
			// so the sum over all three ids catches whichever one was won.
			Run( "tap gacha/menu/arrow_right/button" );
			int[] before = ids.Select( id => CitemBox.Instance.GetItemNum( id ) ).ToArray();
			Run( "tap " + Buy + "center/buy_button" );
			Run( Yes );
			int gained = ids.Select( ( id, i ) => CitemBox.Instance.GetItemNum( id ) - before[ i ] ).Sum();
			Run( "flow gacha_result" );
			// A gain above 1 shows that the tile's "x" count carries the quantity the server gave
			// rather than a single unit.
			Assert.True( gained > 1 );
			Assert.Equal( "x" + gained, Shown( "gacha_result/result/tiles/t0/reward_tile/count" ) );
		}

		[Fact]
		public void TheResultShowsWhatWasDrawnAndDrawsAgainFromThere()
		{
			Run( "flow gacha" );
			Run( "tap " + Buy + "left/buy_button" );
			Run( Yes );
			// The first prize is taken before the result screen opens, so that the tile can be
			// checked against what was actually drawn.
			var drawn = Cserver.gachaResponse.gachaAppearData[ 0 ].rewardData;
			Run( "flow gacha_result" );
			// A character tile shows "Lv.1", while an item tile shows an empty level.
			Assert.Equal( drawn.godId != 0 ? "Lv.1" : "", Shown( "gacha_result/result/tiles/t0/reward_tile/lv" ) );
			// Null means the dump has no level line for a second tile: one draw makes exactly one
			// tile.
			Assert.Null( Shown( "gacha_result/result/tiles/t1/reward_tile/lv" ) );
			var before = Held();

			Run( "tap gacha_result/result/buy/left/buy_button" );
			// The result screen has its own confirmation dialog, so its button 0 is tapped here
			// instead of the gacha screen's.
			Run( "tap gacha_result/dlg/btn0/btn_dlg" );
			Assert.Equal( before.dia - 30, Held().dia );
			Assert.Contains( "CflowManager: gacha_anim is not part of this build", Log() );
		}

		[Fact]
		public void ADrawThePlayerCannotPayForIsRefusedAndTheScreenStaysToDrawAgain()
		{
			Run( "flow gacha" );
			Run( "tap " + Buy + "right/buy_button" );
			Run( Yes );
			Run( "flow gacha" );
			// Calling Log here throws away the log so far, so the checks below see only what the
			// second ten-draw does.
			Log();
			Assert.Equal( "200", Shown( Window + "left_count" ) );

			Run( "tap " + Buy + "right/buy_button" );
			Run( Yes );
			// The second ten-draw is refused: the count stays at 200 and no gacha animation is
			// requested.
			Assert.Equal( "200", Shown( Window + "left_count" ) );
			string log = Log();
			Assert.DoesNotContain( "gacha_anim", log );

			Run( "tap " + Buy + "left/buy_button" );
			Run( Yes );
			// The screen stays usable after the refusal: a single draw goes through, the count
			// drops by 30 to 170, and the animation is requested.
			Assert.Equal( "170", Shown( Window + "left_count" ) );
			Assert.Contains( "CflowManager: gacha_anim is not part of this build", Log() );
		}
	}
}
