using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Data subscription changed event data - core.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    public class UADataSubscriptionChangedEventArgs : UADataVariableProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataSubscriptionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="serverOperationContext">The <see cref="UAServerOperationContext" /> instance containing the event data.</param>
        /// <param name="dataVariable"><see cref="UADataVariable" /> instance containing the event data.</param>
        /// <param name="dataSubscription"><see cref="IUADataSubscription" /> instance representing the subscription.</param>
        /// <param name="action"><see cref="UADataSubscriptionChangedAction" /> value.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="serverOperationContext" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataVariable" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataSubscription" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataSubscriptionChangedEventArgs([NotNull] UAServerOperationContext serverOperationContext,
            [NotNull] UADataVariable dataVariable, [NotNull] IUADataSubscription dataSubscription,
            UADataSubscriptionChangedAction action)
            : base(serverOperationContext.PassThroughNonNull(nameof(serverOperationContext)),
                dataVariable.PassThroughNonNull(nameof(dataVariable)))
        {
            // The base constructor checks the other two arguments, so only the subscription is
            // checked here.
            Always.RequiresNotNull(dataSubscription, nameof(dataSubscription));

            Action = action;
            // The subscription is kept by reference, and this instance does not own it.
            _dataSubscription = dataSubscription;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataSubscriptionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="UADataSubscriptionChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataSubscriptionChangedEventArgs([NotNull] UADataSubscriptionChangedEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            Action = eventArgs.Action;
            // The copy shares the same subscription object with the source rather than duplicating
            // it.
            _dataSubscription = eventArgs.DataSubscription;
        }

        /// <summary>
        /// Action
        /// </summary>
        public UADataSubscriptionChangedAction Action { get; set; }

        /// <summary>
        /// Data subscription
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public IUADataSubscription DataSubscription
        {
            get { return _dataSubscription; }
            set
            {
                // The setter keeps the non-null rule that the constructors established.
                Always.RequiresNotNull(value, nameof(value));

                _dataSubscription = value;
            }
        }

        /// <summary>Object invariant checks.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_dataSubscription != null);
        }

        /// <summary>
        /// The field has no initializer, so every constructor must assign it to keep the invariant
        /// below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IUADataSubscription _dataSubscription;
    }
}
