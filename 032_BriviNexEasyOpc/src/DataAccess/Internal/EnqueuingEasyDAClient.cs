/*
 * Wraps a base client and turns its ItemChanged events into a queue that callers pull from. The
 * constructor subscribes to the base client's ItemChanged, and each event raised from then on is
 * pushed into an Enqueuer. PullItemChanged and PullMultipleItemChanges take from that Enqueuer,
 * waiting up to the given timeout. The queue capacity comes from a settable property, and the
 * enqueuing interface is exposed through GetService. That lets a wrapper such as
 * DequeuingEasyDAClient find this object through its base client and set the capacity before it
 * subscribes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using Annotations = BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
    [Annotations.Designable(false)]
    [Testing.InheritTesters(false)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, " + AssemblyRef.BriviNexUnitTestLib)]
    internal class EnqueuingEasyDAClient : DelegatingEasyDAClient, IEasyDAClientEnqueuing
    {
        /// <summary>
        /// Default size (in number of items) of the event pull queue for item changes.
        /// </summary>
        public const int DefaultPullMultipleItemChangesQueueCapacity = 0;

        /// <summary>
        /// The item changed enqueuer.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyDAItemChangedEventArgs> _itemChangedEnqueuer;

        /// <summary>
        /// Starts at the class default of 0 and holds whatever value is assigned later.
        /// </summary>
        private int _pullItemChangedQueueCapacity = DefaultPullMultipleItemChangesQueueCapacity;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EnqueuingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            // The base constructor has already run with baseClient at this point, so this check
            // takes effect before the event subscription below.
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

            // The capacity is passed as a delegate, not a number, so each call of the delegate
            // reads the current property value. A capacity set after construction, for example by
            // DequeuingEasyDAClient, is therefore the one the enqueuer sees.
            _itemChangedEnqueuer = new Enqueuer<EasyDAItemChangedEventArgs>(() => PullItemChangedQueueCapacity);
            // The overflow handlers are attached before the base client's events are wired up, so
            // they are in place before the first push can happen.
            _itemChangedEnqueuer.Overflow += ItemChangedEnqueuerOnOverflow;
            _itemChangedEnqueuer.OverflowClearing += ItemChangedEnqueuerOnOverflowClearing;
            // From here on, every ItemChanged raised by the base client is queued, even if nobody
            // is pulling yet.
            baseClient.ItemChanged += BaseClientOnItemChanged;
        }

        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Removes one queued event, waiting up to the timeout; the wait and the timeout
            // handling are done by the Enqueuer.
            return _itemChangedEnqueuer.Pull(millisecondsTimeout);
        }

        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // The multiple form returns an array from the same queue, so single and multiple pulls
            // compete for the same events.
            return _itemChangedEnqueuer.PullMultiple(millisecondsTimeout);
        }

        /// <summary>
        /// DataMember includes the capacity when the object is serialized, and DefaultValue ties it
        /// to the constant that the DefaultValueDataMemberTester named on the class checks.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultPullMultipleItemChangesQueueCapacity)]
        [Description("Capacity of the event pull queue for item changes.")]
        [Testing.PropertyBehavior]
        [Testing.ValidValue(0)]
        [Testing.ValidValue(1)]
        [Testing.ValidValue(2222)]
        [Testing.ValidValue(33333333)]
        [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [Testing.ValidValue(int.MaxValue)]
        public int PullItemChangedQueueCapacity
        {
            get { return _pullItemChangedQueueCapacity; }
            set { _pullItemChangedQueueCapacity = value; }
        }

        /// <summary>
        /// A request for IEasyDAClientEnqueuing returns this wrapper itself; any other type goes on
        /// to the delegating base.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IEasyDAClientEnqueuing))
                return this;

            return base.GetService(serviceType);
        }

        /// <summary>
        /// The arguments are checked, and the event is added to the queue that the pull methods read.
        /// </summary>
        private void BaseClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
            // Events go through the same Enqueuer that both pull methods read, so the order of
            // pushes is the order in which the pulls see them.
            _itemChangedEnqueuer.Push(itemChangedEventArgs);
        }

        private void ItemChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private void ItemChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #region ObjectInvariant method
        /// <summary>
        /// Object invariant method for Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The enqueuer is readonly and set in the constructor, so this invariant holds for the
            // whole lifetime of the object.
            Contract.Invariant(_itemChangedEnqueuer != null);
        }
        #endregion // ObjectInvariant method
    }
}
