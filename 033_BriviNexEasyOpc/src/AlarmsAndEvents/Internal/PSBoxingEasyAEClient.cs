/*
 * Adds a preparation step in front of the A&E client operations that take a server descriptor or a
 * technology selection, then passes each call unchanged to an inner client through
 * ForwardingEasyAEClient. Each override first checks its arguments, then calls
 * OpcPSBoxing.AssureBoxing if the inner client reported COM support, and only then calls the base
 * method. The technology set is read once in the constructor and kept in a field. No other state
 * is shared, and the calls need no particular order.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.Internal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    [ComVisible(false)]
    [DisplayName("Proxy-stub Boxing Easy OPC-A&E Client")]
    [SupportedOSPlatform("windows")]
    public class PSBoxingEasyAEClient : ForwardingEasyAEClient
    {
        #region Construction

        /// <summary>
        /// The inner client is checked for null before it reaches the base constructor. Its
        /// SupportedTechnologies value is copied here, so a later change on the inner client does
        /// not change whether the boxing step runs.
        /// </summary>
        public PSBoxingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            this._supportedTechnologies = innerClient.SupportedTechnologies;
        }
        #endregion

        /// <summary>
        /// HasFlag is true when the Com bit is set, whatever other technology bits are also set. If
        /// the set has no Com bit, every override skips the boxing step and forwards the call
        /// directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool SupportsCom => this._supportedTechnologies.HasFlag(OpcTechnologies.Com);

        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            Always.RequiresNotNull(attributes, nameof(attributes));

            // Arguments are validated before the boxing step, so a bad argument throws before
            // OpcPSBoxing is called or the inner client is reached.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie,
            string acknowledgerId, string comment)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            // A Local or Unspecified time, such as the value of DateTime.Now, fails this check.
            // The caller must pass a time with Kind Utc, for example one from DateTime.UtcNow.
            Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
            // The declared limits are 0 through 4294967295 (2^32 − 1), so a negative cookie or
            // 4294967296 is outside the range.
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        public override ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            OpcTechnologies technologies)
        {
            Always.RequiresNotNull(location, nameof(location));

            // No server is named when browsing for servers, so the boxing step is keyed by the
            // requested technologies instead of a server descriptor.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(technologies);
            return base.BrowseServers(location, technologies);
        }

        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // Besides the null checks, the source node must have a qualified name. A descriptor
            // that has only other identifying data fails here.
            Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));

            // The server descriptor is taken from inside the subscription arguments. Only the
            // arguments object itself is null-checked in this method.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(arguments.ServerDescriptor);
            return base.SubscribeEvents(arguments);
        }

        #region Attribute and Status fields

        /// <summary>
        /// Holds the inner client's technologies as they were at construction time. SupportsCom
        /// reads it on every call.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly OpcTechnologies _supportedTechnologies;
        #endregion
    }
}
