using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using DiagUtilities = BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Provides extension methods for <see cref="IEasyAEClient"/> interface.
    /// </summary>
    /// <remarks>
    /// These methods provide many alternative ways for specifying optional parameters.
    /// <para>
    /// For the documentation of this class, see the <see cref="IEasyAEClient"/> interface.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [ExceptionContractVerification(true)]
    public static class IEasyAEClientExtension
    {
        #region Browsing for servers

        /// <summary>
        /// Browses for OPC servers on the local computer.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <returns>List of identifiers (descriptors) of servers that were found.</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static ServerElementCollection BrowseServers([NotNull] this IEasyAEClient client)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));

            // An empty location means the local computer.
            return client.BrowseServers(String.Empty);
        }

        /// <summary>
        /// Browses for OPC servers in a given location.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="location">Location of the server (computer name).</param>
        /// <returns>List of identifiers (descriptors) of servers that were found.</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> or <paramref name="location"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static ServerElementCollection BrowseServers([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(LocationValueDomain))][NotNull] string location)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(location, nameof(location));

            // Browses only the technologies the client reports as supported, read at call time.
            return client.BrowseServers(location, client.SupportedTechnologies);
        }

        #endregion

        #region Getting Condition State Information

        /// <summary>
        /// Returns condition state information.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="sourceDescriptor">Source descriptor.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <returns>Condition state information.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static AEConditionState GetConditionState([NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));

            // An empty attribute array asks for all attributes to be refreshed, not for none of
            // them.
            long[] attributes = { };
            return client.GetConditionState(serverDescriptor, sourceDescriptor,
                conditionName, attributes);
        }

        /// <summary>
        /// Returns condition state information.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="qualifiedSourceName">Qualified name (string) that specifies an item in the address space of the server to act as the source of the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="attributes">Array with attributes to query, or empty array to refresh all attributes.</param>
        /// <returns>Condition state information.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static AEConditionState GetConditionState([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName, [NotNull] long[] attributes)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));
            DiagUtilities.Always.RequiresNotNull(attributes, nameof(attributes));

            return client.GetConditionState(new ServerDescriptor(machineName, serverClass),
                new AENodeDescriptor(qualifiedSourceName), conditionName, attributes);
        }

        /// <summary>
        /// Returns condition state information.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="qualifiedSourceName">Qualified name (string) that specifies an item in the address space of the server to act as the source of the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <returns>Condition state information.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static AEConditionState GetConditionState([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));

            // An empty array here means all attributes, the same default as the descriptor
            // overload.
            return client.GetConditionState(machineName, serverClass, qualifiedSourceName, conditionName,
                new long[] { });
        }

        #endregion

        #region Acknowledging a Condition

        /// <summary>
        /// Acknowledges a condition.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="sourceDescriptor">Source descriptor.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="activeTime">Active time of the condition to be acknowledged.</param>
        /// <param name="cookie">Cookie contained in event notification.</param>
        /// <param name="acknowledgerId">Identifier of the acknowledger.</param>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="activeTime"/> is not valid.</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));
            // The active time is validated before the acknowledger id is checked, so an invalid
            // time wins over a null id when both are wrong.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            DiagUtilities.Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // Acknowledges with an empty comment; the comment is passed as an empty string, never
            // null.
            client.AcknowledgeCondition(serverDescriptor, sourceDescriptor,
                conditionName, activeTime, cookie, acknowledgerId, String.Empty);
        }

        /// <summary>
        /// Acknowledges a condition.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="qualifiedSourceName">Qualified name (string) that specifies an item in the address space of the server to act as the source of the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="activeTime">Active time of the condition to be acknowledged.</param>
        /// <param name="cookie">Cookie contained in event notification.</param>
        /// <param name="acknowledgerId">Identifier of the acknowledger.</param>
        /// <param name="comment">Comment to be sent to the server upon acknowledgement.</param>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="activeTime"/> is not valid.</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));
            DiagUtilities.Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            DiagUtilities.Always.RequiresNotNull(comment, nameof(comment));

            // This overload does not validate activeTime itself; the descriptor-based overload it
            // reaches does.
            client.AcknowledgeCondition(new ServerDescriptor(machineName, serverClass),
                new AENodeDescriptor(qualifiedSourceName),
                conditionName, activeTime, cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Acknowledges a condition.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="qualifiedSourceName">Qualified name (string) that specifies an item in the address space of the server to act as the source of the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="activeTime">Active time of the condition to be acknowledged.</param>
        /// <param name="cookie">Cookie contained in event notification.</param>
        /// <param name="acknowledgerId">Identifier of the acknowledger.</param>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="activeTime"/> is not valid.</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            DiagUtilities.Always.RequiresNotNull(conditionName, nameof(conditionName));
            DiagUtilities.Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // Supplies an empty comment and forwards to the string-based overload, which builds
            // the descriptors.
            client.AcknowledgeCondition(machineName, serverClass,
                qualifiedSourceName, conditionName, activeTime, cookie, acknowledgerId, String.Empty);
        }

        #endregion

        #region Browse (hierarchical address space)

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="vendorFilter">OPC browser vendor filter, or an empty string.</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            DiagUtilities.Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // Fixes the browse filter to areas; the vendor filter passes through unchanged.
            return client.BrowseNodes(serverDescriptor,
                parentNodeDescriptor, vendorFilter, AEBrowseFilter.Areas);
        }

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server).
        /// There is no vendor filter applied.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the node to browse under. (Empty string to use the root.)</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));

            // An empty vendor filter means no vendor filtering.
            return client.BrowseAreas(serverDescriptor, parentNodeDescriptor,
                String.Empty);
        }

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server) starting at the server root.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // An empty qualified name, converted to a descriptor, means the server root.
            return client.BrowseAreas(serverDescriptor, (AENodeDescriptor)String.Empty);
        }

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="parentQualifiedName">Qualified name of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="vendorFilter">OPC browser vendor filter, or an empty string.</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            DiagUtilities.Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            return client.BrowseAreas(new ServerDescriptor(machineName, serverClass),
                new AENodeDescriptor(parentQualifiedName), vendorFilter);
        }

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server).
        /// There is no vendor filter applied.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="parentQualifiedName">Qualified name of the node to browse under. (Empty string to use the root.)</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));

            // Defaults to no vendor filter.
            return client.BrowseAreas(machineName, serverClass, parentQualifiedName,
                String.Empty);
        }

        /// <summary>
        /// Browses for areas of the event source (for a selected OPC Alarms &amp; Events server) starting at the server root.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <returns>Collection of area elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseAreas([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));

            // An empty parent name starts at the server root.
            return client.BrowseAreas(machineName, serverClass, String.Empty);
        }

        /// <summary>
        /// Browses for nodes of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="vendorFilter">OPC browser vendor filter, or an empty string.</param>
        /// <param name="browseFilter">What nodes are returned.</param>
        /// <returns>Collection of nodes meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseNodes([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter, AEBrowseFilter browseFilter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            DiagUtilities.Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // Packs the filter and vendor filter into one parameters object so that every node
            // browse goes through the same client call.
            return client.BrowseNodes(serverDescriptor, parentNodeDescriptor, new AEBrowseParameters(browseFilter, vendorFilter));
        }

        /// <summary>
        /// Browses for nodes of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="parentQualifiedName">Qualified name of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="browseParameters">Browse parameters.</param>
        /// <returns>Collection of nodes meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseNodes([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] AEBrowseParameters browseParameters)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            DiagUtilities.Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            return client.BrowseNodes(new ServerDescriptor(machineName, serverClass),
                new AENodeDescriptor(parentQualifiedName), browseParameters);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="vendorFilter">OPC browser vendor filter, or an empty string.</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            DiagUtilities.Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // Fixes the browse filter to sources; otherwise this is the same path as BrowseAreas.
            return client.BrowseNodes(serverDescriptor,
                parentNodeDescriptor, vendorFilter, AEBrowseFilter.Sources);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server).
        /// There is no vendor filter applied.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the node to browse under. (Empty string to use the root.)</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));

            // An empty vendor filter means no vendor filtering.
            return client.BrowseSources(serverDescriptor, parentNodeDescriptor,
                String.Empty);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server) starting at the server root.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // An empty descriptor means the server root.
            return client.BrowseSources(serverDescriptor, (AENodeDescriptor)String.Empty);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server).
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="parentQualifiedName">Qualified name of the node to browse under. (Empty string to use the root.)</param>
        /// <param name="vendorFilter">OPC browser vendor filter, or an empty string.</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            DiagUtilities.Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            return client.BrowseSources(new ServerDescriptor(machineName, serverClass),
                new AENodeDescriptor(parentQualifiedName), vendorFilter);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server).
        /// There is no vendor filter applied.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="parentQualifiedName">Qualified name of the node to browse under. (Empty string to use the root.)</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));

            // Defaults to no vendor filter.
            return client.BrowseSources(machineName, serverClass, parentQualifiedName,
                String.Empty);
        }

        /// <summary>
        /// Browses for sources of the event source (for a selected OPC Alarms &amp; Events server) starting at the server root.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <returns>Collection of source elements meeting the filtering criteria.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AENodeElementCollection BrowseSources([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));

            // An empty parent name starts at the server root.
            return client.BrowseSources(machineName, serverClass, String.Empty);
        }

        #endregion

        #region Query Event Categories

        /// <summary>
        /// Asks for information about the event categories supported by the server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="categoryId">Category identifier.</param>
        /// <returns>List of condition elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="categoryId"/> argument is not a valid category identifier.
        /// (It has to be non-negative.)</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AEConditionElementCollection QueryCategoryConditions([NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, long categoryId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // Negative ids are rejected before any server round trip is made.
            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            // Fetches every category of every event type, since the parameterless overload passes
            // AEEventTypes.All, and then looks up the id. A non-negative id the server does not
            // report surfaces as an OpcException, not as an argument error.
            if (!client.QueryEventCategories(serverDescriptor).TryGetValue(categoryId, out var categoryElement))
            {
                // The category id passed validation, so an unknown id here counts as a server-side
                // result, not a caller fault.
                throw OpcException.Create(new OpcResultException(Resource1.ExceptionMessage_UnknownEventCategoryId));
            }

            // Only the condition elements of the matched category are returned; its other data is
            // dropped.
            return categoryElement.ConditionElements;
        }

        /// <summary>
        /// Asks for information about the event categories supported by the server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="categoryId">Category identifier.</param>
        /// <returns>List of condition elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="categoryId"/> argument is not a valid category identifier.
        /// (It has to be non-negative.)</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AEConditionElementCollection QueryCategoryConditions([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass, long categoryId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));

            // categoryId is not checked here; the descriptor overload validates it.
            return client.QueryCategoryConditions(new ServerDescriptor(machineName, serverClass), categoryId);
        }

        /// <summary>
        /// Asks for information about the event categories supported by the server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>List of category elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AECategoryElementCollection QueryEventCategories([NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // Asks for all event types. The cast is needed because the flags value is declared
            // with a different type from the parameter.
            return client.QueryEventCategories(serverDescriptor, (AEEventType)AEEventTypes.All);
        }

        /// <summary>
        /// Asks for information about the event categories supported by the server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="eventTypes">Event types.</param>
        /// <returns>List of category elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AECategoryElementCollection QueryEventCategories([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass, [NotNull] AEEventType eventTypes)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            return client.QueryEventCategories(new ServerDescriptor(machineName, serverClass), eventTypes);
        }

        /// <summary>
        /// Asks for information about the event categories supported by the server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <returns>List of category elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AECategoryElementCollection QueryEventCategories([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));

            // All event types, the same default as the descriptor overload.
            return client.QueryEventCategories(new ServerDescriptor(machineName, serverClass), (AEEventType)AEEventTypes.All);
        }

        #endregion

        #region Query Source Conditions

        /// <summary>
        /// Asks for a list of supported condition names for a given source on a particular OPC Alarms &amp; Events server.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="sourceNodeDescriptor">Source node descriptor.</param>
        /// <returns>List of condition elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AEConditionElementCollection QuerySourceConditions([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] AENodeDescriptor sourceNodeDescriptor)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            DiagUtilities.Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // ReSharper disable once UseNullPropagation
            DiagUtilities.Always.Requires(sourceNodeDescriptor.QualifiedName != null);

            return client.QuerySourceConditions(new ServerDescriptor(machineName, serverClass), sourceNodeDescriptor);
        }

        #endregion

        #region Query Category Attributes

        /// <summary>
        /// Asks for the list of supported attributes for a given category.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="categoryId">Category identifier.</param>
        /// <returns>List of attribute elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AEAttributeElementCollection QueryCategoryAttributes([NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, long categoryId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // Negative ids are rejected before the server is queried.
            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            // Same lookup as in QueryCategoryConditions. The full category list is fetched on
            // every call, with no caching in this method.
            if (!client.QueryEventCategories(serverDescriptor).TryGetValue(categoryId, out var categoryElement))
            {
                throw OpcException.Create(new OpcResultException(Resource1.ExceptionMessage_UnknownEventCategoryId));
            }

            // Returns the attribute elements of the matched category only.
            return categoryElement.AttributeElements;
        }

        /// <summary>
        /// Asks for the list of supported attributes for a given category.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="categoryId">Category identifier.</param>
        /// <returns>List of attribute elements.</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        [ElementsNotNull]
        [NotNull]
        public static AEAttributeElementCollection QueryCategoryAttributes([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass, long categoryId)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));

            // categoryId is validated by the descriptor overload it calls.
            return client.QueryCategoryAttributes(new ServerDescriptor(machineName, serverClass), categoryId);
        }

        #endregion

        #region Event Subscription

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">EasyOPC client object.</param>
        /// <param name="arguments">Extended subscription arguments.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> argument is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [NotNull] AEEventsSubscriptionArguments arguments, [CanBeNull] EasyAENotificationEventHandler callback)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(arguments, nameof(arguments));

            // Wraps the arguments together with the callback; a null callback is allowed.
            return client.SubscribeEvents(new EasyAEEventsSubscriptionArguments(arguments, callback));
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="refreshWhenActive">True to receive additional event notifications immediately after an acknowledgement of a condition.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        [Description("Subscribe to OPC events. Specify server descriptor and subscription parameters objects, \"refresh when active\" flag, and a callback method.")]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            return client.SubscribeEvents(new EasyAEEventsSubscriptionArguments(serverDescriptor,
                subscriptionParameters, refreshWhenActive, callback, state));
        }

        /// <summary>
        /// Subscribes to OPC events for a particular source.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="sourceDescriptor">Source descriptor.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, int notificationRate)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // The cast to object picks the overload that takes a state, not the one that takes a
            // callback.
            return client.SubscribeEvents(serverDescriptor, sourceDescriptor, notificationRate, (object)null);
        }

        /// <summary>
        /// Subscribes to OPC events for a particular source.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="sourceDescriptor">Source descriptor.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, int notificationRate, [CanBeNull] object state)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            var subscriptionArguments = new AEEventsSubscriptionArguments(serverDescriptor, sourceDescriptor,
                notificationRate, state);
            // No callback is attached, so notifications come only through the client's own
            // delivery path, for example pulling.
            return client.SubscribeEvents(subscriptionArguments, null);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="refreshWhenActive">True to receive additional event notifications immediately after an acknowledgement of a condition.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive, [CanBeNull] object state)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            DiagUtilities.Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            // A null callback, state only.
            return client.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, null, state);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <param name="active"><b>True</b> to activate subscription.</param>
        /// <param name="refreshWhenActive"><b>True</b> to refresh condition events when entering the <i>Active</i> state.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active, bool refreshWhenActive)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));
            // Rejects a null dictionary and also any null element inside it.
            DiagUtilities.Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // The filter, rate and attributes are combined into subscription parameters. The
            // active flag comes before the rate in that constructor.
            return client.SubscribeEvents(
                new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory),
                refreshWhenActive, callback, state);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <param name="active"><b>True</b> to activate subscription.</param>
        /// <param name="refreshWhenActive"><b>True</b> to refresh condition events when entering the <i>Active</i> state.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active, bool refreshWhenActive)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));
            DiagUtilities.Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // The cast to the handler type picks the overload that takes a callback and avoids
            // binding null to state.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, state,
                filter, returnedAttributesByCategory, active, refreshWhenActive);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <param name="active"><b>True</b> to activate subscription.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));
            DiagUtilities.Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // refreshWhenActive defaults to true.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, state, filter,
                returnedAttributesByCategory, active, true);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));
            DiagUtilities.Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // active defaults to true.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, state, filter,
                returnedAttributesByCategory, true);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));

            // No returned attributes are requested for any category.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, state, filter, AEAttributeSetDictionary.Empty);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/>, <paramref name="machineName"/>,
        /// or <paramref name="serverClass"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="notificationRate"/> argument is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // A new filter with no restrictions is used, since none is given. This reaches the
            // private overload chain.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, callback, null,
                new AESubscriptionFilter());
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/>, <paramref name="machineName"/>,
        /// or <paramref name="serverClass"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="notificationRate"/> argument is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] object state)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // The empty filter means no category restriction.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, state, AESubscriptionFilter.Empty);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentNullException">Method argument <paramref name="client"/>, <paramref name="machineName"/>,
        /// or <paramref name="serverClass"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="notificationRate"/> argument is not valid.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            DiagUtilities.Always.RequiresNotNull(machineName, nameof(machineName));
            DiagUtilities.Always.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // The cast selects the callback overload, so the subscription has no callback and no
            // state.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null);
        }

        /// <summary>
        /// Changes the parameters of an existing event subscription.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="handle">Subscription handle.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">At least one of the method arguments is not valid.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeEventSubscription([NotNull] this IEasyAEClient client, int handle, int notificationRate,
            [NotNull] AESubscriptionFilter filter)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            DiagUtilities.Always.RequiresNotNull(filter, nameof(filter));

            // The fourth argument is passed as true, which keeps the subscription active.
            client.ChangeEventSubscription(handle, notificationRate, filter, true);
        }

        /// <summary>
        /// Changes the parameters of an existing event subscription.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="handle">Subscription handle.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <exception cref="ArgumentException">At least one of the method arguments is not valid.</exception>
        /// <exception cref="ArgumentNullException">At least one of the method arguments is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="ArgumentOutOfRangeException">At least one of the method arguments is not valid.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeEventSubscription([NotNull] this IEasyAEClient client, int handle, int notificationRate)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Changing with an empty filter removes any category restriction that was set earlier.
            client.ChangeEventSubscription(handle, notificationRate, AESubscriptionFilter.Empty);
        }

        #endregion

        #region General Support Code

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <param name="active"><b>True</b> to activate subscription.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
        {
            // Private helper: the public callers have already checked for nulls, so only the rate
            // is checked again. refreshWhenActive is set to true.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            return client.SubscribeEvents(machineName, serverClass, notificationRate, callback, state, filter,
                returnedAttributesByCategory, active, true);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <param name="returnedAttributesByCategory">Returned attributes by category.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [ElementsNotNull][NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // active defaults to true.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, callback, state, filter,
                returnedAttributesByCategory, true);
        }

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="client">OPC client object.</param>
        /// <param name="machineName">Name of the computer (server) on which the OPC server for AE DA 1.x is running.
        /// (You can use NetBIOS name, DNS name, UNC or IP address.)</param>
        /// <param name="serverClass">ProgID for Data Access 1.x server.</param>
        /// <param name="notificationRate">Notification rate.</param>
        /// <param name="callback">Delegate to be called when client-side event notification has occurred.</param>
        /// <param name="state">State object to be passed back to the caller's callback delegate.</param>
        /// <param name="filter">Event categories filter.</param>
        /// <returns>The handle which you can later use to unsubscribe (subscription id).</returns>
        /// <exception cref="ArgumentOutOfRangeException">Method argument <paramref name="notificationRate"/> is not valid.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents([NotNull] this IEasyAEClient client,
            [ValueDomain(typeof(MachineNameValueDomain))][NotNull] string machineName, [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // No returned attributes are requested for any category.
            return client.SubscribeEvents(machineName, serverClass, notificationRate, callback, state, filter,
                AEAttributeSetDictionary.Empty);
        }

        #endregion

        #region Pulling a Notification

        /// <summary>
        /// Attempts to pull an OPC event subscribed to by the
        /// <see cref="SubscribeEvents(IEasyAEClient, AEEventsSubscriptionArguments, EasyAENotificationEventHandler)">SubscribeEvents</see> method. Returns refresh or standard event notifications.
        /// </summary>
        /// <param name="client">EasyOPC client object.</param>
        /// <param name="millisecondsTimeout">The time in milliseconds to wait.</param>
        /// <returns>Event notification. <b>Null</b> (<b>Nothing</b> in Visual Basic) is returned when time-out was reached.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [CanBeNull]
        [Description("Attempts to pull an OPC event subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
        public static EasyAENotificationEventArgs PullNotification([NotNull] this IEasyAEClient client, int millisecondsTimeout)
        {
            DiagUtilities.Always.RequiresNotNull(client, nameof(client));
            // The timeout is checked before touching the client, so an invalid value fails with
            // ArgumentOutOfRangeException and nothing is dequeued.
            DiagUtilities.Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            // Asks for at most one queued notification; the null-conditional turns a null result
            // into a null return, which callers read as a time-out. An empty array is not guarded
            // here, so indexing it would throw instead of returning null.
            return client.PullMultipleNotifications(1, millisecondsTimeout)?[0];
        }

        #endregion
    }
}
