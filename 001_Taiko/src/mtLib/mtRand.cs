namespace mtLib
{
	/// <summary>
	/// The game's random numbers: one shared generator.
	/// </summary>
	public static class mtRand
	{
		private static System.Random _rand = new System.Random();

		/// <summary>
		/// A whole number from min up to but not including max.
		/// </summary>
		public static int Range( int min, int max )
		{
			return _rand.Next( min, max );
		}
	}
}
