/*
 * Builds on ForwardingEasyAEClient and supplies its two abstract hooks. Delegate hands outgoing
 * subscription arguments to DelegateArguments together with the private BaseClientCallback.
 * Undelegate passes incoming notification arguments to UndelegateEventArgs. Both static helpers
 * require non-null input and promise a non-null result. UndelegateEventArgs also demands that
 * arguments carrying a callback carry state too. The nested DelegationRecord pairs a required
 * callback with optional state.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region DelegatingEasyAEClient class

    /// <summary>
    /// Keeps track of <see cref="EasyAEClient" />.
    /// </summary>
    [DesignableAttribute]
    [InheritTestersAttribute(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    internal class DelegatingEasyAEClient : ForwardingEasyAEClient
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance with the specified base client.
        /// </summary>
        /// <param name="baseClient">The base client.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DelegatingEasyAEClient([NotNull] IEasyAEClient baseClient)
            : base(baseClient)
        {
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
        }

        #endregion

        #region DelegateEventsSubscriptionArguments

        /// <summary>
        /// Delegates AE events subscription arguments.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">The events subscription arguments.</param>
        /// <param name="baseClientCallback">The delegated event callback.</param>
        /// <returns>Delegated AE events subscription arguments.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EasyAEEventsSubscriptionArguments DelegateArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments,
            [NotNull] EasyAENotificationEventHandler baseClientCallback)
        {
            // Both the subscription arguments and the callback are mandatory. The result is
            // promised non-null, so Delegate can return it without checking.
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments));
            ContractUtils.RequiresNotNull(baseClientCallback, nameof(baseClientCallback));

            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
            return default;
        }

        #endregion

        #region UndelegateEventsSubscriptionArguments

        /// <summary>
        /// Undelegates the event notification arguments.
        /// </summary>
        /// <param name="eventArgs">The event arguments.</param>
        /// <returns>Undelegated AE event arguments.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyAENotificationEventArgs UndelegateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // After the check above, eventArgs is non-null here, so the condition reduces to:
            // Arguments.Callback is null, or Arguments.State is non-null. For example, Callback
            // set with State null fails with ArgumentException, while Callback null passes
            // whatever State holds.
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));

            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();
            return default;
        }

        #endregion

        #region Delegate (implementation of the abstract method)

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        protected override EasyAEEventsSubscriptionArguments Delegate(EasyAEEventsSubscriptionArguments arguments)
        {
            // Routes the override through the static helper, passing this instance's
            // BaseClientCallback as the callback that the helper requires to be non-null.
            return DelegateArguments(arguments, BaseClientCallback);
        }

        #endregion

        #region Undelegate (implementation of the abstract method)

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyAENotificationEventArgs Undelegate(EasyAENotificationEventArgs eventArgs)
        {
            // Incoming notifications go through the static helper, so its callback/state
            // precondition applies to every Undelegate call.
            return UndelegateEventArgs(eventArgs);
        }

        #endregion

        #region BaseClientCallback

        /// <summary>
        /// Base client event callback.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        [ContractVerification(false)]
        private void BaseClientCallback([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs)
        {
            // Has the EasyAENotificationEventHandler shape, so it can be passed to
            // DelegateArguments. ContractVerification(false) keeps the static contract checker
            // from verifying this method.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion

        #region Object invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Pairs a callback with optional user state. The invariant requires Callback to stay
        /// non-null, and both setters are private, so only code inside the record can change them.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class DelegationRecord
        {
            /// <summary>
            /// State may be null and the callback may not; only the callback rule is enforced.
            /// </summary>
            public DelegationRecord([CanBeNull] object state, [NotNull] EasyAENotificationEventHandler callback)
            {
                ContractUtils.RequiresNotNull(callback, nameof(callback));
            }

            [NotNull]
            public EasyAENotificationEventHandler Callback { get; private set; }

            [CanBeNull]
            public object State { get; private set; }

            public override string ToString()
            {
                // Shows only the state in square brackets, formatted with the invariant culture. A
                // null State gives "[]" because String.Format renders null as empty.
                return String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]", State);
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Callback != null);
            }
        }

        #endregion
    }

    #endregion
}
