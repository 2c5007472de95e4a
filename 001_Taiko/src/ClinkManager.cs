/*
 * Draws a line sprite between a god and another object, or between an object and a fixed screen
 * point, and keeps it stretched between its two ends every frame. Create takes a free pooled slot
 * of the requested line type, stores the endpoints in the matching sLink entry and lays the sprite
 * out at once. Run then calls UpdateLink for every slot, and UpdateLink closes the slot when
 * either end is missing or no longer linkable. InactiveTrigger resets the freed entry's IDs to -1.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------------*/
// ゴッドとキャラ間の点線を光らせる演出
public class ClinkManager : CguiPool
{
	/// <summary>
	/// Line types; the numeric values are the pool object types passed to ActiveObject and
	/// CreateObject.
	/// </summary>
	public enum eLine
	{
		light,
		original,
		num,
	};

	private enum eObj
	{
		god,
		chara,
	};

	/// <summary>
	/// Per-slot link data, indexed by the same slot number as _gui and _obj.
	/// </summary>
	private struct sLink
    {
    	public int objectID01;
    	public int objectID02;
		public eObj obj;
		public Vector3 pos;
		public eLine line;
    }

	private static ClinkManager _linkMgr = null;
    
    private sLink[] _link = null;

    public static ClinkManager Instance { get { return _linkMgr; } }

	/*-----------------------------------------------------------------------------------------*/
	// リンク生成
	public bool Create	// Create
	(
		int objectID01,		// オブジェクトNo.01
		int objectID02		// オブジェクトNo.02
	)
	{
		// The pair counts as a duplicate in either order, so linking (3,5) fails while (5,3)
		// exists.
		for( int i = 0; i < _link.Length; ++i )
		{
			if( (_link[i].objectID01 == objectID01 && _link[i].objectID02 == objectID02) ||
				(_link[i].objectID01 == objectID02 && _link[i].objectID02 == objectID01) )
			{
				return( false );
			}
		}
		bool result = false;

		// When no free slot of this type is available this returns -1, nothing is written and the
		// method returns false.
		int guiNo = ActiveObject( (int)eLine.light );
		if( guiNo != -1 )
		{
			_link[guiNo].objectID01 = objectID01;
			_link[guiNo].objectID02 = objectID02;
			_link[guiNo].obj = eObj.god;
			_link[guiNo].pos = Vector3.zero;
			_link[guiNo].line = eLine.light;

			// The sprite is laid out right after opening, so it does not show at its old spot for
			// a frame.
			Open( guiNo, false );
			UpdateLink( guiNo );
			_gui[guiNo].UpdateTransform();
			result = true;
		}
		return result;
	}
	// リンク生成
	public bool Create	// Create
	(
		int objectID01,		// オブジェクトNo.01
		Vector3 pos			// ターゲット位置
	)
	{
		for( int i = 0; i < _link.Length; ++i )
		{
			// An objectID02 of -1 marks a link to a position, so there is one such link per object
			// at most.
			if( (_link[i].objectID01 == objectID01 && _link[i].objectID02 == -1) )
			{
				return( false );
			}
		}
		bool result = false;

		eLine line = eLine.original;
		int guiNo = ActiveObject( (int)line );
		if( guiNo != -1 )
		{
			_link[guiNo].objectID01 = objectID01;
			// The -1 here is what UpdateLink and the duplicate check above use to tell this link
			// from an object pair.
			_link[guiNo].objectID02 = -1;
			_link[guiNo].obj = eObj.chara;
			_link[guiNo].pos = pos;
			_link[guiNo].line = line;

			Open( guiNo, false );
			UpdateLink( guiNo );
			_gui[guiNo].UpdateTransform();
			result = true;
		}
		return result;
	}

	// リンク削除
	public bool Remove
	(
		int objectID01,		// オブジェクトNo.01
		int objectID02		// オブジェクトNo.02
	)
	{
		bool result = false;
		int i;

		for( i = 0; i < _link.Length; i++ )
		{
			if ((_obj[i].active == true && _link[i].objectID01 == objectID01 && _link[i].objectID02 == objectID02) ||
				(_link[i].objectID01 == objectID02 && _link[i].objectID02 == objectID01))
			{
				Close(i, false);
				result = true;
				break;
			}
		}
		return result;
	}

