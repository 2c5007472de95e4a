// Stand-in for Unity's Animator (UnityEngine): it stores the state asked for and draws nothing.
// With no animation clips in this build, every state is zero seconds long.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		/// <summary>The state's length in seconds.</summary>
		public float length { get; internal set; }
	}

	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		private string _state = "";
		public void Play( string stateName ){ _state = stateName ?? ""; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layerIndex ){ return new AnimatorStateInfo(); }
	}
}
