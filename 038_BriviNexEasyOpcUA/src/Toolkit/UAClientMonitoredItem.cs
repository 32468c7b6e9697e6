#region Using directives

using System;

using JetBrains.Annotations;

using Opc.Ua;
using Opc.Ua.Client;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// A class representing a UA monitored item intended for use in clients.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal partial class UAClientMonitoredItem : UAClientMonitoredItemBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="monitoringEntry">Monitoring entry.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry)
            : base(monitoringEntry)
        {
            // Contract
            ContractUtils.RequiresNotNull(monitoringEntry, nameof(monitoringEntry));
        }

        /// <summary>
        /// A free object that is attached to the monitored item.
        /// </summary>
        [CanBeNull]
        public object State { get; set; }

        /// <summary>
        /// Holds the most recent SDK data value, or null when there is none.
        /// </summary>
        [CanBeNull]
        private DataValue _sdkLastDataValue;

        /// <summary>
        /// <para>Called when the value of the <see cref="Operative"/> property changes.</para>
        /// </summary>
        /// <remarks>
        /// <para>For performance and reliability, properties should not raise events. Instead, the derived
        /// classes (or components) can inherit the appropriate On[Property]Change method.</para>
        /// </remarks>
        [System.Security.SecuritySafeCritical]
        protected override void OnOperativeChange(bool oldValue)
        {
            // The base handler runs first so that Operative already has its new value when the
            // initial event notification below is sent.
            base.OnOperativeChange(oldValue);
            // If ok and filter used, send the first event notification.
            if (Operative && (MonitoringEntry.MonitoringParameters.EventFilter != null))
                SendEventNotification(null, null);
        }

        /// <summary>
        /// <para>Called when the value of the <see cref="P:UAMonitoredItemBase.MonitoredItemException"/> property changes.</para>
        /// </summary>
        /// <remarks>
        /// <para>For performance and reliability, properties should not raise events. Instead, the derived
        /// classes (or components) can inherit the appropriate On[Property]Change method.</para>
        /// </remarks>
        [System.Security.SecuritySafeCritical]
        protected override void OnMonitoredItemExceptionChange(Exception oldValue)
        {
            base.OnMonitoredItemExceptionChange(oldValue);

            // Only a new non-null exception is forwarded; clearing the exception sends nothing.
            if (MonitoredItemException != null)
            {
                // The presence of an event filter decides which channel the error goes to, so an
                // event subscriber receives it as an event notification and a data subscriber as a
                // data change.
                if (MonitoringEntry.MonitoringParameters.EventFilter != null)
                    SendEventNotification(MonitoredItemException, null);
                else
                    SendDataChangeNotification(MonitoredItemException, null);
            }
        }

        /// <summary>
        /// <para>Performs a task specific for notifications that are implemented at the SDK level (DataChange and Event notifications).</para>
        /// </summary>
        /// <param name="sdkMonitoredItem">An object of type <see cref="MonitoredItem"/> (from the UA SDK)
        /// for which the event has occurred.</param>
        /// <param name="sdkMonitoredItemNotificationEventArgs">An object of type <see cref="MonitoredItemNotificationEventArgs"/>
        /// (from the UA SDK) that contains the event data.</param>
        [System.Security.SecuritySafeCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        protected override void OnSdkNotification([NotNull] MonitoredItem sdkMonitoredItem,
            [NotNull] MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
        {
            // Contract
            NoContract.RequiresNotNull(sdkMonitoredItem, nameof(sdkMonitoredItem));
            // These checks are marked NoContract, so the base call that follows receives both
            // arguments as given.
            NoContract.RequiresNotNull(sdkMonitoredItemNotificationEventArgs, nameof(sdkMonitoredItemNotificationEventArgs));

            // Base
            base.OnSdkNotification(sdkMonitoredItem, sdkMonitoredItemNotificationEventArgs);

            // Exit if exception already signalled
            if (MonitoredItemException != null)
                return;

            // Get the notification value
            IEncodeable sdkNotificationValue = sdkMonitoredItemNotificationEventArgs.NotificationValue;

            // Handle according its nature
            MonitoredItemNotification monitoredItemNotification2 = sdkNotificationValue as MonitoredItemNotification;
            // A data change takes precedence; once it has been sent the method returns, so one
            // notification is never treated as both kinds.
            if (monitoredItemNotification2 != null)
            {
                // The exception argument is null here because an item that already holds an
                // exception has returned above.
                SendDataChangeNotification(null, monitoredItemNotification2);
                return;
            }
            // An event notification comes through as an EventFieldList and not as an
            // EventNotification type, so the check is made on that type.
            if (sdkNotificationValue is EventFieldList) // Not typed as "EventNotification", but this is what the UA SDK expects
            {
                // Payloads that are neither a MonitoredItemNotification nor an EventFieldList are
                // dropped with no notification sent.
                SendEventNotification(null, (EventFieldList) sdkNotificationValue);
            }
        }

        /// <summary>
        /// <para>Method representing the specific task for a notification.</para>
        /// </summary>
        /// <returns>
        /// <para>Value indicating whether the notification was oversampling specific.</para>
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private bool IsOversampling()
        {
            // Contract
            ContractUtils.RequiresNotNullState(SdkMonitoredItem, Resource1.UAClientMonitoredItem_IsOversampling_SdkMonitoredItemNull);

            // Always returns false once the check for a non-null SDK monitored item has passed.
            return false;
        }

        /// <summary>
        /// The error path and the SDK notification path both pass through this method.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private void SendDataChangeNotification([CanBeNull] Exception exception,
            [CanBeNull] MonitoredItemNotification sdkMonitoredItemNotification)
        {
            // At least one of the two arguments must be non-null; an error is passed with a null
            // notification, and a data change with a null exception.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>((exception != null) || (sdkMonitoredItemNotification != null),
                "Incorrect combination of argument nullness.", @"
                (exception != null) || (sdkMonitoredItemNotification != null)");
        }
    }
}
