/*
 * Subscription that reacts when monitored items are added or removed. If a session is present, an
 * added item is connected after the base hook runs, and a removed item is disconnected before the
 * base hook runs. Both connect methods declare a contract that Session is not null. Each new
 * connection clears the refresh flag. The data-change and event notification hooks are virtual and
 * here only check their arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    internal class UAClientSubscription: UAClientSubscriptionBase
    {
            #region // Construction and destruction

            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            public UAClientSubscription([NotNull] UASubscriptionParameters subscriptionParameters)
                : base(subscriptionParameters)
            {
                ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            }

            #endregion

        #region // Overrides - inherited from UAClientSubscriptionBase class

        [SecuritySafeCritical]
        protected override void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
        {
            NoContract.RequiresNotNull(monitoredItem, nameof(monitoredItem));

            // The base hook runs first, so the item is already added when it is connected. The
            // Session check matches the precondition of ConnectMonitoredItem, which would
            // otherwise fail.
            base.AfterMonitoredItemAdded(monitoredItem);

            if (this.Session != null)
            {
                ConnectMonitoredItem(monitoredItem);
            }
        }

        [SecuritySafeCritical]
        protected override void BeforeMonitoredItemRemoved([NotNull] UAMonitoredItem monitoredItem)
        {
            NoContract.RequiresNotNull(monitoredItem, nameof(monitoredItem));
            // This is the add path in reverse: the item is disconnected before the base hook runs,
            // and only when a session exists, as DisconnectMonitoredItem requires.
            if (this.Session != null)
            {
                DisconnectMonitoredItem(monitoredItem);
            }
            base.BeforeMonitoredItemRemoved(monitoredItem);
        }

        protected override void OnConnected()
        {
            base.OnConnected();
            // The flag is cleared after base.OnConnected, so a fresh connection starts outside any
            // refresh.
            _inRefresh = false;

        }

        #endregion


        #region // Connection-related internal methods

        internal void ConnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, nameof(monitoredItem));
            // Callers must check Session first, as both overrides above do.
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(this.Session != null);
        }

        internal void DisconnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, nameof(monitoredItem));
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(this.Session != null);
        }

        #endregion


        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal virtual void OnDataChangeNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception, 
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull] List<Exception> warnings)
        {
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));

            // Either an exception is given, or both attributeData and warnings are. For example, a
            // null exception with attributeData set but warnings null breaks the rule and raises
            // ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(
                (exception != null) || ((attributeData != null) && (warnings != null)),
                "Incorrect combination of argument nullness.");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected internal virtual void OnEventNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception,
            [CanBeNull] UAEventData eventData,
            [CanBeNull] List<Exception> warnings)
        {
            // Unlike the data-change hook, this hook enforces no rule on the nullness of
            // exception, eventData and warnings.
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Reset to false each time the subscription connects.
        /// </summary>
        private bool _inRefresh;

        private bool _lastOutputSucceeded;
    }
}
