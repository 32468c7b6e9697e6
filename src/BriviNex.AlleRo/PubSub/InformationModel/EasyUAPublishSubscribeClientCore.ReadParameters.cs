/*
 * Reads publish-subscribe configuration objects from a server's address space and turns them into
 * parameter objects for connection transports, dataset writer messages and dataset writer
 * transports, and reads whether a status object reports an enabled state. Each reader browses the
 * node's type definition once and tests it against known object types, most specific first. The
 * first match returns a parameter subclass filled from that node's properties. When nothing
 * matches, a UAException naming the tested types is thrown. The WithDefault variants first ask
 * whether the node exists and return the caller's default when it does not; otherwise they
 * delegate to the strict reader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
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

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel;

/// <summary>
/// The core part of the <see cref="EasyUAPublishSubscribeClient"/> object.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public partial class EasyUAPublishSubscribeClientCore : EasyUASpecializedClient, IEasyUAPublishSubscribeClient
{
    #region Private methods
    /// <summary>
    /// Builds datagram, broker or plain connection transport parameters depending on which type the
    /// node's type definition derives from.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UAConnectionTransportParameters ReadConnectionTransportParameters(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The type definition is browsed once and reused for every subtype test below;
        // GetValueNotNullOrThrow turns a failed or empty browse result into a UAException.
        UANodeElement nodeType = ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor), UANodeClass.Object).GetValueNotNullOrThrow(UAException.Create);
        UAModelNodeDescriptor nodeModelDescriptor = new UAModelNodeDescriptor(endpointDescriptor, nodeType);
        // Collects each type as it is tested, so the final exception can list every type that was
        // tried.
        List<UANodeId> expectedNodeTypes = new List<UANodeId> { };

        var datagramConnectionTransportType = UAObjectTypeIds.DatagramConnectionTransportType;
        expectedNodeTypes.Add(datagramConnectionTransportType);
        // The datagram and broker types derive from ConnectionTransportType in the OPC UA model,
        // so they must be tested before the base type; otherwise every node would return plain
        // parameters.
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, nodeModelDescriptor, datagramConnectionTransportType).GetValueNotNullOrThrow(UAException.Create))
        {
            // DiscoveryAddress is reached as a component, not a property, and is decoded by
            // ReadNetworkAddress rather than read as a single value.
            NetworkAddress discoveryNetworkAddress =
                ReadNetworkAddress(endpointDescriptor, nodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.DiscoveryAddress));
            return new UADatagramConnectionTransportParameters
            {
                DiscoveryNetworkAddress = discoveryNetworkAddress
            };
        }

        var brokerConnectionTransportType = UAObjectTypeIds.BrokerConnectionTransportType;
        expectedNodeTypes.Add(brokerConnectionTransportType);
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, nodeModelDescriptor, brokerConnectionTransportType).GetValueNotNullOrThrow(UAException.Create))
        {
            // Both properties are fetched in one ReadAllValues call as nullable strings; a null
            // value becomes an empty string below.
            var (resourceUriString, authenticationProfileUriString) =
                LicensedClient.ReadAllValues<string?, string?>(endpointDescriptor,
                    (
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.ResourceUri),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.AuthenticationProfileUri)
                    )
                );
            return new UABrokerConnectionTransportParameters
            {
                AuthenticationProfileUriString = authenticationProfileUriString ?? "",
                ResourceUriString = resourceUriString ?? ""
            };
        }

        // A node whose type derives only from the base type gets parameters with no
        // transport-specific settings.
        var connectionTransportType =  UAObjectTypeIds.ConnectionTransportType;
        expectedNodeTypes.Add(connectionTransportType);
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, nodeModelDescriptor, connectionTransportType).GetValueNotNullOrThrow(UAException.Create))
        {
            return new UAConnectionTransportParameters();
        }
        // Reached only when none of the three tests matched, so the list then holds all three
        // types.
        throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor, nodeType, expectedNodeTypes));
    }

    [CanBeNull]
    [Throws(typeof(UAException))]
    private UAConnectionTransportParameters ReadConnectionTransportParametersWithDefault(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] UAConnectionTransportParameters defaultValue
    )
    {
        // The default may itself be null, so callers must handle a null result when the node is
        // absent.
        if (!LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
        {
            return defaultValue;
        }
        return ReadConnectionTransportParameters(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Builds UADP or JSON writer message parameters; a node of any other message type ends in an
    /// exception.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UADataSetWriterMessageParameters ReadDataSetWriterMessageParameters(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Checks the node against the base message type before its type definition is browsed; a
        // UAException thrown here propagates to the caller.
        CheckObjectType(endpointDescriptor, nodeDescriptor, UAObjectTypeIds.DataSetWriterMessageType);

        UANodeElement nodeType = ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor), UANodeClass.Object).GetValueNotNullOrThrow(UAException.Create);
        // This base object is passed into the constructor of whichever subclass is returned.
        UADataSetWriterMessageParameters parameters = new UADataSetWriterMessageParameters();

        var uadpDataSetWriterMessageType = UAObjectTypeIds.UadpDataSetWriterMessageType;
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, new UAModelNodeDescriptor(endpointDescriptor, nodeType), uadpDataSetWriterMessageType).GetValueNotNullOrThrow(UAException.Create))
        {
            // Each of the four properties falls back to 0 when it has no value, so a partly
            // configured UADP node still yields parameters.
            var (dataSetMessageContentMask, configuredSize, networkMessageNumber, dataSetOffset) =
                LicensedClient.ReadAllValuesWithDefaults<int, int, int, int>(endpointDescriptor,
                    (
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetMessageContentMask),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.ConfiguredSize),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.NetworkMessageNumber),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetOffset)
                    ),
                    (0, 0, 0, 0)
                );

            // The three sizes are clamped to 0 through 65535, so for example 70000 becomes 65535
            // and -5 becomes 0; the content mask is cast without any range check.
            return new UAUadpDataSetWriterMessageParameters(parameters)
            {
                ConfiguredSize = Math.Max(0, Math.Min(configuredSize, 65535)),
                DataSetMessageContentMask = (UAUadpDataSetMessageContentMask)dataSetMessageContentMask,
                DataSetOffset = Math.Max(0, Math.Min(dataSetOffset, 65535)),
                NetworkMessageNumber = Math.Max(0, Math.Min(networkMessageNumber, 65535))
            };
        }

        // Tested only after the UADP test has failed.
        var jsonDataSetWriterMessageType = UAObjectTypeIds.JsonDataSetWriterMessageType;
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, new UAModelNodeDescriptor(endpointDescriptor, nodeType), jsonDataSetWriterMessageType).GetValueNotNullOrThrow(UAException.Create))
        {
            // Unlike the UADP branch, no default is supplied here, so what happens when the
            // property has no value depends on ReadValue.
            int dataSetMessageContentMask =
                LicensedClient.ReadValue<int>(endpointDescriptor,
                    nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetMessageContentMask)
                );
            return new UAJsonDataSetWriterMessageParameters(parameters)
            {
                DataSetMessageContentMask = (UAJsonDataSetMessageContentMask)dataSetMessageContentMask
            };
        }

        // Only the UADP and JSON types are listed, although the node already passed the base-type
        // check above.
        throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor, nodeType, new[] { uadpDataSetWriterMessageType, jsonDataSetWriterMessageType }));
    }

    [CanBeNull]
    [Throws(typeof(UAException))]
    private UADataSetWriterMessageParameters ReadDataSetWriterMessageParametersWithDefault(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] UADataSetWriterMessageParameters defaultValue
    )
    {
        if (!LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
        {
            return defaultValue;
        }
        return ReadDataSetWriterMessageParameters(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Builds broker dataset writer transport parameters, or plain ones when the node's type
    /// derives only from the base transport type.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    private UADataSetWriterTransportParameters ReadDataSetWriterTransportParameters(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The same base-type check is also repeated as the last test below, which is where a
        // matching node is returned as plain parameters.
        CheckObjectType(endpointDescriptor, nodeDescriptor, UAObjectTypeIds.DataSetWriterTransportType);

        List<UANodeId> expectedNodeTypes = new List<UANodeId> { };

        UADataSetWriterTransportParameters parameters = new UADataSetWriterTransportParameters();

        UANodeElement nodeType = ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor), UANodeClass.Object).GetValueNotNullOrThrow(UAException.Create);
        UAModelNodeDescriptor nodeModelDescriptor = new UAModelNodeDescriptor(endpointDescriptor, nodeType);

        var brokerDataSetWriterTransportType = UAObjectTypeIds.BrokerDataSetWriterTransportType;
        expectedNodeTypes.Add(brokerDataSetWriterTransportType);
        // The broker type is tested before the base type because a broker node also derives from
        // the base.
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, nodeModelDescriptor, brokerDataSetWriterTransportType).GetValueNotNullOrThrow(UAException.Create))
        {
            // All six properties are read in one call; the four strings get empty-string
            // replacements for null below.
            var (queueName, metaDataQueueName, resourceUriString, authenticationProfileUriString, requestedDeliveryGuarantee, metaDataUpdateTime) =
                LicensedClient.ReadAllValues<string, string, string, string, int, double>(endpointDescriptor,
                    (
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.QueueName),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MetaDataQueueName),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.ResourceUri),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.AuthenticationProfileUri),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.RequestedDeliveryGuarantee),
                        nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MetaDataUpdateTime)
                    )
                );
            // The plain parameters object from above is passed into the broker subclass
            // constructor.
            return new UABrokerDataSetWriterTransportParameters(parameters)
            {
                AuthenticationProfileUriString = authenticationProfileUriString ?? "",
                MetaDataQueueName = metaDataQueueName ?? "",
                MetaDataUpdateTime = metaDataUpdateTime < 0 ? -1 : metaDataUpdateTime,
                QueueName = queueName ?? "",
                RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)requestedDeliveryGuarantee,
                ResourceUriString = resourceUriString ?? ""
            };
        }

        var dataSetWriterTransportType = UAObjectTypeIds.DataSetWriterTransportType;
        expectedNodeTypes.Add(dataSetWriterTransportType);
        if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object, nodeModelDescriptor, dataSetWriterTransportType).GetValueNotNullOrThrow(UAException.Create))
        {
            // Returns the base object created before the type tests, with no broker-specific
            // values.
            return parameters;
        }
        throw UAException.Create(ObjectTypeException(endpointDescriptor, nodeDescriptor, nodeType, expectedNodeTypes));
    }

    [CanBeNull]
    [Throws(typeof(UAException))]
    private UADataSetWriterTransportParameters ReadDataSetWriterTransportParametersWithDefault(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] UADataSetWriterTransportParameters defaultValue
    )
    {
        if (!LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
        {
            return defaultValue;
        }
        return ReadDataSetWriterTransportParameters(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads the Status child of a pub-sub object and reports whether its State is anything other
    /// than Disabled. In relaxed mode a missing Status object counts as enabled and a null State
    /// counts as disabled; in strict mode both failures surface as exceptions.
    /// </summary>
    [Throws(typeof(UAException))]
    private bool ReadPubSubStatusEnabled(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor,
        bool relaxed)
    {
        UANodeDescriptor statusNodeDescriptor = nodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.Status);
        try
        {
            CheckObjectType(endpointDescriptor, statusNodeDescriptor, UAObjectTypeIds.PubSubStatusType);
        }
        catch (UAException e)
        {
            // Only a failure caused by a nonexistent node is tolerated, and only when relaxed;
            // type mismatches and all strict-mode failures are rethrown.
            if (relaxed && e.InnerException.IndicatesNonexistentNode())
            {
                return true;
            }
            throw;
        }

        // Relaxed mode follows any Aggregates reference to State, which in the OPC UA model also
        // covers HasComponent; strict mode requires HasComponent exactly.
        var hasComponentOrAggregates = relaxed ? UAReferenceTypeIds.Aggregates : UAReferenceTypeIds.HasComponent;
        object value = LicensedClient.ReadValue(endpointDescriptor,
            statusNodeDescriptor + new UABrowsePathElement(UABrowseNames.State, hasComponentOrAggregates)
        );

        // A State node that exists but holds no value is treated as disabled, the opposite of a
        // missing Status object.
        if (relaxed && (value == null))
        {
            return false;
        }

        // Compares against the standard Disabled value, so Paused, Operational and Error all count
        // as enabled.
        return UAInternalUtilities.ConvertValueTo<int>(value) != (int)global::Opc.Ua.PubSubState.Disabled;
    }
    #endregion
}
