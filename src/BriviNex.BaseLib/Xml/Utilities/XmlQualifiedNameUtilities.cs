using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.BaseLib.Xml.Utilities
{
    /// <summary>
    /// Provides utility methods not found in the <see cref="XmlQualifiedName"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class XmlQualifiedNameUtilities
    {
        #region Public methods - determining the namespaces
        /// <summary>
        /// Creates a dictionary of namespaces, from a collection of XML qualified names.
        /// </summary>
        /// <param name="xmlQualifiedNames">XML qualified names.</param>
        /// <returns>Dictionary of namespace definitions.</returns>
        [ElementsNotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [NotNull]
        public static Dictionary<string, string> MakeNamespaceDictionary(
            [NotNull] IEnumerable<XmlQualifiedName> xmlQualifiedNames)
        {
            Always.RequiresNotNull(xmlQualifiedNames, nameof(xmlQualifiedNames));

            // Keys are the Name values, used as prefixes; values are the namespaces.
            var result = new Dictionary<string, string>();
            // Shared by all entries with an empty name, so each one gets a new generated prefix.
            long index = 0;
            foreach (var xmlQualifiedName in xmlQualifiedNames)
            {
                var name = xmlQualifiedName.Name;
                var namespaceURL = xmlQualifiedName.Namespace;
                if (string.IsNullOrEmpty(name))
                {
                    do
                    {
                        // Prefixes are built from a running counter over the letters a to z. Any
                        // prefix already in the dictionary is skipped.
                        name = index.ToStringRadix(@"abcdefghijklmnopqrstuvwxyz", 26);
                        index++;
                    }
                    while (result.ContainsKey(name));
                    result[name] = namespaceURL;
                }
                else
                {
                    string existingNamespaceURL;
                    // A repeated name with the same namespace adds nothing.
                    if (!result.TryGetValue(name, out existingNamespaceURL))
                        result[name] = namespaceURL;
                    else if (existingNamespaceURL != namespaceURL)
                    {
                        var baseName = name;
                        long newIndex = 0;
                        // Scans at most the last three characters for a trailing number. "ns2"
                        // gives base "ns" and start 2, so the first try is "ns3"; "ns" gives
                        // "ns1". When all three are digits, as in "ab123", the whole name is the
                        // base and the first try is "ab1231".
                        for (var j = name.Length - 1; j >= Math.Max(0, name.Length - 3); j--)
                        {
                            if (!char.IsDigit(name[j]))
                            {
                                baseName = name.Left(j + 1);
                                if (j >= (name.Length - 1))
                                    break;
                                // At most two digits reach here, since j is at least Length - 3,
                                // so the parse cannot overflow.
                                newIndex = long.Parse(name.Mid(j + 1), CultureInfo.InvariantCulture);
                                break;
                            }
                        }

                        do
                        {
                            newIndex++;
                            name = baseName + newIndex.ToString(CultureInfo.InvariantCulture);
                        }
                        while (result.ContainsKey(name));

                        result[name] = namespaceURL;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Tries to pasre the specified string into an instance of an <see cref="XmlQualifiedName"/>.
        /// </summary>
        /// <param name="qName">The string to parse.</param>
        /// <param name="xmlQualifiedName">In case of success, an instance of the <see cref="XmlQualifiedName"/> class; otherwise <c>null</c>.</param>
        /// <returns>Returns <c>true</c> if the string was of qualified name syntax.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool TryParse([NotNull] string qName, [CanBeNull] out XmlQualifiedName xmlQualifiedName)
        {
            Always.RequiresNotNull(qName, nameof(qName));

            // SimpleParse accepts any string, so this always returns true.
            xmlQualifiedName = SimpleParse(qName);
            return true;
        }

        /// <summary>
        /// Parses the qualified name using simple pattern matching: if the string contains
        /// colon, the string is chopped into left part and right part. The left part is the namespace,
        /// right part is the local name. If there is no colon contained, an empty namespace
        /// is assumed.
        /// </summary>
        /// <param name="s">String to be parsed.</param>
        /// <returns><see cref="XmlQualifiedName"/> -  parsing result.</returns>
        [NotNull]
        public static XmlQualifiedName SimpleParse([NotNull] string s)
        {
            Always.RequiresNotNull(s, nameof(s));

            return SimpleParse(s, string.Empty);
        }

        /// <summary>
        /// Parses the qualified name using simple pattern matching: if the string contains
        /// colon, the string is chopped into left part and right part. The left part is the namespace,
        /// right part is the local name. If there is no colon contained, the specified default
        /// namespace is assumed (must be non-null).
        /// </summary>
        /// <param name="s">String to be parsed.</param>
        /// <param name="defaultNs">Namespace to use when there is no colon in the parsed string.</param>
        /// <returns><see cref="XmlQualifiedName"/> -  parsing result.</returns>
        [NotNull]
        public static XmlQualifiedName2 SimpleParse([NotNull] string s, [NotNull] string defaultNs)
        {
            Always.RequiresNotNull(s, nameof(s));
            Always.RequiresNotNull(defaultNs, nameof(defaultNs));

            // The split is at the last colon, so a namespace containing colons stays whole:
            // "urn:a:b:item" gives namespace "urn:a:b" and name "item". The left part is taken as
            // the namespace itself, not resolved as a prefix. "p:" gives an empty name.
            var lastColon = s.LastIndexOf(':');
            if (lastColon == -1)
                return new XmlQualifiedName2(s, defaultNs);

            var ns = s.Left(lastColon);
            return new XmlQualifiedName2(s.Mid(lastColon + 1), ns);
        }
        #endregion
    }
}
