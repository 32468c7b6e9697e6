using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="KeyValuePairCollection"/> type.
/// </summary>
internal static class KeyValuePairCollectionExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Determines whether the given <see cref="KeyValuePairCollection"/> contains a key-value pair
    /// having the specified namespace and name.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="namespaceUri">Namespace URI of the key.</param>
    /// <param name="name">Name of the key.</param>
    /// <returns>
    /// <b>True</b> if the key-value pair collection contains a key-value pair having the specified namespace and name;
    /// otherwise, <b>False</b>.
    /// </returns>
    public static bool Contains(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [CanBeNull, ItemCanBeNull] StringCollection namespaces,
        [NotNull] string namespaceUri, [NotNull] string name)
    {
        // Delegates to FindIndex, so a URI missing from the namespaces, or a null namespaces
        // collection for any URI other than the standard one, reports the key as absent rather
        // than throwing.
        return keyValuePairCollection.FindIndex(namespaces, namespaceUri, name) != -1;
    }

    /// <summary>
    /// Searches for a key-value pair having the specified namespace and name.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="namespaceUri">Namespace URI of the key.</param>
    /// <param name="name">Name of the key.</param>
    /// <returns>
    /// Index of the key-value pair in case of success; or -1 if the key-value pair is not found.
    /// </returns>
    /// <remarks>
    /// Uses the <b>namespaces</b> argument to convert the namespace URI to a namespace index,
    /// and then searches for the first non-null key-value pair whose key equals the resulting qualified name.
    /// </remarks>
    public static int FindIndex(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [CanBeNull, ItemCanBeNull] StringCollection namespaces,
        [NotNull] string namespaceUri, [NotNull] string name)
    {
        // Normalize the namespace
        int namespaceIndex = namespaces.FindNamespaceIndex(namespaceUri);
        // An unknown namespace cannot match any key, so the search is skipped and -1 is returned
        // the same way as for a missing name.
        if (namespaceIndex == -1)
        {
            return -1;
        }

        // Get the result
        var qualifiedName = new QualifiedName(name, (ushort) namespaceIndex);
        // Null entries are skipped, so a collection holding nulls never throws here. Only the
        // first match counts if the same qualified name occurs more than once.
        return keyValuePairCollection.FindIndex(keyValuePair =>
            keyValuePair is not null && keyValuePair.Key == qualifiedName);
    }

    /// <summary>
    /// Searches for a key-value pair having the specified namespace and name,
    /// and retrieves its value.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="namespaceUri">Namespace URI of the key.</param>
    /// <param name="name">Name of the key.</param>
    /// <returns>
    /// The value of the key-value pair.
    /// </returns>
    /// <remarks>
    /// If the key is not found, returns <see cref="Variant.Null"/>.
    /// </remarks>
    public static Variant Find(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [CanBeNull, ItemCanBeNull] StringCollection namespaces,
        [NotNull] string namespaceUri, [NotNull] string name)
    {
        // A key that is present but whose pair has a null value also yields Variant.Null, so
        // callers cannot tell it apart from a missing key by the return value alone.
        int index = keyValuePairCollection.FindIndex(namespaces, namespaceUri, name);
        return index != -1 ? keyValuePairCollection[index]?.Value ?? Variant.Null : Variant.Null;
    }

    /// <summary>
    /// Enumerates names of all key-value pairs having the specified namespace.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="namespaceUri">Namespace URI of the key.</param>
    /// <returns>
    /// An enumeration of names of all <see cref="KeyValuePair"/> items having the specified namespace.
    /// </returns>
    [NotNull]
    public static IEnumerable<string> NamesInNamespace(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [CanBeNull, ItemCanBeNull] StringCollection namespaces, [NotNull] string namespaceUri)
    {
        // Normalize the namespace
        int namespaceIndex = namespaces.FindNamespaceIndex(namespaceUri);
        // This is an iterator, so the namespace lookup and this early exit run only when the
        // result is first enumerated, not at the call.
        if (namespaceIndex == -1)
        {
            yield break;
        }

        // Enumeration is deferred, so changing the collection while a caller is still iterating
        // the result will make the foreach throw.
        foreach (KeyValuePair keyValuePair in keyValuePairCollection)
        {
            // Only the namespace index is compared; the same name can be yielded twice if it
            // occurs twice in the collection.
            if (keyValuePair is not null && keyValuePair.Key.NamespaceIndex == namespaceIndex)
            {
                yield return keyValuePair.Key.Name;
            }
        }
    }

    /// <summary>
    /// Gets the user identity tokens used by a specific instance of a SecurityKeyService.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="index">The index of the instance of a SecurityKeyService.</param>
    /// <returns>
    /// Heap-allocated object (array) of <see cref="UserIdentityToken"/> objects.
    /// </returns>
    [CanBeNull, ItemNotNull]
    public static UserIdentityToken[]? GetSecurityKeyServiceUserIdentityTokens(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        int index
    )
    {
        // The key is built as "SecurityKeyServices[i].UserIdentityTokens" with invariant
        // formatting, so index 2 always gives "SecurityKeyServices[2].UserIdentityTokens"
        // regardless of culture. The setter must build exactly the same key for round-tripping.
        var propertyMap = new PropertyMap(keyValuePairCollection, namespaces);
        return propertyMap.GetValue<UserIdentityToken[]?>("http://brivinex.com/OpcUA",
            FormattableString.Invariant($"SecurityKeyServices[{index}].UserIdentityTokens"), null);
    }

    /// <summary>
    /// Sets the managed security group parameters contained in this KeyValuePairCollection.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="managedSecurityGroupParameters">The managed security group parameters.</param>
    /// <remarks>
    /// If a given parameter equals to its default value, no entry will be created.
    /// </remarks>
    public static void SetManagedSecurityGroupParameters(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters
    )
    {
        var propertyMap = new PropertyMap(keyValuePairCollection, namespaces);
        // Every parameter is stored under this prefix, for example
        // "ManagedSecurityGroupParameters.FailureRetrialDelay".
        string prefix = "ManagedSecurityGroupParameters.";
        // Each comparison constant is treated as the default; a value equal to it is not written.
        // If an entry already exists from an earlier call, it is left unchanged when the new value
        // equals the default. The constants must stay in step with the defaults of
        // ManagedSecurityGroupParameters, or values will be dropped or written needlessly.
        if (managedSecurityGroupParameters.EstimatedGetSecurityKeysTime != 1000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "EstimatedGetSecurityKeysTime",
                managedSecurityGroupParameters.EstimatedGetSecurityKeysTime);
        }

        if (managedSecurityGroupParameters.FailureRetrialDelay != 30000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "FailureRetrialDelay", managedSecurityGroupParameters.FailureRetrialDelay);
        }

        // The key counts are compared as longs (10 and 16383), the remaining parameters as
        // doubles.
        if (managedSecurityGroupParameters.InitialRequestedKeyCount != 10L)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "InitialRequestedKeyCount", managedSecurityGroupParameters.InitialRequestedKeyCount);
        }

        if (managedSecurityGroupParameters.MaximumRequestedKeyCount != 16383L)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "MaximumRequestedKeyCount", managedSecurityGroupParameters.MaximumRequestedKeyCount);
        }

        if (managedSecurityGroupParameters.MinimumDelayBetweenGetSecurityKeys != 5000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "MinimumDelayBetweenGetSecurityKeys",
                managedSecurityGroupParameters.MinimumDelayBetweenGetSecurityKeys);
        }

        if (managedSecurityGroupParameters.MinimumFutureKeyReserveTime != 60000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "MinimumFutureKeyReserveTime",
                managedSecurityGroupParameters.MinimumFutureKeyReserveTime);
        }

        if (managedSecurityGroupParameters.MinimumPastKeyReserveTime != 5000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "MinimumPastKeyReserveTime", managedSecurityGroupParameters.MinimumPastKeyReserveTime);
        }

        if (managedSecurityGroupParameters.RequestedFutureKeyReserveTime != 300000d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "RequestedFutureKeyReserveTime",
                managedSecurityGroupParameters.RequestedFutureKeyReserveTime);
        }

        // The default here is zero, so any nonzero past reserve time is written.
        if (managedSecurityGroupParameters.RequestedPastKeyReserveTime != 0d)
        {
            propertyMap.SetValue("http://brivinex.com/OpcUA",
                prefix + "RequestedPastKeyReserveTime", managedSecurityGroupParameters.RequestedPastKeyReserveTime);
        }
    }

    /// <summary>
    /// Sets the user identity tokens used by a specific instance of a SecurityKeyService.
    /// </summary>
    /// <param name="keyValuePairCollection">Key-value pair collection to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="index">The index of the instance of a SecurityKeyService.</param>
    /// <param name="userIdentityTokens">
    /// Heap-allocated object (array) of <see cref="UserIdentityToken"/> objects.
    /// <b>Null</b> reference means no key-value pair should be created.
    /// </param>
    public static void SetSecurityKeyServiceUserIdentityTokens(
        [NotNull, ItemCanBeNull] this KeyValuePairCollection keyValuePairCollection,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        int index,
        [CanBeNull, ItemNotNull] UserIdentityToken[]? userIdentityTokens
    )
    {
        // A null token array is passed through to the property map, so the outcome for null
        // depends on PropertyMap.SetValue.
        var propertyMap = new PropertyMap(keyValuePairCollection, namespaces);
        propertyMap.SetValue("http://brivinex.com/OpcUA",
            FormattableString.Invariant($"SecurityKeyServices[{index}].UserIdentityTokens"), userIdentityTokens);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Finds the namespace table index that corresponds to the provided namespace URI and a string collection of namespace URIs.
    /// </summary>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="namespaceUri">Namespace URI of the key.</param>
    /// <returns>
    /// NamespaceTable index of the namespace URI within <b>namespaces</b>; or -1 if there isn't the specified namespace.
    /// Note that index 0 is always the standard OPC UA namespace URI.
    /// </returns>
    /// <remarks>
    /// Returns 0 if <b>namespaceUri</b> matches the standard OPC UA namespace URI,
    /// OPC UA standard implies that this is the index of standard namespace.
    /// Otherwise, if <b>namespaces</b> is a <b>Null</b> reference, the method returns -1.
    /// Otherwise asks <see cref="List{String}.IndexOf(String)"/> for the index of <b>namespaceUri</b>
    /// to determine the string index in <b>namespaces</b>. If that string index is -1 or greater
    /// than 65534, the method returns -1.
    /// Else converts the string index of the namespace to a namespace table index, which is by
    /// definition one higher, and returns the result.
    /// </remarks>
    private static int FindNamespaceIndex(this StringCollection? namespaces, string namespaceUri)
    {
        int result;
        // The standard namespace resolves to index 0 even when namespaces is null or does not
        // contain it.
        if (namespaceUri == "http://opcfoundation.org/UA/")
        {
            result = 0; // OPC UA standard implies this
        }
        else
        {
            if (namespaces == null)
            {
                return -1;
            }

            // Find the string index
            int index = namespaces.IndexOf(namespaceUri);
            // The limit keeps index + 1 within ushort range, so the cast to ushort in FindIndex
            // cannot overflow. For example, string index 65534 maps to namespace index 65535;
            // anything higher is rejected.
            if (index == -1 || index > ushort.MaxValue - 1)
            {
                return -1;
            }

            // Normalize the namespace (a string index, if found, is one lower)
            result = index + 1;
        }

        return result;
    }

    #endregion
}
