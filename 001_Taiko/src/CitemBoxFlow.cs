/*
 * Shows one category of the player's holdings in a scrolling item box and, for orbs, lets the
 * player set or sell the chosen one. The static category, set through SetCategory before the flow
 * starts, decides which lists Setting reads: local item categories, the server's gift list, or its
 * orb list. Setting fills the box, queues one icon file per slot and starts loading. Run then
 * drives a state machine: tapping a slot opens a detail, set-confirm or sell-menu dialog, and a
 * confirmed action waits for the dialog to close and sends a server request. On reply the flow
 * either returns to the training offering flow or rebuilds the box by calling Setting again; an
 * empty list shows a notice and returns to the previous flow.
 */
using System.Collections.Generic;
using UnityEngine;
using mt.ui;

public class CitemBoxFlow : CflowBase
{
	#region enum
	/// <summary>
	/// Indexes of the GUIs held by the main state manager: the item box and the offering button
	/// set.
	/// </summary>
	private enum eGui
	{
		box,
		offering,
		num,
	};


	private enum eInput
	{
		input,
		scroll
	};

	/// <summary>
	/// Run's states; the trailing comments name the GUI each one belongs to. Setting an orb runs
	/// dlg, then dlg_warning only if the slot is occupied, then wait_dlg and request. Selling runs
	/// dlg_orb_menu, dlg_sell, wait_sell and request.
	/// </summary>
	private enum eState
	{
		non = -1,
		start,		// box&offering
		detail,		// box
		btn,		// offering

		dlg,		// orb
		dlg_orb_menu,
		dlg_sell,
		dlg_warning,
		wait_dlg,
		wait_sell,
		request,

		empty,
		empty_end,

		end,
	};

	private enum eStateType
	{
		main,
	};
	#endregion

