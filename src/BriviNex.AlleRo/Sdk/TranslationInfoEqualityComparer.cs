/*
 * Compares OPC UA translation infos by key, locale, text and argument list, with the arguments
 * compared as an ordered sequence of objects, and exposes a shared Default instance.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class TranslationInfoEqualityComparer : IEqualityComparer<Opc.Ua.TranslationInfo>
    {
        public bool Equals(Opc.Ua.TranslationInfo x, Opc.Ua.TranslationInfo y)
        {
            if (x == null || y == null)
                return x == y;
            return
                x.Key == y.Key &&
                x.Locale == y.Locale &&
                x.Text == y.Text &&
                EnumerableUtilities.SequenceEqual<object>(x.Args, y.Args);
        }

        public int GetHashCode(Opc.Ua.TranslationInfo obj)
        {
            // Hashes the key and locale with XOR, counting nulls as 0; the text and the arguments
            // are left out, which keeps equal infos hashing alike.
            return (obj.Key?.GetHashCode() ?? 0) ^ (obj.Locale?.GetHashCode() ?? 0);
        }

        [NotNull]
        public static readonly TranslationInfoEqualityComparer Default = new TranslationInfoEqualityComparer();
    }
}
