using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// A subscribed OPC-DA item: the subscription arguments, together with the OPC .NET API item, the handle and the
    /// state of the item in the subscription logic.
    /// </summary>
    /// <remarks>
    /// The OPC .NET API item carries this object as its client handle, so the results and data changes of the server
    /// lead back to it.
    /// </remarks>
    [InheritTesters(false)]
    [Designable(false)]
    internal class NetApiDaItemSubscriptionArguments : EasyDAItemSubscriptionArguments,
        INetApiObjectSubscriptionArguments<EasyDAItemSubscriptionArguments>,
        INetApiObjectSubscriptionArgumentsWithSubscription<NetApiOpcDaSubscription>
    {
        public NetApiDaItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments, int handle)
            : base(new ServerDescriptor(itemSubscriptionArguments.ServerDescriptor),
                new DAItemDescriptor(itemSubscriptionArguments.ItemDescriptor),
                new DAGroupParameters(itemSubscriptionArguments.GroupParameters),
                itemSubscriptionArguments.Callback,
                itemSubscriptionArguments.State)
        {
            _handle = handle;
            _item = NetApiEasyToOpcNetApiDa.ToItem(ItemDescriptor, ServerDescriptor.Technology, GroupParameters);
            _item.ClientHandle = this;
        }

        #region INetApiObjectSubscriptionArguments<EasyDAItemSubscriptionArguments> Members

        public EasyDAItemSubscriptionArguments Arguments => this;

        public int Handle => _handle;

        #endregion

        #region Public Properties

        /// <summary>
        /// The OPC .NET API item (its client handle is this object).
        /// </summary>
        [NotNull]
        public Opc.Da.Item Item => _item;

        [PropertyBehavior(true)]
        public NetApiItemSubscriptionState SubscriptionState
        {
            get => _subscriptionState;
            set => _subscriptionState = value;
        }

        [PropertyBehavior(true)]
        public NetApiOpcDaSubscription Subscription { get; set; }

        [PropertyBehavior(true)]
        public Exception Exception { get; set; }

        /// <summary>
        /// Group parameters requested for the item that are still to be applied.
        /// </summary>
        [PropertyBehavior(true)]
        [CanBeNull]
        public DAGroupParameters GroupParametersToModified
        {
            get
            {
                lock (_groupParametersToModifiedLock)
                    return _groupParametersToModified;
            }
            set
            {
                lock (_groupParametersToModifiedLock)
                    _groupParametersToModified = value;
            }
        }

        #endregion

        #region Public Methods

        public bool CanRaiseEvent()
        {
            NetApiItemSubscriptionState state = SubscriptionState;
            return state == NetApiItemSubscriptionState.Active || state == NetApiItemSubscriptionState.ActiveQueued ||
                   state == NetApiItemSubscriptionState.None || state == NetApiItemSubscriptionState.WaitForRemove;
        }

        public bool IsSubscribed()
        {
            NetApiItemSubscriptionState state = SubscriptionState;
            return state == NetApiItemSubscriptionState.Active || state == NetApiItemSubscriptionState.ActiveQueued ||
                   state == NetApiItemSubscriptionState.WaitForRemove || state == NetApiItemSubscriptionState.RemoveError;
        }

        public bool CanBeModified()
        {
            NetApiItemSubscriptionState state = SubscriptionState;
            return state == NetApiItemSubscriptionState.Active || state == NetApiItemSubscriptionState.ActiveQueued;
        }

        public bool IsWaitingToAdd()
        {
            NetApiItemSubscriptionState state = SubscriptionState;
            return state == NetApiItemSubscriptionState.None || state == NetApiItemSubscriptionState.AddingError ||
                   state == NetApiItemSubscriptionState.ErrorRetrial;
        }

        public bool IsWaitingToAddOrActive()
        {
            return IsWaitingToAdd() || CanBeModified();
        }

        public bool IsInvalidOrPermanentError()
        {
            NetApiItemSubscriptionState state = SubscriptionState;
            return !IsHandleValid() ||
                   state == NetApiItemSubscriptionState.PermanentErrorToEvent ||
                   state == NetApiItemSubscriptionState.PermanentError;
        }

        public bool IsHandleValid()
        {
            return Handle != 0;
        }

        public int InvalidateHandle()
        {
            int result = _handle;
            _handle = 0;
            return result;
        }

        /// <summary>
        /// Keeps the item as the server returned it (with its server handle).
        /// </summary>
        public void SaveItem([CanBeNull] Opc.Da.Item item)
        {
            if (item is null)
                return;
            _item = new Opc.Da.Item(item) { ClientHandle = this };
            NetApiEasyToOpcNetApiDa.SetGroupParameters(GroupParameters, item);
        }

        /// <summary>
        /// Applies the group parameters to be modified; returns whether the item parameters change.
        /// </summary>
        public bool PrepareToModifyItem()
        {
            lock (_groupParametersToModifiedLock)
            {
                if (_groupParametersToModified is null)
                    return false;
                _originalGroupParameters = GroupParameters;
                GroupParameters = _groupParametersToModified;
                _groupParametersToModified = null;
            }
            _maskToModify = NetApiEasyToOpcNetApiDa.SetItemParameters(Item, GroupParameters);
            return _maskToModify != 0;
        }

        public void PreparedToAdd()
        {
            lock (_groupParametersToModifiedLock)
            {
                SubscriptionState = NetApiItemSubscriptionState.None;
                if (_groupParametersToModified is null)
                    return;
                GroupParameters = _groupParametersToModified;
                _groupParametersToModified = null;
            }
            NetApiEasyToOpcNetApiDa.SetItemParameters(Item, GroupParameters);
        }

        /// <summary>
        /// Reverts a modification that the server did not accept.
        /// </summary>
        public void RevertModifyItem()
        {
            lock (_groupParametersToModifiedLock)
            {
                if (_groupParametersToModified is null)
                    _groupParametersToModified = GroupParameters;
                if (_originalGroupParameters != null)
                {
                    GroupParameters = _originalGroupParameters;
                    _originalGroupParameters = null;
                }
            }
            NetApiEasyToOpcNetApiDa.SetItemParameters(Item, GroupParameters);
            _maskToModify = 0;
        }

        #endregion

        #region Equals / GetHashCode

        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return Handle;
        }

        #endregion

        [NotNull]
        private volatile Opc.Da.Item _item;

        private volatile int _handle;

        private volatile NetApiItemSubscriptionState _subscriptionState;

        [CanBeNull]
        private DAGroupParameters _originalGroupParameters;

        [CanBeNull]
        private DAGroupParameters _groupParametersToModified;

        [NotNull]
        private readonly object _groupParametersToModifiedLock = new object();

        private int _maskToModify;
    }
}
