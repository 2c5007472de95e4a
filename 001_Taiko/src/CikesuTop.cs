/*
 * Drives a sideways, wrapping carousel of area-top entries taken from the server response, where
 * the player drags or flicks the row and picks an unlocked entry to move on to another flow.
 * LoadFile loads each entry's icon and records its ID in _fileID, and UnloadFile later releases
 * every ID recorded there. Begin calls Setting, which wires the inputs, builds the icons with
 * their lock flags and picks the starting scroll position. Run is a per-frame state machine over
 * eState. Each frame it also waits for banner data, shows the banner with the lowest id, and opens
 * the boss cover when the schedule cover reports a boss.
 */
using UnityEngine;
using System.Collections.Generic;
using elrinex.entity;

///////////////////////////////////////////////////////////////////////////////
// 精霊リスト
///////////////////////////////////////////////////////////////////////////////
public class CikesuTop : CflowBase
{
	// eCover, eGui enum は変更しないで下さい
	enum eCover
	{
		web,
		schedule,
		boss,
	}
	enum eGui
	{
		top,		// 精霊リスト
		schedule,	// 精霊召喚
		
		num,
	}
	
	/// <summary>
	/// Setting gives element 0 to both GUIs and the main menu, and element 1 to the pad and the
	/// scroll input.
	/// </summary>
	[SerializeField] private mt.ui.CmtUIEventSystem[]	_input;	// [0]:固定, 1:スクロール
	[SerializeField] private CbuttonCtrl				_pad;
	
	[SerializeField]
	private Sprite[]									_banner;
	
	/// <summary>
	/// Stays null until Run first sees finished banner data, and is built only once after that;
	/// only element 0 is shown, after sorting by ascending id.
	/// </summary>
	List<AreaBannerMasterData>							_bannerMaster;
	
	
	enum eState
	{
		non = -1,
		select,
		anim,
		web,
		schedule,
		end,
		schedule_end,
		
		boss,
	}
	enum eStateType
	{
		main,
	}
	int			_btnNum;
	/// <summary>
	/// Set to _btnNum * cMoveX, so 5 entries give 500; _x wraps inside [0, _xMax).
	/// </summary>
	float		_xMax;			// 最大X座標
	float		_x;				// ボタン位置
	
	/// <summary>
	/// Touch x from the previous frame, used to measure how far the drag moved this frame.
	/// </summary>
	float		_touchPos;
	/// <summary>
	/// Touch x where the current drag began; Run compares it with _touchPos to tell a tap from a
	/// drag.
	/// </summary>
	float		_touchStart;
	
	/// <summary>
	/// Distance between neighbouring buttons; released positions snap to multiples of this.
	/// </summary>
	const float	cMoveX = 100f;
	const float	cFlick = 1f;
	
	/// <summary>
	/// Every resource ID loaded by this flow (icons and banner images), so that UnloadFile can
	/// release them.
	/// </summary>
	List<int>	_fileID;
	
	/// <summary>
	/// Index of the entry confirmed for the exit animation, or -1 while none is chosen.
	/// </summary>
	int			_btn;
	/// <summary>
	/// False until the first frame of a drag has captured the start position.
	/// </summary>
	bool		_start;
	eState		_state;
	/// <summary>
	/// Seconds since the last SetState; schedule_end reads it before leaving.
	/// </summary>
	float		_time;
	