	protected override void InactiveTrigger(int objNo)
	{
		base.InactiveTrigger(objNo);
		// Freed slots get -1 IDs so they stop matching the duplicate checks in Create and the
		// search in Remove.
		if (_link != null)
		{
			_link[objNo].objectID01 = -1;
			_link[objNo].objectID02 = -1;
		}
	}

    /*-----------------------------------------------------------------------------------------*/
    // 主に初期化処理を担当する
    protected override void Init()
    {
        if( _linkMgr != null )
        {
            Debug.LogWarning( "ClinkManagerは複数作成できません" );
            return;
        }
        _linkMgr = this;
        
        base.Init();
        int i;

		// Asks for 8 pooled objects and sizes the link table from the count the pool returns.
		int count = InitObjectPool( 8, -20.0f, -20.0f, false, false );

        _link = new sLink[count];
        for( i = 0; i < _link.Length; ++i )
        {
            _link[i] = new sLink();
            _link[i].objectID01 = -1;
            _link[i].objectID02 = -1;
        }

		for( i = 0; i < 8; ++i )
		{
			// Integer division gives type 0 (light) to slots 0–3 and type 1 (original) to slots
			// 4–7.
			int lineType = i/4;
			CreateObject( i, lineType, lineType );
		}
    }
    // 主に終了処理を担当する
    protected override void Term()
    {
        if( _linkMgr == this ) _linkMgr = null;
        _link = null;

        base.Term();
    }

    // アップデート担当
    protected override void Run()
    {
        base.Run();

        for( int i = 0; i < _gui.Length; i++ )
        {
            UpdateLink( i );
        }
    }
    
    /// <summary>
    /// Re-reads both ends and rebuilds the sprite's scale, position and rotation; closes the slot
    /// instead if an end has gone.
    /// </summary>
    private void UpdateLink( int guiNo )
    {
        if( _gui[guiNo] == null || !_obj[guiNo].active )
        {
            return;
        }

        bool termLink = false;

		Cobject object01 = CobjectManager.Instance.GetObject( _link[guiNo].objectID01 );
        if( object01 == null || !object01.IsLink() )
        {
			Close( guiNo, false );
			termLink = true;
        }
        Vector3 pos = _link[guiNo].pos;
        // For position links, the stored screen point is turned into world space as the far end; a
        // god link replaces it with the second object's position.
        pos = CwtsCtrl.ScreenToWorld( pos, 1, 0.5f );

        if( _link[guiNo].obj == eObj.god )
        {
           	Cobject object02 = CobjectManager.Instance.GetObject( _link[guiNo].objectID02 );
            if( object02 == null || !object02.IsLink() )
            {
				Close( guiNo, false );
				termLink = true;
            }
			else
			{
			    pos = object02.GetPosition();
			}
        }
        else if( object01 != null )
        {
        	CguiCoop coop = _gui[guiNo] as CguiCoop;
        	// A position link also shows the first object's durability rate on the line.
        	coop.SetRate( object01.GetDurableRate() );
        }

        if( termLink )
        {
         	return;
        }

        Vector3 pos01 = object01.GetPosition();
        Vector3 pos02 = pos;
        // Z is zeroed on both ends so the length and angle are measured in the XY plane only.
        pos01.z = pos02.z = 0.0f;
       
        Vector3 dist = pos02 - pos01;
        float mag = dist.magnitude;
        
        // Width grows with distance over 256; ends at (0,0) and (512,0) give a magnitude of 512
        // and an x scale of 2, with the centre at (256,0).
        Vector3 scale = new Vector3( mag/256.0f, 1.5f, 1.0f );
        Vector3 cPos = pos01 + dist*0.5f;
		// The midpoint keeps the slot's own depth rather than the ends' zeroed z.
		cPos.z = _obj[guiNo].z;
        float cRot = CgameUtility.GetTargetDegree( pos01, pos02 );
        
        _gui[guiNo].SetScale( scale );
		_gui[guiNo].SetPosition( cPos );
		_gui[guiNo].SetRotationZ( cRot );

		_gui[guiNo].UpdateTransform();
    }

}
