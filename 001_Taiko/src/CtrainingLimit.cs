/*
 * Runs the limit-break screen for the god chosen in CmenuStatus. Setting fills the lower panel
 * with up to two material rows, with held counts, the cost at the current over count and the level
 * texts, and records each shown material in _useItem/_useNum in row order. Run steps a state
 * machine each frame: a material button opens a confirm dialog, YES sends the server request,
 * success plays the effect for the pushed row, then icons are unloaded, reloaded and Setting runs
 * again. Once the over count reaches its cap after a reload, the flow returns to the previous one.
 */
using System.Collections.Generic;

using UnityEngine;

using elrinex.command;
using elrinex.entity;

public class CtrainingLimit : CflowBase {
    private enum eInput {
        input = 0,
		scroll,
    };

    private enum eGui {
        under = 0,
        limit,

        num,
    };

    private enum eStateType {
        main = 0,
    };

    private enum eState {
        non = -1,

        start = 0,
		confirm,
        server,
        eff_start,
        eff,
        load,

        end,
    };

    private eState _state;
    private float _time;
    private eFlowList _nextFlow;
    /// <summary>
    /// Ids of icon files loaded by LoadFile; UnloadFile unloads each one and empties the list.
    /// </summary>
    private List<int> _fileID;

    [SerializeField] private CbuttonCtrl _dummy;
    /// <summary>
    /// Indexed by eInput: the main input system first, the scroll input system second.
    /// </summary>
    [SerializeField] private mt.ui.CmtUIEventSystem[] _input;

    // 変数.
	private int _btn;               // 交換した素材のボタンno.
    /// <summary>
    /// First element number of the god's element master; used both to pick the over master and as
    /// an argument to the server request.
    /// </summary>
    private int _elementNo;
    /// <summary>
    /// Set by Setting when the over count has reached the last levelMax index; nothing here sets it
    /// back to false, so later presses only show the notice dialog.
    /// </summary>
    private bool _impsLimit;
    /// <summary>
    /// Parallel to _useNum: each material row that Setting fills adds one entry, and eff_start
    /// reads both lists by the pushed button index.
    /// </summary>
    private List<long> _useItem;
    private List<int> _useNum;

