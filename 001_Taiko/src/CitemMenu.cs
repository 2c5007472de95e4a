/*
 * Runs the item top menu with five category entries: the first opens a list of usable items inside
 * this flow, and the other four hand off to the item box flow. Begin calls Setting once to prepare
 * input, titles, the fade layer and the list dialog, and Run's state machine then reacts to
 * pushes. In the usable-item list, a use button asks for confirmation and sends a use request. On
 * reply the list is rebuilt through ItemDlgSetting and player stamina is refreshed before the list
 * is shown again. RequestServer issues two requests, one for each server loop index.
 */
using System.Collections.Generic;
using UnityEngine;
using mt.ui;

public class CitemMenu : CflowBase
{
	#region enum
	/// <summary>
	/// Indexes of the GUIs in the main state manager: the category menu, the list dialog parent and
	/// the fade layer.
	/// </summary>
	private enum eGui
	{
		menu,
		dlg,
		fade,
		num,
	};

	private enum eInput
	{
		input,
		scroll,
	};

	private enum eState
	{
		non = -1,
		start,		// menu
		dlg,	// dialog
		confirm,	// click_use
		server,

		stamina,

		box,
		web,
		end,
	};

	private enum eStateType
	{
		main,
	};
	#endregion

	#region dlg_param
	private static readonly string cDlgText = "使用しますか？";
	/// <summary>
	/// The no button returns 0 and the yes button returns 1, matching the cancel and confirm cases
	/// in Run's confirm state.
	/// </summary>
	private static readonly sDlgConvBtnInfo[] cDlg =
	{
		new sDlgConvBtnInfo( 0,
							CguiGaBtnDlg.eTexture.no,
							CguiGaBtnDlg.eTexture.pink,
							true),
		new sDlgConvBtnInfo( 1,
							CguiGaBtnDlg.eTexture.yes,
							CguiGaBtnDlg.eTexture.blue,
							true)
	};
	#endregion

	#region param
	private eState _state;
	private float _time;
	/// <summary>
	/// IDs in the usable-item list, in display order. Index i refers to the same item in this list,
	/// in the dialog rows and in the load manager's assets.
	/// </summary>
	private List<int> _itemID;
	/// <summary>
	/// Row of the pushed use button, kept until the confirmation is answered so that its item ID
	/// can be read then.
	/// </summary>
	private int _useBtn;

	private eFlowList _nextFlow;

	[SerializeField]
	private CmtUIEventSystem[] _input;
	[SerializeField]
	private CbuttonCtrl _pad;

	/// <summary>
	/// Titles for the five menu entries. The indexes of entries 1 to 4 are also the category values
	/// passed to the item box flow.
	/// </summary>
	static private readonly string[] cTitle =
	{
		"消耗道具",
		"輔助道具",
		"禮物",
		"訓練素材",
		"寶珠",
	};
	#endregion

	private void SetState(eState state)
	{
		_state = state;
		_time = 0.0f;
	}

	private void Setting()
	{
		SetInput( _input[(int)eInput.input] );
		SetScrollInput( _input[(int)eInput.scroll] );
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.menu, _input[(int)eInput.input] );
		_stateMgr[(int)eStateType.main].SetGuiInput( (int)eGui.dlg, _input[(int)eInput.input] );
		_pad.SetEventSystem( _input[(int)eInput.scroll] );

		_stateMgr[(int)eStateType.main].SetState( (int)eGui.menu, false );
		FadeIn(0.25f);

		SetState( eState.start );

