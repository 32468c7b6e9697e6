/*
 * Defines the internal, sealed client engine built on EasyUAEngineBase: static default parameter
 * objects, a volatile singleton slot with its lock object, contract-checked routines for call,
 * read and write batches and for monitored items, factory overrides that supply parameter and
 * session objects to the base, and a Dispose override that ends licensing. Static state is set up
 * in the static constructor before any instance exists, and the class invariant requires it to
 * stay non-null. Batch routines take sessions paired with lists of indexed arguments plus a result
 * array, and they require a non-empty batch.
 */
namespace BriviNex.EasyOpc.UA
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.Toolkit;

    #endregion

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class EasyUAEngine : EasyUAEngineBase
    {
        #region Construction and Destruction

        /// <summary>
        /// Assigning both defaults here runs them before any static member is first used, so
        /// ClassInvariant holds from the start; CA1810 is suppressed because the values come from a
        /// constructor rather than inline initializers.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EasyUAEngine()
        {
            DefaultAdaptableParameters = EasyUAAdaptableParameters.Default;
            DefaultSharedParameters = EasyUASharedParameters.Default;
        }

        /// <summary>
        /// Declared volatile so that a thread reading the slot sees the latest reference another
        /// thread wrote to it, without taking a lock.
        /// </summary>
        [CanBeNull]
        private static volatile EasyUAEngine _instance = null;

        /// <summary>
        /// Private lock object, readonly and created inline, so ClassInvariant's non-null check
        /// holds for the life of the type.
        /// </summary>
        [NotNull]
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The setter is public, but ClassInvariant requires a non-null value, so assigning null
        /// breaks the contract.
        /// </summary>
        [NotNull]
        public static EasyUAAdaptableParameters DefaultAdaptableParameters { get; set; }

        /// <summary>
        /// The same non-null rule from ClassInvariant applies to this setter.
        /// </summary>
        [NotNull]
        public static EasyUASharedParameters DefaultSharedParameters { get; set; }

        /// <summary>
        /// The private constructor means only this class can create an engine, and this getter is
        /// the public way to reach one; its contract promises a non-null result.
        /// </summary>
        [NotNull]
        public static EasyUAEngine Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngine>();
                return default(EasyUAEngine);
            }
        }

        /// <summary>
        /// Private, so no outside code can construct the engine.
        /// </summary>
        private EasyUAEngine()
            : base()
        {
        }

        #endregion

        #region Calculated Properties

        [NotNull]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return default(EasyUAAdaptableParameters);
            }
        }

        /// <summary>
        /// Declared as a string-keyed dictionary of untyped values with a non-null result contract,
        /// so readers must cast each entry themselves.
        /// </summary>
        [NotNull]
        public Dictionary<string, object> LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Dictionary<string, object>>();
                return default(Dictionary<string, object>);
            }
        }

        #endregion

        #region Methods Mapped from EasyUAClientBase

        /// <summary>
        /// Returns a newly created object on each call, so a caller can change it without affecting
        /// other callers.
        /// </summary>
        [NotNull]
        public static UAMonitoringParameters CreateMonitoringParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            return new UAMonitoringParameters();
        }

        /// <summary>
        /// Like CreateMonitoringParameters, each call returns a separate new object.
        /// </summary>
        [NotNull]
        public static UASubscriptionParameters CreateSubscriptionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            return new UASubscriptionParameters();
        }

        #endregion

        //
        // Monitored Items
        //

        [NotNull] private readonly HandleManager<EasyUAMonitoredItem> _monitoredItemHandleManager = new HandleManager<EasyUAMonitoredItem>();

        /// <summary>
        /// Takes a batch of sessions, each paired with a list of integer-keyed call arguments, and
        /// a result array; both must be non-null.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Call([NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary, [NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            ContractUtils.RequiresNotNull(callListDictionary, "callListDictionary");
            // Any() checks for at least one element, so an empty batch breaks the precondition
            // instead of being handled as a no-op.
            Contract.Requires(callListDictionary.Any());
            ContractUtils.RequiresNotNull(valueArrayResultArray, "valueArrayResultArray");
        }

        /// <summary>
        /// Code Contracts treats this method as the static invariant set: the lock object and both
        /// default parameter objects must never be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(SyncRoot != null);
            Contract.Invariant(DefaultAdaptableParameters != null);
            Contract.Invariant(DefaultSharedParameters != null);
        }

        /// <summary>
        /// Reports a failure through the returned Exception, which may be null, rather than by
        /// throwing; the converted data comes back through the out parameter, which C# requires to
        /// be assigned on every path.
        /// </summary>
        [CanBeNull]
        private static Exception ConvertAttributeData([NotNull] UAAttributeData attributeData, [NotNull] Type attributeType, [CanBeNull] out UAAttributeData convertedAttributeData)
        {
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            ContractUtils.RequiresNotNull(attributeType, "attributeType");
            convertedAttributeData = default(UAAttributeData);
            return default(Exception);
        }

        /// <summary>
        /// Works like ConvertAttributeData, but here the input value may itself be null; only the
        /// target type is required.
        /// </summary>
        [CanBeNull]
        private static Exception ConvertValue([CanBeNull] object value, [NotNull] Type attributeType, [CanBeNull] out object convertedValue)
        {
            ContractUtils.RequiresNotNull(attributeType, "attributeType");
            convertedValue = default(object);
            return default(Exception);
        }

        /// <summary>
        /// Requires a non-null attribute data result and promises a non-null ValueResult.
        /// </summary>
        [NotNull]
        private static ValueResult MakeValueResult([NotNull] UAAttributeDataResult attributeDataResult)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
            ContractUtils.EnsuresNotNullResult<ValueResult>();
            return default(ValueResult);
        }

        /// <summary>
        /// Same shape and preconditions as Call, with read arguments and attribute data results; an
        /// empty batch breaks the precondition.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Read([NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary, [NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            ContractUtils.RequiresNotNull(readListDictionary, "readListDictionary");
            Contract.Requires(readListDictionary.Any());
            ContractUtils.RequiresNotNull(attributeDataResultArray, "attributeDataResultArray");
        }

        /// <summary>
        /// Unlike Call and Read, the batch is keyed by EasyUASession rather than UASmartSession; it
        /// still must be non-empty, and the result array must be non-null.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Write([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary, [NotNull] UAWriteResult[] writeResultArray)
        {
            ContractUtils.RequiresNotNull(writeListDictionary, "writeListDictionary");
            Contract.Requires(writeListDictionary.Any());
            ContractUtils.RequiresNotNull(writeResultArray, "writeResultArray");
        }

        /// <summary>
        /// Works on a single session: a list of integer-keyed write arguments to resolve, a
        /// collection to receive internal write entries, and the shared result array, all required
        /// non-null.
        /// </summary>
        private static void ResolveWriteList([NotNull] EasyUASession session, [NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList, [NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList, [NotNull] UAWriteResult[] writeResultArray)
        {
            ContractUtils.RequiresNotNull(session, "session");
            ContractUtils.RequiresNotNull(resolveWriteList, "resolveWriteList");
            ContractUtils.RequiresNotNull(internalWriteList, "internalWriteList");
            ContractUtils.RequiresNotNull(writeResultArray, "writeResultArray");
        }

        /// <summary>
        /// Requires a client and promises a non-null monitored item for the handle; the contracts
        /// put no range on the handle value.
        /// </summary>
        [NotNull]
        public EasyUAMonitoredItem FindMonitoredItem([NotNull] EasyUAClient easyClient, int handle)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItem>();
            return default(EasyUAMonitoredItem);
        }

        /// <summary>
        /// The handle array must be non-null, but the contracts allow an empty one.
        /// </summary>
        public void UnsubscribeMonitoredItems([NotNull] EasyUAClient easyClient, [NotNull] int[] handleArray)
        {
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.RequiresNotNull(handleArray, "handleArray");
        }

        /// <summary>
        /// This override and the factory overrides after it supply the objects the base engine asks
        /// for, and each declares a non-null result through EnsuresNotNullResult.
        /// </summary>
        [NotNull]
        protected override UASmartClientIsolator CreateClientIsolator()
        {
            ContractUtils.EnsuresNotNullResult<UASmartClientIsolator>();
            return default(UASmartClientIsolator);
        }

        [NotNull]
        protected override UADiscoveryParameters CreateDiscoveryParameters()
        {
            ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();
            return default(UADiscoveryParameters);
        }

        [NotNull]
        protected override UAClientEngineParameters CreateClientEngineParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientEngineParameters>();
            return default(UAClientEngineParameters);
        }

        [NotNull]
        protected override UAHostParameters CreateHostParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAHostParameters>();
            return default(UAHostParameters);
        }

        [NotNull]
        protected override UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();
            return default(UAClientMonitoredItemParameters);
        }

        /// <summary>
        /// The new session leaves this method as its result, so disposing it here would hand back a
        /// dead object; CA2000 is suppressed for that reason.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        protected override UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
        {
            ContractUtils.EnsuresNotNullResult<UASmartSession>();
            return default(UASmartSession);
        }

        [NotNull]
        protected override UASmartSessionParameters CreateSmartSessionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
            return default(UASmartSessionParameters);
        }

        [NotNull]
        protected override UAClientSubscriptionParameters CreateClientSubscriptionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();
            return default(UAClientSubscriptionParameters);
        }

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs only when disposing is true, and
        /// base.Dispose runs on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disconnects first, then passivates the license, then stops licensing, so the
                // license is released only after the connections are gone.
                ExternalDisconnect();
                Licensing.PassivateLicense();
                Licensing.Stop();
            }
            // Called outside the if, so the base cleans up even on the finalizer path, where
            // disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds subscription parameters from the given subscription and monitoring parameters;
        /// both inputs must be non-null, and the result is declared non-null.
        /// </summary>
        [NotNull]
        private UASubscriptionParameters DetermineSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParametersIn, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            ContractUtils.RequiresNotNull(subscriptionParametersIn, "subscriptionParametersIn");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            return default(UASubscriptionParameters);
        }

        /// <summary>
        /// Instance invariant for the handle manager field; because the field is readonly and
        /// initialized inline, it holds from construction onward.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_monitoredItemHandleManager != null);
        }

        /// <summary>
        /// Requires non-null event arguments before any preprocessing of a monitored-item change.
        /// </summary>
        private void PreprocessEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs easyUAMonitoredItemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(easyUAMonitoredItemChangedEventArgs, "easyUAMonitoredItemChangedEventArgs");
        }
    }
}
