/*
 * Reads OPC UA PubSub configuration (connections, groups, writer groups and security groups) from
 * a server's address space and turns it into element objects. For connections and writer groups it
 * first calls a standard server method on the component node and decodes the returned data type
 * through the server's validated namespace table. Depending on the failure status, it then returns
 * null, throws, or falls back to reading the node's properties one by one. The fallbacks and the
 * security group readers share the same pattern: check that the node exists, check its type
 * definition, read its properties in batches, then clamp the numbers and replace nulls with empty
 * values. Also holds a browse helper that retries with a super reference type, a factory for the
 * security key service, and a deep clone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;
using UAException = BriviNex.EasyOpc.UA.OperationModel.UAException;
using UAResultException = BriviNex.EasyOpc.UA.UAResultException;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    #region Class Declaration
    /// <summary>
    /// The core part of the EasyUAPublishSubscribeClient object.
    /// </summary>

    public partial class EasyUAPublishSubscribeClientCore : EasyUASpecializedClient, IEasyUAPublishSubscribeClient
    {
        #endregion

        #region Private Properties
        #pragma warning disable IDE0051 // Remove unused private members

        /// <summary>
        /// Always evaluates to true; no code here changes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool ReferenceTypeInheritanceWorkaround => true;

        #pragma warning restore IDE0051 // Remove unused private members

#pragma warning disable IDE0051
        /// <summary>
        /// A new UAClientServerTables over LicensedClient is built on each access, so each reader
        /// below gets its own instance rather than a cached one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IUAServerTables ServerTables => new UAClientServerTables(LicensedClient);
#pragma warning restore IDE0051

        #endregion

        #region Private Methods
        #pragma warning disable IDE0051 // Remove unused private members

        /// <summary>
        /// Browese object nodes, supporting <see cref="ReferenceTypeInheritanceWorkaround"/>.
        /// </summary>

        [ItemNotNull]
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeElementCollection BrowseObjectNodesWithWorkaround(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UANodeId referenceTypeId, [NotNull] UANodeId referenceSuperTypeId,
            [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            // First browse goes forward over the exact referenceTypeId and is filtered by
            // expectedTypeDefinition; a failed browse becomes a UAException through
            // GetValueNotNullOrThrow.
            var browseResult = ReadOnlyModelProvider.BrowseObjects(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                UABrowseDirections.Forward, referenceTypeId, expectedTypeDefinition).GetValueNotNullOrThrow(UAException.Create);
            // An empty result is not final: the same node is browsed again over the super
            // reference type to pick up references that only match through their base type.
            if (browseResult.Count != 0)
            {
                // A non-empty first result is returned as is, without the second browse.
                return browseResult;
            }

            // The super-type browse is returned even when it is empty, so the caller always gets a
            // collection, possibly with no items.
            return ReadOnlyModelProvider.BrowseObjects(new UAModelNodeDescriptor(endpointDescriptor, nodeDescriptor),
                UABrowseDirections.Forward, referenceSuperTypeId, expectedTypeDefinition).GetValueNotNullOrThrow(UAException.Create);
        }

        #pragma warning restore IDE0051

        [NotNull]
        private IUAPubSubSecurityKeyService CreateSecurityKeyService([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // The client security key service is bound to this client and the given endpoint.
            IUAPubSubSecurityKeyService securityKeyService = new UAPubSubClientSecurityKeyService(this, endpointDescriptor);
            // Tracing is decided once, when the service is created; changing the switch later does
            // not affect a service that already exists.
            if (PubSubSecurityKeyServiceSwitch.Enabled)
            {
                // When the switch is on, the returned object is the Trace wrapper around the
                // service, not the plain service.
                securityKeyService = securityKeyService.Trace();
            }
            return securityKeyService;
        }
        #endregion

        #region Internal Methods
        [CanBeNull]
        [Throws(typeof(UAException))]
        internal UAPubSubConnectionElement WeakReadPubSubConnectionElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName)
        {
            // The connection node is located by its name under the endpoint's PubSub
            // configuration.
            UANodeDescriptor connectionNodeDescriptor = GetPubSubConnectionNodeDescriptor(endpointDescriptor, pubSubConnectionName);
            // Standard node ID of the method that is called on the connection node; its single
            // output is decoded below as a PubSubConnectionDataType.
            UANodeId serverConfigurationMethodManager = UANodeId.CreateStandard(23720);
            // One input argument, false, typed as bool, is passed to the method.
            ValueArrayResult readResult = LicensedClient.CallSingleMethod(endpointDescriptor, connectionNodeDescriptor, serverConfigurationMethodManager,
                new object[] { false }, new[] { typeof(bool) });
            // Success path: the whole connection is decoded from the method output, and the
            // property-by-property fallback is skipped.
            if (readResult.Succeeded)
            {
                // Output index 0 must hold a non-null PubSubConnectionDataType.
                PubSubConnectionDataType pubSubConnectionDataType =
                    UAUtilities.RetrieveMethodOutputNonNull<PubSubConnectionDataType>(serverConfigurationMethodManager, readResult.ValueArray, 0);
                // The namespace table is needed because node IDs inside the returned structure
                // refer to the server's namespace indexes.
                var namespaceTableResult = ServerTables.GetValidatedNamespaceTable(endpointDescriptor);
                if (!namespaceTableResult.Succeeded)
                {
                    // A failure to read the namespace table is rethrown as a UAException instead
                    // of producing a partial element.
                    throw UAException.Create(namespaceTableResult.Exception);
                }
                // The same namespace array serves as an SDK NamespaceTable and as the base of the
                // memory converter; both go to CreateFrom.
                var netNamespaceTable = new NamespaceTable(namespaceTableResult.Value);
                var converter = new UAMemoryConverter(namespaceTableResult.Value);
                return UAPubSubConnectionElementUtilities.CreateFrom(pubSubConnectionDataType, converter, netNamespaceTable);
            }
            else
            {
                // Traced cases: a call service error with BadMethodInvalid goes straight to the
                // fallback. Any other error that does not indicate a nonexistent node returns
                // null. An error that does indicate one goes to the fallback if it carries
                // BadMethodInvalid, or is a service error with BadNodeIdUnknown. Every remaining
                // error is thrown.
                Exception exception = readResult.Exception;
                var callServiceException = exception as UACallServiceException;
                if (callServiceException == null || (UACodeBits)callServiceException.ServiceResult != UACodeBits.BadMethodInvalid)
                {
                    if (!UAInternalUtilities.IndicatesNonexistentNode(exception))
                    {
                        return null;
                    }
                    if (!UAInternalUtilities.HasStatusCode(exception, UACodeBits.BadMethodInvalid))
                    {
                        var serviceException = exception as UAServiceException;
                        if (serviceException == null || (UACodeBits)serviceException.ServiceResult != UACodeBits.BadNodeIdUnknown)
                        {
                            throw UAException.Create(exception);
                        }
                    }
                }
            }

            // Unfortunately, "legacy" top-level PubSub components are not returned. It means that we need some customized, primitive fallbacks:

            UAPubSubComponentElement connectionPropertiesNode = WeakReadPubSubObjectElement(endpointDescriptor, connectionNodeDescriptor,
                    UAObjectTypeIds.PubSubConnectionType, UABrowseNames.ConnectionProperties, pubSubConnectionName);
            // Null means the connection node does not exist, so the whole read reports a missing
            // connection.
            if (connectionPropertiesNode == null)
            {
                return null;
            }

            // PublisherId is read as an untyped object because several value types are allowed.
            // TransportProfileUri is reached through an Aggregates reference, unlike the
            // HasProperty path used for PublisherId.
            var (publisherId, transportProfileUriString) = LicensedClient.ReadAllValues<object, string>(endpointDescriptor,
                (connectionNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.PublisherId), connectionNodeDescriptor + UABrowsePathElement.Aggregates(UABrowseNames.TransportProfileUri))
                );
            // The network address and transport settings are components of the connection node,
            // reached through HasComponent.
            NetworkAddress networkAddress = ReadNetworkAddress(endpointDescriptor, connectionNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.Address));
            // Transport parameters come back as the default value when they cannot be read.
            UAConnectionTransportParameters transportParameters = ReadConnectionTransportParametersWithDefault(
                endpointDescriptor, connectionNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.TransportSettings), default);

            // The publisher ID is checked in relaxed mode (true); an invalid value throws a
            // UAException whose message gives the value, its type and the connection name.
            if (!UAPublisherId.IsValidExternalValue(publisherId, true))
            {
                throw UAException.Create(new UAResultException($"OPC-UA Publish/Subscribe client has read an invalid external publisher ID ({publisherId}) of type \"{publisherId?.GetType()}\"" +
                    $" for PubSub connection name '{pubSubConnectionName}' (relaxed: {true.ToYesOrNoString()}).").SetErrorId("BriviNex.{B6B917FE}"));
            }
            // Conversion uses the same relaxed flag as the check above, so a value that passes the
            // check converts.
            UAPublisherId externalPublisherId = UAPublisherId.FromExternalValue(publisherId, true);

            // The common properties (name, enabled, custom properties) are carried over from the
            // component element, and the connection-specific values are added here; a null
            // transport profile URI becomes an empty string.
            return new UAPubSubConnectionElement(connectionPropertiesNode)
            {
                NetworkAddress = networkAddress,
                PublisherId = externalPublisherId,
                TransportParameters = transportParameters,
                TransportProfileUriString = transportProfileUriString ?? String.Empty,
            };
        }

        [CanBeNull]
        [Throws(typeof(UAException))]
        internal UAPubSubGroupElement WeakReadPubSubGroupElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName, [NotNull] string pubSubGroupName)
        {
            // The group node is found under the named connection; this is the same lookup the
            // writer group reader uses.
            UANodeDescriptor pubSubGroupNodeDescriptor = GetPubSubGroupNodeDescriptor(endpointDescriptor, pubSubConnectionName, pubSubGroupName);
            // Returns null when the node is missing; otherwise the node is also checked against
            // PubSubGroupType and its common properties are read.
            var pubSubGroupNode = WeakReadPubSubObjectElement(endpointDescriptor, pubSubGroupNodeDescriptor,
                    UAObjectTypeIds.PubSubGroupType, UABrowseNames.GroupProperties, pubSubGroupName);
            if (pubSubGroupNode == null)
            {
                return null;
            }

            // Reads that fail yield default values, so a missing SecurityMode gives 0 and a
            // missing MaxNetworkMessageSize gives 0.
            var (securityMode, maximumNetworkMessageSize) = LicensedClient.ReadAllValuesWithDefaults<int, long>(endpointDescriptor,
                (pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SecurityMode),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MaxNetworkMessageSize)
                        ), default);
            // A missing SecurityGroupId or SecurityKeyServices comes back as null and is replaced
            // by an empty value below.
            var (securityGroupId, securityKeyServices) = LicensedClient.ReadAllValuesWithDefaults<string, UADiscoveryElement[]>(endpointDescriptor,
                (pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SecurityGroupId),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SecurityKeyServices)
                        ), default);

            return new UAPubSubGroupElement(pubSubGroupNode)
            {
                MaximumNetworkMessageSize = Math.Max(0, Math.Min(maximumNetworkMessageSize, UInt32.MaxValue)),
                SecurityGroupId = securityGroupId ?? String.Empty,
                SecurityKeyServices = securityKeyServices != null ? new UADiscoveryElementCollection(securityKeyServices) : new UADiscoveryElementCollection(),
                SecurityMode = UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode((MessageSecurityMode)securityMode),
            };
        }

        /// <summary>
        /// Retrieves all the properties that are common to any PubSub component.
        /// </summary>

        [CanBeNull]
        [Throws(typeof(UAException))]
        internal UAPubSubComponentElement WeakReadPubSubObjectElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeId expectedTypeDefinition, [NotNull] UAQualifiedName customPropertiesPropertyName,
            [NotNull] string name)
        {
            // Check existence
            if (!LicensedClient.NodeExists(endpointDescriptor, nodeDescriptor))
            {
                // A missing node is not an error here; callers turn null into "component not
                // found".
                return null;
            }

            // Check type
            CheckObjectType(endpointDescriptor, nodeDescriptor, expectedTypeDefinition);

            // Read the custom properties
            UAKeyValuePair[] customProperties = LicensedClient.ReadValueWithDefault(endpointDescriptor,
                nodeDescriptor + UABrowsePathElement.HasProperty(customPropertiesPropertyName), default(UAKeyValuePair[]));

            // Enabled defaults to true when the status cannot be read.
            bool enabled = ReadPubSubStatusEnabled(endpointDescriptor, nodeDescriptor, true);

            // Enabled is set in the initializer; the dictionary and the name are assigned after
            // construction.
            var pubSubComponent = new UAPubSubComponentElement
            {
                Enabled = enabled,
            };

            // Custom properties are null when the property could not be read, and are passed to
            // the dictionary factory as they are.
            pubSubComponent.CustomPropertyValueDictionary = UAKeyValueDictionary.FromExternalKeyValuePairs(customProperties);
            // The name comes from the caller, not from the server node, so the element carries the
            // name that was used to find it.
            pubSubComponent.Name = name;

            return pubSubComponent;
        }

        /// <summary>
        /// Reads security group element as it exists on the server.
        /// </summary>
        /// <returns>Value if the node exists, <c>null</c> if the node does not exist.</returns>.

        [CanBeNull]
        [Throws(typeof(UAException))]
        internal SecurityGroupElement WeakReadSecurityGroupElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull, ItemNotNull] IReadOnlyList<string> securityGroupFolderPath, [NotNull] string securityGroupId)
        {
            // The folder path and the group ID together locate the node; reading is delegated to
            // the descriptor overload below.
            UANodeDescriptor securityGroupNodeDescriptor = GetSecurityGroupNodeDescriptor(endpointDescriptor, securityGroupFolderPath, securityGroupId);
            // Existence and type checks happen in the overload, so both overloads return null for
            // a missing node.
            return WeakReadSecurityGroupElement(endpointDescriptor, securityGroupNodeDescriptor);
        }

        /// <summary>
        /// Reads security group element as it exists on the server.
        /// </summary>
        /// <returns>Value if the node exists, <c>null</c> if the node does not exist.</returns>.

        [CanBeNull]
        [Throws(typeof(UAException))]
        internal SecurityGroupElement WeakReadSecurityGroupElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor securityGroupNodeDescriptor)
        {
            // Check existence
            if (!LicensedClient.NodeExists(endpointDescriptor, securityGroupNodeDescriptor))
            {
                // Null rather than an exception, matching the documented contract for a
                // nonexistent node.
                return null;
            }

            // Check type
            CheckObjectType(endpointDescriptor, securityGroupNodeDescriptor, UAObjectTypeIds.SecurityGroupType);

            // The five properties are read in one batch; unlike the group reads above, this call
            // has no default values.
            var (securityGroupId, keyLifetime, securityPolicyUri, maxFutureKeyCount, maxPastKeyCount) =
                LicensedClient.ReadAllValues<string, double, string, long, long>(endpointDescriptor, (
                    securityGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SecurityGroupId),
                    securityGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.KeyLifetime),
                    securityGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SecurityPolicyUri),
                    securityGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MaxFutureKeyCount),
                    securityGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MaxPastKeyCount)
                    ));

            var securityGroup = new SecurityGroupElement
            {
                KeyLifetime = Math.Max(0.0, keyLifetime),
                MaximumFutureKeyCount = Math.Max(0, Math.Min(maxFutureKeyCount, UInt32.MaxValue)),
                MaximumPastKeyCount = Math.Max(0, Math.Min(maxPastKeyCount, UInt32.MaxValue)),
                SecurityGroupId = securityGroupId ?? String.Empty,
                SecurityPolicyUriString = securityPolicyUri ?? String.Empty,
            };

            return securityGroup;
        }

        /// <summary>
        /// Reads OPC UA Publish/Subscribe writer group element as it exists on the server.
        /// </summary>
        /// <returns>Value if the node exists, <c>null</c> if the node does not exist.</returns>

        [CanBeNull]
        [Throws(typeof(UAException))]
        internal UAWriterGroupElement WeakReadWriterGroupElement([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            // Writer groups use the generic group node lookup, with the writer group name as the
            // group name.
            UANodeDescriptor pubSubGroupNodeDescriptor = GetPubSubGroupNodeDescriptor(endpointDescriptor, pubSubConnectionName, writerGroupName);
            // Standard node ID of the method called on the group node; its first output is decoded
            // as a WriterGroupDataType.
            UANodeId serverConfigurationMethodManager = UANodeId.CreateStandard(23739);
            ValueArrayResult readResult = LicensedClient.CallSingleMethod(endpointDescriptor, pubSubGroupNodeDescriptor, serverConfigurationMethodManager,
                new object[] { false }, new[] { typeof(bool) });
            // Success path: the writer group is built from the method output, just as the
            // connection is built in WeakReadPubSubConnectionElement.
            if (readResult.Succeeded)
            {
                WriterGroupDataType writerGroupDataType =
                    UAUtilities.RetrieveMethodOutputNonNull<WriterGroupDataType>(serverConfigurationMethodManager, readResult.ValueArray, 0);
                // Decoding needs the server's namespace table; if it cannot be read, a UAException
                // is thrown.
                var namespaceTableResult = ServerTables.GetValidatedNamespaceTable(endpointDescriptor);
                if (!namespaceTableResult.Succeeded)
                {
                    throw UAException.Create(namespaceTableResult.Exception);
                }
                var netNamespaceTable = new NamespaceTable(namespaceTableResult.Value);
                var converter = new UAMemoryConverter(namespaceTableResult.Value);
                // The SDK namespace table and the converter both come from the same validated
                // namespace array.
                return UAWriterGroupElementUtilities.CreateFrom(writerGroupDataType, converter, netNamespaceTable);
            }
            else
            {
                // Same status handling as for connections: BadMethodInvalid, or a nonexistent node
                // with BadMethodInvalid or BadNodeIdUnknown, goes to the fallback. Other errors
                // that do not indicate a nonexistent node return null, and the rest are thrown.
                Exception exception = readResult.Exception;
                var callServiceException = exception as UACallServiceException;
                if (callServiceException == null || (UACodeBits)callServiceException.ServiceResult != UACodeBits.BadMethodInvalid)
                {
                    if (!UAInternalUtilities.IndicatesNonexistentNode(exception))
                    {
                        return null;
                    }
                    if (!UAInternalUtilities.HasStatusCode(exception, UACodeBits.BadMethodInvalid))
                    {
                        var serviceException = exception as UAServiceException;
                        if (serviceException == null || (UACodeBits)serviceException.ServiceResult != UACodeBits.BadNodeIdUnknown)
                        {
                            throw UAException.Create(exception);
                        }
                    }
                }
            }

            // Unfortunately, "legacy" top-level PubSub components are not returned. It means that we need some customized, primitive fallbacks:

            UAPubSubGroupElement pubSubGroupNode = WeakReadPubSubGroupElement(endpointDescriptor, pubSubConnectionName, writerGroupName);
            // The base group read does the existence and PubSubGroupType checks, so null here
            // means the group node is missing.
            if (pubSubGroupNode == null)
            {
                return null;
            }

            // The node is checked against WriterGroupType only after the base group has been read.
            CheckObjectType(endpointDescriptor, pubSubGroupNodeDescriptor, UAObjectTypeIds.WriterGroupType);

            // KeepAliveTime and Priority are nullable because the server may not supply them;
            // WriterGroupId is read as int and narrowed below.
            var (writerGroupId, publishingInterval, keepAliveTime, priority, localeIds) = LicensedClient.ReadAllValues<int, double, double?, byte?, string[]>(endpointDescriptor,
                (pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.WriterGroupId),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.PublishingInterval),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.KeepAliveTime),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.Priority),
                        pubSubGroupNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.LocaleIds)
                        ));

            // Transport and message settings are components of the group node; each falls back to
            // its default value when it cannot be read.
            UAWriterGroupTransportParameters transportParameters = ReadWriterGroupTransportParametersWithDefault(
                endpointDescriptor, pubSubGroupNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.TransportSettings), default);
            UAWriterGroupMessageParameters messageParameters = ReadWriterGroupMessageParametersWithDefault(
                endpointDescriptor, pubSubGroupNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.MessageSettings), default);

            return new UAWriterGroupElement(pubSubGroupNode)
            {
                KeepAliveTime = Math.Max(keepAliveTime ?? 0.0, 0.0),
                LocaleIds = localeIds != null ? new StringCollection(localeIds.Select(s => s ?? String.Empty)) :
                    new StringCollection(),
                MessageParameters = messageParameters,
                Priority = priority ?? 0,
                PublishingInterval = Math.Max(publishingInterval, 0.0),
                TransportParameters = transportParameters,
                WriterGroupId = Math.Max(0, Math.Min(writerGroupId, UInt16.MaxValue)),
            };
        }
        #endregion

        #region Private Methods
        [NotNull]
        private EasyUAPublishSubscribeClientCore DeepClone()
        {
            // The clone is built by the constructor that takes an existing client, so what it
            // copies is decided there.
            return new EasyUAPublishSubscribeClientCore(this);
        }
        #endregion
    }
}
