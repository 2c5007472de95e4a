/*
 * Sends the game's requests to the server as static calls and turns the answers into shared static
 * state that screens poll. Each public request starts with Begin, which clears IsEnd, and ends
 * with End. That may happen in the first answer or only after a chain of follow-up requests that
 * each start from the answer before. The flags are shared, so only one request is tracked at a
 * time. Master tables arrive in two steps: first an index of names and versions, then each table,
 * which StoreTable copies into one combined set that the GetMaster lookups search. Boxes and user
 * status are built from those lookups, so gods and students stored before the tables arrive carry
 * only ids and levels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using LorvariaWeb;
using elrinex.entity;
using elrinex.response;

/// <summary>
/// サーバー通信の窓口
/// Each request goes through LorvariaWebManager; when its answer comes, the response is kept in
/// its field, the boxes and statuses that the screens read are refreshed, and IsEnd, IsSuccess
/// and ErrorCode (and maintenance) are set. The master tables are kept here and found by id.
/// </summary>
public class Cserver
{
	/// <summary>
	/// マスターデータの種類（マスター一覧のnameと同じ名前）
	/// A type with no table in this build is answered at once as received.
	/// </summary>
	public enum eMasterDataType
	{
		/// <summary>
		/// A member's name, as ToString gives it, is matched to an IndexData name. With
		/// "MasterData" added, that name also picks a MasterDataResponse field, so renaming a
		/// member changes which table it reaches.
		/// </summary>
		ability,
		areaBanner,
		areaTop,
		attack,
		costume,
		element,
		errorCode,
		gacha,
		gift,
		god,
		godOver,
		item,
		kind,
		orb,
		purchase,
		rarity,
		shop,
		student,
		studentLevel,
		studentProfile,
		text,
		url,
		work,
	}

	/// <summary>
	/// ガチャの支払い種別
	/// </summary>
	public class PAY_TYPE
	{
		public const int FREE		= 0;	// 無料
		public const int DIAMOND	= 1;	// ダイヤ
		public const int MONEY		= 2;	// お金
		public const int HELP_POINT	= 3;	// ヘルプポイント
		public const int ITEM		= 4;	// アイテム
	}

	/// <summary>
	/// テロップを表示する画面
	/// </summary>
	public enum eTelopDisplayID
	{
		home = 1,
		gacha = 2,
		ikesuTop = 3,
		/// <summary>
		/// With no value of their own, these follow the last: charaBox is 4, godBox 5, and so on up
		/// to codePublish at 9.
		/// </summary>
		charaBox,
		godBox,
		deckEdit,
		itemBox,
		trainingLimit,
		codePublish,
	}

	// 通信状態
	public static bool IsEnd = true;
	/// <summary>
	/// IsSuccess stays false until an answer comes with the success code; ErrorCode holds the
	/// server's error code as text, "0" when the answer carried none.
	/// </summary>
	public static bool IsSuccess = false;
	public static string ErrorCode = "0";
	/// <summary>
	/// Each answer sets this from its result code, so it reads true only until an answer with
	/// another code comes; the maintenance message request is the one exception.
	/// </summary>
	public static bool maintenance = false;

	// レスポンス（通信ごとに上書き）
	public static AuthResponse authResponse;
	/// <summary>
	/// Several requests share one field: the gift list writes studentResponse, and the index,
	/// tables, host URL and maintenance message all write masterDataResponse. A field holds
	/// whichever of its requests answered last.
	/// </summary>
	public static PlayerResponse playerResponse;
	public static GachaResponse gachaResponse;
	public static GodResponse godResponse;
	public static StudentResponse studentResponse;
	public static CostumeResponse costumeResponse;
	public static DeckResponse deckResponse;
	public static ItemResponse itemResponse;
	public static ScenarioResponse scenarioResponse;
	public static HomeResponse homeResponse;
	public static OptionResponse optionResponse;
	public static PurchaseResponse purchaseResponse;
	public static ShopResponse shopResponse;
	public static AreaResponse areaResponse;
	public static WorkResponse workResponse;
	public static MasterDataResponse masterDataResponse;

	/// <summary>
	/// 受信済みのマスターデータ（表ごとのリスト）と、その版
	/// </summary>
	private static MasterDataResponse _master = new MasterDataResponse();
	/// <summary>
	/// The index received last. ReceiveMasterData finds a table's IndexData here, so before any
	/// index arrives, every single-table request is answered at once.
	/// </summary>
	private static List<IndexData> _masterIndex = new List<IndexData>();
	/// <summary>
	/// Maps a table name to the version stored in _master; a name missing here counts as changed,
	/// so once force clears it, the next check fetches every table in the index.
	/// </summary>
	private static Dictionary<string, int> _masterVersion = new Dictionary<string, int>();

	private static LorvariaWebManager Web
	{
		// Each use reads LorvariaWebManager.Instance again.
		get { return LorvariaWebManager.Instance; }
	}

	#region 通信の始まりと終わり
	private static void Begin()
	{
		// Until End runs, IsEnd reads false, IsSuccess false and ErrorCode "0".
		IsEnd = false;
		IsSuccess = false;
		ErrorCode = "0";
	}

	private static void End( ResponseBase response, LorvariaWebResultCodeType resultCode )
	{
		// An answer without an error object leaves ErrorCode at "0", so a failure the server did
		// not describe reads "0" while IsSuccess is false.
		ErrorCode = (response != null && response.error != null) ? response.error.code.ToString() : "0";
		maintenance = resultCode == LorvariaWebResultCodeType.MAINTENANCE;
		IsSuccess = resultCode == LorvariaWebResultCodeType.SUCCESS;
		// IsEnd is set last, so once it reads true the other three already hold this answer's
		// values.
		IsEnd = true;
	}

	private static bool Ok( LorvariaWebResultCodeType resultCode )
	{
		// Only the success code counts; maintenance and every other code count as failure.
		return resultCode == LorvariaWebResultCodeType.SUCCESS;
	}
	#endregion

	#region 認証
	public static void RequestInitialize()
	{
		Begin();
		// Like the other auth requests, this keeps the answer in authResponse and ends with its
		// code; nothing else is stored.
		Web.RequestInitialize( ( r, c ) => { authResponse = r; End( r, c ); } );
	}

	public static void RequestPublicUserId()
	{
		Begin();
		Web.RequestPublicUserId( ( r, c ) => { authResponse = r; End( r, c ); } );
	}

	public static void RequestUpdateDeviceChangePassword( string password, string email )
	{
		Begin();
		Web.RequestUpdateDeviceChangePassword( ( r, c ) => { authResponse = r; End( r, c ); }, password, email );
	}

	public static void RequestConfirmDeviceChange( string publicUserId, string password )
	{
		Begin();
		Web.RequestConfirmDeviceChange( ( r, c ) => { authResponse = r; End( r, c ); }, publicUserId, password );
	}

	public static void RequestExecuteDeviceChange( string publicUserId, string password )
	{
		Begin();
		Web.RequestExecuteDeviceChange( ( r, c ) => { authResponse = r; End( r, c ); }, publicUserId, password );
	}

	public static void RequestCheckVersion()
	{
		Begin();
		Web.RequestCheckVersion( ( r, c ) => { authResponse = r; End( r, c ); }, LorvariaHttp.GetAppVersion() );
	}

	public static void RequestMaintenanceEndCheck()
	{
		Begin();
		Web.RequestMaintenanceEndCheck( ( r, c ) => { authResponse = r; End( r, c ); } );
	}

	/// <summary>
	/// The maintenance message. It is asked for during a maintenance, so its answer leaves
	/// maintenance as the other requests have set it.
	/// </summary>
	public static void RequestGetMaintenanceMessage()
	{
		Begin();
		// The flag is read before End and put back after it, so ErrorCode, IsSuccess and IsEnd
		// still follow this answer.
		Web.RequestGetMaintenanceMessage( ( r, c ) => { bool wasMaintenance = maintenance; masterDataResponse = r; End( r, c ); maintenance = wasMaintenance; } );
	}

	public static void RequestSnsRegister( string endpointArn )
	{
		Begin();
		Web.RequestSnsRegister( ( r, c ) => { authResponse = r; End( r, c ); }, endpointArn );
	}
	#endregion

	#region マスターデータ
	/// <summary>
	/// マスター一覧を受け取る
	/// </summary>
	public static void ReceiveMasterDataIndex( bool force )
	{
		Begin();
		Web.RequestGetMasterDataIndex( ( r, c ) =>
		{
			masterDataResponse = r;
			if( Ok( c ) )
			{
				// The index is taken only on success. With force, the stored versions are
				// forgotten, but the tables in _master stay until they are fetched again.
				_masterIndex = r.masterData;
				if( force )
				{
					_masterVersion.Clear();
				}
			}
			End( r, c );
		} );
	}

	/// <summary>
	/// マスター一覧を受け取り、版が変わった表をすべて受け取る
	/// </summary>
	public static void RequestCheckMasterData()
	{
		Begin();
		Web.RequestGetMasterDataIndex( ( r, c ) =>
		{
			masterDataResponse = r;
			if( !Ok( c ) )
			{
				End( r, c );
				return;
			}
			_masterIndex = r.masterData;
			// A table counts as changed when it has no stored version or a different one. With god
			// at 3 and item at 2 in the index and god stored at 3, only item is fetched.
			List<IndexData> changed = _masterIndex.FindAll( d => !_masterVersion.ContainsKey( d.name ) || _masterVersion[ d.name ] != d.version );
			// The tables are fetched one at a time, and ReceiveTables ends the request, so End is
			// not called here.
			ReceiveTables( changed, 0, r );
		} );
	}

	private static void ReceiveTables( List<IndexData> list, int idx, MasterDataResponse last )
	{
		if( idx >= list.Count )
		{
			// After the last table the request ends as a success with the last response seen; when
			// nothing changed, that is the index answer itself.
			End( last, LorvariaWebResultCodeType.SUCCESS );
			return;
		}
		Web.RequestGetMasterData( ( r, c ) =>
		{
			masterDataResponse = r;
			if( !Ok( c ) )
			{
				// The first failing table ends the whole request with its code. Tables stored
				// before it stay, and the ones after it are not asked for.
				End( r, c );
				return;
			}
			StoreTable( list[ idx ], r );
			// Each next table is asked for only from the answer to the one before, so these
			// requests do not overlap.
			ReceiveTables( list, idx + 1, r );
		}, list[ idx ] );
	}

	/// <summary>
	/// 表をひとつ受け取る
	/// </summary>
	public static void ReceiveMasterData( eMasterDataType type )
	{
		Begin();
		IndexData index = _masterIndex.Find( d => d.name == type.ToString() );
		// Enum.IsDefined catches an int cast to the enum that has no member. Such a value, or a
		// name missing from the index, ends at once as a success without calling the server, with
		// ErrorCode "0" and maintenance untouched.
		if( index == null || !Enum.IsDefined( typeof(eMasterDataType), type ) )
		{
			IsSuccess = true;
			IsEnd = true;
			return;
		}
		Web.RequestGetMasterData( ( r, c ) =>
		{
			masterDataResponse = r;
			if( Ok( c ) )
			{
				StoreTable( index, r );
			}
			End( r, c );
		}, index );
	}

	/// <summary>
	/// 受け取った表を保存する（表の名前 + "MasterData" のリスト）
	/// </summary>
	private static void StoreTable( IndexData index, MasterDataResponse response )
	{
		// The field is found by name, so an index name of god reaches godMasterData. A name with
		// no such field is skipped, and since no version is stored for it, every check fetches it
		// again.
		FieldInfo field = typeof(MasterDataResponse).GetField( index.name + "MasterData" );
		if( field == null )
		{
			return;
		}
		// Only this table's field is copied from the response into _master; the other tables there
		// stay as they were.
		field.SetValue( _master, field.GetValue( response ) );
		_masterVersion[ index.name ] = index.version;
	}

	public static void ReceiveGetUrl()
	{
		Begin();
		Web.RequestGetHostUrl( ( r, c ) => { masterDataResponse = r; End( r, c ); } );
	}

	private static T FindRow<T>( List<T> rows, Predicate<T> match ) where T : class
	{
		// A table not received yet gives null; otherwise List.Find answers the first row that
		// matches.
		return rows == null ? null : rows.Find( match );
	}

	public static AbilityMasterData GetMasterAbility( long id )			{ return FindRow( _master.abilityMasterData, d => d.id == id ); }
	public static AreaBannerMasterData GetMasterAreaBanner( long id )	{ return FindRow( _master.areaBannerMasterData, d => d.id == id ); }
	public static AreaTopMasterData GetMasterAreaTop( long id )			{ return FindRow( _master.areaTopMasterData, d => d.id == id ); }
	public static AttackMasterData GetMasterAttack( long id )			{ return FindRow( _master.attackMasterData, d => d.id == id ); }
	public static StudentMasterData GetMasterChara( long id )			{ return FindRow( _master.studentMasterData, d => d.id == id ); }
	public static StudentProfileMasterData GetMasterCharaProfile( long id ) { return FindRow( _master.studentProfileMasterData, d => d.id == id ); }
	public static CostumeMasterData GetMasterCostume( long id )			{ return FindRow( _master.costumeMasterData, d => d.id == id ); }
	public static ElementMasterData GetMasterElement( long id )			{ return FindRow( _master.elementMasterData, d => d.id == id ); }
	public static ErrorCodeMasterData GetMasterErrorCode( long id )		{ return FindRow( _master.errorCodeMasterData, d => d.id == id ); }
	public static GiftMasterData GetMasterGift( long id )				{ return FindRow( _master.giftMasterData, d => d.id == id ); }
	public static GodMasterData GetMasterGod( long id )					{ return FindRow( _master.godMasterData, d => d.id == id ); }
	public static ItemMasterData GetMasterItem( long id )				{ return FindRow( _master.itemMasterData, d => d.id == id ); }
	public static KindMasterData GetMasterKind( long id )				{ return FindRow( _master.kindMasterData, d => d.id == id ); }
	public static OrbMasterData GetMasterOrb( long id )					{ return FindRow( _master.orbMasterData, d => d.id == id ); }
	public static RarityMasterData GetMasterRarity( long id )			{ return FindRow( _master.rarityMasterData, d => d.id == id ); }
	public static ShopMasterData GetMasterShop( long id )				{ return FindRow( _master.shopMasterData, d => d.id == id ); }
	public static UrlMasterData GetMasterURL( long id )					{ return FindRow( _master.urlMasterData, d => d.id == id ); }
	public static WorkMasterData GetMasterWork( long id )				{ return FindRow( _master.workMasterData, d => d.id == id ); }

	/// <summary>
	/// 限界突破の素材（レアリティと属性番号で探す）
	/// </summary>
	public static GodOverMasterData GetMasterGodOver( long rarityId, long elementNo )
	{
		// When several rows share the rarity and element number, the first in the table is
		// answered.
		return FindRow( _master.godOverMasterData, d => d.rarityId == rarityId && d.elementNo == elementNo );
	}

	/// <summary>
	/// 生徒のレベル表（レベルとレベルグループで探す）
	/// </summary>
	public static StudentLevelMasterData GetMasterStudentLevelLevel( long level, long levelGroupId )
	{
		return FindRow( _master.studentLevelMasterData, d => d.level == level && d.levelGroupId == levelGroupId );
	}

	/// <summary>
	/// 単属性（属性番号がひとつ）の一覧。includeNoneで無効ID（0）の行も含める
	/// </summary>
	public static List<ElementMasterData> GetMasterElementSimple( bool includeNone )
	{
		List<ElementMasterData> list = new List<ElementMasterData>();
		if( _master.elementMasterData != null )
		{
			foreach( ElementMasterData d in _master.elementMasterData )
			{
				// Rows with a null or multi-entry elementNo are skipped, and with includeNone
				// false, the row whose id equals Cconstant.invalidID is skipped too.
				if( d.elementNo != null && d.elementNo.Length == 1 && (includeNone || d.id != Cconstant.invalidID) )
				{
					list.Add( d );
				}
			}
		}
		return list;
	}

	/// <summary>
	/// テキスト（なければ空文字）
	/// </summary>
	public static string GetMasterTextText( long id )
	{
		TextMasterData d = FindRow( _master.textMasterData, t => t.id == id );
		return d != null ? d.text : string.Empty;
	}
	#endregion

	#region パラメータの生成
	/// <summary>
	/// 所持していない神のパラメータ（ユニークIDを指定、レベル1）
	/// </summary>
	public static CgodParam CreateGodParam( long godId, long uniqueID )
	{
		// Passes level 1, no limit break and null flags, so the god gets every ability of its
		// master row.
		CgodParam param = CreateGodParam( godId, 1, 0, null );
		param.uniqueID = uniqueID;
		return param;
	}

	/// <summary>
	/// 神のパラメータ（マスターとレベル・限界突破・潜在解放から）
	/// </summary>
	public static CgodParam CreateGodParam( long godId, int level, int getOver, bool[] abilityFlag )
	{
		CgodParam param = new CgodParam();
		GodMasterData master = GetMasterGod( godId );
		param.godID = (int)godId;
		param.lv = level;
		param.over = getOver;
		// Without a master row only the id, level and limit break are set; name, stats and slots
		// keep their defaults.
		if( master == null )
		{
			return param;
		}
		param.name = master.name;
		param.kana = master.kana;
		param.elementID = master.elementId;
		param.godRarityID = master.rarityId;
		param.hp = master.hp;
		param.def = master.def;
		// The strengths are cloned, so changing the param leaves the master row alone; a row
		// without them gets two zeros.
		param.str = master.str != null ? (int[])master.str.Clone() : new int[ 2 ];
		param.throwSpeed = master.throwSpeed;
		param.strID = master.strId;
		param.coopStrID = master.coopStrId;
		param.skillID = master.skillId;
		param.gemSlot = master.gemSlot;
		// Every slot starts at 0; StoreGods fills in the orbs the god holds.
		param.gemID = new int[ master.gemSlot ];
		List<int> abilities = new List<int>();
		for( int i = 0; master.abilityId != null && i < master.abilityId.Length; i++ )
		{
			// Null flags keep every ability; otherwise ability i is kept only when flag i is true.
			// For example, abilityId {11,12,13} with flags {true,false} gives {11}.
			if( abilityFlag == null || (i < abilityFlag.Length && abilityFlag[ i ]) )
			{
				abilities.Add( master.abilityId[ i ] );
			}
		}
		param.abilityID = abilities.ToArray();
		return param;
	}

	/// <summary>
	/// 生徒のパラメータ（マスターとレベル・経験値から）
	/// </summary>
	public static CcharaParam CreateCharaParam( long charaId, int level, long exp )
	{
		CcharaParam param = new CcharaParam();
		StudentMasterData master = GetMasterChara( charaId );
		param.charaID = (int)charaId;
		param.lv = level;
		// The id is cast to int and exp to uint; the level is taken as given and not checked
		// against the level table.
		param.exp = (uint)exp;
		// The master rows carry no stats: shot and coop strength start at 0.
		param.str = new int[ 2 ];
		if( master != null )
		{
			param.name = master.name;
			param.elementID = master.elementId;
		}
		return param;
	}
	#endregion
	#region プレイヤー・所持データ
	/// <summary>
	/// プレイヤー情報と所持データ（神・生徒・衣装・デッキ・アイテム・オーブ・ギフト）を順に受け取る
	/// </summary>
	public static void ReceiveGetPlayerInfo()
	{
		Begin();
		Web.RequestGetPlayerInfo( ( r, c ) =>
		{
			playerResponse = r;
			// Five requests run in order, each started from the answer of the one before; the
			// first failure ends the whole request with its own response and code.
			if( !Ok( c ) ) { End( r, c ); return; }
			// Each box is rebuilt as its answer arrives, so a failure further on leaves the
			// earlier boxes already updated.
			StorePlayer( r.playerData );
			Web.RequestGodList( ( god, c2 ) =>
			{
				godResponse = god;
				if( !Ok( c2 ) ) { End( god, c2 ); return; }
				StoreGods( god );
				// Orbs come in the god list's answer, as gifts come in the student list's.
				StoreOrbs( god );
				Web.RequestStudentList( ( student, c3 ) =>
				{
					studentResponse = student;
					if( !Ok( c3 ) ) { End( student, c3 ); return; }
					StoreStudents( student );
					StoreGifts( student );
					Web.RequestDeckList( ( deck, c4 ) =>
					{
						deckResponse = deck;
						if( Ok( c4 ) ) StoreDecks( deck );
						if( !Ok( c4 ) ) { End( deck, c4 ); return; }
						Web.RequestItemList( ( item, c5 ) =>
						{
							itemResponse = item;
							if( Ok( c5 ) ) StoreItems( item );
							// The item list's answer ends the request, so IsSuccess and ErrorCode
							// follow that last step.
							End( item, c5 );
						}, 0 );
					} );
				} );
			} );
		} );
	}

	public static void RequestGetPlayerStamina()
	{
		Begin();
		Web.RequestGetPlayerStamina( ( r, c ) =>
		{
			playerResponse = r;
			if( Ok( c ) ) StorePlayer( r.playerData );
			End( r, c );
		} );
	}

	public static void ReceiveItemList()
	{
		Begin();
		Web.RequestItemList( ( r, c ) => { itemResponse = r; if( Ok( c ) ) StoreItems( r ); End( r, c ); }, 0 );
	}

	public static void SendUseItem( long itemId, int count )
	{
		Begin();
		// The item box is rebuilt from the answer to the use itself, without another list request.
		Web.RequestUseItem( ( r, c ) => { itemResponse = r; if( Ok( c ) ) StoreItems( r ); End( r, c ); }, itemId, count );
	}

	public static void ReceiveDeckList()
	{
		Begin();
		Web.RequestDeckList( ( r, c ) => { deckResponse = r; if( Ok( c ) ) StoreDecks( r ); End( r, c ); } );
	}

	public static void SendSetDeck( int deckNo, long charaNo1, long charaNo2, long charaNo3, long godNo1, long godNo2, long godNo3 )
	{
		Begin();
		// Each deck request rebuilds every deck from its answer, not only the one sent.
		Web.RequestSetDeck( ( r, c ) => { deckResponse = r; if( Ok( c ) ) StoreDecks( r ); End( r, c ); }, deckNo, charaNo1, charaNo2, charaNo3, godNo1, godNo2, godNo3 );
	}

	public static void SendSetDeckName( int deckNo, string name )
	{
		Begin();
		Web.RequestSetDeckName( ( r, c ) => { deckResponse = r; if( Ok( c ) ) StoreDecks( r ); End( r, c ); }, deckNo, name );
	}

	public static void SendSetDeckMain( int deckNo )
	{
		Begin();
		Web.RequestSetDeckMain( ( r, c ) => { deckResponse = r; if( Ok( c ) ) StoreDecks( r ); End( r, c ); }, deckNo );
	}

	public static void RequestSetOption( bool vibration, bool pushAp, bool pushBp, bool pushLimited, bool pushSchedule, bool pushInfo, bool rejectTimeEnable, int[] rejectStart, int[] rejectEnd )
	{
		Begin();
		Web.RequestSetOption( ( r, c ) => { optionResponse = r; End( r, c ); }, vibration, pushAp, pushBp, pushLimited, pushSchedule, pushInfo, rejectTimeEnable, rejectStart, rejectEnd );
	}

	public static void RequestHomeTelopList( int telopType, int telopVersion )
	{
		Begin();
		Web.RequestHomeTelopList( ( r, c ) => { homeResponse = r; End( r, c ); }, telopType, telopVersion );
	}

	public static void RequestScenarioList( int scenarioType, long charaId )
	{
		Begin();
		Web.RequestScenarioList( ( r, c ) =>
		{
			scenarioResponse = r;
			// The character is marked loaded only on success, so after a failed request its list
			// is asked for again next time.
			if( Ok( c ) ) CscenarioParam.SetFirstLoad( (int)charaId );
			End( r, c );
		}, scenarioType, charaId );
	}
	#endregion

	#region ガチャ
	public static void RequestGachaList( bool debugGot )
	{
		Begin();
		Web.RequestGachaList( ( r, c ) => { gachaResponse = r; End( r, c ); }, debugGot );
	}

	/// <summary>
	/// ガチャを回す。成功したら所持データを受け取り直す
	/// </summary>
	public static void RequestGachaBuy( long gachaId, long useItemId, int buyCount, int payType, bool xFlag )
	{
		Begin();
		Web.RequestGachaBuy( ( r, c ) =>
		{
			gachaResponse = r;
			if( !Ok( c ) ) { End( r, c ); return; }
			// On success the request stays open while the holdings are received again; Refresh
			// ends it.
			Refresh( r );
		}, gachaId, useItemId, buyCount, payType, xFlag );
	}

	public static void RequestGachaReset( long gachaId )
	{
		Begin();
		Web.RequestGachaReset( ( r, c ) => { gachaResponse = r; End( r, c ); }, gachaId );
	}

	public static void RequestGachaDetail( long gachaId )
	{
		Begin();
		Web.RequestGachaDetail( ( r, c ) => { gachaResponse = r; End( r, c ); }, gachaId );
	}

	/// <summary>
	/// 神・オーブ・アイテム・プレイヤーを受け取り直してから終わる（answerの結果で終わる）
	/// </summary>
	private static void Refresh( ResponseBase answer )
	{
		// Gods, items and the player are received in that order. Each is stored only when it
		// succeeds, and a failed one leaves its box as it was while the chain goes on.
		Web.RequestGodList( ( god, c ) =>
		{
			godResponse = god;
			if( Ok( c ) ) { StoreGods( god ); StoreOrbs( god ); }
			Web.RequestItemList( ( item, c2 ) =>
			{
				itemResponse = item;
				if( Ok( c2 ) ) StoreItems( item );
				Web.RequestGetPlayerInfo( ( player, c3 ) =>
				{
					playerResponse = player;
					if( Ok( c3 ) ) StorePlayer( player.playerData );
					// The request ends as a success with the first answer's error code, whatever
					// the re-reads answered.
					End( answer, LorvariaWebResultCodeType.SUCCESS );
				} );
			}, 0 );
		} );
	}
	#endregion

	#region 神・オーブ・ギフト
	public static void RequestGodOrbList()
	{
		Begin();
		Web.RequestGodOrbList( ( r, c ) => { godResponse = r; if( Ok( c ) ) StoreOrbs( r ); End( r, c ); } );
	}

	public static void RequestGodSetOrb( long userGodId, long[] orbIds, int[] slotNos )
	{
		Begin();
		// Setting an orb changes both the god's slots and the orb list, so both boxes are rebuilt.
		Web.RequestGodSetOrb( ( r, c ) => { godResponse = r; if( Ok( c ) ) { StoreGods( r ); StoreOrbs( r ); } End( r, c ); }, userGodId, orbIds, slotNos );
	}

	/// <summary>
	/// A sale pays money, so once it succeeds the holdings are received again.
	/// </summary>
	public static void RequestGodOrbSell( long[] orbIds )
	{
		Begin();
		Web.RequestGodOrbSell( ( r, c ) => { godResponse = r; if( !Ok( c ) ) { End( r, c ); return; } Refresh( r ); }, orbIds );
	}

	/// <summary>
	/// A limit break: it spends materials and money, so once it succeeds the holdings are received again.
	/// </summary>
	public static void RequestGodCompOver( long userGodId, int materialNo, int elementNo )
	{
		Begin();
		Web.RequestGodCompOver( ( r, c ) =>
		{
			godResponse = r;
			if( !Ok( c ) ) { End( r, c ); return; }
			Refresh( r );
		}, userGodId, materialNo, elementNo );
	}

	public static void RequestGiftList()
	{
		Begin();
		Web.RequestGiftList( ( r, c ) => { studentResponse = r; if( Ok( c ) ) StoreGifts( r ); End( r, c ); } );
	}
	#endregion

	#region 戦場・アルバイト
	public static void RequestAreaTop()
	{
		Begin();
		Web.RequestAreaTop( ( r, c ) => { areaResponse = r; End( r, c ); } );
	}

	public static void RequestAreaBannerList()
	{
		Begin();
		Web.RequestAreaBannerList( ( r, c ) => { areaResponse = r; End( r, c ); } );
	}

	public static void RequestWorkList( int workType )
	{
		Begin();
		Web.RequestWorkList( ( r, c ) => { workResponse = r; End( r, c ); }, workType );
	}

	public static void RequestWorkStart( long workId, int workType )
	{
		Begin();
		Web.RequestWorkStart( ( r, c ) => { workResponse = r; End( r, c ); }, workId, workType );
	}

	public static void RequestWorkReceive( long workId, int workType )
	{
		// A single id is sent as a one-element array.
		RequestWorkReceive( new long[] { workId }, workType );
	}

	public static void RequestWorkReceive( long[] workIds, int workType )
	{
		Begin();
		Web.RequestWorkReceive( ( r, c ) => { workResponse = r; End( r, c ); }, workIds, workType );
	}
	#endregion

	#region 課金・商店
	public static void RequestPurchaseList()
	{
		Begin();
		Web.RequestPurchaseList( ( r, c ) => { purchaseResponse = r; End( r, c ); } );
	}

	public static void RequestPurchaseAndroid( string receipt, string signature, long purchaseId )
	{
		Begin();
		// All four purchase requests share Purchased, so each answer lands in purchaseResponse and
		// goes through the same re-read.
		Web.RequestPurchaseAndroid( Purchased, receipt, signature, purchaseId );
	}

	public static void RequestPurchaseAndroidShop( string receipt, string signature, long purchaseId, long shopId )
	{
		Begin();
		Web.RequestPurchaseAndroidShop( Purchased, receipt, signature, purchaseId, shopId );
	}

	public static void RequestPurchaseIOS( string receipt, string transactionId, long purchaseId )
	{
		Begin();
		Web.RequestPurchaseIOS( Purchased, receipt, transactionId, purchaseId );
	}

	public static void RequestPurchaseIOSShop( string receipt, string transactionId, long purchaseId, long shopId )
	{
		Begin();
		Web.RequestPurchaseIOSShop( Purchased, receipt, transactionId, purchaseId, shopId );
	}

	/// <summary>
	/// The answer to a store purchase's receipt: once it is accepted, the holdings are received again.
	/// </summary>
	private static void Purchased( PurchaseResponse r, LorvariaWebResultCodeType c )
	{
		purchaseResponse = r;
		if( !Ok( c ) ) { End( r, c ); return; }
		Refresh( r );
	}

	/// <summary>
	/// 商店で買う。成功したら所持データを受け取り直す
	/// </summary>
	public static void RequestShopBuy( long shopId, int count )
	{
		Begin();
		Web.RequestShopBuy( ( r, c ) =>
		{
			shopResponse = r;
			if( !Ok( c ) ) { End( r, c ); return; }
			Refresh( r );
		}, shopId, count );
	}
	#endregion

	#region 箱と状態への反映
	private static void StorePlayer( PlayerData data )
	{
		// A null player leaves the user data as it was.
		if( data == null ) return;
		CuserData ud = CuserStatus.GetUserData();
		ud.userID = data.userId;
		ud.name = data.name;
		ud.rank = data.level;
		ud.money = (uint)data.money;
		ud.payDia = data.diamond;
		ud.freeDia = data.freeDiamond;
		// maxAp first: the currentAp setter moves the AP timing by the change, and SetAp restarts it from now.
		ud.maxAp = data.staminaMax;
		ud.currentAp = data.stamina;
		ud.nextRecoverApSec = data.nextRecoverApSec;
		ud.allRecoverApSec = data.allRecoverApSec;
		ud.maxOrbCount = data.maxOrbCount;
		CuserStatus.SetAp( data.stamina, ud.nextRecoverApSec, ud.allRecoverApSec );
	}

	private static void StoreGods( GodResponse response )
	{
		// A null god list leaves the box as it was; otherwise the box is emptied and refilled, so
		// gods missing from the answer are dropped.
		if( response.godData == null ) return;
		CgodBox.Instance.Clear();
		foreach( GodData g in response.godData )
		{
			CgodParam gp = CreateGodParam( g.godId, g.level, g.getOver, g.abilityFlag );
			gp.uniqueID = g.id;
			gp.exp = (uint)g.exp;
			gp.virtue = g.virtue;
			gp.favo = g.favoriteFlag;
			// The god holds orbs by unique id; gemID holds their OrbMasterData ids.
			for( int i = 0; g.orbId != null && i < g.orbId.Length && i < gp.gemID.Length; i++ )
			{
				// Each orb id is looked up in the answer's own orb list. Orb ids {501,0}, where
				// orb 501 has master id 7, give gemID {7,0}. Ids not found stay 0, and ids beyond
				// gemSlot are dropped.
				OrbData orb = response.orbData == null ? null : response.orbData.Find( o => o.id == g.orbId[ i ] );
				gp.gemID[ i ] = orb != null ? (int)orb.orbId : 0;
			}
			CgodBox.Instance.AddParam( gp, g.id );
		}
	}

	private static void StoreOrbs( GodResponse response )
	{
		if( response.orbData == null ) return;
		// StoreGods reads orbData from the response, not from this box, so the two can run in
		// either order.
		CorbBox.Instance.Clear();
		foreach( OrbData o in response.orbData )
		{
			CorbParam param = new CorbParam();
			param.uniqueID = o.id;
			param.orbID = o.orbId;
			CorbBox.Instance.AddParam( param, o.id );
		}
	}

	private static void StoreStudents( StudentResponse response )
	{
		if( response.studentData == null ) return;
		CcharaBox.Instance.Clear();
		// Both boxes are emptied, and each student's costume is added from the master table, so
		// the costume box follows the student list.
		CcostumeBox.Instance.Clear();
		foreach( StudentData s in response.studentData )
		{
			CcharaParam cp = CreateCharaParam( s.studentId, s.level, s.exp );
			cp.uniqueID = s.id;
			cp.favorite = s.favoriteFlag;
			cp.costumeID = (int)s.costumeId;
			cp.userCostumeID = s.costumeId;
			CcharaBox.Instance.AddParam( cp, s.id );

			// A costume id with no master row adds the student but no costume.
			CostumeMasterData cMd = GetMasterCostume( s.costumeId );
			if( cMd != null )
			{
				CcostumeParam cos = new CcostumeParam();
				cos.uniqueID = cMd.id;
				cos.costumeID = (int)cMd.id;
				cos.charaID = (int)cMd.studentId;
				cos.abilityID = Array.ConvertAll( cMd.abilityId != null ? cMd.abilityId : new long[ 0 ], id => (int)id );
				// The icon is the fourth resource id (index 3); rows with fewer than four get 0.
				cos.res_icon = cMd.resourceId != null && cMd.resourceId.Length > 3 ? (int)cMd.resourceId[ 3 ] : 0;
				CcostumeBox.Instance.AddParam( cos, cos.uniqueID );
			}
		}
	}

	private static void StoreGifts( StudentResponse response )
	{
		if( response.giftData == null ) return;
		CgiftBox.Instance.Clear();
		foreach( GiftData g in response.giftData )
		{
			CgiftParam param = new CgiftParam();
			param.uniqueID = g.giftId;
			// The gift id serves as both the unique id and the box key.
			param.giftID = (int)g.giftId;
			param.count = g.quantity;
			CgiftBox.Instance.AddParam( param, g.giftId );
		}
	}

	private static void StoreDecks( DeckResponse response )
	{
		if( response.deckData == null ) return;
		// The deck status is made anew for the number of decks received, and each row's deckNo
		// picks its Cdeck; deck 0 gets uniqueID 1.
		CdeckStatus.Initialize( response.deckData.Count );
		foreach( DeckData d in response.deckData )
		{
			Cdeck deck = CdeckStatus.GetDeck( d.deckNo );
			deck.uniqueID = d.deckNo + 1;
			deck.teamName = d.name;
			// Each deck has three units; a missing or short id array sets the unit's number to 0.
			for( int i = 0; i < 3; i++ )
			{
				deck.units[ i ].godNo = d.userGodIds != null && i < d.userGodIds.Length ? d.userGodIds[ i ] : 0;
				deck.units[ i ].charaNo = d.userStudentIds != null && i < d.userStudentIds.Length ? d.userStudentIds[ i ] : 0;
			}
			if( d.mainFlag )
			{
				// mainDeck is written only for a row with mainFlag set.
				CuserStatus.GetUserData().mainDeck = d.deckNo;
			}
		}
	}

	private static void StoreItems( ItemResponse response )
	{
		if( response.itemData == null ) return;
		CitemBox.Instance.Clear();
		foreach( ItemData item in response.itemData )
		{
			CitemParam param = new CitemParam();
			param.itemID = item.itemId;
			param.count = item.quantity;
			// Items are added without a key, unlike the other boxes.
			CitemBox.Instance.AddParam( param );
		}
	}
	#endregion
}
