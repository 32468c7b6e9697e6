/*
 * Extends EasyDAItemSubscriptionArguments with per-item bookkeeping for an OPC DA subscription: an
 * integer handle where 0 means invalid, a lifecycle state read by several predicates, the owning
 * subscription, the last exception and a copy of the Opc.Da.Item. Group parameter changes are
 * staged. A caller stores new parameters in GroupParametersToModified, then PrepareToModifyItem
 * swaps them in and computes a change mask, and RevertModifyItem restores the previous parameters.
 * PreparedToAdd instead resets the state to None and applies any staged parameters directly. The
 * staged, original and current parameters are swapped under one lock, so concurrent setters see a
 * consistent set.
 */
#region Using directives

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    [SecuritySafeCritical]
    [Designable(false)]
    [InheritTesters(false)]
    [SuppressMessage("BriviNex.Design", "CX1008:ReimplementICloneableClone")]
    [SuppressMessage("BriviNex.Design", "CX1009:OverrideVirtualClone",
        MessageId = "BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments.Clone")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    internal class NetApiDaItemSubscriptionArguments : EasyDAItemSubscriptionArguments
    {
        /// <summary>
        /// Volatile, so a state written on one thread is seen by readers such as CanRaiseEvent on
        /// another thread without a lock.
        /// </summary>
        private volatile NetApiItemSubscriptionState _subscriptionState;

        [SecuritySafeCritical]
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(
                this._groupParameterstoModifiedLock != null
                , "_groupParameterstoModifiedLock != null"
                );
        }

        /// <summary>
        /// Builds new server descriptor, item descriptor and group parameter objects from the
        /// caller's instances rather than sharing them, while the callback and state are passed
        /// through as they are.
        /// </summary>
        public NetApiDaItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments,
            int handle)
            : base(new Implementations.NetApi.ServerDescriptor(itemSubscriptionArguments.ServerDescriptor),
                new DAItemDescriptor(itemSubscriptionArguments.ItemDescriptor),
                new DAGroupParameters(itemSubscriptionArguments.GroupParameters),
                itemSubscriptionArguments.Callback,
                itemSubscriptionArguments.State)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArguments, nameof(itemSubscriptionArguments));

            // The handle comes from the caller, and IsHandleValid treats a value of 0 as invalid.
            this._handle = handle;
        }

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5102:AutoImplementedPropertyNotNullInvariant")]
        public Opc.Da.Item Item { get; private set; }

        /// <summary>
        /// Volatile, so a value cleared by InvalidateHandle is seen by other threads that read
        /// Handle.
        /// </summary>
        private volatile int _handle;

        public int Handle
        {
            get { return this._handle; }
        }

        [PropertyBehavior(true)]
        public NetApiItemSubscriptionState SubscriptionState
        {
            get { return this._subscriptionState; }
            set { this._subscriptionState = value; }
        }

        [PropertyBehavior(true)]
        [CanBeNull]
        public NetApiOpcDaSubscription Subscription { get; set; }

        [PropertyBehavior(true)]
        [CanBeNull]
        public Exception Exception { get; set; }

        /// <summary>
        /// Holds the parameters that were in effect before PrepareToModifyItem swapped in the
        /// staged ones; RevertModifyItem restores this value and clears it.
        /// </summary>
        [CanBeNull]
        private DAGroupParameters _originalGroupParameters;

        /// <summary>
        /// Staged parameters waiting to be applied; null means no change is pending.
        /// </summary>
        [CanBeNull]
        private DAGroupParameters _groupParametersToModified;

        [NotNull]
        private readonly object _groupParameterstoModifiedLock = new object();

        /// <summary>
        /// Bit mask returned by SetItemParameters for the last prepared modification; 0 means
        /// nothing changed, and RevertModifyItem sets it back to 0.
        /// </summary>
        public int MaskToModify { get; private set; }

        [PropertyBehavior(true)]
        [CanBeNull]
        public DAGroupParameters GroupParametersToModified
        {
            get
            {
                lock (this._groupParameterstoModifiedLock)
                {
                    return this._groupParametersToModified;
                }
            }
            set
            {
                lock (this._groupParameterstoModifiedLock)
                {
                    this._groupParametersToModified = value;
                }
            }
        }

        /// <summary>
        /// True for Active, None and WaitForRemove; every other state suppresses events.
        /// </summary>
        public bool CanRaiseEvent()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.Active:
                case NetApiItemSubscriptionState.None:
                case NetApiItemSubscriptionState.WaitForRemove:
                    return true;
                default:
                    return false;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool ContainsPermanentException()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.PermanentError:
                case NetApiItemSubscriptionState.PermanentErrorToEvent:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsSubscribed()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.Active:
                case NetApiItemSubscriptionState.WaitForRemove:
                case NetApiItemSubscriptionState.RemoveError:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only an Active item accepts a parameter change.
        /// </summary>
        public bool CanBeModified()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.Active:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for None and AddingError; IsWaitingToAddOrActive adds Active to this set.
        /// </summary>
        public bool IsWaitingToAdd()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.None:
                case NetApiItemSubscriptionState.AddingError:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsWaitingToAddOrActive()
        {
            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.None:
                case NetApiItemSubscriptionState.AddingError:
                case NetApiItemSubscriptionState.Active:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A zero handle counts as invalid before the state is checked, so an invalidated item
        /// returns true whatever its state.
        /// </summary>
        public bool IsInvalidOrPermanentError()
        {
            if (!this.IsHandleValid())
                return true;

            switch (this.SubscriptionState)
            {
                case NetApiItemSubscriptionState.PermanentErrorToEvent:
                case NetApiItemSubscriptionState.PermanentError:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsHandleValid()
        {
            return this.Handle != 0;
        }

        /// <summary>
        /// Returns the old handle and leaves 0 behind, so a second call returns 0.
        /// </summary>
        public int InvalidateHandle()
        {
            int result = this._handle;
            this._handle = 0;
            return result;
        }

        /// <summary>
        /// A null item is ignored and leaves Item unchanged. Otherwise Item becomes a new
        /// Opc.Da.Item built from the argument, and the argument goes with the group parameters to
        /// SetGroupParameters.
        /// </summary>
        public void SaveItem([CanBeNull] Opc.Da.Item item)
        {
            if (item == null)
                return;

            this.Item = new Opc.Da.Item(item);
            NetApiEasyToOpcNetApi.SetGroupParameters(this.GroupParameters, item);
        }

        /// <summary>
        /// Example: with current parameters G and staged P, this leaves G as the original, P as
        /// current and nothing staged, then writes P into Item and returns whether the mask is
        /// non-zero. When nothing is staged, it returns false and changes nothing.
        /// </summary>
        public bool PrepareToModifyItem()
        {
            lock (this._groupParameterstoModifiedLock)
            {
                if (this._groupParametersToModified == null)
                    return false;

                this._originalGroupParameters = this.GroupParameters;
                this.GroupParameters = this._groupParametersToModified;
                this._groupParametersToModified = null;
            }
            // Runs outside the lock on the parameters already swapped in; a zero mask means Item
            // needed no change, so the method returns false.
            this.MaskToModify = NetApiEasyToOpcNetApi.SetItemParameters(this.Item, this.GroupParameters);
            return this.MaskToModify != 0;
        }

        /// <summary>
        /// Resets the state to None under the lock; when nothing is staged, it returns early
        /// without calling SetItemParameters.
        /// </summary>
        public void PreparedToAdd()
        {
            lock (this._groupParameterstoModifiedLock)
            {
                this.SubscriptionState = NetApiItemSubscriptionState.None;

                if (this._groupParametersToModified == null)
                    return;

                // The staged parameters replace the current ones without saving the current ones
                // as the original.
                this.GroupParameters = this._groupParametersToModified;
                this._groupParametersToModified = null;
            }
            NetApiEasyToOpcNetApi.SetItemParameters(this.Item, this.GroupParameters);
        }

        /// <summary>
        /// Continuing the example: when nothing new is staged, P is staged again and G restored, so
        /// the change can be retried. If a newer set was staged in the meantime, that set is kept
        /// and P is dropped.
        /// </summary>
        public void RevertModifyItem()
        {
            lock (this._groupParameterstoModifiedLock)
            {
                if (this._groupParametersToModified == null)
                    this._groupParametersToModified = this.GroupParameters;

                if (this._originalGroupParameters != null)
                {
                    this.GroupParameters = this._originalGroupParameters;
                    this._originalGroupParameters = null;
                }
            }
            // Writes the restored parameters back into Item and clears the mask.
            NetApiEasyToOpcNetApi.SetItemParameters(this.Item, this.GroupParameters);
            this.MaskToModify = 0;
        }

        /// <summary>
        /// Equality is by reference, while the hash code is the current handle.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return this.Handle;
        }
    }
}