	#region dlg_param
	/// <summary>
	/// A single close button with result 0, used for the plain detail dialog, so any press ends it.
	/// </summary>
	private static readonly sDlgConvBtnInfo[] cDlg =
	{
		new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.close,
							CguiGaBtnDlg.eTexture.pink,
							true)
	};

	private static readonly string cDlgText1 = "確認要設定嗎？\n設定費用 ";
	private static readonly string cDlgText2 = "\n※若已有設定寶珠時、\n之前的寶珠將會消失。";
	private static readonly string cDlgText3 = "未持有{0}。";
	private static readonly string cDlgText4 = "要以\"圓\"出售嗎？";

	/// <summary>
	/// The no button returns 1 and the yes button returns 0, which is why Run treats 1 as cancel
	/// and 0 as confirm.
	/// </summary>
	private static readonly sDlgConvBtnInfo[] cDlgCfm =
	{
		new sDlgConvBtnInfo( 1,
							CguiGaBtnDlg.eTexture.no,
							CguiGaBtnDlg.eTexture.pink,
							true),
		new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.yes,
							CguiGaBtnDlg.eTexture.blue,
							true),
	};

	private static readonly sDlgConvBtnInfo[] cDlgEmpty =
	{
		new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.close,
							CguiGaBtnDlg.eTexture.pink,
							true)
	};

	/// <summary>
	/// The orb menu's close button returns 1 and its sell button returns 0.
	/// </summary>
	private static readonly sDlgConvBtnInfo[] cDlgOrbMenu =
	{
		new sDlgConvBtnInfo( 1,
							CguiGaBtnDlg.eTexture.close,
							CguiGaBtnDlg.eTexture.pink,
							true),
		new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.sell,
							CguiGaBtnDlg.eTexture.yellow,
							true)
	};

	#endregion

	#region param
	private eState _state;
	private float _time;
	/// <summary>
	/// IDs of the listed entries, in slot order for gifts and items. Setting only appends to it, so
	/// it must be cleared before Setting runs again.
	/// </summary>
	private List<int> _itemID;

	/// <summary>
	/// Unique ID of the orb instance picked in the box, sent with set and sell requests.
	/// _selectOrbId holds its master ID, which is used to look up the name, abilities and sell
	/// price.
	/// </summary>
	private long _selectOrb;
	private long _selectOrbId;

	private eFlowList _nextFlow;

	[SerializeField]
	private CmtUIEventSystem[] _input;
	[SerializeField]
	private CbuttonCtrl _pad;

	/// <summary>
	/// Static so another flow can set it before this one starts. The case comments below map it: 1
	/// consumables, 2 gifts, 3 materials, 4 orbs. Term resets it to -1.
	/// </summary>
	static private int _category;
	#endregion

	/// <summary>
	/// Every state change restarts the timer that Run advances at the end of each frame.
	/// </summary>
	private void SetState(eState state)
	{
		_state = state;
		_time = 0.0f;
	}

	/// <summary>
	/// Builds the box for the current category. It binds input, decides whether the offering
	/// buttons are drawn, collects entry IDs, fills each slot, queues icon files in slot order and
	/// then starts loading. Begin calls it, and so does Run after a server reply, so _itemID and
	/// the load manager must be cleared before each call.
	/// </summary>
	private void Setting()
	{
		SetInput( _input[(int)eInput.input] );
		SetScrollInput( _input[(int)eInput.scroll] );
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.box, _input[(int)eInput.input] );
		_stateMgr[(int)eStateType.main].SetState( (int)eGui.box, false );

		// The offering button set is drawn when the flow was opened from the training offering
		// flow or when orbs are listed, and hidden otherwise.
		if ( _flowMgr.GetPrev() == eFlowList.training_offering ||
			 _category == 4 )
		{
			_stateMgr[(int)eStateType.main].SetDraw((int)eGui.offering,
								 true,
								 0.0f,
								 false);
		}
		else
		{
			_stateMgr[(int)eStateType.main].SetDraw((int)eGui.offering,
								 false,
								 0.0f,
								 false);
		}

		SetState( eState.start );

		CguiItemBox itemBox = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.box ) as CguiItemBox;
		itemBox.SetScrollPad( _pad );
		_pad.SetEventSystem( _input[(int)eInput.scroll] );

		//-----------------------------

		int itemNum = 0;
		// Set only for materials; it lets the default fill branch give some item categories a type
		// icon.
		bool isUnder16 = false;
		switch( _category )
		{
			case 1:	// consume
			{
				SetContainTexture( CguiCoCont.eTexture.item_help );
				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.consume_battle );

				// GetItem is read with indexes from 0 up to the count returned by the last
				// RequestItem, so each RequestItem needs its own loop. Only entries with a
				// positive count are listed.
				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}
				break;
			}
			case 3: // mat
			{
				SetContainTexture( CguiCoCont.eTexture.item_mat );

				isUnder16 = true;

				// Seven material categories are appended in turn, so the box lists them in this
				// order: mix, limit, virtue, release, evolve element, evolve fish, skill.
				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.mat_mix );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.mat_limit );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.mat_virtue );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.mat_release );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.evolve_element );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.evolve_fish );

				for ( int i = 0; i < itemNum; i++ )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if ( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.mat_skill );
				for ( int i = 0; i < itemNum; ++i )
				{
					sItem item = CitemBox.Instance.GetItem( i );
					if( item.count > 0 )
					{
						_itemID.Add( item.itemID );
					}
				}

				break;
			}
			case 2:	// gift
			{
				SetContainTexture( CguiCoCont.eTexture.item_gift );

				// Gifts come from the last gift list response. A null list leaves the box empty,
				// which makes Begin show the empty notice.
				List<elrinex.entity.GiftData> data = Cserver.studentResponse.giftData;
				if ( data != null )
				{
					for ( int i = 0; i < data.Count; i++ )
					{
						if ( data[i].quantity > 0 )
						{
							_itemID.Add( (int)data[i].giftId);
						}
					}
				}
				break;
			}
			case 4:	// orb
			{
				SetContainTexture( CguiCoCont.eTexture.item_orb );

				// Every orb in the response is listed, with no count filter. The button set shows
				// how many orbs are held against the user's maximum, using 0 when the list is
				// null.
				List<elrinex.entity.OrbData> orb = Cserver.godResponse.orbData;
				if ( orb != null )
				{
					for ( int i = 0; i < orb.Count; i++ )
					{
						_itemID.Add( (int)orb[i].orbId );
					}
				}

				CguiTrCmnBtnSet btnSet = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.offering ) as CguiTrCmnBtnSet;

				btnSet.SetBoxNum( orb != null ? orb.Count : 0, CuserStatus.GetUserData().maxOrbCount );
				break;
			}
		}

		// Slots are sized to the collected IDs before filling; slot i takes _itemID[i].
		itemBox.InitSetObjectNum( _itemID.Count );
		itemBox.SetCategory( _category );
		for ( int i = 0; i < _itemID.Count; ++i )
		{
			switch( _category )
			{
				case 2:	// gift
				{
					List<elrinex.entity.GiftData> data = Cserver.studentResponse.giftData;
					if ( data != null )
					{
						elrinex.entity.GiftMasterData param = Cserver.GetMasterGift( _itemID[i] );

						// The quantity comes from the gift response entry with the matching ID;
						// the master entry supplies the name, description and icon.
						elrinex.entity.GiftData gift = data.Find( a => a.giftId == _itemID[i] );

						itemBox.SetItemInfo( i,
											 gift.quantity,
											 param.name,
											 param.description,
											 (int)param.id );

						// Queues the first icon file, or an empty entry when there is none, so that
						// queue order keeps the asset index read in Run.
						if ( param.iconFileId.Length > 0 ) CloadManager.Instance.AddFileID( new int[] { (int)param.iconFileId[0] } );
						else CloadManager.Instance.AddFileID();
						itemBox.SetTypeIcon( i, -1 );
					}
					
					break;
				}
				case 4:	// orb
				{
					List<elrinex.entity.OrbData> data = Cserver.godResponse.orbData;
					if ( data != null )
					{
						elrinex.entity.OrbMasterData param = Cserver.GetMasterOrb( _itemID[i] );

						// If the master or ability data is missing, the switch is left, so this
						// slot stays unfilled and the loop moves to the next entry.
						if ( param == null ) break;

						elrinex.entity.AbilityMasterData abilParam = Cserver.GetMasterAbility( param.abilityId );

						if ( abilParam == null ) break;

						// Orbs also pass their order number and instance ID, so BoxSort can order
						// them and GetUniqueId can later return the instance to set or sell.
						itemBox.SetItemInfo( i,
											 data[i].quantity,
											 param.name,
											 abilParam.description,
											 (int)param.id,
											 param.orderNo,
											 data[i].id );

						itemBox.SetTypeIcon( i, -1 );
					}

					break;
				}
				default:
				{
					elrinex.entity.ItemMasterData param = Cserver.GetMasterItem( _itemID[i] );

					if ( param != null )
					{
						string description = param.description;
						// When both a start and an end date exist, the description gains a line
						// with the period, each end formatted as month/day hour:minute.
						if ( param.startAddDate.Length > 0 &&
							 param.endAddDate.Length > 0 )
						{
							description += "\n" +
										   LorvariaHttp.GetJapanDateTime( param.startAddDate ).ToString( "M/d H:mm" ) + "～" +
										   LorvariaHttp.GetJapanDateTime( param.endAddDate ).ToString( "M/d H:mm" );
						}

						itemBox.SetItemInfo( i,
											 CitemBox.Instance.GetItemNum( _itemID[i] ),
											 param.name,
											 description,
											 (int)param.id );
						// Type -1 means no type icon. Only material listings assign one, from the
						// master category: 0 for eat and drink, 1 voice, 2 title, 3 story.
						int type = -1;
						if ( isUnder16 )
						{
							switch( param.category )
							{
								case (int)CitemBox.eCategory.voice:
								{
									type = 1;	// voice
									break;
								}
								case (int)CitemBox.eCategory.title:
								{
									type = 2;	// title
									break;
								}
								case (int)CitemBox.eCategory.story:
								{
									type = 3;	// story
									break;
								}
								case (int)CitemBox.eCategory.eat:
								case (int)CitemBox.eCategory.drink:
								{
									type = 0;	// pack
									break;
								}
							}
						}
						itemBox.SetTypeIcon( i, type );
						// Queued in slot order so that asset i matches slot i when Run reads the
						// icons.
						CloadManager.Instance.AddFileID( new int[] { (int)param.iconFileId } );
					}
					break;
				}
			}
		}

		// Orb icons are queued only after sorting, reading each slot's master ID back from the
		// box. The load order therefore follows the sorted slots, not the order in _itemID.
		if ( _category == 4 )
		{
			itemBox.BoxSort( 0 );

			for ( int i = 0; i < _itemID.Count; ++i )
			{
				elrinex.entity.OrbMasterData param = Cserver.GetMasterOrb( itemBox.GetId( i ) );

				// An orb with no master entry or no icon gets an empty entry, so later slots keep their index.
				if ( param != null && param.iconFileId.Length > 0 ) CloadManager.Instance.AddFileID( new int[] { (int)param.iconFileId[0] } );
				else CloadManager.Instance.AddFileID();
			}
		}

		// Loading starts only after every file ID has been queued.
		CloadManager.Instance.InitSetLoadNum( 25, true );
		CloadManager.Instance.StartLoad();

		FadeIn(0.25f);
		itemBox.UpdateBox();
	}

	#region cflowbase
	// 初期化  
	protected override void Init()
	{
		// _itemID is created once here and reused on every rebuild.
		_flowMgr.AttachFlow( eFlowList.item_box, this );
		_state = eState.non;
		_time = 0.0f;

		_itemID = new List<int>();
	}

    // 解放  
    protected override void Term()
	{
		_flowMgr.DetachFlow( eFlowList.item_box );
		// Because the static category is cleared, a later entry must call SetCategory again.
		_category = -1;
	}

    // サーバーとの通信
    protected override void RequestServer() 
	{
		// Only gifts and orbs need server data. The orb list request is skipped when the previous
		// flow is the training offering flow.
		switch( _category )
        {
            case 2:
            {
				Cserver.RequestGiftList();
                break;
            }
            case 4:
            {
				if( _flowMgr.GetPrev() != eFlowList.training_offering ) Cserver.RequestGodOrbList();
				break;
            }
        }
    }

    // ファイルのロード  
    protected override void LoadFile()
	{
	}

	// ファイルのロード  
	protected override void UnloadFile()
	{
        CloadManager.Instance.Unload( );
    }

	// フローの終了時  
	protected override void EndFlowProc()
	{
		CloadManager.Instance.Stop();
	}

    // 初期化を開始  
    protected override void Begin()
	{
		Setting();

		// With nothing to show, a notice naming the category opens and the flow waits in the empty
		// state. Any category other than 1 to 4 gives an empty name.
		if ( _itemID.Count == 0 )
		{
			string text = string.Empty;

			switch( _category )
			{
				case 1:	// help
				{
					text = "輔助道具";
					break;
				}
				case 2:	// gift
				{
					text = "禮物";
					break;
				}
				case 4:	// orb
				{
					text = "寶珠";
					break;
				}
				case 3:	// mat
				{
					text = "訓練素材";
					break;
				}
			}

			ClearDialogInfo();
			RequestDialog( CguiCoDlgConv.eTitle.confirm, string.Format(cDlgText3, text ), cDlgEmpty );
			StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );

			SetState( eState.empty );
		}
    }

	// 実行中  
    protected override void Run()
	{
		CguiItemBox itemBox = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.box ) as CguiItemBox;
		float delta = Ctime.GetUpdate();

		int btn = -1;

		switch( _state )
		{
			case eState.start:
			{
				// Icons are re-applied every frame in this state, so sprites that finish loading
				// after Setting started the load still appear; asset i belongs to slot i.
				for ( int i = 0; i < _itemID.Count; ++i )
				{
					itemBox.SetItemIcon( i, CloadManager.Instance.GetAsset(i,0) as Sprite );
				}

				// In orb mode, a push opens an action dialog. From the training offering flow it
				// is a confirm for setting the orb into the selected god's slot, with a price;
				// otherwise it is a menu offering to sell. A press is checked only when there was
				// no push and opens the plain detail dialog. Other categories open the detail
				// dialog on a push.
				if ( _category == 4 ||
					 _flowMgr.GetPrev() == eFlowList.training_offering )
				{
					int idx = itemBox.GetPushBoxIdx();

					if ( idx != -1 )
					{
						List<elrinex.entity.OrbData> orb = Cserver.godResponse.orbData;

						if ( orb != null )
						{
							elrinex.entity.OrbMasterData param = Cserver.GetMasterOrb( itemBox.GetId(idx) );

							ClearDialogInfo();

							_selectOrb = itemBox.GetUniqueId( idx );
							_selectOrbId = itemBox.GetId( idx );
							if ( _flowMgr.GetPrev() == eFlowList.training_offering )
							{
								CgodParam godParam = CgodBox.Instance.GetParam( CmenuStatus.SelectGodBoxUniqueID );

								elrinex.entity.RarityMasterData rare = Cserver.GetMasterRarity( godParam.godRarityID );

								int price = 0;

								// The price shown is the orb cost of the selected god's rarity, or
								// 0 when no rarity entry is found.
								if ( rare != null ) price = rare.orbYen;

								RequestDialog( CguiCoDlgConv.eTitle.confirm, 
											   string.Format(Cserver.GetMasterTextText(437), param.name, itemBox.GetExplain( idx ), price),
											   cDlgCfm );

								SetState( eState.dlg );
							}
							else
							{
								RequestDialog( itemBox.GetName( idx ), itemBox.GetExplain( idx ), cDlgOrbMenu );

								SetState( eState.dlg_orb_menu );
							}

							StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );

							// Box buttons stay disabled while a dialog is up and are re-enabled on
							// each path back to start.
							itemBox.EnableBtn( false );
						}
					}
					else
					{
						idx = itemBox.GetPressBoxIdx();

						if ( idx != -1 )
						{
							SetState( eState.detail );
							ClearDialogInfo();
							RequestDialog( itemBox.GetName( idx ), itemBox.GetExplain( idx ), cDlg );
							StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
							itemBox.EnableBtn( false );
						}
					}
				}
				else
				{
					int idx = itemBox.GetPushBoxIdx();

					if ( idx != -1 )
					{
						SetState( eState.detail );
						ClearDialogInfo();
						RequestDialog( itemBox.GetName( idx ), itemBox.GetExplain( idx ), cDlg );
						StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
						itemBox.EnableBtn( false );
					}
				}
				break;
			}
			case eState.detail:
			{
				for ( int i = 0; i < _itemID.Count; ++i )
				{
					itemBox.SetItemIcon( i, CloadManager.Instance.GetAsset(i,0) as Sprite );
				}

				// Any button of the detail dialog returns to browsing.
				if ( GetDlgPushBtn( 0 ) != -1 )
				{
					SetState( eState.start );
					itemBox.EnableBtn( true );
				}

				break;
			}
			case eState.btn:
			{
				// Leaves for the training offering flow once 0.2 seconds have passed in this
				// state.
				if ( _time > 0.2f )
				{
					EndProc( eFlowList.training_offering );
				}

				break;
			}
			case eState.dlg:
			{
				btn = GetDlgPushBtn( 0 );
				switch( btn )
				{
					case 1:	// cancel
					{
						SetState( eState.start );
						itemBox.EnableBtn( true );
						break;
					}
					case 0: // confirm
					{
						CgodParam param = CgodBox.Instance.GetParam( CmenuStatus.SelectGodBoxUniqueID );

						// A nonzero gem ID means the target slot already holds an orb, so a second
						// confirm naming the old and new abilities is shown. Its message stays
						// empty if any master lookup fails. An empty slot goes straight to the
						// request.
						if ( param.gemID[CmenuStatus.SelectSlotNo] != 0 )
						{
							ClearDialogInfo();

							string msg = string.Empty;

							elrinex.entity.OrbMasterData orbParam = Cserver.GetMasterOrb( _selectOrbId );
							elrinex.entity.OrbMasterData godOrbParam = Cserver.GetMasterOrb( param.gemID[CmenuStatus.SelectSlotNo] );

							if ( orbParam != null &&
								 godOrbParam != null )
							{
								elrinex.entity.AbilityMasterData ability = Cserver.GetMasterAbility( orbParam.abilityId );
								elrinex.entity.AbilityMasterData godAbility = Cserver.GetMasterAbility( godOrbParam.abilityId );

								if ( ability != null && godAbility != null )
								{
									msg = string.Format( Cserver.GetMasterTextText(436),
														 godAbility.description,
														 ability.description ); 
								}
							}

							RequestDialog( CguiCoDlgConv.eTitle.confirm,
										   msg,
										   cDlgCfm );

							StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );

							SetState( eState.dlg_warning );
						}
						else
						{
							SetState( eState.wait_dlg );
						}
						break;
					}
				}

				break;
			}
			case eState.dlg_warning:
			{
				btn = GetDlgPushBtn( 0 );
				switch( btn )
				{
					case 1:	// cancel
					{
						SetState( eState.start );
						itemBox.EnableBtn( true );

						break;
					}
					case 0:	// confirm
					{
						SetState( eState.wait_dlg );
						break;
					}
				}

				break;
			}
			case eState.wait_dlg:
			{
				// The set request is sent only after the dialog has finished closing; the flow
				// then waits for the reply.
				if ( IsEndDialog() )
				{
					Cserver.RequestGodSetOrb( CmenuStatus.SelectGodBoxUniqueID,
											  new long[] { _selectOrb },
											  new int[] { CmenuStatus.SelectSlotNo } );
					SetState( eState.request );
				}

				break;
			}
			case eState.dlg_orb_menu:
			{
				btn = GetDlgPushBtn( 0 );
				switch( btn)
				{
					case 1:
					{
						SetState( eState.start );
						itemBox.EnableBtn( true );

						break;
					}
					case 0:
					{
						elrinex.entity.OrbMasterData param = Cserver.GetMasterOrb( _selectOrbId );

						string msg = string.Empty;

						if ( param != null )
						{
							// The confirm text shows the orb's name and sell price, and stays
							// empty if the master entry is missing.
							msg = string.Format(Cserver.GetMasterTextText(435), param.name, param.sellPrice );
						}

						ClearDialogInfo();

						RequestDialog( CguiCoDlgConv.eTitle.confirm,
									   msg,
									   cDlgCfm );

						StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );

						SetState( eState.dlg_sell );
						break;
					}
				}

				break;
			}
			case eState.dlg_sell:
			{
				btn = GetDlgPushBtn( 0 );
				switch( btn )
				{
					case 1:
					{
						SetState( eState.start );
						itemBox.EnableBtn( true );
						break;
					}
					case 0:
					{
						SetState( eState.wait_sell );
						break;
					}
				}

				break;
			}
			case eState.wait_sell:
			{
				if ( IsEndDialog() )
				{
					Cserver.RequestGodOrbSell( new long[]{ _selectOrb } );

					SetState( eState.request );
				}
				break;
			}
			case eState.request:
			{
				// On reply, an orb set from the training offering flow returns there. Otherwise
				// loaded assets and IDs are discarded and the box is rebuilt from the updated
				// server data, and Setting itself resets the state to start.
				if ( IsEndServer() )
				{
					if ( _flowMgr.GetPrev() == eFlowList.training_offering )
					{
						EndProc( eFlowList.training_offering );
						SetState( eState.end );
					}
					else
					{
						CloadManager.Instance.Unload();
						CloadManager.Instance.Clear();
						_itemID.Clear();

						Setting();

						SetState( eState.start );
						itemBox.EnableBtn( true );
					}
				}
				break;
			}
			case eState.empty:
			{
				// Any button of the empty notice ends it, and the flow leaves only after the
				// dialog has closed.
				if( GetDlgPushBtn(0) != -1 ) SetState( eState.empty_end );
				break;
			}
			case eState.empty_end:
			{
				if ( IsEndDialog() )
				{
					EndProc( _flowMgr.GetPrev() );
					SetState( eState.end );
				}
				break;
			}
			case eState.end:
			{
				break;
			}
		}

		// The timer advances after the state logic, so a state entered this frame starts counting
		// from 0 on its next frame.
		_time += delta;
	}

    // 計算中  
    protected override void CalcGui()
	{
	}
	#endregion

    /// <summary>
    /// Must be called before this flow begins, so that Setting and RequestServer read the right
    /// category.
    /// </summary>
    static public void SetCategory( int category )
	{
		_category = category;
	}
}
