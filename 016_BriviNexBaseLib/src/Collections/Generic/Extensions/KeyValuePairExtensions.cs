using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="KeyValuePair{TKey,TValue}"/> class.
    /// </summary>
    [ComVisible(false)
    ]
    public static class KeyValuePairExtensions
    {
        /// <summary>
        /// Returns a pair with Key and Value swapped.
        /// </summary>
        /// <typeparam name="TKey">Key type.</typeparam>
        /// <typeparam name="TValue">Value type.</typeparam>
        /// <returns>Inverse pair.</returns>
        /// <param name="pair">A pair to invert.</param>
        public static KeyValuePair<TValue, TKey> Inverse<TKey, TValue>(this KeyValuePair<TKey, TValue> pair)
        {
            // The old value becomes the key, so if several pairs share a value, their inverses
            // share a key and would collide when added to a dictionary.
            return new KeyValuePair<TValue, TKey>(pair.Value, pair.Key);
        }
    }

}
