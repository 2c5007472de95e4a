/*
 * Runs the screen shown after a gacha draw. It builds reward lists from the server's gacha
 * response, shows one icon per reward, and shows over-limit item and bonus dialogs. It then lets
 * the player draw the same gacha again. RequestServer fills the lists once, LoadFile picks the
 * gacha whose id was passed to SetGachaId and queues icon files, and Begin lays out the GUI
 * through Setting. Run then steps a state machine from crystal to bonus, start, connect and end,
 * with _wait as the sub-step inside each state. Throughout, reward index i is also the
 * CloadManager load slot i and the GUI icon index i.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャ演出フロー
/// </summary>
public class CgachaResult : CflowBase
{
	/// <summary>
	/// Indexes _inputTable: main drives the menu and GUI input, scroll drives the scroll input.
	/// </summary>
	enum eInput
	{
		main,		//メニュー
		scroll,
	}

	/// <summary>
	/// States in the order Run passes through them; non is only the value before Setting runs.
	/// </summary>
	enum eState
	{
		non = -1,
		crystal,
		bonus,
		start,
		connect,
		end,
	}

	enum eCover
	{
		godStatus,
	}

	enum eStateType
	{
		main,
	}

	enum eGui
	{
		main,
		num,
	}

	/// <summary>
	/// Dialog kinds built by DialogSetting; god_crystal is also used as a dialog slot index when it
	/// shows item icons.
	/// </summary>
	enum eDlgID
	{
		lotCheck,
		god_crystal,
		bonus,
		end,
	}

	/// <summary>
	/// Indexed by eInput; every entry is disabled when the end state is reached.
	/// </summary>
	[SerializeField] private mt.ui.CmtUIEventSystem[]	_inputTable;	//入力情報
	/// <summary>
	/// Registered with the effect manager in Setting; its first resource is played on each rarity-5
	/// icon, and it is removed again in Term.
	/// </summary>
	[SerializeField] private Cresources			_effectRes;

	private eState _state;
	/// <summary>
	/// Sub-step inside the current state; SetState resets it to 0.
	/// </summary>
	private byte _wait;
	private float _time;
	/// <summary>
	/// Flow handed to EndProc; eFlowList.non means stay on this screen.
	/// </summary>
	private eFlowList _nextFlow;

	/// <summary>
	/// When true, Run adds zero to _time for that frame.
	/// </summary>
	private bool _pause;

	/// <summary>
	/// One entry per gachaAppearData element, in server order.
	/// </summary>
	private List<CgachaResultRewData> _getItemList;

	/// <summary>
	/// Distinct item ids from all rewards, each with how many times it appeared.
	/// </summary>
	private List<sOverItem>	_godOverItem;

	/// <summary>
	/// Bonus rewards from every draw, in server order, skipping ones whose type resolves to -1.
	/// </summary>
	private List<sRew> 	_bonusList;

	struct sOverItem
	{
		public long	itemId;
		public int	count;
	}

	struct sRew
	{
		public int		type;
		public string	name;
		public long		masterId;
		public int		count;
	}

	/// <summary>
	/// Static, so it must be set through SetGachaId before LoadFile runs; LoadFile searches the
	/// response for these ids.
	/// </summary>
	private static long[] _gachaId;

	private CguiGacrAll	_guiAll;
	private CguiGacList _guiList;

	private CgachaData	_gacha;
	/// <summary>
	/// Handles of the rare effects started in SetIconData, killed in Term.
	/// </summary>
	private List<int>	_effetcId;

	/// <summary>
	/// Resource ids of kind icons loaded directly through CresourceManager, kept without duplicates
	/// so UnloadFile releases each once.
	/// </summary>
	private List<int>	_loadList;

	/// <summary>
	/// Purchase parameters copied from the chosen button in the start state and read by the confirm
	/// dialog and RequestGachaBuy.
	/// </summary>
	private Cgacha.ePayType	_payType;
	private long			_price;
	/// <summary>
	/// Only overwritten when the chosen button pays with an item, so otherwise it keeps any earlier
	/// value.
	/// </summary>
	private long			_useItemID;
	private int				_buyCnt;
	private int				_lotCnt;
	private bool			_xFlag;

	private bool		_playCheck;
	/// <summary>
	/// Makes RequestServer build the reward lists only on its first call.
	/// </summary>
	private bool		_create;

	private int		_connectCnt;
	/// <summary>
	/// Snapshot of the user's allDia; a change seen in the start state rebuilds the draw buttons.
	/// </summary>
	private int		_prevDia;

	/// <summary>
	/// Raw response entry for the chosen gacha, kept so ReloadData can rebuild the button data from
	/// it.
	/// </summary>
	private elrinex.entity.GachaRecieveData	_baseGacha;

	/// <summary>
	/// ステート変更
	/// </summary>
	private void SetState(eState state)
	{
		// Every state begins at sub-step 0 with a zero timer, so a _wait value set just before
		// this call does not carry over.
		_state = state;
		_wait  = 0;
		_time  = 0f;
	}

	/// <summary>
	/// 初期設定
	/// </summary>
	private void Setting()
	{
		// Created here, so Term only kills effects and removes resources once Setting has run.
		_effetcId = new List<int>();
		CeffectManager.Instance.AddResources(_effectRes);
		CloadManager.Instance.InitSetLoadNum(15);

		_guiAll = (CguiGacrAll)_stateMgr[(int)eStateType.main].GetGui((int)eGui.main);

		_guiList = _guiAll.GetListClass();

		// The icon count is set before SetIconData writes to each icon by index.
		_guiAll.SetIconNum(_getItemList.Count);

		// Taken before any purchase, so the start state can detect a change in diamonds.
		_prevDia = CuserStatus.GetUserData().allDia;

		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.main, _inputTable[(int)eInput.main]);
		SetMainMenuInput(_inputTable[(int)eInput.main]);
		SetScrollInput(_inputTable[(int)eInput.scroll]);

		_guiAll.SetEventSystem(_inputTable[(int)eInput.main]);

		// Needs _getItemList, which CreateRewList builds in RequestServer.
		SetIconData();

		_stateMgr[(int)eStateType.main].SetState((int)eGui.main, false);

		Cgacha.SetGachaWin(_guiList, _gacha);
		_guiList.SetType(CgachaData.eGachaType.normal);
		_guiList.SetBoxData(false, 0, 0);

		SetGachaBtn(_gacha);

		UpdateMark();

		FadeIn();
		// Results always begin with the over-limit item dialog check.
		SetState(eState.crystal);
	}

	/// <summary>
	/// 排他初期化
	/// </summary>
	protected override void Init()
	{
		// Registers this flow under gacha_result; Term detaches the same entry.
		_flowMgr.AttachFlow(eFlowList.gacha_result, this);

		_state = eState.non;
		_time  = 0f;
		_wait  = 0;

		// Created here rather than in Setting because both LoadFile and UnloadFile use it.
		_loadList = new List<int>();

		_pause = false;
	}

	/// <summary>
	/// 終了
	/// </summary>
	protected override void Term()
	{
		_flowMgr.DetachFlow(eFlowList.gacha_result);

		// Both checks are needed because Term can run when the effect manager is gone or before
		// Setting created _effetcId.
		if(CeffectManager.Instance != null)
		{
			if(_effetcId != null)
			{
				for(int i=0; i<_effetcId.Count; i++)
				{
					CeffectManager.Instance.Kill(_effetcId[i]);
				}

				CeffectManager.Instance.RemoveResources(_effectRes);
			}
		}
	}

	/// <summary>
	/// ファイルアンロード
	/// </summary>
	protected override void UnloadFile()
	{
		// Unload releases the reward icon slots queued through AddFileID; the loops below release
		// the files loaded directly in LoadFile and SetIconLoad.
		CloadManager.Instance.Unload();

		if(_gacha != null && _gacha.itemID != null && _gacha.itemID.Length > 0)
		{
			for(int i=0; i<_gacha.itemID.Length; i++)
			{
				elrinex.entity.ItemMasterData	master;

				master = Cserver.GetMasterItem(_gacha.itemID[i]);
				CresourceManager.Instance.Unload((int)master.iconFileId);
			}
		}

		if(_godOverItem != null)
		{
			for (int i = 0; i < _godOverItem.Count; i++)
			{
				elrinex.entity.ItemMasterData	master;

				master = Cserver.GetMasterItem(_godOverItem[i].itemId);
				CresourceManager.Instance.Unload((int)master.iconFileId);
			}
		}

		for(int i=0; i<_loadList.Count; i++)
		{
			CresourceManager.Instance.Unload(_loadList[i]);
		}
	}

	public void ReloadData()
	{
		// Needs both _gacha and _baseGacha from LoadFile; btnNum is kept equal to the new array
		// length.
		_gacha.btnData = CgachaBtn.CreateGachaBtnData(_baseGacha);
		_gacha.btnNum  = _gacha.btnData.Length;
	}

	/// <summary>
	/// サーバへのリクエスト送信
	/// </summary>
	protected override void RequestServer()
	{
		// The reward lists come from the current gachaResponse, so they are built once, before the
		// list request below.
		if(!_create)
		{
			_create = true;

			CreateRewList();
		}

		// The reply fills Cserver.gachaResponse.data, which LoadFile and UpdateMark read.
		Cserver.RequestGachaList(false);
	}

	/// <summary>
	/// ファイルロード
	/// </summary>
	protected override void LoadFile()
	{
		List<elrinex.entity.GachaRecieveData>	list;
		
		list = Cserver.gachaResponse.data;

		// The inner loop stops at the first id match whether or not CheckView passes. The outer
		// loop stops once a gacha is set. Example: with _gachaId {5,7} and response entries 7 (not
		// viewable) then 5 (viewable), entry 7 matches but is skipped, and entry 5 is chosen.
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < _gachaId.Length; j++)
			{
				if (list[i].gachaMasterData.id == _gachaId[j])
				{
					if (CgachaData.CheckView(list[i]))
					{
						_gacha = new CgachaData();
						_gacha.CreateGachaData(list[i]);

						_baseGacha = list[i];
					}
					break;
				}
			}
			
			if(_gacha != null)
			{
				break;
			}
		}

		// Loads the icon of each item id listed on the gacha; UnloadFile releases the same ids.
		if(_gacha != null && _gacha.itemID != null && _gacha.itemID.Length > 0)
		{
			for(int i=0; i<_gacha.itemID.Length; i++)
			{
				elrinex.entity.ItemMasterData	master;

				master = Cserver.GetMasterItem(_gacha.itemID[i]);
				CresourceManager.Instance.Load((int)master.iconFileId, true, true);
			}
		}

		// These icons are needed before the crystal state, whose icon dialog reads them from
		// CresourceManager.
		if(_godOverItem != null)
		{
			for (int i = 0; i < _godOverItem.Count; i++)
			{
				elrinex.entity.ItemMasterData	master;

				master = Cserver.GetMasterItem(_godOverItem[i].itemId);
				CresourceManager.Instance.Load((int)master.iconFileId, true, true);
			}
		}

		// Queues the per-reward icon slots that UpdateIcon reads.
		SetIconLoad();
	}

	/// <summary>
	/// 開始
	/// </summary>
	protected override void Begin()
	{
		Setting();
	}

	/// <summary>
	/// メイン
	/// </summary>
	protected override void Run()
	{
		float	deltaTime;

		deltaTime = Ctime.GetUpdate();

		if(_pause)
		{
			deltaTime = 0f;
		}
		
		// Runs every frame in every state, pushing the current loader sprites to each icon.
		UpdateIcon();

		switch(_state)
		{
			// More than three distinct items are listed as text in the default dialog; three or
			// fewer are shown as item icons in the god_crystal slot. Example: four items give the
			// text list.
			case eState.crystal:
				if(_wait == 0)
				{
					if(_godOverItem != null && _godOverItem.Count > 0)
					{
						DialogSetting(eDlgID.god_crystal);
						if(_godOverItem.Count > 3)
						{
							StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);
						}
						else
						{
							StartDialog((int)eDlgID.god_crystal, CdefDialog.DEFAULT_TOUCH_LAYER_POS);
						}

						_wait = 1;
					}
					else
					{
						SetState(eState.bonus);
					}
				}
				else
				if(_wait == 1)
				{
					// Waits on the same dialog slot that was opened above, chosen by the same
					// count test.
					if(_godOverItem.Count > 3)
					{
						if(IsEndDialog())
						{
							_wait = 2;
							SetState(eState.bonus);
						}
					}
					else if(IsEndDialog((int)eDlgID.god_crystal))
					{
						_wait = 2;
						SetState(eState.bonus);
					}
				}
				break;

			case eState.bonus:
				if(_wait == 0)
				{
					// With no bonus rewards, the dialog is skipped and the next frame enters the
					// start state.
					if(_bonusList != null && _bonusList.Count > 0)
					{
						DialogSetting(eDlgID.bonus);
						StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);

						_wait = 1;
					}
					else
					{
						SetState(eState.start);
					}
				}
				else
				if(_wait == 1)
				{
					if(IsEndDialog())
					{
						_wait = 2;
						SetState(eState.start);
					}
				}
				break;

			case eState.start:
				if(_wait == 0)
				{
					// Reset each polling frame, so the flow only ends when a later step sets a
					// flow.
					_nextFlow = eFlowList.non;

					// After a diamond change, the button data is rebuilt from _baseGacha so the
					// costs and states shown match the new balance.
					if(_prevDia != CuserStatus.GetUserData().allDia)
					{
						_prevDia = CuserStatus.GetUserData().allDia;

						if(_gacha != null)
						{
							ReloadData();
							Cgacha.SetGachaWin(_guiList, _gacha);
							SetGachaBtn(_gacha);
						}
					}

					int pushNo;

					{
						// Pressing a god reward icon opens its status cover and waits in sub-step
						// 6 until it closes; pressing any other reward type does nothing.
						pushNo = _guiAll.GetPushNo();
						if(pushNo != -1)
						{
							if(_getItemList[pushNo].rewData.type == CgachaRewardData.eRewType.god)
							{
								CgodStatus	god;

								god = (CgodStatus)_coverBase[(int)eCover.godStatus];
								god.SetGodParam(_getItemList[pushNo].gp);
								god.Open();
								_wait = 6;

								((CsoundManagerCri)CsoundManagerCri.Instance).Play(97, false, 0, CsoundManagerCri.SoundType.System, CsoundManagerCri.ActionType.Touch);
							}
						}
					}

					// Play buttons are only read when no icon was pressed. Button indices 0 and 2
					// both take btnData[0], and index 1 takes btnData[1].
					if(pushNo == -1)
					{
						pushNo = _guiAll.GetPushPlayBtn();
						switch(pushNo)
						{
							case 0:
								_buyCnt   = _gacha.btnData[0].buyCnt;
								_lotCnt   = _gacha.btnData[0].lotCnt;
								_price    = _gacha.btnData[0].cost;
								_payType  = _gacha.btnData[0].type;
								if(_payType == Cgacha.ePayType.item)
								{
									_useItemID = _gacha.btnData[0].itemID;
								}
								_xFlag    = _gacha.btnData[0].Xflag;

								// Paid draws ask for confirmation in sub-step 1; free draws go
								// straight to sub-step 2 and then to connect.
								if(_payType != Cgacha.ePayType.free)
								{
									DialogSetting(eDlgID.lotCheck);
									StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);

									_wait = 1;
								}
								else
								{
									_wait = 2;
								}
								break;

							case 2:
								_buyCnt   = _gacha.btnData[0].buyCnt;
								_lotCnt   = _gacha.btnData[0].lotCnt;
								_price    = _gacha.btnData[0].cost;
								_payType  = _gacha.btnData[0].type;
								if(_payType == Cgacha.ePayType.item)
								{
									_useItemID = _gacha.btnData[0].itemID;
								}
								_xFlag    = _gacha.btnData[0].Xflag;

								if(_payType != Cgacha.ePayType.free)
								{
									DialogSetting(eDlgID.lotCheck);
									StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);

									_wait = 1;
								}
								else
								{
									_wait = 2;
								}
								break;

							case 1:
								_buyCnt   = _gacha.btnData[1].buyCnt;
								_lotCnt   = _gacha.btnData[1].lotCnt;
								_price    = _gacha.btnData[1].cost;
								_payType  = _gacha.btnData[1].type;
								if(_payType == Cgacha.ePayType.item)
								{
									_useItemID = _gacha.btnData[1].itemID;
								}
								_xFlag    = _gacha.btnData[1].Xflag;

								if(_payType != Cgacha.ePayType.free)
								{
									DialogSetting(eDlgID.lotCheck);
									StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);

									_wait = 1;
								}
								else
								{
									_wait = 2;
								}
								break;
						}
					}

					if(pushNo == -1)
					{
						pushNo = _guiAll.GetPushNo();
					}
				}
				else
				if(_wait == 1)
				{
					int	btn;

					// A no answer returns to polling at sub-step 0; yes moves on to wait for the
					// dialog to close.
					btn = GetDlgPushBtn(GetDispDialogIdx());
					if(btn != -1)
					{
						_wait = 0;
						if(btn == (int)CguiGaBtnDlg.eBtnType.yes)
						{
							_wait = 2;
						}
					}
				}
				else
				if(_wait == 2)
				{
					// The server request only starts after the dialog has fully closed.
					if(IsEndDialog())
					{
						SetState(eState.connect);
					}
				}
				else
				if(_wait == 4)
				{
					int	btn;

					// For diamond payment, yes leads to sub-step 5, which opens the purchase view
					// once the dialog has ended.
					btn = GetDlgPushBtn(GetDispDialogIdx());
						
					if(btn != -1)
					{
						_wait = 0;
						switch(_payType)
						{
							case Cgacha.ePayType.dia:
								if(btn == (int)CguiGaBtnDlg.eBtnType.yes)
								{
									_wait = 5;
								}
								break;
						}
					}
				}
				else
				if (_wait == 5)
				{
					if (IsEndDialog())
					{
						_wait = 0;
						if (_shopMgr != null)
						{
							_shopMgr.Open(CpurchaseView.eType.purchase);
						}
					}
				}
				else
				if (_wait == 6)
				{
					// Polls the god status cover opened from an icon press until it reports it has
					// ended.
					CgodStatus	god;
					
					god = (CgodStatus)_coverBase[(int)eCover.godStatus];
					if (god.IsEnd())
					{
						_wait = 0;
					}
				}
				
				if(_nextFlow != eFlowList.non)
				{
					SetState(eState.end);
				}
				break;

			case eState.connect:
				if(_wait == 0)
				{
					int	buy_type;

					buy_type = -1;
					// Maps payment to the buy type sent to the server: price 0 gives 0 whatever
					// the pay type, diamond or the enum's zero value gives 1, money 2, help points
					// 3, item 4, and anything else -1. Example: an item draw costing 3 sends 4.
					if(_price == 0)
					{
						buy_type = 0;
					}
					else
					if(_payType == Cgacha.ePayType.dia || _payType == 0)
					{
						buy_type = 1;
					}
					else
					if(_payType == Cgacha.ePayType.money)
					{
						buy_type = 2;
					}
					else
					if(_payType == Cgacha.ePayType.helpPoint)
					{
						buy_type = 3;
					}
					else
					if(_payType == Cgacha.ePayType.item)
					{
						buy_type = 4;
					}

					_nextFlow = eFlowList.gacha_anim;
					// The next flow and its animation resource are set before the request. After a
					// failure, the start state resets _nextFlow to non on its next frame.
					CgachaAnim.SetAnimResourceId(_gacha.animRes);
					Cserver.RequestGachaBuy(_gacha.id, _useItemID, _buyCnt, buy_type, _xFlag);
					_wait = 1;
				}

				// A plain if rather than else-if, so the server state is checked in the same frame
				// the request is sent.
				if(_wait == 1)
				{
					if(IsEndServer())
					{
						if(Cserver.IsSuccess)
						{
							// A successful reply that carries a not-enough error returns to the
							// start state instead of playing the animation.
							if(IsNotEnoughError())
							{
								SetState(eState.start);
							}
							else
							{									
								_nextFlow = eFlowList.gacha_anim;
								SetState(eState.end);
							}
						}
						else
						{
							SetState(eState.start);
						}
					}
				}
				break;

			case eState.end:
				if(_wait == 0)
				{
					// Sub-step 1 keeps EndProc from being called again on later frames; all inputs
					// are disabled first so nothing can be pressed while leaving.
					_wait = 1;
					_time = 0f;
					for(int i=0; i<_inputTable.Length; i++)
					{
						_inputTable[i].Enabled = false;
					}

					EndProc(_nextFlow);
				}
				break;
		}

		_time += deltaTime;
	}

	/// <summary>
	/// ポストアップデート
	/// </summary>
	protected override void LateRun()
	{
	}

	/// <summary>
	/// ポストUIアップデート
	/// </summary>
	protected override void CalcGui()
	{
	}

	private void SetGachaBtn(CgachaData gacha)
	{
		// A missing gacha or id 0 shows no draw buttons.
		if(gacha != null && gacha.id != 0)
		{
			_guiAll.SetupBtnNum(gacha.btnNum);

			// Declared outside the loop, so a pay type the switch does not list reuses the
			// previous button's sprite, or null for the first button.
			Sprite	spr = null;
			for(int i=0; i<gacha.btnNum; i++)
			{
				switch(gacha.btnData[i].type)
				{
					case Cgacha.ePayType.dia:
						spr = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.gold);
						break;

					case Cgacha.ePayType.money:
						spr = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.yen);
						break;

					case Cgacha.ePayType.helpPoint:
						spr = CmainMenu.Instance.GetCmnIcon(CmainMenu.eCmnIcon.friendPoint);
						break;

					case Cgacha.ePayType.freedia:
						spr = CmainMenu.Instance.GetCmnSmallIcon(CmainMenu.eCmnSmallIcon.gold);
						break;

					case Cgacha.ePayType.item:
						elrinex.entity.ItemMasterData	master;

						master = Cserver.GetMasterItem(gacha.btnData[i].itemID);
						spr = CresourceManager.Instance.GetAsset((int)master.iconFileId) as Sprite;
						break;
				}
				
				// A single button is centred; with several buttons, the first goes left and every
				// later one goes right. Example: btnNum 2 gives left then right.
				if(i == 0)
				{
					if(gacha.btnNum > 1)
					{
						_guiAll.SetupBtnView(CguiGacBtnList.eBtn.btnLeft, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, spr, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
					}
					else
					{
						_guiAll.SetupBtnView(CguiGacBtnList.eBtn.btnCenter, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, spr, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
					}
				}
				else
				{
					_guiAll.SetupBtnView(CguiGacBtnList.eBtn.btnRight, gacha.btnData[i].lotCnt, gacha.btnData[i].type, gacha.btnData[i].itemID, spr, gacha.btnData[i].cost, gacha.btnData[i].publicity, gacha.btnData[i].soldOut);
				}
			}
		}
		else
		{
			_guiAll.SetupBtnNum(0);
		}
	}

	private void SetIconLoad()
	{
		// Adds exactly one load slot per reward in list order. A god uses its icon file plus its
		// element's resource, and a costume uses its character resource plus its element's
		// resource.
		for (int i = 0; i < _getItemList.Count; i++)
		{
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.god)
			{
				CgodParam	godParam;
				
				godParam = _getItemList[i].gp;
				
				elrinex.entity.ElementMasterData		elemMaster;
				
				elemMaster = Cserver.GetMasterElement(godParam.elementID);
				// AddFileID is called once for each reward in order, so load slot i matches
				// _getItemList[i]; UpdateIcon reads its sprites by that same index. Kind icons are
				// loaded only once each and are listed in _loadList to be unloaded later.
				CloadManager.Instance.AddFileID(godParam.res_icon, (int)elemMaster.resourceId[0]);
				for (int j = 0; j < _getItemList[i].gp.ruiList.Length; j++)
				{
					elrinex.entity.KindMasterData	kindMaster;
					
					kindMaster = Cserver.GetMasterKind(_getItemList[i].gp.ruiList[j]);
					if (kindMaster != null && kindMaster.iconFileId.Length >= 2
					    && _loadList.Contains((int)kindMaster.iconFileId[1]) == false)
					{
						CresourceManager.Instance.Load((int)kindMaster.iconFileId[1], true, true);
						_loadList.Add((int)kindMaster.iconFileId[1]);
					}
				}
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.item)
			{
				elrinex.entity.ItemMasterData	itemMaster;

				itemMaster = Cserver.GetMasterItem(_getItemList[i].rewData.rewID);
				CloadManager.Instance.AddFileID((int)itemMaster.iconFileId);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.orb)
			{
				elrinex.entity.OrbMasterData	orbMaster;

				orbMaster = Cserver.GetMasterOrb(_getItemList[i].rewData.rewID);
				CloadManager.Instance.AddFileID((int)orbMaster.iconFileId[0]);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.gift)
			{
				elrinex.entity.GiftMasterData 	giftMaster;
					
				giftMaster = Cserver.GetMasterGift(_getItemList[i].rewData.rewID);
				CloadManager.Instance.AddFileID((int)giftMaster.iconFileId[0]);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.cos)
			{
				elrinex.entity.CostumeMasterData	cosMaster;
					
				cosMaster = Cserver.GetMasterCostume(_getItemList[i].rewData.rewID);
				
				int	charaID;
				
				// Uses resourceId[3] when there are more than three entries, otherwise
				// resourceId[0].
				charaID = (int)cosMaster.resourceId[0];
				if(cosMaster.resourceId.Length > 3)
				{
					charaID = (int)cosMaster.resourceId[3];
				}
			
				CcharaParam	chara;
				
				// A temporary character parameter is built only to find the student's element.
				chara = Cserver.CreateCharaParam(cosMaster.studentId, 1, 0);
			
				elrinex.entity.ElementMasterData	elemMaster;
				
				elemMaster = Cserver.GetMasterElement(chara.elementID);
			
				CloadManager.Instance.AddFileID(charaID, (int)elemMaster.resourceId[0]);
			}
			else
			{
				// Money and other rewards load nothing, but keep their slot so slot i stays reward i.
				CloadManager.Instance.AddFileID();
			}
		}
	}

	private void SetIconData()
	{
		// For each icon, sets the present flag from the bonus, clears the box count with -1, sets
		// the icon type, then sets a badge. Gods rank new over over-limit over crystal; items,
		// gems, gifts and costumes only show new.
		for (int i = 0; i < _getItemList.Count; i++)
		{
			CguiReRewIcnFirst.eType type = CguiReRewIcnFirst.eType.non;

			_guiAll.SetIconPresent(i, _getItemList[i].bonus);

			_guiAll.SetIconBoxNum(i, -1, -1);

			if (_getItemList[i].rewData.type == CgachaRewardData.eRewType.god)
			{
				CgodParam godParam;

				godParam = _getItemList[i].gp;
				
				elrinex.entity.RarityMasterData	rareMaster;

				rareMaster = Cserver.GetMasterRarity(godParam.godRarityID);
				
				_guiAll.SetGodIconData(i, CguiCoIcnAll.eIconType.god, godParam.lv, rareMaster.starNum);

				if(_getItemList[i].rewData.newFlg)
				{
					type = CguiReRewIcnFirst.eType.newGod;
				}
				else
				if(_getItemList[i].rewData.overFlg)
				{
					type = CguiReRewIcnFirst.eType.overGod;
				}
				else
				if(_getItemList[i].rewData.crystal)
				{
					type = CguiReRewIcnFirst.eType.crystal;
				}
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.item)
			{
				_guiAll.SetGodIconData(i, CguiCoIcnAll.eIconType.item, 0, 0);

				if(_getItemList[i].rewData.newFlg)
				{
					type = CguiReRewIcnFirst.eType.newItem;
				}
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.orb)
			{
				_guiAll.SetGodIconData(i, CguiCoIcnAll.eIconType.gem, 0, 0);

				if(_getItemList[i].rewData.newFlg)
				{
					type = CguiReRewIcnFirst.eType.newItem;
				}
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.gift)
			{
				_guiAll.SetGodIconData(i, CguiCoIcnAll.eIconType.gift, 0, 0);

				if(_getItemList[i].rewData.newFlg)
				{
					type = CguiReRewIcnFirst.eType.newItem;
				}
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.cos)
			{
				_guiAll.SetGodIconData(i, CguiCoIcnAll.eIconType.item, 0, 0);

				if(_getItemList[i].rewData.newFlg)
				{
					type = CguiReRewIcnFirst.eType.newItem;
				}
			}

			// Rarity 5 turns on the rare marker and attaches a looping effect to that icon; other
			// rarities turn it off.
			if(_getItemList[i].rewData.rare == 5)
			{
				_guiAll.SetRareEff(i, true);

				int id = CeffectManager.Instance.Play(_effectRes.GetResources()[0], 1, 2, 0);
				// The handle is stored once, so Term kills each effect a single time.
				if(!_effetcId.Contains(id))
				{
					_effetcId.Add(id);
				}

				CeffectManager.Instance.SetParent(id, _guiAll.GetIconPos(i));
				CeffectManager.Instance.SetPosition(id, new Vector3(0.0f,0.0f,-50.0f));
			}
			else
			{	
				_guiAll.SetRareEff(i, false);
			}

			_guiAll.SetIconState(i, type);
		}
	}

	private void UpdateIcon()
	{
		// Slots 0 and 1 of load entry i are the two files queued for reward i in SetIconLoad.
		// Money uses the common yen icon and other uses the reward's local sprite, so neither
		// reads a load slot.
		for (int i = 0; i < _getItemList.Count; i++)
		{
			if (_getItemList[i].rewData.type == CgachaRewardData.eRewType.god)
			{
				Sprite spr1 = (Sprite)CloadManager.Instance.GetAsset(i, 0);
				Sprite spr2 = (Sprite)CloadManager.Instance.GetAsset(i, 1);

				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.god, (int)_getItemList[i].rewData.rewID, spr1, spr2, _getItemList[i].rewData.quantity);

				Sprite[]	sprRui;
				
				// Sized to ruiList; kinds without a master or with fewer than two icon ids leave a
				// null entry.
				sprRui = new Sprite[_getItemList[i].gp.ruiList.Length];
				for (int j = 0; j < _getItemList[i].gp.ruiList.Length; j++)
				{
					elrinex.entity.KindMasterData	master;

					master = Cserver.GetMasterKind(_getItemList[i].gp.ruiList[j]);
					if(master != null && master.iconFileId.Length >= 2)
					{
						sprRui[j] = (Sprite)CresourceManager.Instance.GetAsset((int)master.iconFileId[1]);
					}
				}

				_guiAll.SetIconRui(i, sprRui);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.item)
			{
				Sprite spr1 = (Sprite)CloadManager.Instance.GetAsset(i, 0);
				
				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.item, (int)_getItemList[i].rewData.rewID, spr1, null, _getItemList[i].rewData.quantity);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.orb)
			{
				Sprite spr1 = (Sprite)CloadManager.Instance.GetAsset(i, 0);
				
				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.gem, (int)_getItemList[i].rewData.rewID, spr1, null, _getItemList[i].rewData.quantity);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.gift)
			{
				Sprite spr1 = (Sprite)CloadManager.Instance.GetAsset(i, 0);

				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.gift, (int)_getItemList[i].rewData.rewID, spr1, null, _getItemList[i].rewData.quantity);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.cos)
			{
				Sprite spr1 = (Sprite)CloadManager.Instance.GetAsset(i, 0);
				Sprite spr2 = (Sprite)CloadManager.Instance.GetAsset(i, 1);

				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.costume, (int)_getItemList[i].rewData.rewID, spr1, spr2, _getItemList[i].rewData.quantity);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.money)
			{
				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.non, (int)_getItemList[i].rewData.rewID, CmainMenu.Instance.GetCmnIcon(CmainMenu.eCmnIcon.yen), null, _getItemList[i].rewData.quantity);
			}
			else
			if(_getItemList[i].rewData.type == CgachaRewardData.eRewType.other)
			{
				_guiAll.SetIconSprite(i, CguiCoIcnAll.eIconType.non, (int)_getItemList[i].rewData.rewID, _getItemList[i].rewData.localSpr, null, _getItemList[i].rewData.quantity);
			}
		}
	}

	//-----------------------------------------------------------------------------------
	public static void SetGachaId(long[]  gachaId)
	{
		_gachaId = gachaId;
	}

	private void DialogSetting(eDlgID state)
	{
		string	base_text;

		base_text = "";
		
		switch (state)
		{
			case eDlgID.lotCheck:	//連続で引く確認
				ClearDialogInfo();

				string	pay_texId;

				pay_texId = "";
				// Pay types not listed here, such as free, leave the pay name empty.
				switch(_payType)
				{
					case Cgacha.ePayType.dia:
						pay_texId = Cserver.GetMasterTextText(323);
						break;

					case Cgacha.ePayType.money:
						pay_texId = Cserver.GetMasterTextText(324);
						break;

					case Cgacha.ePayType.item:
						pay_texId = Cserver.GetMasterTextText(317);
						break;

					case Cgacha.ePayType.helpPoint:
						pay_texId = Cserver.GetMasterTextText(325);
						break;
				}

				base_text = Cserver.GetMasterTextText(41);

				// Format arguments: {0} is the pay name, {1} the price and {2} the lot count.
				base_text = string.Format(base_text, pay_texId, _price, _lotCnt);
				RequestDialog(CguiCoDlgConv.eTitle.confirm, base_text, new CflowBase.sDlgConvBtnInfo((int)CguiGaBtnDlg.eBtnType.yes, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue), new CflowBase.sDlgConvBtnInfo((int)CguiGaBtnDlg.eBtnType.no, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink));
				break;

			case eDlgID.god_crystal:	//女神数オーバー
				// Over three items: one text line per item, made of the item name, a separator
				// text and the count, with a newline between lines but not after the last. Three
				// or fewer use item icons whose sprites LoadFile loaded.
				if(_godOverItem.Count > 3)
				{
					ClearDialogInfo();
					base_text += Cserver.GetMasterTextText(396) + "\n";
					for (int i = 0; i < _godOverItem.Count; i++)
					{
						elrinex.entity.ItemMasterData	itemMaster;
						
						itemMaster = Cserver.GetMasterItem(_godOverItem[i].itemId);
						base_text += itemMaster.name + Cserver.GetMasterTextText(177) +  _godOverItem[i].count;
						if (i != _godOverItem.Count - 1)
						{
							base_text += "\n";
						}
					}

					RequestDialog(CguiCoDlgConv.eTitle.confirm, base_text, new CflowBase.sDlgConvBtnInfo((int)CguiGaBtnDlg.eBtnType.close, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink));
				}
				else
				{
					ClearDialogInfo((int)eDlgID.god_crystal);
					CflowBase.sDlgConvItemInfo[]	item;

					item = new CflowBase.sDlgConvItemInfo[_godOverItem.Count];
					for (int i = 0; i < _godOverItem.Count; i++)
					{
						elrinex.entity.ItemMasterData	itemMaster;
						
						itemMaster = Cserver.GetMasterItem(_godOverItem[i].itemId);

						Sprite spr = (Sprite)CresourceManager.Instance.GetAsset((int)itemMaster.iconFileId);
						item[i] = new CflowBase.sDlgConvItemInfo(CguiCoIcnAll.eIconType.item, spr, _godOverItem[i].count, _godOverItem[i].itemId);
					}

					base_text = Cserver.GetMasterTextText(396);

					RequestDialog((int)eDlgID.god_crystal, CguiCoDlgConv.eTitle.confirm, base_text, new CflowBase.sDlgConvBtnInfo[] { new CflowBase.sDlgConvBtnInfo((int)CguiGaBtnDlg.eBtnType.close, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink) }, item);
				}
				break;

			case eDlgID.bonus:
				ClearDialogInfo();
				
				base_text += Cserver.GetMasterTextText(432) + "\n";
				
				// Same line format as the text item list, one line per bonus reward.
				for(int i=0; i<_bonusList.Count; i++)
				{
					base_text += _bonusList[i].name + Cserver.GetMasterTextText(177) + _bonusList[i].count;
					if(i != _bonusList.Count-1)
					{
						base_text += "\n";
					}
				}
				
				RequestDialog(CguiCoDlgConv.eTitle.confirm, base_text, new CflowBase.sDlgConvBtnInfo((int)CguiGaBtnDlg.eBtnType.close, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink));
				break;
		}
	}
	
	private void CreateRewList()
	{
		// New lists are created first, so later readers get empty lists rather than null when
		// there is no response.
		_getItemList = new List<CgachaResultRewData>();
		_godOverItem = new List<sOverItem>();
		_bonusList = new List<sRew>();
		
		if (Cserver.gachaResponse == null)
		{
			return;
		}

		if (Cserver.gachaResponse.gachaAppearData != null)
		{
			for (int i=0; i< Cserver.gachaResponse.gachaAppearData.Count; i++)
			{
				CgachaResultRewData	rew;
				
				rew = new CgachaResultRewData();

				rew.rewData = new CgachaRewardData();
				rew.rewData.Convert(Cserver.gachaResponse.gachaAppearData[i]);

				if(Cserver.gachaResponse.gachaAppearData[i].itemId != null)
				{
					for (int j = 0; j < Cserver.gachaResponse.gachaAppearData[i].itemId.Length; j++)
					{
						// Counts every item id occurrence across all rewards. Example: reward A
						// with [10,10] and reward B with [10,20] give {10:3, 20:1}.
						int find = _godOverItem.FindIndex(delegate(sOverItem check) {return check.itemId == Cserver.gachaResponse.gachaAppearData[i].itemId[j];});
						
						if (find != -1)
						{
							sOverItem over;
							
							// sOverItem is a struct, so the copy read from the list must be
							// written back after incrementing.
							over = _godOverItem[find];
							over.count++;
							_godOverItem[find] = over;
						}
						else
						{
							sOverItem over = new sOverItem();
							
							over.itemId = Cserver.gachaResponse.gachaAppearData[i].itemId[j];
							over.count  = 1;
							_godOverItem.Add(over);
						}
					}
				}

				// God parameters are only created for rewards with a nonzero god id; SetIconLoad
				// and UpdateIcon read gp for god rewards.
				if (Cserver.gachaResponse.gachaAppearData[i].rewardData.godId != 0)
				{
					rew.gp = Cserver.CreateGodParam((long)(int)Cserver.gachaResponse.gachaAppearData[i].rewardData.godId, Cserver.gachaResponse.gachaAppearData[i].rewardData.level, Cserver.gachaResponse.gachaAppearData[i].rewardData.getOver, Cserver.gachaResponse.gachaAppearData[i].rewardData.abilityFlag);
				}

				rew.bonus = false;
				// Marks the icon as having a present when that draw has any bonus rewards.
				if (Cserver.gachaResponse.gachaAppearData[i].bonusRewardData != null &&
				    Cserver.gachaResponse.gachaAppearData[i].bonusRewardData.Count > 0)
				{
					rew.bonus = true;
				}

				_getItemList.Add(rew);
			}

			// A second pass collects the bonus rewards in draw order for the bonus dialog.
			for (int i=0; i< Cserver.gachaResponse.gachaAppearData.Count; i++)
			{
				if (Cserver.gachaResponse.gachaAppearData[i].bonusRewardData != null)
				{
					for (int j = 0; j < Cserver.gachaResponse.gachaAppearData[i].bonusRewardData.Count; j++)
					{
						sRew	res;

						res = new sRew();
						res.type = CmenuUtility.GetRewardDataType(Cserver.gachaResponse.gachaAppearData[i].bonusRewardData[j]);

						if (res.type != -1)
						{

							res.masterId = CmenuUtility.GetRewardDataMasterId(Cserver.gachaResponse.gachaAppearData[i].bonusRewardData[j]);
							res.count = CmenuUtility.GetRewardDataNum(Cserver.gachaResponse.gachaAppearData[i].bonusRewardData[j]);
							res.name = CmenuUtility.GetRewardDataName(Cserver.gachaResponse.gachaAppearData[i].bonusRewardData[j]);

							_bonusList.Add(res);
						}
					}
				}
			}
		}
	}
	
	private void UpdateMark()
	{
		bool	mark;

		mark = false;

		// Stops at the first gacha in the response that CheckMenuMark flags, then shows or hides
		// the gacha menu button mark.
		for (int i = 0; i < Cserver.gachaResponse.data.Count; i++)
		{
			CgachaData	gacha;

			gacha = new CgachaData();
			gacha.CreateGachaData(Cserver.gachaResponse.data[i]);
			if (gacha != null)
			{
				mark = CgachaData.CheckMenuMark(gacha);
				if (mark)
				{
					mark = true;
					break;
				}
				else
				{
					gacha = null;
				}
			}
		}

		SetMenuBtnUpdate(CguiHoDspMenuBtn.eBtnIdx.gacha, mark);
	}
}
