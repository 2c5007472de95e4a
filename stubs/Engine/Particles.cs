// Stand-in for Unity's particle and trail components (UnityEngine): they store what is set and
// draw nothing. A system plays from Play (or, set to play on awake, from its Awake) until Stop.
namespace UnityEngine
{
	public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
	public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
	public enum ParticleSystemSimulationSpace { Local, World, Custom }
	public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }

	public sealed class ParticleSystem : Component
	{
		/// <summary>A value that is a constant or lies between two constants.</summary>
		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode { get; set; }
			public float constant { get; set; }
			public float constantMin { get; set; }
			public float constantMax { get; set; }
		}

		/// <summary>Like Unity's modules, a copy reads and writes the system it came from.</summary>
		public struct MainModule
		{
			internal ParticleSystem _system;
			public MinMaxCurve startRotation { get { return _system._startRotation; } set { _system._startRotation = value; } }
			public float simulationSpeed { get { return _system._simulationSpeed; } set { _system._simulationSpeed = value; } }
			public ParticleSystemScalingMode scalingMode { get { return _system._scalingMode; } set { _system._scalingMode = value; } }
			public bool playOnAwake { get { return _system._playOnAwake; } set { _system._playOnAwake = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem _system;
			public MinMaxCurve x { get { return _system._velocityX; } set { _system._velocityX = value; } }
			public MinMaxCurve y { get { return _system._velocityY; } set { _system._velocityY = value; } }
			public MinMaxCurve z { get { return _system._velocityZ; } set { _system._velocityZ = value; } }
			public ParticleSystemSimulationSpace space { get { return _system._velocitySpace; } set { _system._velocitySpace = value; } }
		}

		public struct LimitVelocityOverLifetimeModule
		{
			internal ParticleSystem _system;
			public float limitMultiplier { get { return _system._limitMultiplier; } set { _system._limitMultiplier = value; } }
		}

		private MinMaxCurve _startRotation;
		private float _simulationSpeed = 1f;
		private ParticleSystemScalingMode _scalingMode = ParticleSystemScalingMode.Local;
		private bool _playOnAwake = true;
		private MinMaxCurve _velocityX;
		private MinMaxCurve _velocityY;
		private MinMaxCurve _velocityZ;
		private ParticleSystemSimulationSpace _velocitySpace;
		private float _limitMultiplier = 1f;
		private float _time;

		public MainModule main { get { return new MainModule { _system = this }; } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { _system = this }; } }
		public LimitVelocityOverLifetimeModule limitVelocityOverLifetime { get { return new LimitVelocityOverLifetimeModule { _system = this }; } }
		public float gravityModifier { get; set; }
		public bool isPlaying { get; private set; }

		private void Awake(){ if( _playOnAwake ) isPlaying = true; }
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
		/// <summary>Moves the system's time on (or, restarting, to t); nothing is drawn.</summary>
		public void Simulate( float t, bool withChildren, bool restart ){ _time = restart ? t : _time + t; }
	}

	public sealed class ParticleSystemRenderer : Component
	{
		public ParticleSystemRenderMode renderMode { get; set; }
		public float velocityScale { get; set; }
	}

	public sealed class TrailRenderer : Component
	{
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
	}
}
