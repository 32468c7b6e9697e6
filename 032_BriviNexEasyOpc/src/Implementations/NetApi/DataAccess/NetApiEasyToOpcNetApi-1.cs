using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ExceptionLab;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Security.SecuritySafeCritical]
    internal partial class NetApiEasyToOpcNetApi : IDisposable
    {
        #region Class-Level Declarations

        // Error code for errors with specific OPC item
        [JetBrains.Annotations.UsedImplicitly]
        private const int ItemNotReturnedOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int FailedResultDefinedByNameOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int ResulIsNotSetOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int UndefindedResultOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int ReadMultipleItemValuesFromOneServerOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int ReadMultipleItemsFromOneServerOperationCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int WriteMultipleItemsFromOneServerOperationErrorCode = -1;

        [JetBrains.Annotations.UsedImplicitly]
        private const int WriteMultipleItemValuesFromOneServerOperationErrorCode = -1;

        internal const int SubscriptionOperationErrorCode = -1;

        #endregion
        #region Public Events

        /// <summary>
        /// Event that is raised when a value of a monitored item was changed.
        /// </summary>
        [field: NonSerialized]
        [PublicAPI]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion

        #region Private Fields
        /// <summary>
        /// Volatile so the unlocked early check in UnsubscribeAllItems sees a value written by
        /// another thread without taking the lock.
        /// </summary>
        private volatile bool _disposing;

        /// <summary>
        /// Set only after disposal finishes; checked together with _disposing so callers back out
        /// both while and after the instance is torn down.
        /// </summary>
        private volatile bool _disposed;

        /// <summary>
        /// Plain int, presumably for an interlocked once-only guard, so concurrent Dispose calls
        /// cannot both run teardown.
        /// </summary>
        private int _disposeEntered;

        [NotNull]
        private readonly NetApiOpcServerCache _opcServerCache;

        [NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDaClient;

        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

        /// <summary>
        /// Keyed by server, so each server holds at most one subscription. The dictionary doubles
        /// as the lock object for subscription changes and for the disposal re-check.
        /// </summary>
        [NotNull]
        private readonly Dictionary<ServerDescriptor, NetApiSubscription> _subscriptions =
            new Dictionary<ServerDescriptor, NetApiSubscription>();

        /// <summary>
        /// Identifies the current set of subscriptions. Read only under
        /// _activeSubscriptionSetIdLock, because a Guid is too wide to be read atomically.
        /// </summary>
        private Guid _activeSubscriptionSetId = Guid.NewGuid();

        [NotNull]
        private readonly object _activeSubscriptionSetIdLock = new object();
        #endregion

        #region Construction And Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="NetApiEasyToOpcNetApi"/> class.
        /// </summary>
        /// <param name="netApiEasyDaClient">The NetApiEasyDAClient.</param>
        /// <param name="subscriptionHandleManager">The SubscriptionHandleManager.</param>
        public NetApiEasyToOpcNetApi([NotNull] NetApiEasyDAClient netApiEasyDaClient,
            [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager)
        {
            ContractUtils.RequiresNotNull(netApiEasyDaClient, "netApiEasyDaClient");
            ContractUtils.RequiresNotNull(subscriptionHandleManager, "subscriptionHandleManager");
        }

        #endregion

        #region Public Properties
        
        [PublicAPI]
        public Guid ActiveSubscriptionSetId
        {
            get
            {
                // The lock keeps a reader from seeing a half-written Guid while another thread
                // replaces the set id.
                lock (_activeSubscriptionSetIdLock)
                {
                    return _activeSubscriptionSetId;
                }
            }
        }
        #endregion

        #region Public Methods

        [NotNull]
        public Guid[] BeforeUnsubscribeAll()
        {
            ContractUtils.EnsuresNotNullResult<Guid[]>();
            return default;
        }

        /// <param name="exception">The exception.</param>
        /// <param name="exceptionErrorCode">Exception error code.</param>
        /// <param name="argumentsArray">Arrays of arguments.</param>
        [NotNull, PublicAPI]
        public ValueResult[] GetValueResultWithException<TArguments>(
            [NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            // A non-empty batch must not carry a positive error code; any code of zero or below is
            // accepted. An empty batch accepts any code.
            Contract.Requires(argumentsArray.Length == 0 || !(exceptionErrorCode > 0));
            ContractUtils.RequiresNotNull(argumentsArray, "argumentsArray");
            ContractUtils.RequiresNotNull(exception, "exception");
            ContractUtils.EnsuresNotNullResult<ValueResult[]>();
            return default;
        }

        /// <param name="exception">The exception.</param>
        /// <param name="exceptionErrorCode">Exception error code.</param>
        /// <param name="argumentsArray">Arrays of arguments.</param>
        [NotNull, PublicAPI]
        public OperationResult[] GetOperationResultWithException<TArguments>(
            [NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            // Same rule as for value results: a positive error code is only allowed when the batch
            // is empty.
            Contract.Requires(argumentsArray.Length == 0 || !(exceptionErrorCode > 0));
            ContractUtils.RequiresNotNull(argumentsArray, "argumentsArray");
            ContractUtils.RequiresNotNull(exception, "exception");
            ContractUtils.EnsuresNotNullResult<OperationResult[]>();
            return default;
        }

        /// <param name="exception">The exception.</param>
        /// <param name="argumentsArray">Arrays of arguments.</param>
        /// <param name="exceptionErrorCode">Exception operation error code.</param>
        [NotNull, PublicAPI]
        public DAVtqResult[] GetDAVtqResultWithException<TArguments>(
            [NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            // Same rule again: a positive error code is only allowed with an empty batch.
            Contract.Requires(argumentsArray.Length == 0 || !(exceptionErrorCode > 0));
            ContractUtils.RequiresNotNull(argumentsArray, "argumentsArray");
            ContractUtils.RequiresNotNull(exception, "exception");
            ContractUtils.EnsuresNotNullResult<DAVtqResult[]>();
            return default;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void SubscribeMultipleItemsFromOneServer(
            [NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] itemSubscriptionHandleArgumentsArray,
            [NotNull] ServerDescriptor serverDescriptor, Guid subscriptionSetId)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionHandleArgumentsArray, "itemSubscriptionHandleArgumentsArray");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        }

        public void UnsubscribeMultipleItems([NotNull] int[] handles, [NotNull] NetApiSubscription subscription)
        {
            ContractUtils.RequiresNotNull(handles, "handles");
            ContractUtils.RequiresNotNull(subscription, "subscription");
        }

        public void ChangeMultipleItemSubscriptions(
            [NotNull] DAHandleGroupArguments[] argumentsArray, [NotNull] NetApiSubscription subscription)
        {
            ContractUtils.RequiresNotNull(argumentsArray, "argumentsArray");
            ContractUtils.RequiresNotNull(subscription, "subscription");
        }

        private bool IsInActiveSet([NotNull] NetApiSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
            return default;
        }

        [PublicAPI]
        public void UnsubscribeAllItems(Guid subscriptionId)
        {
            // Cheap unlocked exit; the flags are checked again under the lock, because disposal
            // can start between this check and the lock.
            if (_disposing || _disposed) // Avoid touching a disposed managed object
                return;

            lock (_subscriptions)
            {
                // Check again while having exclusive access to the system objects
                if (_disposing || _disposed)
                    return;

                // Searched linearly by subscription id, because the dictionary is keyed by server
                // and not by id.
                Dictionary<ServerDescriptor, NetApiSubscription>.ValueCollection subscriptions =
                    _subscriptions.Values;
                // Null entries are skipped, so a server slot holding no subscription never
                // matches. If no id matches, the method returns without doing anything.
                NetApiSubscription matchingSubscription = subscriptions.FirstOrDefault((subscription) => subscription != null &&
                    subscription.SubscriptionId == subscriptionId);
                if (matchingSubscription == null)
                    return;
                // Called while still holding the _subscriptions lock, so the dictionary cannot
                // change during the unsubscribe.
                UnsubscribeAllItems(matchingSubscription);
            }
        }

        public void UnsubscribeAllItems([NotNull] NetApiSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
        }

        #endregion

        /// <summary>
        /// Releases ressources used by the current instance of the object.
        /// </summary>
        [PublicAPI]
        public void Dispose()
        {
            // https://msdn.microsoft.com/en-us/library/b1yfkh5e(v=vs.100).aspx
            Dispose(true);
            // Finalization is suppressed only after Dispose(true) returns, so a throw in
            // Dispose(true) leaves the finalizer as a fallback.
            GC.SuppressFinalize(this);
        }

        #region Private Static Methods

        #region // Conversion methods

        /// <summary>
        /// Converts a <see cref="ServerDescriptor"/> to an <see cref="Opc.URL"/>.
        /// </summary>
        /// <param name="serverDescriptor">Dcom server descriptor.</param>
        [NotNull]
        public static Opc.URL ToUrl([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.EnsuresNotNullResult<Opc.URL>();
            return default;
        }

        /// <summary>
        /// Converts a DANodeDescriptor to an OPC item identifier. 
        /// </summary>
        /// <param name="nodeDescriptor">DA node descriptor.</param>
        [CanBeNull]
        public static Opc.ItemIdentifier ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            return default;
        }

        /// <summary>
        /// Converts a DANodeDescriptor to an OPC item identifier. 
        /// </summary>
        /// <param name="nodeDescriptor">DA node descriptor.</param>
        /// <param name="clientHandle">Client handle.</param>
        [CanBeNull]
        public static Opc.ItemIdentifier ToItemIdentifier(
            [NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object clientHandle)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            return default;
        }

        /// <summary>
        /// Converts a value that can be used as a value in a NetApi API call to a value acceptable as an input to
        /// Easy.OPC DA API.
        /// </summary>
        /// <param name="value">The value.</param>
        [CanBeNull]
        public static object ToNetApiValue([CanBeNull] object value)
        {
            // Null passes through unchanged; every other value is also returned as is.
            if (value == null)
                return null;
            return value;
        }

        /// <summary>
        /// Converts a value originated in a NetApi API call to a value to be used in conjunction with Easy.OPC API.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isDataType">If set to <value>true</value>, the value is a COM data type value.</param>
        [CanBeNull]
        public static object ToDAValue([CanBeNull] object value, bool isDataType)
        {
            if (value == null)
            {
                // A missing data-type property is reported as VarType.Empty as a short, not null,
                // so callers expecting a type code always get one.
                if (isDataType)
                    return (short)VarType.Empty;
                return null;
            }

            Type type = value.GetType();
            // The runtime type of a Type instance is System.RuntimeType, not typeof(Type), so the
            // name check is needed to catch it.
            if (type == typeof(Type) || String.Equals(type.FullName, "System.RuntimeType"))
                // In .NET 2.0, type object does not have type System.Type; it has System.RuntimeType
                return (short)ToVarType(value as Type);
            // Quality is flattened to its numeric code so callers never see the OPC .NET struct.
            if (type == typeof(Quality))
                return ((Quality)value).GetCode();
            if (type == typeof(accessRights))
                // accessRights has int as underlying type
                return (int)value;
            if (type == typeof(euType))
                // euType has int as underlying type
                return (int)value;
            // Currently there are no other extended types that could appear in OPC-DA.

            return value;
        }

        [NotNull]
        public static DAVtqResult ToDAVtqResult(
            [CanBeNull] object state, [CanBeNull] ItemValueResult itemValueResult, int operationErrorCode, OpcTechnologies technology)
        {
            ContractUtils.EnsuresNotNullResult<DAVtqResult>();
            return default;
        }

        /// <summary>
        /// Only the good and good-local-override bits count as good. Uncertain and bad qualities,
        /// and any limit bits outside the compared value, return false.
        /// </summary>
        public static bool IsGoodQuality(Quality quality)
        {
            if (quality.QualityBits == qualityBits.good)
                return true;
            if (quality.QualityBits == qualityBits.goodLocalOverride)
                return true;
            return false;
        }

        public static void SetItemValueByDAVtq([NotNull] ItemValue itemValue, [NotNull] DAVtq vtq)
        {
            ContractUtils.RequiresNotNull(itemValue, "itemValue");
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        public static void SetItemValueByValue([NotNull] ItemValue itemValue, [CanBeNull] object netApiValue)
        {
            ContractUtils.RequiresNotNull(itemValue, "itemValue");
        }

        #endregion

        #region // "To" methods

        #region // Generic "To" methods for OPC DA

        /// <summary>
        /// Converts node path to an OPC item identifier.
        /// </summary>
        /// <param name="nodePath">Path to the node.</param>
        /// <param name="itemId">The item identifier.</param>
        [CanBeNull]
        private static Opc.ItemIdentifier ToItemIdentifier(
            [LocalizationRequired(false), NotNull] string nodePath,
            [LocalizationRequired(false), CanBeNull] string itemId)
        {
            ContractUtils.RequiresNotNull(nodePath, "nodePath");
            return default;
        }

        /// <summary>
        /// Converts browsing options from the Easy.OPC-specific structure to an OPC DA 3.0-specific structure.
        /// </summary>
        /// <param name="browseParameters">Easy.OPC-specific structure with browsing options.</param>
        [NotNull]
        private static Opc.Da.BrowseFilters ToDaBrowseFilters(
            [NotNull] DABrowseParameters browseParameters, out bool noBrowse, out bool removeHasChildren, out bool postFiltering)
        {
            noBrowse = default;
            removeHasChildren = default;
            postFiltering = default;
            ContractUtils.RequiresNotNull(browseParameters, "browseParameters");
            ContractUtils.EnsuresNotNullResult<Opc.Da.BrowseFilters>();
            return default;
        }

        /// <summary>
        /// Do post-filtering of the browsing options
        /// </summary>
        private static bool PostFiltering(
            [NotNull] BrowseElement element, [NotNull] DABrowseParameters browseParameters)
        {
            ContractUtils.RequiresNotNull(element, "element");
            ContractUtils.RequiresNotNull(browseParameters, "browseParameters");
            return default;
        }

        /// <summary>
        /// Given an array of item properties and a property ID, finds the property in the array with this ID
        /// and returns its Value object. 
        /// </summary>
        /// <remarks>
        /// If a property is not found, OperationException is thrown.
        /// </remarks>
        /// <param name="properties">Item properties to examine.</param>
        /// <param name="propertyID">The property identifier.</param>
        [CanBeNull]
        private static TResult GetPropertyValue<TResult>([CanBeNull] Opc.Da.ItemProperty[] properties, PropertyID propertyID)
        {
            // A null array, null entries or no matching ID all fall through to the throw; null is
            // never returned for a missing property.
            if (properties != null)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    // The first element with the matching ID wins, so duplicates after it are
                    // ignored.
                    if (properties[i] != null && properties[i].ID == propertyID)
                        return (TResult)ToDAValue(properties[i].Value, propertyID == Opc.Da.Property.DATATYPE);
                }
            }
            throw new OperationException();
        }

        /// <summary>
        /// Converts Opc.Da.BrowseElement to BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement
        /// </summary>
        /// <param name="element">Browse element.</param>
        /// <param name="basePath">Path to the node.</param>
        /// <param name="technology">Implementation technology.</param>
        [NotNull]
        private static DANodeElement ToDANodeElement(
            [NotNull] BrowseElement element, [CanBeNull] BrowsePath basePath, OpcTechnologies technology)
        {
            ContractUtils.RequiresNotNull(element, "element");
            ContractUtils.EnsuresNotNullResult<DANodeElement>();
            return default;
        }

        /// <summary>
        /// Converts Opc.Da.ItemProperty to BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElement
        /// </summary>
        /// <param name="itemProperty">Item property.</param>
        [NotNull]
        private static DAPropertyElement ToDAPropertyElement([NotNull] Opc.Da.ItemProperty itemProperty)
        {
            ContractUtils.RequiresNotNull(itemProperty, "itemProperty");
            ContractUtils.EnsuresNotNullResult<DAPropertyElement>();
            return default;
        }

        /// <summary>
        /// Converts a Type to a VarType.
        /// </summary>
        /// <param name="dataType">Data type (represented by Type object).</param>
        [NotNull]
        private static VarType ToVarType([CanBeNull] Type dataType)
        {
            ContractUtils.EnsuresNotNullResult<VarType>();
            return default;
        }

        [NotNull]
        private static DAPropertyId ToDAPropertyId(PropertyID propertyID)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();
            return default;
        }

        private static PropertyID ToPropertyID([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
            return default;
        }

        #endregion

        [NotNull]
        private static DAVtqResult ToDAVtqResult(
            [CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, OpcTechnologies technology)
        {
            ContractUtils.RequiresNotNull(operationResult, "operationResult");
            ContractUtils.EnsuresNotNullResult<DAVtqResult>();
            return default;
        }

        /// <summary>
        /// Converts a <see cref="ItemValue"/> to a <see cref="ValueResult"/>
        /// </summary>
        /// <param name="state">User defined state.</param>
        /// <param name="itemValue">ItemValue to be converted.</param>
        /// <param name="operationResult">Operation result.</param>
        /// <param name="operationErrorCode">Operation error code.</param>
        /// <param name="isDataType">If set to <value>true</value>, the value is a COM data type value.</param>
        [NotNull]
        private static ValueResult ToValueResult(
            [CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, bool isDataType)
        {
            ContractUtils.RequiresNotNull(operationResult, "operationResult");
            ContractUtils.EnsuresNotNullResult<ValueResult>();
            return default;
        }

        /// <summary>
        /// Converts an result to an operation result.
        /// </summary>
        /// <param name="result">Result to be converted.</param>
        /// <param name="state">User defined state.</param>
        /// <param name="e">An exception that was thrown.</param>
        /// <param name="exceptionErrorCode">Operation error code, if an exception has occurred.</param>
        /// <param name="itemNotReturned">Item result was not returned from DA.</param>
        [NotNull, PublicAPI, ContractVerification(false)]
        public static OperationResult ToOperationResult(
            [CanBeNull] Opc.IResult result, [CanBeNull] object state, [CanBeNull] Exception e,
            int exceptionErrorCode, bool itemNotReturned)
        {
            // Same rule as for the batch builders, except that it is waived when itemNotReturned
            // is set or when there is no exception.
            Contract.Requires(itemNotReturned || e == null || !(exceptionErrorCode > 0));
            ContractUtils.EnsuresNotNullResult<OperationResult>();
            return default;
        }

        #endregion

        /// <summary>
        /// Converts an OPC DA item-relevant in <see cref="Opc.Da.ItemValue"/>to
        /// an Easy.OPC DA item-relevant <see cref="DAVtq"/> structure.
        /// </summary>
        /// <param name="itemValue">The item value.</param>
        [NotNull]
        private static DAVtq ToDAVtq([NotNull] Opc.Da.ItemValue itemValue, OpcTechnologies technology)
        {
            ContractUtils.RequiresNotNull(itemValue, "itemValue");
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            return default;
        }

        [NotNull]
        public static Item ToItem([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAGroupParameters groupParameters)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            ContractUtils.EnsuresNotNullResult<Item>();
            return default;
        }

        public static int SetItemParameters([NotNull] Item item, [NotNull] DAGroupParameters groupParameters)
        {
            ContractUtils.RequiresNotNull(item, "item");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            return default;
        }

        public static bool SetGroupParameters([NotNull] DAGroupParameters groupParameters, [NotNull] Item item)
        {
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            ContractUtils.RequiresNotNull(item, "item");
            return default;
        }
        #endregion

        #region Event handlers

        private void OnItemChanged(
            [NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, "easyDAItemChangedEventArgs");
        }

        private void OnSubscriptionCanceled([NotNull] NetApiSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
        }
        #endregion
    }
}
