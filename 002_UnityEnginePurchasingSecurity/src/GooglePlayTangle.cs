/*
 * Mirrors the Apple class for Google Play: it decodes its own Base64 bytes at initialization, and
 * Data passes them with this class's order list and key to the same static helper. Data returns
 * null if IsPopulated is false.
 */
namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("oN8AY7DRmDPliDnk2ePf8ydI5MYdVd9bhSOjGfhNNJgpBaNDmz9GlheFKm1BjU4T/lhgxpjBGgrxUQgM4WJsY1PhYmlh4WJiY9TRLq9BGzE4lEU7G3TT34m0sDmXv57XZYltN6lzODkkMDIDNva67biONJWB0d766m+8qEvFcK5C23Sh/ncVRp0kMvYTvSMduUlkguwBYtat0cQSEZT9YL6P23F425Ojsh8t1g/vZPf1yDWyfzPsvtWrj67hr+OIVgZ5AT+QM7F6172r5zllqq8M6fUeH7wvgukYnVPhYkFTbmVqSeUr5ZRuYmJiZmNgdgsoHjQO0YjuPSwtt43qLL7MQBjgZ68S6GrEgoLuDJQjITRh1nLQ6ymd3Gjcun6aPGFgYmNi");
        private static int[] order = new int[] { 2,13,11,13,13,13,13,9,10,9,12,11,13,13,14 };
        private static int key = 99;

        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Each call reruns the helper and returns its result uncached.
        /// </summary>
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
