// The summon area top (ikesu_top), opened with the flow manager as the host's `flow` does, over the
// server stand-in, after a login as the title does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class IkesuTests : Stage
	{

		public IkesuTests()
		{
			BootAndLogIn();
			CmenuStatus.ikesuTopId = 0;
			CmenuStatus.ikesuType = 0;
		}

		public override void Dispose()
		{
			CmenuStatus.ikesuTopId = 0;
			CmenuStatus.ikesuType = 0;
			base.Dispose();
		}

		private static void Run( string command ){ Host.Program.Run( command, null ); Settle(); }

		private static string Text( string path )
		{
			return GameObject.Find( path ).GetComponentInChildren<UnityEngine.UI.Text>().text;
		}

		[Fact]
		public void TheAreaTopShowsTheServersAreasAndAsksForTheirBanners()
		{
			Run( "flow ikesu_top" );
			StandInPlayer.Frames( 3 );

			Assert.Equal( "Area 1", Text( "ikesu_top/top/list/area0" ) );
			Assert.Equal( "Area 2", Text( "ikesu_top/top/list/area1" ) );
			Assert.Equal( "Area 3", Text( "ikesu_top/top/list/area2" ) );
			Assert.Null( GameObject.Find( "ikesu_top/top/list/area3" ) );
			Assert.Contains( "/banner/ikesu_get SUCCESS", _log.ToString() );
			Assert.True( GameObject.Find( "ikesu_top/top/banner" ).activeInHierarchy );
			// Past the tutorial the schedule shows too.
			Assert.True( GameObject.Find( "ikesu_top/schedule" ).activeInHierarchy );
		}

		[Fact]
		public void ATapOnAnAreaAsksForTheSummonWhichIsNotInThisBuild()
		{
			Run( "flow ikesu_top" );
			StandInPlayer.Frames( 3 );

			// The area's button and the scroll pad behind it each have their own input gate, so both
			// see the same touch: one tap names both.
			Run( "tap ikesu_top/top/list/area1 ikesu_top/pad" );
			Run( "frames 30" );

			Assert.Equal( 2, CmenuStatus.ikesuType );
			Assert.Contains( "CflowManager: ikesu is not part of this build", _log.ToString() );
			Assert.DoesNotContain( "CikesuTop: Term", _log.ToString() );
			Assert.Equal( "Area 2", Text( "ikesu_top/top/list/area1" ) );
		}

		[Fact]
		public void TheScheduleOpensItsCoverWhichClosesBackToTheListOrGoesOnToTheSummon()
		{
			Run( "flow ikesu_top" );
			StandInPlayer.Frames( 3 );

			Run( "tap ikesu_top/schedule" );
			Run( "frames 30" );
			Run( "tap ikesu_top/ikesu_schedule/boss" );
			Run( "frames 30" );
			// No boss in the enemy box: the boss button leaves the cover as it is.
			Run( "tap ikesu_top/ikesu_schedule/close" );
			Run( "frames 60" );
			Assert.Null( GameObject.Find( "ikesu_top/ikesu_schedule/close" ) );
			Run( "tap ikesu_top/top/list/area1 ikesu_top/pad" );
			Run( "frames 30" );
			Assert.Equal( 2, CmenuStatus.ikesuType );

			Run( "flow ikesu_top" );
			StandInPlayer.Frames( 3 );
			Log();
			Run( "tap ikesu_top/schedule" );
			Run( "frames 30" );
			Run( "tap ikesu_top/ikesu_schedule/ikesu" );
			Run( "frames 60" );
			Assert.Contains( "CflowManager: ikesu is not part of this build", _log.ToString() );
		}
	}
}
