/*
 * Drives a Unity shop screen that lists either in-app purchase products or server shop items, and
 * keeps one instance alive across scenes, created by Initialize. Open picks a list type, SetType
 * and Setting fill the CguiPcPurchase rows from server master data, and Update runs a per-frame
 * state machine that polls buttons, dialogs, web pages and asynchronous Cserver and CiapManager
 * calls. Purchase products go through CiapManager and then reload the product list. Shop items go
 * through a confirmation dialog and Cserver.RequestShopBuy, then rebuild their rows from the new
 * shop response. Icon resources loaded while filling rows are recorded in _fileID, set as row
 * sprites every frame, and unloaded when the state becomes end.
 */
using UnityEngine;
using System.Collections.Generic;
using elrinex.entity;

/// <summary>
/// _pad, _stateMgr and _webViewMgr are inspector references; the code casts _stateMgr's GUIs by
/// index and uses them without null checks, so it needs a CguiPcPurchase at the start index, a
/// CguiCoDlgConv at the dlg index and a CfadeCtrl at the fade index.
/// </summary>
public class CpurchaseView : MonoBehaviour
{
    //! イベントシステム
    mt.ui.CmtUIEventSystem _scroll;
    //! 商品一覧
    List<ShopMasterData> _shopMaster;
    //! 課金一覧
    List<PurchaseMasterData> _purchaseMaster;
    
    [SerializeField]
    private CbuttonCtrl _pad;
    [SerializeField]
    private CstateManager _stateMgr;
    [SerializeField]
    private CwebViewManager _webViewMgr;
    /// <summary>
    /// Only fade is read here; its value 3 is used as a GUI index next to the eStateGui indices 0
    /// to 2.
    /// </summary>
    enum eGui
    {
        waku,   //!< 枠
        bg,     //!< 背景
        dlg,    //!< ダイアログ
        fade,   //!< フェード
    }
    /// <summary>
    /// States of the Update state machine, changed only through SetState, which also resets _time.
    /// The purchase flow runs request_list, setup, start, purchase and back to request_list; the
    /// shop flow runs start, confirm_buy, request, buy and back to start.
    /// </summary>
    enum eState
    {
        non = -1,       //!< 設定待ち
        start,          //!< 開始
        end,            //!< 終了
        confirm_age,    //!< 年齢確認
        confirm_buy,    //!< 購入確認
        failed,         //!< 失敗
        buy,            //!< 購入
        request,        //!< 課金リクエスト
        web,            //!< ウェブ
        btn,            //!< ボタン押下
        request_list,   //!< 課金リスト要求
        setup,          //!< リクエストの中身作り
        purchase,       //!< 課金
        purchase_limit, //!< 購入制限
LiBao,
    }
    /// <summary>
    /// Indices passed to _stateMgr.GetGui and SetState: start is the list GUI, dlg the dialog, end
    /// the closing GUI.
    /// </summary>
    enum eStateGui
    {
        start = 0,      //!< 開始
        end,            //!< 終了
        dlg,            //!< ダイアログ
    }
    
    //! 状態
    private eState  _state;
    //! 経過時間
    private float   _time;
    
    /// <summary>
    /// Selects which rows Setting builds and which detail URL id Open and Update use; no switch in
    /// this class handles num.
    /// </summary>
    public enum eType
    {
        purchase,   //!< 課金
        fishing,    //!< 出漁セット一覧
        branch,     //!< 支部バフ
        variety,    //!< 雑貨
LiBao,
        num,
    }
    //! タイプ
    private eType _type;
    //! ファイルID
    private List<int> _fileID;
    //! 押下ボタン
    private int _btn;
    //! ショップデータ
    List<ShopData> _shopData;
    //! デフォルトのアイコン
    private Sprite _defaultIcon;
    //! 課金総額
    private int _monthlyCharge;
    //! 年齢
    private int _age;
    
    //! 最大掛け率
    private const int cMaxMultpl = 9;
    
    //! 課金情報
    static CpurchaseView _purchaseView = null;

    /// <summary>
    /// Row index of the last store purchase started, read by the purchase and LiBao states to
    /// report the payment; -1 when nothing is pending.
    /// </summary>
    private int _trackbtn = -1 ;
    /// <summary>
    /// storeType value that the LiBao case of Setting keeps; the upper page buttons in Update set
    /// it to 1001 or 1002.
    /// </summary>
    private int LiBaoPage = 1001 ;
    
    /// <summary>
    /// 生成
    /// </summary>
    /// * パスはリソースフォルダ内を想定
    public static CpurchaseView Initialize( string path )
    {
        // Only the first successful call loads the prefab; later calls return the existing
        // instance and ignore path. If the cast to GameObject gives null, nothing is stored and
        // the next call tries again.
        if( _purchaseView == null )
        {
            GameObject tmp = Instantiate( Resources.Load( path ) ) as GameObject;
            if( tmp != null )
            {
                tmp.name                = "purchaseView";
                _purchaseView           = tmp.GetComponent<CpurchaseView>();
                // Keeps the view, and so the static instance, alive across scene loads.
                DontDestroyOnLoad( tmp );
            }
        }
        return _purchaseView;
    }
    
