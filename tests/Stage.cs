// The shared frame for the tests: a fresh player, a fresh device folder and the server stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Tests
{
	public abstract class Stage : IDisposable
	{
		protected readonly StubServer.StandInServer Server;
		/// <summary>What the program logged during the test.</summary>
		protected readonly StringWriter _log = new StringWriter();
		private readonly TextWriter _stdout = Console.Out;

		protected Stage()
		{
			Console.SetOut( _log );
			StandInPlayer.Reset();
			// Each test starts as a fresh process would: no box is left from another test.
			CgodBox.Terminate();
			CcharaBox.Terminate();
			CcostumeBox.Terminate();
			CorbBox.Terminate();
			CgiftBox.Terminate();
			CitemBox.Terminate();
			// The list screens' sort and filter choices too (static, as in the game).
			( (System.Collections.IDictionary)typeof( CsortState ).GetField( "_params", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static ).GetValue( null ) ).Clear();
			StandInSettings.DataPath = Path.Combine( Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString( "N" ) );
			Server = StubServer.StandInServer.Start();
			Server.StoreDelivered = UnityEngine.Purchasing.StandInStore.Delivered;
			Host.Scenes.UseServer( Server.Url );
		}

		/// <summary>Runs frames until no request is in flight, as the host does after a command.</summary>
		protected static void Settle(){ Host.Program.Settle(); }

		/// <summary>The log so far, then cleared.</summary>
		protected string Log(){ string log = _log.ToString(); _log.GetStringBuilder().Clear(); return log; }

		/// <summary>The log so far, one line an entry, then cleared.</summary>
		protected string[] LogLines(){ return Log().Split( '\n', StringSplitOptions.RemoveEmptyEntries ).Select( l => l.TrimEnd( '\r' ) ).ToArray(); }

		/// <summary>Boots the game and logs in as the title does: initialize, master data, player info.</summary>
		protected static void BootAndLogIn()
		{
			Host.Scenes.Game();
			Settle();
			Cserver.RequestInitialize();
			Settle();
			Cserver.RequestCheckMasterData();
			Settle();
			Cserver.ReceiveGetPlayerInfo();
			Settle();
		}

		public virtual void Dispose()
		{
			Console.SetOut( _stdout );
			Assert.Empty( StandInPlayer.Exceptions );
			StandInPlayer.Reset();
			Server.Dispose();
		}
	}
}
