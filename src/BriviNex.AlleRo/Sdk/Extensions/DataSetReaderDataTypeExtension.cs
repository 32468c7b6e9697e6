/*
 * Resolves the security settings a DataSetReaderDataType actually uses by falling back to its
 * ReaderGroupDataType, and reads or stores key-service user identity tokens in the reader's
 * properties. The reader's own SecurityGroupId decides the fallback for the group id, the key
 * services and the custom properties, while SecurityMode falls back on its own Invalid value. The
 * token accessors check their arguments first and then delegate to extensions on the reader's
 * DataSetReaderProperties, passing the namespaces table and a key-service index.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension methods for <see cref="DataSetReaderDataType"/>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class DataSetReaderDataTypeExtension
{
    /// <summary>
    /// A null or empty reader group id means the reader inherits the group's id, which may itself
    /// be null.
    /// </summary>
    [CanBeNull]
    public static string? GetEffectiveSecurityGroupId([NotNull] this DataSetReaderDataType dataSetReaderData, [NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(readerGroupData, "readerGroupData");

        if (String.IsNullOrEmpty(dataSetReaderData.SecurityGroupId))
        {
            return readerGroupData.SecurityGroupId;
        }

        return dataSetReaderData.SecurityGroupId;
    }

    [NotNull, ItemNotNull]
    public static EndpointDescriptionCollection GetEffectiveSecurityKeyServices([NotNull] this DataSetReaderDataType dataSetReaderData, [NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(readerGroupData, "readerGroupData");

        // The choice depends on SecurityGroupId, not on the services list: a reader with its own
        // group id returns its own SecurityKeyServices even when that collection is empty.
        if (String.IsNullOrEmpty(dataSetReaderData.SecurityGroupId))
        {
            return readerGroupData.SecurityKeyServices;
        }

        return dataSetReaderData.SecurityKeyServices;
    }

    [NotNull, ItemNotNull]
    public static KeyValuePairCollection GetEffectiveSecurityKeyServicesCustomProperties([NotNull] this DataSetReaderDataType dataSetReaderData, [NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(readerGroupData, "readerGroupData");

        // Follows the same group-id rule, choosing between the reader group's GroupProperties and
        // the reader's DataSetReaderProperties.
        if (String.IsNullOrEmpty(dataSetReaderData.SecurityGroupId))
        {
            return readerGroupData.GroupProperties;
        }

        return dataSetReaderData.DataSetReaderProperties;
    }


    public static MessageSecurityMode GetEffectiveSecurityMode([NotNull] this DataSetReaderDataType dataSetReaderData, [NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(readerGroupData, "readerGroupData");

        // Invalid stands for "not set" on the reader, so any other mode, including None, overrides
        // the group's mode.
        if (dataSetReaderData.SecurityMode == MessageSecurityMode.Invalid)
        {
            return readerGroupData.SecurityMode;
        }

        return dataSetReaderData.SecurityMode;
    }

    public static void SetManagedSecurityGroupParameters([NotNull] this DataSetReaderDataType dataSetReaderData,
        [NotNull] [ItemCanBeNull] StringCollection namespaces,
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(namespaces, "namespaces");
        Always.RequiresNotNull(managedSecurityGroupParameters, "managedSecurityGroupParameters");

        // Writes only into the reader's own properties, leaving the reader group's properties
        // untouched.
        dataSetReaderData.DataSetReaderProperties.SetManagedSecurityGroupParameters(namespaces, managedSecurityGroupParameters);
    }

    [CanBeNull, ItemNotNull]
    public static UserIdentityToken[]? GetSecurityKeyServiceUserIdentityTokens([NotNull] this DataSetReaderDataType dataSetReaderData,
        [NotNull] [ItemCanBeNull] StringCollection namespaces,
        int index)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(namespaces, "namespaces");
        // index selects which key service's tokens to read and must be non-negative.
        Always.Requires(index >= 0, "index");

        return dataSetReaderData.DataSetReaderProperties.GetSecurityKeyServiceUserIdentityTokens(namespaces, index);
    }

    public static void SetSecurityKeyServiceUserIdentityTokens([NotNull] this DataSetReaderDataType dataSetReaderData,
        [NotNull] [ItemCanBeNull] StringCollection namespaces,
        int index,
        [CanBeNull, ItemNotNull] UserIdentityToken[]? userIdentityTokens)
    {
        Always.RequiresNotNull(dataSetReaderData, "dataSetReaderData");
        Always.RequiresNotNull(namespaces, "namespaces");
        Always.Requires(index >= 0, "index");
        // A null array is accepted, but a non-null array must not contain null entries.
        Always.RequiresNullOrAllNotNull(userIdentityTokens, "userIdentityTokens");

        dataSetReaderData.DataSetReaderProperties.SetSecurityKeyServiceUserIdentityTokens(namespaces, index, userIdentityTokens);
    }
}
