/*
 * Builds a gacha contents screen from the server's gacha detail response: a list of every distinct
 * reward and a pickup strip of the rows flagged new. The static gacha id and type are set first,
 * RequestServer fetches details for that id, and LoadFile loads the pickup and kind-icon resources
 * and counts the pickup rows. Begin then calls Setting, which merges duplicate rows into
 * CgachaDetail groups and fills both GUI lists. Run copies streamed icons into the list each frame
 * and opens a status cover when an entry is pressed. UnloadFile releases every resource id
 * recorded in _fileID.
 */
using System.Collections.Generic;
using System;
using mt.ui;
using elrinex;
using elrinex.entity;
using UnityEngine;
using UnityEngine.UI;

public class CgachaList : CflowBase
{
	enum eGui
	{
		list = 0,
		pickup,
		num
	}

	enum eInput
	{
		input = 0,
		scroll
	}

	enum eState
	{
		non = -1,
		start = 0,
		status,
		end
	}

	enum eStateType
	{
		main = 0
	}

	/// <summary>
	/// Index 0 is the scroll pad of the full list and index 1 that of the pickup list; both are
	/// bound to the scroll input.
	/// </summary>
	[SerializeField]
	private CbuttonCtrl[] _pad;
	[SerializeField]
	private CmtUIEventSystem[] _input;

	private List<CgachaDetail>	_gachaDetail;
	private eState				_state = eState.non;
	private float				_time = 0.0f;
	/// <summary>
	/// Counted in LoadFile and used by Setting to size the pickup list, so LoadFile must run first;
	/// both apply the same newFlag filter, so the counts match.
	/// </summary>
	private int					_pickupNum = 0;
	/// <summary>
	/// Number of merged reward groups, which is also the row count Run walks.
	/// </summary>
	private int					_dataNum = 0;
	/// <summary>
	/// Resource ids loaded in LoadFile and released in UnloadFile, including zero ids for rewards
	/// that had no resource.
	/// </summary>
	private List<int>			_fileID;
	/// <summary>
	/// Static, so a value set through SetGachaID before the flow runs is what RequestServer sends;
	/// defaults to 1.
	/// </summary>
	static private long			_gachaID = 1;
	static private CgachaData.eGachaType _gachaType;
	eFlowList					_nextFlow;
    /// <summary>
    /// One row per distinct reward: keeps the first detail row it was built from and counts how
    /// many rows, and how many with a positive rate, share that reward.
    /// </summary>
    class CgachaDetail
    {
        // ガチャ詳細情報
        private GachaDetailData  _detailData;
        // 排出率指定数
        private int _boxNum;
        // 排出テーブル数
        private int _boxMax;

        public CgachaDetail(GachaDetailData detailData)
        {
            _detailData = detailData;
            _boxNum = 0;
            _boxMax = 0;
            SetDetailData(detailData);
        }

        public GachaDetailData GetDetailData()
        {
            return _detailData;
        }

        public int GetBoxNum()
        {
            return _boxNum;
        }

        public int GetBoxMax()
        {
            return _boxMax;
        }

        /// <summary>
        /// Later duplicate rows only update the counts; _detailData stays the first row. Example:
        /// three rows for one reward with rates 5, 0 and 2 give _boxNum 2 and _boxMax 3.
        /// </summary>
        public void SetDetailData( GachaDetailData detailData )
        {
            // 同じ情報が来た時、呼ぶ
            if (detailData.rate > 0)
            {
                _boxNum++;
            }
            _boxMax++;
        }
    }

	void SetState( eState state )
	{
		_state = state;
		_time = 0.0f;
	}

