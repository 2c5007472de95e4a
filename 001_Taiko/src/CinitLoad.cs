/*
 * Startup flow that hands control straight to the splash flow. Setting puts it in
 * maintenanceCheck, and the first Run calls EndProc toward splash and then parks in end. On exit
 * it unloads the file list resource when the resource manager reports it as not finished.
 */
using UnityEngine;

public class CinitLoad : CflowBase
{
	enum eState
	{
		non = -1,
		start,
		filelist,
		soundlist,
		eventsoundlist,
		movielist,
		charaLoad,
		charaWait,
		maintenanceCheck,
		end,
	}
	
	private const	int		c_soundlist_resID = 3277;
	private const	int		c_eventsoundlist_resID = 3278;
	private const	int		c_movielist_resID = 3279;
	private const	int		c_charaIcn_resID = 2838;
	
	eState					_state;
	eFlowList				_nextFlow;
	
	
// コールバック関数 ------------------------------------------------------------
	
	// ステートをセット
	void SetState( eState state )
	{
		_state = state;
	}
	
	
	// 初期設定
	void Setting()
	{
		SetState(eState.maintenanceCheck);
	}
	
	
	
	
// 継承クラス用関数 ------------------------------------------------------------
	// 初期化
	protected override void Init()
	{
		_flowMgr.AttachFlow(eFlowList.init_load, this);
				
		// Stays non until Begin runs, so Run does nothing before then.
		_state = eState.non;
	}
	
	// 処理が終わる前に実行される
	protected override void Term()
	{
		_flowMgr.DetachFlow(eFlowList.init_load, false);
	}
	
	// 初期設定
	protected override void Begin()
	{
		Setting();
	}
	
	// サーバーリクエストを作成する
	protected override void RequestServer()
	{
	}
	
	// メイン処理
	protected override void Run()
	{
		switch (_state)
		{
		case eState.maintenanceCheck:
			// End is a state that Run does not handle, so EndProc is called only once.
			EndProc( eFlowList.splash, 0f, 0.25f, true );
			SetState(eState.end);
			break;
		}
	}
	
	// GUIの計算を更新前に必ず行いたい場合に
	protected override void CalcGui()
	{
	}
	
	// 終了するとき
	protected override void EndFlowProc()
	{
		// 全体データをはずす
		ZDS_TFileList	fileList = CdataTable.Instance.GetFileListList();
		
		// The file list is unloaded only when IsEnd returns false for its ID.
		if( CresourceManager.Instance.IsEnd(fileList.fileID, false) == false )
		{
			CresourceManager.Instance.Unload(fileList.fileID, true);
		}
	}
}
