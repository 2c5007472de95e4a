/*
 * Keeps a single pooled manager that plays particle effects. Play takes a pool slot through
 * CreateDynamic, binds a CeffectObject to that slot's GameObject, and returns the slot number as
 * the play ID that every other per-effect call takes. Run is driven by the pool base. Each tick it
 * calls Calc on every occupied slot and terminates any effect that has gone back to not playing,
 * which releases the slot again. Effects also read manager-wide scale, speed and pause, and
 * per-layer values, from here. So Initialize must have created the instance before any effect is
 * initialised or updated.
 */
using UnityEngine;

public class CeffectManager : CobjectPool {
	/// <summary>
	/// Set once by Initialize; while it is non-null, later Initialize calls do nothing.
	/// </summary>
	static private CeffectManager _effectMgr;
	/// <summary>
	/// Per-layer multipliers read by CeffectObject.Calc; the defaults of speed 1, scale one and no
	/// pause leave an effect unchanged.
	/// </summary>
	struct sLayer{
		public float speed;
		public Vector3 scale;
		public bool pause;
	}
	[SerializeField]
	private int _max = 8;
	[SerializeField]
	private int _layerMax = 8;
	[SerializeField]
	private string _rotException;
	/// <summary>
	/// One entry per pool slot, indexed by the same number as the base pool's _obj array.
	/// </summary>
	private CeffectObject[] _effects;
	private Vector3 _scale;
	private sLayer[] _layers;
	// Use this for initialization
	public static void Initialize(string path){
		if( _effectMgr == null ){
			GameObject go = Instantiate(Resources.Load(path)) as GameObject;
			if( go != null ){
				go.name = "effectManager";
				_effectMgr = go.GetComponent<CeffectManager>();
			}else{
				
			}
		}
	}
	public static CeffectManager Instance{
		get { return _effectMgr; }
	}
	public string GetRotException(){
		return _rotException;
	}
	public void SetScale( float scale ){
		_scale = new Vector3(scale,scale,scale);
	}
	public void SetScale( Vector3 scale ){
		_scale = scale;
	}
	public Vector3 GetScale(){
		return _scale;
	}
	public void SetLayerSpeed( int layerNo, float speed ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return; }
		_layers[layerNo].speed = speed;
	}
	public float GetLayerSpeed( int layerNo ){
		// Out-of-range layers fall back to neutral values (speed 1, scale one, no pause), so Calc
		// multiplies such an effect by 1.
		if( layerNo < 0 || layerNo >= _layers.Length ){ return 1; }
		return _layers[layerNo].speed;
	}
	public void SetLayerScale( int layerNo, float scale ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return; }
		_layers[layerNo].scale = new Vector3(scale,scale,scale);
	}
	public void SetLayerScale( int layerNo, Vector3 scale ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return; }
		_layers[layerNo].scale = scale;
	}
	public Vector3 GetLayerScale( int layerNo ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return Vector3.one; }
		return _layers[layerNo].scale;
	}
	public void SetLayerPause( int layerNo, bool pause ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return; }
		_layers[layerNo].pause = pause;
	}
	public bool GetLayerPause( int layerNo ){
		if( layerNo < 0 || layerNo >= _layers.Length ){ return false; }
		return _layers[layerNo].pause;
	}
	public int Play(int resNo,float startTime,int layerNo,int priority=0){
		// Returns -1 when no slot could be taken, and only a successful slot is set up. Init runs
		// first because it clears the effect, which would wipe a layer or ID set before it. Play
		// only flags the start; the particles begin on the next Run.
		int playID = CreateDynamic(resNo,priority);
		if(playID != -1){
			_effects[playID].Init(_obj[playID].obj);
			_effects[playID].SetLayerNo(layerNo);
			_effects[playID].SetEffectID(playID);
			_effects[playID].Play(startTime);
		}
		return playID;
	}
	public int Play(GameObject resource,float startTime,int layerNo,int priority=0){
		int playID = CreateDynamic(resource,priority);
		if(playID != -1){
			_effects[playID].Init(_obj[playID].obj);
			_effects[playID].SetLayerNo(layerNo);
			_effects[playID].SetEffectID(playID);
			_effects[playID].Play(startTime);
		}
		return playID;
	}
	/// <summary>
	/// Stop lets the effect wind down: it stops emitting, and Run terminates it once no system
	/// still plays. Kill, below, releases the slot at once.
	/// </summary>
	public void Stop( int playID ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].Stop();
		}
	}
	public void StopLayer( int layerNo ){
		if( _effects == null ){ return; }
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i] != null && _effects[i].GetLayerNo() == layerNo ){
				_effects[i].Stop();
			}
		}
	}
	public void StopAll(){
		if( _effects == null ){ return; }
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i] != null ){
				_effects[i].Stop();
			}
		}
	}
	public void Kill( int playID ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].Term();
		}
	}
	public void KillLayer( int layerNo ){
		if( _effects == null ){ return; }
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i] != null && _effects[i].GetLayerNo() == layerNo ){
				_effects[i].Term();
			}
		}
	}
	public void KillAll(){
		if( _effects == null ){ return; }
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i] != null ){
				_effects[i].Term();
			}
		}
		
	}
	// 引数を変更する
	public void SetPause( int playID, bool pause ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetPause(pause);
		}
	}
	public void SetSpeed( int playID, float speed ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetSpeed(speed);
		}
	}
	/// <summary>
	/// Term uses this ID to release the pool slot; Play already sets it to the play ID.
	/// </summary>
	public void SetEffectID( int playID, int effectID ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetEffectID(effectID);
		}
	}
	public void SetPosition( int playID, Vector3 pos ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetPosition(pos);
		}
	}
	public void SetRotation( int playID, Quaternion rot ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetRotation(rot);
		}
	}
	public void SetStartRot( int playID, float radian ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetStartRot(radian);
		}
	}
	public void SetScale( int playID, float scale ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetScale(scale);
		}
	}
	public void SetScale( int playID, Vector3 scale ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetScale(scale);
		}
	}
	public void SetParent( int playID, GameObject parent ){
		if( _effects != null && playID >= 0 && playID < _effects.Length ){
			_effects[playID].SetParent(parent);
		}
	}
    public bool IsPlay(int playID)
    {
        bool play = false;
        if(_effects != null && playID >= 0 && playID < _effects.Length)
        {
            play = _effects[playID].IsPlay();
        }
        return play;
    }
	public bool IsPlayLayer(int layerNo )
	{
		if( _effects == null ){ return false; }
		bool play = false;
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i] != null && _effects[i].GetLayerNo() == layerNo && _effects[i].IsPlay() ){
				play = true;
				break;
			}
		}
		return play;
	}
	protected override int InitObjectPool(int max,float zMin,float zMax,bool swap,bool dynamic){
		// _effects is sized from the count the base returns, not the requested max, so both arrays
		// stay indexed alike.
		max = base.InitObjectPool(max,zMin,zMax,swap,dynamic);
		_effects = new CeffectObject[max];
		for( int i=0; i<_effects.Length; i++ ){
			_effects[i] = new CeffectObject();
		}
		return max;
	}
	protected override void InactiveTrigger(int objNo){
		if( _effects == null ){ return; }
		// Resets the effect bound to the given slot, so its ID becomes -1 and a later Term
		// releases nothing.
		_effects[objNo].Clear();
	}
	protected override void Init () {
		DontDestroyOnLoad(gameObject);
		// The base Init runs before InitObjectPool; the manager then survives scene loads, and
		// every layer starts at speed 1, scale one and unpaused.
		base.Init();
		InitObjectPool(_max,0,0,true,true);
		_pause = false;
		_speed = 1;
		_scale = Vector3.one;
		if(_layerMax > 0){
			_layers = new sLayer[_layerMax];
			for( int i=0; i<_layerMax; i++ ){
				_layers[i].pause = false;
				_layers[i].speed = 1;
				_layers[i].scale = Vector3.one;
			}
		}
	}
	protected override void Begin () {
		base.Begin();
	}
	protected override void Term(){
		_effects = null;
		base.Term();
	}
	protected override void Run () {
 		base.Run();
		for( int i=0; i<_effects.Length; i++ ){
			if( _effects[i].IsExist() ){
				// Calc runs first so a requested stop or finished particles are seen in the same
				// pass; Term then calls the pool's Destroy and clears the slot, after which
				// IsExist is false.
				_effects[i].Calc();
				if( _effects[i].IsPlay() == false ){
					_effects[i].Term();
				}
			}
		}
	}
}
