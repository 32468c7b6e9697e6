/*
 * Wraps an inner OPC-DA client so that reads, property reads, writes, browsing and item-changed
 * notifications are gated by a license check. A static constructor creates one licensing object
 * shared by all instances, starts it, activates licenses, sends validity changes to the event log,
 * and logs the initial license data. Batch operations do not throw on a failed check: they return
 * one failed result per argument, each carrying the licensing exception. Browse methods throw an
 * OpcException instead. Item-changed event arguments are replaced by copies that carry the
 * exception and no Vtq. CheckLicense checks general validity for the licensing context of
 * Instance, and checks the COM interface option only when that context includes _EasyDAClient; the
 * COM result is computed once per object and then reused.
 */
namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    #region Declarations
    using System;
    using System.ComponentModel;
    using System.Linq;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.ValueDomains;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.ComTypes;
    using BriviNex.EasyOpc.DataAccess.Diagnostics;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.EasyOpc.OperationModel;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib;
    #endregion


    /// <summary>
    /// Implements Easy OPC-DA Client with licensing.
    /// </summary>
    [Designable(false)]
    [InheritTesters(false)]
    // ReSharper disable once RedundantExtendsListEntry
    internal class LicensingEasyDAClient : DelegatingEasyDAClient, ILicenseInfoProvider
    {
        #region Fields
        /// <summary>
        /// Created once in the static constructor and shared by every instance; CheckLicense,
        /// LicenseInfo and the two logging handlers all use this object.
        /// </summary>
        [NotNull]
        private static readonly CommonLicensing Licensing;

        /// <summary>
        /// Holds the outcome of the COM interface license option for this object. Lazy runs
        /// CheckComInterfaceLicense at most once, so a null result (granted) or an exception result
        /// stays fixed for the object's lifetime.
        /// </summary>
        [NotNull]
        private readonly Lazy<LicensingException> _lazyComInterfaceLicensingException;
        #endregion

        #region Constructor and Finalizer
        /// <summary>
        /// Runs once, before the type is first used. The licensing object is started and its
        /// licenses are activated before the handlers are attached and the license data is read.
        /// </summary>
        static LicensingEasyDAClient()
        {
            Licensing = Easy.GetLicensing(new[] { "Multipurpose" }, "EasyDAClient");
            ((BaseLib.Licensing.Licensing)Licensing).Start();
            ((BaseLib.Licensing.Licensing)Licensing).ActivateLicenses();
            // Both handlers only write to the event log; neither one changes the outcome of
            // license checks.
            Licensing.Invalid += LicensingOnInvalid;
            Licensing.Valid += LicensingOnValid;

            #region Event Log
            // The data is read with an empty context. A missing key falls back to 0 for the serial
            // number and to an empty string for the names, so the log call never gets null.
            var licenseInfo = Licensing.GetLicenseInfo(LicensingContext.Empty);
            EasyDAClientEventSource.Log.LicensingStarted(
                (uint)(licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "SerialNumber")) ?? 0u),
                (string)licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "IssuerName")) ?? "",
                (string)licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "SubjectName")) ?? ""
                );
            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingEasyDAClient"/> class.
        /// </summary>
        public LicensingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] IEasyDAClient instance)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            // Instance is kept apart from innerClient. It supplies the licensing context and the
            // runtime type that the license checks use.
            Instance = instance;
            // Deferred, so the COM interface check does not run during construction and may never
            // run if no check needs it.
            _lazyComInterfaceLicensingException = new Lazy<LicensingException>(CheckComInterfaceLicense);
        }
        #endregion

        #region Invariant
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // _lazyComInterfaceLicensingException; cannot check
        }
        #endregion

        #region Private Static Methods
        /// <summary>
        /// Builds a copy of the arguments rather than changing the original, sets the exception and
        /// clears Vtq, so subscribers see a failure and no value.
        /// </summary>
        [NotNull]
        private static EasyDAItemChangedEventArgs InvalidateEventArgs(
            [NotNull] EasyDAItemChangedEventArgs eventArgs, [NotNull] Exception exception)
        {
            eventArgs = new EasyDAItemChangedEventArgs(eventArgs) { Exception = exception, Vtq = null };
            return eventArgs;
        }

        private static void LicensingOnInvalid([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // The message is coalesced to an empty string so the log call always receives a
            // string.
            Exception exception = failureEventArgs.Exception;
            // ReSharper disable once ConstantConditionalAccessQualifier
            EasyDAClientEventSource.Log.LicensingCheckInvalid(exception.Message ?? "");
        }

        private static void LicensingOnValid([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            EasyDAClientEventSource.Log.LicensingCheckValid();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the instance where this widget was created from.
        /// </summary>
        /// <value>The instance.</value>
        [NotNull]
        public IEasyDAClient Instance { get; }
        #endregion

        #region Overrides
        // Implements IEasyDAClient.ReadMultipleItems
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // When the check fails, the inner client is not called. For example, three arguments
            // yield three results in the same order, each with its argument's State and the same
            // exception.
            Exception exception = CheckLicense();
            if (exception != null)
            {
                return argumentsArray
                    .Select(arguments => new DAVtqResult(arguments.State, exception))
                    .ToArray();
            }

            return base.ReadMultipleItems(argumentsArray);
        }

        // Implements IEasyDAClient.GetMultiplePropertyValues
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Same gating as ReadMultipleItems: a failed check produces one ValueResult per
            // argument instead of forwarding the call.
            Exception exception = CheckLicense();
            if (exception != null)
            {
                return argumentsArray
                    .Select(arguments => new ValueResult(arguments.State, exception))
                    .ToArray();
            }

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        // Implements IEasyDAClient.WriteMultipleItems
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Writes are gated the same way, so no value reaches the inner client when the license
            // check fails.
            Exception exception = CheckLicense();
            if (exception != null)
            {
                return argumentsArray
                    .Select(arguments => new OperationResult(arguments.State, exception))
                    .ToArray();
            }

            return base.WriteMultipleItems(argumentsArray);
        }

        // Implements IEasyDAClient.WriteMultipleItemValues
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Same per-argument failure results as WriteMultipleItems, for value-only writes.
            Exception exception = CheckLicense();
            if (exception != null)
            {
                return argumentsArray
                    .Select(arguments => new OperationResult(arguments.State, exception))
                    .ToArray();
            }

            return base.WriteMultipleItemValues(argumentsArray);
        }

        // Implements IEasyDAClient.BrowseServers
        public override ServerElementCollection BrowseServers(
            [ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
        {
            // Browse results have no per-item error slot, so unlike the batch methods a failed
            // check throws an OpcException before the inner client is reached.
            PerformLicenseCheck();
            return base.BrowseServers(location, technologies);
        }

        // Implements IEasyDAClient.BrowseNodes
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            PerformLicenseCheck();
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        // Implements IEasyDAClient.BrowseAccessPaths
        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            PerformLicenseCheck();
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        // Implements IEasyDAClient.BrowseProperties
        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            PerformLicenseCheck();
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        /// <value>The license info.</value>
        [Description("Provides dictionary of license data fields and their values.")]
        public StringObjectDictionary LicenseInfo => Licensing.GetLicenseInfo(((ILicensingContextHolder)Instance).Context);
        #endregion

        #region Protected Overridable Properties
        /// <summary>
        /// Gets whether to transform back the ItemChanged event arguments, except for the arguments themselves.
        /// </summary>
        protected override bool DoesTransformBackItemChangedEventArgsExceptArguments => true;

        /// <summary>
        /// Gets a value indicating whether item subscription argument transformation is expected to possibly fail.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;
        #endregion

        #region Protected Overridable Methods
        /// <summary>
        /// Lets service lookups find this object as the license data provider; every other service
        /// type is resolved by the base class.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILicenseInfoProvider))
                return this;

            return base.GetService(serviceType);
        }

        /// <summary>
        /// The license is checked again for each notification. On failure, the arguments are
        /// replaced by an invalidated copy; otherwise they pass through unchanged.
        /// </summary>
        protected override EasyDAItemChangedEventArgs TransformBackItemChangedEventArgsExceptArguments(
            EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                itemChangedEventArgs = InvalidateEventArgs(itemChangedEventArgs, exception);

            return itemChangedEventArgs;
        }
        #endregion

        #region Private Methods
        [CanBeNull]
        private LicensingException CheckComInterfaceLicense()
        {
            // Checks the ComInterface option against the runtime type of Instance and Instance
            // itself. A null result means the option is granted.
            return EasyOpcCapabilities.Current.TryValidateLicenseOption(Instance.GetType(), Instance,
                "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                "{3E3DDB4E}");
        }

        [CanBeNull]
        private LicensingException CheckLicense()
        {
            // Assumes Instance implements ILicensingContextHolder; otherwise the cast throws
            // InvalidCastException.
            var context = ((ILicensingContextHolder)Instance).Context;
            LicensingException exception = Licensing.CheckLicenseValidity(Instance, context);
            if (exception != null)
                return exception;

            // Reached only after general validity passed. The cached COM result applies only when
            // the context includes _EasyDAClient; any other context passes here.
            if (context.ContextTypes.Contains(typeof(_EasyDAClient)))
                return _lazyComInterfaceLicensingException.Value;

            return null;
        }

        private void PerformLicenseCheck()
        {
            // Shared by the browse methods, which report failure by throwing rather than through
            // result objects.
            Exception exception = CheckLicense();
            if (exception != null)
                throw OpcException.Create(exception);
        }
        #endregion
    }
}
