/*
 * Shows lock-on markers that follow target objects, taking them from a pool of 24 sprites of one
 * type. Lock claims a slot, stores the target ID and an offset, and plays a sound. Run then calls
 * UpdateLock each frame so every active marker tracks its target. GetLockCount and GetLockPosition
 * let other code walk the active locks in slot order.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------------*/
// ロックオン演出
public class ClockManager : CguiPool
{
	/// <summary>
	/// Lock state per slot; pos is the target's last known position and offs is added to it.
	/// </summary>
	private struct sLock
    {
    	public int objectID;
    	public Vector3 pos;
    	public Vector3 offs;
    }
    
	private static ClockManager _lockMgr = null;
    
    private sLock[] _lock = null;

    public static ClockManager Instance { get { return _lockMgr; } }


	/*-----------------------------------------------------------------------------------------*/
	// 全消し
	public override void CloseAll()
	{
		base.CloseAll();

		// Besides the base close, each slot is also made inactive, so the lock count drops to zero
		// at once.
		for( int i = 0; i < _gui.Length; ++i )
        {
			InactiveObject( i );
		}
    }

	/*-----------------------------------------------------------------------------------------*/
	// ロックグラフィック生成
	public void Lock
	(
		int objectID,	// オブジェクトID
		Vector3 offs,
		bool multi
	)
	{
		// With multi false, a target can hold only one active marker; with true, it can stack
		// several.
		if( multi == false )
		{
			for( int i = 0; i < _obj.Length; ++i )
			{
				if( _obj[i].active && _lock[i].objectID == objectID )
				{
					return;	// 開いていれば放棄する
				}
			}
		}

		// When the pool has no free slot the request is dropped silently.
		int guiNo = ActiveObject( 0 );
		if( guiNo != -1 )
		{
			_lock[guiNo].objectID = objectID;
			_lock[guiNo].offs = offs;

			UpdateLock( guiNo );
			Open( guiNo, false );
			_gui[guiNo].UpdateTransform();

			CsoundManagerCri.Instance.Play( 27, false, 0.0f, 0, 1, 5 );
		}
	}

	// 現在のロック台数を取得する
	public int GetLockCount()
	{
		int count = 0;
		for( int i = 0; i < _obj.Length; ++i )
		{
			if( _obj[i].active )
			{
				count++;
			}
		}
		return count;
	}

	// 指定番号のロック座標を取得する
	public Vector3 GetLockPosition
	(
		int lockNo
	)
	{
		// lockNo counts active slots only, in slot order: with slots 0 and 2 active, lockNo 1
		// gives slot 2. An index past the active count returns Vector3.zero.
		int count = 0;
		Vector3 pos = Vector3.zero;
		for( int i = 0; i < _obj.Length; ++i )
		{
			if( _obj[i].active )
			{
				if( lockNo == count )
				{
					pos = _lock[i].pos + _lock[i].offs;
					break;
				}

				count++;
			}
		}
		return pos;
	}

	// ロック位置更新
 	private void UpdateLock( int guiNo )
    {
        if( _gui[guiNo] == null || !_obj[guiNo].active )
        {
            return;
        }

        Cobject target = CobjectManager.Instance.GetObject( _lock[guiNo].objectID );
        // If the target can no longer be found, the marker stays at its last recorded position.
        if( target != null )
        {
			_lock[guiNo].pos = target.GetPosition();
        }

		Vector3 pos = _lock[guiNo].pos + _lock[guiNo].offs;
		pos.z = _obj[guiNo].z;

		CguiChangeSprite marker = _gui[guiNo] as CguiChangeSprite;
		marker.SetPosition( pos );
    }

    /*-----------------------------------------------------------------------------------------*/
    // 主に初期化処理を担当する
    protected override void Init()
    {
        if( _lockMgr != null )
        {
            Debug.LogWarning( "ClockManagerは複数作成できません" );
            return;
        }
        _lockMgr = this;
        
        base.Init();
        int i;

		int count = InitObjectPool( 24, -350.0f, -350.0f, false, false );

        _lock = new sLock[count];
        for( i = 0; i < _lock.Length; ++i )
        {
            _lock[i] = new sLock();
            _lock[i].objectID = -1;
        }

		for( i = 0; i < 24; ++i )
		{
			CreateObject( i, 0, 0 );
		}
		_autoDel = false;
    }
    // 主に終了処理を担当する
    protected override void Term()
    {
        if( _lockMgr == this ) _lockMgr = null;
        _lock = null;

        base.Term();
    }

    // アップデート担当
    protected override void Run()
    {
        base.Run();

        for( int i = 0; i < _gui.Length; i++ )
        {
            UpdateLock( i );
        }
    }
}
