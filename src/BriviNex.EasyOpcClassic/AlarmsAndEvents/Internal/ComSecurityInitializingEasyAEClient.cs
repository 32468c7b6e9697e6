/*
 * Makes sure COM security has been set up before the COM-reaching A&E operations run, and forwards
 * each call to an inner client through ForwardingEasyAEClient. The constructor wraps the given
 * ComManagement in an OpcComSecurityInitialization and records the inner client's supported
 * technologies. Each override validates its arguments, then calls AssureInitialization with this
 * client and the server descriptor (or the technologies, for BrowseServers) when COM is supported,
 * and then calls the base method. That order places the security step before the inner client is
 * reached on every such call.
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
    [DisplayName("COM Security Initializing OPC-A&E Client")]
    [SupportedOSPlatform("windows")]
    public class ComSecurityInitializingEasyAEClient : ForwardingEasyAEClient
    {
        #region Construction

        /// <summary>
        /// Both dependencies are required. innerClient is null-checked on its way to the base
        /// constructor, and comManagement is checked explicitly before it is used.
        /// </summary>
        public ComSecurityInitializingEasyAEClient([NotNull] IEasyAEClient innerClient,
            [NotNull] ComManagement comManagement)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            Always.RequiresNotNull(comManagement, nameof(comManagement));

            // The initialization helper is built once per client and kept for its lifetime. Every
            // COM-guarded call goes through this one instance.
            _comSecurityInitialization = new OpcComSecurityInitialization(comManagement);
            // The technology set is captured once. A later change in the inner client's
            // SupportedTechnologies does not affect which calls get the security step.
            _supportedTechnologies = innerClient.SupportedTechnologies;
        }

        #endregion

        /// <summary>
        /// This is true whenever the Com bit is present in the captured set. When it is false,
        /// every override forwards without touching _comSecurityInitialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);

        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            Always.RequiresNotNull(attributes, nameof(attributes));

            // This client itself is passed along with the server descriptor, so the helper
            // receives both the requesting client and the target server.
            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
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
            // Only DateTime values whose Kind is Utc pass this check. A time built with
            // DateTimeKind.Local is rejected even when it names the same instant.
            Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
            // The cookie must lie in the declared range of 0 to 4294967295, which is the full
            // range of an unsigned 32-bit value held in a long.
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        public override ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            OpcTechnologies technologies)
        {
            Always.RequiresNotNull(location, nameof(location));

            // Server browsing has no server descriptor yet, so this overload of
            // AssureInitialization receives the requested technologies instead.
            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, technologies);
            return base.BrowseServers(location, technologies);
        }

        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // The source node must carry a qualified name, not just be non-null. The check runs
            // before any security initialization takes place.
            Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));

            // The target server comes from arguments.ServerDescriptor. Only the arguments object
            // itself is checked for null here.
            if (SupportsCom)
                this._comSecurityInitialization.AssureInitialization(this, arguments.ServerDescriptor);
            return base.SubscribeEvents(arguments);
        }

        #region Attribute and Status fields

        /// <summary>
        /// This is created in the constructor and never replaced. All COM-guarded operations share
        /// it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly OpcComSecurityInitialization _comSecurityInitialization;

        /// <summary>
        /// This is a snapshot of the inner client's technologies, taken at construction and read by
        /// SupportsCom.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly OpcTechnologies _supportedTechnologies;

        #endregion
    }
}