		// The menu is built with five entries, one per title.
		CguiHoMnDspAll dspGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.menu ) as CguiHoMnDspAll;
        dspGui.InitSetObjectNum( 5 );

        dspGui.SetDispInfo( 0, cTitle[0] );
        dspGui.SetDispInfo( 1, cTitle[1] );
        dspGui.SetDispInfo( 2, cTitle[2] );
        dspGui.SetDispInfo( 3, cTitle[3] );
        dspGui.SetDispInfo( 4, cTitle[4] );

        CfadeCtrl fadeGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.fade ) as CfadeCtrl;

        // The fade layer fades to half-transparent black over 0.3 seconds.
        fadeGui.SetMaxTime( 0.3f );
        fadeGui.SetFadeColor( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );

        CguiParent parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.dlg ) as CguiParent;
		CguiImDlg dlg = parent.GetChild(0) as CguiImDlg;
		dlg.SetScrollPad( _pad );

		// The first cover base, which Run later opens as the web view, is moved to z -300.
		Vector3 basePos = _coverBase[0].transform.localPosition;

		basePos.z = -300.0f;

		_coverBase[0].transform.localPosition = basePos;

        SetTelopID(Cserver.eTelopDisplayID.itemBox);
    }

	/// <summary>
	/// Rebuilds the usable-item list. It collects held items with a positive count from eight
	/// categories, drops those whose master entry is not flagged for listing, then fills the rows
	/// and queues one icon file per item. It runs when the list opens and again after an item is
	/// used.
	/// </summary>
	private void ItemDlgSetting()
	{
		CguiParent parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.dlg ) as CguiParent;
		CguiImDlg dlg = parent.GetChild(0) as CguiImDlg;

		_itemID.Clear();

		int itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.ticket_god );

		for( int i = 0; i < itemNum; i++ )
        {
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
        }

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.ticket_cos );

		for( int i = 0; i < itemNum; i++ )
		{
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
		}

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.play_ikesu );

    	for( int i = 0; i < itemNum; i++ )
    	{
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
		}

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.ap );

    	for( int i = 0; i < itemNum; i++ )
    	{
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
    	}

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.bp );

		for( int i = 0; i < itemNum; i++ )
		{
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
		}

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.npc );

		for( int i = 0; i < itemNum; ++i )
		{
			sItem item = CitemBox.Instance.GetItem( i );
			if( item.count > 0 ) _itemID.Add( item.itemID );
		}

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.point );

		for( int i = 0; i < itemNum; ++i )
		{
			sItem item = CitemBox.Instance.GetItem(i);
			if( item.count > 0 ) _itemID.Add( item.itemID );
        }

		itemNum = CitemBox.Instance.RequestItem( CitemBox.eCategory.sonar );
		for( int i = 0; i < itemNum; ++i )
		{
			sItem item = CitemBox.Instance.GetItem(i);
			if( item.count > 0 ) _itemID.Add( item.itemID );
		}

		// Unlisted IDs are collected first and removed afterwards, so removal cannot shift indexes
		// in the scanning loop. IDs with no master data stay in the list.
		List<int> unlistedID = new List<int>();
		for( int i = 0; i < _itemID.Count; i++ )
        {
			elrinex.entity.ItemMasterData data = Cserver.GetMasterItem(_itemID[i]);
			if(data != null && data.listupFlag == false)
            {
				unlistedID.Add(_itemID[i]);
			}
        }

		for(int i=0;i<unlistedID.Count;i++)
        {
			_itemID.Remove(unlistedID[i]);
        }


		// At most 10 row objects are built, while the info count covers every item; with 14 items,
		// 10 rows are built and 14 infos are set.
		int setNum = _itemID.Count > 10 ? 10 : _itemID.Count;

		dlg.InitSetObjectNum( setNum );

		dlg.SetInfoNum( _itemID.Count );

		// Loading starts before the file IDs are added, and the dlg state in Run re-applies every
		// row's sprite each frame so later loads are picked up.
		CloadManager.Instance.InitSetLoadNum( 10, true );
		CloadManager.Instance.StartLoad();

		//---------------------------------
		for( int i = 0; i < _itemID.Count; i++ )
        {
			elrinex.entity.ItemMasterData data = Cserver.GetMasterItem(_itemID[i]);

			if(data != null)
            {
				bool key = true;

        		string txt = data.description;
				// When both dates are present, the period is appended on a new line inside a size
				// rich-text tag, each end in M/d H:mm form.
				if (data.startAddDate.Length > 0 && data.endAddDate.Length > 0)
				{
					txt += "\n<size=12>" + LorvariaHttp.GetJapanDateTime(data.startAddDate).ToString("M/d H:mm") + "～" + LorvariaHttp.GetJapanDateTime(data.endAddDate).ToString("M/d H:mm") + "</size>";
				}
				dlg.SetInfo(i, _itemID[i], -1, data.name, txt, data.allowUseFlag, key);

				dlg.SetQuantity( i, CitemBox.Instance.GetItemNum( _itemID[i] ) );
				CloadManager.Instance.AddFileID( new int[]{ (int)data.iconFileId } );
                dlg.SetSprite(i, CloadManager.Instance.GetAsset(i, 0) as Sprite);
			}
		}

		dlg.Reload();
	}

	#region cflowbase
	// 初期化  
	protected override void Init()
	{
		_flowMgr.AttachFlow( eFlowList.item_menu, this );
		_state = eState.non;
		_time = 0.0f;

		_itemID = new List<int>();
		// Two server loop passes; RequestServer handles indexes 0 and 1 to match.
		_requestServerLoopNum = 2;
	}

    // 解放  
    protected override void Term()
	{
		_flowMgr.DetachFlow( eFlowList.item_menu );
	}

    // サーバーとの通信
    protected override void RequestServer() 
	{
		switch( _requestServerIdx )
		{
			case 0:
			{
				Cserver.ReceiveItemList();
				break;
			}
			case 1:
			{
				Cserver.ReceiveGetUrl();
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
	}

    // 初期化を開始  
    protected override void Begin()
	{
		Setting();
    }

	// 実行中  
    protected override void Run()
	{
		CguiHoMnDspAll dspGui = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.menu ) as CguiHoMnDspAll;
		CguiParent parent = _stateMgr[(int)eStateType.main].GetGui( (int)eGui.dlg ) as CguiParent;
		CguiImDlg dlg = parent.GetChild(0) as CguiImDlg;
		float delta = Ctime.GetUpdate();

		switch( _state )
		{
			case eState.start:
			{
				// Entry 0 opens the usable-item list inside this flow and locks the base back
				// action. Entries 1 to 4 store their index as the item box category and leave
				// through the box state on the next frame.
				int btn = dspGui.GetPushBtn();
                switch( btn )
                {
	                case 0:
	                {
		                SetState( eState.dlg );
		                SetBaseBackLock( true );
		                _stateMgr[(int)eStateType.main].SetState( (int)eGui.dlg, false );
		                ItemDlgSetting();
		                break;
	                }
	                case 1:
	                {
						SetState( eState.box );
						CitemBoxFlow.SetCategory( btn );
						break;
					}
					case 3:
					{
						SetState( eState.box );
						CitemBoxFlow.SetCategory( btn );
						break;
					}
					case 2:
					{
						SetState( eState.box );
						CitemBoxFlow.SetCategory( btn );
						break;
					}
					case 4:
					{
						SetState( eState.box );
						CitemBoxFlow.SetCategory( btn );
						break;
					}
				}

				break;
			}
			case eState.dlg:
			{
				for ( int i = 0; i < _itemID.Count; i++ )
				{
					dlg.SetSprite( i, CloadManager.Instance.GetAsset(i,0) as Sprite );
                }

				// Bottom button 2 opens the web view. Bottom button 3 closes the list, stopping
				// and unloading icon loads. Escape closes the list the same way, and use buttons
				// are read, only when no bottom button was pushed.
				int underBtn = dlg.GetImUnder().GetMenuCtrl().GetPushBtn();
                switch( underBtn )
                {
	                case 2:
	                {
	                    CwebViewManager web = _coverBase[0] as CwebViewManager;
	                    web.SetUrlId( 23 );
	                    web.Open();
	                    SetState( eState.web );
	                    break;
	                }
	                case 3:
	                {
	                    SetState( eState.start );
	                    SetBaseBackLock( false );
	                    _stateMgr[(int)eStateType.main].SetState( (int)eGui.menu, false );

	                    CloadManager.Instance.Stop();
	                    CloadManager.Instance.Unload();
		                break;
	                }
                }

                if( underBtn == -1 )
                {
                    if ( Input.GetKeyDown( KeyCode.Escape ) )
                    {
                        SetState( eState.start );
                        SetBaseBackLock( false );
                        _stateMgr[(int)eStateType.main].SetState( (int)eGui.menu, false );

                        CloadManager.Instance.Stop();
                        CloadManager.Instance.Unload();
                    }
                }

                if ( underBtn == -1 )
                {
                    _useBtn = dlg.GetPushUseBtn();

                    if ( _useBtn != -1 )
                    {
                        ClearDialogInfo();
                        RequestDialog( CguiCoDlgConv.eTitle.confirm, dlg.GetName(_useBtn) + "\n" + cDlgText, cDlg );
                        StartDialog( CdefDialog.DEFAULT_TOUCH_LAYER_POS );
                        SetState( eState.confirm );
                    }
                }
				break;
			}
			case eState.confirm:
			{
				int btn = GetDlgPushBtn( 0 );

				switch( btn )
				{
					case 0:	// cancel
					{
						SetState( eState.dlg );
						break;
					}
					case 1:	// comfirm
					{
						// The use request is sent only once the confirm dialog has closed, and
						// uses one item per request.
						if ( IsEndDialog() )
						{
							Cserver.SendUseItem( dlg.GetItemID( _useBtn ), 1 );
							SetState( eState.server );
						}
						break;
					}
				}

				break;
			}
			case eState.server:
			{
				// After the use reply, counts are refreshed and the list is rebuilt, so used-up
				// items drop out. Stamina is then fetched before the list is shown again.
				if ( IsEndServer() )
				{
					for ( int i = 0; i < _itemID.Count; i++ )
					{
						dlg.SetQuantity( i, CitemBox.Instance.GetItemNum( _itemID[i] ) );
					}

					ItemDlgSetting();

					SetState( eState.stamina );
                    ClearDialogInfo();
					Cserver.RequestGetPlayerStamina();
				}
				break;
			}
			case eState.stamina:
			{
				if (IsEndServer())
				{
					SetState(eState.dlg);
				}
				break;
			}
			case eState.box:
			{
				// Ends this flow toward the item box with a 0.3 second transition, then stays in
				// the end state.
				EndProc( eFlowList.item_box, 0.3f );
				SetState( eState.end );
				break;
			}
			case eState.web:
			{
				// Returns to the list once the web view reports that it has ended.
				if ( _coverBase[0].IsEnd() )
				{
					SetState( eState.dlg );
				}
				break;
			}
		}

		_time += delta;

		// Each frame, the master layer follows the highest layer used by the main GUIs.
		SetMasterLayer( _stateMgr[(int)eStateType.main].GetMaxLayer() );
    }

    // 計算中  
    protected override void CalcGui()
	{
	}
	#endregion
}
