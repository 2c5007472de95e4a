/*
 * Fills the character box GUI from CcharaBox and streams icons for the visible part of the list.
 * Setting runs once through Initialize: it sorts the box by uniqueID, registers an icon file and
 * an element file per character with the load manager, and marks characters already in the current
 * deck. Each frame, Update points the loader at the first shown index and copies the loaded
 * sprites into up to 40 entries. BoxEndProc and UnloadFile stop and release the loading.
 */
using UnityEngine;
using System;
using Extensions;

public class CcharaBoxGuiManager : MonoBehaviour
{
	/// <summary>
	/// Window size given to the load manager and used by the per-frame icon loop in Update.
	/// </summary>
	private const int c_dispCharaNum = 40;
	[SerializeField]
	private CstateManager _stateManager;
	[SerializeField]
	private CbuttonCtrl _scrollPad;

	private int _charaNum = 0;
	private bool _initialize;
	
	
	private enum eGui
	{
		charaBox,
	}
	
	private enum eManagerState
	{
		open,
		close,
	}
	
	private enum eState
	{
		non = -1,
		open,
		idle,
		close,
	}

	private enum eLoadFileIdx
	{
		chara,
		element,
	}

    //-------------------------------------------------

    public void Initialize()
	{
        // Guarded so that a second Initialize on the same instance does not register the files
        // again.
        if (_initialize == false)
        {
		    _initialize = true;
		    Setting();
        }
	}
	
	public void SetPrevFlow(eFlowList prevFlow)
	{
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		charaBoxGui.SetPrevFlow(prevFlow);
	}
	
	public void SetGuiInput(mt.ui.CmtUIEventSystem input)
	{
		if(_stateManager != null)
		{
			_stateManager.SetGuiInput((int)eGui.charaBox, input);
		}
	}
	public void SetScrollInput(mt.ui.CmtUIEventSystem input)
	{
		if(_scrollPad != null)
		{
			_scrollPad.SetEventSystem(input);
		}
	}
	
	public void BoxOpen()
	{
		_stateManager.SetState((int)eManagerState.open, false);
	}
	
	public void BoxClose()
	{
		_stateManager.SetState((int)eManagerState.close, false);
	}
	
	public void BoxEndProc()
	{
		CloadManager.Instance.Stop();
	}
	
	public void UnloadFile()
	{
		CloadManager.Instance.Unload();
	}
	
	public void Term()
	{
	}
		
	public bool IsReady()
	{
		return true;
	}
	
	/// <summary>
	/// ボタン押下時に対象のIndexを取ってくる
	/// </summary>
	/// <returns>対象のIndex/無し：-1</returns>
	public int GetPushBoxIdx()
	{
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		return charaBoxGui.GetPushBoxIdx();
	}
	
	/// <summary>
	/// ボタン長押し時に対象のIndexを取ってくる
	/// </summary>
	/// <returns>対象のIndex/無し：-1</returns>
	public int GetPressBoxIdx()
	{
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		return charaBoxGui.GetPressBoxIdx();
	}
	
	public void EnableBtn(bool enable)
	{
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		charaBoxGui.EnableBtn(enable);
	}
	
	private void Setting()
	{
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		
		_charaNum = CcharaBox.Instance.GetParamCount();
		// Sorting before the loop makes index i of the box match GUI row i and the order of the
		// AddFileID calls.
		CcharaBox.Instance.Sort((int)CcharaBox.eSort.id, eSortOrder.ascending);
		
		charaBoxGui.SetScrollPad(_scrollPad);
		
		Cdeck deck = CdeckStatus.GetDeck(CgameStatus.deckNo);
		CloadManager.Instance.InitSetLoadNum(c_dispCharaNum, true);
		charaBoxGui.InitSetObjectNum(_charaNum);
		
		for(int i = 0; i < _charaNum; i++)
		{
			CcharaParam param = CcharaBox.Instance.GetParam(i);
			elrinex.entity.ElementMasterData elementMaster = Cserver.GetMasterElement(param.elementID);
			int elementFileID = 0;
			if(elementMaster != null)
			{
				// Only the first resource id is used. If the master is missing, 0 is sent as the
				// element file id.
				elementFileID = (int)elementMaster.resourceId[0];
			}
			// Order inside the array matches eLoadFileIdx, chara then element, which Update uses
			// to read the assets back.
			CloadManager.Instance.AddFileID(new int[]{param.res_icon, elementFileID});
			charaBoxGui.SetCharaInfo(i, param.charaID, param.lv, null);
			for(int j = 0; j < deck.units.Length; j++)
			{
				// The deck slot being edited, SelectDeckGodIdx, is skipped, so the character in
				// that slot is not flagged as in use.
				if(param.uniqueID == deck.units[j].charaNo && CmenuStatus.SelectDeckGodIdx != j)
				{
					charaBoxGui.SetUseIcon(i, true);
				}
			}
		}
	}
	
	private void Update()
	{
		if(_initialize == false)
		{
			return;
		}
		
		var charaBoxGui = _stateManager.GetGui((int)eGui.charaBox) as CguiCharaBox;
		int i;
		int startIdx = charaBoxGui.GetDispInfoStartIdx();
		CloadManager.Instance.SetCurrent(startIdx);
		for(i = 0; i < c_dispCharaNum; i++)
		{
			// Stops at the list end. For example, with 50 characters and startIdx 30, only indices
			// 30 to 49 are set.
			if(i+startIdx >= _charaNum)
			{
				break;
			}
			charaBoxGui.SetCharaIcon(i+startIdx, CloadManager.Instance.GetAsset(i+startIdx, (int)eLoadFileIdx.chara) as Sprite);
			charaBoxGui.SetElementIcon(i+startIdx, CloadManager.Instance.GetAsset(i+startIdx, (int)eLoadFileIdx.element) as Sprite);
		}
	}
}
