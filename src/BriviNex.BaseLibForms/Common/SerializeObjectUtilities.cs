/*
 * Wraps XmlSerializeUtilities so that Pen values go through an XmlPen wrapper in both directions,
 * while every other type passes straight through.
 */
using System.Drawing;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal static class SerializeObjectUtilities
    {
        [NotNull]
        public static string SerializeToString([NotNull] object value, bool indent, bool omitXmlDeclaration)
        {
            var valuePen = value as Pen;
            if (valuePen != null)
                return XmlSerializeUtilities.SerializeToString(new XmlPen(valuePen), indent, omitXmlDeclaration);
            return XmlSerializeUtilities.SerializeToString(value, indent, omitXmlDeclaration);
        }

        [CanBeNull]
        public static T DeserializeFromString<T>([NotNull] string xml)
        {
            try
            {             
                // A Pen target is read as XmlPen and cast back to Pen. Any exception on either
                // path is swallowed, and default(T), which is null for reference types, is
                // returned instead.
                if (typeof(T) == typeof(Pen))
                    return (T)(object)(Pen)XmlSerializeUtilities.DeserializeFromString<XmlPen>(xml);                
                return XmlSerializeUtilities.DeserializeFromString<T>(xml);
            }
            catch
            {
            }
            return default(T);
        }
    }
}