    /// <summary>
    /// インスタンス取得
    /// </summary>
    public static CpurchaseView Instance
    {
        // Null until Initialize has succeeded.
        get{ return _purchaseView; }
    }
    
    /// <summary>
    /// 階層の設定
    /// </summary>
    public void SetMasterLayer( short masterLayer )
    {
        // Passed straight to _stateMgr; GetMaxLayer reads the layer back from there.
        _stateMgr.SetMasterLayer( masterLayer );
    }
    
    /// <summary>
    /// 最大階層取得
    /// </summary>
    public short GetMaxLayer()
    {
        return _stateMgr.GetMaxLayer();
    }
    
    /// <summary>
    /// 操作を有効にする
    /// </summary>
    public void SetInputEnabled( bool enabled )
    {
        // Affects only the list GUI; the dialog keeps its own input state.
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        gui.SetEnabled( enabled );
    }
    
    /// <summary>
    /// イベントシステム設定
    /// </summary>
    public void SetEventSystem( mt.ui.CmtUIEventSystem input )
    {
        // The same event system is set on the list GUI, the dialog GUI and the web view manager.
        _stateMgr.SetGuiInput( (int)eStateGui.start, input );
        _stateMgr.SetGuiInput( (int)eStateGui.dlg, input );
        _webViewMgr.SetGuiInput( input );
    }
    
    /// <summary>
    /// イベントシステム設定(スクロール用)
    /// </summary>
    public void SetScrollEventSystem( mt.ui.CmtUIEventSystem scroll )
    {
        // Also stores scroll in _scroll, which Open enables; without this call Open only logs a
        // warning.
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        gui.SetScrollPad( _pad );
        gui.SetPadEventSystem( scroll );
        _webViewMgr.SetScrollInput( scroll );
        _scroll = scroll;
        CguiCoDlgConv dlg = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
        dlg.SetPadEventSystem( scroll );
    }
    
    /// <summary>
    /// ショップデータ設定
    /// </summary>
    public void SetShopData( List<ShopData> shopData )
    {
        // Stored by reference. SetType reads it to look up master entries, and a successful shop
        // purchase replaces it with a copy of the server's new shop data.
        _shopData = shopData;
    }
    
    /// <summary>
    /// 種類設定
    /// </summary>
    public void SetType( eType type )
    {
        // Entering start first enables the pad buttons. For the purchase type the state moves on
        // to request_list right away, so Update builds those rows later, after the server and
        // CiapManager setup have answered.
        SetState( eState.start );
        _type = type;
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        gui.SetTitle( type );
        gui.SetLaw( type );
        if( type == eType.purchase )
        {
            Cserver.RequestPurchaseList();
            SetState( eState.request_list );
        }
        else
        {
            if( _shopData != null )
            {
                // Appends one master entry per shop item without clearing _shopMaster. It
                // therefore relies on the list having been emptied by SetState(end) or by the page
                // switch in Update; Setting then filters it by storeType.
                for(int i=0; i<_shopData.Count; ++i)
                {
                    ShopMasterData data = Cserver.GetMasterShop(_shopData[i].shopId);
                    _shopMaster.Add(data);
                }
            }
            // Non-purchase types build their rows immediately from the collected master data.
            Setting();
        }
    }
    
    /// <summary>
    /// デフォルトのアイコン設定
    /// </summary>
    public void SetDefaultIcon( Sprite icon )
    {
        _defaultIcon = icon;
    }
    
    /// <summary>
    /// オープン
    /// </summary>
    /// <remarks>
    /// 瞬間
    /// </remarks>
    ///
    public void Open( eType type = eType.purchase )
    {
        // The row count is set to 0 here; Setting sets it again with the real count, for purchase
        // only once the list request and store setup finish.
        _webViewMgr.Ready();
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        gui.InitSetObjectNum( 0, type );
        SetType( type );
        _stateMgr.SetState( (int)eStateGui.start, false );
        _pad.SetBtnEnable( true );
        
        // Scroll input is enabled only if SetScrollEventSystem was called earlier.
        if( _scroll == null )
        {
             Debug.LogWarning("スクロール用のイベントシステムが設定されていません");
        }
        else
        {
            _scroll.Enabled = true;
        }
        
        if( type == eType.purchase )
        {
            // アジャストに購入ページに来たことを計測する
            CadjustManager.Instance.ReachPurchasePage();
        }

        // These URL ids must match the ones Update passes to the web view for the detail button,
        // and LiBao shares variety's id. The detail button is turned on only when the URL's path
        // is non-empty, and is left as it is when the lookup gives null.
        UrlMasterData url = null;
        switch( type )
        {
        case eType.purchase: url = Cserver.GetMasterURL(8); break;
        case eType.branch: url = Cserver.GetMasterURL(20); break;
        case eType.fishing: url = Cserver.GetMasterURL(21); break;
        case eType.variety: url = Cserver.GetMasterURL(22); break;
case eType.LiBao: url = Cserver.GetMasterURL(22); break;
        }
        if( url != null )
        {
            gui.SetDetail( url.path.Length > 0 );
        }
    }
    
