// The rules the screens rest on: the boxes' lookups, filters and sort keys, the params' derived
// values, the decks and the AP that recovers over time.
using Xunit;

namespace Tests
{
	public class BoxTests : Stage
	{
		public BoxTests()
		{
			CcharaBox.Initialize();
			CgodBox.Initialize();
			CuserStatus.Initialize();
		}


		/// <summary>The master tables from the stand-in, as the title screen receives them.</summary>
		private static void LoadMasters()
		{
			Cserver.RequestCheckMasterData();
			Settle();
			Assert.True( Cserver.IsSuccess );
		}

		private static CcharaParam Chara( long uniqueID, int charaID )
		{
			CcharaParam cp = new CcharaParam();
			cp.uniqueID = uniqueID;
			cp.charaID = charaID;
			CcharaBox.Instance.AddParam( cp, uniqueID );
			return cp;
		}

		[Fact]
		public void SortBoxFindsByIdAndByPosition()
		{
			CcharaParam c30 = Chara( 30, 3 ), c10 = Chara( 10, 1 ), c20 = Chara( 20, 2 );
			CcharaBox box = CcharaBox.Instance;

			// Until a sort, positions follow the order of adding; ids find their own param.
			Assert.Same( c10, box.GetParam( 1 ) );
			Assert.Same( c20, box.GetParam( 20L ) );
			Assert.Null( box.GetParam( 99L ) );
			Assert.Equal( 20L, box.CheckChara( 2 ) );
			Assert.Equal( 0L, box.CheckChara( 9 ) );

			box.Sort( (int)CcharaBox.eSort.id, eSortOrder.ascending );
			Assert.Equal( new[] { c10, c20, c30 }, new[] { box.GetParam( 0 ), box.GetParam( 1 ), box.GetParam( 2 ) } );
			box.Sort( (int)CcharaBox.eSort.id, eSortOrder.descending );
			Assert.Equal( new[] { c30, c20, c10 }, new[] { box.GetParam( 0 ), box.GetParam( 1 ), box.GetParam( 2 ) } );

			// A param added under an id already held takes the old one's place.
			CcharaParam again = new CcharaParam();
			again.uniqueID = 20;
			box.AddParam( again, 20 );
			Assert.Equal( 3, box.GetParamCount() );
			Assert.Same( again, box.GetParam( 1 ) );
			Assert.Same( again, box.GetParam( 20L ) );
		}

		/// <summary>
		/// Five gods ranked by a key chain (primary, second, third, then orderNo): g0 wins the primary
		/// key and loses every later one, g1 ties the primary and wins the second, and so on, so only
		/// the right chain puts them in order g0..g4. Keys off the chain tie. Master rows of the
		/// stand-in: rarity id = stars; god 101 (order 1, move 1), 102 (2, 1), 105 (5, 1), 106 (6, 2);
		/// attack 1 hits once; ability 7001 and 7002 are rui abilities.
		/// </summary>
		private static CgodParam[] RankedGods( int[] chain )
		{
			int[] godID = { 106, 105, 105, 101, 102 };
			CgodParam[] gods = new CgodParam[ 5 ];
			for( int i = 0; i < 5; i++ ){
				CgodParam gp = new CgodParam();
				gp.uniqueID = 50 - i * 10;
				gp.godID = godID[ i ];
				gp.godRarityID = 2;
				gp.elementID = 2;
				gp.str = new int[] { 200, 200 };
				gp.strID = 1;
				gp.coopStrID = 1;
				gp.hp = 200;
				gp.def = 200;
				gp.throwSpeed = 2f;
				gp.lv = 20;
				gp.abilityID = new int[ 0 ];
				for( int j = 0; j < chain.Length; j++ ){
					// Rank 0 wins on this key, 1 ties among the later gods, 2 loses.
					int rank = i < j ? 2 : ( i == j ? 0 : 1 );
					int better = 3 - rank;		// 3, 2, 1 for keys where more wins
					switch( chain[ j ] ){
					case CcommonDefine.SORT_STAR:		gp.godRarityID = new[] { 4, 3, 1 }[ rank ]; break;
					case CcommonDefine.SORT_RARELITY:	gp.godRarityID = new[] { 1, 2, 4 }[ rank ]; break;
					case CcommonDefine.SORT_ELEMENT:	gp.elementID = rank + 1; break;
					case CcommonDefine.SORT_STR:		gp.str[ 0 ] = better * 100; break;
					case CcommonDefine.SORT_COOPSTR:	gp.str[ 1 ] = better * 100; break;
					case CcommonDefine.SORT_HP:			gp.hp = better * 100; break;
					case CcommonDefine.SORT_DEF:		gp.def = better * 100; break;
					case CcommonDefine.SORT_SPEED:		gp.throwSpeed = better; break;
					case CcommonDefine.SORT_LV:			gp.lv = better * 10; break;
					case CcommonDefine.SORT_RARER:		gp.abilityID = new[] { new[] { 7001 }, new[] { 7002 }, new int[ 0 ] }[ rank ]; break;
					}
				}
				gods[ i ] = gp;
			}
			return gods;
		}

