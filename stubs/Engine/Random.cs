// Stand-in for Unity's random numbers (UnityEngine.Random).
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random _random = new System.Random();
		/// <summary>A float from min to max, both included.</summary>
		public static float Range( float min, float max ){ return min + (float)_random.NextDouble() * (max - min); }
	}
}
