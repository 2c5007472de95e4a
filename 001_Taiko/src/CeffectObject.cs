/*
 * Wraps one pooled effect GameObject. Init captures its base transform and the authored particle,
 * velocity, gravity and trail settings. Calc rebuilds the live values from those captured values
 * on each call, so multipliers never accumulate. The position is the base plus the caller's
 * offset, and the rotation is the base times the offset. The scale is the product of base, effect,
 * manager and layer scales, and the simulation speed is the product of effect, manager and layer
 * speeds, or zero when any level is paused. Play and Stop only set flags, and Calc advances a
 * small state machine that starts, stops and ends the particles. Term hands the slot back to
 * CeffectManager.
 */
using UnityEngine;

public class CeffectObject{
	/// <summary>
	/// Authored values captured at Init, used as the baseline for every Calc.
	/// </summary>
	struct sParticle{
		public ParticleSystem sys;
		public ParticleSystemRenderer renderer;
		public Vector3 localScale;
		public float velocityScale;
		public float gravityModifier;
		public ParticleSystem.MinMaxCurve startRotation;
		public ParticleSystem.MinMaxCurve velocityOverLifetimeX;
		public ParticleSystem.MinMaxCurve velocityOverLifetimeY;
		public ParticleSystem.MinMaxCurve velocityOverLifetimeZ;
		public float limitMultiplier;
		public bool rotException;
	}
	/// <summary>
	/// Authored trail widths captured at Init; Calc multiplies them by the combined x scale.
	/// </summary>
	struct sTrail{
		public TrailRenderer renderer;
		public float startWidth;
		public float endWidth;
	}
	private GameObject _object;
	private sParticle[] _particles;
	private sTrail[] _trails;
	private bool _pause;
	private float _speed;
	private int _layerNo;
	private int _effectID;
	/// <summary>
	/// _rot, _pos and _scale are base values; the Offs fields come from callers and are combined in
	/// Calc.
	/// </summary>
	private Quaternion _rot;
	private Quaternion _rotOffs;
	private Vector3 _pos;
	private Vector3 _posOffs;
	private Vector3 _scale;
	private Vector3 _scaleOffs;
	private float _startRotation;
	private float _startTime;
	/// <summary>
	/// _play moves from eNone to ePlay through Play, then to eStart through the first Calc or
	/// through Stop, and back to eNone once no particle system plays.
	/// </summary>
	private const byte eNone = 0;
	private const byte ePlay = 1;
	private const byte eStart= 2;
	private const byte eEnd = 3;
	private byte _play;
	/// <summary>
	/// Set to 1 by Stop; while in eStart, Calc then stops every system that is still playing.
	/// </summary>
	private byte _stop;

