/*
 * Runs the god box screen as a per-frame state machine. Begin calls Setting, which reads
 * CmenuStatus.NextFlow to decide whether the box picks a god for another flow or only browses,
 * loads that flow's effects and opens the GUI. Run then polls the GUI each frame. A pushed box
 * either returns its unique ID through CmenuStatus.SelectGodBoxUniqueID, opens a full or mini
 * status window, or shows a limit dialog, and the sort cover can re-filter CgodBox. EndFlowProc
 * and IsEndFlow shut down input and wait on effect loading around the flow change.
 */
using UnityEngine;
using elrinex.entity;

public class CgodBoxFlow : CflowBase
{
    enum eCover {
        godStatus = 0,
        sort,
        godStatusMini,
    }

    enum eGui {
        num = 0,
    }

    enum eInput {
        input = 0,
        scroll,
    }

    enum eState
    {
        non = -1,
        start,
        status,
        limitDlg,
        sort,
        statusMini,
        end
    }

    enum eStateType
    {
        main = 0,
    }

    [SerializeField]
    CgodBoxGuiManager _godBox;

    [SerializeField]
    mt.ui.CmtUIEventSystem[] _input;

    eState _state;
    /// <summary>
    /// SetState resets this to 0; the end state sets it to 1 so EndProc runs only once.
    /// </summary>
    byte _wait = 0;
    float _time = 0f;
    eFlowList _nextFlow = eFlowList.non;
    bool _pause = false;
    /// <summary>
    /// Holds the box index saved when the mini status opens, so the status and mini status states
    /// can refetch the same god.
    /// </summary>
    int _pushNo = 0;
    /// <summary>
    /// Keeps a copy of CmenuStatus.NextFlow taken in Setting. BTN_TRANING_TOP clears
    /// CmenuStatus.NextFlow, so EndFlowProc needs this copy to unload the effect loaded at setup.
    /// </summary>
    eFlowList _menuNextFlow = eFlowList.non;

    void SetState(eState state)
    {
        _state = state; _wait = 0; _time = 0f;
    }

    void Setting()
    {
        _menuNextFlow = CmenuStatus.NextFlow;
        SetTelopID(Cserver.eTelopDisplayID.godBox);

        // The selection is cleared so a value from an earlier visit is not read back by the next
        // flow.
        CmenuStatus.SelectGodBoxUniqueID = 0L;

        SetInput(_input[(int)eInput.input]);
        SetScrollInput(_input[(int)eInput.scroll]);

        // Effects load only when a target flow is set and the previous flow was not that same
        // target.
        if (_flowMgr.GetPrev() != CmenuStatus.NextFlow && CmenuStatus.NextFlow != eFlowList.non) {
            CtrCharaGuiManager.LoadEffect(CmenuStatus.NextFlow);
        }


        _godBox.Initialize(CmenuStatus.NextFlow);
        _godBox.SetGuiInput(_input[(int)eInput.input]);
        _godBox.SetScrollInput(_input[(int)eInput.scroll]);

        // An exception previous flow, when one is set, takes precedence over the plain previous
        // flow for the GUI.
        eFlowList prevFlow = _flowMgr.GetExceptionPrevFlow();

        if (prevFlow == eFlowList.non) {
            prevFlow = _flowMgr.GetPrev();
        }
        _godBox.SetPrevFlow(prevFlow);

        _godBox.BoxOpen();

        // The tutorial character is placed relative to the box position of the rarest god.
        if (IsTutorial()) {
            UnityEngine.Vector3 mostRare = _godBox.GetMostRareGodPos();
            mostRare.x = mostRare.x - 236.0f;
            mostRare.y = mostRare.y + 236.0f;
            mostRare.z = -700.0f;

            SetTutorialCharaPosition(0, mostRare);
        }

        // The sort cover is bound to god_list, the state GodUpdateSort reads, so choices made here
        // take effect on the re-sort.
        Csort sort = _coverBase[(int)eCover.sort] as Csort;
        sort.SetType(CsortState.eType.god_list);

        sort.SetWindowType(Csort.eType.sort);

        FadeIn(0.25f);

        SetState(eState.start);

        // Picks the cover texture for the target flow; flows not listed leave the texture
        // unchanged.
        if (CmenuStatus.NextFlow != eFlowList.non) {
            switch (CmenuStatus.NextFlow) {
                case eFlowList.mix:
                case eFlowList.training_strong:
                    this.SetContainTexture(CguiCoCont.eTexture.godMix);
                    break;
                case eFlowList.training_skill:
                    this.SetContainTexture(CguiCoCont.eTexture.skill);
                    break;
                case eFlowList.training_evolve:
                    this.SetContainTexture(CguiCoCont.eTexture.evolve);
                    break;
                case eFlowList.training_limit:
                    this.SetContainTexture(CguiCoCont.eTexture.limit);
                    break;
                case eFlowList.training_offering:
                    this.SetContainTexture(CguiCoCont.eTexture.offering);
                    break;
                case eFlowList.training_virtue:
                    this.SetContainTexture(CguiCoCont.eTexture.virtue);
                    break;
            }
        }
    }

