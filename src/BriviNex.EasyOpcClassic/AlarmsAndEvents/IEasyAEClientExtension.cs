using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Extension methods for the <see cref="IEasyAEClient"/> interface.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class IEasyAEClientExtension
    {
        /// <summary>
        /// Browses the known alarms and events servers.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <returns>
        /// An element collection of found alarms and events servers.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static ServerElementCollection BrowseServers([NotNull] this IEasyAEClient client)
        {
            Always.RequiresNotNull(client, nameof(client));

            // An empty location is passed, which differs from the location overload below: that
            // overload fills in the client's supported technologies, while this call leaves the
            // choice to the client's own two-argument method.
            return client.BrowseServers("");
        }

        /// <summary>
        /// Browses the known alarms and events servers on the specified computer.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="location">
        /// Name of the computer running the servers; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <returns>
        /// An element collection of found alarms and events servers.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>location</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static ServerElementCollection BrowseServers(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(location, nameof(location));

            // The client's SupportedTechnologies are passed explicitly, so which server kinds are
            // listed follows the client configuration and not a fixed default.
            return client.BrowseServers(location, client.SupportedTechnologies);
        }

        /// <summary>
        /// Gets information on the state of a single condition.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <returns>
        /// A condition state object.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> or <b>conditionName</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AEConditionState GetConditionState(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            // An empty attribute ID array means no extra event attributes are requested; only the
            // base condition state comes back.
            return client.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, Array.Empty<long>());
        }

        /// <summary>
        /// Gets the state of a condition.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="attributes">The attributes to query.</param>
        /// <returns>
        /// A condition state object.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> or <b>attributes</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static AEConditionState GetConditionState(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            [NotNull] long[] attributes)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            Always.RequiresNotNull(attributes, nameof(attributes));

            // The attribute IDs are validated here, after the null checks, so an out-of-range ID
            // fails with ArgumentOutOfRangeException before any descriptor is built or the server
            // is contacted.
            AEUtilities.ValidateAttributeIdList(attributes, nameof(attributes));

            return
                client.GetConditionState(new ServerDescriptor(machineName, serverClass),
                    new AENodeDescriptor(qualifiedSourceName), conditionName, attributes);
        }

        /// <summary>
        /// Gets the state of a condition.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <returns>
        /// A condition state object.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AEConditionState GetConditionState(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            // Forwards with an empty attribute list, so the list check in the overload above
            // succeeds without any attribute IDs.
            return GetConditionState(client, machineName, serverClass,
                qualifiedSourceName, conditionName, Array.Empty<long>());
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime">The active time.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> or <b>conditionName</b> or <b>acknowledgerId</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="ArgumentException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            // Only this overload validates activeTime before forwarding. The machine-name
            // overloads pass activeTime on unchecked, and the ticks overloads convert it first and
            // leave checking to the method they call.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            // The cookie must fit the 0 to 4294967295 range (the unsigned 32-bit range) declared
            // on the parameter. A value such as 4294967296 or -1 is rejected here.
            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // An empty string stands in for the omitted comment, so the client always receives a
            // non-null comment.
            client.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, "");
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime">The active time.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <param name="comment">The comment.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> or <b>acknowledgerId</b> or <b>comment</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            client.AcknowledgeCondition(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(qualifiedSourceName), conditionName,
                activeTime, cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime">The active time.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> or <b>acknowledgerId</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // Forwards with an empty comment to the nine-argument overload, which repeats all the
            // null and cookie checks.
            AcknowledgeCondition(client, machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie, acknowledgerId, "");
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTimeTicks">The active time ticks.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> or <b>conditionName</b> or <b>acknowledgerId</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="ArgumentException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            long activeTimeTicks, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // The ticks are converted with FromTicksUtc, so they are read as UTC ticks. The
            // converted value then goes through the DateTime overload, which calls ValidateTime on
            // it.
            AcknowledgeCondition(client, serverDescriptor, sourceDescriptor, conditionName, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.FromTicksUtc(activeTimeTicks), cookie, acknowledgerId);
        }


        /// <summary>
        /// Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server.
        /// Pass in acknowledger ID and comment.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTimeTicks">The active time ticks.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <param name="comment">The comment.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> or <b>conditionName</b> or <b>acknowledgerId</b> or <b>comment</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [System.ComponentModel.Description("Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            long activeTimeTicks, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            // This overload calls the client directly after converting the ticks, so unlike the
            // seven-argument ticks overload the converted time is not passed through ValidateTime.
            client.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName,
                BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.FromTicksUtc(activeTimeTicks), cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTimeTicks">The active time ticks.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <param name="comment">The comment.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> or <b>acknowledgerId</b> or <b>comment</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            long activeTimeTicks, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            // Converts the UTC ticks and goes through the machine-name DateTime overload, which
            // builds the descriptors and checks the cookie again.
            AcknowledgeCondition(client, machineName, serverClass, qualifiedSourceName, conditionName,
                BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.FromTicksUtc(activeTimeTicks), cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Acknowledges a condition in a server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="qualifiedSourceName">The source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTimeTicks">The active time ticks.</param>
        /// <param name="cookie">The cookie.</param>
        /// <param name="acknowledgerId">The acknowledger identifier.</param>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>qualifiedSourceName</b> or <b>conditionName</b> or <b>acknowledgerId</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method uses OPC Alarms and Events protocol, which only contains limited support for
        /// Event and Condition Classes.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static void AcknowledgeCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            long activeTimeTicks, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            AEUtilities.ValidateCookie(cookie, nameof(cookie));

            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));

            // Converts the UTC ticks and goes through the machine-name overload without a comment,
            // which ends up supplying an empty comment.
            AcknowledgeCondition(client, machineName, serverClass, qualifiedSourceName, conditionName,
                BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.FromTicksUtc(activeTimeTicks), cookie, acknowledgerId);
        }

        /// <summary>
        /// Browses the areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="parentNodeDescriptor">The parent area descriptor.</param>
        /// <param name="vendorFilter">The vendor filter string.</param>
        /// <returns>
        /// An element collection of child areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>parentNodeDescriptor</b> or <b>vendorFilter</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // Areas and sources share one browse path and differ only in the filter value passed
            // here.
            return BrowseNodes(client, serverDescriptor, parentNodeDescriptor, vendorFilter, AEBrowseFilter.Areas);
        }

        /// <summary>
        /// Browses the areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="parentNodeDescriptor">The parent area descriptor.</param>
        /// <returns>
        /// An element collection of child areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>parentNodeDescriptor</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));

            return BrowseAreas(client, serverDescriptor, parentNodeDescriptor, "");
        }

        /// <summary>
        /// Browses the root areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <returns>
        /// An element collection of child areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // Casting an empty string to AENodeDescriptor selects the root. Root browsing
            // therefore depends on that conversion treating an empty name as the top of the area
            // tree.
            return BrowseAreas(client, serverDescriptor, (AENodeDescriptor) "");
        }

        /// <summary>
        /// Browses the areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="parentQualifiedName">The qualified parent area name; "" means root.</param>
        /// <param name="vendorFilter">The vendor filter string.</param>
        /// <returns>
        /// An element collection of child areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>parentQualifiedName</b> or <b>vendorFilter</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            return BrowseAreas(client, new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(parentQualifiedName),
                vendorFilter);
        }

        /// <summary>
        /// Browses the areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="parentQualifiedName">The qualified parent area name; "" means root.</param>
        /// <returns>
        /// An element collection of child areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>parentQualifiedName</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));

            return BrowseAreas(client, machineName, serverClass, parentQualifiedName, "");
        }

        /// <summary>
        /// Browses the root areas.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <returns>
        /// An element collection of root areas.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseAreas(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            return BrowseAreas(client, machineName, serverClass, "");
        }

        /// <summary>
        /// Browses the nodes.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="parentNodeDescriptor">The parent node descriptor.</param>
        /// <param name="vendorFilter">The vendor filter string.</param>
        /// <param name="browseFilter">The browse filter.</param>
        /// <returns>
        /// An element collection of child nodes.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>parentNodeDescriptor</b> or <b>vendorFilter</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseNodes(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor,
            [NotNull] string vendorFilter, AEBrowseFilter browseFilter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // The browse filter and the vendor filter are wrapped into a single parameters object.
            // An empty vendorFilter is what the shorter overloads pass to mean no vendor
            // filtering.
            return client.BrowseNodes(serverDescriptor, parentNodeDescriptor, new AEBrowseParameters(browseFilter, vendorFilter));
        }

        /// <summary>
        /// Browses the nodes.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="parentQualifiedName">The qualified parent node name; "" means root.</param>
        /// <param name="browseParameters">The browse parameters object.</param>
        /// <returns>
        /// An element collection of child nodes.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>parentQualifiedName</b> or <b>browseParameters</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseNodes(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            return client.BrowseNodes(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(parentQualifiedName), browseParameters);
        }

        /// <summary>
        /// Browses the sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="parentNodeDescriptor">The parent area descriptor.</param>
        /// <param name="vendorFilter">The vendor filter string.</param>
        /// <returns>
        /// An element collection of child sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>parentNodeDescriptor</b> or <b>vendorFilter</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            // Same path as BrowseAreas, with the filter set to sources.
            return BrowseNodes(client, serverDescriptor, parentNodeDescriptor, vendorFilter, AEBrowseFilter.Sources);
        }

        /// <summary>
        /// Browses the sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="parentNodeDescriptor">The parent area descriptor.</param>
        /// <returns>
        /// An element collection of child sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>parentNodeDescriptor</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));

            return BrowseSources(client, serverDescriptor, parentNodeDescriptor, "");
        }

        /// <summary>
        /// Browses the root sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <returns>
        /// An element collection of root sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // An empty descriptor name selects the root, as in the root-area overload.
            return BrowseSources(client, serverDescriptor, (AENodeDescriptor)"");
        }

        /// <summary>
        /// Browses the sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="parentQualifiedName">The qualified parent area name; "" means root.</param>
        /// <param name="vendorFilter">The vendor filter string.</param>
        /// <returns>
        /// An element collection of child sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>parentQualifiedName</b> or <b>vendorFilter</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            return BrowseSources(client, new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(parentQualifiedName),
                vendorFilter);
        }

        /// <summary>
        /// Browses the sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="parentQualifiedName">The qualified parent area name; "" means root.</param>
        /// <returns>
        /// An element collection of child sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>parentQualifiedName</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string parentQualifiedName)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));

            return BrowseSources(client, machineName, serverClass, parentQualifiedName, "");
        }

        /// <summary>
        /// Browses the root sources.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <returns>
        /// A collection of root sources.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AENodeElementCollection BrowseSources(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            return BrowseSources(client, machineName, serverClass, "");
        }

        /// <summary>
        /// Queries the category conditions.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="categoryId">The category ID.</param>
        /// <returns>
        /// An element collection of conditions.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static AEConditionElementCollection QueryCategoryConditions(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [ValueLimits(0L, 4294967295L)] long categoryId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // The category ID must lie in the 0 to 4294967295 range. An out-of-range ID fails with
            // ArgumentOutOfRangeException before the server is queried.
            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            AECategoryElement element;
            // Category conditions are not fetched by ID. All event categories of every event type
            // are queried and the ID is looked up in the result, so each call makes a full
            // category query against the server.
            if (!QueryEventCategories(client, serverDescriptor).TryGetValue(categoryId, out element))
            {
                // An ID that passes the range check but is absent from the server's category list
                // is reported as an OpcException, not as an argument exception. The error ID
                // string keeps this failure distinct from the matching one in
                // QueryCategoryAttributes.
                throw OpcException.Create(new OpcResultException(Resource1.ExceptionMessage_UnknownEventCategoryId).SetErrorId("BriviNex.{B5D0A138}"));
            }

            return element.ConditionElements;
        }

        /// <summary>
        /// Queries the category conditions.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="categoryId">The category ID.</param>
        /// <returns>
        /// An element collection of conditions.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static AEConditionElementCollection QueryCategoryConditions(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [ValueLimits(0L, 4294967295L)] long categoryId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            return QueryCategoryConditions(client, new ServerDescriptor(machineName, serverClass), categoryId);
        }

        /// <summary>
        /// Queries the event categories recognized by the server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <returns>
        /// An element collection of event categories.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AECategoryElementCollection QueryEventCategories(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // AEEventTypes.All is cast to AEEventType so that categories of every event type are
            // returned. The category lookups above depend on this to find any category ID.
            return client.QueryEventCategories(serverDescriptor, (AEEventType)AEEventTypes.All);
        }

        /// <summary>
        /// Queries the event categories recognized by the server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="eventTypes">The event types that to be listed. </param>
        /// <returns>
        /// An element collection of event categories.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>eventTypes</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AECategoryElementCollection QueryEventCategories(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] AEEventType eventTypes)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            // AEEventType is checked for null, so it is a reference type. A null value is rejected
            // before the server is queried.
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            return client.QueryEventCategories(new ServerDescriptor(machineName, serverClass), eventTypes);
        }

        /// <summary>
        /// Queries the event categories recognized by the server.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <returns>
        /// An element collection of event categories.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static AECategoryElementCollection QueryEventCategories(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            // Same all-types default as the descriptor overload, so both overloads without an
            // event-type argument list the same set.
            return client.QueryEventCategories(new ServerDescriptor(machineName, serverClass), (AEEventType)AEEventTypes.All);
        }

        /// <summary>
        /// Queries the source conditions.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="sourceNodeDescriptor">The descriptor of the source node.</param>
        /// <returns>
        /// An element collection of conditions.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>sourceNodeDescriptor</b> is a null reference.</exception>
        /// <exception cref="ArgumentException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(OpcException))]
        public static AEConditionElementCollection QuerySourceConditions(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] AENodeDescriptor sourceNodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // Beyond a non-null descriptor, its QualifiedName must also be set. This condition
            // uses Requires rather than RequiresNotNull, so it fails with ArgumentException, as
            // documented, not ArgumentNullException.
            Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

            return client.QuerySourceConditions(new ServerDescriptor(machineName, serverClass), sourceNodeDescriptor);
        }

        /// <summary>
        /// Queries the category attributes.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="categoryId">The category ID.</param>
        /// <returns>
        /// An element collection of attributes.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static AEAttributeElementCollection QueryCategoryAttributes(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [ValueLimits(0L, 4294967295L)] long categoryId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            AECategoryElement element;
            // Same lookup as in QueryCategoryConditions: the whole category collection is queried
            // with all event types, and the attributes of the one matching category are returned.
            if (!QueryEventCategories(client, serverDescriptor).TryGetValue(categoryId, out element))
            {
                // Uses its own error ID, unlike the one in QueryCategoryConditions, so the two
                // unknown-category failures can be told apart.
                throw OpcException.Create(new OpcResultException(Resource1.ExceptionMessage_UnknownEventCategoryId).SetErrorId("BriviNex.{F59D2499}"));
            }

            return element.AttributeElements;
        }

        /// <summary>
        /// Queries the category attributes.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="categoryId">The category ID.</param>
        /// <returns>
        /// An element collection of attributes.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        /// <exception cref="OpcException">An OPC-specific exception.</exception>
        /// <remarks>
        /// This method may synchronously spend a considerable amount of time. It is usually best to call this method from a thread separate from the user-interface
        /// thread, in order to achieve maximum responsiveness of the user interface while this method works, and then marshal the response back to the user-interface
        /// thread for showing the result.
        /// </remarks>
        [ItemNotNull] [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static AEAttributeElementCollection QueryCategoryAttributes(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [ValueLimits(0L, 4294967295L)] long categoryId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            return QueryCategoryAttributes(client, new ServerDescriptor(machineName, serverClass), categoryId);
        }

        /// <summary>
        /// Subscribe to OPC events. Use subscription arguments.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="arguments">The subscription arguments.</param>
        /// <param name="callback">The callback method.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>arguments</b> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] AEEventsSubscriptionArguments arguments,
            [CanBeNull] EasyAENotificationEventHandler callback)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // A null callback is allowed. The arguments are wrapped together with the callback,
            // and a null callback leaves delivery to the client's event or pull mechanism.
            return client.SubscribeEvents(new EasyAEEventsSubscriptionArguments(arguments, callback));
        }

        /// <summary>
        /// Subscribe to OPC events. Specify server descriptor and subscription parameters objects, "refresh when active" flag, and a callback method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="subscriptionParameters">The subscription parameters object.</param>
        /// <param name="refreshWhenActive">The refresh when active.</param>
        /// <param name="callback">The callback method.</param>
        /// <param name="state">The client state.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>subscriptionParameters</b> is a null reference.</exception>
        [System.ComponentModel.Description("Subscribe to OPC events. Specify server descriptor and subscription parameters objects, \"refresh when active\" flag, and a callback method.")]
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            return client.SubscribeEvents(new EasyAEEventsSubscriptionArguments(serverDescriptor, subscriptionParameters,
                refreshWhenActive, callback, state));
        }

        /// <summary>
        /// Subscribe to OPC events. Uses server descriptor for specifying the OPC server. Client state-based method, only requires a notification rate.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [ValueLimits(-1, int.MaxValue)] int notificationRate)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));

            // The rate must lie between -1 and int.MaxValue, per the value limits on the
            // parameter. It is checked before any subscription arguments are built.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // The (object) cast picks the overload that takes a state, not the one that takes a
            // callback, since a bare null would match both.
            return SubscribeEvents(client, serverDescriptor, sourceDescriptor, notificationRate, (object)null);
        }

        /// <summary>
        /// Subscribe to OPC events. Uses server descriptor for specifying the OPC server. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>sourceDescriptor</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [ValueLimits(-1, int.MaxValue)] int notificationRate, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // A callback of null is passed explicitly, so notifications for this subscription are
            // never routed to a per-call handler.
            return client.SubscribeEvents(
                new AEEventsSubscriptionArguments(serverDescriptor, sourceDescriptor, notificationRate, state),
                null);
        }

        /// <summary>
        /// Subscribe to OPC events. Uses server descriptor for specifying the OPC server. Only requires subscription parameters. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="serverDescriptor">The descriptor of the server.</param>
        /// <param name="subscriptionParameters">The subscription parameters object.</param>
        /// <param name="refreshWhenActive">The refresh when active.</param>
        /// <param name="state">The client state.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>serverDescriptor</b> or <b>subscriptionParameters</b> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeEvents([NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            [CanBeNull] object state)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            // Passes a null callback together with the state to the callback-taking overload.
            return SubscribeEvents(client, serverDescriptor, subscriptionParameters,
                refreshWhenActive, null, state);
        }

        /// <summary>
        /// Subscribe to OPC events. Full set of values-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="callback">The callback method.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <param name="active">A value indicating whether the subscription is active.</param>
        /// <param name="refreshWhenActive">Whether refresh should be done when activating.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active, bool refreshWhenActive)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));
            // Every value in the dictionary must be non-null as well as the dictionary itself, so
            // one null attribute set rejects the whole call.
            Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // The active flag, rate, filter and attribute sets are packed into subscription
            // parameters, while refreshWhenActive, the callback and the state travel separately.
            return client.SubscribeEvents(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, callback,
                state);
        }

        /// <summary>
        /// Subscribe to OPC events. Full set of values-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <param name="active">A value indicating whether the subscription is active.</param>
        /// <param name="refreshWhenActive">Whether refresh should be done when activating.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active, bool refreshWhenActive)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));
            Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            return client.SubscribeEvents(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, null, state);
        }

        /// <summary>
        /// Subscribe to OPC events. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <param name="active">A value indicating whether the subscription is active.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));
            Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // Fills in refreshWhenActive as true, so a subscription made through this overload is
            // refreshed when activated.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, active, true);
        }

        /// <summary>
        /// Subscribe to OPC events. Active subscription, client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));
            Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            // Fills in active as true, giving an active subscription with refresh on activation.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, true);
        }

        /// <summary>
        /// Subscribe to OPC events. Only uses subscription filter. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));

            // An empty attribute dictionary means no extra attributes are returned for any
            // category.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, state, filter, AEAttributeSetDictionary.Empty);
        }

        /// <summary>
        /// Subscribe to OPC events. Only uses notification rate. Callback is specified as an argument to this method. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="callback">The callback method.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // A fresh AESubscriptionFilter instance is used here, whereas the state overload uses
            // AESubscriptionFilter.Empty. The null state together with the callback argument makes
            // this call resolve to the private callback overload.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, callback, null, new AESubscriptionFilter());
        }

        /// <summary>
        /// Subscribe to OPC events. Only uses notification rate. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="state">The client state.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] object state)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Uses the shared empty filter, so no filtering criteria are applied.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, state, AESubscriptionFilter.Empty);
        }

        /// <summary>
        /// Subscribe to OPC events. Only uses notification rate.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // The cast to the handler type routes this call to the callback overload, not the one
            // that takes a state object.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null);
        }

        /// <summary>
        /// Changes an existing event subscription.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="handle">The server handle.</param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="filter">The filter object.</param>
        /// <exception cref="ArgumentException"><b>client</b> doesn't contain a subscription associated with <b>handle</b>.</exception>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>filter</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><b>notificationRate</b> or <b>filter</b> has an invalid value.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeEventSubscription(
            [NotNull] this IEasyAEClient client, int handle,
            [ValueLimits(-1, int.MaxValue)] int notificationRate, [NotNull] AESubscriptionFilter filter)
        {
            Always.RequiresNotNull(client, nameof(client));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            Always.RequiresNotNull(filter, nameof(filter));

            // The fourth argument is always true here. What that flag controls is decided by the
            // client method, which is not shown.
            client.ChangeEventSubscription(handle, notificationRate, filter, true);
        }

        /// <summary>
        /// Changes an existing event subscription.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="handle">The server handle.</param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <exception cref="ArgumentException"><b>client</b> doesn't contain a subscription associated with <b>handle</b>.</exception>
        /// <exception cref="ArgumentNullException"><b>client</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><b>notificationRate</b> has an invalid value.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeEventSubscription([NotNull] this IEasyAEClient client, int handle,
            [ValueLimits(-1, int.MaxValue)] int notificationRate)
        {
            Always.RequiresNotNull(client, nameof(client));

            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Changing only the rate resets the filter to AESubscriptionFilter.Empty and discards
            // whatever filter the subscription had before.
            ChangeEventSubscription(client, handle, notificationRate, AESubscriptionFilter.Empty);
        }

        /// <summary>
        /// Subscribe to OPC events. Full set of values-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="callback">The callback method.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <param name="active">A value indicating whether the subscription is active.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [ValueLimits(-1, int.MaxValue)] int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state, [NotNull] AESubscriptionFilter filter,
            [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
        {
            // The private overloads skip the null checks and check only the rate. Null arguments
            // are caught further down the chain, in the public overloads this eventually reaches.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Fills in refreshWhenActive as true and forwards to the public overload that takes
            // every argument.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory,
                active, true);
        }

        /// <summary>
        /// Subscribe to OPC events. Active subscription. Full set of values-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="callback">The callback method.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <param name="returnedAttributesByCategory">The attribute lists by category.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> or <b>returnedAttributesByCategory</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [ValueLimits(-1, int.MaxValue)] int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state, [NotNull] AESubscriptionFilter filter,
            [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Fills in active as true.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory, true);
        }

        /// <summary>
        /// Subscribe to OPC events. Only uses subscription filter. Client state-based method.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="machineName">
        /// Name of the computer running the OPC server; <b>null</b> (<b>Nothing</b> in Visual Basic) means the local computer.
        /// Can be specified either as a UNC name (\\computer) or as a DNS name (computer.domain.com or computer in case of local domain).
        /// </param>
        /// <param name="serverClass">
        /// The OPC class
        /// of the server, such as "BriviNex.KitServer.2".
        /// </param>
        /// <param name="notificationRate">The notification rate.</param>
        /// <param name="callback">The callback method.</param>
        /// <param name="state">The client state.</param>
        /// <param name="filter">The filter object.</param>
        /// <returns>
        /// A server handle of the object just added.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> or <b>machineName</b> or <b>serverClass</b> or <b>filter</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An argument has an invalid value.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private static int SubscribeEvents(
            [NotNull] this IEasyAEClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [ValueLimits(-1, int.MaxValue)] int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Fills in an empty attribute dictionary.
            return SubscribeEvents(client, machineName, serverClass, notificationRate, callback, state, filter, AEAttributeSetDictionary.Empty);
        }

        /// <summary>
        /// Attempts to pull an OPC event subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="millisecondsTimeout">Time to wait in milliseconds.</param>
        /// <returns>
        /// A notification.
        /// </returns>
        /// <exception cref="ArgumentNullException"><b>client</b> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><b>millisecondsTimeout</b> is less than -1.</exception>
        [CanBeNull]
        [System.ComponentModel.Description("Attempts to pull an OPC event subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static EasyAENotificationEventArgs PullNotification([NotNull] this IEasyAEClient client,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            // The timeout is checked before the client is touched, so -1 (the rest of the int
            // range as well, per the value limits) is accepted and anything below -1 fails with
            // ArgumentOutOfRangeException instead of reaching the pull.
            Always.Requires<ArgumentOutOfRangeException>(BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                    nameof(millisecondsTimeout));

            // Asks for at most one notification and passes the timeout straight through, so one
            // pull waits no longer than a single-item pull would. A null array means nothing
            // arrived within the timeout, and it is passed on as a null result rather than an
            // exception.
            EasyAENotificationEventArgs[] arguments = client.PullMultipleNotifications(1, millisecondsTimeout);
            if (arguments == null)
                return null;

            // Index 0 is read only when the array is non-null. An empty, non-null array would
            // throw IndexOutOfRangeException here, so this relies on the pull returning either
            // null or at least one element.
            return arguments[0];
        }
    }
}