	public CeffectObject(){
		Clear();
	}
	public GameObject GetObject(){
		return _object;
	}
	public bool IsExist(){
		return (_object != null);
	}
	public void SetLayerNo( int layerNo ){
		_layerNo = layerNo;
	}
	public int GetLayerNo(){
		return _layerNo;
	}
	public void SetPause( bool pause ){
		_pause = pause;
	}
	public void SetSpeed( float speed ){
		_speed = speed;
	}
	public void SetEffectID( int effectID ){
		_effectID = effectID;
	}
	public void SetPosition( Vector3 pos ){
		// Position applies immediately; rotation and scale offsets wait for the next Calc.
		_posOffs = pos;
		if(_object != null){
			_object.transform.localPosition = _pos + _posOffs;
		}
	}
	public void SetRotation( Quaternion rot ){
		_rotOffs = rot;
	}
	public void SetStartRot( float radian ){
		_startRotation = radian;
	}
	public void SetScale( float scale ){
		_scaleOffs = new Vector3(scale,scale,scale);
	}
	public void SetScale( Vector3 scale ){
		_scaleOffs = scale;
	}
	public void SetParent( GameObject parent ){
		if(_object != null){
			// Passing false keeps the local position, rotation and scale, so Calc's local values
			// still apply under the new parent.
			_object.transform.SetParent(parent.transform,false);
		}
	}
    public void Play(float startTime)
    {
        _startTime = startTime;
        _play = ePlay;
    }
    public void Stop()
    {
        // Stopping before the first Calc skips ePlay, so systems without play-on-awake are never
        // started; Calc then ends the effect once nothing plays.
        if (_play != eNone)
        {
            _play = eStart;
        }
        _stop = 1;
    }
    public bool IsPlay()
    {
        return _play != eNone;
    }
	public void Clear () {
		_object = null;
		_particles = null;
		_trails = null;
		_pause = false;
		_speed = 1;
		_layerNo = 0;
		// -1 means no pool slot is held; Init and Term test for it.
		_effectID = -1;
		_pos = Vector3.zero;
		_posOffs = Vector3.zero;
		_rot = Quaternion.identity;
		_rotOffs = Quaternion.identity;
		_scale = Vector3.one;
		_scaleOffs = Vector3.one;
		_startRotation = 0;
		_startTime = 0;
		_play = eNone;
		_stop = 0;
	}
	public void Init( GameObject obj ){
		// A set ID means the previous effect on this object was neither terminated nor cleared;
		// this is only logged, and the state is then overwritten.
		if(_effectID != -1){
			Debug.Log("破棄してないぞ！！");
		}
		Clear();
		_object = obj;
		// Base transform that the offsets are added to; _scale stays one from Clear.
		_pos = _object.transform.localPosition;
		_rot = _object.transform.localRotation;
		Cparticles particles = _object.GetComponent<Cparticles>();
		if(particles != null && particles.data != null && particles.data.Length > 0){
			_particles = new sParticle[particles.data.Length];
			for(int i=0; i<_particles.Length; i++ ){
				_particles[i].sys = particles.data[i].sys;
				_particles[i].localScale = _particles[i].sys.transform.localScale;
				_particles[i].startRotation = _particles[i].sys.main.startRotation;
				_particles[i].velocityOverLifetimeX = _particles[i].sys.velocityOverLifetime.x;
				_particles[i].velocityOverLifetimeY = _particles[i].sys.velocityOverLifetime.y;
				_particles[i].velocityOverLifetimeZ = _particles[i].sys.velocityOverLifetime.z;
				_particles[i].limitMultiplier = _particles[i].sys.limitVelocityOverLifetime.limitMultiplier;
				// Needs CeffectManager.Instance; a null exception string marks no system as
				// excepted.
				string except = CeffectManager.Instance.GetRotException();
				_particles[i].rotException = (except!=null&&_particles[i].sys.gameObject.name.Contains(except));
				_particles[i].renderer = particles.data[i].renderer;
				_particles[i].velocityScale = _particles[i].renderer.velocityScale;
				_particles[i].gravityModifier = _particles[i].sys.gravityModifier;
			}
		}
		TrailRenderer[] trailRenderers = _object.GetComponentsInChildren<TrailRenderer>();
		if(trailRenderers != null){
			_trails = new sTrail[trailRenderers.Length];
			for(int i=0; i<_trails.Length; i++ ){
				_trails[i].renderer = trailRenderers[i];
				_trails[i].startWidth = trailRenderers[i].startWidth;
				_trails[i].endWidth = trailRenderers[i].endWidth;
			}
		}
	}
	public void Term () {
		if(_effectID != -1){
			// Releases the pool slot. Clear then resets the ID to -1, so a second Term releases
			// nothing.
			CeffectManager.Instance.Destroy(_effectID);
		}
		Clear();
	}
	public void Calc(){
		if (_object != null){
			_object.transform.localPosition = _pos + _posOffs;
			_object.transform.localRotation = _rot * _rotOffs;
			Vector3 mgrScale = CeffectManager.Instance.GetScale();
			Vector3 layerScale = CeffectManager.Instance.GetLayerScale(_layerNo);
			// Per-axis product; for example, effect scale 2, manager 0.5 and layer 1 give 1 on
			// that axis.
			Vector3 scale = new Vector3(_scale.x * _scaleOffs.x * mgrScale.x * layerScale.x,_scale.y * _scaleOffs.y * mgrScale.y * layerScale.y,_scale.z * _scaleOffs.z * mgrScale.z * layerScale.z);
			_object.transform.localScale = scale;
			bool pause = _pause || CeffectManager.Instance.GetPause() || CeffectManager.Instance.GetLayerPause( _layerNo );
			// For example, effect speed 2, manager 1 and layer 0.5 give 1; any pause forces 0,
			// which freezes the simulation.
			float speed = _speed * CeffectManager.Instance.GetSpeed() * CeffectManager.Instance.GetLayerSpeed( _layerNo );
			if(pause){
				speed = 0;
			}
			if(_particles != null){
				for(int i=0; i<_particles.Length; i++ ){
					if(_particles[i].sys != null){
						Vector3 localScale = new Vector3(_particles[i].localScale.x * scale.x,_particles[i].localScale.y * scale.z,_particles[i].localScale.z * scale.y);
						// The transform scale is written only for systems in Hierarchy scaling
						// mode; other modes leave the system transform untouched.
						if(_particles[i].sys.main.scalingMode == ParticleSystemScalingMode.Hierarchy){
							_particles[i].sys.gameObject.transform.localScale = localScale;
						}
						// Divides the captured velocity scale by the x scale, so an authored 1 at
						// scale 2 gives 0.5. The positive check avoids dividing by zero or
						// flipping the sign.
						if(_particles[i].renderer.renderMode == ParticleSystemRenderMode.Stretch && scale.x > 0.0f){
							_particles[i].renderer.velocityScale = _particles[i].velocityScale / scale.x;
						}
						ParticleSystem.MinMaxCurve startRotation = _particles[i].startRotation;
						// Subtracts _startRotation radians from the authored start rotation in
						// Constant and TwoConstants modes; curve modes and excepted systems keep
						// the authored value.
						if(_particles[i].rotException == false){
							switch(_particles[i].startRotation.mode){
							case ParticleSystemCurveMode.Constant:
								startRotation.constant = _particles[i].startRotation.constant - _startRotation;
								break;
							case ParticleSystemCurveMode.TwoConstants:
								startRotation.constantMax = _particles[i].startRotation.constantMax - _startRotation;
								startRotation.constantMin = _particles[i].startRotation.constantMin - _startRotation;
								break;
							}
						}
						ParticleSystem.MainModule main = _particles[i].sys.main;
						main.startRotation = startRotation;
						main.simulationSpeed = speed;
						ParticleSystem.VelocityOverLifetimeModule velocity = _particles[i].sys.velocityOverLifetime;
						// Only local-space velocity is rescaled. Constant and TwoConstants values
						// are multiplied by the x scale, and curve modes keep their authored
						// values.
						if(velocity.space == ParticleSystemSimulationSpace.Local){
							ParticleSystem.MinMaxCurve velocityOverLifetimeX = _particles[i].velocityOverLifetimeX;
							switch(_particles[i].velocityOverLifetimeX.mode){
							case ParticleSystemCurveMode.Constant:
								velocityOverLifetimeX.constant = _particles[i].velocityOverLifetimeX.constant * scale.x;
								break;
							case ParticleSystemCurveMode.TwoConstants:
								velocityOverLifetimeX.constantMax = _particles[i].velocityOverLifetimeX.constantMax * scale.x;
								velocityOverLifetimeX.constantMin = _particles[i].velocityOverLifetimeX.constantMin * scale.x;
								break;
							}
							ParticleSystem.MinMaxCurve velocityOverLifetimeY = _particles[i].velocityOverLifetimeY;
							switch(_particles[i].velocityOverLifetimeY.mode){
							case ParticleSystemCurveMode.Constant:
								velocityOverLifetimeY.constant = _particles[i].velocityOverLifetimeY.constant * scale.x;
								break;
							case ParticleSystemCurveMode.TwoConstants:
								velocityOverLifetimeY.constantMax = _particles[i].velocityOverLifetimeY.constantMax * scale.x;
								velocityOverLifetimeY.constantMin = _particles[i].velocityOverLifetimeY.constantMin * scale.x;
								break;
							}
							ParticleSystem.MinMaxCurve velocityOverLifetimeZ = _particles[i].velocityOverLifetimeZ;
							switch(_particles[i].velocityOverLifetimeZ.mode){
							case ParticleSystemCurveMode.Constant:
								velocityOverLifetimeZ.constant = _particles[i].velocityOverLifetimeZ.constant * scale.x;
								break;
							case ParticleSystemCurveMode.TwoConstants:
								velocityOverLifetimeZ.constantMax = _particles[i].velocityOverLifetimeZ.constantMax * scale.x;
								velocityOverLifetimeZ.constantMin = _particles[i].velocityOverLifetimeZ.constantMin * scale.x;
								break;
							}
							velocity.x = velocityOverLifetimeX;
							velocity.y = velocityOverLifetimeY;
							velocity.z = velocityOverLifetimeZ;
						}
						ParticleSystem.LimitVelocityOverLifetimeModule limit = _particles[i].sys.limitVelocityOverLifetime;
						// The speed limit and gravity are recomputed from the captured values
						// times the x scale.
						limit.limitMultiplier = _particles[i].limitMultiplier * scale.x;
						_particles[i].sys.gravityModifier = _particles[i].gravityModifier * scale.x;
					}
				}
			}
			if(_trails != null){
				for(int i=0; i<_trails.Length; i++ ){
					_trails[i].renderer.startWidth = _trails[i].startWidth * scale.x;
					_trails[i].renderer.endWidth = _trails[i].endWidth * scale.x;
				}
			}
			// Sampled before the switch, so in the call that starts playback it still reflects the
			// state before the systems were played.
			bool isPlaying = false;
			if(_particles != null){
				for(int i=0; i<_particles.Length; i++ ){
					if(_particles[i].sys != null && _particles[i].sys.isPlaying){
						isPlaying = true;
						break;
					}
				}
			}
			switch(_play){
			case ePlay:
				if(_particles != null){
					for(int i=0; i<_particles.Length; i++ ){
						if(_particles[i].sys != null){
							if(_particles[i].sys.main.playOnAwake == false){
								// Systems that play on awake are already running. The others are
								// simulated forward to _startTime, with children and restarting,
								// and then played.
								_particles[i].sys.Simulate(_startTime, true, true);
								_particles[i].sys.Play();
							}
						}
					}
				}
				_play = eStart;
				break;
			case eStart:
				if(_stop == 1 && _particles != null){
					for(int i=0; i<_particles.Length; i++ ){
						if(_particles[i].sys != null && _particles[i].sys.isPlaying){
							_particles[i].sys.Stop();
						}
					}
				}
				// With no particle systems, isPlaying stays false, so the effect ends on the
				// second Calc after Play.
				if(isPlaying == false){
					_play = eNone;
				}
				break;
			}
		}
	}
}