    /// <summary>
    /// クローズ
    /// </summary>
    /// <remarks>
    /// 瞬間
    /// </remarks>
    ///
    public void Close()
    {
        // Order of closing: buttons off, then state end, which clears _shopMaster and unloads each
        // recorded resource, then the closing GUI. Finally _purchaseMaster is dropped so Update
        // stops setting purchase sprites.
        _pad.SetBtnEnable( false );
        SetState( eState.end );
        _stateMgr.SetState( (int)eStateGui.end, false );
        _purchaseMaster = null;
    }
    
    /// <summary>
    /// 終了
    /// </summary>
    public bool IsEnd()
    {
        // True from Awake until Open, and again after Close, after the close delay, after a
        // declined age check or after a failed store setup.
        return _state == eState.end;
    }
    
    /// <summary>
    /// 状態設定
    /// </summary>
    private void SetState( eState state )
    {
        // _time restarts at zero on every state change; the btn state uses it to wait 0.3 seconds
        // before closing.
        _state = state;
        _time = 0.0f;
        switch( state )
        {
        // Buttons stay disabled while a web page is open and come back when Update returns to
        // start.
        case eState.web:
            _pad.SetBtnEnable( false );
            break;
        case eState.start:
            _pad.SetBtnEnable( true );
            break;
        // Ending releases what Setting loaded: master entries are cleared and each recorded file
        // id is unloaded, then the id list is emptied so a second end unloads nothing more.
        case eState.end:
            if(_shopMaster != null)
            {
                _shopMaster.Clear();
            }
            if(_fileID != null)
            {
                for(int i=0; i<_fileID.Count; ++i)
                {
                    CresourceManager.Instance.Unload(_fileID[i], true);
                }
                _fileID.Clear();
            }
            break;
        }
    }
    
