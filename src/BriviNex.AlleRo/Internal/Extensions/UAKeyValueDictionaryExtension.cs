using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Internal.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="UAKeyValueDictionary"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAKeyValueDictionaryExtension
    {
        /// <summary>
        /// Minimum scopes that <see cref="RestrictScope"/> keeps.
        /// </summary>
        public static class Scope
        {
            /// <summary>
            /// Properties that go with the published data to the subscriber (the scope of properties that declare none).
            /// </summary>
            public const int PublishedData = 1;
        }

        /// <summary>
        /// Removes any extension values of a level lower than <paramref name="minimumScope"/>.
        /// </summary>
        /// <param name="keyValueDictionary">The key-value dictionary.</param>
        /// <param name="minimumScope">Minimum scope to keep.</param>
        [NotNull]
        public static UAKeyValueDictionary RestrictScope([NotNull] this UAKeyValueDictionary keyValueDictionary, int minimumScope)
        {
            Always.RequiresNotNull(keyValueDictionary, nameof(keyValueDictionary));
            Always.Requires(minimumScope >= 0, nameof(minimumScope));

            // Zero minimum scope - nothing to remove
            if (minimumScope == 0)
                return keyValueDictionary;

            // First find the scopes
            var scopes = new Dictionary<UAQualifiedName, int>();
            // Entries keyed "name:Scope" in the PubSub namespace declare the scope of the values
            // whose base name is "name"; non-int scope values are ignored.
            foreach (var keyValuePair in keyValueDictionary)
            {
                var qualifiedName = keyValuePair.Key;

                // Check if it is a PubSub namespace
                if (qualifiedName.NamespaceUriString != "http://brivinex.com/OpcUA/PubSub")
                    continue;

                // Split the name into parts
                var nameParts = qualifiedName.Name.Split(':');

                // Check the second part (qualifier) for being "Scope"
                if (nameParts.Length < 2 || nameParts[1] != "Scope")
                    continue;

                // Check the scope value
                var value = keyValuePair.Value;
                if (value is int scopeValue)
                {
                    // The key drops the ":Scope" suffix, so a later scope entry for the same base
                    // name overwrites an earlier one.
                    scopes[new UAQualifiedName(qualifiedName.NamespaceIndex, qualifiedName.NamespaceUriString, nameParts[0])] = scopeValue;
                }
            }

            // Then select and add required parts
            var resultDictionary = new UAKeyValueDictionary();
            foreach (var keyValuePair in keyValueDictionary)
            {
                var qualifiedName = keyValuePair.Key;

                // Values with no declared scope count as scope 1, so any minimum above 1 removes
                // them. The scope entry itself has the same base name, so it is kept or dropped
                // together with its values.
                var requiredScope = scopes.GetValueOrDefault2(new UAQualifiedName(qualifiedName.NamespaceIndex, qualifiedName.NamespaceUriString, qualifiedName.Name.LeftBefore(':')), Scope.PublishedData);
                // Example: with minimum 2, a value whose scope is 3 is kept and one whose scope is
                // 1 is dropped.
                if (requiredScope >= minimumScope)
                    resultDictionary.AddNew(qualifiedName, keyValuePair.Value);
            }

            // A new dictionary is returned here, while a zero minimum returns the caller's own
            // instance, so callers must not assume a copy.
            return resultDictionary;
        }
    }
}
