/*
 * Defines an engine base that hooks AppDomain events and installs default shared parameters when
 * constructed. It also defines a Code Contracts class that states the null rules for IEasyUAEngine
 * members, and a record tying a monitored item to its client, session, and optional subscription
 * and item. The engine constructor attaches three AppDomain handlers, installs
 * EasyUASharedParameters.Default, then calls BeginExternalConnect with null.
 * ClientEngineParameters reads engine parameters through SharedParameters, which the object
 * invariant keeps non-null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Opc.Ua;
using Opc.Ua.Client;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    #region Internal Classes

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [System.Security.SecuritySafeCritical]
    internal class EasyUAEngineBase : UASmartEngine
    {
        #region Constructors

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "b")]
        protected EasyUAEngineBase()
        {
            // All three handlers attached here do nothing beyond their null checks: each requires
            // sender to be non-null, and the unhandled-exception handler also requires its event
            // arguments.
            AppDomain.CurrentDomain.DomainUnload += CurrentDomainDomainUnloadHandler;
            AppDomain.CurrentDomain.ProcessExit += CurrentDomainProcessExitHandler;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // This is assigned before BeginExternalConnect runs, so SharedParameters already meets
            // its non-null invariant. ClientEngineParameters, which reads through it, then has a
            // value if that call or anything it reaches asks for engine parameters.
            SharedParameters = EasyUASharedParameters.Default;

            BeginExternalConnect(null);
        }

        #endregion

        #region Properties

        [JetBrains.Annotations.NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return null;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public override UAClientEngineParameters ClientEngineParameters
        {
            // The value is read through SharedParameters on every access, so assigning a new
            // SharedParameters object changes what this returns.
            get { return SharedParameters.EngineParameters; }
        }

        [JetBrains.Annotations.NotNull]
        public EasyUAEngineParameters EasyEngineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
                return null;
            }
        }

        [JetBrains.Annotations.NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUASharedParameters SharedParameters { get; set; }

        #endregion

        #region Functional Methods
        #endregion

        #region Event Handling

        /// <summary>
        /// The suppression targets parameter index 1, e, which is left unchecked; only sender must
        /// be non-null.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void CurrentDomainDomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        private void CurrentDomainProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
        }

        /// <summary>
        /// Unlike the other two handlers, both sender and the event arguments must be non-null
        /// here.
        /// </summary>
        private void CurrentDomainOnUnhandledException([NotNull] object sender, [NotNull] UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(unhandledExceptionEventArgs, "unhandledExceptionEventArgs");
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// When Code Contracts invariant checking is enabled, this is evaluated after public
        /// members run, so any path that leaves SharedParameters null fails the contract.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(SharedParameters != null);
        }

        #endregion

        #region Fields

        protected const string OptionName = "EasyUAClient";

        #endregion
    }

    /// <summary>
    /// This is the contract class for IEasyUAEngine: each body only declares preconditions and
    /// postconditions that every implementation must meet. Its null return values never serve as
    /// real results.
    /// </summary>
    [ContractClassFor(typeof(IEasyUAEngine))]
    abstract class IEasyUAEngineContract : IEasyUAEngine
    {
        #region IHasSharedPropertiesInternal Members

        public EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return null;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public abstract bool IsDisposed { get; }

        public EasyUASharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
                return null;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        #endregion

        /// <summary>
        /// Callers must pass a client, and an implementation must return a non-null item for the
        /// handle. A lookup therefore cannot signal "not found" by returning null.
        /// </summary>
        public EasyUAMonitoredItem FindMonitoredItem(NetSdkEasyUAClient easyClient, int handle)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItem>();
            return null;
        }

        /// <summary>
        /// Registration and unregistration share one rule: the client must be non-null.
        /// </summary>
        public void RegisterClient(NetSdkEasyUAClient easyClient)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
        }

        public void UnregisterClient(NetSdkEasyUAClient easyClient)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
        }

        /// <summary>
        /// Both the client and the handle array must be non-null; an empty array still meets the
        /// precondition.
        /// </summary>
        public void UnsubscribeMonitoredItems(NetSdkEasyUAClient easyClient, int[] handleArray)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.RequiresNotNull(handleArray, "handleArray");
        }

        #region Operation Members

        #region Read

        #endregion

        #region Write

        #endregion

        #region Call

        #endregion

        #endregion

        #region ListenEvents

        #endregion
    }

    #endregion

    #region Internal Classes

    internal class NamespaceDoc
    {
    }

    #endregion

    /// <summary>
    /// Links one monitored-item request to the client that made it and the session serving it. The
    /// subscription and the underlying monitored item may be null at creation and can be set later
    /// by code in the same assembly.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class EasyUAMonitoredItem
    {
        #region Construction and Destruction

        public EasyUAMonitoredItem(
            [NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] UASmartSession smartSession,
            [CanBeNull] UASmartSubscription smartSubscription,
            [CanBeNull] UASmartMonitoredItem smartMonitoredItem,
            [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        {
            // Only these three arguments are checked; the subscription and monitored item are
            // allowed to be absent when the record is built.
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.RequiresNotNull(smartSession, "smartSession");
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");

            EasyClient = easyClient;
            SmartSession = smartSession;
            SmartSubscription = smartSubscription;
            SmartMonitoredItem = smartMonitoredItem;
            MonitoredItemArguments = monitoredItemArguments;
        }
        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(EasyClient != null);
            Contract.Invariant(MonitoredItemArguments != null);
            Contract.Invariant(SmartSession != null);
        }

        #endregion

        #region Properties

        [NotNull]
        public NetSdkEasyUAClient EasyClient { get; private set; }

        [NotNull]
        public EasyUAMonitoredItemArguments MonitoredItemArguments { get; private set; }

        [NotNull]
        public UASmartSession SmartSession { get; private set; }

        [CanBeNull]
        public UASmartSubscription SmartSubscription { get; internal set; }

        [CanBeNull]
        public UASmartMonitoredItem SmartMonitoredItem { get; internal set; }

        /// <summary>
        /// The constructor does not set this, so it stays zero until internal code assigns it.
        /// </summary>
        public int Handle { get; internal set; }

        #endregion
    }
}
