using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml
{
    /// <summary>
    /// XmlQualifiedName utilities.
    /// </summary>
    [ComVisible(false)]
    public static class XmlQualifiedNameUtilities
    {
        /// <summary>
        /// Makes a dictionary of namespaces.
        /// </summary>
        /// <param name="xmlQualifiedNames">The XML qualified names.</param>
        /// <returns>Returns the dictionary.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Dictionary<string, string> MakeNamespaceDictionary(
            [NotNull] IEnumerable<XmlQualifiedName> xmlQualifiedNames
        )
        {
            // Checked before anything else so a null sequence fails at the call rather than on
            // enumeration.
            ContractUtils.RequiresNotNull(xmlQualifiedNames, "xmlQualifiedNames");
            // Declares, without computing anything, that callers may treat the returned dictionary
            // as never null.
            ContractUtils.EnsuresNotNullResult<Dictionary<string, string>>();

            // The body only declares the contract; callers must not rely on this value, since it
            // contradicts the non-null result promised above.
            return default;
        }

        /// <summary>
        /// Converts a string to an XmlQualifiedName.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        public static XmlQualifiedName Parse([NotNull] string s)
        {
            // The string may be prefixed or unprefixed; only null is rejected by this contract.
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();

            return default;
        }

        /// <summary>
        /// Converts a string to an XmlQualifiedName, supplying a default namespace.
        /// </summary>
        /// <param name="s">A qualified name (can be prefixed).</param>
        /// <param name="defaultNs">The default namespace. Can be empty string.</param>
        /// <returns>Returns the parsed XmlQualifiedName.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ns")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        public static XmlQualifiedName Parse([NotNull] string s, [NotNull] string defaultNs)
        {
            // The name is checked before the namespace, so a call with both null reports the name
            // first.
            ContractUtils.RequiresNotNull(s, "s");
            // An empty default namespace is allowed; only null is rejected here.
            ContractUtils.RequiresNotNull(defaultNs, "defaultNs");
            ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();

            return default;
        }
    }
}