		/// <summary>Fills the box in reverse, sorts by key through the list screen's state and reads the order.</summary>
		private static CgodParam[] SortedBy( CgodParam[] gods, int key )
		{
			for( int i = gods.Length - 1; i >= 0; i-- ){
				CgodBox.Instance.AddParam( gods[ i ], gods[ i ].uniqueID );
			}
			CsortParam state = CsortState.GetParam( CsortState.eType.god_list );
			state.filterEleTable = new bool[] { true, false, false, false, false };
			state.filterAbiTable = new bool[] { true, false, false };
			state.sortTable = new int[] { key };
			state.sortNo = 0;
			CgodBox.Instance.GodUpdateSort();
			CgodParam[] sorted = new CgodParam[ CgodBox.Instance.GetParamCount() ];
			for( int i = 0; i < sorted.Length; i++ ){
				sorted[ i ] = CgodBox.Instance.GetParam( i );
			}
			return sorted;
		}

		[Theory]
		[InlineData( CcommonDefine.SORT_STAR, CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_LV )]
		[InlineData( CcommonDefine.SORT_RARELITY, CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_LV )]
		[InlineData( CcommonDefine.SORT_HP, CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_STAR )]
		[InlineData( CcommonDefine.SORT_SPEED, CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_STAR )]
		[InlineData( CcommonDefine.SORT_MOVETYPE, CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_STAR )]
		[InlineData( CcommonDefine.SORT_ELEMENT, CcommonDefine.SORT_STAR, CcommonDefine.SORT_LV )]
		[InlineData( CcommonDefine.SORT_STR, CcommonDefine.SORT_STAR, CcommonDefine.SORT_LV )]
		[InlineData( CcommonDefine.SORT_RARER, CcommonDefine.SORT_STAR, CcommonDefine.SORT_LV )]
		public void GodSortKeyBreaksTiesBySecondThirdThenOrderNo( int key, int second, int third )
		{
			LoadMasters();
			CgodParam[] gods = RankedGods( new[] { key, second, third } );
			Assert.Equal( gods, SortedBy( gods, key ) );
		}

		[Fact]
		public void GodSortByIdOrOrderNoUsesThatKeyAlone()
		{
			LoadMasters();
			CgodParam[] gods = RankedGods( new int[ 0 ] );	// orderNo 6, 5, 5, 1, 2
			Assert.Equal( new[] { gods[ 4 ], gods[ 3 ], gods[ 2 ], gods[ 1 ], gods[ 0 ] }, SortedBy( gods, CcommonDefine.SORT_ID ) );
			CgodParam[] byOrder = SortedBy( gods, CcommonDefine.SORT_ORDERNO );
			Assert.Equal( new[] { gods[ 3 ], gods[ 4 ] }, new[] { byOrder[ 0 ], byOrder[ 1 ] } );
			Assert.Same( gods[ 0 ], byOrder[ 4 ] );
		}

		private static CgodParam God( long uniqueID, int elementID, params int[] abilityID )
		{
			CgodParam gp = new CgodParam();
			gp.uniqueID = uniqueID;
			gp.godID = 101;
			gp.godRarityID = 1;
			gp.elementID = elementID;
			gp.abilityID = abilityID;
			CgodBox.Instance.AddParam( gp, uniqueID );
			return gp;
		}