	/// <summary>
	/// Assumes the detail response has arrived and LoadFile has run, since it reads _pickupNum and
	/// the resources loaded there.
	/// </summary>
	void Setting()
	{
		_gachaDetail = new List<CgachaDetail>();
		List<GachaDetailData> detailData = Cserver.gachaResponse.detailData;
		// 表示順で取得
		detailData.Sort((a, b) => (int)(a.orderNo - b.orderNo));
		{
			int i = 0;
			while(i < detailData.Count)
			{
				CgachaDetail data = null;
				
				// Rows with reward id 0 are grouped by godId, all others by reward id; Find runs
				// at once, so the captured i still points at the current row.
				if(detailData[i].rewardData.id == 0)
				{
					data = _gachaDetail.Find((a) => a.GetDetailData().rewardData.godId == detailData[i].rewardData.godId);
				}
				else
				{
					data = _gachaDetail.Find((a) => a.GetDetailData().rewardData.id == detailData[i].rewardData.id);
				}

				if(data != null)
				{
                    data.SetDetailData(detailData[i]);
				}
				else
				{
					_gachaDetail.Add(new CgachaDetail(detailData[i]));
				}

				++i;
			}
		}
		SetInput(_input[(int)eInput.input]);
		SetScrollInput(_input[(int)eInput.scroll]);

		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.list, _input[(int)eInput.input]);
		_stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.pickup, _input[(int)eInput.input]);

		_stateMgr[(int)eStateType.main].SetState((int)eGui.list, false);
		
		CguiGlAll glAll = _stateMgr[(int)eStateType.main].GetGui((int)eGui.list) as CguiGlAll;
		glAll.SetGachaType(_gachaType);
		glAll.SetScrollPad(_pad[0]);

		_pad[0].SetEventSystem(_input[(int)eInput.scroll]);

		// Box gachas show a total over all groups, e.g. groups counting 2 of 3 and 1 of 1 give 3
		// of 4.
		if (_gachaType == CgachaData.eGachaType.box)
		{
			int boxNum = 0;
			int boxMax = 0;

			for (var i = 0; i < _gachaDetail.Count; ++i)
			{
				boxNum += _gachaDetail[i].GetBoxNum();
				boxMax += _gachaDetail[i].GetBoxMax();
			}
			
			glAll.SetBoxNum(boxNum, boxMax);
		}

		CloadManager.Instance.InitSetLoadNum(25, true);
		// From here each group queues its icon and element through AddFileID in row order; Run
		// reads them back by row index, slot 0 the icon and slot 1 the element.
		glAll.InitSetObjectNum(_gachaDetail.Count);

		_dataNum = _gachaDetail.Count;
		for(int i = 0;i < _gachaDetail.Count;++i)
		{
			GachaDetailData data = _gachaDetail[i].GetDetailData();
			// Here "new" means a rate of zero or less, not the server's newFlag field that the
			// pickup list uses.
			bool newFlag = (data.rate <= 0);
			double rate = data.rate;
			
			// ボックスは排出率を隠す
			if (_gachaType == CgachaData.eGachaType.box)
			{
				rate = 0;
			}
			
			
			bool bonus = false;
			if(data.bonusRewardData.Count > 0)
			{
				bonus = true;
			}
			int boxNum = _gachaDetail[i].GetBoxNum();
            int boxMax = _gachaDetail[i].GetBoxMax();

			// Gods are tested first, then costumes, and any other reward is treated as an item.
			if(data.rewardData.godId != 0)
			{
				CgodParam	gp = Cserver.CreateGodParam(data.rewardData.godId, -1);
				RarityMasterData rd = Cserver.GetMasterRarity(gp.godRarityID);
				int rarity = 0;
				if(rd != null)
				{
					rarity = rd.starNum;
				}
				ElementMasterData ed = Cserver.GetMasterElement(gp.elementID);
				CloadManager.Instance.AddFileID(gp.res_icon,(int)ed.resourceId[0]);
				glAll.SetGodInfo(i,gp.lv,rarity,null,null,gp.godID);
				glAll.SetInfo(i,gp.godID,rate,CguiCoIcnAll.eIconType.god,newFlag,gp.ruiList,bonus,boxNum,boxMax);
			}
			else if(data.rewardData.costumeId != 0)
			{
				CostumeMasterData cm = Cserver.GetMasterCostume(data.rewardData.costumeId);
				int resId = 0;
				// Uses the fourth resource id when there are at least four, otherwise the first,
				// and 0 when there are none; e.g. five ids give index 3, two ids give index 0.
				if(cm.resourceId.Length > 0)
				{
					resId = (int)cm.resourceId[0];
					if(cm.resourceId.Length > 3)
					{
						resId = (int)cm.resourceId[3];
					}
				}
				CcharaParam cp = Cserver.CreateCharaParam(cm.studentId,1,0);
				ElementMasterData ed = Cserver.GetMasterElement(cp.elementID);
				CloadManager.Instance.AddFileID(resId,(int)ed.resourceId[0]);
				glAll.SetGodInfo(i,0,0,null,null,(int)cm.id);
				glAll.SetInfo(i,(int)cm.id,rate,CguiCoIcnAll.eIconType.costume,newFlag,new long[0],bonus,boxNum,boxMax);
			}
			else
			{
				long itemIcon = CmenuUtility.GetRewardDataIconID(data.rewardData, true);
				// A nonzero icon id is loaded by the load manager and set later in Run; with id 0
				// the sprite is fetched now and passed in directly.
				if(itemIcon != 0)
				{
					glAll.SetGodInfo(i,0,0,null,null,(int)CmenuUtility.GetRewardDataMasterId(data.rewardData));
				}
				else
				{
					glAll.SetGodInfo(i,0,0,CmenuUtility.GetRewardDataIcon(data.rewardData, true),null,(int)CmenuUtility.GetRewardDataMasterId(data.rewardData));
				}
				CloadManager.Instance.AddFileID((int)itemIcon);
				glAll.SetInfo(i,(int)CmenuUtility.GetRewardDataMasterId(data.rewardData),rate,CguiCoIcnAll.eIconType.item,newFlag,new long[0],bonus,boxNum,boxMax);
			}
		}
		
		CguiGlPickup glPickup = _stateMgr[(int)eStateType.main].GetGui((int)eGui.pickup) as CguiGlPickup;
		glPickup.SetScrollPad(_pad[1]);
		_pad[1].SetEventSystem(_input[(int)eInput.scroll]);
		// Counts only the rows actually filled, so it ends equal to _pickupNum.
		int idx = 0;
		glPickup.InitSetObjectNum(_pickupNum);
		for(int i = 0;i < detailData.Count;++i)
		{
			// God rows use kind icons that LoadFile loaded for every god row; kinds without a
			// second icon id leave a null slot.
			if(detailData[i].rewardData.godId != 0)
			{
				if(!detailData[i].newFlag)
				{
					continue;
				}
				CgodParam	gp = Cserver.CreateGodParam(detailData[i].rewardData.godId, -1);
				RarityMasterData rd = Cserver.GetMasterRarity(gp.godRarityID);
				int rarity = 0;
				if(rd != null)
				{
					rarity = rd.starNum;
				}
				ElementMasterData ed = Cserver.GetMasterElement(gp.elementID);
				long[] rui = gp.ruiList;
				Sprite[] ruiIcon = new Sprite[rui.Length];
				for(int j = 0;j < rui.Length;++j)
				{
					KindMasterData km = Cserver.GetMasterKind(rui[j]);
					if(km != null && km.iconFileId.Length >= 2)
					{
						ruiIcon[j] = CresourceManager.Instance.GetAsset((int)km.iconFileId[1]) as Sprite;
					}
				}
				glPickup.SetGodInfo(idx,gp.lv,rarity,gp.godID,CguiCoIcnAll.eIconType.god,CresourceManager.Instance.GetAsset(gp.res_icon) as Sprite,CresourceManager.Instance.GetAsset((int)ed.resourceId[0]) as Sprite,ruiIcon);
				++idx;
			}
			else if(!detailData[i].newFlag)
			{
				continue;
			}
			else if(detailData[i].rewardData.itemId != 0)
			{
				ItemMasterData itemMaster = Cserver.GetMasterItem(detailData[i].rewardData.itemId);
				Sprite item = CmenuUtility.GetRewardDataIcon(detailData[i].rewardData, true);
				// The owned count from the item box is passed in the slot that gods use for their
				// level.
				int num = CitemBox.Instance.GetItemNum((int)itemMaster.id);
				glPickup.SetGodInfo(idx,num,0,(int)itemMaster.id,CguiCoIcnAll.eIconType.item,item,null,new Sprite[0]);
				++idx;
			}
			else if(detailData[i].rewardData.costumeId != 0)
			{
				Sprite cos = CmenuUtility.GetRewardDataIcon(detailData[i].rewardData, true);
				Sprite element = CmenuUtility.GetRewardDataElement(detailData[i].rewardData);
				glPickup.SetGodInfo(idx,0,0,(int)detailData[i].rewardData.costumeId,CguiCoIcnAll.eIconType.costume,cos,element,new Sprite[0]);
				++idx;
			}
			else
			{
				glPickup.SetGodInfo(idx,0,0,(int)CmenuUtility.GetRewardDataMasterId(detailData[i].rewardData),CguiCoIcnAll.eIconType.item,CmenuUtility.GetRewardDataIcon(detailData[i].rewardData, true),null,new Sprite[0]);
				++idx;
			}
		}

		FadeIn(0.25f);

		SetState(eState.start);
	}

	protected override void Init()
	{
		// _fileID is created here so LoadFile can add to it.
		_flowMgr.AttachFlow(eFlowList.title, this);

		_state = eState.non;

		_time = 0.0f;

		_fileID = new List<int>();
	}

	protected override void Term()
	{
		_flowMgr.DetachFlow(eFlowList.title, false);
	}

	protected override void RequestServer()
	{
		Cserver.RequestGachaDetail(_gachaID);
	}

	/// <summary>
	/// Releases the load manager's queue first, then each id recorded during LoadFile, and empties
	/// the list for the next load.
	/// </summary>
	protected override void UnloadFile()
	{
		CloadManager.Instance.Unload();
		for(int i = 0;i < _fileID.Count;++i)
		{
			CresourceManager.Instance.Unload(_fileID[i]);
		}
		_fileID.Clear();
	}

	/// <summary>
	/// Mirrors the branch order and newFlag filter of Setting. Kind icons are loaded for every god
	/// row, since Run shows them on list rows, while element and portrait only for new ones.
	/// </summary>
	protected override void LoadFile()
	{
		int pickupNum = 0;
		List<GachaDetailData> detailData = Cserver.gachaResponse.detailData;
		for(int i = 0;i < detailData.Count;++i)
		{
			if(detailData[i].rewardData.godId != 0)
			{
				CgodParam	gp = Cserver.CreateGodParam(detailData[i].rewardData.godId, -1);
				long[] rui = gp.ruiList;
				for(int j = 0;j < rui.Length;++j)
				{
					KindMasterData km = Cserver.GetMasterKind(rui[j]);
					if(km != null && km.iconFileId.Length >= 2)
					{
						CresourceManager.Instance.Load((int)km.iconFileId[1]);
						_fileID.Add((int)km.iconFileId[1]);
					}
				}

				if(!detailData[i].newFlag)
				{
					continue;
				}
				
				ElementMasterData ed = Cserver.GetMasterElement(gp.elementID);
				CresourceManager.Instance.Load((int)ed.resourceId[0]);
				CresourceManager.Instance.Load(gp.res_icon);
				_fileID.Add((int)ed.resourceId[0]);
				_fileID.Add(gp.res_icon);
				
				++pickupNum;
			}
			else if(detailData[i].rewardData.costumeId != 0)
			{
				if(!detailData[i].newFlag)
				{
					continue;
				}
				CostumeMasterData cm = Cserver.GetMasterCostume(detailData[i].rewardData.costumeId);
				int resId = 0;
				if(cm.resourceId.Length > 0)
				{
					resId = (int)cm.resourceId[0];
					if(cm.resourceId.Length > 3)
					{
						resId = (int)cm.resourceId[3];
					}
				}
				CcharaParam cp = Cserver.CreateCharaParam(cm.studentId,1,0);
				ElementMasterData ed = Cserver.GetMasterElement(cp.elementID);
				if(resId != 0)
				{
					CresourceManager.Instance.Load(resId);
				}
				CresourceManager.Instance.Load((int)ed.resourceId[0]);
				// resId is recorded even when it was 0 and not loaded.
				_fileID.Add(resId);
				_fileID.Add((int)ed.resourceId[0]);
				++pickupNum;
			}
			else
			{
				if(!detailData[i].newFlag)
				{
					continue;
				}
				long itemIcon = CmenuUtility.GetRewardDataIconID(detailData[i].rewardData, true);
				if(itemIcon != 0)
				{
					CresourceManager.Instance.Load((int)itemIcon);
				}
				_fileID.Add((int)itemIcon);
				++pickupNum;
			}
		}
		_pickupNum = pickupNum;
	}

	protected override void Begin()
	{
		Setting();
	}

	protected override void Run()
	{
		CguiGlAll glAll = _stateMgr[(int)eStateType.main].GetGui((int)eGui.list) as CguiGlAll;
		CguiGlPickup glPickup = _stateMgr[(int)eStateType.main].GetGui((int)eGui.pickup) as CguiGlPickup;
		float deltaTime = Ctime.GetUpdate();

		switch (_state)
		{
		case eState.start:
			// Fills rows from the first visible one to the end, e.g. with 10 rows and startIdx 4,
			// rows 4 to 9 are set and the loop breaks when i reaches 6.
			int startIdx = glAll.GetDispInfoStartIdx();
			
			CloadManager.Instance.SetCurrent(startIdx);
			for(int i = 0;i < _dataNum;++i)
			{
				if(i + startIdx >= _dataNum)
				{
					break;
				}
				Sprite icon = CloadManager.Instance.GetAsset(i + startIdx, 0) as Sprite;
				Sprite element = CloadManager.Instance.GetAsset(i + startIdx, 1) as Sprite;
				glAll.SetIcon(i + startIdx,icon);
				glAll.SetElement(i + startIdx,element);
				long[] rui = glAll.GetRuiId(i + startIdx);
				for(int j = 0;j < rui.Length;++j)
				{
					KindMasterData km = Cserver.GetMasterKind(rui[j]);
					if(km != null && km.iconFileId.Length >= 2)
					{
						glAll.SetRuiIcon(i + startIdx,j,CresourceManager.Instance.GetAsset((int)km.iconFileId[1]) as Sprite);
					}
				}
			}

			// Selection order is a press on the list, a press on the pickup, a push on the list,
			// then a push on the pickup; -1 means nothing was chosen.
			int godID = glAll.GetPressGodID();
			if(godID == -1)
			{
				godID = glPickup.GetPressGodID();
			}
			if(godID == -1)
			{
				godID = glAll.GetPushGodID();
			}
			if(godID == -1)
			{
				godID = glPickup.GetPushGodID();
			}
			if(godID != -1)
			{
				CgodStatus status = _coverBase[0] as CgodStatus;
				CgodParam gp = Cserver.CreateGodParam(godID, -1);
				status.SetGodParam(gp);
				status.Open();
				// Both lists drop their pending buttons before the flow switches to the status
				// state.
				glAll.GetMenuCtrl().ClearBtnAll();
				glPickup.GetMenuCtrl().ClearBtnAll();
				SetState(eState.status);
			}
			break;
		case eState.status:
			// Once the cover reports it has ended, scroll input is re-enabled, the pickup wait
			// time is reset and list handling resumes.
			if (_coverBase[0].IsEnd())
			{
				_input[(int)eInput.scroll].Enabled = true;
				SetState(eState.start);
				glPickup.SetWaitTime(0);
			}
			break;


		case eState.end:
			break;
		}

		// Time spent in the current state; SetState resets it to zero.
		_time += deltaTime;
	}
	
	protected override void CalcGui()
	{
	}

	protected override void EndFlowProc()
	{
		CloadManager.Instance.Stop();
	}
	
	/// <summary>
	/// Must be called before the flow's server request, which reads this value.
	/// </summary>
	static public void SetGachaID( long gachaID )
	{
		_gachaID = gachaID;
	}

	/// <summary>
	/// Setting reads this to decide whether box totals are shown and rates hidden.
	/// </summary>
	static public void SetGachaType(CgachaData.eGachaType gachaType)
	{
		_gachaType = gachaType;
	}
}
