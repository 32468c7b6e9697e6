/*
 * Locker for a client subscription that holds three sets of monitored items: those waiting to be
 * created, destroyed or modified. The object invariant ties the sets to the lock. While the locker
 * is not locked, all three sets must be empty, so items may stay queued only between locking and
 * unlocking. The public methods reject a null item through the contract helper.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [InheritTesters(false)]
    internal class UAClientSubscriptionLocker : Locker
    {
            #region // Construction

            public UAClientSubscriptionLocker([NotNull] UAClientSubscriptionBase clientSubscription)
            {
                // The sets compare items by reference. Adding the same instance twice keeps one
                // entry, while two distinct instances that are equal by value each get their own
                // entry.
                _clientMonitoredItemsToCreate = new HashSet<UAClientMonitoredItem>(
                    ReferenceEqualityComparer<UAClientMonitoredItem>.Instance);
                _clientMonitoredItemsToDestroy = new HashSet<UAClientMonitoredItem>(
                    ReferenceEqualityComparer<UAClientMonitoredItem>.Instance);
                _clientMonitoredItemsToModify = new HashSet<UAClientMonitoredItem>(
                    ReferenceEqualityComparer<UAClientMonitoredItem>.Instance);
                ContractUtils.RequiresNotNull(clientSubscription, nameof(clientSubscription));
                _clientSubscription = clientSubscription;
            }

            #endregion
        

        #region // Public methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void AfterMonitoredItemChanged([NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
        }

        public void ConnectMonitoredItem([NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
        }

        public void DisconnectMonitoredItem([NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(this._clientMonitoredItemsToCreate != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._clientMonitoredItemsToDestroy != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._clientMonitoredItemsToModify != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._clientSubscription != null);
            // For example, with IsLocked false and one item in the create set, the invariant
            // fails. With IsLocked true, any counts are allowed.
            System.Diagnostics.Contracts.Contract.Invariant(
                this.IsLocked || (this._clientMonitoredItemsToCreate.Count == 0));
            System.Diagnostics.Contracts.Contract.Invariant(
                this.IsLocked || (this._clientMonitoredItemsToDestroy.Count == 0));
            System.Diagnostics.Contracts.Contract.Invariant(
                this.IsLocked || (this._clientMonitoredItemsToModify.Count == 0));
        }


        #region // Private fields

        [NotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToCreate;

        [NotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToDestroy;

        [NotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToModify;

        /// <summary>
        /// The subscription that the queued items belong to. It is set once in the constructor and
        /// must not be null.
        /// </summary>
        [NotNull]
        private readonly UAClientSubscriptionBase _clientSubscription;

        #endregion
    }
}
