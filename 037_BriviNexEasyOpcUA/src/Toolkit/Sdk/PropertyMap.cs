/*
 * Keeps OPC UA key-value properties whose qualified-name keys carry namespace indexes, alongside a
 * namespace URI list. In that list, index 0 means the OPC UA core namespace and index n means list
 * entry n-1. The typed getters read a property by namespace URI and name, and return a default
 * when the value is missing, fails conversion or is rejected by a predicate from
 * AddValidationPredicate. SetAt and FromUAKeyValueDictionary translate URIs into indexes and
 * append unknown URIs to the shared list. ApplyToObject writes properties that match a namespace
 * and name prefix onto members of an object.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    internal class PropertyMap
    {
        /// <summary>
        /// Keyed by namespace URI and name; a later registration for the same pair replaces the
        /// earlier one.
        /// </summary>
        [NotNull]
        private readonly Dictionary<(string, string), Predicate<object>> _validationPredicateDictionary;

        /// <summary>
        /// Keeps both collections by reference, so entries and namespaces added later are visible
        /// to whoever supplied them.
        /// </summary>
        public PropertyMap([NotNull] KeyValuePairCollection keyValuePairCollection, [NotNull] StringCollection namespaces)
        {
            KeyValuePairCollection = keyValuePairCollection;
            Namespaces = namespaces;
            _validationPredicateDictionary = new Dictionary<(string, string), Predicate<object>>();
        }

        [NotNull]
        public static PropertyMap Create([CanBeNull] KeyValuePairCollection keyValuePairCollection, [CanBeNull] StringCollection namespaces)
        {
            return new PropertyMap(
                keyValuePairCollection ?? new KeyValuePairCollection(),
                namespaces ?? new StringCollection()
            );
        }

        [NotNull]
        public static PropertyMap FromUAKeyValueDictionary([NotNull] UAKeyValueDictionary keyValueDictionary, [NotNull] StringCollection namespaces)
        {
            var keyValuePairCollection = new KeyValuePairCollection(keyValueDictionary.Count);
            foreach (var pair in keyValueDictionary)
            {
                // Map keys with their namespaces
                var uaQualifiedName = pair.Key;
                var namespaceUriString = uaQualifiedName.NamespaceUriString;
                ushort namespaceIndex;
                // Well-known namespace URI for OPC-defined UA-Core
                if (namespaceUriString == "http://opcfoundation.org/UA/")
                {
                    namespaceIndex = 0;
                }
                else
                {
                    // Non-zero namespace URI index
                    var namespaceUriIndex = namespaces.IndexOf(namespaceUriString);
                    var namespaceUriIndex1 = namespaceUriIndex + 1;
                    if (namespaceUriIndex >= 0 && namespaceUriIndex1 <= ushort.MaxValue)
                    {
                        // The respective namespace already exists in the list, get its index
                        namespaceIndex = (ushort) namespaceUriIndex1;
                    }
                    else if (0 < uaQualifiedName.NamespaceIndex && uaQualifiedName.NamespaceIndex <= namespaces.Count)
                    {
                        // Not found in the namespace URI list but there is a specified namespace index in the UA
                        // qualified name; let us trust it (most likely unsupported scenario)
                        namespaceIndex = (ushort) uaQualifiedName.NamespaceIndex;
                    }
                    else if (uaQualifiedName.NamespaceIndex == 0 && uaQualifiedName.HasNamespaceUriString && namespaces.Count < ushort.MaxValue)
                    {
                        // Not found in the namespace URI list and nothing specified in the UA qualified name;
                        // add the item to the list and use its index
                        namespaceIndex = (ushort) (namespaces.Count + 1);
                        namespaces.Add(namespaceUriString);
                    }
                    else
                    {
                        // Neither the list nor the qualified name gives a usable index, so this
                        // pair is left out of the result.
                        continue;
                    }
                }

                // Map to key-value pair collection of the respective namespace
                keyValuePairCollection.Add(
                    new KeyValuePair()
                    {
                        Key = new QualifiedName(uaQualifiedName.Name, namespaceIndex),
                        Value = new Variant(pair.Value)
                    }
                );
            }

            return new PropertyMap(keyValuePairCollection, namespaces);
        }

        [NotNull]
        public KeyValuePairCollection KeyValuePairCollection { get; }

        [NotNull]
        public StringCollection Namespaces { get; }

        public void AddValidationPredicate([NotNull] string namespaceUri, [NotNull] string name, [NotNull] Predicate<object> validationPredicate)
        {
            _validationPredicateDictionary[(namespaceUri, name)] = validationPredicate;
        }

        /// <summary>
        /// Applies only pairs in requiredNamespaceUriString whose name starts with
        /// requiredNamePrefix. The part of the name after the prefix, taken with Mid, is parsed as
        /// an element path into the members of the instance.
        /// </summary>
        public void ApplyToObject([NotNull] object instance, [NotNull] string requiredNamespaceUriString,
            [NotNull] string requiredNamePrefix)
        {
            foreach (var pair in KeyValuePairCollection)
            {
                // Map keys with their namespaces
                if (pair is null)
                    continue;

                var qualifiedName = pair.Key;
                if (qualifiedName is null)
                    continue;

                var namespaceIndex = qualifiedName.NamespaceIndex;
                string namespaceUriString;
                // Index 0 is the core namespace and index n reads list entry n-1. A nonzero index
                // beyond the list is skipped.
                var internalNamespaceIndex = namespaceIndex - 1;
                if (namespaceIndex == 0)
                {
                    // Well-known namespace URI for OPC-defined UA-Core
                    namespaceUriString = "http://opcfoundation.org/UA/";
                }
                else
                {
                    if (0 <= internalNamespaceIndex && internalNamespaceIndex < Namespaces.Count)
                    {
                        namespaceUriString = Namespaces[internalNamespaceIndex];
                    }
                    else
                    {
                        // Skip unknown (not mapped) namespace URIs
                        continue;
                    }
                }

                // A null name is treated as empty, so it matches only an empty prefix.
                var qualifiedNameString = qualifiedName.Name ?? "";
                if (namespaceUriString == requiredNamespaceUriString
                    && qualifiedNameString.StartsWith(requiredNamePrefix, StringComparison.Ordinal))
                {
                    var elementPath = ElementPath.ElementsFromPath(qualifiedNameString.Mid(requiredNamePrefix.Length))
                        .ToArray();
                    var instanceType = instance.GetType();
                    ElementPathSegment[] elementPathSegments;
                    // Failing to resolve the path, create the target or set the value returns from
                    // the whole method. Pairs later in the collection are not applied, while
                    // earlier ones keep the values already set.
                    try
                    {
                        elementPathSegments =
                            ArgumentLinkingUtilities.MakeTargetPathSegmentArray(
                                instanceType, elementPath);
                    }
                    catch (MemberLinkingException)
                    {
                        // Element path incorrect for the target instance type
                        return;
                    }

                    LinkingTarget linkingTarget;
                    try
                    {
                        linkingTarget = LinkingTarget.Create(instance, elementPathSegments);
                    }
                    catch (MemberLinkingException)
                    {
                        // Cannot set a value on the target instance
                        return;
                    }

                    try
                    {
                        linkingTarget.SetValue(typeof(string), pair.Value.Value);
                    }
                    catch (TargetAccessException)
                    {
                        // Cannot convert the specified value to the type expected
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each typed getter follows the same steps. It looks up the value and returns the default
        /// when the value is absent, when the TryTo conversion returns non-null, or when the
        /// registered predicate rejects the converted value. For example, a predicate v =&gt;
        /// (int)v &gt; 0 turns a stored 0 into the default.
        /// </summary>
        public bool GetBooleanWithDefault([NotNull] string namespaceUri, [NotNull] string name, bool defaultValue)
        {
            var value = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
            if (value.IsNull())
                return defaultValue;
            if (ConvertUtilities.TryToBoolean(value.Value, CultureInfo.InvariantCulture, out var typedValue) != null)
                return defaultValue;
            if (!GetValidationPredicateOrDefault(namespaceUri, name)(typedValue))
                return defaultValue;
            return typedValue;
        }

        public int GetInt32WithDefault([NotNull] string namespaceUri, [NotNull] string name, int defaultValue)
        {
            var value = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
            if (value.IsNull())
                return defaultValue;
            if (ConvertUtilities.TryToInt32(value.Value, CultureInfo.InvariantCulture, out var typedValue) != null)
                return defaultValue;
            if (!GetValidationPredicateOrDefault(namespaceUri, name)(typedValue))
                return defaultValue;
            return typedValue;
        }

        [CanBeNull]
        public KeyValuePairCollection GetKeyValuePairCollection([NotNull] string namespaceUri, [NotNull] string name)
        {
            var value = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
            if (value.IsNull())
                return null;
            if (!(value.Value is KeyValuePairCollection typedValue))
                return null;
            if (!GetValidationPredicateOrDefault(namespaceUri, name)(typedValue))
                return null;
            return typedValue;
        }

        [NotNull]
        public string GetStringWithDefault([NotNull] string namespaceUri, [NotNull] string name,
            [NotNull] string defaultValue)
        {
            var value = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
            if (value.IsNull())
                return defaultValue;

            if (ConvertUtilities.TryToString(value.Value, CultureInfo.InvariantCulture, out var typedValue) != null)
                return defaultValue;

            if (!GetValidationPredicateOrDefault(namespaceUri, name)(typedValue))
                return defaultValue;

            return typedValue;
        }

        /// <summary>
        /// Removes any existing entry first so the key occurs once, then appends the new pair at
        /// the end. An unknown URI is appended to Namespaces: with two URIs listed, a new one gets
        /// index 3.
        /// </summary>
        public void SetAt([NotNull] string namespaceUri, [NotNull] string name, [CanBeNull] object value)
        {
            // Remove existing item
            var index = KeyValuePairCollection.FindIndex(Namespaces, namespaceUri, name);
            if (index >= 0)
                KeyValuePairCollection.RemoveAt(index);

            // Map to namespace index
            ushort namespaceIndex;
            if (namespaceUri == "http://opcfoundation.org/UA/")
            {
                namespaceIndex = 0;
            }
            else
            {
                var namespaceUriIndex = Namespaces.IndexOf(namespaceUri);
                var namespaceUriIndex1 = namespaceUriIndex + 1;
                if (namespaceUriIndex >= 0 && namespaceUriIndex1 <= ushort.MaxValue)
                {
                    namespaceIndex = (ushort)namespaceUriIndex1;
                }
                else if (Namespaces.Count < ushort.MaxValue)
                {
                    // Not found in the namespace URI list; add the item to the list and use its index
                    namespaceIndex = (ushort) (Namespaces.Count + 1);
                    Namespaces.Add(namespaceUri);
                }
                else
                {
                    // The namespace list is full, so no index can be assigned. The old entry is
                    // already removed and nothing replaces it.
                    return;
                }
            }

            // Add an item with the mapped namespace
            KeyValuePairCollection.Add(
                new KeyValuePair()
                {
                    Key = new QualifiedName(name, namespaceIndex),
                    Value = new Variant(value)
                }
            );
        }

        [NotNull]
        private Predicate<object> GetValidationPredicateOrDefault([NotNull] string namespaceUri, [NotNull] string name)
        {
            if (!_validationPredicateDictionary.TryGetValue((namespaceUri, name), out var value))
                return _ => true;
            return value;
        }
    }
}
