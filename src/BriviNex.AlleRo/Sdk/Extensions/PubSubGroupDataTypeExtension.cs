using System;
using System.Runtime.InteropServices;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="PubSubGroupDataType"/> type.
/// </summary>
[CLSCompliant(false), ComVisible(false)]
public static class PubSubGroupDataTypeExtension
{
    /// <summary>
    /// Gets the user identity tokens used by a specific instance of a SecurityKeyService.
    /// </summary>
    /// <param name="pubSubGroupData">The PubSub group data to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="index">The index of the instance of a SecurityKeyService.</param>
    /// <returns>
    /// Heap-allocated object (array) of <see cref="UserIdentityToken"/> objects.
    /// </returns>
    [CanBeNull, ItemNotNull]
    public static UserIdentityToken[]? GetSecurityKeyServiceUserIdentityTokens(
        [NotNull] this PubSubGroupDataType pubSubGroupData,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        int index
    )
    {
        // The guards run before delegating, because the inner helper does no checks of its own.
        Always.RequiresNotNull(pubSubGroupData, nameof(pubSubGroupData));
        Always.RequiresNotNull(namespaces, nameof(namespaces));
        // A negative index is rejected, so keys like "SecurityKeyServices[-1]..." are never looked
        // up.
        Always.Requires(index >= 0, nameof(index));

        // The tokens are read from the group's GroupProperties under the custom namespace resolved
        // through namespaces.
        return KeyValuePairCollectionExtension.GetSecurityKeyServiceUserIdentityTokens(pubSubGroupData.GroupProperties,
            namespaces, index);
    }

    /// <summary>
    /// Sets the managed security group parameters contained in the group properties.
    /// </summary>
    /// <param name="pubSubGroupData">The PubSub group data to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="managedSecurityGroupParameters">The managed security group parameters.</param>
    /// <remarks>
    /// If a given parameter equals to its default value, no entry will be created.
    /// </remarks>
    public static void SetManagedSecurityGroupParameters(
        [NotNull] this PubSubGroupDataType pubSubGroupData,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters
    )
    {
        // All three arguments are checked up front; the inner helper dereferences them without
        // checks.
        Always.RequiresNotNull(pubSubGroupData, nameof(pubSubGroupData));
        Always.RequiresNotNull(namespaces, nameof(namespaces));
        Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

        // This writes into GroupProperties in place; parameters that equal their defaults are not
        // added.
        KeyValuePairCollectionExtension.SetManagedSecurityGroupParameters(pubSubGroupData.GroupProperties, namespaces,
            managedSecurityGroupParameters);
    }

    /// <summary>
    /// Sets the user identity tokens used by a specific instance of a SecurityKeyService.
    /// </summary>
    /// <param name="pubSubGroupData">The PubSub group data to operate on.</param>
    /// <param name="namespaces">Namespaces to use for resolving the namespace URI.</param>
    /// <param name="index">The index of the instance of a SecurityKeyService.</param>
    /// <param name="userIdentityTokens">
    /// Heap-allocated object (array) of <see cref="UserIdentityToken"/> objects.
    /// <b>Null</b> reference means no key-value pair should be created.
    /// </param>
    public static void SetSecurityKeyServiceUserIdentityTokens(
        [NotNull] this PubSubGroupDataType pubSubGroupData,
        [NotNull, ItemCanBeNull] StringCollection namespaces,
        int index,
        [CanBeNull, ItemNotNull] UserIdentityToken[]? userIdentityTokens
    )
    {
        Always.RequiresNotNull(pubSubGroupData, nameof(pubSubGroupData));
        Always.RequiresNotNull(namespaces, nameof(namespaces));
        Always.Requires(index >= 0, nameof(index));
        // A null array is allowed, but a non-null array must not contain null tokens.
        Always.RequiresNullOrAllNotNull(userIdentityTokens, nameof(userIdentityTokens));

        KeyValuePairCollectionExtension.SetSecurityKeyServiceUserIdentityTokens(pubSubGroupData.GroupProperties, namespaces, index,
            userIdentityTokens);
    }
}