    protected override void Init()
    {
        _flowMgr.AttachFlow(eFlowList.god_box, this);

        _nextFlow = eFlowList.non;
        _state = eState.non;
        _time = 0f;
        _wait = 0;
        _pause = false;
    }

    protected override void UnloadFile()
    {
        _godBox.UnloadFile();

    }

    protected override void Term()
    {
        _flowMgr.DetachFlow(eFlowList.god_box);
    }

    protected override void Begin()
    {
        Setting();
    }

    protected override void Run()
    {
        float dt = Ctime.GetUpdate();

        // Pausing zeroes the frame delta, so _time stops advancing while the states still run.
        if (_pause) {
            dt = 0f;
        }

        CgodStatus status = _coverBase[(int)eCover.godStatus] as CgodStatus;
        CgodStatusMini miniStatus = _coverBase[(int)eCover.godStatusMini] as CgodStatusMini;
        Csort sort = _coverBase[(int)eCover.sort] as Csort;

        switch (_state) {
        case eState.start:
            int pushIdx = _godBox.GetPushBoxIdx();
            int pushSort = _godBox.GetPushSort();
            int pressIdx = _godBox.GetPressBoxIdx();

            // A press on a box is checked before a push. When the previous flow is deck_edit the
            // press is ignored, so there only a push opens anything.
            if (pressIdx != CgodBoxGuiManager.NOT_PUSH) {
                if (_flowMgr.GetPrev() != eFlowList.deck_edit) {
                    _godBox.EnableBtn(false);
                    CgodParam param = CgodBox.Instance.GetParam(pressIdx);
                    status.SetUniqueData(param.uniqueID, param.favo);
                    status.SetGodUniqueId(param.uniqueID);
                    status.Open();
                    SetState(eState.status);
                }
            } else if (pushIdx != CgodBoxGuiManager.NOT_PUSH) {
                CgodParam param = CgodBox.Instance.GetParam(pushIdx);
                // A set NextFlow means the box is choosing a god for that flow. A limited box
                // shows a notice; any other box stores its unique ID and leaves for that flow.
                if (CmenuStatus.NextFlow != eFlowList.non) {
                    if (_godBox.IsLimitInfo(pushIdx)) {
                        ClearDialogInfo();

                        string text = string.Empty;
                        // Text IDs exist only for mix, strong, evolve, limit and virtue; for other
                        // flows the text stays empty.
                        switch (CmenuStatus.NextFlow) {
                            case eFlowList.mix:
                            case eFlowList.training_strong:
                                text = Cserver.GetMasterTextText(376);
                                break;
                            case eFlowList.training_evolve:
                                text = Cserver.GetMasterTextText(377);
                                break;
                            case eFlowList.training_limit:
                                text = Cserver.GetMasterTextText(378);
                                break;
                            case eFlowList.training_virtue:
                                text = Cserver.GetMasterTextText(379);
                                break;
                        }

                        // The dialog has a single close button, and the flow waits in limitDlg
                        // until the dialog ends.
                        RequestDialog(CguiCoDlgConv.eTitle.confirm, text, new sDlgConvBtnInfo[1]{new sDlgConvBtnInfo(CDLG_NO, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true)});
                        StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);
                        SetState(eState.limitDlg);
                    } else {
                        CmenuStatus.SelectGodBoxUniqueID = param.uniqueID;
                        _nextFlow = CmenuStatus.NextFlow;
                    }

                } else {
                    _godBox.EnableBtn(false);

                    // Arriving from deck_edit, directly or as the exception previous flow, opens
                    // the mini status and stores the box index in _pushNo. Any other arrival opens
                    // the full status.
                    if (_flowMgr.GetPrev() == eFlowList.deck_edit || _flowMgr.GetExceptionPrevFlow() == eFlowList.deck_edit) {
                        _pushNo = pushIdx;
                        miniStatus.SetGodParam(param);
                        miniStatus.Open();

                        if (IsNotStatusTutorial()) {
                            miniStatus.SetBtnTutorial();
                        }

                        SetState(eState.statusMini);
                        SetTutorialCommand(CtutorialCtrl.eCommand.push_god, true, 0f);
                    } else {
                        param = CgodBox.Instance.GetParam(pushIdx);
                        status.SetUniqueData(param.uniqueID, param.favo);
                        status.SetGodUniqueId(param.uniqueID);
                        status.Open();

                        SetState(eState.status);                    
                    }
                }
            }

            // The sort cover opens showing how many gods pass its current filters against the
            // total count.
            if (pushSort != CgodBoxGuiManager.NOT_PUSH) {
                sort.Open();
                sort.SetHitNum(CgodBox.Instance.UpdateFilterNum(sort.eleFlags, sort.abiFlags), CgodBox.Instance.GetParamCount());
                _godBox.EnableBtn(false);
                SetState(eState.sort);
            }

            // This is set by a selection above, and the flow moves to end in the same frame.
            if (_nextFlow != eFlowList.non) {
                SetState(eState.end);
            }
            break;
        case eState.limitDlg:
            // Buttons stay enabled on this path because they were never disabled before the
            // dialog.
            if (IsEndDialog() == true) {
                SetState(eState.start);
            }
            break;
        case eState.status:
            if (status.IsEnd() == true) {
                // Coming from deck_edit, closing the status reopens the mini status for _pushNo,
                // which the push path set; the press path, which skips _pushNo, is ignored in that
                // case. Only the plain previous flow is checked here, so arriving through the
                // exception previous flow returns to start instead.
                if (_flowMgr.GetPrev() == eFlowList.deck_edit) {
                    CgodParam param = CgodBox.Instance.GetParam(_pushNo);
                    miniStatus.SetGodParam(param);
                    miniStatus.Open();
                    SetState(eState.statusMini);
                } else {
                    _godBox.EnableBtn(true);
                    SetState(eState.start);
                }
            }
            break;
        case eState.sort:
            // The hit count refreshes live while the filters change.
            if (sort.GetFilterUpdate()) {
                sort.SetHitNum(CgodBox.Instance.UpdateFilterNum(sort.eleFlags, sort.abiFlags), CgodBox.Instance.GetParamCount());
            }

            if (sort.IsEnd()) {
                // Re-sorting and rebuilding the box GUI happen only when the cover reports a
                // change.
                if (sort.IsChange()) {
                    CgodBox.Instance.GodUpdateSort();
                    _godBox.ReSetting(CmenuStatus.NextFlow);
                }
                _godBox.EnableBtn(true);
                SetState(eState.start);
            }
            break;
        case eState.statusMini:
            if (_wait == 0 && miniStatus.IsEnd()) {
                // The button pressed picks the exit. No button returns to browsing, and
                // return-to-deck hands the god back to deck_edit. Status opens the full window,
                // which comes back here on close, and training top goes to training_top.
                switch (miniStatus.pushNum) {
                case CgodStatusMini.NOT_PUSH:
                    _godBox.EnableBtn(true);
                    SetState(eState.start);
                    break;
                case CgodStatusMini.BTN_RETURN_GODDECK:
                    SetTutorialCommand(CtutorialCtrl.eCommand.play_other, true, 0f);
                    CgodParam param = CgodBox.Instance.GetParam(_pushNo);
                    CmenuStatus.SelectGodBoxUniqueID = param.uniqueID;
                    _nextFlow = eFlowList.deck_edit;
                    SetState(eState.end);
                    break;
                case CgodStatusMini.BTN_STATUS:
                    param = CgodBox.Instance.GetParam(_pushNo);
                    status.SetGodUniqueId(param.uniqueID);
                    status.Open();
                    SetState(eState.status);
                    break;
                case CgodStatusMini.BTN_TRANING_TOP:
                    param = CgodBox.Instance.GetParam(_pushNo);
                    CmenuStatus.SelectGodBoxUniqueID = param.uniqueID;
                    // With NextFlow cleared, IsEndFlow no longer waits on the old target's effect,
                    // and EndFlowProc unloads that effect through _menuNextFlow.
                    CmenuStatus.NextFlow = eFlowList.non;
                    _nextFlow = eFlowList.training_top;
                    SetState(eState.end);

                    CsaveData.count++;
                    break;
                }
            }
            break;
        case eState.end:
            // EndProc runs once; _wait stays 1 until a later SetState.
            if (_wait == 0) {
                EndProc(_nextFlow);
                _wait = 1;
            }
            break;
        }

        _time += dt;
    }

    protected override void CalcGui()
    {
    }
    
    protected override void EndFlowProc()
    {
        for(int i = 0; i < _input.Length; i ++)
        {
            _input[i].Enabled = false;
        }

        _godBox.BoxEndProc();
        
        // Unloads the effects loaded in Setting unless the flow being entered is that same target.
        if(_menuNextFlow != NextFlowNo &&
           _menuNextFlow != eFlowList.non)
        {
            CtrCharaGuiManager.UnloadEffect(_menuNextFlow);
        }
    }

    /// <summary>
    /// When entering the flow that CmenuStatus.NextFlow names, the transition waits until its
    /// effect has finished loading; any other target ends at once.
    /// </summary>
    protected override bool IsEndFlow()
    {
        bool isEnd = true;
        if (NextFlowNo == CmenuStatus.NextFlow) {
            isEnd = CtrCharaGuiManager.IsEndLoadEffect(CmenuStatus.NextFlow);
        }
        return isEnd;
    }
}