    // 定数.
    private readonly CflowBase.sDlgConvBtnInfo[] cDlg1 = new CflowBase.sDlgConvBtnInfo[] {
        new CflowBase.sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.close, CguiGaBtnDlg.eTexture.pink, true),
    };

    /// <summary>
    /// YES is index 0 and NO is index 1, matching the values the confirm state checks.
    /// </summary>
    private readonly CflowBase.sDlgConvBtnInfo[] cDlg2 = new CflowBase.sDlgConvBtnInfo[] {
        new CflowBase.sDlgConvBtnInfo(0, CguiGaBtnDlg.eTexture.yes, CguiGaBtnDlg.eTexture.blue, true),
        new CflowBase.sDlgConvBtnInfo(1, CguiGaBtnDlg.eTexture.no, CguiGaBtnDlg.eTexture.pink, true),
    };

    /// <summary>
    /// Resetting _time here makes each state start from zero elapsed time.
    /// </summary>
    private void SetState(eState state) {
		_state = state;
		_time = 0.0f;
	}

    // ステータスの設定.
    private void Setting() {
        // バック以外の入力を無効化.
        SetInput(_input[(int)eInput.input]);
        SetScrollInput(_input[(int)eInput.scroll]);

        // GUIステートの設定.
        _stateMgr[(int)eStateType.main].SetGuiInput((int)eGui.under, _input[(int)eInput.input]);
        _stateMgr[(int)eStateType.main].SetState(0); // main

        FadeIn(0.25f);

        // ステート変更.
        SetState(eState.start);

        // 神データの取得.
        CgodParam godData = CgodBox.Instance.GetParam(CmenuStatus.SelectGodBoxUniqueID);
        // When the god is not found the card is not updated, but the character GUI is still
        // opened.
        if (godData != null) {
            // カードの更新.
            CtrCharaGuiManager.Instance.SetGodStatusCover(_coverBase[(int)eBase.god]);
            CtrCharaGuiManager.Instance.SetGodID(CmenuStatus.SelectGodBoxUniqueID);
            CtrCharaGuiManager.Instance.SetCharaID(godData.chargeCharaID);
        }
        CtrCharaGuiManager.Instance.Open();

        // UIの更新.
        CguiParent base_gui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.limit) as CguiParent;
        CguiTrLiMnUnder under_gui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.under) as CguiTrLiMnUnder;

        GodMasterData godMaster = Cserver.GetMasterGod(godData.godID);
        ElementMasterData elementMaster = Cserver.GetMasterElement(godMaster.elementId);
        // The over master is chosen by rarity and the first element number; when it is null no
        // material rows or level texts are set.
        GodOverMasterData overMaster = Cserver.GetMasterGodOver(godMaster.rarityId, elementMaster.elementNo[0]);
        RarityMasterData rarityMaster = Cserver.GetMasterRarity(godMaster.rarityId);

        // Item counts are read right after this request for the evolve_element category.
        CitemBox.Instance.RequestItem(CitemBox.eCategory.evolve_element);
        _elementNo = elementMaster.elementNo[0];
        if (overMaster != null) {
            ItemMasterData item;
            int haveCnt;

            // アイテム1の設定.
            item = Cserver.GetMasterItem(overMaster.materialId1[0]);
            if (item != null) {
                haveCnt = CitemBox.Instance.GetItemNum((int)item.id);
                under_gui.SetItemText(0, item.name, haveCnt, overMaster.materialNum1[0]);
                // The cost is indexed by the current over count, e.g. over 2 with five entries
                // uses getOverYen[2]; an index past the end only logs a warning and leaves the
                // cost unset.
                if (godData.over < rarityMaster.getOverYen.Length) {
                    under_gui.SetCost(0, rarityMaster.getOverYen[godData.over]);
                } else {
                    Debug.LogWarning("限界突破数か、レアリティマスターデータの限界突破費用がまちがっています");
                }

                // アイコンの設定.
                if (item.iconFileId != 0) {
                    under_gui.SetItem(0, CresourceManager.Instance.GetAsset((int)item.iconFileId) as Sprite, ((int)item.id));
                }
                // Recorded only when the item master exists, so the entry is added in row order.
                _useItem.Add((int)item.id);
                _useNum.Add(overMaster.materialNum1[0]);
            }

            // アイテムが必要なければ2を非表示.
            if (overMaster.materialId2 != null && overMaster.materialId2.Length > 0) {
                item = Cserver.GetMasterItem(overMaster.materialId2[0]);
                if (item != null) {
                    haveCnt = CitemBox.Instance.GetItemNum((int)item.id);
                    under_gui.SetItemText(1, item.name, haveCnt, overMaster.materialNum2[0]);
                    if (godData.over < rarityMaster.getOverYen.Length) {
                        under_gui.SetCost(1, rarityMaster.getOverYen[godData.over]);
                    } else {
                        Debug.LogWarning("限界突破数か、レアリティマスターデータの限界突破費用がまちがっています");
                    }

                    // アイコンの設定.
                    if (item.iconFileId != 0) {
                        under_gui.SetItem(1, CresourceManager.Instance.GetAsset((int)item.iconFileId) as Sprite, ((int)item.id));
                    }
                    _useItem.Add((int)item.id);
                    _useNum.Add(overMaster.materialNum2[0]);
                }
            } else {
                // Row 1 is hidden when this over master lists no second material.
                under_gui.SetActive(1, false);
            }

            // レベルステータスの設定.
            CguiTrMiGodInfo status = base_gui.GetChild((int)CtrainingMixtureBase.eStateType.comp) as CguiTrMiGodInfo;
            status.SetEvoLv(rarityMaster.evolPossibleLevel);
            // levelMax is indexed by over count, so over_max shows its last index: with five
            // entries it reads 4.
            status.SetText(CguiTrMiGodInfo.eFont.lv_max, rarityMaster.levelMax[godData.over].ToString());
            status.SetText(CguiTrMiGodInfo.eFont.lv_now, godData.lv.ToString());
            status.SetText(CguiTrMiGodInfo.eFont.over_max, (rarityMaster.levelMax.Length - 1).ToString());
            status.SetText(CguiTrMiGodInfo.eFont.over_now, godData.over.ToString());
        }
        //キャンペーンフラグ取得
        under_gui.SetCampaignFlg(CmenuUtility.GetCampainFlag(CmenuStatus.homeResponse, CmenuUtility.eCampainPlace.limit));

        SetTelopID(Cserver.eTelopDisplayID.trainingLimit);

        // インプスの数が上限値に達っしていたら、実行させない
        if (godData.over >= rarityMaster.levelMax.Length - 1) {
            _impsLimit = true;
        }
    }

    // 初期化.
    protected override void Init() {
        // クラスのアタッチ.
        _flowMgr.AttachFlow(eFlowList.training_limit, this);

        // 変数初期化.
        _state = eState.non;
        _time = 0.0f;
        // The lists are created here and appended to by Setting, so Init has to run before Begin.
        _fileID = new List<int>();
        _useItem = new List<long>();
        _useNum = new List<int>();
    }

    // 終了.
    protected override void Term() {
        // クラスのデタッチ.
        _flowMgr.DetachFlow(eFlowList.training_limit, false);
    }

    // 開始
    protected override void Begin() {
        // ダミーボタン登録.
        _dummy.SetEventSystem(_input[(int)eInput.input]);

        // Begin binds the dummy button to the main input and then builds the screen.
        Setting();
    }

    // 稼働.
    protected override void Run() {
        CguiTrLiMnUnder gui = _stateMgr[(int)eStateType.main].GetGui((int)eGui.under) as CguiTrLiMnUnder;

        // 前フレームからの経過時間取得.
        float deltaTime = Ctime.GetUpdate();

        switch (_state) {
            case eState.start:
                {
                    // -1 means no material button was pressed this frame.
                    int pushBtn = gui.GetPushBtn();
                    if (pushBtn != -1) {
                        ClearDialogInfo();

                        // At the cap only the single-button notice opens and the state stays at
                        // start, so no request can be sent.
                        if(_impsLimit) {
                            RequestDialog(CguiCoDlgConv.eTitle.confirm, Cserver.GetMasterTextText(378L), cDlg1);
                        } else {
                            // 神データの取得.
                            CgodParam godData = CgodBox.Instance.GetParam(CmenuStatus.SelectGodBoxUniqueID);
                            // Two master texts are joined with a newline, and string.Format fills
                            // their placeholders with the god's name.
                            string detail = Cserver.GetMasterTextText(118L) + "\n" + Cserver.GetMasterTextText(117L);
                            detail = string.Format(detail, godData.name);
                            RequestDialog(CguiCoDlgConv.eTitle.confirm, detail, cDlg2);
                            SetState(eState.confirm);
                        }

                        StartDialog(CdefDialog.DEFAULT_TOUCH_LAYER_POS);

                        // The pushed row is kept for the request and for picking the effect's
                        // item.
                        _btn = pushBtn;
                    }
                }
                break;

            case eState.confirm:
                {
                    // 確認ダイアログの結果.
                    int btn = GetDlgPushBtn(0);
                    // Any value other than 0 or 1 keeps waiting in this state.
                    if (btn == 1) {
                        // NOが押されたら元に戻る.
                        SetState(eState.start);
                    } else if (btn == 0) {
                        // The request is sent only after the dialog has finished closing.
                        if(IsEndDialog() == true) {
                            // YESが押されたら実行にいく.
                            Cserver.RequestGodCompOver(CmenuStatus.SelectGodBoxUniqueID, _btn + 1, _elementNo);
                            SetState(eState.server);
                        }
                    }
                }
                break;
            case eState.server:
                {
                    // On failure the screen goes back to start with the lists unchanged, so the
                    // same rows can be pressed again.
                    if (IsEndServer() == true) {
                        if (Cserver.IsSuccess == false) {
                            SetState(eState.start);
                        } else {
                            SetState(eState.eff_start);
                        }
                    }
                }
                break;

            case eState.eff_start:
                {
                    // _btn is the index of the pushed material button; _useItem/_useNum gain an
                    // entry for each material in button order.
                    long[] useItem = new long[] { _useItem[_btn] };
                    int[] useNum = new int[] { _useNum[_btn] };

                    CtrCharaGuiManager.Instance.SetUseItemIcon(useItem, useNum);
                    CtrCharaGuiManager.Instance.StartProduct((int)CtrCharaGuiManager.eProduceState.over_complete);
                    SetState(eState.eff);
                }
                break;

            case eState.eff:
                {
                    if (CtrCharaGuiManager.Instance.IsEndProduct() == true) {
                        // UnloadFile also empties _useItem and _useNum; they are rebuilt by
                        // Setting once loading finishes.
                        UnloadFile();
                        LoadFile();
                        SetState(eState.load);
                    }
                }
                break;

            case eState.load:
                {
                    // ロードが終わったら次へ.
                    if (CresourceManager.Instance.IsEnd(false)) {
                        // ステートを開始に戻しておく.
                        SetState(eState.start);

                        // Setting reads the god again with its new over count, repopulates the
                        // rows and may set _impsLimit.
                        Setting();

                        // 上限になったら、前のステートに戻る.
                        if (_impsLimit) {
                            // Returns to the previous flow with a 0.25 second fade.
                            EndProc(_flowMgr.GetPrev(), 0f, 0.25f, true);
                            SetState(eState.end);
                        }
                    }
                }
                break;

            case eState.end:
                break;
        }

        // Elapsed time accumulates after the switch, so a state entered this frame already has one
        // frame added.
        _time += deltaTime;
    }

    protected override void CalcGui() {
    }

    /// <summary>
    /// Picks materials the same way Setting does, so the loaded icons match the rows it shows.
    /// </summary>
    protected override void LoadFile() {
        // 神データの取得.
        CgodParam godData = CgodBox.Instance.GetParam(CmenuStatus.SelectGodBoxUniqueID);

        GodMasterData godMaster = Cserver.GetMasterGod(godData.godID);
        ElementMasterData elementMaster = Cserver.GetMasterElement(godMaster.elementId);
        GodOverMasterData overMaster = Cserver.GetMasterGodOver(godMaster.rarityId, elementMaster.elementNo[0]);
        if (overMaster != null) {
            ItemMasterData item;

            // アイテム1のアイコンを読み込む.
            item = Cserver.GetMasterItem(overMaster.materialId1[0]);
            // Items without an icon id are skipped; each loaded id is recorded for UnloadFile.
            if (item != null && item.iconFileId != 0) {
                CresourceManager.Instance.Load((int)item.iconFileId, true);
                _fileID.Add((int)item.iconFileId);
            }

            // アイテム2があればアイコンを読み込む.
            if (overMaster.materialId2 != null && overMaster.materialId2.Length > 0) {
                item = Cserver.GetMasterItem(overMaster.materialId2[0]);
                if (item != null && item.iconFileId != 0) {
                    CresourceManager.Instance.Load((int)item.iconFileId, true);
                    _fileID.Add((int)item.iconFileId);
                }
            }
        }
    }

    protected override void UnloadFile() {
        for (int i = 0; i < _fileID.Count; ++i) {
            CresourceManager.Instance.Unload(_fileID[i], true);
        }
        _fileID.Clear();
        // Clearing the material lists here means the next Setting call starts from an empty list
        // and the row indices line up again.
        _useItem.Clear();
        _useNum.Clear();
    }
}
