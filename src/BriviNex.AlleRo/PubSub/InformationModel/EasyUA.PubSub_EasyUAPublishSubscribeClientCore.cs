/*
 * Reads PubSub writer group message and transport settings from an OPC UA server's address space
 * into parameter objects. Each reader first checks the node against the base object type. It then
 * browses the node's type definition and tests it against two concrete subtypes in turn: UADP or
 * JSON for messages, and datagram or broker for transport. The matching branch reads that
 * subtype's properties and clamps out-of-range numbers; a type that matches neither branch raises
 * UAException. The WithDefault wrappers test that the node exists before reading, and the datagram
 * branch calls ReadNetworkAddress to build its address. A trace switch for security key services
 * is also declared, off by default.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Utilities.Internal;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.Description("The core part of the EasyUAPublishSubscribeClient object.")]
[System.ComponentModel.DisplayName("AlleRo Publish-Subscribe Client Core")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public partial class EasyUAPublishSubscribeClientCore : EasyUASpecializedClient, IEasyUAPublishSubscribeClient
{
    #region Private and Internal Methods

    /// <summary>
    /// Builds either a UADP or a JSON message parameters object, depending on which subtype of
    /// WriterGroupMessageType the node's type definition derives from; the UADP test runs first.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UAWriterGroupMessageParameters
    /*----*/ ReadWriterGroupMessageParameters(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The base-type check runs before any reads, so the subtype tests below only choose among
        // message encodings.
        CheckObjectType(endpointDescriptor, nodeDescriptor, UAObjectTypeIds.WriterGroupMessageType);

        // Empty base instance handed to the subtype constructors as their starting value; it is
        // never returned on its own.
        var result = new UAWriterGroupMessageParameters();

        // Null from the browse is turned into a UAException, so objectTypeNodeElement is never
        // null below.
        var objectTypeNodeElement =
            /*.AP.*/ ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                UANodeClass.ObjectType)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create);

        var uadpObjectTypeNodeId = UAObjectTypeIds.UadpWriterGroupMessageType;
        if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
            /*.IAPI.*/ new UAModelNodeDescriptor(endpointDescriptor, objectTypeNodeElement), uadpObjectTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            // Reads the four UADP properties in one call, and each missing one takes the default
            // in the same tuple position: GroupVersion 0L, DataSetOrdering 0,
            // NetworkMessageContentMask 0, PublishingOffset null. GroupVersion and
            // PublishingOffset come back as object because their runtime type varies.
            var readData =
                /*.Ext.*/ LicensedClient.ReadAllValuesWithDefaults(endpointDescriptor,
                    (nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.GroupVersion),
                    nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetOrdering),
                    nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.NetworkMessageContentMask),
                    nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.PublishingOffset)),
                /*---------------------------------------------------------------------------------------------------*/
                    ((object) 0L, 0, 0, (object) null));
            var groupVersion = readData.Item1;
            var dataSetOrdering = readData.Item2;
            var networkMessageContentMask = readData.Item3;
            var publishOffsetValue = readData.Item4;

            // An empty byte array for GroupVersion is treated as 0 instead of being passed to the
            // converter; any other value is converted to long.
            var groupVersionLong =
                groupVersion is byte[] byteArray && (byteArray.Length == 0)
                ? (long) 0
                : UAInternalUtilities.ConvertValueTo<long>(groupVersion);

            // SamplingOffset is read on its own, and a missing value becomes 0.0.
            var samplingOffset =
                /*.Ext.*/ LicensedClient.ReadValueWithDefault(endpointDescriptor,
                /*-------*/ nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SamplingOffset),
                /*-------*/ 0.0);

            // GroupVersion is clamped into the UInt32 range, so -5 becomes 0 and 5000000000
            // becomes 4294967295. A negative SamplingOffset becomes 0.0. The two integers are cast
            // to their enums as they are, with no range check.
            var uadpResult = new UAUadpWriterGroupMessageParameters(result)
            {
                DataSetOrdering = (UADataSetOrdering) dataSetOrdering,
                GroupVersion = Math.Max((long) 0, Math.Min(groupVersionLong, (long) UInt32.MaxValue)),
                NetworkMessageContentMask = (UAUadpNetworkMessageContentMask) networkMessageContentMask,
                SamplingOffset = Math.Max(0.0, samplingOffset),
            };

            // The PublishingOffset property may hold a single double or an array. A scalar sets
            // PublishingOffset, while an array sets PublishingOffsets with each element raised to
            // at least zero, so {-1.5, 2.0} becomes {0.0, 2.0}. Any other value, including the
            // null default, leaves both unset.
            switch (publishOffsetValue)
            {
                case double d:
                    uadpResult.PublishingOffset = Math.Max(0.0, d);
                    break;
                case double[] array:
                    uadpResult.PublishingOffsets = array.Select(d => Math.Max(0.0, d)).ToArray();
                    break;
            }

            return uadpResult;
        }

        // Reached only when the type is not a UADP subtype.
        var jsonObjectTypeNodeId = UAObjectTypeIds.JsonWriterGroupMessageType;
        if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
            /*-------------------------------------------------*/ new UAModelNodeDescriptor(endpointDescriptor,
            /*--*/ objectTypeNodeElement), jsonObjectTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            // Only the content mask applies to JSON, and it is read without a default value,
            // unlike the UADP properties.
            var networkMessageContentMask =
                /*.Ext.*/ LicensedClient.ReadValue<int>(endpointDescriptor,
                    nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.NetworkMessageContentMask));

            var jsonResult = new UAJsonWriterGroupMessageParameters(result)
            {
                NetworkMessageContentMask = (UAJsonNetworkMessageContentMask) networkMessageContentMask,
            };

            return jsonResult;
        }

        // Neither subtype matched, so the error names both accepted type ids.
        throw UAException.Create(ObjectTypeException(
            endpointDescriptor,
            nodeDescriptor,
            objectTypeNodeElement,
            new[] {uadpObjectTypeNodeId, jsonObjectTypeNodeId}));
    }

    /// <summary>
    /// Reads the specified node as a UAWriterGroupMessageParameters value, or returns a default value if the node does not exist.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(UAException))]
    private UAWriterGroupMessageParameters
        ReadWriterGroupMessageParametersWithDefault(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] UAWriterGroupMessageParameters defaultValue)
    {
        // When the node is absent the caller's defaultValue is returned unchanged, and it may be
        // null. Otherwise a read or type error from the full reader propagates.
        if (!/*.Ext.*/LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
            return defaultValue;

        return ReadWriterGroupMessageParameters(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Builds datagram or broker transport parameters by the same pattern as the message reader,
    /// with the datagram subtype tested first.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UAWriterGroupTransportParameters
    /*----*/ ReadWriterGroupTransportParameters(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        CheckObjectType(endpointDescriptor, nodeDescriptor, UAObjectTypeIds.WriterGroupTransportType);

        var result = new UAWriterGroupTransportParameters();

        var objectTypeNodeElement =
            /*.AP.*/ ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                UANodeClass.ObjectType)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create);

        var datagramObjectTypeNodeId = UAObjectTypeIds.DatagramWriterGroupTransportType;
        if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
            /*.IAPI.*/ new UAModelNodeDescriptor(endpointDescriptor, objectTypeNodeElement), datagramObjectTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            // MessageRepeatCount is typed as byte, so it is already limited to 0–255 and needs no
            // clamping. Both properties default to zero when missing.
            var readData =
                /*.Ext.*/ LicensedClient.ReadAllValuesWithDefaults(endpointDescriptor,
                    (nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MessageRepeatCount),
                     nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MessageRepeatDelay)),
                    /*----------------------------------------------------------------------------------*/
                    ((byte) 0, 0.0));
            var messageRepeatCount = readData.Item1;
            var messageRepeatDelay = readData.Item2;

            // Address is a HasComponent child rather than a property. It is read only if it
            // exists, and otherwise ResourceAddress.Null stands in for it below.
            var addressNodeDescriptor = nodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.Address);
            var address = /*.Ext.*/ LicensedClient.NodeExists(endpointDescriptor, addressNodeDescriptor)
                ? ReadNetworkAddress(endpointDescriptor, addressNodeDescriptor)
                : null;

            // A negative MessageRepeatDelay is raised to 0.0.
            var datagramResult = new UADatagramWriterGroupTransportParameters(result)
            {
                Address = address ?? ResourceAddress.Null,
                MessageRepeatCount = messageRepeatCount,
                MessageRepeatDelay = Math.Max(messageRepeatDelay, 0.0),
            };

            return datagramResult;
        }

        var brokerObjectTypeNodeId = UAObjectTypeIds.BrokerWriterGroupTransportType;
        if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
            /*-------------------------------------------------*/ new UAModelNodeDescriptor(endpointDescriptor,
            /*--*/ objectTypeNodeElement), brokerObjectTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            // The four broker properties are read together with no defaults supplied, so a null
            // string is replaced by an empty one when the result is built.
            var readData =
                /*.Ext.*/ LicensedClient.ReadAllValues<string, string, string, int>(
                    endpointDescriptor,
                    (nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.QueueName),
                     nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.ResourceUri),
                     nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.AuthenticationProfileUri),
                     nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.RequestedDeliveryGuarantee)));
            var queueName = readData.Item1;
            var resourceUri = readData.Item2;
            var authenticationProfileUri = readData.Item3;
            var requestedDeliveryGuarantee = readData.Item4;

            // Built with the parameterless constructor rather than from the base instance. The
            // delivery guarantee integer is cast to the enum unchecked.
            var brokerResult = new UABrokerWriterGroupTransportParameters
            {
                AuthenticationProfileUriString = authenticationProfileUri ?? string.Empty,
                QueueName = queueName ?? string.Empty,
                RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService) requestedDeliveryGuarantee,
                ResourceUriString = resourceUri ?? string.Empty,
            };

            return brokerResult;
        }

        // Neither transport subtype matched, so the error lists both accepted type ids.
        throw UAException.Create(ObjectTypeException(
            endpointDescriptor,
            nodeDescriptor,
            objectTypeNodeElement,
            new[] {datagramObjectTypeNodeId, brokerObjectTypeNodeId}));
    }

    /// <summary>
    /// Reads the specified node as a UAWriterGroupTransportParameters value, or returns a default value if the node does not exist.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(UAException))]
    private UAWriterGroupTransportParameters
        ReadWriterGroupTransportParametersWithDefault(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] UAWriterGroupTransportParameters defaultValue)
    {
        // Same existence guard as the message wrapper, returning the caller's default when the
        // node is absent.
        if (!/*.Ext.*/LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
            return defaultValue;

        return ReadWriterGroupTransportParameters(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Accepts two shapes of address node: an object of NetworkAddressType, or a plain property
    /// whose value is a URL string. Both shapes produce a ResourceAddress.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private NetworkAddress
    /*----*/ ReadNetworkAddress(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The browse allows VariableType as well as ObjectType, because the address may be a
        // property variable rather than an object.
        var objectTypeNodeElement =
            /*.AP.*/ ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                UANodeClass.ObjectType | UANodeClass.VariableType)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create);

        var networkAddressTypeNodeId = UAObjectTypeIds.NetworkAddressType;
        // When the node is not a NetworkAddressType object, the only remaining accepted shape is a
        // PropertyType variable. Its value is read directly as the URL, and a null value becomes
        // an empty string. Anything else throws, naming NetworkAddressType as the expected type.
        if (!/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
            /*.IAPI.*/ new UAModelNodeDescriptor(endpointDescriptor, objectTypeNodeElement), networkAddressTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.VariableType,
            /*-------------------------------------------------*/ new UAModelNodeDescriptor(endpointDescriptor,
            /*--------------*/ objectTypeNodeElement), UAVariableTypeIds.PropertyType)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
            {
                var urlString =
                    /*.Ext.*/ LicensedClient.ReadValue<string>(endpointDescriptor, nodeDescriptor);
                return new ResourceAddress(new ResourceDescriptor(urlString ?? string.Empty));
            }

            throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor,
                objectTypeNodeElement, networkAddressTypeNodeId));
        }

        // The interface name is read from the NetworkInterface component before the concrete
        // address subtype is known.
        var interfaceName =
            /*.Ext.*/ LicensedClient.ReadValue<string>(endpointDescriptor,
                /*-------*/ nodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.NetworkInterface));

        // The type definition is browsed again without a node class filter, and the result is
        // tested against NetworkAddressUrlType, the only concrete address type handled here.
        var resourceDescriptorObjectTypeNodeElement =
            /*.AP.*/ ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor))
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create);

        var networkAddressUrlTypeNodeId = UAObjectTypeIds.NetworkAddressUrlType;
        if (/*.AP.*/ ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType,
        /*--------------------------------------------------*/ new UAModelNodeDescriptor(endpointDescriptor,
        /*--------------------------*/ resourceDescriptorObjectTypeNodeElement), networkAddressUrlTypeNodeId)
            /*.GVNO.UAE.*/ .GetValueNotNullOrThrow(UAException.Create))
        {
            // The URL comes from the Url component of the address object.
            var url =
                /*.Ext.*/ LicensedClient.ReadValue<string>(endpointDescriptor,
                    /*-------*/ nodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.Url));

            // A null interface name or URL is stored as an empty string, so both fields of the
            // returned address are never null.
            var result = new ResourceAddress
            {
                InterfaceName = interfaceName ?? string.Empty,
                ResourceDescriptor = new ResourceDescriptor
                {
                    UrlString = url ?? string.Empty,
                },
            };

            return result;
        }

        // A NetworkAddressType that is not the URL subtype is rejected, and the error names
        // NetworkAddressUrlType.
        throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor,
            resourceDescriptorObjectTypeNodeElement, networkAddressUrlTypeNodeId));
    }

    /// <summary>
    /// Boolean trace switch registered under this name, with a default of "0", which leaves it off
    /// unless configuration enables it. It is hidden from the debugger's variable views.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [System.Diagnostics.Switch("BriviNex.EasyOpc.UA.EasyUAPublishSubscribeClientCore.PubSubSecurityKeyService",
        typeof(System.Diagnostics.BooleanSwitch), SwitchDescription =
            "Trace PubSub security key services created by the client.")]
    [SwitchDefault("BriviNex.EasyOpc.UA.EasyUAPublishSubscribeClientCore.PubSubSecurityKeyService", "0")]
    private static System.Diagnostics.BooleanSwitch PubSubSecurityKeyServiceSwitch { get; } =
        SwitchManager.Instance.ProtectedGetBooleanSwitch("BriviNex.EasyOpc.UA.EasyUAPublishSubscribeClientCore.PubSubSecurityKeyService");

    #endregion
}
}
