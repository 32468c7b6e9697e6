/*
 * A subscription that UASmartSession creates once per descriptor and then hands out to every
 * matching request. It is built from the descriptor's subscription parameters. The owning session
 * assigns its monitored-item template and raises its UsageCount. RequestSmartMonitoredItem creates
 * a fresh monitored item on every call and attaches caller state through a callback. It then runs
 * an overridable setup hook on the item. SmartSession keeps a typed copy of the inherited Session,
 * refreshed whenever the session changes.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.Engine;

using Opc.Ua;

#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a subscription that could be reused.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UASmartSubscription : UAEnhancedSubscription
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance for the given smart subscription descriptor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartSubscription([NotNull] UASmartSubscriptionDescriptor smartSubscriptionDescriptor)
            : base(smartSubscriptionDescriptor.SubscriptionParameters)
        {
            ContractUtils.RequiresNotNull(smartSubscriptionDescriptor, "smartSubscriptionDescriptor");
            this.SmartSubscriptionDescriptor = smartSubscriptionDescriptor;
        }

        #endregion

        #region ClientMonitoredItemParameters Property

        /// <summary>
        /// UASmartSession.NewSmartSubscription assigns a clone of the session's template here right
        /// after construction.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            get;
            set;
        }

        #endregion

        #region SmartSession Property

        [CanBeNull]
        public UASmartSession SmartSession
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                return this._smartSession;
            }
            private set
            {
                this._smartSession = value;
            }
        }

        #endregion

        #region SmartSubscriptionDescriptor Property

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartSubscriptionDescriptor SmartSubscriptionDescriptor
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        public void ReleaseSmartMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public UASmartMonitoredItem RequestSmartMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry,
            [NotNull] Func<UASmartMonitoredItem, object> createStateFunc)
        {
            ContractUtils.RequiresNotNull(monitoringEntry, "monitoringEntry");
            ContractUtils.RequiresNotNull(createStateFunc, "createStateFunc");
            ContractUtils.EnsuresNotNullResult<UASmartMonitoredItem>();
            // No lookup or reuse happens here: every call builds a new item from the monitoring
            // entry.
            var smartMonitoredItem = new UASmartMonitoredItem(monitoringEntry);
            // The callback receives the item before State is assigned, so it must not rely on
            // State. Whatever it returns, null included, becomes the item's State.
            object state = createStateFunc(smartMonitoredItem);
            smartMonitoredItem.State = state;
            // The hook runs last, so overrides see the item with its State already set.
            this.SetupSmartMonitoredItem(smartMonitoredItem);
            return smartMonitoredItem;
        }

        #endregion

        #region Protected Methods

        [SecuritySafeCritical]
        protected override void OnSessionChange([CanBeNull] UASession oldValue)
        {
            base.OnSessionChange(oldValue);
            // A null session leaves SmartSession null. A non-null session that is not a
            // UASmartSession makes this cast throw InvalidCastException.
            this.SmartSession = (UASmartSession)this.Session;
        }

        /// <summary>
        /// Hook that derived classes can override; this base version only validates the argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupSmartMonitoredItem([NotNull] UASmartMonitoredItem smartMonitoredItem)
        {
            ContractUtils.RequiresNotNull(smartMonitoredItem, "smartMonitoredItem");
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.ClientMonitoredItemParameters != null);
            Contract.Invariant(this.SmartSubscriptionDescriptor != null);
        }

        #endregion

        #region Auxiliary Fields

        private UASmartSession _smartSession;

        #endregion

        #region Instance Tracking Properties

        /// <summary>
        /// Usage count.
        /// </summary>
        public int UsageCount
        {
            // UASmartSession.RequestSmartSubscription raises this by one each time it returns this
            // instance, including the call that creates it. The first requester therefore sees 1.
            get;
            set;
        }

        #endregion
    }
}