	/// <summary>
	/// Set when only the first gate is open, so that SetState hides the schedule GUI again on every
	/// state change.
	/// </summary>
	bool		_hideSchedule;
	
	
// コールバック関数 ------------------------------------------------------------
	// ステートをセット
	void SetState( eState state )
	{
		// Resetting _time here restarts the wait that schedule_end measures.
		_state = state;
		_time = 0f;
		
		if( _hideSchedule == true )
		{
			_stateMgr[(int)eStateType.main].SetDraw((int)eGui.schedule, false, 0f, false);
		}
	}
	
	
	// 初期設定
	void Setting()
	{
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.top, _input[0]);
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.schedule, _input[0]);
		
		_pad.SetEventSystem(_input[1]);
		
		
		SetMainMenuInput(_input[0]);
		
		SetScrollInput(_input[1]);
		
		_stateMgr[(int)eStateType.main].SetState((int)eGui.top, false);
		
		// While only the first gate is open, the schedule GUI's buttons are disabled and the GUI
		// stays hidden.
		if( IsOnlyFirstGate() == true )
		{
			// 説明書
			CguiAe	scheduleGui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.schedule) as CguiAe;
			scheduleGui.GetMenuCtrl().SetBtnEnableAll(false);
			
			// 召喚リスト
			_hideSchedule = true;
		}
		
		FadeIn(0.25f);
		
		SetState(eState.select);
		
		
		// リストデータをとる
		List<AreaTopData>	listData = Cserver.areaResponse.areaTopData;
		
		// The count of the server list sets both the number of buttons and the wrap length.
		_btnNum		= listData.Count;
		
		_xMax		= _btnNum * cMoveX;
		
		// 精霊リスト
		CguiIkMnTop	gui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.top) as CguiIkMnTop;
		
		gui.SetBtnNum(_btnNum);
		
		int	selectIndex = -1;
		int fullOpenBtn = -1;
		for( int i=0; i<_btnNum; i++ )
		{
			// 召喚場所
			AreaTopMasterData	master = Cserver.GetMasterAreaTop(listData[i].areaTopId);
			
			if( master != null )
			{
				// ガチャはロックする
				// 無料ガチャの場合はロックしない
				bool	lockFlg = false;
				
				// Only entries of type 1 stay open when only the first gate is open; every other
				// type is locked.
				if( (master.type != 1) && IsOnlyFirstGate() == true )
				{
					lockFlg = true;
				}

				// 精霊からの場合はTopIDでも無効
				if( listData[i].areaTopId == CmenuStatus.ikesuTopId && !lockFlg )
				{
					selectIndex = i;
				}
				// Remembers the first unlocked entry, used when no entry matches ikesuTopId.
				if (!lockFlg && fullOpenBtn < 0)
				{
					fullOpenBtn = i;
				}
				
				// resourceId[0] is the icon that LoadFile loaded for this entry.
				gui.SetIcon(i, CresourceManager.Instance.GetAsset((int)master.resourceId[0]) as Sprite, lockFlg, master.type, master.id);
			}
		}
		
		// バナーの情報を取りに行く
		Cserver.RequestAreaBannerList();
		
		
		// The start position is the negated offset of the chosen entry, wrapped into range; with 5
		// entries and index 2, -200 becomes 300, while index 0 stays at 0.
		_x = 0f;
		if (selectIndex >= 0)
		{
			_x = selectIndex * -cMoveX;
		}
		else if (fullOpenBtn >= 0)
		{
			_x = fullOpenBtn * -cMoveX;
		}
		
		if (_x < 0f)
		{
			_x += _xMax;
		}
		
		gui.SetPositionX(_x);
		
		
		// もう一つのGUI
		CguiCoCont	cont = CmainMenu.Instance.GetStateMgr().GetGui((int)CmainMenu.eState.cover) as CguiCoCont;
		
		// カバー
		CikesuSchedule	cover = _coverBase[(int)eCover.schedule] as CikesuSchedule;
		
		cover.SetCont(cont);
		
		// The banner stays hidden until Run has loaded banner data.
		gui.HideBanner(true);
	}
	
	
	
