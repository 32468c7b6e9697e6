using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// OPC Alarms and Events client for unsupported technologies.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    [ComVisible(false)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed partial class UnsupportedEasyAEClient : IEasyAEClient, IServiceProvider
    {
        #region Private Constants

        /// <summary>
        /// Every notification raised by SubscribeEvents carries this value as its error code.
        /// </summary>
        private const int ErrorCode = -1;

        #endregion
        #region Private Constants

        /// <summary>
        /// The base value for integers passed to a client application and used as handles.
        /// It is different from other ranges in order to make it easier to see errors in client code.
        /// </summary>
        private const int HandleOffset = unchecked((int) 0xE0C00A90);

        #endregion
        #region Private Fields

        /// <summary>
        /// Object used for serialization.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Object for allocating and managing handles for event subscriptions.
        /// </summary>
        [NotNull]
        private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager =
            new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

        #endregion
        #region Constructor

        /// <summary>
        /// With no argument, all technologies are claimed. SupportedTechnologies then reports
        /// OpcTechnologies.All.
        /// </summary>
        public UnsupportedEasyAEClient() : this(OpcTechnologies.All)
        {
        }

        public UnsupportedEasyAEClient(OpcTechnologies supportedTechnologies)
        {
            SupportedTechnologies = supportedTechnologies;
        }

        #endregion
        #region IServiceProvider & GetService

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // Only IEasyAEClient is served. Every other type yields null, because there is no base
            // class to fall back to.
            if (serviceType == typeof(IEasyAEClient))
                return this;
            return null;
        }

        #endregion
        #region Public Properties

        public System.Collections.Generic.IEnumerable<BaseLib.Int32Range> HandleRanges
        {
            get
            {
                // The range spans 0x10000000 handles starting at HandleOffset, with HandleOffset +
                // 0x0FFFFFFF included.
                return new[] {BaseLib.Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF)};
            }
        }

        public OpcTechnologies SupportedTechnologies { get; private set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Subscribes to receive events.
        /// </summary>
        /// <param name="serverDescriptor">The server.</param>
        /// <param name="subscriptionParameters">The parameters specifying the content of the subscription.
        /// </param>
        /// <param name="refreshWhenActive">Whether to refresh the subscription when the client goes active.</param>
        /// <param name="callback">Subscription callback method invoked for event notifications, or <b>null</b>.</param>
        /// <param name="state">User-defined argument to be passed to the callback.</param>
        /// <returns>A handle identifying the subscription.</returns>
        public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
        {
            // The arguments object is built outside the lock. The lock only covers handle
            // allocation and delivery of the failure notification.
            var arguments = new EasyAEEventsSubscriptionArguments(serverDescriptor, subscriptionParameters,
                refreshWhenActive, callback, state);
            lock (_serialize)
            {
                // A handle is allocated even though the subscription fails, so the caller gets a
                // valid handle and can later change, refresh or unsubscribe it.
                var subscriptionHandle = _handleManager.AllocateHandle(arguments);

                // A null serverDescriptor fails this contract check after the handle has already
                // been allocated.
                var exception = CreateInnerException(arguments.ServerDescriptor);
                var eventArgs = new EasyAENotificationEventArgs(arguments) {Exception = exception, ErrorCode = ErrorCode};

                // Raise the event
                Notification?.Invoke(this, eventArgs);

                // Call the callback
                callback?.Invoke(this, eventArgs);

                return subscriptionHandle;
            }
        }

        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
            bool active)
        {
            lock (_serialize)
            {
                // Check whether the handle is known
                if (!_handleManager.IsKnownHandle(handle))
                {
                    var textMessage =
                        $"Attempt to change an event subscription using an unknown handle {handle} in OPC Alarms&Events client for unsupported technologies.";
                    throw new ArgumentException(textMessage);
                }
            }
        }

        public void RefreshEventSubscription(int handle)
        {
            lock (_serialize)
            {
                // Check whether the handle is known
                if (!_handleManager.IsKnownHandle(handle))
                {
                    var textMessage =
                        $"Attempt to refresh an event subscription using an unknown handle {handle} in OPC Alarms&Events client for unsupported technologies.";
                    throw new ArgumentException(textMessage);
                }
            }
        }

        public void UnsubscribeAllEvents()
        {
            lock (_serialize)
            {
                // Free all handles
                _handleManager.FreeAllHandles();
            }
        }

        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Determines whether a handle refers to a subscription.
        /// </summary>
        /// <param name="handle">Subscription handle.</param>
        /// <returns>Returns <b>true</b> if the handle refers to a valid subscription; <b>false</b> otherwise.
        /// </returns>
        public bool IsKnownEventSubscriptionHandle(int handle)
        {
            lock (_serialize)
            {

                // Check whether the handle is known
                return _handleManager.IsKnownHandle(handle);
            }
        }

        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            // A null serverDescriptor fails the contract check inside CreateOpcException instead
            // of producing an OpcException.
            throw CreateOpcException(serverDescriptor);
        }

        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            throw CreateOpcException(serverDescriptor);
        }

        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Browses OPC servers provided on a specified computer.
        /// </summary>
        /// <param name="location">The host name or IP address of the computer to browse,
        /// or <b>null</b> to use the local computer.</param>
        /// <param name="technologies">The flags denoting OPC technologies to provide servers for.</param>
        /// <returns>Collection containing detailed information about the OPC servers found.</returns>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // This returns an empty result instead of throwing, so browsing servers here never
            // fails.
            return ServerElementCollection.Empty;
        }

        #endregion
        #region Public GetConditionState Method

        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            throw CreateOpcException(serverDescriptor);
        }

        #endregion
        #region Public AcknowledgeCondition Method

        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            throw CreateOpcException(serverDescriptor);
        }

        #endregion
        #region Public Events

        /// <include file='XmlDoc.xml' path='EasyX/CommonClasses/EasyClient/Members[@name="EventingFailure"]/*'/>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure = null;

        /// <summary>
        /// Raised for every OPC event subscribed to by the SubscribeEvents method.
        /// This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification = null;

        #endregion
        #region Private Methods

        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AlarmsEvents")]
        private static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.EnsuresNotNullResult<Exception>();

            // The message embeds serverDescriptor.ClassString, so the failing server can be
            // identified from the notification.
            var message =
                $"OPC Alarms&Events server for '{serverDescriptor.ClassString}' requested into EasyOpAEClient.SubscribeEvents() from unsupported technologies";
            Exception result = new ArgumentException(message);
            return (result);
        }

        /// <summary>
        /// CreateInnerException specialized for OPCException
        /// </summary>
        /// <param name="serverDescriptor">The Server.</param>
        /// <returns>The exception.</returns>
        [NotNull]
        private static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.EnsuresNotNullResult<Exception>();

            var conversionName =
                $"Invalid parameter as passed into OPC from the EasyOpcAEClient function (conversion factory [{serverDescriptor.ClassString}])";
            // The returned exception is created but not thrown here. Callers throw it themselves,
            // so the stack trace starts at the throw site.
            var result = new OpcException(conversionName);
            return result;
        }

        #endregion
        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_handleManager != null);
            Contract.Invariant(_serialize != null);
        }

        #endregion
    }
}
