/*
 * Drives the character box screen as a small state machine. Begin wires the two input systems into
 * the GUI manager, opens the box and enters start. Run polls each frame for a tap or long press on
 * a box entry, then opens the status cover or returns to the deck editor, and waits for the cover
 * to close. The end state hands off to the next flow once, and EndFlowProc disables every input
 * and stops loading.
 */
using UnityEngine;

public class CcharaBoxFlow : CflowBase
{
	[SerializeField]
	private CcharaBoxGuiManager _charaBox;
	[SerializeField]
	private mt.ui.CmtUIEventSystem[] _input;
	
	private eState _state = eState.non;
	
	private byte _wait = 0;
	private float _time = 0;
	private eFlowList _nextFlow;
	
	private bool _pause = false;
    //-------------------------------------------------



    public CcharaBoxFlow()
    {
    }
	
	private void SetState(eState state)
	{
		_state = state;
		_wait = 0;
		_time = 0;
	}

	
	private void Setting()
	{
		SetTelopID(Cserver.eTelopDisplayID.charaBox);
        // InputのON OFFするキーが少なくたり、Input.GetMouseButtonDownのTrueの反応が悪いためButton->user define
		CmenuStatus.SelectGodBoxUniqueID = 0;
		// _input must hold at least two systems indexed by eInput: input at 0, scroll at 1.
		SetInput(_input[(int)eInput.input]);
		SetScrollInput(_input[(int)eInput.scroll]);
		_charaBox.Initialize();
		_charaBox.SetGuiInput(_input[(int)eInput.input]);
		_charaBox.SetScrollInput(_input[(int)eInput.scroll]);
		_charaBox.SetPrevFlow(_flowMgr.GetPrev());
		_charaBox.BoxOpen();

		FadeIn(0.25f);
		SetState(eState.start);
	}
	
	
	protected override void Init()
	{
		_flowMgr.AttachFlow(eFlowList.chara_box, this);
		_nextFlow = eFlowList.non;
		_state = eState.non;
		_time = 0;
		_wait = 0;
		_pause = false;
	}
	
	protected override void UnloadFile ()
	{
		_charaBox.UnloadFile();
	}
	
	protected override void Term()
	{
		_flowMgr.DetachFlow(eFlowList.chara_box,false);
	}
		
	protected override void Begin()
	{
		Setting();
	}
	
	protected override void Run()
	{
		float deltaTime = Ctime.GetUpdate();
		// While paused, _time stops accumulating, but the state machine still runs.
		if(_pause == true)
		{
			deltaTime = 0.0f;
		}
		
		switch(_state)
		{
		case eState.start:
			int pushBoxIdx = _charaBox.GetPushBoxIdx();
			int pressBoxIdx = _charaBox.GetPressBoxIdx();
			// A long press is checked first, so it wins over a push in the same frame. Both open
			// the status cover with buttons and scrolling disabled.
			if(pressBoxIdx != -1)
			{
				_charaBox.EnableBtn(false);
				_input[(int)eInput.scroll].Enabled = false;
				CcharaStatus cover = _coverBase[(int)eCover.charaStatus] as CcharaStatus;
				CcharaParam param = CcharaBox.Instance.GetParam(pressBoxIdx);
				cover.SetCharaUniqueId(param.uniqueID);
				cover.Open();
				SetState(eState.status);
			}
			else if(pushBoxIdx != -1)
			{
				CcharaParam param = CcharaBox.Instance.GetParam(pushBoxIdx);
				CmenuStatus.SelectGodBoxUniqueID = param.uniqueID;
				// When the box was entered from the deck editor, a push is a selection and the
				// flow returns there. From anywhere else, a push only shows status.
				if(_flowMgr.GetPrev() == eFlowList.deck_edit)
				{
					_nextFlow = _flowMgr.GetPrev();
				}
				else
				{
					_charaBox.EnableBtn(false);
					_input[(int)eInput.scroll].Enabled = false;
					CcharaStatus cover = _coverBase[(int)eCover.charaStatus] as CcharaStatus;
					param = CcharaBox.Instance.GetParam(pushBoxIdx);
					cover.SetCharaUniqueId(param.uniqueID);
					cover.Open();
					SetState(eState.status);
				}
			}
			
			if(_nextFlow != eFlowList.non)
			{
				SetState(eState.end);
			}
			break;
			
		case eState.status:
			// Buttons and scrolling come back only after the cover reports that it has ended.
			if(_coverBase[(int)eCover.charaStatus].IsEnd())
			{
				_charaBox.EnableBtn(true);
				_input[(int)eInput.scroll].Enabled = true;
				SetState(eState.start);
			}
			break;
			
		case eState.end:
			// _wait makes EndProc run once. SetState resets it, so it stays 1 until the state
			// changes.
			if(_wait == 0)
			{
				EndProc(_nextFlow, 0, 0.25f, true);
				_wait = 1;
			}
			break;
		}
		_time += deltaTime;
	}
	
	
	protected override void CalcGui()
	{
	}
	
	protected override void EndFlowProc()
	{
		for(int i = 0; i < _input.Length; i++)
		{
			_input[i].Enabled = false;
		}
		
		_charaBox.BoxEndProc();
	}

    private enum eInput
    {
        input,
        scroll ,
    }
	
	private enum eState
	{
		non = -1,
		start,
		status,
		end,
	}
	
	private enum eStateType
	{
		main,
	}
	
	private enum eGui
	{
		num,
	}
	
	private enum eCover
	{
		charaStatus,
		num,
	}
}
