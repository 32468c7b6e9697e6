using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <summary>
    /// Provides the ability to construct key strings for <see cref="XmlSerializer"/> instances
    /// (constructor overloads 4 through 7), so these can be cached instead of the default caching
    /// which does not satisfy most other overloads.
    /// </summary>
    [ComVisible(false)]
    public static class CacheKeyFactory
    {
        #region Public methods - key construction
        /// <summary>
        /// Makes key signature for the overload of the constructor which takes five parameters.
        /// </summary>
        /// <param name="type">Type for the XML serializer.</param>
        /// <param name="overrides">XML attribute overrides for the XML serializer.</param>
        /// <param name="types">Types for the XML serializer.</param>
        /// <param name="root">XML root for the XML serializer.</param>
        /// <param name="defaultNamespace">Default namespace for the XML serializer.</param>
        /// <returns>Key.</returns>
        [NotNull]
        public static string MakeKey(
            [NotNull] System.Type type,
            [CanBeNull] XmlAttributeOverrides overrides,
            [CanBeNull, ItemNotNull] System.Type[] types,
            [CanBeNull] XmlRootAttribute root,
            [CanBeNull] string defaultNamespace)
        {
            Always.RequiresNotNull(type, nameof(type));
            // A null array is allowed, but a null element inside it is rejected.
            Always.RequiresNullOrAllNotNull(types, nameof(types));

            // The order of the parts and the "??" separator make up the key format. Changing
            // either makes new keys differ from keys already cached. Each signature must describe
            // its input fully, since equal keys stand for an equivalent serializer.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(type.FullName);
            stringBuilder.Append("??");
            stringBuilder.Append(SignatureExtractor.GetOverridesSignature(overrides));
            stringBuilder.Append("??");
            stringBuilder.Append(SignatureExtractor.GetTypeArraySignature(types));
            stringBuilder.Append("??");
            stringBuilder.Append(SignatureExtractor.GetXmlRootSignature(root));
            stringBuilder.Append("??");
            stringBuilder.Append(SignatureExtractor.GetDefaultNamespaceSignature(defaultNamespace));
            return stringBuilder.ToString();
        }
        #endregion
    }
}
