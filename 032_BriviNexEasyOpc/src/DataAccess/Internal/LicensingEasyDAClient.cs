/*
 * Wraps another Data Access client and lets calls through to it only when the license checks find
 * no error. Each guarded entry point calls CheckLicense. That method first asks a CommonLicensing
 * object, shared by the whole type, to validate the license for the Instance object and its
 * licensing context. When that context includes the _EasyDAClient type, it then consults a COM
 * interface option check that runs once per object. Batch read, write and property calls turn a
 * failure into one error result per argument, and browse calls throw instead. Item-changed events
 * are re-checked after being undelegated.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.ServiceProcess;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    [Designable(false)]
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class LicensingEasyDAClient : DelegatingEasyDAClient, ILicensed
    {
        #region Construction

        /// <summary>
        /// baseClient receives the delegated calls, while instance is the object whose type and
        /// licensing context are checked; both must be non-null before anything is stored. The COM
        /// option check is only wrapped in a Lazy here, so it runs the first time CheckLicense
        /// needs it, not during construction.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LicensingEasyDAClient([NotNull] IEasyDAClient baseClient, [NotNull] IEasyDAClient instance)
            : base(baseClient)
        {
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
            ContractUtils.RequiresNotNull(instance, nameof(instance));

            Instance = instance;
            _lazyComInterfaceLicensingException = new Lazy<LicensingException>(CheckComInterfaceLicense, false);
        }

        #endregion

        #region Constants

        /// <summary>
        /// Error code attached to every license failure, both in the per-argument results of batch
        /// calls and in the OpcException thrown by PerformLicenseCheck.
        /// </summary>
        private const int ErrorCode = -1;

        #endregion

        #region ClassInvariant

        /// <summary>
        /// Holds because the static constructor assigns Licensing before any instance can exist.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private static void ClassInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(Licensing != null);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Must implement ILicensingContextHolder, because CheckLicense casts it to read its
        /// context and the cast throws InvalidCastException otherwise; its runtime type is also
        /// what the COM interface option is checked against.
        /// </summary>
        [NotNull]
        public IEasyDAClient Instance { get; private set; }

        #endregion // Properties

        #region Event invalidation
        [NotNull]
        private static EasyDAItemChangedEventArgs InvalidateEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs,
            [NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();

            return default(EasyDAItemChangedEventArgs);
        }

        #endregion

        #region Overrides of DelegatingEasyDAClient

        /// <summary>
        /// On a license failure nothing is read: the array holds one DAVtqResult per argument, in
        /// the same order, each carrying that argument's State, the licensing exception and
        /// ErrorCode. For example, three arguments and an invalid license give three failed results
        /// and no call to the base client. The four batch methods below follow the same pattern.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                return
                    argumentsArray.Select(
                        arguments => new DAVtqResult(arguments.State, exception, ErrorCode)).ToArray();
            return base.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// argumentsArray is not checked here; if it is null and the license check fails, LINQ
        /// Select throws ArgumentNullException, otherwise the null reaches the base client.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                return
                    argumentsArray.Select(
                        arguments => new ValueResult(arguments.State, exception, ErrorCode)).ToArray();
            return base.ReadMultipleItemValues(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                return
                    argumentsArray.Select(
                        arguments => new ValueResult(arguments.State, exception, ErrorCode)).ToArray();
            return base.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Write failures are reported the same way, so nothing is passed to the base client for
        /// writing when the license check fails.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                return
                    argumentsArray.Select(
                        arguments => new OperationResult(arguments.State, exception, ErrorCode)).ToArray();
            return base.WriteMultipleItems(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Exception exception = CheckLicense();
            if (exception != null)
                return
                    argumentsArray.Select(
                        arguments => new OperationResult(arguments.State, exception, ErrorCode)).ToArray();
            return base.WriteMultipleItemValues(argumentsArray);
        }
        #endregion

        #region Invocation of service
        /// <summary>
        /// Browse calls have no per-argument result that could carry an error, so a license failure
        /// surfaces as an OpcException from PerformLicenseCheck before the base client is reached.
        /// </summary>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            PerformLicenseCheck();
            return base.BrowseServers(location, technologies);
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            PerformLicenseCheck();
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            PerformLicenseCheck();
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            PerformLicenseCheck();
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        #endregion

        #region Licensing
        [System.ComponentModel.Description("Provides dictionary of license data fields and their values.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();

                return default(StringObjectDictionary);
            }
        }
        #endregion // Licensing

        #region Implementation of ILicensed
                
        /// <summary>
        /// Runs once for the type, so all instances share one CommonLicensing created for
        /// ProductInfo.Product.
        /// </summary>
        static LicensingEasyDAClient()
        {
            Licensing = new CommonLicensing(ProductInfo.Product);
        }

        [NotNull]
        private static readonly CommonLicensing Licensing;

        #endregion // Implementation of ILicensed

        #region Overrides of Component

        /// <summary>
        /// Service lookups for ILicensed resolve to this wrapper itself; every other service type
        /// is left to the base implementation.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILicensed))
                return this;
            return base.GetService(serviceType);
        }
        #endregion // Overrides of Component

        #region Overrides of DelegatingOpcController

        /// <summary>
        /// The license is checked again for every incoming change notification, after the base
        /// class has undelegated it, rather than only when an item is subscribed.
        /// </summary>
        protected override EasyDAItemChangedEventArgs Undelegate(
            EasyDAItemChangedEventArgs eventArgs)
        {
            eventArgs = base.Undelegate(eventArgs);
            Exception exception = CheckLicense();
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);
            return eventArgs;
        }
        #endregion // Overrides of DelegatingOpcController

        #region ComInterface license check

        /// <summary>
        /// Caches the COM interface option result for this object; created with isThreadSafe set to
        /// false, so the value is computed on first read without locking and reused by later
        /// CheckLicense calls.
        /// </summary>
        [NotNull]
        private readonly Lazy<LicensingException> _lazyComInterfaceLicensingException;

        /// <summary>
        /// Asks the current capabilities for the "ComInterface" option on the runtime type of
        /// Instance; the returned exception, which may be null, becomes CheckLicense's result
        /// whenever the COM context applies.
        /// </summary>
        [CanBeNull]
        private LicensingException CheckComInterfaceLicense()
        {
            LicensingException composeResult = EasyOpcCapabilities.Current.CheckLicenseOption(Instance.GetType(),
                Instance, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
            return composeResult;
        }

        #endregion ComInterface license check

        #region LicensingContextHolder support

        /// <summary>
        /// Returns null when all checks pass, otherwise the first failure found. The general
        /// validity check always runs first and returns early; the COM option is consulted only
        /// when the context's types contain _EasyDAClient, so contexts without that type never
        /// evaluate it.
        /// </summary>
        [CanBeNull]
        private LicensingException CheckLicense()
        {
            // The context is read on every call rather than cached, so the next check sees any
            // change to the holder's context.
            LicensingContext context = ((ILicensingContextHolder)Instance).Context;
            LicensingException baseResult = Licensing.CheckLicenseValidity(Instance, context);
            if (baseResult != null)
                return baseResult;

            if (context.ContextTypes.Contains(typeof (_EasyDAClient)))
                return _lazyComInterfaceLicensingException.Value;

            return null;
        }

        #endregion // LicensingContextHolder support

        #region ObjectInvariant

        /// <summary>
        /// Both fields are assigned in the constructor from values required to be non-null, which
        /// establishes these invariants.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(!ReferenceEquals(_lazyComInterfaceLicensingException, null));
            System.Diagnostics.Contracts.Contract.Invariant(!ReferenceEquals(Instance, null));
        }
        #endregion // ObjectInvariant

        /// <summary>
        /// Used by the browse methods; it throws so that no result is returned when the license
        /// check fails.
        /// </summary>
        private void PerformLicenseCheck()
        {
            Exception exception = CheckLicense();
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);
        }
    }
}
