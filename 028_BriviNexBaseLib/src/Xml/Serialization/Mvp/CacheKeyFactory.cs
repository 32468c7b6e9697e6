using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <summary>
    /// Provides methods for creating keys for caching <see cref="XmlSerializer"/>s. Input parameters are specified as in XmlSerializer constructor.
    /// </summary>
    [ComVisible(false)]
    public static class CacheKeyFactory
    {
        /// <summary>
        /// Makes a key for caching an <see cref="XmlSerializer"/>.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="overrides">The overrides.</param>
        /// <param name="types">The types.</param>
        /// <param name="root">The root.</param>
        /// <param name="defaultNamespace">The default namespace.</param>
        /// <returns>The key.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string MakeKey([NotNull] Type type, [CanBeNull] XmlAttributeOverrides overrides,
            [CanBeNull] Type[] types, [CanBeNull] XmlRootAttribute root, [CanBeNull] string defaultNamespace)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<string>();

            // Each signature becomes one line of the key, always in the order type, extra types,
            // root, default namespace, overrides. Changing the order or the format of any part
            // gives every serializer a new key.
            var list = new List<string>();

            // Signatures of types

            list.Add(SignatureExtractor.GetFullNameTypeSignature(type));

            string typesSignature = SignatureExtractor.GetFullNameTypeArraySignature(types);
            // Null parts are skipped rather than written, so a null types array or a null
            // namespace leaves no line. The root always adds a line, which is "null" when absent.
            if (typesSignature != null)
                list.Add(typesSignature);

            // Signature of root-xml

            list.Add(SignatureExtractor.GetXmlRootSignature(root));


            // Signature of namespce(s)

            string namespaceSignature = SignatureExtractor.GetDefaultNamespaceSignature(defaultNamespace);
            if (namespaceSignature != null)
                list.Add(namespaceSignature);

            // Signature of the XmlAttributeOverrides

            string xmlAttributeOverridesSignature = SignatureExtractor.GetOverridesSignature(overrides);
            if (xmlAttributeOverridesSignature != null)
                list.Add(xmlAttributeOverridesSignature);

            // put them together

            return ConcatSignatures(list);
        }

        /// <summary>
        /// Concatenates the signatures.
        /// </summary>
        /// <param name="signatures">The signatures.</param>
        /// <returns>The concatenated signatures.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static string ConcatSignatures([NotNull] IEnumerable<string> signatures)
        {
            ContractUtils.RequiresNotNull(signatures, "signatures");
            ContractUtils.EnsuresNotNullResult<string>();

            // Every signature, including the last, is followed by a newline, and an empty list
            // yields an empty string. Example: type signature T with all other arguments null
            // gives "T\nnull\n".
            using (var writer = new StringWriter(new StringBuilder()))
            {
                foreach (string s in signatures)
                    writer.Write(s + "\n");
                return writer.ToString();
            }
        }
    }
}