    /// <summary>
    /// 設定
    /// </summary>
    private void Setting()
    {
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        // The LiBao layout flag is reset for every type and set again only at the end of the LiBao
        // case.
        gui.SetLibao( false ) ;
        switch( _type )
        {
        case eType.purchase:
            // リソースの設定
            if(_fileID != null)
            {
                // Purchase rows unload their previous icons first, because setup and Setting run
                // again after each completed purchase.
                for(int i=0; i<_fileID.Count; ++i)
                {
                    CresourceManager.Instance.Unload(_fileID[i], true);
                }
                _fileID.Clear();
            }
            
            if(Cserver.purchaseResponse != null)
            {
                // Works on a copy of the response array, so the filtering and sorting below leave
                // the response's own array as it was.
                _purchaseMaster = new List<PurchaseMasterData>(Cserver.purchaseResponse.purchaseData);
                // orderNoが負だったら表示しない
                _purchaseMaster.RemoveAll(
                    delegate(PurchaseMasterData a)
                    {
                        // Entries with a negative orderNo are dropped and the rest sorted
                        // ascending; orderNo values 3, -1, 1 leave two rows, in the order 1, 3.
                        return a.orderNo < 0;
                    }
                );
                _purchaseMaster.Sort(
                    delegate(PurchaseMasterData a, PurchaseMasterData b)
                    {
                        return a.orderNo - b.orderNo;
                    }
                );
            }
            

            // Row i of the GUI is index i of _purchaseMaster; Update uses the same index to pick
            // productId for CiapManager.Buy and for payment tracking.
            gui.InitSetObjectNum( _purchaseMaster.Count, eType.purchase );
            for(int i=0; i<_purchaseMaster.Count; ++i)
            {
                gui.SetPurInfo( i, _purchaseMaster[i].name, (int)_purchaseMaster[i].price, false, 0, 0, 0 );
                // The flag marks an entry with a non-empty endDate; -1 is passed as the remaining
                // count, the value the shop cases use for an item with no purchase limit.
                gui.SetPurInfo2( i, _purchaseMaster[i].endDate.Length > 0, -1 );
                gui.SetEnable( i, true );
                gui.SetExplain( i, _purchaseMaster[i].description );
                
                // Only the first id in resourceId2 is loaded. It goes into _fileID so
                // SetState(end), or the next purchase Setting, unloads it, and Update sets the
                // loaded asset as the row sprite each frame.
                if( _purchaseMaster[i].resourceId2.Length > 0 )
                {
                    CresourceManager.Instance.Load((int)_purchaseMaster[i].resourceId2[0], true, true);
                    _fileID.Add((int)_purchaseMaster[i].resourceId2[0]);
                }
            }
        break;
        case eType.fishing:
            // 出漁リスト
            _shopMaster.RemoveAll(
                delegate(ShopMasterData a)
                {
                    // Keeps only storeType 1 entries; branch keeps 2, variety 3, and LiBao the
                    // current LiBaoPage value.
                    return a.storeType != 1;
                }
            );
            _shopMaster.Sort(
                delegate(ShopMasterData a, ShopMasterData b)
                {
                    // Ascending orderNo, as in the purchase list.
                    return a.orderNo - b.orderNo;
                }
            );
            
            gui.InitSetObjectNum( _shopMaster.Count, eType.purchase );
            for(int i=0; i<_shopMaster.Count; ++i)
            {
                // Pairs the master entry with the player's ShopData by shopId; a master entry with
                // no matching ShopData gets no row data from this loop.
                ShopData data = _shopData.Find
                    (
                        delegate(ShopData a)
                        {
                            return a.shopId == _shopMaster[i].id;
                        }
                    );
                if(data != null)
                {
                    // Fishing also passes the master id to SetPurInfo, which the other shop types
                    // pass as 0; value2 is passed for every shop type except LiBao.
                    gui.SetPurInfo( i, _shopMaster[i].name, _shopMaster[i].price, false, (int)_shopMaster[i].value2, (int)_shopMaster[i].id, 0 );
                    gui.SetPlusBtn( i, true );
                    // times stays -1 when the master has no limit (times 0 or less). Otherwise it
                    // is the remaining count, kept at zero or above: a limit of 5 with count 3
                    // gives 2, and count 7 gives 0.
                    int times = -1;
                    if(_shopMaster[i].times > 0)
                    {
                        times = _shopMaster[i].times - data.count;
                        if(times < 0) {times = 0;}
                    }
                    
                    gui.SetPurInfo2( i, _shopMaster[i].endDate.Length > 0, times );
                    
                    // A completed item shows a stamp. Only items in BUY_POSSIBLE are enabled, and
                    // Update checks that before opening the confirm dialog.
                    gui.SetStamp( i, data.buyState == (int)ShopData.eBuyState.BUY_COMPLETE );
                    gui.SetEnable( i, data.buyState == (int)ShopData.eBuyState.BUY_POSSIBLE );

                    // Loaded icon ids are recorded in _fileID so they can be unloaded at end.
                    if(_shopMaster[i].resourceId.Length > 0)
                    {
                        CresourceManager.Instance.Load((int)_shopMaster[i].resourceId[0], true, true);
                        _fileID.Add((int)_shopMaster[i].resourceId[0]);
                    }
                    
                    gui.SetExplain( i, _shopMaster[i].discription );
                    // The default icon is set on every matched row; for rows that have a resource
                    // id, Update then sets the sprite from GetAsset every frame.
                    if(_defaultIcon != null) {gui.SetSprite( i, _defaultIcon);}
                }
            }
        break;
        case eType.branch:
            // 支部リスト
            _shopMaster.RemoveAll(
                delegate(ShopMasterData a)
                {
                    return a.storeType != 2;
                }
            );
            _shopMaster.Sort(
                delegate(ShopMasterData a, ShopMasterData b)
                {
                    return a.orderNo - b.orderNo;
                }
            );
            
            gui.InitSetObjectNum( _shopMaster.Count, eType.purchase );
            for(int i=0; i<_shopMaster.Count; ++i)
            {
                ShopData data = _shopData.Find
                    (
                        delegate(ShopData a)
                        {
                            return a.shopId == _shopMaster[i].id;
                        }
                    );
                if(data != null)
                {
                    // Branch rows are built like fishing rows, but without the plus button and
                    // with 0 for the id argument.
                    gui.SetPurInfo( i, _shopMaster[i].name, _shopMaster[i].price, false, (int)_shopMaster[i].value2, 0, 0 );
                    int times = -1;
                    if(_shopMaster[i].times > 0)
                    {
                        times = _shopMaster[i].times - data.count;
                        if(times < 0) {times = 0;}
                    }
                    gui.SetPurInfo2( i, _shopMaster[i].endDate.Length > 0, times );
                    
                    gui.SetStamp( i, data.buyState == (int)ShopData.eBuyState.BUY_COMPLETE );
                    gui.SetEnable( i, data.buyState == (int)ShopData.eBuyState.BUY_POSSIBLE );
                    
                    if(_shopMaster[i].resourceId.Length > 0)
                    {
                        CresourceManager.Instance.Load((int)_shopMaster[i].resourceId[0], true, true);
                        _fileID.Add((int)_shopMaster[i].resourceId[0]);
                    }
                    
                    gui.SetExplain( i, _shopMaster[i].discription );
                    if(_defaultIcon != null) {gui.SetSprite( i, _defaultIcon);}
                }
            }
        break;
        case eType.variety:
            // 雑貨リスト
            _shopMaster.RemoveAll(
                delegate(ShopMasterData a)
                {
                    return a.storeType != 3;
                }
            );
            _shopMaster.Sort(
                delegate(ShopMasterData a, ShopMasterData b)
                {
                    return a.orderNo - b.orderNo;
                }
            );
            
            gui.InitSetObjectNum( _shopMaster.Count, eType.purchase );
            for(int i=0; i<_shopMaster.Count; ++i)
            {
                ShopData data = _shopData.Find
                    (
                        delegate(ShopData a)
                        {
                            return a.shopId == _shopMaster[i].id;
                        }
                    );
                if(data != null)
                {
                    int price = _shopMaster[i].price;
                    // A positive yen value replaces price and marks the row with SetYen; the
                    // confirm dialog later reads GetYen to choose between master texts 408 and
                    // 407.
                    if(_shopMaster[i].yen > 0) {price = _shopMaster[i].yen; gui.SetYen(i, true);}
                    
                    gui.SetPurInfo( i, _shopMaster[i].name, price, false, (int)_shopMaster[i].value2, 0, 0 );
                    int times = -1;
                    if(_shopMaster[i].times > 0)
                    {
                        times = _shopMaster[i].times - data.count;
                        if(times < 0) {times = 0;}
                    }
                    gui.SetPurInfo2( i, _shopMaster[i].endDate.Length > 0, times );
                    
                    gui.SetStamp( i, data.buyState == (int)ShopData.eBuyState.BUY_COMPLETE );
                    gui.SetEnable( i, data.buyState == (int)ShopData.eBuyState.BUY_POSSIBLE );

                    if(_shopMaster[i].resourceId.Length > 0)
                    {
                        CresourceManager.Instance.Load((int)_shopMaster[i].resourceId[0], true, true);
                        _fileID.Add((int)_shopMaster[i].resourceId[0]);
                    }
                    
                    gui.SetExplain( i, _shopMaster[i].discription );
                    if(_defaultIcon != null) {gui.SetSprite( i, _defaultIcon);}
                }
            }
            break;
            
        case eType.LiBao:
            // 禮包
            _shopMaster.RemoveAll(
                delegate(ShopMasterData a)
                {
                    // Unlike the other cases, the filter value comes from LiBaoPage.
                    return a.storeType != LiBaoPage ;
                }
                );
            _shopMaster.Sort(
                delegate(ShopMasterData a, ShopMasterData b)
                {
                    return a.orderNo - b.orderNo;
                }
                );

            // LiBao passes eType.LiBao to InitSetObjectNum, while the other shop lists pass
            // eType.purchase.
            gui.InitSetObjectNum( _shopMaster.Count, eType.LiBao );
            for(int i=0; i<_shopMaster.Count; ++i)
            {
                ShopData data = _shopData.Find
                    (
                        delegate(ShopData a)
                        {
                            return a.shopId == _shopMaster[i].id;
                        }
                    );
                if(data != null)
                {
                    int price = _shopMaster[i].price;
                    if(_shopMaster[i].yen > 0) {price = _shopMaster[i].yen; gui.SetYen(i, true);}

                    gui.SetPurInfo( i, _shopMaster[i].name, price, false, 0, 0, 0 );
                    int times = -1;
                    if(_shopMaster[i].times > 0)
                    {
                        times = _shopMaster[i].times - data.count;
                        if(times < 0) {times = 0;}
                    }
                    gui.SetPurInfo2( i, _shopMaster[i].endDate.Length > 0, times );
                    
                    gui.SetStamp( i, data.buyState == (int)ShopData.eBuyState.BUY_COMPLETE );
                    gui.SetEnable( i, data.buyState == (int)ShopData.eBuyState.BUY_POSSIBLE );

                    if(_shopMaster[i].resourceId.Length > 0)
                    {
                        CresourceManager.Instance.Load((int)_shopMaster[i].resourceId[0], true, true);
                        _fileID.Add((int)_shopMaster[i].resourceId[0]);
                    }
                    
                    // The first explain line shows the remaining count text only when data.count
                    // is positive; otherwise it is set to empty.
                    if( data.count > 0 )
                        gui.SetExplain( i, "剩餘領取次數: " + data.count );
                    else
                        gui.SetExplain( i, string.Empty );

                    string[] items = _shopMaster[i].discription.Split('@') ;
                    gui.SetExplain2( i, items[0] );
                    if(_defaultIcon != null) { gui.SetSprite( i, _defaultIcon);}
                }
            }

            gui.SetLibao( true ) ;

            break;
        }

        // Runs for every type once the rows are filled.
        gui.UpdatePur();
    }
    
