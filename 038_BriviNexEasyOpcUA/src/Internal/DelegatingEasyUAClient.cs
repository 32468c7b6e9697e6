/*
 * Wraps an OPC UA client so that the monitored item arguments it passes on carry a private
 * DelegationRecord in place of the caller's state, and this instance's callbacks stand in for the
 * caller's callbacks. On the way out, Delegate and DelegateArgumentsArray copy every field of each
 * argument object. They pack the original State, DataChangeCallback and EventCallback into a
 * record, and set a replacement callback only where the caller supplied one. On the way back, the
 * UndelegateEventArgs overloads rebuild the event arguments with the record's contents restored,
 * using a present callback or State to decide what to unpack. Arguments reaching the data change,
 * event and item changed overloads must come from DelegateArguments, because their State is cast
 * to DelegationRecord.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Internal
{
#pragma warning disable 1591

    /// <summary>
    /// Client that provides a user-friendly web service interface including general browsing/reading/writing/alarming
    /// and other services, adding the ability to provide callbacks.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    internal class DelegatingEasyUAClient : ForwardingEasyUAClient
    {
        /// <summary>
        /// A class that allows delegating event handlers through a distinct allocation.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class DelegationRecord
        {
            /// <summary>
            /// The caller's original data change handler, or null if none was given;
            /// UndelegateEventArgs returns it to the caller.
            /// </summary>
            [CanBeNull]
            public EasyUADataChangeNotificationEventHandler DataChangeCallback { get; private set; }
            /// <summary>
            /// The caller's original event notification handler, or null if none was given.
            /// </summary>
            [CanBeNull]
            public EasyUAEventNotificationEventHandler EventCallback { get; private set; }
            /// <summary>
            /// The caller's original State object, which may itself be null; the record, not this
            /// value, is what travels as State downstream.
            /// </summary>
            [CanBeNull]
            public object State { get; private set; }

            /// <summary>
            /// Stores all three values as given, null included, so a record exists even when the
            /// caller supplied no state and no callbacks.
            /// </summary>
            public DelegationRecord([CanBeNull] object state, [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
                [CanBeNull] EasyUAEventNotificationEventHandler eventCallback)
            {
                State = state;
                DataChangeCallback = dataChangeCallback;
                EventCallback = eventCallback;
            }

            /// <summary>
            /// Shows only the wrapped state in brackets: a State of "tag1" gives "[tag1]", and a
            /// null State gives "[]" because String.Format writes null as empty.
            /// </summary>
            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "[{0}]", State);
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegatingEasyUAClient" /> class.
        /// </summary>
        /// <param name="baseClient">The base client to forward calls to.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DelegatingEasyUAClient([NotNull] IEasyUAClient baseClient)
            : base(baseClient)
        {
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
        }

        /// <summary>
        /// Creates monitored item arguments whose state and callbacks are kept in a delegation record,
        /// with the given base client callbacks taking the place of the original ones.
        /// </summary>
        /// <param name="itemSubscriptionArguments">The item subscription arguments.</param>
        /// <param name="baseClientDataChangeCallback">The data change callback.</param>
        /// <param name="baseClientEventCallback">The event callback.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EasyUAMonitoredItemArguments DelegateArguments([NotNull] EasyUAMonitoredItemArguments itemSubscriptionArguments,
            [NotNull] EasyUADataChangeNotificationEventHandler baseClientDataChangeCallback,
            [NotNull] EasyUAEventNotificationEventHandler baseClientEventCallback)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArguments, "itemSubscriptionArguments");
            ContractUtils.RequiresNotNull(baseClientDataChangeCallback, "baseClientDataChangeCallback");
            ContractUtils.RequiresNotNull(baseClientEventCallback, "baseClientEventCallback");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            // Every field except State and the two callbacks is copied as is. For example, State
            // "tag1", DataChangeCallback h and EventCallback null become State = record("tag1", h,
            // null), DataChangeCallback = baseClientDataChangeCallback and EventCallback null. A
            // replacement is set only where the original was non-null, so downstream sees the same
            // kinds of notification subscribed as before.
            return new EasyUAMonitoredItemArguments(
                itemSubscriptionArguments.ServerIdentifier, 
                itemSubscriptionArguments.ClientIdentifier, 
                itemSubscriptionArguments.RequestedPublishingInterval, 
                itemSubscriptionArguments.DesiredSamplingInterval, 
                itemSubscriptionArguments.MonitoringMode, 
                itemSubscriptionArguments.Path, 
                itemSubscriptionArguments.AttributeId, 
                new DelegationRecord(itemSubscriptionArguments.State, itemSubscriptionArguments.DataChangeCallback, 
                    itemSubscriptionArguments.EventCallback),
                itemSubscriptionArguments.DataChangeCallback != null ? baseClientDataChangeCallback : null,
                itemSubscriptionArguments.EventCallback != null ? baseClientEventCallback : null);
        }

        /// <summary>
        /// Creates delegated monitored item arguments for each element of the given array.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Array of item subscription arguments.</param>
        /// <param name="baseClientDataChangeCallback">The data change callback.</param>
        /// <param name="baseClientEventCallback">The event callback.</param>
        [NotNull]
        public static EasyUAMonitoredItemArguments[] DelegateArgumentsArray(
            [NotNull] EasyUAMonitoredItemArguments[] itemSubscriptionArgumentsArray,
            [NotNull] EasyUADataChangeNotificationEventHandler baseClientDataChangeCallback,
            [NotNull] EasyUAEventNotificationEventHandler baseClientEventCallback)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
            ContractUtils.RequiresNotNull(baseClientDataChangeCallback, "baseClientDataChangeCallback");
            ContractUtils.RequiresNotNull(baseClientEventCallback, "baseClientEventCallback");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments[]>();

            // Array.ConvertAll builds a new array of the same length and order, so index i of the
            // result belongs to index i of the input; an empty array gives an empty array. Each
            // element must be non-null because DelegateArguments requires it.
            return Array.ConvertAll(
                itemSubscriptionArgumentsArray,
                arguments => DelegateArguments(arguments, baseClientDataChangeCallback, baseClientEventCallback));
        }

        /// <summary>
        /// Restores the original state and data change callback in the data change notification event arguments.
        /// </summary>
        /// <param name="eventArgs">Event arguments to the event handler.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyUADataChangeNotificationEventArgs UndelegateEventArgs(
            [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // If a data change callback is present, State must be present too, because that
            // callback is then the replacement set by DelegateArguments and State holds the record
            // to unpack.
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                (eventArgs.Arguments.DataChangeCallback == null) || (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();

            // Reverses DelegateArguments for a data change. Tracing the earlier example, State
            // record("tag1", h, null) with the replacement callback gives back State "tag1" and
            // DataChangeCallback h. EventCallback is copied unchanged. The remaining event data
            // (handle, index, item, value, error) passes through as is.
            return new EasyUADataChangeNotificationEventArgs(
                new EasyUAMonitoredItemArguments(eventArgs.Arguments.ServerIdentifier,
                                eventArgs.Arguments.ClientIdentifier,
                                eventArgs.Arguments.RequestedPublishingInterval,
                                eventArgs.Arguments.DesiredSamplingInterval,
                                eventArgs.Arguments.MonitoringMode,
                                eventArgs.Arguments.Path,
                                eventArgs.Arguments.AttributeId,
                                eventArgs.Arguments.State != null ? ((DelegationRecord) eventArgs.Arguments.State).State : null,
                                (eventArgs.Arguments.DataChangeCallback != null) ? ((DelegationRecord) eventArgs.Arguments.State).DataChangeCallback : null,
                                eventArgs.Arguments.EventCallback),
                eventArgs.ClientHandle,
                eventArgs.Index,
                eventArgs.MonitoredItem,
                eventArgs.Value,
                eventArgs.Error
                );
        }

        /// <summary>
        /// Restores the original state and event callback in the event notification event arguments.
        /// </summary>
        /// <param name="eventArgs">Event arguments to the event handler.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyUAEventNotificationEventArgs UndelegateEventArgs(
            [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                (eventArgs.Arguments.EventCallback == null) || (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();

            // For an event notification, the record's State and EventCallback are restored
            // whenever State is non-null, while DataChangeCallback is copied unchanged from the
            // incoming arguments.
            return new EasyUAEventNotificationEventArgs(
                new EasyUAMonitoredItemArguments(eventArgs.Arguments.ServerIdentifier,
                                eventArgs.Arguments.ClientIdentifier,
                                eventArgs.Arguments.RequestedPublishingInterval,
                                eventArgs.Arguments.DesiredSamplingInterval,
                                eventArgs.Arguments.MonitoringMode,
                                eventArgs.Arguments.Path,
                                eventArgs.Arguments.AttributeId,
                                eventArgs.Arguments.State != null ? ((DelegationRecord) eventArgs.Arguments.State).State : null,
                                eventArgs.Arguments.DataChangeCallback,
                                eventArgs.Arguments.State != null ? ((DelegationRecord) eventArgs.Arguments.State).EventCallback : null),
                eventArgs.ClientHandle,
                eventArgs.Index,
                eventArgs.MonitoredItem,
                eventArgs.Value,
                eventArgs.Error
                );
        }
                
        /// <summary>
        /// Restores the original state and callbacks in the monitored item changed event arguments.
        /// </summary>
        /// <param name="eventArgs">Event arguments to the event handler.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyUAMonitoredItemChangedEventArgs UndelegateEventArgs(
            [NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                ((eventArgs.Arguments.DataChangeCallback == null) || (eventArgs.Arguments.EventCallback == null)) ||
                (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemChangedEventArgs>();

            // Restores both callbacks independently: each one is taken from the record only if its
            // replacement is present in the incoming arguments, otherwise it becomes null. This
            // event carries no value or error, so only the handle, index and monitored item are
            // passed along.
            return new EasyUAMonitoredItemChangedEventArgs(
                new EasyUAMonitoredItemArguments(eventArgs.Arguments.ServerIdentifier,
                                eventArgs.Arguments.ClientIdentifier,
                                eventArgs.Arguments.RequestedPublishingInterval,
                                eventArgs.Arguments.DesiredSamplingInterval,
                                eventArgs.Arguments.MonitoringMode,
                                eventArgs.Arguments.Path,
                                eventArgs.Arguments.AttributeId,
                                eventArgs.Arguments.State != null ? ((DelegationRecord) eventArgs.Arguments.State).State : null,
                                (eventArgs.Arguments.DataChangeCallback != null) ? ((DelegationRecord) eventArgs.Arguments.State).DataChangeCallback : null,
                                (eventArgs.Arguments.EventCallback != null) ? ((DelegationRecord) eventArgs.Arguments.State).EventCallback : null),
                eventArgs.ClientHandle,
                eventArgs.Index,
                eventArgs.MonitoredItem
                );
        }

        /// <summary>
        /// Returns the server condition changed event arguments unchanged.
        /// </summary>
        /// <param name="eventArgs">Event arguments to the event handler.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyUAServerConditionChangedEventArgs UndelegateEventArgs(
            [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs>();

            // Returns the same instance rather than a copy, because nothing in these arguments is
            // rewritten.
            return eventArgs;
        }

        /// <summary>
        /// Wraps every item with this instance's two private callbacks as the replacements. This is
        /// why an incoming callback being non-null signals that the record holds an original one.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        protected override EasyUAMonitoredItemArguments[] Delegate(EasyUAMonitoredItemArguments[] itemSubscriptionArgumentsArray)
        {
            return DelegateArgumentsArray(itemSubscriptionArgumentsArray, 
                BaseClientDataChangeCallback,
                BaseClientEventCallback);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyUADataChangeNotificationEventArgs Undelegate(EasyUADataChangeNotificationEventArgs eventArgs)
        {
            // Each override forwards to the static overload that matches its event argument type,
            // which keeps the unwrapping logic callable without an instance.
            return UndelegateEventArgs(eventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyUAEventNotificationEventArgs Undelegate(EasyUAEventNotificationEventArgs eventArgs)
        {
            return UndelegateEventArgs(eventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyUAMonitoredItemChangedEventArgs Undelegate(EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            return UndelegateEventArgs(eventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyUAServerConditionChangedEventArgs Undelegate(EasyUAServerConditionChangedEventArgs eventArgs)
        {
            return UndelegateEventArgs(eventArgs);
        }

        /// <summary>
        /// Serves as the replacement data change callback handed downstream; it checks that both
        /// arguments are non-null and returns.
        /// </summary>
        [ContractVerification(false)]
        private void BaseClientDataChangeCallback([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        /// <summary>
        /// Serves as the replacement event notification callback handed downstream; it checks that
        /// both arguments are non-null and returns.
        /// </summary>
        [ContractVerification(false)]
        private void BaseClientEventCallback([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
