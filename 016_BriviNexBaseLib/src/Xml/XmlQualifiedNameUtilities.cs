using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Xml;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Xml
{
    /// <summary>
    /// XmlQualifiedName utilities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class XmlQualifiedNameUtilities
    {
        /// <summary>
        /// Makes a new dictionary of <see cref="XmlQualifiedName.Name"/> keys and <see cref="XmlQualifiedName.Namespace"/>
        /// values for given <see cref="XmlQualifiedName"/>s.
        /// </summary>
        /// <param name="xmlQualifiedNames">
        /// The <see cref="XmlQualifiedName"/>s to add to the returned dictionary.
        /// </param>
        /// <returns>
        /// A new dictionary.
        /// </returns>
        /// <remarks>
        /// The dictionary has no comparer specified.
        /// </remarks>
        [NotNull]
        public static Dictionary<string, string> MakeNamespaceDictionary([NotNull] IEnumerable<XmlQualifiedName> xmlQualifiedNames)
        {
            // The Name of each item is used as the prefix key and its Namespace as the value.
            Always.RequiresNotNull(xmlQualifiedNames, nameof(xmlQualifiedNames));

            var dictionary = new Dictionary<string, string>();
            // Shared by every unnamed item, so a generated prefix is never produced twice, and
            // indexes already tried are not retried.
            long genericPrefixIndex = 0;
            foreach (var xmlQualifiedName in xmlQualifiedNames)
            {
                var prefix = xmlQualifiedName.Name;
                var ns = xmlQualifiedName.Namespace;
                // Items with an empty name get a generated prefix, skipping any prefix already
                // present, including one added earlier from a named item.
                if (String.IsNullOrEmpty(prefix))
                {
                    // The namespace has no prefix - make artificial one.
                    do
                    {
                        prefix = genericPrefixIndex.ToStringRadix("abcdefghijklmnopqrstuvwxyz", 26);
                        genericPrefixIndex++;
                    } while (dictionary.ContainsKey(prefix));
                    dictionary[prefix] = ns;
                }
                else
                {
                    // The namespace has a prefix.
                    if (!dictionary.TryGetValue(prefix, out var oldNamespace))
                    {
                        // Such item is not in the dictionary yet - add new.
                        dictionary[prefix] = ns;
                    }
                    else
                    {
                        // Such item is already in the dictionary.
                        if (oldNamespace != ns)
                        {
                            // There is a conflict.
                            var newPrefix = prefix;
                            // Starts at zero, so a prefix with no trailing digits is renumbered
                            // from 1, e.g. "ns" becomes "ns1".
                            long newPrefixIndex = 0;
                            // Discover trailing number
                            for (var i = prefix.Length - 1; i >= Math.Max(0, prefix.Length-3); i--)
                            {
                                if (!Char.IsDigit(prefix[i]))
                                {
                                    newPrefix = prefix.Left(i + 1);
                                    if (i < prefix.Length - 1)
                                    {
                                        newPrefixIndex = Int64.Parse(prefix.Mid(i+1), System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    break;
                                }
                            }
                            // Keeps counting until the numbered prefix is free, so a renumbered
                            // prefix never overwrites an existing entry.
                            do
                            {
                                newPrefixIndex++;
                                prefix = newPrefix + newPrefixIndex.ToString();
                            } while (dictionary.ContainsKey(prefix));
                            dictionary[prefix] = ns;
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Parses a string and returns a new instance of <see cref="XmlQualifiedName"/> class.
        /// </summary>
        /// <param name="s">
        /// Source string of the form <c>Namespace:Local</c>, or <c>Local</c> for a name that is not
        /// within any namespace.
        /// </param>
        /// <returns>
        /// New instance of <c>XmlQualifiedName</c>.
        /// </returns>
        [NotNull]
        public static XmlQualifiedName Parse([NotNull] string s)
        {
            Always.RequiresNotNull(s, nameof(s));

            return Parse(s, "");
        }

        /// <summary>
        /// Parses a string and returns a new instance of <see cref="XmlQualifiedName"/> class.
        /// </summary>
        /// <param name="s">
        /// Source string of the form <c>Namespace:Local</c>, or <c>Local</c> for a name that is not
        /// within any namespace.
        /// </param>
        /// <param name="defaultNs">
        /// Default namespace to use if the <paramref name="s"/> does not contain namespace.
        /// </param>
        /// <returns>
        /// New instance of <c>XmlQualifiedName</c>.
        /// </returns>
        [NotNull]
        public static XmlQualifiedName Parse([NotNull] string s, [NotNull] string defaultNs)
        {
            Always.RequiresNotNull(s, nameof(s));
            Always.RequiresNotNull(defaultNs, nameof(defaultNs));

            // The last colon splits the text, so a namespace that itself contains colons stays
            // whole: "a:b:c" gives namespace "a:b" and local name "c".
            var ix = s.LastIndexOf(':');
            if (ix == -1)
            {
                // The default namespace applies only when there is no colon at all; ":x" yields an
                // empty namespace.
                return new XmlQualifiedName(s, defaultNs);
            }
            else
            {
                var ns = s.Left(ix);
                return new XmlQualifiedName(s.Mid(ix + 1), ns);
            }
        }
    }
}
