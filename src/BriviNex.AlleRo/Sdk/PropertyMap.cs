using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.Sdk;

#region Class PropertyMap

/// <summary>
/// Represents a map of OPC UA properties (Key-Value pairs) and namespaces.
/// </summary>
/// <remarks>
/// <para>
/// The class includes methods to inspect and manipulate the property map, notably the <b>SetValue</b>
/// and <b>GetValue</b> methods.
/// </para>
/// </remarks>
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(false)]
public class PropertyMap
{
    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyMap"/> class.
    /// </summary>
    /// <param name="keyValuePairCollection"> The base Key-Value pair collection. </param>
    /// <param name="namespaces"> The namespaces. </param>
    /// <remarks>
    /// In most cases, it is easier to use the <see cref="Create(Opc.Ua.KeyValuePairCollection,Opc.Ua.StringCollection)"/> method instead.
    /// </remarks>
    public PropertyMap([NotNull, ItemCanBeNull] KeyValuePairCollection keyValuePairCollection,
        [NotNull, ItemCanBeNull] StringCollection namespaces)
    {
        // Both collections are stored by reference, so later changes through SetValue, such as
        // replaced entries and appended namespaces, show up in the caller's collections.
        Always.RequiresNotNull(keyValuePairCollection);
        Always.RequiresNotNull(namespaces);

        // Namespaces[i] holds the URI for namespace index i + 1; index 0 is reserved for the
        // standard URI and is never stored here.
        KeyValuePairCollection = keyValuePairCollection;
        Namespaces = namespaces;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyMap"/> class with an empty base Key-Value pair collection..
    /// </summary>
    /// <param name="namespaces"> The namespaces. </param>
    /// <remarks>
    /// In most cases, it is easier to use the <see cref="Create(Opc.Ua.KeyValuePairCollection,Opc.Ua.StringCollection)"/> method instead.
    /// </remarks>
    public PropertyMap([NotNull, ItemCanBeNull] StringCollection namespaces)
        : this(new KeyValuePairCollection(), Always.PassThroughNonNull(namespaces))
    {
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Creates a new instance of the <see cref="PropertyMap"/> class.
    /// </summary>
    /// <param name="keyValuePairCollection"> The base Key-Value collection. </param>
    /// <param name="namespaces"> The namespaces. </param>
    [NotNull]
    public static PropertyMap Create([CanBeNull, ItemCanBeNull] KeyValuePairCollection keyValuePairCollection,
        [CanBeNull, ItemCanBeNull] StringCollection namespaces)
    {
        // Only null arguments are replaced with fresh empty collections; non-null ones are shared
        // with the caller rather than copied.
        var emptyKeyValuePairCollection = new KeyValuePairCollection();
        var emptyNamespaces = new StringCollection();
        return new PropertyMap(keyValuePairCollection ?? emptyKeyValuePairCollection, namespaces ?? emptyNamespaces);
    }

    /// <summary>
    /// Creates a new instance of the <see cref="PropertyMap"/> class, based on a UAKeyValueDictionary.
    /// </summary>
    /// <param name="keyValueDictionary">
    /// The key value dictionary. The properties are passed untouched, except the key namespace which must be interpretable
    /// by the <paramref name="namespaces"/>.
    /// </param>
    /// <param name="namespaces"> The namespaces. Note that new namespaces may be added to it. </param>
    /// <remarks>
    /// <para>
    /// For each namespace URI in the dictionary's keys, the method looks it up in the namespaces (which start at
    /// namespace index 1). When the URI is not found, the namespace index of the key is used if it fits within the
    /// namespaces; otherwise, a key that only has a namespace URI causes the URI to be appended to the namespaces.
    /// Keys that cannot be accommodated are skipped.
    /// </para>
    /// </remarks>
    [NotNull]
    public static PropertyMap FromUAKeyValueDictionary([NotNull] UAKeyValueDictionary keyValueDictionary,
        [NotNull, ItemCanBeNull] StringCollection namespaces)
    {
        // The passed namespaces collection is used by the new map as it is and may grow here, so
        // the caller sees any namespaces that get appended.
        Always.RequiresNotNull(keyValueDictionary);
        Always.RequiresNotNull(namespaces);

        // Keys whose namespace cannot be resolved or appended are skipped, so the result may hold
        // fewer entries than the dictionary; the capacity is only an upper bound.
        var keyValuePairCollection = new KeyValuePairCollection(keyValueDictionary.Count);
        foreach (var keyValuePair in keyValueDictionary)
        {
            UAQualifiedName uaQualifiedName = keyValuePair.Key;
            string namespaceUriString = uaQualifiedName.NamespaceUriString;
            // Expand the namespace URI placeholder.
            namespaceUriString = namespaceUriString.Replace("{BriviNex}", "http://brivinex.com/OpcUA/PubSub");

            // Find or add the namespace index.
            // - The standard requires index 0 to be reserved for http://opcfoundation.org/UA/ and so we must
            // disregard what is there.
            ushort namespaceIndex;
            // The standard URI always gets namespace index 0, whatever index the key carries;
            // every other URI is looked up in the namespaces, whose first entry is index 1, not 0.
            if (namespaceUriString == "http://opcfoundation.org/UA/")
            {
                // Disregard index that may be specified. Hard-code the 0 index.
                namespaceIndex = 0;
            }
            else
            {
                // Find out the namespace index corresponding to the namespace URI.
                // The namespaces passed to this method start at index 1, so the index found in them
                // must be incremented by one.
                var partialNamespaceIndex = namespaces.IndexOf(namespaceUriString);
                // IndexOf returns -1 when the URI is absent, and that case goes to the fallback
                // branch below.
                int globalNamespaceIndex = partialNamespaceIndex;

                // Note: A value greater than ushort.MaxValue would break the cast two lines below -
                // so we check it. But as an error condition, we could also throw an exception.
                if (partialNamespaceIndex >= 0 && globalNamespaceIndex + 1 <= ushort.MaxValue)
                {
                    // The position in the namespaces is shifted by one to give the namespace
                    // index; for example, with namespaces ["urn:a", "urn:b"], "urn:b" is found at
                    // position 1 and gets index 2. The check above keeps the sum within ushort
                    // range, so this cast cannot wrap.
                    namespaceIndex = (ushort) (globalNamespaceIndex + 1);
                }
                else
                {
                    // Fall back to the namespace index given in the key, if it fits.
                    if (0 < uaQualifiedName.NamespaceIndex &&
                        uaQualifiedName.NamespaceIndex <= namespaces.Count)
                    {
                        // Try to use the passed namespace index.
                        namespaceIndex = (ushort) uaQualifiedName.NamespaceIndex;
                    }
                    else
                    {
                        // The namespace index does not fit within namespaces.
                        // Decide whether to explicitly add the namespace at end.
                        if (uaQualifiedName.NamespaceIndex != 0 || !uaQualifiedName.HasNamespaceUriString ||
                            namespaces.Count >= ushort.MaxValue)
                        {
                            // Do not explicitly add namespace.
                            continue;
                        }
                        // Explicitly try to append the namespace.
                        namespaceIndex = (ushort) (namespaces.Count + 1);
                        // The new index is computed from the count before the Add, so that it
                        // points at the appended entry; for example, with 2 namespaces the URI
                        // gets index 3 and becomes the third entry. Swapping these two lines would
                        // make the index one too high.
                        namespaces.Add(namespaceUriString);
                    }
                }
            }

            // Only the namespace part of the key is remapped; the name is taken over unchanged.
            var qualifiedName = new QualifiedName(uaQualifiedName.Name, namespaceIndex);

            var variant = VariantUtilities.Create(keyValuePair.Value);

            // Keys are added in dictionary order without a duplicate check, so two keys that
            // resolve to the same index and name both end up in the collection.
            Opc.Ua.KeyValuePair kvp = new()
            {
                Key = qualifiedName,
                Value = variant,
            };

            // Add the property
            keyValuePairCollection.Add(kvp);
        }

        // Return the new object.
        return new PropertyMap(keyValuePairCollection, namespaces);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// The base Key-Value pair collection, containing namespace indexes.
    /// </summary>
    [NotNull, ItemNotNull]
    public KeyValuePairCollection KeyValuePairCollection { get; }

    /// <summary>
    /// The namespaces.
    /// </summary>
    [NotNull, ItemNotNull]
    public StringCollection Namespaces { get; }

    #endregion

    #region Public methods

    /// <summary>
    /// Applies the keys and values of this map to properties of a given configurable component.
    /// </summary>
    /// <param name = "configurablePart" > The configurable part.</param>
    /// <param name = "requiredNamespaceUriString" >
    /// The required namespace URI string that the properties must be in, before they are applied.</param>
    /// <remarks >
    /// <para >
    /// Method tries to configure the properties of the configurable part,
    /// skipping any element which is in error and returning an exception that describes the error.
    /// It is possible that some of the properties from this method were used to configure the
    /// configurable part, and yet the method returned a non-null error condition.
    /// </para >
    /// </remarks >
    [CanBeNull]
    public Exception ApplyToConfigurablePart([NotNull] IConfigurablePart configurablePart,
        [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string requiredNamespaceUriString)
    {
        Always.RequiresNotNull(configurablePart);
        Always.RequiresNotNull(requiredNamespaceUriString);

        // Only entries in the required namespace reach the part; entries in other namespaces are
        // ignored, not reported as errors.
        var propertyValuePairs = GetPropertyValuePairs(requiredNamespaceUriString);
        return configurablePart.ConfigureFrom(propertyValuePairs);
    }

    /// <summary>
    /// Applies the keys and values of this map to properties of a given arbitrary object.
    /// </summary>
    /// <param name="instance">The object instance which to bind the arguments to. Let the type of the object be  TInstance.</param>
    /// <param name="requiredNamespaceUriString">The required namespace URI string that the properties must be in, before they are applied.</param>
    /// <param name="requiredNamePrefix">The required name prefix.</param>
    /// <returns>An exception, with details about the error. If this method call was successful, it returns <c>null</c>.</returns>
    /// <remarks>
    /// <para>
    /// Method tries to set properties of an <i>instance</i> whose names begin with the given prefix. Only those
    /// properties are set for which a corresponding entry exists in the property map.
    /// Method tries to set as many argument values as possible,
    /// skipping any argument which is in error and returning the exception that describes the error.
    /// It is possible that some of the argument values from this method were used to set properties of the
    /// instance, and yet the method returned a non-null error condition.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public Exception ApplyToObject([NotNull] object instance,
        [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string requiredNamespaceUriString,
        [NotNull] string requiredNamePrefix)
    {
        Always.RequiresNotNull(instance);
        Always.RequiresNotNull(requiredNamespaceUriString);
        Always.RequiresNotNull(requiredNamePrefix);

        // Prefix matching against the instance's property names happens in the linking utilities;
        // this method only filters by namespace.
        var propertyValuePairs = GetPropertyValuePairs(requiredNamespaceUriString);
        return ArgumentLinkingUtilities.TrySetElementsFromPropertyValuePairs(instance, propertyValuePairs, requiredNamePrefix);
    }

    /// <summary>
    /// Determines whether the Key-Value collection contains the specified namespace URI and name.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name to be checked for.</param>
    public bool ContainsKey([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        // Null parts of the portable name are passed on as empty strings, so the overload taking
        // strings never receives null from here.
        return ContainsKey(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Determines whether the Key-Value collection contains the specified namespace URI and name.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="ContainsKey(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    public bool ContainsKey([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        // The lookup resolves namespace indexes through this map's namespaces, so keys whose index
        // lies outside them cannot match.
        return KeyValuePairCollection.Contains(Namespaces, namespaceUri, name);
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// byte array value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name to convert as the argument name.</param>
    [CanBeNull]
    public byte[] GetArrayOfByteValueOrNull([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetArrayOfByteValueOrNull(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// byte array value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetArrayOfByteValueOrNull(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    [CanBeNull]
    public byte[] GetArrayOfByteValueOrNull([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // No conversion is done; any value that is not exactly a byte array gives null.
        return variant.Value as byte[];
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// array of string value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name to convert as the argument name.</param>
    [CanBeNull, ItemCanBeNull]
    public string[] GetArrayOfStringValueOrNull([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetArrayOfStringValueOrNull(portableQualifiedName.NamespaceUri ?? "",
            portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// array of string value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetArrayOfStringValueOrNull(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    [CanBeNull, ItemCanBeNull]
    public string[] GetArrayOfStringValueOrNull([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // As with byte arrays, only a value that already is a string array is returned.
        return variant.Value as string[];
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Boolean value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    public bool? GetBooleanValueOrNull([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetBooleanValueOrNull(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Boolean value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetBooleanValueOrNull(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    public bool? GetBooleanValueOrNull([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // TryToBoolean returns null on success, so a non-null result means the conversion failed
        // and null is returned instead of a value.
        return ConvertUtilities.TryToBoolean(variant.Value, CultureInfo.InvariantCulture,
            out bool value) == null ? value : null;
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Boolean value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    public bool GetBooleanValueWithDefault([NotNull] PortableQualifiedName portableQualifiedName, bool defaultValue)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetBooleanValueWithDefault(portableQualifiedName.NamespaceUri ?? "",
            portableQualifiedName.Name ?? "", defaultValue);
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Boolean value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetBooleanValueWithDefault(Opc.Ua.PortableQualifiedName,bool)"/> is simpler to use.
    /// </remarks>
    public bool GetBooleanValueWithDefault([NotNull] string namespaceUri, [NotNull] string name, bool defaultValue)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return defaultValue;
        }

        // Both a missing entry and a failed conversion give the default; the caller cannot tell
        // them apart.
        return ConvertUtilities.TryToBoolean(variant.Value, CultureInfo.InvariantCulture,
            out bool value) == null ? value : defaultValue;
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Int32 value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    public int GetInt32ValueWithDefault([NotNull] PortableQualifiedName portableQualifiedName, int defaultValue)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetInt32ValueWithDefault(portableQualifiedName.NamespaceUri ?? "",
            portableQualifiedName.Name ?? "", defaultValue);
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// Int32 value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetInt32ValueWithDefault(Opc.Ua.PortableQualifiedName,int)"/> is simpler to use.
    /// </remarks>
    public int GetInt32ValueWithDefault([NotNull] string namespaceUri, [NotNull] string name, int defaultValue)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return defaultValue;
        }

        // As in the Boolean case, a null result from the converter signals success.
        return ConvertUtilities.TryToInt32(variant.Value, CultureInfo.InvariantCulture,
            out int value) == null ? value : defaultValue;
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// Key-Value pair collection value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name to convert as the argument name.</param>
    [CanBeNull, ItemCanBeNull]
    public KeyValuePairCollection GetKeyValuePairCollectionValue([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetKeyValuePairCollectionValue(portableQualifiedName.NamespaceUri ?? "",
            portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a construction argument, searching by the value namespace URI and name, converting it to
    /// Key-Value pair collection value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetKeyValuePairCollectionValue(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    [CanBeNull, ItemCanBeNull]
    public KeyValuePairCollection GetKeyValuePairCollectionValue([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // Only an array of extension objects is accepted; a single extension object or any other
        // type gives null.
        if (variant.Value is not ExtensionObject[] extensionObjects)
        {
            return null;
        }
        var result = new KeyValuePairCollection();
        foreach (var extensionObject in extensionObjects)
        {
            // Bodies that are not key-value pairs are dropped silently, so an empty collection can
            // result even when the array has elements.
            if (extensionObject.Body is Opc.Ua.KeyValuePair keyValuePair)
            {
                result.Add(keyValuePair);
            }
        }
        return result;
    }

    /// <summary>
    /// Gets the value of a property, searching by a value namespace URI and name, returning the raw OPC UA variant.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name to convert as the argument name.</param>
    /// <remarks>
    /// No type conversion is performed.
    /// </remarks>
    public Variant GetRawVariant([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetRawVariant(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a property, searching by a value namespace URI and name, returning the raw OPC UA variant.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// No type conversion is performed.
    /// </remarks>
    public Variant GetRawVariant([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        // The variant is returned as stored; a missing entry gives the variant that Find returns
        // for no match.
        return KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// string value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    [CanBeNull]
    public string GetStringValueOrNull([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetStringValueOrNull(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// string value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetStringValueOrNull(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    [CanBeNull]
    public string GetStringValueOrNull([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // A stored value that cannot be converted to a string gives null, the same as a missing
        // entry.
        return ConvertUtilities.TryToString(variant.Value, CultureInfo.InvariantCulture,
            out string value) == null ? value : null;
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// string value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    [NotNull]
    public string GetStringValueWithDefault([NotNull] PortableQualifiedName portableQualifiedName, [NotNull] string defaultValue)
    {
        Always.RequiresNotNull(portableQualifiedName);
        Always.RequiresNotNull(defaultValue);

        return GetStringValueWithDefault(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "",
            defaultValue);
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// string value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetStringValueWithDefault(Opc.Ua.PortableQualifiedName,string)"/> is simpler to use.
    /// </remarks>
    [NotNull]
    public string GetStringValueWithDefault([NotNull] string namespaceUri, [NotNull] string name, [NotNull] string defaultValue)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);
        Always.RequiresNotNull(defaultValue);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return defaultValue;
        }

        // A failed string conversion falls back to the default, so the result is never null,
        // because the default was checked above.
        return ConvertUtilities.TryToString(variant.Value, CultureInfo.InvariantCulture,
            out string value) == null ? value : defaultValue;
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// 32-bit unsigned integer value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    public long? GetUInt32ValueOrNull([NotNull] PortableQualifiedName portableQualifiedName)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetUInt32ValueOrNull(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "");
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to
    /// 32-bit unsigned integer value type if possible; if that fails, returns <c>null</c>.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetUInt32ValueOrNull(Opc.Ua.PortableQualifiedName)"/> is simpler to use.
    /// </remarks>
    public long? GetUInt32ValueOrNull([NotNull] string namespaceUri, [NotNull] string name)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return null;
        }

        // The uint is widened to long, so every valid result fits; callers receive values between
        // 0 and uint.MaxValue.
        return ConvertUtilities.TryToUInt32(variant.Value, CultureInfo.InvariantCulture,
            out uint value) == null ? value : null;
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to the
    /// requested value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="portableQualifiedName">The portable qualified name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    [CanBeNull]
    public TValue GetValue<TValue>([NotNull] PortableQualifiedName portableQualifiedName,[CanBeNull] TValue defaultValue)
    {
        Always.RequiresNotNull(portableQualifiedName);

        return GetValue(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "", defaultValue);
    }

    /// <summary>
    /// Gets the value of a property, searching by the value namespace URI and name, converting it to the
    /// requested value type if possible; if that fails, returns a supplied default value.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    /// <param name="name">The string name.</param>
    /// <param name="defaultValue">The default value to use.</param>
    /// <remarks>
    /// In most cases, method <see cref="GetValue{TValue}(Opc.Ua.PortableQualifiedName,TValue)"/> is simpler to use.
    /// </remarks>
    [CanBeNull]
    public TValue GetValue<TValue>([NotNull] string namespaceUri, [NotNull] string name, [CanBeNull] TValue defaultValue)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        var variant = KeyValuePairCollection.Find(Namespaces, namespaceUri, name);
        if (variant.IsNull())
        {
            return defaultValue;
        }

        var value = variant.Value;
        // Extension objects are unwrapped before the type test: element by element for array
        // types, and by body for other types.
        var type = typeof(TValue);
        // Convert ExtensionObject array to value array.
        if (type.IsArray)
        {
            if (value is ExtensionObject[] extensionObjects)
            {
                var elementType = type.GetElementType();
                // This guard returns the default if no element type can be obtained for the array
                // type.
                if (elementType == null)
                {
                    return defaultValue;
                }

                var extensionObjectsLength = extensionObjects.Length;
                // A new array of the requested element type is built with the same length as the
                // array of extension objects.
                var newValue = Array.CreateInstance(elementType, extensionObjectsLength);
                for (var index = 0; index < extensionObjectsLength; index++)
                {
                    // A null extension object gives a null body, which is then stored at that
                    // position.
                    var bodyValue = extensionObjects[index]?.Body;
                    try
                    {
                        newValue.SetValue(bodyValue, index);
                    }
                    catch (InvalidCastException)
                    {
                        // A single element of an incompatible type makes the whole call return the
                        // default; partial arrays are never returned.
                        return defaultValue;
                    }
                }
                value = newValue;
            }
        }
        // Convert ExtensionObject value to value.
        else
        {
            if (value is ExtensionObject extensionObject)
            {
                value = extensionObject.Body;
            }
        }
        // This is a type test only, with no conversion, so for example a stored Int32 does not
        // satisfy a request for long.
        if (value is TValue castValue)
        {
            return castValue;
        }

        // "Reinterpret cast" failed.
        return defaultValue;

    }

    /// <summary>
    /// Gets the property names from this map that specify the specified namespace URI.
    /// </summary>
    /// <param name="namespaceUri">The namespace URI.</param>
    [NotNull]
    public IEnumerable<string> NamesInNamespace([NotNull] string namespaceUri)
    {
        Always.RequiresNotNull(namespaceUri);

        // The names come back in collection order and are not deduplicated here.
        return KeyValuePairCollection.NamesInNamespace(Namespaces, namespaceUri);
    }

    /// <summary>
    /// Sets a value for a specified namespace URI and name (well known as OPC UA <i>property</i>).
    /// </summary>
    /// <param name="portableQualifiedName">The name to convert and use.</param>
    /// <param name="value">The value to convert and use. May also be <c>null</c>.</param>
    /// <remarks>
    /// <para>
    /// An existing entry with the same namespace URI and name is replaced. A namespace URI that is not yet present
    /// is appended to the namespaces.
    /// </para>
    /// </remarks>
    public void SetValue([NotNull] PortableQualifiedName portableQualifiedName, [CanBeNull] object value)
    {
        Always.RequiresNotNull(portableQualifiedName);

        SetValue(portableQualifiedName.NamespaceUri ?? "", portableQualifiedName.Name ?? "", value);
    }

    /// <summary>
    /// Sets a value for a specified namespace URI and name (well known as OPC UA <i>property</i>).
    /// </summary>
    /// <param name="namespaceUri">The namespace URI to use.</param>
    /// <param name="name">The name to use.</param>
    /// <param name="value">The value to convert and use. May also be <c>null</c>.</param>
    /// <remarks>
    /// <para>
    /// An existing entry with the same namespace URI and name is replaced. A namespace URI that is not yet present
    /// is appended to the namespaces.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public void SetValue([NotNull] string namespaceUri, [NotNull] string name, [CanBeNull] object value)
    {
        Always.RequiresNotNull(namespaceUri);
        Always.RequiresNotNull(name);

        // Delete existing namespace URI-name combination, if exists.
        var index = KeyValuePairCollection.FindIndex(Namespaces, namespaceUri, name);
        // The old entry is removed before the namespace is resolved, so replacing a value moves it
        // to the end of the collection.
        if (index >= 0)
        {
            KeyValuePairCollection.RemoveAt(index);
        }

        // Get the namespace index.
        ushort namespaceIndex;
        if (namespaceUri == "http://opcfoundation.org/UA/")
        {
            namespaceIndex = 0;
        }
        else
        {
            // The namespace index is derived in the same way as in FromUAKeyValueDictionary: index
            // 0 for the standard URI, otherwise the position plus one.
            var partialNamespaceIndex = Namespaces.IndexOf(namespaceUri);
            int globalNamespaceIndex = partialNamespaceIndex;

            // Note: A value greater than ushort.MaxValue would break the cast two lines below -
            // so we check it. But as an error condition, we could also throw an exception.
            if (partialNamespaceIndex >= 0 && globalNamespaceIndex + 1 <= ushort.MaxValue)
            {
                namespaceIndex = (ushort) (globalNamespaceIndex + 1);
            }
            else
            {
                // Try to append the namespace.
                if (Namespaces.Count < ushort.MaxValue)
                {
                    // The index is taken before the Add so that it matches the appended entry;
                    // with 4 namespaces the new URI gets index 5.
                    namespaceIndex = (ushort) (Namespaces.Count + 1);
                    Namespaces.Add(namespaceUri);
                }
                else
                {
                    // Give up.
                    return;
                }
            }
        }

        // Add the property with the given namespace URI.
        var qualifiedName = new QualifiedName(name, namespaceIndex);
        var variant = VariantUtilities.Create(value);

        // Without a matching entry removed above, this appends; so at most one entry per namespace
        // URI and name is kept by this method.
        KeyValuePairCollection.Add(new Opc.Ua.KeyValuePair {Key = qualifiedName, Value = variant});
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Gets the key-value pairs that correspond to this map.
    /// </summary>
    /// <param name="requiredNamespaceUriString">The required namespace URI string; only properties in this namespace are returned.</param>
    [NotNull]
    private IEnumerable<KeyValuePair<string, object>> GetPropertyValuePairs(
        [NotNull] string requiredNamespaceUriString)
    {
        // This is an iterator, so the filtering runs only when the consumer enumerates the result,
        // and it sees the map as it is at that moment, not as it was when this method was called.
        foreach (var keyValuePair in KeyValuePairCollection)
        {
            var qualifiedName = keyValuePair?.Key;
            if (qualifiedName == null)
            {
                continue;
            }

            // An index past the end of the namespaces maps to null, which never equals the
            // required URI because that was checked to be non-null; such entries are skipped. For
            // example, with 2 namespaces, index 3 gives position 2, which is out of range.
            var ushortNamespaceIndex = qualifiedName.NamespaceIndex;
            var namespaceUriString = ushortNamespaceIndex switch
            {
                0 => "http://opcfoundation.org/UA/",
                var index when index - 1 >= Namespaces.Count => null,
                var index => Namespaces[index - 1]
            };

            if (namespaceUriString != requiredNamespaceUriString)
            {
                continue;
            }

            // Only the name is passed on; the namespace has already been matched, so names from
            // different namespaces are never mixed in one result.
            yield return new KeyValuePair<string, object>(qualifiedName.Name ?? "", keyValuePair.Value.Value);
        }
    }

    #endregion
}

#endregion
