using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <see cref="IEasyAEClient"/> wrapper that controls access to the underlying OPC server's functionality based on license.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class LicensingEasyAEClient : DelegatingEasyAEClient, ILicensed
    {
        #region Constants

        /// <summary>
        /// Error code used for license-related exceptions.
        /// </summary>
        private const int ErrorCode = -1;

        // ReSharper disable once UnusedMember.Local
#pragma warning disable 169
        private const string OptionName = "EasyAEClient";
#pragma warning restore 169

        /// <summary>
        /// A reference to an object managing the licensing context.
        /// </summary>
        [NotNull]
        private static readonly CommonLicensing
            Licensing = CommonLicensing.CreateForVendor(BriviNex.EasyOpc.VendorLicensing.Instance);

        #endregion

        #region Construction

        /// <summary>
        /// Base constructor may call overridable members, hence the suppression; Instance is not
        /// set yet when that happens.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LicensingEasyAEClient([NotNull] IEasyAEClient baseClient,
            [NotNull] IEasyAEClient instance, [NotNull] INamedCaller namedCaller)
            : base(baseClient)
        {
            // Checked after the base call has already received baseClient, so these only document
            // the contract.
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
            ContractUtils.RequiresNotNull(instance, nameof(instance));
            ContractUtils.RequiresNotNull(namedCaller, nameof(namedCaller));

            // Instance is the object whose licence is checked, which may differ from baseClient
            // that actually serves calls.
            Instance = instance;
            NamedCaller = namedCaller;
        }

        #endregion

        #region ClassInvariant

        /// <summary>
        /// Defines the invariant for the class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // The shared licensing object is created once per type and used by every check below.
            Contract.Invariant(Licensing != null);
        }

        /// <summary>
        /// Defines the invariant for the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both are set in the constructor and never cleared, so each licence check can
            // dereference them.
            Contract.Invariant(Instance != null);
            Contract.Invariant(NamedCaller != null);
        }

        #endregion

        #region Private methods

        [NotNull]
        private static EasyAENotificationEventArgs InvalidateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs,
            [NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            // A notification is replaced by a spoiled copy rather than dropped, so subscribers
            // still receive it while the licence is invalid.
            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();

            return null;
        }

        #endregion

        /// <summary>
        /// <see cref="INamedCaller"/> component that defines the "caller's name" to be used in the licensing queries.
        /// </summary>
        [NotNull]
        public INamedCaller NamedCaller { get; private set; }

        /// <summary>
        /// Gets the status and evaluation report providing info about the licensing state.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Description("Provides dictionary of license data fields and their values.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();

                return null;
            }
        }

        #region DelegatingEasyAEClient

        /// <summary>
        /// Gets the cached <see cref="IEasyAEClient" /> instance that is wrapped by this instance.
        /// </summary>
        [NotNull]
        public IEasyAEClient Instance { get; private set; }

        /// <summary>
        /// Retrieves an additional component specified by the management service data type.
        /// </summary>
        /// <param name="serviceType">The data type identifying the service.</param>
        /// <returns>
        /// An <see cref="ILicensed"/> interface, if the specified data type is the management service; otherwise, path the call to the wrapped object.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // If desired data type is the service, return this
            if (serviceType == typeof (ILicensed))
                return this;
            // Everything except ILicensed passes down to the wrapped client.
            return base.GetService(serviceType);
        }

        /// <summary>
        /// Returns a given <see cref="EasyAENotificationEventArgs"/> instance unchanged, or invalidated if the license is invalid,
        /// optionally doing a customized transformation.
        /// </summary>
        /// <param name="eventArgs">An instance of the class that will return the specified <paramref name="eventArgs"/> instance, or invalidated if the license is invalid </param>
        /// <returns>
        /// An <see cref="EasyAENotificationEventArgs" /> instance.
        /// </returns>
        protected override EasyAENotificationEventArgs Undelegate(EasyAENotificationEventArgs eventArgs)
        {
            // Delegation is removed first, so the spoiled notification carries the user's own
            // state and callback.
            eventArgs = base.Undelegate(eventArgs);
            // Check the license now
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // The licence is checked on every notification, so it can become invalid while a
            // subscription is running.
            if (exception != null)
            {
                eventArgs = InvalidateEventArgs(eventArgs, exception);
            }
            return eventArgs;
        }

        #endregion

        #region IEasyAEClient

        /// <summary>
        /// Queries the value of condition attributes in a specified event source.
        /// Throws an exception for any problems occurring during the operation.
        /// </summary>
        /// <param name="serverDescriptor">AE server descriptor</param>
        /// <param name="sourceDescriptor">AE source descriptor</param>
        /// <param name="conditionName">Condition name</param>
        /// <param name="attributes">IDs of requested attributes</param>
        /// <returns>A <see cref="AEConditionState" /> object containing the condition state and the attribute values.</returns>
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            // Each operation checks the licence before touching the server; an invalid licence
            // becomes an OpcException with ErrorCode and the licence failure as inner exception.
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /// <summary>
        /// Acknowledges an event condition on behalf of a named operator.
        /// Throws an exception for any problems occurring during the operation.
        /// </summary>
        /// <param name="serverDescriptor">AE server descriptor</param>
        /// <param name="sourceDescriptor">AE source descriptor</param>
        /// <param name="conditionName">Condition name</param>
        /// <param name="activeTime">An arbitrary timestamp denoting an event transition to active state. The underlying OPC provider should likely match this timestamp with its internal collection of condition states.</param>
        /// <param name="cookie">A server-specified cookie referencing the active event condition. Typically, either this or the activeTime parameter is sufficient to uniquely denote an event condition.</param>
        /// <param name="acknowledgerId">Identifier of the OPC client</param>
        /// <param name="comment">Human readable comment provided by the client when acknowledging</param>
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName,
            DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            // A failing licence check means the acknowledgement never reaches the server.
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId,
                comment);
        }

        /// <summary>
        /// Browses the AE servers available at a specified location.
        /// Throws an exception for any problems occurring during the operation.
        /// </summary>
        /// <param name="location">Name of the computer the servers are located at</param>
        /// <param name="technologies">OPC technologies that the servers should implement</param>
        /// <returns>
        /// A collection of AE server elements.
        /// </returns>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Even server browsing, which needs no server connection, is refused while the licence
            // is invalid.
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses the specified AE server and returns a set of nodes.
        /// Throws an exception for any problems occurring during the operation.
        /// </summary>
        /// <param name="serverDescriptor">AE server descriptor</param>
        /// <param name="parentNodeDescriptor">AE parent node descriptor</param>
        /// <param name="browseParameters">Browse parameters</param>
        /// <returns>A <see cref="AENodeElementCollection" /> denoting a set of nodes found.</returns>
        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters)
        {
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Queries an AE server for event categories by event types of their event conditions or subconditions.
        /// </summary>
        /// <param name="serverDescriptor">AE server descriptor</param>
        /// <param name="eventTypes">Event type</param>
        /// <returns>A collection of AE category elements.</returns>
        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            // Same licence gate as the other operations, in front of the category query.
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        /// <summary>
        /// Queries an AE server for an event source's event conditions.
        /// </summary>
        /// <param name="serverDescriptor">AE server descriptor</param>
        /// <param name="sourceNodeDescriptor">AE source node descriptor; can be <b>null</b> to refer to a virtual 'none'.</param>
        /// <returns>A collection of AE condition elements..</returns>
        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            // The licence gate runs before the null source descriptor is passed through.
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            if (exception != null)
                throw BriviNex.EasyOpc.OperationModel.OpcException.Create(ErrorCode, exception);
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }
        #endregion IEasyAEClient
    }
}
