using System.ComponentModel;
using System.Xaml.Schema;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// Presentation class library utilities to support implementing ComponentModel interfaces.
    /// </summary>
    internal static class PresentationComponentModelUtilities
    {
        /// <summary>
        /// Returns the best-effort "name" based on the object alone, if possible.
        /// </summary>
        [CanBeNull]
        public static string GetObjectName([CanBeNull] object obj)
        {
            // A named reference wins over a site name; the site name is only used when the
            // reference gives null or an empty string.
            string objectName = null;

            // First, check for INamedReference.
            // ReSharper disable once SuspiciousTypeConversion.Global
            if (obj is INamedReference namedReference)
            {
                objectName = namedReference.GetReferenceName();
            }

            // If not, check for IComponent with site.
            if (string.IsNullOrEmpty(objectName))
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                if (obj is IComponent component)
                {
                    objectName = component.Site?.Name;
                }
            }

            return objectName;
        }

        /// <summary>
        /// Returns an "object string" that identifies a component reference when feasible, otherwise a string based on the object alone.
        /// </summary>
        [NotNull]
        public static string GetObjectString([NotNull] object obj)
        {
            var result = GetObjectName(obj);

            // Falls back in order: name, then the object's type converter, then ToString, so the
            // result is only empty if ToString itself returns null or empty.
            if (string.IsNullOrEmpty(result))
            {
                var typeConverter = TypeDescriptor.GetConverter(obj);
                if (typeConverter != null)
                {
                    if (typeConverter.CanConvertTo(typeof(string)))
                    {
                        result = typeConverter.ConvertTo(obj, typeof(string)) as string;
                    }
                }
            }

            if (string.IsNullOrEmpty(result))
            {
                result = obj.ToString();
            }

            return result;
        }
    }
}
