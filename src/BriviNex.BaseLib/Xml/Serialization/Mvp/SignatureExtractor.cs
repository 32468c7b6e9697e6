using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <summary>
    /// Provides methods for extracting "signatures" out of parameters of XmlSerializer constructors.
    /// </summary>
    /// <remarks>
    /// These signatures are not intended to be "officially" complete or anything. The main intention is
    /// to make the resulting <see cref="XmlSerializer"/> use the code-generated version and
    /// not to create an on-the-fly version, which can really slow down the application.
    /// </remarks>
    [ComVisible(false)]
    public static class SignatureExtractor
    {
        /// <summary>
        /// Gets the default namespace signature.
        /// </summary>
        /// <param name="defaultNamespace">The default namespace.</param>
        /// <returns>The signature.</returns>
        [CanBeNull]
        public static string GetDefaultNamespaceSignature([CanBeNull] string defaultNamespace)
        {
            // Signature of namespace
            return defaultNamespace;
        }

        /// <summary>
        /// Gets the XmlRoot signature.
        /// </summary>
        /// <param name="root">The XmlRoot.</param>
        /// <returns>The signature.</returns>
        [NotNull]
        public static string GetXmlRootSignature([CanBeNull] XmlRootAttribute root)
        {
            // For example, an XmlRootAttribute with ElementName "Data", no Namespace and
            // IsNullable true gives "root=Data::True", while a missing root gives the literal
            // "null".
            ContractUtils.EnsuresNotNullResult<string>();

            // Signature of root XML
            return root == null ? "null" : "root=" + root.ElementName + ":" + root.Namespace + ":" + root.IsNullable;
        }

        /// <summary>
        /// Gets the overrides signature.
        /// </summary>
        /// <param name="overrides">The overrides.</param>
        /// <returns>The signature.</returns>
        /// <summary>
        /// Gets the signature of an array of extra types: their assembly-qualified names in sorted order
        /// (the order of the extra types does not change the serializer), or null for a null array.
        /// </summary>
        [CanBeNull]
        public static string GetTypeArraySignature([CanBeNull, ItemNotNull] System.Type[] types)
        {
            if (types == null)
                return null;
            var stringSorter = new StringSorter();
            foreach (System.Type type in types)
                stringSorter.AddString(type.AssemblyQualifiedName ?? type.FullName ?? type.Name);
            return string.Join("::", stringSorter.GetOrderedArray());
        }

        [CanBeNull]
        public static string GetOverridesSignature([CanBeNull] XmlAttributeOverrides overrides)
        {
            // Null overrides yield null, so MakeKey leaves out that line. Otherwise the thumbprint
            // alone stands for the whole override set in the key.
            string xmlAttributeOverridesSignature = null;
            if (overrides != null)
            {
                xmlAttributeOverridesSignature = XmlAttributeOverridesThumbprinter.GetThumbprint(overrides);
            }

            return xmlAttributeOverridesSignature;
        }
    }
}
