/*
 * Shows weak-point gauges that follow a region of a target object's model on screen and display
 * that region's HP rate. AttachObject binds a pooled gauge to an object and region. Run calls
 * UpdateGauge each frame, which opens or closes the gauge and repositions it. Once the region's HP
 * reaches zero or the target ends, it frees the slot after its close has finished. SetDraw,
 * SetWeak, StartAnim and ResumeGauge act on all gauges at once.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------------*/
// 動くマーカー演出
public class CmarkerManager : CguiPool
{
	private struct sGauge
    {
    	public int objectID;
    	public int regionNo;
    }
    
	private static CmarkerManager _markerMgr = null;
    
    private sGauge[] _gauge = null;

	/// <summary>
	/// Global display switch; when false, UpdateGauge keeps every gauge closed.
	/// </summary>
	private bool _draw;

    public static CmarkerManager Instance { get { return _markerMgr; } }

	public void SetDraw( bool draw )
	{
		_draw = draw;
	}


	/*-----------------------------------------------------------------------------------------*/
	// 全消し
	public override void CloseAll()
	{
		base.CloseAll();

		for( int i = 0; i < _gui.Length; ++i )
        {
			InactiveObject( i );
		}
    }

	/*-----------------------------------------------------------------------------------------*/
	// グラフィック生成
	public void AttachObject
	(
		int objectID,		// オブジェクトID
		int regionNo		// オブジェクトの箇所
	)
	{
		// AttachObject does not open the gauge itself; UpdateGauge opens it only if the target's
		// weak point should be drawn.
		int guiNo = ActiveObject( 0 );
		if( guiNo != -1 )
		{
			_gauge[guiNo].objectID = objectID;
			_gauge[guiNo].regionNo = regionNo;

			UpdateGauge( guiNo );
			_gui[guiNo].UpdateTransform();

			CguiGaWeak gauge = _gui[guiNo] as CguiGaWeak;
			if( gauge != null )
			{
				// A new gauge starts at full rate.
				gauge.ResetRate( 1.0f );
			}
		}
	}

	/*-----------------------------------------------------------------------------------------*/
	// 待機中のゲージを再表示
	public void ResumeGauge()
	{
		for( int i = 0; i < _gui.Length; ++i )
		{
			Cobject target = CobjectManager.Instance.GetObject( _gauge[i].objectID );
	        int regionNo = _gauge[i].regionNo;
      
			// HP queries use regionNo+1, while position and weak checks use regionNo; targets with
			// no HP left in that region are skipped.
			if( target == null || target.IsEnd() || target.GetHp( regionNo+1 ) == 0 )
			{
				continue;
			}
			CguiGaWeak gauge = _gui[i] as CguiGaWeak;
			
			float rate = target.GetHpRate( regionNo+1 );
			gauge.ResetRate( rate );
		}
	}

	/*-----------------------------------------------------------------------------------------*/
	// ゲージアニメ開始
	public void StartAnim
	(
		bool skip = false
	)
	{
		for( int i = 0; i < _gui.Length; ++i )
		{
			if( _gui[i] == null )
			{
				continue;
			}
			CguiGaWeak gauge = _gui[i] as CguiGaWeak;
		    if( gauge != null )
		    {
				gauge.StartAnim( skip );
		    }
		}
	}

	/*-----------------------------------------------------------------------------------------*/
	// 弱点状態を通知
	public void SetWeak
	(
		bool weak
	)
	{
		for( int i = 0; i < _gui.Length; ++i )
		{
			if( _gui[i] == null )
			{
				continue;
			}
			CguiGaWeak gauge = _gui[i] as CguiGaWeak;
		    if( gauge != null )
		    {
				gauge.SetWeakEnable( weak );
		    }
		}
	}

	
	// ゲージ状態更新
 	private void UpdateGauge( int guiNo )
    {
        if( _gui[guiNo] == null || !_obj[guiNo].active )
        {
            return;
        }

        int regionNo = _gauge[guiNo].regionNo;
       	Cobject target = CobjectManager.Instance.GetObject( _gauge[guiNo].objectID );
		// A dead region closes the gauge; the slot is only freed once the close has reached the
		// non state, so Run keeps retrying each frame until then.
		if( target == null || target.IsEnd() || target.GetHp( regionNo+1 ) == 0 )
		{
			Close( guiNo, false );
			if( _gui[guiNo].GetState() == eGuiState.non )
			{
				InactiveObject( guiNo );
			}
			return;
		}
		// Shown only while the target is active, its region's weak point is drawn and the global
		// switch is on.
		if( target.IsActive() && target.IsDrawWeak( regionNo ) && _draw )
		{
			Open( guiNo, false );
		}
		else
		{
			Close( guiNo, false );
		}

		CmodelCtrl model = target.GetModel();
		if( model != null )
		{
			Vector3 pos = model.GetRegionPos( regionNo );
			// The region's world position is mapped to screen space, keeping the slot's own depth.
			pos = CwtsCtrl.WorldToScreen( pos, 1 );
			pos.z = _obj[guiNo].z;
			_gui[guiNo].SetPosition( pos );
		}

		CguiGaWeak gauge = _gui[guiNo] as CguiGaWeak;
		float rate = target.GetHpRate( regionNo+1 );
		gauge.SetRate( rate );
    }

    /*-----------------------------------------------------------------------------------------*/
    // 主に初期化処理を担当する
    protected override void Init()
    {
        if( _markerMgr != null )
        {
            Debug.LogWarning( "CmarkerManagerは複数作成できません" );
            return;
        }
        _markerMgr = this;
        
        base.Init();
        int i;

		int count = InitObjectPool( 8, -300.0f, -300.0f, false, false );

        _gauge = new sGauge[count];
        for( i = 0; i < _gauge.Length; ++i )
        {
            _gauge[i] = new sGauge();
            _gauge[i].objectID = -1;
            _gauge[i].regionNo = -1;
        }

		for( i = 0; i < 8; ++i )
		{
			CreateObject( i, 0, 0 );
		}
		_autoDel = false;
    }
    // 主に終了処理を担当する
    protected override void Term()
    {
        if( _markerMgr == this ) _markerMgr = null;
        _gauge = null;

        base.Term();
    }

    // アップデート担当
    protected override void Run()
    {
        base.Run();

        for( int i = 0; i < _gui.Length; i++ )
        {
            UpdateGauge( i );
        }
    }
}