// 継承クラス用関数 ------------------------------------------------------------
	// 初期化
	protected override void Init()
	{
		_flowMgr.AttachFlow(eFlowList.ikesu_top, this);
		
		_btn		= -1;
		_fileID		= new List<int>();
		
		// RequestServer handles _requestServerIdx 0 and 1, which matches this count.
		_requestServerLoopNum = 2;
	}
	// 処理が終わる前に実行される
	protected override void Term()
	{
		_flowMgr.DetachFlow(eFlowList.ikesu_top, false);
	}
	
	// リソースをアンロードする
	protected override void UnloadFile()
	{
		for( int i=0; i<_fileID.Count; i++ )
		{
			// Releases the icons from LoadFile and any banner images that Run added.
			CresourceManager.Instance.Unload(_fileID[i], true);
		}
	}
	
	// 初期設定
	protected override void Begin()
	{
		Setting();
		
		_start = false;
		
		// 先に動かしておく
		_coverBase[(int)eCover.boss].transform.localPosition = new Vector3(0, 0, -100);
	}
	
	// リソースをロードする
	protected override void LoadFile()
	{
		// リストデータをとる
		List<AreaTopData>	topList = Cserver.areaResponse.areaTopData;
		
		for( int i=0; i<topList.Count; i++ )
		{
			AreaTopMasterData	master = Cserver.GetMasterAreaTop(topList[i].areaTopId);
			
			if( master != null )
			{
				// アイコン
				CresourceManager.Instance.Load( (int)master.resourceId[0], true, true, -1 );
				
				// The ID is recorded so that UnloadFile releases the same icon.
				_fileID.Add((int)master.resourceId[0]);
			}
		}
	}
	
	// メイン処理
	protected override void Run()
	{
		// 精霊召喚リスト
		CguiIkMnTop	gui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.top) as CguiIkMnTop;
		
		// 精霊召喚についての説明書
		CguiAe		scheduleGui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.schedule) as CguiAe;
		
		// もう一つのGUI
		CguiCoCont	cont = CmainMenu.Instance.GetStateMgr().GetGui((int)CmainMenu.eState.cover) as CguiCoCont;
		
		// カバー
		CikesuSchedule	cover = _coverBase[(int)eCover.schedule] as CikesuSchedule;
		
		switch( _state )
		{
		case eState.select:
			{
				// The pad accepts input only once the shop manager reports that it has ended.
				_pad.SetBtnEnable(_shopMgr.IsEnd());
				
				// Buttons accept a push only while the drag stays under 30 units from where it
				// started, so a scroll does not count as a tap.
				gui.SetBtnEnabled(Mathf.Abs(_touchStart - _touchPos) < 30f);
				
				if( _pad.GetButtonState() == eButtonState.select )
				{
					// A touch during a slide cuts the animation short and takes over from its
					// current position.
					if( gui.IsEnd() == false )
					{
						gui.SkipAnim();
						_x = gui.X;
					}
					// 選択中
					float	x = _pad.GetTouchPosition().x;
					
					if( _start == false )
					{
						// 始めといことで、ぶれ防止の為にタッチ位置を固定する
						_touchStart = x;
						_touchPos	= x;
						
						_start = true;
					}
					// The row follows the finger at 40 percent; a 50-unit move adds 20 to _x.
					float	speed = (x - _touchPos) * 0.4f;
					
					_x += speed;
					
					// Wraps past either end; with _xMax 500, a value of 510 becomes 10 and -5
					// becomes 495.
					if( _x >= _xMax )
					{
						_x -= _xMax;
					}
					else if( _x < 0 )
					{
						_x += _xMax;
					}
					
					_touchPos = x;
					
					gui.SetPositionX(_x);
				}
				else if( _pad.ChangeButtonState(eButtonState.fix) || _pad.ChangeButtonState(eButtonState.wait) )
				{
					// 選択確定
					float	pow = _pad.GetPow() * 80f;
					
					if( _pad.GetDir().x >= 0.1f )
					{
						_x += pow;
					}
					else if( _pad.GetDir().x <= -0.1f )
					{
						_x -= pow;
					}
					
					_x = Mathf.Round(_x / cMoveX) * cMoveX;
					
					
					// 押したかどうかで判定
					int	pushBtn = gui.GetMenuCtrl().GetPushBtn();
					// A locked entry ignores the push; without a push the row just slides to the
					// snapped position.
					if( pushBtn != -1 )
					{
						// ロックされた精霊召喚はできない
						if( gui.GetLock(pushBtn) == false )
						{
							// 決定演出
							_state = eState.anim;
							
							gui.StartAnim(pushBtn);
							
							_btn = pushBtn;
						}
					}
					else
					{
						// アニメ開始
						gui.StartAnim(_x);
					}
					
					// Clears the drag so the next touch records a fresh start.
					_touchPos	= 0;
					_touchStart	= 0;
					
					_start		= false;
				}
				
				int pushBanner = gui.GetPushBanner();

				int pushKey = scheduleGui.GetMenuCtrl().GetPushBtn();
				
				// Banner 0 opens urlId1 and banner 1 opens urlId2, both from the lowest-id banner;
				// the row slides to its snapped position first.
				if( pushBanner != -1 )
				{
					if( _bannerMaster.Count > 0 )
					{
						// アニメ開始
						gui.StartAnim(_x);
						
						CwebViewManager	webView = _coverBase[(int)eCover.web] as CwebViewManager;
						
						switch(pushBanner) {
							case 0:
								webView.SetUrlId(_bannerMaster[0].urlId1);
							break;
							
							case 1:
								webView.SetUrlId(_bannerMaster[0].urlId2);
							break;
						}
						
						webView.Open();
						
						SetState( eState.web );
					}
				}
				// 説明のためアニメを始める
				else if( pushKey != -1 )
				{
					// Opens the help cover and brings the shared cover GUI forward to z -700;
					// schedule_end puts it back to -400.
					_coverBase[(int)eCover.schedule].Open();
					
					_stateMgr[(int)eStateType.main].SetState((int)eGui.schedule, false);
					SetState( eState.schedule );
					
					// 座標設定
					cont.SetPosition( new Vector3(0,0,-700f) );
					cont.SetTexture( CguiCoCont.eTexture.schedule );
				}
				
				
				
			}
			break;
			
		case eState.anim:
			{
				
				// まだアニメしているかを確認する。（ここに来た場合はしていて欲しい）
				if( gui.IsEnd() == true && _btn != -1 )
				{
					// 終了
					_state = eState.end;
					
					// ずれをとめておく
					_x = gui.X;
					gui.SetPositionX(_x);

					gui.PlayFix(_btn);

					// 精霊召喚表面（無料／有料ガチャ）
					CmenuStatus.ikesuType = gui.GetType(_btn);
						
					AreaTopMasterData	top = Cserver.GetMasterAreaTop(gui.GetCosmosID(_btn));
					

					// Only entries with two or more resource IDs update ikesuTopId; an event-type
					// entry goes to ikesu_event, and any other type goes to ikesu.
					if( top != null )
					{
						// こすもすIDがあるところは特設ページ
						if (top.resourceId.Length >= 2)
						{
							CmenuStatus.ikesuTopId = (int)top.id;
						}
						
						switch( top.type )
						{
						case (int)eMenuType.IKESU_EVENT_OPEN_ON:
							// 精霊からの場合はこちらになる。
							EndProc( eFlowList.ikesu_event, 0f, 0.25f, true );
							break;
						default:
							EndProc( eFlowList.ikesu, 0f, 0.25f, true );
							break;
						}
					}
				}
			}
			break;
		case eState.schedule:
			{
				// The cover either asks to go on to ikesu, with the next flow forced, or closes
				// and returns to the top GUI.
				if( cover.IsIkesu() == true )
				{
					_forcinFlowNext = true;
					EndProc(eFlowList.ikesu, 0.25f, 0.25f, true);

					SetState(eState.schedule_end);
					
					// 座標設定
					cont.SetTexture( CguiCoCont.eTexture.ikesu );
				}
				else if( cover.IsPushEnd() == true )
				{
					// カバー終了
					_stateMgr[(int)eStateType.main].SetState((int)eGui.top, false);		// メインに戻す
					
					SetState( eState.schedule_end );
					
					// 座標設定
					cont.SetTexture( CguiCoCont.eTexture.ikesu );
				}
			}
			break;
		case eState.schedule_end:
			{
				// Waits both for the cover to end and for at least 0.21 seconds in this state.
				if( _coverBase[(int)eCover.schedule].IsEnd() == true && _time > 0.21f)		// 0.21f時間というのはでぐちで止まるので待つこと
				{
					// 座標元に戻す
					cont.SetPosition(new Vector3(0, 0, -400f));
					
					//召喚師以下なら選択へ戻る
					if (cover.IsIkesu() == true)
					{
						// After the ikesu request the flow ends here; otherwise the carousel takes
						// input again.
						SetState(eState.end);
					}
					else
					{
						SetState(eState.select);
					}
				}
			}
			break;
		case eState.boss:
			{
				// When the boss cover closes, control returns to the schedule cover, and its boss
				// flag is cleared so it does not reopen.
				if( _coverBase[(int)eCover.boss].IsEnd() == true )
				{
					SetState( eState.schedule );
						
					cover.EndBossStatus();
				}
			}
			break;
		case eState.web:
			{
				if( _coverBase[(int)eCover.web].IsEnd() == true )
				{
					SetState( eState.select );
				}
			}
			break;
			
		}
		
		{
			// バナーの情報を取れるのを待つ
			if (_bannerMaster == null && this.IsEndServer() == true && Cserver.areaResponse.areaBannerData != null)
			{
				_bannerMaster = new List<AreaBannerMasterData>();
				
				// 全部をつめる
				for(int i=0; i<Cserver.areaResponse.areaBannerData.Count; i++)
				{
					_bannerMaster.Add( Cserver.GetMasterAreaBanner(Cserver.areaResponse.areaBannerData[i].areaBannerId) );
				}
				
				if( _bannerMaster.Count > 0 )
				{
					// 広告の最初のものをロードと表示
					_bannerMaster.Sort((a, b) => (int)a.id - (int)b.id);
					
					for(int i=0; i<_bannerMaster[0].resourceId.Length; i++)
					{
						// Only the first banner's images are loaded, and each is recorded for
						// unloading.
						CresourceManager.Instance.Load( (int)_bannerMaster[0].resourceId[i], true, true, -1 );
						
						_fileID.Add((int)_bannerMaster[0].resourceId[i]);
					}
				
					gui.HideBanner(false);
				}
			}
		}
		
		
		if (_bannerMaster != null && _bannerMaster.Count > 0)
		{
			// One or two images are set depending on the banner's resource count; other counts set
			// none.
			if( _bannerMaster[0].resourceId.Length == 1 )
			{
				gui.SetBanner( CresourceManager.Instance.GetAsset((int)_bannerMaster[0].resourceId[0]) as Sprite );
			}
			else if( _bannerMaster[0].resourceId.Length == 2 )
			{
				gui.SetBanner( CresourceManager.Instance.GetAsset((int)_bannerMaster[0].resourceId[0]) as Sprite,
							   CresourceManager.Instance.GetAsset((int)_bannerMaster[0].resourceId[1]) as Sprite
				);
			}
			
			// The date text is shown only when a start date is present.
			if( _bannerMaster[0].openStartDate.Length > 0 )
			{
				gui.SetText(_bannerMaster[0].openStartDate, _bannerMaster[0].openEndDate);
			}
		}
		
		
		
		
		// ボスへ移行するか？
		if (cover.IsBossStatus() == true && _state != eState.boss)
		{
			CbossStatus	bossCover = _coverBase[(int)eCover.boss] as CbossStatus;
			
			long bossId = cover.GetBossID();
			
			if (bossId != 0)
			{
				int bossColor = 0;
				
				CenemyParam param = CenemyBox.Instance.GetParam(bossId);
			
				if (param.downCount > 0)
				{
					bossColor = 2;
				}
					
				bossCover.SetBossID((int)bossId, bossColor);
				
				
				bossCover.Open();
				
				
				this.SetState(eState.boss);
			}
		}
		
		
		// Added after the state logic, so a SetState made this frame counts from this frame's
		// delta.
		_time += Ctime.GetUpdate();
	}
	
	// 遅れて実行したいもの
	protected override void LateRun()
	{
		
	}
	
	// GUIの計算を更新前に必ず行いたい場合に
	protected override void CalcGui()
	{
		
	}
	
	// 終了するとき
	protected override void EndFlowProc()
	{
		
	}
	
	// 最後までいくとき
	protected override bool IsEndFlow()
	{
		return true;
	}
	
	// サーバーリクエストを作成する
	protected override void RequestServer()
	{
		// Index 0 asks for the area list that LoadFile and Setting read, and index 1 asks for the
		// telop list.
		switch (_requestServerIdx)
		{
			case 0:
				Cserver.RequestAreaTop();
				break;
				
			case 1:
				Cserver.RequestHomeTelopList((int)Cserver.eTelopDisplayID.ikesuTop, CmenuStatus.telopVersion);
				break;
		}
	}
	
	// サーバーから情報を取得した場合に毎回通る
	protected override void SettingServerInfo()
	{
		//       telop情報が来た時に実行される
		if (_requestServerIdx == 1)
		{
			SetTelopID(Cserver.eTelopDisplayID.ikesuTop);
		}
	}
}