    /// <summary>
    /// ダイアログ設定
    /// </summary>
    private void DlgSetting( int btnNum, string title, string text )
    {
        // Dialog with a free-text title; both sound slots are set even when only one button is
        // shown.
        CguiCoDlgConv gui = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
        gui.SetButtonNum( btnNum );
        gui.SetTitle( title );
        gui.SetText( text );
        switch( btnNum )
        {
        case 1:
            gui.ButtonSetting( 0, CguiGaBtnDlg.eTexture.blue, CguiGaBtnDlg.eTexture.close, true );
            break;
        case 2:
            gui.ButtonSetting( 0, CguiGaBtnDlg.eTexture.blue, CguiGaBtnDlg.eTexture.yes, true );
            gui.ButtonSetting( 1, CguiGaBtnDlg.eTexture.pink, CguiGaBtnDlg.eTexture.no, true );
            break;
        }
        gui.SetSE( 0, 97 );
        gui.SetSE( 1, 98 );
    }
    
    /// <summary>
    /// ダイアログ設定
    /// </summary>
    private void DlgSetting( int btnNum, CguiCoDlgConv.eTitle title, string text )
    {
        // Overload taking an eTitle value; it uses other button colors and sets sounds only for
        // the buttons that exist.
        CguiCoDlgConv gui = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
        gui.SetButtonNum( btnNum );
        gui.SetTitle( title );
        gui.SetText( text );
        switch( btnNum )
        {
        case 1:
            gui.ButtonSetting( 0, CguiGaBtnDlg.eTexture.pink, CguiGaBtnDlg.eTexture.close, true );
            gui.SetSE( 0, 98 );
            break;
        case 2:
            gui.ButtonSetting( 0, CguiGaBtnDlg.eTexture.blue, CguiGaBtnDlg.eTexture.yes, true );
            gui.ButtonSetting( 1, CguiGaBtnDlg.eTexture.red, CguiGaBtnDlg.eTexture.no, true );
            gui.SetSE( 0, 97 );
            gui.SetSE( 1, 98 );
            break;
        }
    }
    
