using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Performs an operation of "resolving" a dataset subscription descriptor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// "Resolving a dataset subscription descriptor" is an operation
    /// that takes an incomplete dataset subscription descriptor (UADataSetSubscriptionDescriptor),
    /// and outputs a new dataset subscription descriptor that is fully resolved,
    /// employing data from a PubSub configuration.
    /// </para>
    /// </remarks>
    internal class PublisherConfigurationResolutionProvider
    {
        /// <summary>
        /// Gets or sets the resolution parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAPublisherConfigurationResolutionParameters ResolutionParameters
        {
            get { return _resolutionParameters; }
            set { _resolutionParameters = value; }
        }

        /// <summary>
        /// Gets or sets whether the provider resolves the published dataset;
        /// that is, finds it in the configuration and retrieves additional information from it.
        /// Only the configuration is parsed (no communication with the publisher takes place.)
        /// </summary>
        public bool ResolvePublishedDataSet { get; set; } = true;

        /// <summary>
        /// Resolves an operation (array) of dataset subscription descriptors,
        /// via parallel invocations of the single resolution operation.
        /// </summary>
        /// <param name="dataSetSubscriptionDescriptorList">
        /// The list of descriptors.
        /// </param>
        /// <param name="getPubSubConfigurationFunction">The function to retrieve the PubSub configuration.</param>
        /// <param name="publisherEndpointDescriptor">
        /// The descriptor of the endpoint where the publisher is located.
        /// </param>
        /// <returns>
        /// An array of (result) items, index-corresponding to the parameter.
        /// Each item contains either an indication of success with
        /// with a resolved dataset subscription descriptor
        /// (OPC-UA Status Code being Good, possibly encoding additional information),
        /// or an indication of failure (OPC-UA Status Code being Bad, possibly
        /// encoding additional information).
        /// </returns>
        [NotNull, ItemNotNull]
        public ValueResult<ValueResult<UADataSetSubscriptionDescriptor>>[] ResolveDataSetSubscriptionDescriptors(
            [NotNull, ItemNotNull] IReadOnlyList<UADataSetSubscriptionDescriptor> dataSetSubscriptionDescriptorList,
            [NotNull] Func<IUAReadOnlyPubSubConfiguration> getPubSubConfigurationFunction,
            UAEndpointDescriptor? publisherEndpointDescriptor)
        {
            // Only the descriptors that require resolution are actually resolved; the others are passed through.
            return dataSetSubscriptionDescriptorList.IfThenElse(descriptor => descriptor.RequiresResolution,
                list => TrueResolveDataSetSubscriptionDescriptors(list, getPubSubConfigurationFunction, publisherEndpointDescriptor),
                list => list.Select(descriptor => ValueResult.Success(ValueResult.Success(descriptor))));
        }

        /// <summary>
        /// Performs resolution of the provided dataset subscription descriptors.
        /// </summary>
        [NotNull, ItemNotNull]
        private ValueResult<ValueResult<UADataSetSubscriptionDescriptor>>[] TrueResolveDataSetSubscriptionDescriptors(
            [NotNull, ItemNotNull] IReadOnlyList<UADataSetSubscriptionDescriptor> dataSetSubscriptionDescriptorList,
            [NotNull] Func<IUAReadOnlyPubSubConfiguration> getPubSubConfigurationFunction,
            UAEndpointDescriptor? publisherEndpointDescriptor)
        {
            // The configuration is fetched once per batch, so every descriptor in the batch
            // resolves against the same snapshot, even while resolution runs in parallel.
            IUAReadOnlyPubSubConfiguration pubSubConfiguration = getPubSubConfigurationFunction.Invoke();
            return
                (from descriptor in dataSetSubscriptionDescriptorList.AsParallel().AsOrdered()
                    select ResolveOperation(pubSubConfiguration, publisherEndpointDescriptor, descriptor))
                .ToArray();
        }

        /// <summary>
        /// A resolution operation for the (array) method.
        /// </summary>
        [NotNull]
        private ValueResult<ValueResult<UADataSetSubscriptionDescriptor>> ResolveOperation(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            UAEndpointDescriptor? publisherEndpointDescriptor,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // Resolution works on a copy, so the caller's descriptor is never modified, even when
            // resolution fails partway through and leaves the copy half updated.
            UADataSetSubscriptionDescriptor resultItemDescriptor = new(dataSetSubscriptionDescriptor);
            Exception? exception;
            try
            {
                exception = InternalResolveDataSetSubscriptionDescriptor(pubSubConfiguration,
                    publisherEndpointDescriptor, resultItemDescriptor);
            }
            catch (UALogicalException uaLogicalException)
            {
                // A logical exception is a failure of this one item only: the outer result
                // succeeds and the inner result carries the cause. This keeps it apart from the
                // outer failure below.
                return ValueResult.Success(
                    ValueResult.Failure<UADataSetSubscriptionDescriptor>(uaLogicalException.InnerException));
            }
            catch (UAException uaException)
            {
                // Any other UA exception fails the outer result itself. Callers can therefore tell
                // an item whose resolution failed from an operation that could not be carried out
                // at all.
                return ValueResult.Failure<ValueResult<UADataSetSubscriptionDescriptor>>(
                    uaException.InnerException);
            }

            // Errors returned as values, rather than thrown, are likewise reported as per-item
            // failures inside a successful outer result.
            return ValueResult.Success(exception == null
                ? ValueResult.Success(resultItemDescriptor)
                : ValueResult.Failure<UADataSetSubscriptionDescriptor>(exception));
        }

        /// <summary>
        /// Internal implementation of dataset subscription descriptor resolution.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private Exception? InternalResolveDataSetSubscriptionDescriptor(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            UAEndpointDescriptor? publisherEndpointDescriptor,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // Implement symbolic resolution
            Exception? exception = InternalSymbolicResolve(pubSubConfiguration, dataSetSubscriptionDescriptor);
            // Symbolic resolution must run first. It can fill in the published dataset name that
            // the next step looks up, or the connection, writer group and writer names that the
            // later steps need.
            if (exception != null) return exception;

            // Resolve the published dataset, but only if requested.
            if (ResolvePublishedDataSet && dataSetSubscriptionDescriptor.HasPublishedDataSet)
            {
                // Resolving the published dataset clears its name in the descriptor. After this,
                // HasPublishedDataSet is expected to be false, and a later resolution skips this
                // step.
                if ((exception = InternalResolvePublishedDataSet(pubSubConfiguration, dataSetSubscriptionDescriptor)) != null) return exception;
            }

            // Remember the connection name, because resolving the connection resets it.
            string connectionName = dataSetSubscriptionDescriptor.ConnectionDescriptor.Name;

            // Resolve the connection.
            if (dataSetSubscriptionDescriptor.ConnectionDescriptor.SelfRequiresResolution(dataSetSubscriptionDescriptor.EffectiveAssumeTopicTree))
            {
                // This clears ConnectionDescriptor.Name. That is why the name was saved above: the
                // filter step still needs it to find the writer group.
                if ((exception = InternalResolveConnectionDescriptor(pubSubConfiguration, dataSetSubscriptionDescriptor)) != null)
                    return exception;
            }

            // The connection address is patched and communication parameters are computed only
            // when the filter needed resolution. When it did not, the writer group and writer
            // elements are never looked up.
            if (dataSetSubscriptionDescriptor.FilterRequiresResolution)
            {
                // Resolve the filter.
                if ((exception = InternalResolveFilter(pubSubConfiguration, connectionName, dataSetSubscriptionDescriptor,
                        out UAWriterGroupElement? writerGroupElement, out UADataSetWriterElement? dataSetWriterElement)) != null) return exception;

                // Patch the connection descriptor if needed (the address from the writer group)
                if ((exception = InternalPatchConnectionDescriptor(writerGroupElement!, dataSetSubscriptionDescriptor)) != null) return exception;

                // Resolve communication parameters dependent on connection, writer group, and dataset writer.
                // It must be resolved after all the elements are known (at least the connection element).
                UAPubSubConfigurationElement pubSubConfigurationElement = pubSubConfiguration.GetPubSubConfigurationElement();
                // The writer group element here is never null. FindWriterElements returns an error
                // before InternalResolveFilter can succeed without one. The dataset writer element
                // can still be null when no writer name was given.
                if ((exception = InternalResolveCommunicationParameters(publisherEndpointDescriptor,
                        pubSubConfigurationElement, writerGroupElement, dataSetWriterElement,
                        dataSetSubscriptionDescriptor)) != null) return exception;
            }

            // Return null (no exception) on success
            return null;
        }

        // Based on http://docs.opcfoundation.org/OPC-10000-15/5.2.2.html
        /// <summary>
        /// Finds a writer group element and dataset writer element for the filter.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="pubSubConnectionName">The name of the connection.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        /// <param name="writerGroupElement">The writer group element. It may be null.</param>
        /// <param name="dataSetWriterElement">The dataset writer element. It may be null.</param>
        /// <param name="groupDataSetWriterElements">The dataset writer elements of the writer group. It may be null.</param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private static Exception? FindWriterElements(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] string pubSubConnectionName,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            out UAWriterGroupElement? writerGroupElement,
            out UADataSetWriterElement? dataSetWriterElement,
            out IReadOnlyList<UADataSetWriterElement>? groupDataSetWriterElements)
        {
            // Initialize outputs (sometimes just to avoid compiler's squawks)
            writerGroupElement = null;
            // All three outputs are null on every error return. Callers must check the returned
            // exception before using them.
            dataSetWriterElement = null;
            // This stays null unless the writer group needs a dataset index. UpdateFromElements
            // has to accept null in that case.
            groupDataSetWriterElements = null;

            // Ensure pubSubConnectionName
            if (string.IsNullOrEmpty(pubSubConnectionName))
            {
                // Without the connection name, the writer group and writer names cannot be looked
                // up, because those names are scoped under the connection.
                return new CustomException("Specifying logical information (such as writer group name, or dataset writer name) in the OPC-UA subscribe dataset filter requires that the PubSub connection is also described with its logical name.")
                    .SetErrorId("BriviNex.{B84D4E44}");
            }

            // Get the writer group name
            string writerGroupName = dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.Name;
            // A writer name with no group name is rejected too, because writer names are looked up
            // within a group.
            if (string.IsNullOrEmpty(writerGroupName))
            {
                return new CustomException($"When the dataset writer name (\"{dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.Name}\") is specified in the OPC-UA subscribe dataset filter, the writer group name must be specified as well.")
                    .SetErrorId("BriviNex.{D3472DBA}");
            }

            // Get the writer group element
            writerGroupElement = pubSubConfiguration.FindWriterGroupElement(pubSubConnectionName, writerGroupName);
            if (writerGroupElement == null)
            {
                return new CustomException($"Cannot find writer group \"{writerGroupName}\" in PubSub connection \"{pubSubConnectionName}\" in the OPC-UA PubSub configuration.")
                    .SetErrorId("BriviNex.{3C880CB9}");
            }

            // Determine the dataset writer name
            string dataSetWriterName = dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.Name;
            // The dataset writer name is optional. Without it, only the writer group is resolved,
            // and the dataset writer element stays null.
            if (!string.IsNullOrEmpty(dataSetWriterName))
            {
                // Get the dataset writer element
                dataSetWriterElement = pubSubConfiguration.FindDataSetWriterElement(pubSubConnectionName, writerGroupName, dataSetWriterName);
                if (dataSetWriterElement == null)
                {
                    return new CustomException($"Cannot find dataset writer \"{dataSetWriterName}\" in writer group \"{writerGroupName}\" in PubSub connection \"{pubSubConnectionName}\" in the OPC-UA PubSub configuration.")
                        .SetErrorId("BriviNex.{A9E2A4D4}");
                }
            }

            // Every writer in the group is listed only when the group needs a dataset index. The
            // writer's position within the group can presumably then be derived from this list.
            if (writerGroupElement.NeedsDataSetIndex)
            {
                groupDataSetWriterElements = pubSubConfiguration.BrowseDataSetWriters(pubSubConnectionName, writerGroupName);
            }

            // OK, return null (no exception)
            return null;
        }

        /// <summary>
        /// Copies the address from the datagram transport parameters of the writer group into the connection descriptor.
        /// </summary>
        /// <param name="writerGroupElement">The writer group element.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        [CanBeNull]
        [ThrowsNothing]
        private static Exception? InternalPatchConnectionDescriptor(
            [NotNull] UAWriterGroupElement writerGroupElement,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            UADatagramWriterGroupTransportParameters? datagramTransportParameters = writerGroupElement.DatagramTransportParameters;
            // The descriptor is overwritten only when the group has a non-null datagram address.
            // Otherwise the address already set on the connection descriptor, possibly from the
            // connection element, is kept.
            if (datagramTransportParameters != null && !datagramTransportParameters.Address.IsNull)
            {
                if (datagramTransportParameters.Address is ResourceAddress address)
                {
                    // A copy is stored, so later changes to the descriptor cannot modify the
                    // configuration's writer group element.
                    dataSetSubscriptionDescriptor.ConnectionDescriptor.ResourceAddress = new ResourceAddress(address);
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the filter from the writer group and dataset writer elements.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="pubSubConnectionName">The name of the connection.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        /// <param name="writerGroupElement">The writer group element. It may be null.</param>
        /// <param name="dataSetWriterElement">The dataset writer element. It may be null.</param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private static Exception? InternalResolveFilter(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] string pubSubConnectionName,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            out UAWriterGroupElement? writerGroupElement,
            out UADataSetWriterElement? dataSetWriterElement)
        {
            Exception? exception;
            if ((exception = FindWriterElements(pubSubConfiguration, pubSubConnectionName, dataSetSubscriptionDescriptor,
                    out writerGroupElement, out dataSetWriterElement,
                    out IReadOnlyList<UADataSetWriterElement>? groupDataSetWriterElements)) != null) return exception;

            // The transport profile comes from the connection descriptor. This relies on the
            // connection having been resolved before the filter, as
            // InternalResolveDataSetSubscriptionDescriptor does.
            if ((exception = UASubscribeDataSetFilter.UpdateFromElements(dataSetSubscriptionDescriptor.Filter,
                    dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString,
                    writerGroupElement, dataSetWriterElement, groupDataSetWriterElements,
                    dataSetSubscriptionDescriptor.DataSetMetaData, false)) != null) return exception;

            return null;
        }

        /// <summary>
        /// Resolves the subscriber communication parameters from the configuration elements.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private Exception? InternalResolveCommunicationParameters(
            UAEndpointDescriptor? publisherEndpointDescriptor,
            UAPubSubConfigurationElement? pubSubConfigurationElement,
            UAWriterGroupElement? writerGroupElement,
            UADataSetWriterElement? dataSetWriterElement,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            string transportProfileUriString = dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString;
            UADataSetMetaData dataSetMetaData = dataSetSubscriptionDescriptor.DataSetMetaData;
            // Receive timeouts are derived from the configuration, adjusted by the increase and
            // factor set in the resolution parameters. This step itself always reports success.
            UASubscriberCommunicationParameters.UpdateFromElements(dataSetSubscriptionDescriptor.CommunicationParameters,
                publisherEndpointDescriptor, transportProfileUriString, dataSetMetaData,
                pubSubConfigurationElement, writerGroupElement, dataSetWriterElement,
                ResolutionParameters.MessageReceiveTimeoutIncrease, ResolutionParameters.MessageReceiveTimeoutFactor);
            return null;
        }

        /// <summary>
        /// Decides whether a candidate writer is usable from this computer. It fails on a transport
        /// profile not listed as supported, and on a UDP address whose host is not this computer.
        /// The reason string records why the candidate was excluded, in a compact call-like form.
        /// </summary>
        [Throws(typeof(UAException))]
        private static bool IsDataSetWriterLocatorEligible(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetWriterLocator dataSetWriterLocator,
            [CanBeNull] out string? reason)
        {
            reason = null;

            // Get connection element
            UAPubSubConnectionElement connectionElement = pubSubConfiguration.GetConnectionElement(dataSetWriterLocator.PubSubConnectionName);
            // The transport profile URI is mandatory at this point.
            string transportProfileUriString = connectionElement.TransportProfileUriString!;

            // Check transport profile URI against supported transport profiles.
            if (!IsTransportProfileSupported(transportProfileUriString))
            {
                // Invariant formatting keeps the reason text free of culture-dependent formatting.
                reason = FormattableString.Invariant($"NotSupported(TransportProfileUri(\"{transportProfileUriString}\"))");
                return false;
            }

            // Get destination address
            UADatagramWriterGroupTransportParameters? datagramTransportParameters = pubSubConfiguration!.GetWriterGroupElement(
                dataSetWriterLocator.PubSubConnectionName,
                dataSetWriterLocator.WriterGroupName).DatagramTransportParameters;

            if (datagramTransportParameters != null)
            {
                if (datagramTransportParameters.Address is ResourceAddress address)
                {
                    // Only opc.udp addresses are checked for reachability. Addresses with other
                    // schemes, and addresses with no host, pass as eligible.
                    if (!address.IsNull && UriUtilities.HasScheme(address.ResourceDescriptor.UrlString, "opc.udp"))
                    {
                        string? host = address.ResourceDescriptor.Host;
                        // A UDP address that names another host is taken to be unicast to that
                        // host, so this subscriber cannot receive it.
                        if (host != null && !IsSubscriberHost(host))
                        {
                            reason = FormattableString.Invariant($"NoPath(UdpUnicastHost(\"{host}\"))");
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Tests whether the host string refers to this computer: first by name, then as a literal
        /// IP address, and finally by overlap of DNS results. An empty host is never this computer.
        /// </summary>
        private static bool IsSubscriberHost([NotNull] string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            if (HostNameUtilities.IsThisComputerName(host))
            {
                return true;
            }

            if (IPAddress.TryParse(host, out IPAddress? parsedIpAddress))
            {
                // If the local unicast addresses cannot be obtained, the host is treated as not
                // local. This makes the candidate ineligible rather than guessing.
                IEnumerable<IPAddress>? unicastIpAddresses = NetworkInformationUtilities.SafeGetAllIPUnicastAddresses();
                if (unicastIpAddresses == null)
                {
                    return false;
                }

                return unicastIpAddresses.Contains(parsedIpAddress);
            }

            // A DNS lookup failure gives an empty set, so the host is treated as not local rather
            // than raising an error.
            var hostHashSet = new HashSet<IPAddress>(DnsUtilities.SafeGetHostEntry(host)?.AddressList ?? []);

            // The empty name is passed to DnsUtilities to get this machine's own addresses. What
            // that returns depends on DnsUtilities, not on this code.
            var machineHashSet = new HashSet<IPAddress>(DnsUtilities.SafeGetHostEntry("")?.AddressList ?? []);

            return machineHashSet.Overlaps(hostHashSet);
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. A profile URI that differs only in letter
        /// case is not supported.
        /// </summary>
        private static bool IsTransportProfileSupported([NotNull] string transportProfileUriString)
        {
            return transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp"
                   || transportProfileUriString == "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-json"
                   || transportProfileUriString == "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-uadp"
                   || transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json"
                   || transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-uadp"
                   || transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp";
        }
        
        /// <summary>
        /// Every candidate gets the same preference. The choice among eligible writers is therefore
        /// left to OptimumSelector's tie handling.
        /// </summary>
        private int DataSetWriterLocatorPreference(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetWriterLocator dataSetWriterLocator,
            [CanBeNull] out string? reason)
        {
            reason = null;
            return 0;
        }

        /// <summary>
        /// Selects a dataset writer locator, based on the policy.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="dataSetWriterLocators">The dataset writer locators to select from.</param>
        /// <param name="selectedDataSetWriterLocator">The selected locator, if successful.</param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        private Exception? SelectDataSetWriterLocator(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull, ItemNotNull] IReadOnlyList<UADataSetWriterLocator> dataSetWriterLocators,
            [CanBeNull] out UADataSetWriterLocator? selectedDataSetWriterLocator)
        {
            // Out parameters cannot be assigned inside the lambdas below, so initialize it upfront.
            selectedDataSetWriterLocator = null;

            // Handle the simple case quickly
            if (dataSetWriterLocators.Count == 0)
            {
                return new CustomException("No dataset writer is associated with the published dataset.")
                    .SetErrorId("BriviNex.{52A45642}");
            }

            // A winner index of -1 means no candidate was eligible. The per-candidate statuses are
            // used below to count how many were eligible.
            int winnerIndex = OptimumSelector.FindWinner(dataSetWriterLocators,
                    (UADataSetWriterLocator candidate, int id, out string? reason) => IsDataSetWriterLocatorEligible(pubSubConfiguration, candidate, out reason),
                    (UADataSetWriterLocator candidate, int id, out string? reason) => DataSetWriterLocatorPreference(pubSubConfiguration, candidate, out reason),
                    out CandidateSelectionStatus[]? candidateSelectionStatuses,
                    out object[]? decisionInfos);
            // Here the list was non-empty but every writer was excluded, for example by an
            // unsupported profile or a foreign unicast host.
            if (winnerIndex == -1)
            {
                return new CustomException("No eligible dataset writer is associated with the published dataset.")
                    .SetErrorId("BriviNex.{BFCA8479}");
            }

            // In strict mode, a winner alone is not enough. Two or more eligible writers fail
            // rather than being picked arbitrarily. Example: with three writers, one of them
            // ineligible, the count is 2 and the call fails.
            if (ResolutionParameters.DeliveryPathSelectionPolicy.RequireUnambiguousMatch)
            {
                int numberOfEligibleCandidates = candidateSelectionStatuses!.Count(status => status != CandidateSelectionStatus.Ineligible);
                if (numberOfEligibleCandidates != 1)
                {
                    return new CustomException($"More than one eligible dataset writer is associated with the published dataset ({numberOfEligibleCandidates} dataset writers).")
                        .SetErrorId("BriviNex.{84D42A75}");
                }
            }

            // The winner index refers to the locator list as passed in, so it indexes that list
            // directly.
            selectedDataSetWriterLocator = dataSetWriterLocators[winnerIndex];
            return null;
        }

        /// <summary>
        /// Implements the symbolic resolution.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private Exception? InternalSymbolicResolve(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // If there are names at the connection, writer group and dataset writer levels, check the dataset writer
            // against the published dataset, or take the published dataset name from the dataset writer.
            if (dataSetSubscriptionDescriptor.ConnectionDescriptor.HasName
                && dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.HasName
                && dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.HasName)
            {
                // Get the dataset writer element
                string connectionName = dataSetSubscriptionDescriptor.ConnectionDescriptor.Name;
                // This branch needs all three names. It validates the writer against the published
                // dataset, or takes the published dataset name from the writer, and does not fall
                // through to the writer-selection branch below.
                string writerGroupName = dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.Name;
                string dataSetWriterName = dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.Name;
                UADataSetWriterElement? dataSetWriterElement = pubSubConfiguration.FindDataSetWriterElement(connectionName, writerGroupName, dataSetWriterName);
                if (dataSetWriterElement == null)
                {
                    return new CustomException($"Cannot find dataset writer \"{dataSetWriterName}\" in writer group \"{writerGroupName}\" in PubSub connection \"{connectionName}\" in the OPC-UA PubSub configuration.")
                        .SetErrorId("BriviNex.{166CC7A2}");  
                }

                // When the writer names no published dataset, there is nothing to check or copy,
                // and the descriptor is left as it was.
                string? publishedDataSetNameFromElement = dataSetWriterElement.PublishedDataSetName;
                if (!string.IsNullOrEmpty(publishedDataSetNameFromElement))
                {
                    // A published dataset name given by the caller that conflicts with the
                    // writer's is an error. It is never silently replaced.
                    if (dataSetSubscriptionDescriptor.HasPublishedDataSet)
                    {
                        string publishedDataSetNameFromDescriptor = dataSetSubscriptionDescriptor.PublishedDataSetName;
                        if (publishedDataSetNameFromElement != publishedDataSetNameFromDescriptor)
                        {
                            return new CustomException($"The published dataset \"{publishedDataSetNameFromDescriptor}\" specified in the dataset subscription " +
                                                       $"filter does not match the published dataset \"{publishedDataSetNameFromElement}\" specified " +
                                                       $"for the dataset writer \"{dataSetWriterName}\" in writer group \"{writerGroupName}\" " +
                                                       $"in PubSub connection \"{connectionName}\" in the OPC-UA PubSub configuration.")
                                .SetErrorId("BriviNex.{8FB51078}");
                        }
                    }
                    else
                    {
                        // Use information from the dataset writer element to update the published dataset name in the descriptor.
                        // In the next step (the InternalResolvePublishedDataSet() method), the rest of the published dataset information
                        // (such as: the meta-data) will be taken from the published dataset element.
                        dataSetSubscriptionDescriptor.PublishedDataSetName = publishedDataSetNameFromElement;
                    }
                }

                return null;

            }

            // If only the published dataset is given, with no names at the connection, writer group and dataset writer levels,
            // search the PubSub configuration for dataset writers of the published dataset, and take the names from the selected one.
            if (dataSetSubscriptionDescriptor != null
                && dataSetSubscriptionDescriptor.HasPublishedDataSet
                && dataSetSubscriptionDescriptor.ConnectionDescriptor is { HasName: false }
                && dataSetSubscriptionDescriptor.Filter is { WriterGroupDescriptor: { HasName: false }, DataSetWriterDescriptor: { HasName: false }})
            {
                // Select one of the dataset writers of the published dataset, according to the policy.
                string publishedDataSetName = dataSetSubscriptionDescriptor.PublishedDataSetName;
                // This branch runs only when no connection, group or writer name is given. The
                // names are then taken from one writer chosen by policy, and the filter step later
                // resolves using them.
                UADataSetWriterLocator[] dataSetWriterLocators = pubSubConfiguration.ListDataSetWriterLocators(publishedDataSetName);
                
                // An empty locator list, no eligible writer, or an ambiguous match in strict mode
                // all come back here as an exception.
                Exception? selectErrorException = SelectDataSetWriterLocator(pubSubConfiguration, dataSetWriterLocators, out UADataSetWriterLocator? dataSetWriterLocatorResult);
                
                if (selectErrorException != null)
                {
                    // The selection error is wrapped as the inner exception, so the published
                    // dataset name appears in the outer message.
                    return new CustomException("Could not resolve dataset writer from published dataset \"" + publishedDataSetName + "\" in the OPC-UA PubSub configuration. The inner exception contains more information about the error.", selectErrorException)
                        .SetErrorId("BriviNex.{72EA3F2D}");
                }

                // The locator is never null once selection returned no error.
                dataSetSubscriptionDescriptor.ConnectionDescriptor.Name = dataSetWriterLocatorResult!.PubSubConnectionName;
                dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.Name = dataSetWriterLocatorResult.WriterGroupName;
                dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.Name = dataSetWriterLocatorResult.DataSetWriterName;

                return null;
            }

            // OK, return null (no exception)
            return null;
        }

        /// <summary>
        /// Finds the published dataset element by its name, and takes the meta-data and the filter
        /// information from it.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private static Exception? InternalResolvePublishedDataSet(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // Must obtain the published dataset element to get the meta-data
            string publishedDataSetName = dataSetSubscriptionDescriptor.PublishedDataSetName;
            // The search gives the folder path of the published dataset. A null result means the
            // name is not in the configuration.
            string[]? publishedDataSetFolderNames = pubSubConfiguration.SearchPublishedDataSet(publishedDataSetName);
            UAPublishedDataSetElement? publishedDataSetElement;
            if (publishedDataSetFolderNames == null
                || (publishedDataSetElement = pubSubConfiguration.FindPublishedDataSetElement(publishedDataSetName, publishedDataSetFolderNames!)) == null)
            {
                return new CustomException("Cannot find published dataset \"" + publishedDataSetName + "\" in the OPC-UA PubSub configuration.")
                    .SetErrorId("BriviNex.{03F416E3}");
            }

            // The metadata is copied, so later changes to the descriptor cannot alter the
            // configuration's element.
            dataSetSubscriptionDescriptor.DataSetMetaData = new UADataSetMetaData(publishedDataSetElement.DataSetMetaData);

            // The configured class id replaces the one in the copied metadata only when it is set.
            // An empty id in the element keeps the metadata's own value.
            if (!publishedDataSetElement.DataSetClassId.IsEmpty())
            {
                dataSetSubscriptionDescriptor.DataSetMetaData.DataSetClassId = publishedDataSetElement.DataSetClassId;
            }

            // The published dataset is now resolved, so reset its name in the descriptor.
            dataSetSubscriptionDescriptor.PublishedDataSetName = string.Empty;

            // The source element is read with the name saved above, because the descriptor's name
            // has just been cleared.
            UAPublishedDataSetSourceElement sourceElement = pubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetName, publishedDataSetFolderNames!);
            // The filter is updated from the source element, using the published dataset's
            // definition.
            UASubscribeDataSetFilter.UpdateFromPublishedDataSetSourceElement(dataSetSubscriptionDescriptor.Filter, sourceElement);

            return null;
        }

        /// <summary>
        /// Resolves endpoint descriptor in connection descriptor.
        /// </summary>
        /// <param name="pubSubConfiguration">The PubSub configuration.</param>
        /// <param name="dataSetSubscriptionDescriptor">
        /// An incomplete dataset subscription descriptor that is to be updated as a result of this method.
        /// </param>
        [CanBeNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private static Exception? InternalResolveConnectionDescriptor(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // Must obtain the connection element
            string connectionName = dataSetSubscriptionDescriptor.ConnectionDescriptor.Name;
  
            // The connection is looked up by name. An empty name, possible after symbolic
            // resolution found nothing to fill in, is reported as an unknown connection.
            UAPubSubConnectionElement? connectionElement = pubSubConfiguration.FindConnectionElement(connectionName);
            if (connectionElement == null)
            {
                return new CustomException("Cannot find OPC-UA PubSub connection \"" + connectionName + "\" in the PubSub configuration.")
                    .SetErrorId("BriviNex.{4DCD4BBB}");
            }

            // The descriptor is filled from the connection element, presumably including the
            // transport profile and address that later steps use.
            UADataSetSubscriptionDescriptor.UpdateFromElements(dataSetSubscriptionDescriptor, connectionElement);

            // The connection is now resolved, so reset its name in the descriptor.
            dataSetSubscriptionDescriptor.ConnectionDescriptor.Name = string.Empty;

            return null;
        }

        /// <summary>
        /// Defaults to a fresh parameters object, so ResolutionParameters is non-null until a
        /// caller replaces it.
        /// </summary>
        [NotNull]
        private UAPublisherConfigurationResolutionParameters _resolutionParameters = new UAPublisherConfigurationResolutionParameters();
    }
}
