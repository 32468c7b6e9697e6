#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Internal
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;

    /// <summary>
    /// Provides a simple access to OPC UA methods.
    /// Supports licensing service that ensures all functionality will throw an exception if there is no valid license.
    /// </summary>
    [BaseLib.Annotations.Designable(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class LicensingEasyUAClient : DelegatingEasyUAClient, global::BriviNex.BaseLib.ILicensed
    {
        #region Constants

        /// <summary>
        /// The error code attached to every licence failure, both in thrown UAExceptions and in
        /// per-item results.
        /// </summary>
        private const int ErrorCode = -1;

        #endregion // Constants


        #region EasyUAClient methods

        /// <summary>
        /// Browses nodes on the specified endpoint.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Descriptor of the endpoint on which nodes are browsed. Cannot be <c>null</c>.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node from which nodes are browsed. Can be null; in that case,
        /// the <c>Objects folder</c> well-known node is used as the starting node.
        /// In either case (specifying the node explicitly or using the default), the explicit
        /// <paramref name="browseParameters"/>
        /// settings are not used for the starting node.
        /// </param>
        /// <param name="browseParameters">
        /// The browse parameters. Note that there are defaults specified for the browse parameters as well
        /// - see the <br/><see cref="UABrowseParameters"/> class for more details.
        /// </param>
        /// <returns>
        /// Collection of node elements.
        /// </returns>
        public override global::BriviNex.EasyOpc.UA.AddressSpace.UANodeElementCollection
            BrowseNodes(global::BriviNex.EasyOpc.UA.UAEndpointDescriptor endpointDescriptor, global::BriviNex.EasyOpc.UA.UANodeDescriptor nodeDescriptor, global::BriviNex.EasyOpc.UA.UABrowseParameters browseParameters)
        {
            // Runs the check before delegating. Without a valid licence this throws, and the base
            // client is never contacted.
            PerformLicenseCheck();

            return base.BrowseNodes(endpointDescriptor, nodeDescriptor, browseParameters);
        }


        /// <summary>
        /// Calls the methods according to the specified arguments.
        /// </summary>
        /// <param name="callArgumentsArray">
        /// Set of arguments for multiple method call.
        /// </param>
        /// <returns>
        /// Results of multiple method call.
        /// </returns>
        public override global::BriviNex.BaseLib.OperationModel.ValueArrayResult[]
            CallMultipleMethods(global::BriviNex.EasyOpc.UA.OperationModel.UACallArguments[] callArgumentsArray)
        {
            // Batch operations report a licence failure per item instead of throwing, so callers
            // that inspect results still see it.
            System.Exception exception = CheckLicense();
            // Builds one failed result per argument, in the same order, each keeping its
            // argument's State and sharing the same exception. For example, 3 arguments give 3
            // failed results, and the base call is skipped.
            if (exception != null)
                return
                    System.Linq.Enumerable.ToArray(
                        System.Linq.Enumerable.Select(callArgumentsArray,
                            arguments => new global::BriviNex.BaseLib.OperationModel.ValueArrayResult(arguments.State, exception, ErrorCode)));

            // Reached only when CheckLicense returned null.
            return base.CallMultipleMethods(callArgumentsArray);
        }
   

        /// <summary>
        /// Discovers the servers.
        /// </summary>
        /// <param name="discoveryQuery">
        /// The discovery query specifying parameters of the discovery.
        /// </param>
        /// <returns>
        /// Collection of UA server elements.
        /// </returns>
        /// <exception cref="OperationFailedException">
        /// Timeout occurred.
        /// </exception>
        /// <exception cref="UAException">
        /// There was a discovery error.
        /// </exception>
        public override global::BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection
            DiscoverApplications(global::BriviNex.EasyOpc.UA.Discovery.UADiscoveryQuery discoveryQuery)
        {
            // Discovery throws on licence failure, like BrowseNodes, because it returns a single
            // collection rather than per-item results.
            PerformLicenseCheck();

            return base.DiscoverApplications(discoveryQuery);
        }


        /// <summary>
        /// Reads attribute data for multiple attributes on server(s),
        /// and returns results (collection of <see cref="UAAttributeDataResult"/>).
        /// </summary>
        /// <param name="readArgumentsArray">
        /// Set of arguments for multiple reads.
        /// Can be <c>null</c>; in such case the return value will be null as well.
        /// </param>
        /// <returns>
        /// Results of multiple reads,
        /// or <c>null</c> if <paramref name="readArgumentsArray"/> was also <c>null</c>.
        /// </returns>
        public override global::BriviNex.EasyOpc.UA.OperationModel.UAAttributeDataResult[]
            ReadMultiple(global::BriviNex.EasyOpc.UA.OperationModel.UAReadArguments[] readArgumentsArray)
        {
            // Same per-item failure scheme as CallMultipleMethods: one UAAttributeDataResult per
            // read argument, each carrying the shared exception and ErrorCode.
            System.Exception exception = CheckLicense();
            if (exception != null)
                return
                    System.Linq.Enumerable.ToArray(
                        System.Linq.Enumerable.Select(readArgumentsArray,
                            arguments => new global::BriviNex.EasyOpc.UA.OperationModel.UAAttributeDataResult(arguments.State, exception, ErrorCode)));

            return base.ReadMultiple(readArgumentsArray);
        }


        /// <summary>
        /// Writes attribute data for multiple attributes on server(s),
        /// and returns results (collection of <see cref="UAWriteResult"/>).
        /// </summary>
        /// <param name="writeArgumentsArray">
        /// Set of arguments for multiple writes.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// Results of multiple writes.
        /// </returns>
        public override global::BriviNex.EasyOpc.UA.OperationModel.UAWriteResult[]
            WriteMultiple(global::BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments[] writeArgumentsArray)
        {
            // Same per-item failure scheme, producing UAWriteResult entries. No write reaches the
            // base client when the licence check fails.
            System.Exception exception = CheckLicense();
            if (exception != null)
                return
                    System.Linq.Enumerable.ToArray(
                        System.Linq.Enumerable.Select(writeArgumentsArray,
                            arguments => new global::BriviNex.EasyOpc.UA.OperationModel.UAWriteResult(arguments.State, exception, ErrorCode)));

            return base.WriteMultiple(writeArgumentsArray);
        }
        #endregion  EasyUAClient methods



        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [System.ComponentModel.Description("Provides dictionary of license data fields and their values.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public global::BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo
        {
            get
            {
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary>();
            BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary result = default(BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary);
                return result;
            }
        }
        

        #region Overridden methods

        #region GetService

        /// <summary>
        /// Gets the first service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service object to get.</param>
        /// <returns>A service object of specified type, or <c>null</c> if no such service object exists.</returns>
        protected override object GetService(System.Type serviceType)
        {
            // Makes the licensing service reachable through the service lookup. Other service
            // types go to the base lookup.
            if (serviceType == typeof (global::BriviNex.BaseLib.ILicensed))
                return this;
            return base.GetService(serviceType);
        }
        #endregion // GetService


        #region Undelegate

        /// <summary>
        /// Undelegates the event arguments - transforms them from "outer" to "inner".
        /// The "outer" event arguments are those arguments that we propagate to the outside world,
        /// and they belong to the outer view of the object graph. The "inner" event arguments belong
        /// to a certain base entity, of the inner view of the object graph.
        /// All the main (interface) object have this definition of "inner" and "outer".
        /// The state object, which has been provided to us from outside, is undelegated (from external 
        /// to internal), while the property bag object (EasyUADataChangeNotificationEventArgs) created
        /// by this method is already internal.
        /// </summary>
        /// <returns>
        /// The event arguments for internal consumption.
        /// </returns>
        protected override global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs
            Undelegate(global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs eventArgs)
        {
            // Undelegates first and checks afterwards, so the licence check works on the
            // already-converted arguments.
            eventArgs = base.Undelegate(eventArgs);

            // Notifications are not dropped when there is no valid licence. They are replaced by
            // invalidated arguments carrying the exception, so subscribers see the failure.
            System.Exception exception = CheckLicense();
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);

            return eventArgs;
        }


        /// <summary>
        /// Undelegates the event arguments - transforms them from "outer" to "inner".
        /// The "outer" event arguments are those arguments that we propagate to the outside world,
        /// and they belong to the outer view of the object graph. The "inner" event arguments belong
        /// to a certain base entity, of the inner view of the object graph.
        /// All the main (interface) object have this definition of "inner" and "outer".
        /// The state object, which has been provided to us from outside, is undelegated (from external 
        /// to internal), while the property bag object (EasyUAEventNotificationEventArgs) created
        /// by this method is already internal.
        /// </summary>
        /// <returns>
        /// The event arguments for internal consumption.
        /// </returns>
        protected override global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs
            Undelegate(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs eventArgs)
        {
            // Same undelegate-then-check order as the data-change overload.
            eventArgs = base.Undelegate(eventArgs);

            System.Exception exception = CheckLicense();
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);

            return eventArgs;
        }


        /// <summary>
        /// Undelegates the event arguments - transforms them from "outer" to "inner".
        /// The "outer" event arguments are those arguments that we propagate to the outside world,
        /// and they belong to the outer view of the object graph. The "inner" event arguments belong
        /// to a certain base entity, of the inner view of the object graph.
        /// All the main (interface) object have this definition of "inner" and "outer".
        /// The state object, which has been provided to us from outside, is undelegated (from external 
        /// to internal), while the property bag object (EasyUAMonitoredItemChangedEventArgs) created
        /// by this method is already internal.
        /// </summary>
        /// <returns>
        /// The event arguments for internal consumption.
        /// </returns>
        protected override global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs
            Undelegate(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            // Same scheme for monitored-item changes. Every incoming notification kind is checked
            // on each delivery.
            eventArgs = base.Undelegate(eventArgs);

            System.Exception exception = CheckLicense();
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);

            return eventArgs;
        }


        #endregion // Undelegate

        #endregion // Overridden methods


        #region Event handlers

        #region LicensingOnValid

        private static void LicensingOnValid([NotNull] object sender, [NotNull] System.EventArgs eventArgs)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }
        #endregion // LicensingOnValid


        #region LicensingOnInvalid

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.EasyOpc.UA.Diagnostics.EasyUAClientEventSource.LicensingCheckInvalid(System.String)")]
        private static void LicensingOnInvalid([NotNull] object sender, [NotNull] BriviNex.BaseLib.FailureEventArgs failureEventArgs)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((failureEventArgs == null) || (failureEventArgs.Exception != null));
        }
        #endregion // LicensingOnInvalid

        #endregion // Event handlers


        #region Implementation

        #region InvalidateEventArgs

        [NotNull]
        private static global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs
            InvalidateEventArgs(
            [NotNull] global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs eventArgs,
            [NotNull] System.Exception exception)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exception, nameof(exception));
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs>();
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs
                result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs);
            return result;
        }

        [NotNull]
        private static global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs
            InvalidateEventArgs(
            [NotNull] global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs eventArgs,
            [NotNull] System.Exception exception)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exception, nameof(exception));
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs>();
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs
                result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs);
            return result;
        }

        [NotNull]
        private static global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs
            InvalidateEventArgs(
            [NotNull] global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs eventArgs,
            [NotNull] System.Exception exception)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exception, nameof(exception));
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs>();
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs
                result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemChangedEventArgs);
            return result;
        }
        #endregion // InvalidateEventArgs

        [CanBeNull]
        private global::BriviNex.BaseLib.Licensing.LicensingException CheckComInterfaceLicense()
        {
            // Checks the "ComInterface" option against the concrete type of Instance. The returned
            // exception is null when the option is granted.
            global::BriviNex.BaseLib.Licensing.LicensingException result = EasyOpcCapabilities.Current.CheckLicenseOption(this.Instance.GetType(), this.Instance, "ComInterface",
                "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
            return result;
        }

        [CanBeNull]
        private global::BriviNex.BaseLib.Licensing.LicensingException CheckLicense()
        {
            // Instance must implement ILicensingContextHolder; otherwise this cast throws
            // InvalidCastException.
            global::BriviNex.BaseLib.Licensing.LicensingContext context = ((global::BriviNex.BaseLib.Licensing.ILicensingContextHolder)this.Instance).Context;
            // General validity is checked first, and its failure takes precedence over the COM
            // check below.
            global::BriviNex.BaseLib.Licensing.LicensingException result = Licensing.CheckLicenseValidity(this.Instance, context);
            if (result != null)
                return result;

            // The COM-interface option matters only when the context includes the COM client type.
            // Its result comes from the lazy field, so the option is evaluated once per object and
            // reused afterwards, including a failure.
            if (System.Linq.Enumerable.Contains(context.ContextTypes, typeof(global::BriviNex.EasyOpc.UA.ComTypes._EasyUAClient)))
                return this._lazyComInterfaceLicensingException.Value;

            return null;
        }
        private void PerformLicenseCheck()
        {
            // Throwing variant used by single-result operations. Batch operations call
            // CheckLicense directly so they can mark each result.
            System.Exception licensingException = CheckLicense();
            if (licensingException != null)
                throw global::BriviNex.EasyOpc.UA.OperationModel.UAException.Create(ErrorCode, licensingException);
        }
        #endregion // Implementation


        #region Constructors

        /// <summary>
        /// Constructor of <see cref="LicensingEasyUAClient"/>.
        /// </summary>
        /// <param name="baseClient">Base client, to which the calls are delegated.</param>
        /// <param name="instance">Client instance whose license is checked.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LicensingEasyUAClient([NotNull] global::BriviNex.EasyOpc.UA.Internal.IEasyUAClient baseClient, [NotNull] global::BriviNex.EasyOpc.UA.Internal.IEasyUAClient instance) : base(baseClient)
        {
            // Both arguments are required. Instance is what the licence is checked against, and it
            // may differ from the base client calls go to.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(instance, nameof(instance));
        }
        #endregion // Constructors

        #region Properties
        #region Instance
        /// <summary>
        /// Gets the client instance whose license is checked.
        /// </summary>
        [NotNull]
        public global::BriviNex.EasyOpc.UA.Internal.IEasyUAClient Instance
        {
            get;
            private set;

        }
        #endregion // Instance

        /// <summary>
        /// The lazy COM check and Instance must both be non-null for the checks above to
        /// dereference them.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            System.Diagnostics.Contracts.Contract.Invariant(_lazyComInterfaceLicensingException != null);
            System.Diagnostics.Contracts.Contract.Invariant(Instance != null);
            // ReSharper restore InvocationIsSkipped
        }
        #endregion // Properties


        #region Private variables

        /// <summary>
        /// Wrapping the COM-interface check in Lazy defers the first check until a COM context
        /// actually needs it, and then caches its result.
        /// </summary>
        [NotNull]
        private readonly System.Lazy<global::BriviNex.BaseLib.Licensing.LicensingException> _lazyComInterfaceLicensingException;

        #endregion // Private variables


        #region Static members
        #region Properties
        #region Licensing
        /// <summary>
        /// Gets the <see cref="BriviNex.BaseLib.Licensing.CommonLicensing"/> singleton instance for current class.
        /// </summary>
        [NotNull]
        private static readonly global::BriviNex.BaseLib.Licensing.CommonLicensing Licensing;
        #endregion // Licensing

        /// <summary>
        /// CheckLicense dereferences the static Licensing field, so it must be non-null.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            System.Diagnostics.Contracts.Contract.Invariant(Licensing != null);
            // ReSharper restore InvocationIsSkipped
        }
        #endregion // Properties
        #endregion // Static members
    }
}
#pragma warning restore 1591
