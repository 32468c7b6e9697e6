/*
 * Bridges an OPC UA SDK server to a generic server provider. DefineAddressSpace turns folder back
 * ends into SDK node states and hooks each node's value, user access level and user role
 * permission reads, and value writes, to the provider. Values pass through a coerce, convert and
 * post-process pipeline on reads, and through a type check, conversion and dimension check on
 * writes. SDK session, subscription and endpoint notifications update two counters and raise
 * events, while user verification and role IDs first go to event handlers and fall back to the
 * base class. Each subscribed data item gets a UADataSubscription, held in a reference-keyed
 * dictionary between its add and its remove, and a per-variable subscription count switches item
 * polling off and back on.
 */
using Microsoft.Extensions.Logging;

using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;


using Opc.Ua;
using Opc.Ua.Configuration;
using Opc.Ua.Server;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.OperationModel;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Security;
using BriviNex.EasyOpc.UA.Security.OperationModel;
using BriviNex.EasyOpc.UA.Security.Subject;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Internal;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.Server;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

using IUserIdentity = BriviNex.BaseLib.Security.Subject.IUserIdentity;




namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    internal class UAEasyServerHost :
        UAServerHost,
        IEasyUAServerConnectionMonitoring,
        IReadOnlyStartable,
        IEasyUAServerEndpointMonitoring,
        IEasyUAServerSubscriptionMonitoring
    {
        /// <summary>
        /// Null checks run inside the base-constructor argument list, so they happen before the
        /// base constructor body. The instance parameters are also read there for ParallelPolling,
        /// which is the only part of them the base receives.
        /// </summary>
        public UAEasyServerHost(
            [NotNull] UAEasyServerEngine easyServerEngine,
            [ItemNotNull] [NotNull] IReadOnlyList<string> endpointUrlStringList,
            [ItemNotNull] [NotNull] IReadOnlyList<string> alternateEndpointUrlStringList,
            [ItemNotNull] [NotNull] IReadOnlyList<string> hostNameList,
            UAMessageSecurityModes messageSecurityModes,
            UserIdentityTokenTypes userIdentityTokenTypes,
            bool registerWithLds,
            bool secureLdsRegistration,
            [ItemNotNull] [NotNull] IReadOnlyKeyedCollection<string, UANamespaceMetadata> namespaceMetadataKeyedCollection,
            [NotNull] IUAGenericServerProvider genericServerProvider,
            [ItemNotNull] [NotNull] IReadOnlyList<UAFolderBackEnd> objectsBackEndList,
            [NotNull] EasyUAServerInstanceParameters instanceParameters)
            : base(
                Check.PassThroughNonNull(easyServerEngine, nameof(easyServerEngine)),
                Check.PassThroughAllNonNull(endpointUrlStringList, nameof(endpointUrlStringList)),
                Check.PassThroughAllNonNull(alternateEndpointUrlStringList, nameof(alternateEndpointUrlStringList)),
                Check.PassThroughAllNonNull(hostNameList, nameof(hostNameList)),
                messageSecurityModes, userIdentityTokenTypes, registerWithLds, secureLdsRegistration,
                Check.PassThroughNonNull(instanceParameters, nameof(instanceParameters)).ParallelPolling
                )
        {
            // Every read, write, conversion-error report and subscription call below goes through
            // this provider.
            _genericServerProvider = genericServerProvider;
            // Kept for MinimumSamplingInterval, which is read on each access rather than copied.
            _instanceParameters = instanceParameters;
            NamespaceMetadataKeyedCollection = namespaceMetadataKeyedCollection;

            // Each entry is only a root: DefineAddressSpace hands it to DefineObjects with no
            // parent state, so its children become the top-level nodes and the entry itself gets
            // no node.
            _objectsBackEndList = objectsBackEndList;
        }


        /// <summary>
        /// Returns null on success, with the coerced copy in the out parameter, or a failure
        /// result. On a conversion failure or an array-dimension failure the out value is null. Bad
        /// input and data types that cannot be resolved count as success and give back the input
        /// unchanged. Example: declared dimensions [3, 4] and a coerced int[2, 5] pass dimension 0
        /// (2 is at most 3) but fail dimension 1 (5 is above 4), giving BadOutOfRange. Declared
        /// dimensions [3, 0] would pass, because 0 sets no bound.
        /// </summary>
        [CanBeNull]
        private static ServiceResult CoerceReadAttributeData(
            // ReSharper disable once UnusedParameter.Local
            [NotNull] UAAttributeData attributeData,
            [NotNull] UANodeId dataTypeId,
            int valueRank,
            [NotNull] [ItemNotNull] IReadOnlyList<int> arrayDimensions,
            [CanBeNull] out UAAttributeData coercedAttributeData)
        {
            // Cleared first so the conversion and dimension failures below leave it null.
            coercedAttributeData = null;
            // A bad status (such as a refusal) carries no value to coerce; it is passed on as it is.
            if (attributeData.StatusCode.IsBad)
            {
                // The caller treats a null result as success, so the bad status reaches the client
                // through the data value, not as a service failure.
                coercedAttributeData = attributeData;
                return null;
            }

            // Get the data type .NET type.
            if (!UAType.TryGetDataType(dataTypeId, out var dataType))
            {
                // No conversion is attempted, so the value keeps the type the provider gave it.
                coercedAttributeData = attributeData;
                return null;
            }

            // Adjust the .NET value to reflect the value rank.
            var valueType = UAType.GetValueType(dataType, valueRank);

            // Try to convert it.
            var exception = BriviNex.EasyOpc.UA.Toolkit.ClientServer.UAClientServerEngine.ConvertValue(attributeData.Value, valueType, out var coercedValue);
            // The exception becomes the service result, and coercedAttributeData stays null.
            if (exception is not null)
            {
                return new ServiceResult(exception);
            }

            // A ByteString carried as byte[] is one scalar value, so it is kept out of the
            // array-dimension check; any other array is measured per dimension.
            var valueArray = dataTypeId.Match(UADataTypeIds.ByteString) && coercedValue?.GetType() == typeof(byte[])
                ? null
                : coercedValue as Array;
            if (valueArray is not null)
            {
                // Used below as one length per array dimension, indexed in step with
                // arrayDimensions.
                var lengths = valueArray.GetLengths();

                // The loop runs over the declared dimensions only, so extra dimensions in the
                // value go unchecked here.
                for (var i = 0; i < arrayDimensions.Count; i++)
                {
                    var maximum = arrayDimensions[i];
                    // A maximum of zero means the dimension has no declared bound, so only
                    // non-zero entries limit the length.
                    if (maximum != 0)
                    {
                        // Dimensions the value does not have are skipped, so a declared rank
                        // longer than the actual array is not an error.
                        if (i < lengths.Length && lengths[i] > maximum)
                        {
                            // Only the first dimension that is too long is reported, and the
                            // remaining dimensions are not checked.
                            return ServiceResult.Create(
                                Opc.Ua.StatusCodes.BadOutOfRange,
                                "Attempt to read a value that exceeds the maximum array dimensions. Dimension {0}, maximum length {1}, actual length {2}.",
                                i, maximum, lengths[i]);
                        }
                    }
                }
            }

            // The coerced value goes into a copy, so the caller's attribute data is left
            // unchanged.
            var attributeDataHelper = new UAAttributeData(attributeData);
            // Only the value changes. The status and the other fields come from the copy of the
            // input.
            attributeDataHelper.Value = coercedValue;
            coercedAttributeData = attributeDataHelper;
            // Success: the caller goes on to build an SDK DataValue from coercedAttributeData.
            return null;
        }

        /// <summary>
        /// Maps the SDK's double sampling interval to whole milliseconds. Negative stays -1, zero
        /// stays 0, values above int.MaxValue are clamped, and any positive fraction rounds up to
        /// at least 1, e.g. 0.4 gives 1 and 250.9 gives 250.
        /// </summary>
        private static int SamplingIntervalFromSdk(double sdkSamplingInterval)
        {
            // Any negative input, e.g. -0.5 or -1000, collapses to the single value -1.
            if (sdkSamplingInterval < 0)
            {
                return -1;
            }

            if (sdkSamplingInterval == 0)
            {
                return 0;
            }

            // Clamping first keeps the int cast below from overflowing.
            if (sdkSamplingInterval > int.MaxValue)
            {
                return int.MaxValue;
            }

            // Truncation alone would turn a small positive interval into 0, which has its own
            // meaning, so the result is raised to 1.
            return Math.Max(1, (int)sdkSamplingInterval);
        }


        /// <summary>
        /// The base definitions come first. The back-end trees are then attached, each starting
        /// with a null parent so that its first level goes under the Objects folder.
        /// </summary>
        public override void DefineAddressSpace(
            ToolkitNodeManager toolkitNodeManager, IDictionary<NodeId, IList<IReference>> externalReferenceListDictionary)
        {
            base.DefineAddressSpace(toolkitNodeManager, externalReferenceListDictionary);

            foreach (var objectsBackEnd in _objectsBackEndList)
            {
                DefineObjects(toolkitNodeManager, externalReferenceListDictionary, null, objectsBackEnd);
            }
        }


        // ----- IReadOnlyStartable -----

        public bool IsStarted => true;


        // ----- IEasyUAServerConnectionMonitoring -----

        public event FailureEventHandler AddressSpaceError;

        /// <summary>
        /// Raised from OnGetIdentityContextSecurityRoleIds. A handler that sets Handled decides the
        /// roles through Result, and if no handler does, the base class decides.
        /// </summary>
        public event UAGetIdentityContextSecurityRoleIdsEventHandler GetIdentityContextSecurityRoleIds;

        /// <summary>
        /// Raised from OnVerifyUser. A handled result counts only if it is not Undefined and a
        /// UserIdentity is supplied; otherwise the outcome is Rejected.
        /// </summary>
        public event VerifyUserEventHandler VerifyUser;

        /// <summary>
        /// Raised in OnSdkSessionCreated and lowered in OnSdkSessionClosing, each time before the
        /// matching event, so handlers see the updated count.
        /// </summary>
        public int ClientSessionCount { get; private set; }

        public event EasyUAClientSessionConnectionEventHandler ClientSessionConnected;

        public event EasyUAClientSessionConnectionEventHandler ClientSessionDisconnected;

        /// <summary>
        /// Raised by the four endpoint overrides below with Connecting, Connected, Closing or
        /// Closed, each with fresh empty statistics.
        /// </summary>
        public event EasyUAServerEndpointStateChangedEventHandler EndpointStateChanged;

        /// <summary>
        /// Raised in OnSdkSubscriptionCreated and lowered in OnSdkSubscriptionDeleted before their
        /// events. A changed subscription leaves it as it is.
        /// </summary>
        public int ClientSubscriptionCount { get; private set; }

        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionChanged;

        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionCreated;

        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionDeleted;


        // ----- UAServerHost -----

        protected override void OnEndpointClosed(string endpointUrlString, Exception exception, int retrialDelay)
        {
            // The base runs before the event, so handlers see the state after the base has handled
            // the close.
            base.OnEndpointClosed(endpointUrlString, exception, retrialDelay);

            // Closed carries the exception and the retry delay, so listeners can tell a failure
            // from a normal close.
            var connectedCondition =
                new ConnectedCondition
                {
                    ConnectionState = CommunicationConnectionState.Closed,
                    Exception = exception,
                    RetrialDelay = retrialDelay,
                };
            // MessageSecurityModes is the host-wide setting given to the constructor, not a value
            // for this one endpoint.
            RaiseEndpointStateChanged(
                new EasyUAServerEndpointStateChangedEventArgs(
                    connectedCondition: connectedCondition,
                    statistics: new ConnectedConditionStatistics(),
                    endpointUrlString: endpointUrlString,
                    messageSecurityModes: MessageSecurityModes
                    ));
        }

        /// <summary>
        /// Maps to Closing, with no exception or retry delay, unlike the Closed case above.
        /// </summary>
        protected override void OnEndpointClosing(string endpointUrlString)
        {
            base.OnEndpointClosing(endpointUrlString);

            RaiseEndpointStateChanged(
                new EasyUAServerEndpointStateChangedEventArgs(
                    connectedCondition: new ConnectedCondition { ConnectionState = CommunicationConnectionState.Closing },
                    statistics: new ConnectedConditionStatistics(),
                    endpointUrlString: endpointUrlString,
                    messageSecurityModes: MessageSecurityModes));
        }

        /// <summary>
        /// An open endpoint is reported as Connected.
        /// </summary>
        protected override void OnEndpointOpen(string endpointUrlString)
        {
            base.OnEndpointOpen(endpointUrlString);

            RaiseEndpointStateChanged(
                new EasyUAServerEndpointStateChangedEventArgs(
                    connectedCondition: new ConnectedCondition { ConnectionState = CommunicationConnectionState.Connected },
                    statistics: new ConnectedConditionStatistics(),
                    endpointUrlString: endpointUrlString,
                    messageSecurityModes: MessageSecurityModes));
        }

        /// <summary>
        /// An endpoint being opened is reported as Connecting.
        /// </summary>
        protected override void OnEndpointOpening(string endpointUrlString)
        {
            base.OnEndpointOpening(endpointUrlString);

            RaiseEndpointStateChanged(
                new EasyUAServerEndpointStateChangedEventArgs(
                    connectedCondition: new ConnectedCondition { ConnectionState = CommunicationConnectionState.Connecting },
                    statistics: new ConnectedConditionStatistics(),
                    endpointUrlString: endpointUrlString,
                    messageSecurityModes: MessageSecurityModes));
        }

        /// <summary>
        /// Handlers run before the base, so a handler can override the role IDs the base would have
        /// given.
        /// </summary>
        protected override IEnumerable<string> OnGetIdentityContextSecurityRoleIds(IIdentityContext identityContext)
        {
            var eventArgs = new UAGetIdentityContextSecurityRoleIdsEventArgs(identityContext);
            // The handlers fill Handled and Result on eventArgs, and the lines below read them.
            RaiseGetIdentityContextSecurityRoleIdsEventArgs(eventArgs);

            // If no handler marks the event handled, the base class decides the roles; a handled
            // event with a null result means no roles.
            if (!eventArgs.Handled)
            {
                return base.OnGetIdentityContextSecurityRoleIds(identityContext);
            }

            return eventArgs.Result ?? Array.Empty<string>();
        }

        /// <summary>
        /// Handlers get the first chance to decide. The base is used only when none sets Handled.
        /// </summary>
        protected override UserVerificationOutcome OnVerifyUser(IUserIdentityToken userIdentityToken, out IUserIdentity userIdentity)
        {
            var eventArgs = new VerifyUserEventArgs(userIdentityToken);
            RaiseVerifyUser(eventArgs);

            if (!eventArgs.Handled)
            {
                return base.OnVerifyUser(userIdentityToken, out userIdentity);
            }

            // Handled.
            var result = UserVerificationOutcome.Rejected;
            // The out identity is the handler's even when the outcome below stays Rejected, e.g. a
            // handled Undefined result with a non-null identity.
            userIdentity = eventArgs.UserIdentity;
            // Both conditions must hold. A handler that returns a result but no identity is still
            // rejected.
            if (eventArgs.Result != UserVerificationOutcome.Undefined && userIdentity is not null)
            {
                result = eventArgs.Result;
            }

            return result;
        }

        /// <summary>
        /// Combined with each variable's own minimum when its node state is created, and -1 there
        /// takes precedence.
        /// </summary>
        protected internal override int MinimumSamplingInterval => _instanceParameters.MinimumSamplingInterval;

        /// <summary>
        /// Set once in the constructor and looked up by namespace URI to find default permission
        /// assignments.
        /// </summary>
        protected internal override IReadOnlyKeyedCollection<string, UANamespaceMetadata> NamespaceMetadataKeyedCollection { get; }

        /// <summary>
        /// This and the other SDK session hooks that only call the base do nothing more in this
        /// host, so only created and closing sessions affect the count and raise events.
        /// </summary>
        protected internal override void OnSdkSessionActivated(ISession sdkSession, bool contextChanged)
        {
            base.OnSdkSessionActivated(sdkSession, contextChanged);
        }

        protected internal override void OnSdkSessionActivateFailure(ActivateSessionRequest sdkActivateSessionRequest, Exception exception)
        {
            base.OnSdkSessionActivateFailure(sdkActivateSessionRequest, exception);
        }

        protected internal override void OnSdkSessionActivating(ActivateSessionRequest sdkActivateSessionRequest)
        {
            base.OnSdkSessionActivating(sdkActivateSessionRequest);
        }

        /// <summary>
        /// Paired with OnSdkSessionCreated: the count is lowered here, and the disconnect event
        /// carries the same kind of session data as the connect event.
        /// </summary>
        protected internal override void OnSdkSessionClosing(ISession sdkSession)
        {
            base.OnSdkSessionClosing(sdkSession);

            // Update state.
            ClientSessionCount--;

            // The event data is read from the session while it is closing, so its ID, endpoint and
            // name are still available.
            RaiseClientSessionDisconnected(CreateClientSessionConnectionEventArgs(sdkSession));
        }

        protected internal override void OnSdkSessionCreated(ISession sdkSession)
        {
            base.OnSdkSessionCreated(sdkSession);

            // Update state.
            ClientSessionCount++;

            RaiseClientSessionConnected(CreateClientSessionConnectionEventArgs(sdkSession));
        }

        /// <summary>
        /// A failed session create does not change the count or raise an event.
        /// </summary>
        protected internal override void OnSdkSessionCreateFailure(CreateSessionRequest sdkCreateSessionRequest, Exception exception)
        {
            base.OnSdkSessionCreateFailure(sdkCreateSessionRequest, exception);
        }

        protected internal override void OnSdkSessionCreating(CreateSessionRequest sdkCreateSessionRequest)
        {
            base.OnSdkSessionCreating(sdkCreateSessionRequest);
        }

        /// <summary>
        /// A changed subscription raises an event but leaves ClientSubscriptionCount as it is.
        /// </summary>
        protected internal override void OnSdkSubscriptionChanged(ToolkitSubscription sdkSubscription)
        {
            base.OnSdkSubscriptionChanged(sdkSubscription);

            RaiseClientSubscriptionChanged(CreateClientSubscriptionLifetimeEventArgs(sdkSubscription));
        }

        /// <summary>
        /// Count and event mirror OnSdkSubscriptionDeleted, which undoes both.
        /// </summary>
        protected internal override void OnSdkSubscriptionCreated(ToolkitSubscription sdkSubscription)
        {
            base.OnSdkSubscriptionCreated(sdkSubscription);

            // Update state.
            ClientSubscriptionCount++;

            RaiseClientSubscriptionCreated(CreateClientSubscriptionLifetimeEventArgs(sdkSubscription));
        }

        /// <summary>
        /// The count is lowered before the event, so handlers see the new total.
        /// </summary>
        protected internal override void OnSdkSubscriptionDeleted(ToolkitSubscription sdkSubscription)
        {
            base.OnSdkSubscriptionDeleted(sdkSubscription);

            // Update state.
            ClientSubscriptionCount--;

            RaiseClientSubscriptionDeleted(CreateClientSubscriptionLifetimeEventArgs(sdkSubscription));
        }

        /// <summary>
        /// Connects one SDK monitored item to the provider. The return value is the provider's
        /// answer, or false when the node is not a data variable. In that case nothing is stored
        /// and the count is not touched, and the modify and remove overrides return early for the
        /// same type test. Otherwise the dictionary entry is made before the provider is asked and
        /// stays whatever it answers, so a later modify or remove finds it.
        /// </summary>
        protected internal override bool OnSubscribedItemAdded(ServerSystemContext sdkServerSystemContext, UAServerSubscribedItem serverSubscribedItem)
        {
            base.OnSubscribedItemAdded(sdkServerSystemContext, serverSubscribedItem);

            // Get the state.
            var baseVariableState = serverSubscribedItem.VariableState;

            // We only support data variables
            if (baseVariableState is not ToolkitDataVariableState toolkitDataVariableState)
            {
                // Rejected before any state changes, so the matching remove has nothing to undo.
                return false;
            }

            // Resolved once here and captured by the callback below, so later updates are reported
            // under the context of this add.
            var serverOperationContext = GetServerOperationContext(sdkServerSystemContext);
            // State holds the UADataVariable given when the node state was created in
            // CreateBranchBaseInstanceState.
            var dataVariable = (UADataVariable)toolkitDataVariableState.State;
            var sdkMonitoredItem = serverSubscribedItem.MonitoredItem;
            var sdkDataAction = serverSubscribedItem.DataAction;
            // The callback is what the provider calls with new data. It runs the same read
            // conversion as a client read, using this monitored item's index range and data
            // encoding, and the sampling interval is mapped from the SDK value, e.g. 0.4 ms
            // becomes 1.
            var subscription =
                new UADataSubscription(
                    attributeData =>
                    {
                        // While the node is polled per item, pushed updates are dropped here, so
                        // the two sources do not both feed the monitored item.
                        if (toolkitDataVariableState.UseItemPolling)
                        {
                            return;
                        }

                        // The context passed here is the subscribed item's own context, not the
                        // operation context captured above.
                        var serviceResult = ConvertReadAttributeDataToSdkDataValue(
                            attributeData, dataVariable, serverSubscribedItem.Context, toolkitDataVariableState,
                            sdkMonitoredItem.IndexRange, sdkMonitoredItem.DataEncoding, out var sdkDataValue);
                        if (ServiceResult.IsBad(serviceResult))
                        {
                            // Reported with the Update action, so the provider can tell
                            // subscription failures from read and write failures.
                            _genericServerProvider.ConversionError(serverOperationContext, dataVariable, UADataVariableConversionAction.Update,
                                UAServiceResultUtilities.FromSdkServiceResult(serviceResult));
                        }

                        // The SDK data action is always called, even after a failed conversion,
                        // with an empty value, so the client still receives the bad status.
                        sdkDataValue ??= new DataValue();
                        sdkDataAction(serviceResult, sdkDataValue);
                    },
                    SamplingIntervalFromSdk(sdkMonitoredItem.SamplingInterval)
                    );
            // Keyed by reference, so each subscribed item object maps to its own subscription, and
            // adding the same item twice fails.
            _dataSubscriptionDictionary.AddNew(serverSubscribedItem, subscription);

            // The count is raised before the provider is asked, and stays raised even if the
            // provider returns false.
            toolkitDataVariableState.SubscriptionCount++;
            // The provider receives the same subscription object that is stored in the dictionary,
            // so later modify and remove calls pass it the identical instance.
            var result = _genericServerProvider.AddDataSubscription(serverOperationContext, dataVariable, subscription);
            // Only the first successful subscriber turns item polling off; the earlier setting is
            // saved so that the last removal can restore it.
            if (result && toolkitDataVariableState.SubscriptionCount == 1)
            {
                toolkitDataVariableState.SaveUseItemPolling = toolkitDataVariableState.UseItemPolling;
                toolkitDataVariableState.UseItemPolling = false;
            }

            // A false result still leaves the dictionary entry and the raised count, and
            // OnSubscribedItemRemoved undoes both.
            return result;
        }

        /// <summary>
        /// Only the sampling interval is carried over from the SDK item. The stored subscription is
        /// changed in place, and the provider is then told about it.
        /// </summary>
        protected internal override void OnSubscribedItemModified(ServerSystemContext sdkServerSystemContext, UAServerSubscribedItem serverSubscribedItem)
        {
            base.OnSubscribedItemModified(sdkServerSystemContext, serverSubscribedItem);

            // Get the state.
            var baseVariableState = serverSubscribedItem.VariableState;

            // We only support data variables
            if (baseVariableState is not ToolkitDataVariableState toolkitDataVariableState)
            {
                return;
            }

            var dataVariable = (UADataVariable)toolkitDataVariableState.State;
            var sdkMonitoredItem = serverSubscribedItem.MonitoredItem;


            // Same mapping as on add, e.g. 250.9 ms becomes 250 and -3 becomes -1.
            var samplingInterval = SamplingIntervalFromSdk(sdkMonitoredItem.SamplingInterval);

            // The indexer throws if this item was never added, for example when the add had ended
            // early.
            var subscription = _dataSubscriptionDictionary[serverSubscribedItem];
            // The interval is set before the provider is called, so the provider sees the new
            // value.
            subscription.SetSamplingInterval(samplingInterval);

            var sdkOperationContext = GetServerOperationContext(sdkServerSystemContext);
            // The subscription passed is the same instance given to AddDataSubscription.
            _genericServerProvider.ModifyDataSubscription(sdkOperationContext, dataVariable, subscription);
        }

        /// <summary>
        /// Undoes OnSubscribedItemAdded in reverse: the count and polling mode first, then the
        /// provider, and last the dictionary entry.
        /// </summary>
        protected internal override void OnSubscribedItemRemoved(ServerSystemContext sdkServerSystemContext, UAServerSubscribedItem serverSubscribedItem)
        {
            base.OnSubscribedItemRemoved(sdkServerSystemContext, serverSubscribedItem);

            // Get the state.
            var baseVariableState = serverSubscribedItem.VariableState;

            // We only support data variables
            if (baseVariableState is not ToolkitDataVariableState toolkitDataVariableState)
            {
                return;
            }

            // Lowered even if the provider refused the add, matching the add, which raised it
            // either way.
            toolkitDataVariableState.SubscriptionCount--;
            // The saved polling mode is restored only when the last subscriber leaves, matching
            // the save made on the first add.
            if (toolkitDataVariableState.SubscriptionCount == 0)
            {
                toolkitDataVariableState.UseItemPolling = toolkitDataVariableState.SaveUseItemPolling;
            }

            var dataVariable = (UADataVariable)toolkitDataVariableState.State;
            // Looked up while the entry still exists. Like the indexer in the modify override, it
            // throws for an item that was never added.
            var subscription = _dataSubscriptionDictionary[serverSubscribedItem];

            var operationContext = GetServerOperationContext(sdkServerSystemContext);
            // The provider gets the same instance it received on add.
            _genericServerProvider.RemoveDataSubscription(operationContext, dataVariable, subscription);

            // The entry is removed after the provider has been told, because the provider call
            // still needs the subscription.
            _dataSubscriptionDictionary.RemoveExisting(serverSubscribedItem);
        }


        // ----- Private Functions -----

        private bool ExplicitRolePermissions => false;

        /// <summary>
        /// Like ExplicitRolePermissions, fixed at false, so ReadUserRolePermissionsFromServerNode
        /// always compares the user's assignment with the namespace default first.
        /// </summary>
        private bool ExplicitUserRolePermissions => false;

        /// <summary>
        /// Applied to both data variable and folder states, so every node made here computes its
        /// user role permissions per caller through ReadUserRolePermissionsFromServerNode.
        /// </summary>
        private void ConfigureBaseInstanceState([NotNull] BaseInstanceState baseInstanceState,
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd)
        {
            baseInstanceState.OnReadUserRolePermissions +=
                (ISystemContext context, NodeState node, ref RolePermissionTypeCollection value) =>
                    ReadUserRolePermissionsFromServerNode(serverNodeBackEnd, context, node, out value);
        }

        /// <summary>
        /// Read pipeline shared by client reads and subscription updates: coerce to the declared
        /// type and dimensions, convert to an SDK DataValue, then let PostprocessRead apply the
        /// index range and data encoding. On success the result is null or a non-bad result from
        /// PostprocessRead.
        /// </summary>
        [CanBeNull]
        private ServiceResult ConvertReadAttributeDataToSdkDataValue(
            [NotNull] UAAttributeData attributeData,
            [NotNull] UADataVariable dataVariable, [NotNull] ISystemContext sdkSystemContext,
            [NotNull] ToolkitDataVariableState toolkitDataVariableState,
            NumericRange sdkIndexRange, [CanBeNull] QualifiedName sdkDataEncoding,
            [CanBeNull] out DataValue sdkDataValue)
        {
            // Stays null when coercion fails, since the conversion below is then skipped.
            sdkDataValue = null;

            var serviceResult = CoerceReadAttributeData(attributeData, dataVariable.DataTypeId, dataVariable.ValueRank, dataVariable.ArrayDimensions, out var coercedAttributeData);
            if (serviceResult is not null)
            {
                // Any non-null result from coercion is a failure, because coercion signals success
                // with null.
                return serviceResult;
            }

            var exception = MemoryConverter.MakeSdkDataValue(coercedAttributeData, UAAttributeId.Value, out sdkDataValue);
            if (exception is not null)
            {
                return new ServiceResult(exception);
            }

            // PostprocessRead works on a local copy of the value. On a bad result sdkDataValue
            // keeps the value from before post-processing, and ReadValueFromServerDataVariable
            // still returns that value.
            var value = sdkDataValue.Value;
            var result = toolkitDataVariableState.PostprocessRead(sdkSystemContext, sdkIndexRange, sdkDataEncoding, ref value);
            if (ServiceResult.IsBad(result))
            {
                return result;
            }

            sdkDataValue.Value = value;
            // A non-bad result from PostprocessRead, which may be other than Good, is passed back
            // unchanged.
            return result;
        }

        /// <summary>
        /// Write pipeline before the provider sees the value: wrap it in an SDK DataValue, convert
        /// it to UAAttributeData, check it against the node's declared array dimensions, and reject
        /// index ranges. Returns null on success.
        /// </summary>
        [CanBeNull]
        private ServiceResult ConvertWriteSdkDataValueToAttributeData(
            [CanBeNull] object sdkValue, StatusCode sdkStatusCode, DateTime sdkTimestamp,
            [NotNull] UADataVariable dataVariable, [NotNull] ISystemContext sdkSystemContext,
            [NotNull] ToolkitDataVariableState toolkitDataVariableState,
            NumericRange sdkIndexRange, [CanBeNull] QualifiedName sdkDataEncoding,
            [CanBeNull] out UAAttributeData attributeData)
        {
            // The raw value is wrapped so the converter gets an ordinary SDK DataValue.
            var variant = new Variant(sdkValue);
            var statusCode = sdkStatusCode;
            // The server timestamp is not taken from the client write; DateTime.MinValue marks it
            // as not set.
            var sdkTimestampServer = DateTime.MinValue;
            var sdkDataValue = new DataValue(variant, statusCode, sdkTimestamp, sdkTimestampServer);
            Exception exception;
            List<Exception> exceptionList;
            // Both timestamps are requested, so the client's source timestamp is carried into the
            // attribute data.
            exception = MemoryConverter.MakeAttributeData(sdkDataValue, TimestampsToReturn.Both, UAAttributeId.Value, out attributeData, out exceptionList);

            if (exception is not null)
            {
                return new ServiceResult(exception);
            }

            // Check whether the value is within ValueRanks and ArrayDimensions defined by the Attribute Model.
            var variableArrayDimensions = toolkitDataVariableState.ArrayDimensions;
            if (variableArrayDimensions is not null)
            {
                var attributeValue = attributeData.Value;
                // As in CoerceReadAttributeData, a byte[] for a ByteString variable counts as one
                // scalar and is not measured.
                var valueArray = dataVariable.DataTypeId.Match(UADataTypeIds.ByteString) && attributeValue?.GetType() == typeof(byte[])
                    ? null
                    : attributeValue as Array;
                if (valueArray is not null)
                {
                    var lengths = valueArray.GetLengths();

                    for (var i = 0; i < variableArrayDimensions.Count; i++)
                    {
                        var maximum = variableArrayDimensions[i];
                        // Example: declared [10] and a written array of 12 fails at dimension 0
                        // with maximum 10 and actual 12. Declared [0] would accept any length.
                        if (maximum != 0)
                        {
                            if (i < lengths.Length && lengths[i] > maximum)
                            {
                                return ServiceResult.Create(
                                    StatusCodes.BadOutOfRange,
                                    "Attempt to write a value that exceeds the maximum array dimensions. Dimension {0}, maximum length {1}, actual length {2}.",
                                    i, maximum, lengths[i]);
                            }
                        }
                    }
                }
            }

            // Writes with an index range are rejected here, after the conversion and dimension
            // checks, so only whole values can be written.
            if (sdkIndexRange.Dimensions != 0)
            {
                return StatusCodes.BadIndexRangeInvalid;
            }

            // Success: attributeData is ready to be passed to the provider.
            return null;
        }

        /// <summary>
        /// Builds the SDK node state for one back end: a data variable state with read, write and
        /// access hooks, or a folder state. Returns null, after raising AddressSpaceError, when the
        /// node ID or the data type ID cannot be resolved. It also returns null, with no event, for
        /// any other kind of back end, and DefineObjects then skips that node and everything under
        /// it.
        /// </summary>
        [CanBeNull]
        private BaseInstanceState CreateBranchBaseInstanceState(
            [NotNull] ToolkitNodeManager nodeManager,
            [NotNull] [ItemNotNull] IDictionary<NodeId, IList<IReference>> externalReferenceListDictionary,
            [CanBeNull] NodeState parentNodeState,
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd)
        {
            // The descriptor supplies the node ID, which is resolved to an SDK namespace index and
            // identifier.
            var nodeDescriptor = serverNodeBackEnd.MakeNodeDescriptor();
            var exception = MemoryConverter.ResolveNodeId(nodeDescriptor.NodeId, out var identifier);
            if (exception is not null)
            {
                // The failure is reported as an event rather than thrown, so the rest of the
                // address space is still built.
                RaiseAddressSpaceError(new FailureEventArgs(
                    new UAEngineException(UAServerEngineErrorCodes.CannotResolveServerNodeId,
                        $"Cannot resolve server node Id: {nodeDescriptor.NodeId}.", exception)));
                return null;
            }

            var namespaceIndex = identifier.NamespaceIndex;
            var identifierValue = identifier.Identifier;
            // Null when the node's permissions equal its namespace default, so the node gets no
            // role permissions of its own.
            var roleIdPermissions = GetSdkRolePermissions(serverNodeBackEnd);

            switch (serverNodeBackEnd)
            {
                case UADataVariableBackEnd dataVariableBackEnd:
                {
                    var dataVariable = dataVariableBackEnd.DataVariable;
                    exception = MemoryConverter.ResolveNodeId(dataVariable.DataTypeId, out var dataTypeIdentifier);
                    if (exception is not null)
                    {
                        RaiseAddressSpaceError(new FailureEventArgs(
                            new UAEngineException(UAServerEngineErrorCodes.CannotResolveDataTypeId,
                                $"Cannot resolve data type Id: {dataVariable.DataTypeId}.", exception)));

                        return null;
                    }

                    // No declared dimensions are passed to the SDK as null, not as an empty list.
                    var dimensions = (dataVariable.ArrayDimensions.Count == 0)
                        ? null
                        : new Opc.Ua.ReadOnlyList<uint>(dataVariable.ArrayDimensions.Select(i => (uint)i).ToList());
                    // If either the variable or the instance declares -1, the SDK gets 0;
                    // otherwise the larger value wins, e.g. 100 and 250 give 250.
                    double samplingInterval = (dataVariable.MinimumSamplingInterval == -1) || (MinimumSamplingInterval == -1)
                        ? 0 : Math.Max(dataVariable.MinimumSamplingInterval, MinimumSamplingInterval);
                    // The access levels are cast to the SDK byte form, and the data variable is
                    // handed in as the state's State, which the subscription overrides cast back.
                    var toolkitDataVariableState = CreateToolkitDataVariableState(
                        parentNodeState, namespaceIndex, identifierValue, serverNodeBackEnd.Name, dataTypeIdentifier, dataVariable.ValueRank,
                        dimensions, samplingInterval,
                        (byte)dataVariable.AccessLevels, roleIdPermissions, dataVariable.UseDataPolling, dataVariable);
                    // Hooks up the per-user role permission read, in the same way as for folders.
                    ConfigureBaseInstanceState(toolkitDataVariableState, serverNodeBackEnd);


                    // Computed at each read from the caller's principal, so two users can see
                    // different access levels for the same node.
                    toolkitDataVariableState.OnReadUserAccessLevel +=
                        (ISystemContext context, NodeState node, ref byte value) =>
                            ReadUserAccessLevelFromServerNode(context, (ToolkitDataVariableState)node, serverNodeBackEnd,
                                out value);

                    // Each client read goes to the provider through
                    // ReadValueFromServerDataVariable, and no value is cached in the node state by
                    // this host.
                    toolkitDataVariableState.OnReadValue +=
                        (ISystemContext context, NodeState node, NumericRange range, QualifiedName encoding,
                            ref object value, ref StatusCode code, ref DateTime timestamp) =>
                            ReadValueFromServerDataVariable(dataVariable, context, (ToolkitDataVariableState)node,
                                range, encoding, out value, out code, out timestamp);

                    // The ref value is passed by value here. Any conversion or cloning in
                    // WriteValueToServerDataVariable does not flow back to the SDK through value,
                    // code or timestamp.
                    toolkitDataVariableState.OnWriteValue +=
                        (ISystemContext context, NodeState node, NumericRange range, QualifiedName encoding,
                            ref object value, ref StatusCode code, ref DateTime timestamp) =>
                            WriteValueToServerDataVariable(dataVariable, context, (ToolkitDataVariableState)node,
                                range, encoding, value, code, timestamp);

                    return toolkitDataVariableState;
                }
                // Folders get only the role permission hook. Their children are added by
                // DefineObjects through the parent state.
                case UAFolderBackEnd:
                {
                    var toolkitFolderState = CreateToolkitFolderState(
                        parentNodeState, namespaceIndex, identifierValue, serverNodeBackEnd.Name, roleIdPermissions);
                    ConfigureBaseInstanceState(toolkitFolderState, serverNodeBackEnd);

                    return toolkitFolderState;
                }
            }

            // Reached for back ends that are neither data variables nor folders.
            return null;
        }

        /// <summary>
        /// Event data for the subscription events, built from the SDK subscription's ID, publishing
        /// interval and publishing flag.
        /// </summary>
        [NotNull]
        private EasyUAClientSubscriptionLifecycleEventArgs CreateClientSubscriptionLifetimeEventArgs(
            [NotNull] ToolkitSubscription sdkSubscription)
        {
            // A missing or unconvertible session ID becomes UANodeId.Null, so the event is still
            // raised.
            var sessionId = sdkSubscription.SessionId;
            var sessionIdentifier = sessionId is null ||
                                    MemoryConverter.ConvertToNodeId(sessionId, out var sessionIdentifierHelper) is not null
                ? UANodeId.Null
                : sessionIdentifierHelper;
            return new EasyUAClientSubscriptionLifecycleEventArgs(
                subscriptionId: sdkSubscription.Id,
                sessionId: sessionIdentifier,
                publishingInterval: sdkSubscription.PublishingInterval,
                publishingEnabled: sdkSubscription.PublishingEnabled
            );
        }

        /// <summary>
        /// Event data for the session connect and disconnect events. Missing session data becomes
        /// empty or null values rather than an error, so the events are always raised.
        /// </summary>
        [NotNull]
        private EasyUAClientSessionConnectionEventArgs CreateClientSessionConnectionEventArgs([NotNull] ISession sdkSession)
        {
            var sessionId = sdkSession.Id;
            var sessionIdentifier = sessionId is null ||
                                    MemoryConverter.ConvertToNodeId(sessionId, out var sessionIdentifierHelper) is not null
                ? UANodeId.Null
                : sessionIdentifierHelper;


            var endpointDescription = sdkSession.EndpointDescription;
            // With no endpoint description the event gets an empty profile and an empty URL
            // instead of failing.
            var communicationProfile = endpointDescription is null ? new UACommunicationProfile() : endpointDescription.ToUACommunicationProfile();

            // A missing session name or endpoint URL becomes an empty string.
            return new EasyUAClientSessionConnectionEventArgs(endpointDescription?.EndpointUrl ?? "", communicationProfile,
                sdkSession.SessionDiagnostics?.SessionName ?? "", sessionIdentifier);
        }

        /// <summary>
        /// Depth-first walk of the back-end tree. Example: a root with child folder F, which holds
        /// variable V, builds F with no parent, then V under F, then attaches F to the Objects
        /// folder. V reaches the address space through F.
        /// </summary>
        private void DefineObjects(
            [NotNull] ToolkitNodeManager toolkitNodeManager,
            [NotNull] [ItemNotNull] IDictionary<NodeId, IList<IReference>> externalReferenceListDictionary,
            [CanBeNull] NodeState parentNodeState,
            [NotNull] UAServerNodeBackEnd parentServerNodeBackEnd)
        {
            // This calls the base address-space setup again for each node visited, not just once.
            base.DefineAddressSpace(toolkitNodeManager, externalReferenceListDictionary);

            // The foreach casts each element explicitly, so an element of another type throws
            // InvalidCastException.
            foreach (UAServerNodeBackEnd serverNodeBackEnd in parentServerNodeBackEnd.NodeBackEndList)
            {
                // parentNodeState becomes this node's parent, and a null result leaves out this
                // node and its whole subtree.
                var nodeState = CreateBranchBaseInstanceState(toolkitNodeManager, externalReferenceListDictionary, parentNodeState, serverNodeBackEnd);
                if (nodeState is not null)
                {
                    // Children are built depth first, before the node is attached; only top-level
                    // nodes are hung under the standard Objects folder, and deeper nodes link
                    // through their parent state.
                    DefineObjects(toolkitNodeManager, externalReferenceListDictionary, nodeState, serverNodeBackEnd);

                    if (parentNodeState is null)
                    {
                        // Only first-level nodes are added to the node manager here. Attaching
                        // after the recursion means each is added with its children already built.
                        AddBaseInstanceState(toolkitNodeManager, externalReferenceListDictionary,
                            ObjectIds.ObjectsFolder, nodeState);
                    }
                }
            }
        }

        /// <summary>
        /// Null when the namespace is not in the metadata collection or has no default assignment.
        /// </summary>
        [CanBeNull]
        private UAPermissionAssignment GetDefaultNamespacePermissionAssignment(
            [NotNull] string namespaceUriString)
        {
            if (!NamespaceMetadataKeyedCollection.TryGetValue(namespaceUriString, out var namespaceMetadata))
            {
                return null;
            }

            return namespaceMetadata.DefaultPermissionAssignment;
        }

        [CanBeNull]
        private UAPermissionAssignment GetDefaultNamespacePermissionAssignment([NotNull] UAServerNode serverNode)
        {
            // Uses the namespace URI of the node's effective node ID.
            return GetDefaultNamespacePermissionAssignment(serverNode.EffectiveNodeDescriptor.NodeId.NamespaceUriString);
        }


        /// <summary>
        /// Role permissions given to the SDK node at creation. Null means none of its own, either
        /// because there is no server node or because the assignment matches the namespace default.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        private RolePermissionTypeCollection GetSdkRolePermissions(
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd)
        {
            var serverNode = serverNodeBackEnd.ServerNode;
            if (serverNode is null)
            {
                return null;
            }

            var permissionAssignment = serverNode.EffectivePermissionAssignment;
            // Unless explicit role permissions are forced, a node whose permissions equal its
            // namespace default gets none of its own, so the namespace default applies.
            if (!ExplicitRolePermissions)
            {
                var defaultPermissionAssignment = GetDefaultNamespacePermissionAssignment(serverNode);
                // This is plain reference or equality comparison of the assignments as returned;
                // the same values in a different object may not match.
                if (permissionAssignment == defaultPermissionAssignment)
                {
                    // If user role permissions are the same as default namespace user role permissions,
                    // we do not need to treat it specially.
                    return null;
                }
            }

            // Reached when the node's assignment differs from the default, which includes a
            // namespace with no default at all, because a non-null assignment then differs from
            // null.
            return PermissionAssignmentToSdkRolePermissionTypeCollection(permissionAssignment);
        }

        /// <summary>
        /// The node's effective assignment filtered for one principal.
        /// ReadUserRolePermissionsFromServerNode compares and converts it.
        /// </summary>
        [NotNull]
        private UAPermissionAssignment GetUserPermissionAssignment(
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd,
            [NotNull] ISecurityPrincipal securityPrincipal)
        {
            return serverNodeBackEnd.ServerNode.EffectivePermissionAssignment.FilteredBy(securityPrincipal);
        }

        /// <summary>
        /// The principal's permissions on the node, which ReadUserAccessLevelFromServerNode applies
        /// to the node's access level.
        /// </summary>
        private UAPermissions GetUserPermissions(
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd,
            [NotNull] ISecurityPrincipal securityPrincipal)
        {
            return serverNodeBackEnd.ServerNode.EffectivePermissionAssignment.GetPermissions(securityPrincipal);
        }

        /// <summary>
        /// These helpers use a null-conditional invoke, so with no subscribers nothing happens.
        /// Handler exceptions are not caught here.
        /// </summary>
        private void RaiseAddressSpaceError([NotNull] FailureEventArgs e)
        {
            AddressSpaceError?.Invoke(this, e);
        }

        private void RaiseClientSessionConnected([NotNull] EasyUAClientSessionConnectionEventArgs e)
        {
            ClientSessionConnected?.Invoke(this, e);
        }
        private void RaiseClientSessionDisconnected([NotNull] EasyUAClientSessionConnectionEventArgs e)
        {
            ClientSessionDisconnected?.Invoke(this, e);
        }

        private void RaiseClientSubscriptionChanged([NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            ClientSubscriptionChanged?.Invoke(this, e);
        }

        private void RaiseClientSubscriptionCreated([NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            ClientSubscriptionCreated?.Invoke(this, e);
        }

        private void RaiseClientSubscriptionDeleted([NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            ClientSubscriptionDeleted?.Invoke(this, e);
        }

        private void RaiseEndpointStateChanged([NotNull] EasyUAServerEndpointStateChangedEventArgs e)
        {
            EndpointStateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// This helper and RaiseVerifyUser use SafeDynamicInvokeUntilHandled instead of a plain
        /// invoke, and their callers then read Handled and Result from the event data.
        /// </summary>
        private void RaiseGetIdentityContextSecurityRoleIdsEventArgs([NotNull] UAGetIdentityContextSecurityRoleIdsEventArgs e)
        {
            GetIdentityContextSecurityRoleIds?.SafeDynamicInvokeUntilHandled(this, e);
        }

        private void RaiseVerifyUser([NotNull] VerifyUserEventArgs e)
        {
            VerifyUser?.SafeDynamicInvokeUntilHandled(this, e);
        }

        /// <summary>
        /// Returns Good in every case. The result depends only on the node's own access level and
        /// on the permissions of the caller taken from the context.
        /// </summary>
        [CanBeNull]
        private ServiceResult ReadUserAccessLevelFromServerNode(
            [NotNull] ISystemContext sdkSystemContext,
            [NotNull] ToolkitDataVariableState toolkitDataVariableState,
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd, out byte sdkUserAccessLevel)
        {
            // The node's own access level is the upper bound; the user's permissions can only
            // remove bits from it.
            var noPermissionAccessLevels = (UAAccessLevels)toolkitDataVariableState.AccessLevel;

            // The principal comes from the SDK context of this read, so the level is computed for
            // each request.
            var securityPrincipal = GetSecurityPrincipal(sdkSystemContext);
            var userAccessLevels =
                GetUserPermissions(serverNodeBackEnd, securityPrincipal).RestrictAccessLevels(noPermissionAccessLevels);

            // Narrowed back to the SDK byte form, which the node's level also uses.
            sdkUserAccessLevel = (byte)userAccessLevels;
            return ServiceResult.Good;
        }

        /// <summary>
        /// Per-user role permissions. This is the user's filtered assignment, or
        /// BadAttributeIdInvalid when it matches the namespace default filtered for the same
        /// principal, so only differing entries are shown.
        /// </summary>
        [CanBeNull]
        private ServiceResult ReadUserRolePermissionsFromServerNode(
            [NotNull] UAServerNodeBackEnd serverNodeBackEnd,
            [NotNull] ISystemContext sdkSystemContext,
            [NotNull] NodeState nodeState,
            [CanBeNull] [ItemNotNull] out RolePermissionTypeCollection sdkRolePermissions)
        {
            // Stays null on the BadAttributeIdInvalid path.
            sdkRolePermissions = null;

            var serverNode = serverNodeBackEnd.ServerNode;


            var securityPrincipal = GetSecurityPrincipal(sdkSystemContext);
            // Throws if the back end has no ServerNode, unlike GetSdkRolePermissions, which checks
            // for that.
            var permissionAssignment = GetUserPermissionAssignment(serverNodeBackEnd, securityPrincipal);

            if (!ExplicitUserRolePermissions)
            {
                // The default is filtered for the same principal so that both sides of the
                // comparison are per user; a namespace with no default gives null here.
                var defaultPermissionAssignment = GetDefaultNamespacePermissionAssignment(serverNode)?.FilteredBy(securityPrincipal);
                // Both sides are null when the namespace has no default and the filter gives null,
                // and they are then treated as equal.
                if (permissionAssignment == defaultPermissionAssignment)
                {
                    // If user role permissions are the same as default namespace user role permissions,
                    // we do not need to treat it specially.
                    return ServiceResult.Create(StatusCodes.BadAttributeIdInvalid,
                        "User role permissions are equal to the namespace default user role permissions.");
                }
            }

            sdkRolePermissions = PermissionAssignmentToSdkRolePermissionTypeCollection(permissionAssignment);
            return ServiceResult.Good;
        }

        /// <summary>
        /// Client read: takes the value from the provider, converts it through the read pipeline
        /// and returns its parts to the SDK. A bad result is returned together with whatever value
        /// was produced.
        /// </summary>
        [CanBeNull]
        private ServiceResult ReadValueFromServerDataVariable(
            [NotNull] UADataVariable dataVariable,
            [NotNull] ISystemContext sdkSystemContext,
            [NotNull] ToolkitDataVariableState toolkitDataVariableState,
            NumericRange sdkIndexRange, [CanBeNull] QualifiedName sdkDataEncoding,
            [CanBeNull] out object sdkValue, out StatusCode sdkStatusCode, out DateTime sdkTimestamp)
        {
            // These defaults reach the SDK when no DataValue is built: a null value, a default
            // status code and DateTime.MinValue.
            sdkValue = null;
            sdkStatusCode = new StatusCode();
            sdkTimestamp = DateTime.MinValue;

            // IsStarted is always true in this host, so this branch is never taken here.
            if (!IsStarted)
            {
                return StatusCodes.BadServerHalted;
            }

            var sdkOperationContext = GetServerOperationContext(sdkSystemContext);
            // The provider is asked for a fresh value at each read, through the operation context
            // of this request.
            _genericServerProvider.Read(sdkOperationContext, dataVariable, out var attributeData);

            var serviceResult = ConvertReadAttributeDataToSdkDataValue(attributeData, dataVariable, sdkSystemContext, toolkitDataVariableState,
                sdkIndexRange, sdkDataEncoding, out var sdkDataValue);
            if (ServiceResult.IsBad(serviceResult))
            {
                // A failed conversion is reported to the provider, but whatever partial value
                // exists is still returned with the bad result.
                _genericServerProvider.ConversionError(sdkOperationContext, dataVariable, UADataVariableConversionAction.Read,
                    UAServiceResultUtilities.FromSdkServiceResult(serviceResult));
            }

            // Null only when conversion stopped before a DataValue was made.
            if (sdkDataValue is not null)
            {
                sdkValue = sdkDataValue.Value;
                sdkStatusCode = sdkDataValue.StatusCode;
                // Only the source timestamp is returned. The server timestamp is not passed back
                // through this callback.
                sdkTimestamp = sdkDataValue.SourceTimestamp;
            }

            return serviceResult;
        }

        /// <summary>
        /// Client write: checks the server state and the value's type, clones when the copy policy
        /// asks for it, converts and checks dimensions, and only then calls the provider. A failed
        /// check returns without calling the provider.
        /// </summary>
        [CanBeNull]
        private ServiceResult WriteValueToServerDataVariable(
            [NotNull] UADataVariable dataVariable,
            [NotNull] ISystemContext sdkSystemContext,
            [NotNull] ToolkitDataVariableState toolkitDataVariableState,
            NumericRange sdkIndexRange, [CanBeNull] QualifiedName sdkDataEncoding,
            [CanBeNull] object sdkValue, StatusCode sdkStatusCode, DateTime sdkTimestamp)
        {
            if (!IsStarted)
            {
                return StatusCodes.BadServerHalted;
            }

            // Gives null or Unknown when the value does not match the node's declared data type
            // and value rank.
            var typeInfo = TypeInfo.IsInstanceOfDataType(sdkValue,
                toolkitDataVariableState.DataType, toolkitDataVariableState.ValueRank,
                sdkSystemContext.NamespaceUris, sdkSystemContext.TypeTable);

            // A value that fails the declared-type check may still pass in two cases: a UInt32
            // sent to an XmlElement variable, or a null sent to a variable whose data type is
            // null.
            if (typeInfo is null || typeInfo.Equals(TypeInfo.Unknown))
            {
                if (toolkitDataVariableState.DataType == DataTypeIds.XmlElement &&
                    TypeInfo.IsInstanceOfDataType(sdkValue,
                    DataTypeIds.UInt32, -1, sdkSystemContext.NamespaceUris,
                    sdkSystemContext.TypeTable) is not null)
                {
                    // The UInt32 value is returned as the status code of the write, not stored.
                    return new StatusCode((uint)sdkValue);
                }

                // The value passes only when the data type is the null node ID and the value is
                // null, and then goes on to the conversion below.
                if (toolkitDataVariableState.DataType.IsNullNodeId && sdkValue is null)
                {
                    //Data Type has already been set to NULL, just null value is sent, ignore.
                }
                else
                {
                    return StatusCodes.BadTypeMismatch;
                }
            }

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (toolkitDataVariableState.CopyPolicy == VariableCopyPolicy.CopyOnWrite ||
                toolkitDataVariableState.CopyPolicy == VariableCopyPolicy.Always)
            {
                // The value is cloned before conversion, so later changes by the caller cannot
                // reach the stored value.
                sdkValue = Utils.Clone(sdkValue);
            }

            // Taken from the same SDK context that was used for the type check.
            var operationContext = GetServerOperationContext(sdkSystemContext);

            // sdkStatusCode and sdkTimestamp come from the client request and are carried into the
            // attribute data.
            var serviceResult = ConvertWriteSdkDataValueToAttributeData(sdkValue, sdkStatusCode, sdkTimestamp, dataVariable, sdkSystemContext, toolkitDataVariableState,
                sdkIndexRange, sdkDataEncoding, out var attributeData);
            if (ServiceResult.IsBad(serviceResult))
            {
                // Reported with the Write action, and the provider's Write is then not called.
                _genericServerProvider.ConversionError(operationContext, dataVariable, UADataVariableConversionAction.Write,
                    UAServiceResultUtilities.FromSdkServiceResult(serviceResult));
                return serviceResult;
            }

            // Called only after every check above has passed.
            var uaStatusCode = _genericServerProvider.Write(operationContext, dataVariable, attributeData);
            // The provider's status is passed back as its raw numeric code.
            return new ServiceResult(new StatusCode((uint)uaStatusCode.InternalValue));
        }


        // ----- Fields -----

        [NotNull]
        private readonly Dictionary<UAServerSubscribedItem, IUADataSubscription> _dataSubscriptionDictionary =
            new Dictionary<UAServerSubscribedItem, IUADataSubscription>(
                ReferenceEqualityComparer<UAServerSubscribedItem>.Default);

        /// <summary>
        /// Used by every read, write and subscription path, with no null check here.
        /// </summary>
        [NotNull]
        private readonly IUAGenericServerProvider _genericServerProvider;

        /// <summary>
        /// Read on each access of MinimumSamplingInterval.
        /// </summary>
        [NotNull]
        private readonly EasyUAServerInstanceParameters _instanceParameters;

        /// <summary>
        /// The roots for DefineAddressSpace, given in the constructor and never changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private readonly IReadOnlyList<UAFolderBackEnd> _objectsBackEndList;
    }
}