    /// <summary>
    /// 購入できるか
    /// </summary>
    private bool IsPurchase( int price )
    {
        return true;
    }
    
    void Awake()
    {
        // Buttons start disabled, and the lists are created before SetState(end), so the end
        // handling runs on empty lists and the view starts closed.
        _pad.SetBtnEnable( false );
		_pad.SetPowerLength( 600.0f );
        _shopMaster = new List<ShopMasterData>();
        _fileID = new List<int>();
        SetState( eState.end );
    }

    void Start()
    {
        _type = eType.purchase;
        // The fade takes 0.2 seconds and darkens to black at 70% opacity.
        CfadeCtrl fade = _stateMgr.GetGui( (int)eGui.fade ) as CfadeCtrl;
        fade.SetMaxTime( 0.2f );
        fade.SetFadeColor( new Color(0.0f, 0.0f, 0.0f, 0.7f ));
    }

    void Update ()
    {
        // Fetched every frame because both the state handlers and the sprite refresh at the end
        // use it.
        CguiPcPurchase gui = _stateMgr.GetGui( (int)eStateGui.start ) as CguiPcPurchase;
        switch( _state )
        {
        case eState.start:
            // GetLowerBtn results: 1 or Escape closes when buttons are enabled, 2 and 3 open fixed
            // web pages, 0 opens the type's detail page, and -1 means no lower button was pressed,
            // so the row buttons are checked.
            int state = gui.GetLowerBtn();
            if(state == 1 || Input.GetKeyUp(KeyCode.Escape))
            {
                if(gui.GetBtnEnable())
                {
                    // Closing goes through the btn state, which calls Close after 0.3 seconds;
                    // break leaves the switch so no web page opens in the same frame.
                    SetState( eState.btn );
                    break;
                }
            }
            if(state == 2)
            {
                _webViewMgr.SetUrlId(6); // 特商法
                _webViewMgr.Open();
                SetState( eState.web );
            }
            else if(state == 3)
            {
                _webViewMgr.SetUrlId(5); // お問い合わせ
                _webViewMgr.Open();
                SetState( eState.web );
            }
            else if(state == 0)
            {
                switch( _type )
                {
                // Same id mapping as in Open.
                case eType.purchase: _webViewMgr.SetUrlId( 8 ); break;
                case eType.branch: _webViewMgr.SetUrlId( 20 ); break;
                case eType.fishing: _webViewMgr.SetUrlId( 21 ); break;
                case eType.variety: _webViewMgr.SetUrlId( 22 ); break;
case eType.LiBao: _webViewMgr.SetUrlId( 22 ); break;
                }
                _webViewMgr.Open();
                SetState( eState.web );
            }
            else if(state == -1)
            {
                int btnState = -1;
                // Returns the row index, or -1 when no row button was pressed, and writes the
                // button kind into btnState: 0 for the main button, 1 to raise the row's
                // multiplier and 2 to lower it.
                state = gui.GetPushBtn( ref btnState );
                if(state != -1)
                {
                    switch( btnState )
                    {
                    case 0:

                        switch( _type )
                        {
                        case eType.purchase:
                            // Purchase rows go straight to CiapManager.Buy with the row's
                            // productId; _trackbtn remembers the row so the purchase state can
                            // report the payment once.
                            if( IsPurchase(gui.GetPayGem( state )) == true )
                            {
                                _trackbtn = state;
                                CiapManager.Instance.Buy( _purchaseMaster[state].productId );
                                SetState( eState.purchase );
                            }
                            else
                            {
                                DlgSetting( 1, CguiCoDlgConv.eTitle.confirm, Cserver.GetMasterTextText( 406 ) );
                                SetState( eState.purchase_limit );
                                _stateMgr.SetState( (int)eStateGui.dlg, false );
                            }
                            break;
                        case eType.LiBao:
                            _trackbtn = state;
                            // In the LiBao list the entry with id 1001 goes through the
                            // confirmation dialog and Cserver.RequestShopBuy. Other enabled
                            // entries are bought through CiapManager.BuyShop, using the product id
                            // from the second '@' part of discription.
                            if(_shopMaster[state].id != 1001)
                            {
                                if(gui.GetEnable(state))
                                {
                                    string[] items = _shopMaster[state].discription.Split('@') ;
                                    string productId = items[1] ;
                                    productId = productId.ToLower();
                                    CiapManager.Instance.BuyShop( productId, _shopMaster[state].id );
                                    SetState(eState.LiBao);
                                }
                            }
                            else
                            {
                                    DlgSetting( 2, "確認", "可以免費領取");
                                    SetState( eState.confirm_buy );
                                    _stateMgr.SetState( (int)eStateGui.dlg, false );
                            }
                            break;
                        default:
                            // Other shop types open a confirm dialog only for enabled rows. The
                            // amount shown is price, or yen when the row is flagged with SetYen,
                            // multiplied by the multiplier when it is above zero: price 100 at
                            // multiplier 3 shows 300.
                            if(gui.GetEnable(state))
                            {
                                string str = string.Empty;
                                if(gui.GetYen(state))
                                {
                                    if(gui.GetMultipl(state) > 0)
                                    {
                                        str = string.Format(Cserver.GetMasterTextText(408), _shopMaster[state].name, (_shopMaster[state].yen * gui.GetMultipl(state)));
                                    }
                                    else
                                    {
                                        str = string.Format(Cserver.GetMasterTextText(408), _shopMaster[state].name, _shopMaster[state].yen);
                                    }
                                }
                                else
                                {
                                    if(gui.GetMultipl(state) > 0)
                                    {
                                        str = string.Format(Cserver.GetMasterTextText(407), _shopMaster[state].name, (_shopMaster[state].price * gui.GetMultipl(state)));
                                    }
                                    else
                                    {
                                        str = string.Format(Cserver.GetMasterTextText(407), _shopMaster[state].name, _shopMaster[state].price);
                                    }
                                }
                                DlgSetting( 2, "確認", str);
                                SetState( eState.confirm_buy );
                                _stateMgr.SetState( (int)eStateGui.dlg, false );
                            }
                            break;
                        }
                        // Records the pressed row for every type; confirm_buy and request read it
                        // to buy and to name the item.
                        _btn = state;
                    break;
                    case 1:
                        // Goes up by one, capped at cMaxMultpl: 8 becomes 9, and 9 stays 9.
                        int n1 = gui.GetMultipl(state) + 1;
                        if(n1 <= cMaxMultpl) // 最大値
                        {
                            gui.SetNum(state, n1); // 増加量
                        }
                    break;
                    case 2:
                        // Goes down by one, not below 1: 2 becomes 1, and 1 stays 1.
                        int  n2 = gui.GetMultipl(state) - 1;
                        if(n2 >= 1)
                        {
                            gui.SetNum(state, n2); // 増加量
                        }
                    break;
                    }
                }
                else if( state == -1 )
                {
                    // With no row pressed, the upper buttons switch the LiBao page. _shopMaster is
                    // cleared first because SetType appends to it, then Open rebuilds the list
                    // with the new storeType filter.
                    state = gui.GetUpBtn();
                    if( state == 0 )
                    {
                        LiBaoPage = 1001 ;
                        _shopMaster.Clear();
                        Open( eType.LiBao );
                    }
                    else if( state == 1 )
                    {
                        LiBaoPage = 1002 ;
                        _shopMaster.Clear();
                        Open( eType.LiBao );
                    }
                }
            }
        break;
        case eState.end:
        break;
        case eState.confirm_age:
            CguiCoDlgConv dlg = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
            // Age check: yes records CsaveData.Shop and moves on to waiting for the purchase list;
            // no or Escape closes the view.
            switch ( dlg.GetPushBtn() )
            {
            // 年齢確認OK
            case 0:
                _stateMgr.SetState( (int)eStateGui.start, false );
                SetState( eState.request_list );
                _pad.SetBtnEnable( true );
                CsaveData.Shop = true;
            break;
            // 年齢確認ダメ
            case 1:
                _stateMgr.SetState( (int)eStateGui.end, false );
                SetState( eState.end );
            break;
            case -1:
                if( Input.GetKeyUp(KeyCode.Escape) )
                {
                    _stateMgr.SetState( (int)eStateGui.end, false );
                    SetState( eState.end );
                }
            break;
            }
        break;
        case eState.confirm_buy:
            dlg = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
            switch ( dlg.GetPushBtn() )
            {
            // 購入
            case 0:
                // Buys the row saved in _btn with its multiplier, or 1 when that is not above
                // zero, then waits in request for the server.
                if(gui.GetMultipl(_btn) > 0) { Cserver.RequestShopBuy(_shopMaster[_btn].id, gui.GetMultipl(_btn)); }
                else { Cserver.RequestShopBuy(_shopMaster[_btn].id, 1); }

                _stateMgr.SetState( (int)eStateGui.start, false );
                SetState( eState.request );
            break;
            // キャンセル
            case 1:
                _stateMgr.SetState( (int)eStateGui.start, false );
                SetState( eState.start );
            break;
            case -1:
                if( Input.GetKeyUp(KeyCode.Escape) )
                {
                    _stateMgr.SetState( (int)eStateGui.start, false );
                    SetState( eState.start );
                }
            break;
            }
        break;
        case eState.purchase_limit:
            dlg = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
            state = dlg.GetPushBtn();
            if( state != -1 )
            {
                _stateMgr.SetState( (int)eStateGui.start, false );
                SetState( eState.start );
            }
            else if( Input.GetKeyUp(KeyCode.Escape) )
            {
                _stateMgr.SetState( (int)eStateGui.start, false );
                SetState( eState.start );
            }
        break;
        case eState.failed:
        break;
        case eState.request:
            // Waits for Cserver to finish. On success the shop data is replaced from the response
            // and Setting rebuilds the rows, so stamps, enabled flags and remaining counts show
            // the purchase before the completion dialog appears.
            if(Cserver.IsEnd)
            {
                if(Cserver.IsSuccess)
                {
                    _shopData = new List<ShopData>(Cserver.shopResponse.shopData);
                    SetState( eState.buy );
                    Setting();
                    string str = string.Empty;
                    switch( _type )
                    {
                    // Branch items get a different completion suffix from all other types.
                    case eType.branch: str = "\n已進行"; break;
                    default: str = "\n已購入"; break;
                    }
                    DlgSetting( 1, CguiCoDlgConv.eTitle.confirm, _shopMaster[_btn].name + str);
                    _stateMgr.SetState( (int)eStateGui.dlg, false );
                }
                else
                {
                    // On failure the list comes back without a dialog.
                    SetState( eState.start );
                    _stateMgr.SetState( (int)eStateGui.start, false );
                }
            }
        break;
        case eState.buy:
            CguiCoDlgConv dlgC = _stateMgr.GetGui( (int)eStateGui.dlg ) as CguiCoDlgConv;
            // Any dialog button returns to the list.
            state = dlgC.GetPushBtn();
            if( state != -1 )
            {
                SetState( eState.start );
                _stateMgr.SetState( (int)eStateGui.start, false );
            }
        break;
        case eState.btn:
            // _time counts from entering btn, so the view closes 0.3 seconds after the close
            // button or Escape.
            if(_time > 0.3f)
            {
                Close();
            }
        break;
        case eState.web:
            // Returning to start also re-enables the pad buttons that were disabled when web was
            // entered.
            if(_webViewMgr.IsEnd())
            {
                SetState( eState.start );
            }
        break;
        case eState.request_list:
            // Waits for the list request, then gives the response to CiapManager for store setup
            // and keeps monthlyCharge; while purchaseResponse is null the state stays
            // request_list.
            if(Cserver.IsEnd)
            {
                if(Cserver.purchaseResponse != null)
                {
                    CiapManager.Instance.Setup(Cserver.purchaseResponse);
                    SetState( eState.setup );
                    _monthlyCharge = Cserver.purchaseResponse.monthlyCharge;
                }
            }
        break;
        case eState.setup:
            // After store setup, success builds the purchase rows and shows the list; failure
            // closes the view.
            if(CiapManager.Instance.IsEndSetup())
            {
                if(CiapManager.Instance.IsSuccessSetup())
                {
                    Setting();
                    SetState( eState.start );
                }
                else
                {
                    _stateMgr.SetState( (int)eStateGui.end, false );
                    SetState( eState.end );
                }
            }
        break;
        case eState.purchase:
            // On success the tracked row's payment is reported once, then the purchase list is
            // requested again, which runs setup and Setting anew. On failure the list is shown
            // again without reloading.
            if(CiapManager.Instance.IsEndBuy())
            {
                if(CiapManager.Instance.IsSuccessBuy())
                {
                    
                    if (_trackbtn  != -1) {
                        TWtrack.sendPayment(_purchaseMaster[_trackbtn].productId, _purchaseMaster[_trackbtn].price, LorvariaWebManager.Instance.GetPublicUserId(), "TW");
                        _trackbtn = -1;
                    }
                    Cserver.RequestPurchaseList();
                    SetState( eState.request_list );

                }
                else
                {
                    SetState( eState.start );
                }
            }
        break;
        case eState.LiBao:
            // Same as the purchase state, except that the tracked row comes from _shopMaster and
            // its whole discription string is sent as the identifier.
            if(CiapManager.Instance.IsEndBuy())
            {
                if(CiapManager.Instance.IsSuccessBuy())
                {
                    if (_trackbtn  != -1) {
                        TWtrack.sendPayment(_shopMaster[_trackbtn].discription, _shopMaster[_trackbtn].price, LorvariaWebManager.Instance.GetPublicUserId(), "TW");
                        _trackbtn = -1;
                    }
                    Cserver.RequestPurchaseList();
                    SetState( eState.request_list );
                }
                else
                {
                    SetState( eState.start );
                }
            }
            break;
        }
        // _time advances after the state handling, so a state entered this frame starts the next
        // frame with one Ctime.GetUpdate step counted.
        _time += Ctime.GetUpdate();
        // Every frame, rows with a resource id get their sprite from the asset CresourceManager
        // loaded. Shop types read _shopMaster; the purchase type reads _purchaseMaster only while
        // it is not null, and Close sets it to null.
        if(_type != eType.purchase)
        {
            if(_state != eState.non || _state != eState.end)
            {
                for(int i=0; i<_shopMaster.Count; ++i)
                {
                    if(_shopMaster[i].resourceId.Length > 0)
                    {
                        gui.SetSprite(i, CresourceManager.Instance.GetAsset((int)_shopMaster[i].resourceId[0]) as Sprite);
                    }
                }
            }
        }
        else
        {
            if(_purchaseMaster != null)
            {
                for(int i=0; i<_purchaseMaster.Count; ++i)
                {
                    if(_purchaseMaster[i].resourceId2.Length > 0)
                    {
                        gui.SetSprite(i, CresourceManager.Instance.GetAsset((int)_purchaseMaster[i].resourceId2[0]) as Sprite );
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 最後に使った種類取得
    /// </summary>
    public eType GetRecentType()
    {
        // The type from the last SetType, or purchase as set in Start.
        return _type;
    }
}
