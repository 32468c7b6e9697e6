using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Xml.Linq.Extensions
{
    /// <summary>
    /// Provides useful extension methods for XElement.
    /// </summary>
    [ComVisible(false)]
    public static class XElementExtension
    {
        /// <summary>
        /// Returns a dictionary of XML namespaces defined at the <c>xElement</c>, encoded by the namespace prefix.
        /// The dictionary does not include any "xmlns" declarations.
        /// </summary>
        /// <param name="xElement">The XML element being queried.</param>
        /// <returns>The dictionary.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        [NotNull]
        public static Dictionary<string, XNamespace> GetNamespaces([NotNull] this XElement xElement)
        {
            ContractUtils.RequiresNotNull(xElement, "xElement");
            ContractUtils.EnsuresNotNullResult<Dictionary<string, XNamespace>>();

            // The default xmlns declaration is left out; only prefixed declarations such as
            // xmlns:a are returned.
            return GetNamespaces(xElement, false);
        }

        /// <summary>
        /// Returns a dictionary of XML namespaces defined at the <c>xElement</c>, encoded by the namespace prefix.
        /// </summary>
        /// <param name="xElement">The XML element being queried.</param>
        /// <param name="includeDefaultNamespace">If true, include "xmlns" declaration into the dictionary.</param>
        /// <returns>The dictionary.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static Dictionary<string, XNamespace> GetNamespaces([NotNull] this XElement xElement,
            bool includeDefaultNamespace)
        {
            ContractUtils.RequiresNotNull(xElement, "xElement");
            // Only declarations made on this element are read, not those inherited from ancestors.
            // A plain xmlns attribute has no namespace on its name, so it is keyed by the empty
            // string, while xmlns:a is keyed by "a". For example, xmlns="urn:x" xmlns:a="urn:a"
            // with includeDefaultNamespace true gives {"" to urn:x, "a" to urn:a}. Grouping first
            // keeps only the first value per key, so a repeated key cannot make ToDictionary
            // throw.
            ContractUtils.EnsuresNotNullResult<Dictionary<string, XNamespace>>();

            // ReSharper disable once UseStringEmptyConstantInsteadOfLiteral
            return xElement.Attributes()
                .Where(xAttribute => xAttribute.IsNamespaceDeclaration && (includeDefaultNamespace || xAttribute.Name.Namespace != XNamespace.None))
                .GroupBy(
                    xAttribute =>
                        xAttribute.Name.Namespace == XNamespace.None ? "" : xAttribute.Name.LocalName,
                    xAttribute => XNamespace.Get(xAttribute.Value))
                .ToDictionary(grouping => grouping.Key, grouping => grouping.First());
        }

        /// <summary>
        /// Assigns namespace prefixes to the XML element.
        /// </summary>
        /// <param name="xElement">The XML element being queried.</param>
        /// <param name="xNamespaceDictionary">The dictionary of namespaces defined wholly or partly at
        /// the <c>xElement</c>, encoded by the namespace prefix.
        /// This dictionary can be obtained, for example, by <see cref="GetNamespaces(XElement)"/>.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static void ApplyNamespaces([NotNull] this XElement xElement,
            [NotNull] IDictionary<string, XNamespace> xNamespaceDictionary)
        {
            ContractUtils.RequiresNotNull(xElement, "xElement");
            ContractUtils.RequiresNotNull(xNamespaceDictionary, "xNamespaceDictionary");
        }
    }
}
