/*
 * Supplies a byte array for Apple receipt checks by decoding Base64 text into the static data
 * field, then passing it with the order list and key to a static helper on each Data call. Data
 * returns null only when IsPopulated is false, and the initializer sets it to true.
 */
namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// Decoded from Base64 once, during static field initialization, before any call to Data.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("iZWc2bqci42Qn5CamI2QlpfZuIyLmJqNkJqc2YqNmI2clJyXjYrXyc9gtdSBThR1YiUKjmILjyuOybY49mTECtKw0eMxBzdMQPcgp+UvMsQgz4Y4fqwgXmBAy7sCISyIZ4dYq+/J7f/6rP366vS4iYmVnNmrlpaNvIfmtZKpb7hwPY2b8ul6uH7Kc3iJlZzZq5aWjdm6uMnn7vTJz8nNy8zLyM3Jys+j7vTKzMnLycDLyM3J5mgi576pEvwUp4B91BLPW661rBXZmJed2Zqci42Qn5CamI2QlpfZiXLgcCcAspUM/lLbyfsR4ccBqfAqdop4mT/iovDWa0sBvbEJmcFn7Az/+qzk9/3v/e3SKZC+bY/wBw2SdMrPo8mbyPLJ8P/6rP3/6vusqsjq03+xfw70+Pj8/PnJm8jyyfD/+qxsZ4P1Xb5yoi3vzsoyPfa0N+2QKDDgiwyk9yyGpmIL3PpDrHa0pPQITuJEarvd69M+9uRPtGWnmjGyee7dGxIoTokm9rwY3jMIlIEUHkzu7pWc2bCXmtfI38nd//qs/fLq5LiJhrhRYQAoM59l3ZLoKVpCHeLTOuaNkZaLkI2AyO/J7f/6rP366vS4iZuVnNmKjZiXnZiLndmNnIuUitmY/8n2//qs5Or4+Ab9/Mn6+PgGyeTx0v/4/Pz++/jv55GNjYmKw9bWjuZ8enziYMS+zgtQYrl31S1IaeshOZrKjg7D/tWvEiP22PcjQ4rgtkzE357Zc8qTDvR7NicSWtYAqpOinZCfkJqYjZCWl9m4jI2RlouQjYDIjo7XmImJlZzXmpaU1piJiZWcmpjJ6P/6rP3z6vO4iYmVnNmwl5rXyHv4+f/w03+xfw6anfz4yXgLydP/9P/w03+xfw70+Pj8/Pn6e/j4+aXZurjJe/jbyfT/8NN/sX8O9Pj4+IDZmIqKjJScitmYmpqciY2Yl5qc8afJe/jo//qs5Nn9e/jxyXv4/clIyaEVo/3LdZFKduQnnIoGnqecRf3/6vusqsjqyej/+qz98+rzuImJTMNUDfb3+WvySNjv140sxfQim++DyXv4j8n3//qs5Pb4+Ab9/fr7+NXZmpyLjZCfkJqYjZzZiZaVkJqA/Pn6e/j2+cl7+PP7e/j4+R1oUPDZlp/ZjZGc2Y2RnJfZmImJlZCamNbJeDr/8dL/+Pz8/vv7yXhP43hKsCGPZsrtnFiObTDU+/r4+fhae/igXvzwhe65r+jnjSpOctrCvlosllJaiGu+qqw4Vta4SgECGok0H1q117lfDr60hvGnyeb/+qzk2v3hye+NkJ+QmpiNnNmbgNmYl4DZiZiLjUcNimIXK532MoC2zSFbxwCBBpIxnnbxTdkOMlXV2ZaJT8b4yXVOujZRJYfbzDPcLCD2L5ItW93a6A5YVXnt0imQvm2P8AcNknTXuV8OvrSGyXv9Qsl7+lpZ+vv4+/v4+8n0//Dfyd3/+qz98urkuImJlZzZupyLjauclZCYl5qc2ZaX2Y2RkIrZmpyLncza7LLsoORKbQ4PZWc2qUM4oamXndmalpedkI2QlpeK2Zaf2YyKnP4VhMB6cqrZKsE9SEZjtvOSBtIFqVNzLCMdBSnw/s5JjIzY");
        /// <summary>
        /// Handed unchanged to the helper alongside data and key.
        /// </summary>
        private static int[] order = new int[] { 4,46,48,22,58,12,25,25,25,15,45,16,55,30,25,46,18,19,59,53,22,53,55,42,29,35,49,57,56,59,36,46,34,47,36,40,47,49,48,42,56,44,56,44,49,57,52,59,52,56,50,53,54,59,58,57,58,57,58,59,60 };
        private static int key = 249;

        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Returns the helper's result directly, with no caching here, so every call runs the
        /// helper again on the same three static fields.
        /// </summary>
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
