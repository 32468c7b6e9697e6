/*
 * Compares OPC UA localized texts by locale, text and translation info, delegating the last to
 * TranslationInfoEqualityComparer, and exposes a shared Default instance.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class LocalizedTextEqualityComparer : IEqualityComparer<Opc.Ua.LocalizedText>
    {
        public bool Equals(Opc.Ua.LocalizedText x, Opc.Ua.LocalizedText y)
        {
            if (x == null || y == null)
                return x == y;
            return
                x.Locale == y.Locale &&
                x.Text == y.Text &&
                TranslationInfoEqualityComparer.Default.Equals(x.TranslationInfo, y.TranslationInfo);
        }

        public int GetHashCode(Opc.Ua.LocalizedText obj)
        {
            // Mixes the locale and text hashes with XOR, with null parts counting as 0;
            // translation info stays out of the hash, so equal texts still hash alike.
            return (obj.Locale?.GetHashCode() ?? 0) ^ (obj.Text?.GetHashCode() ?? 0);
        }

        [NotNull]
        public static readonly LocalizedTextEqualityComparer Default = new LocalizedTextEqualityComparer();
    }
}