		[Fact]
		public void GodFilterKeepsCheckedElementsAndRuiKinds()
		{
			LoadMasters();
			CgodParam a = God( 1, 1, 7001 ), b = God( 2, 2, 7002 ), c = God( 3, 3, 7003, 7002 ), d = God( 4, 1 );
			CgodBox box = CgodBox.Instance;
			bool[] allKinds = { true, false, false }, kind2 = { false, false, true }, kind1 = { false, true, false };
			bool[] elements1and3 = { false, true, false, true }, allElements = { true, false, false, false };

			Assert.Equal( 3, box.UpdateFilterNum( elements1and3, allKinds ) );
			Assert.Equal( 1, box.UpdateFilterNum( elements1and3, kind2 ) );
			Assert.Equal( 1, box.UpdateFilterNum( allElements, kind1 ) );

			// The list screen keeps only what its state lets through; the dictionary's state is its own.
			CsortParam list = CsortState.GetParam( CsortState.eType.god_list );
			list.filterEleTable = elements1and3;
			list.filterAbiTable = kind2;
			list.sortTable = new int[] { CcommonDefine.SORT_ID };
			list.sortNo = 0;
			box.GodUpdateSort();
			Assert.Same( c, box.GetParam( 0 ) );
			Assert.Null( box.GetParam( 1 ) );
			Assert.Equal( 4, box.GetParamCount() );

			CsortParam dic = CsortState.GetParam( CsortState.eType.god_dictionary );
			dic.filterEleTable = allElements;
			dic.filterAbiTable = allKinds;
			dic.sortTable = new int[] { CcommonDefine.SORT_ID };
			dic.sortNo = 0;
			box.GodUpdateSortDic();
			Assert.Equal( new[] { a, b, c, d }, new[] { box.GetParam( 0 ), box.GetParam( 1 ), box.GetParam( 2 ), box.GetParam( 3 ) } );
		}

		[Fact]
		public void ItemBoxListsOneCategoryAndCountsAnyItem()
		{
			LoadMasters();
			CitemBox.Initialize();
			CitemBox box = CitemBox.Instance;
			box.Clear();
			foreach( long[] held in new[] { new long[] { 130002, 3 }, new long[] { 80001, 2 }, new long[] { 130001, 10 } } ){
				CitemParam param = new CitemParam();
				param.itemID = held[ 0 ];
				param.count = (int)held[ 1 ];
				box.AddParam( param );
			}
			Assert.Equal( 1, box.RequestItem( CitemBox.eCategory.mat_mix ) );
			Assert.Equal( 130001, box.GetItem( 0 ).itemID );
			Assert.Equal( 10, box.GetItem( 0 ).count );
			Assert.Equal( 0, box.RequestItem( CitemBox.eCategory.ticket_god ) );
			// Counts do not depend on the latest list.
			Assert.Equal( 2, box.GetItemNum( 80001 ) );
			Assert.Equal( 0, box.GetItemNum( 10001 ) );
			Assert.Null( box.GetParam( 10001 ) );
		}

		/// <summary>maxAp 10 and the server's AP, seconds to the next point and to full.</summary>
		private static void ServerAp( int ap, int nextRecSec, int allRecSec )
		{
			CuserData ud = CuserStatus.GetUserData();
			ud.maxAp = 10;
			ud.currentAp = ap;
			CuserStatus.SetAp( ap, nextRecSec, allRecSec );
		}

		[Fact]
		public void ApRecoversOnePointPerIntervalUpToMax()
		{
			// 4 points missing: after the next point at 120 s, the other 3 share 900-120 s, 260 s each.
			ServerAp( 6, 120, 900 );
			Assert.Equal( 260000, CuserStatus.ApRecMilliSec );
			Assert.Equal( 6, CuserStatus.Ap );
			// The next point is shown one second later than the server's countdown.
			Assert.InRange( CuserStatus.ApRest, 120000, 121000 );
			Assert.InRange( CuserStatus.AllRecRest, 899, 900 );

			// Spending 3 shows at once, and full recovery is 3 intervals further off.
			CuserStatus.GetUserData().currentAp = 3;
			CuserStatus.Calc();
			Assert.Equal( 3, CuserStatus.Ap );
			Assert.InRange( CuserStatus.AllRecRest, 899 + 780, 900 + 780 );

			// With one point missing its whole time to full is the interval; at max nothing recovers.
			ServerAp( 9, 50, 50 );
			Assert.Equal( 50000, CuserStatus.ApRecMilliSec );
			Assert.InRange( CuserStatus.ApRest, 50000, 51000 );
			ServerAp( 10, 0, 0 );
			Assert.Equal( 10, CuserStatus.Ap );
			Assert.Equal( 0, CuserStatus.ApRest );
		}
	}
}
