using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// <see cref="IEasyDAClient"/> component that delegates item subscription callbacks to an underlying (wrapped) component instance.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class DelegatingEasyDAClient : ForwardingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// <para>This constructor initializes the <see cref="DelegatingEasyDAClient"/> delegating component
        /// to use
        /// a <see cref="DummyEasyDAClient"/> instance as the underlying (wrapped) instance. </para>
        /// </remarks>
        /// <seealso cref="ForwardingEasyDAClient"/>
        public DelegatingEasyDAClient()
            : this(new DummyEasyDAClient())
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseClient">
        /// OPC client to be wrapped by this instance.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DelegatingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            // Checked after the base constructor has already received baseClient.
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
        }

        #endregion // Construction

        /// <summary>
        /// Delegates arguments for item subscription.
        /// </summary>
        /// <param name="itemSubscriptionArguments">
        /// Item subscription arguments.
        /// </param>
        /// <param name="baseClientCallback">
        /// Base client callback.
        /// </param>
        /// <returns>
        /// The delegated arguments.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EasyDAItemSubscriptionArguments DelegateArguments(
            [NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments,
            [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArguments, "itemSubscriptionArguments");
            ContractUtils.RequiresNotNull(baseClientCallback, "baseClientCallback");
            ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();

            // Puts the base client callback in place of the caller's callback, and keeps the
            // caller's state and callback in a DelegationRecord so that UndelegateEventArgs can
            // restore them. The original callback may be null.
            return itemSubscriptionArguments.With(
                optionalArguments: itemSubscriptionArguments.OptionalArguments
                    .With(callback: baseClientCallback,
                        state: new DelegationRecord(itemSubscriptionArguments.OptionalArguments.State,
                            itemSubscriptionArguments.OptionalArguments.Callback))
                );
        }

        /// <summary>
        /// Delegates arguments array for item subscriptions.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Item subscription arguments array.
        /// </param>
        /// <param name="baseClientCallback">
        /// Base client callback.
        /// </param>
        /// <returns>
        /// The delegated arguments array.
        /// </returns>
        [NotNull]
        public static EasyDAItemSubscriptionArguments[] DelegateArgumentsArray(
            [NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray,
            [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
            ContractUtils.RequiresNotNull(baseClientCallback, "baseClientCallback");
            ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments[]>();

            // One delegated copy is made per element, in the same order, so that indices match the
            // handles returned.
            return Array.ConvertAll(itemSubscriptionArgumentsArray,
                arguments => DelegateArguments(arguments, baseClientCallback));
        }

        /// <summary>
        /// Undelegates the event arguments.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments to be undelegated.
        /// </param>
        /// <returns>
        /// The undelegated event arguments.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyDAItemChangedEventArgs UndelegateEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Any event that carries a callback must also carry state. That state is then cast to
            // DelegationRecord below, so it must come from DelegateArguments or the cast fails.
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();

            // Restores the caller's original callback and state from the record that
            // DelegateArguments stored.
            return eventArgs.With(
                arguments: eventArgs.Arguments.With(
                    optionalArguments: eventArgs.Arguments.OptionalArguments.With(
                        callback: ((DelegationRecord) eventArgs.Arguments.OptionalArguments.State).Callback,
                        state: ((DelegationRecord) eventArgs.Arguments.OptionalArguments.State).State)
                    )
                );
        }

        /// <summary>
        /// Delegates arguments array for item subscriptions.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Item subscription arguments array.
        /// </param>
        /// <returns>
        /// The delegated arguments array.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        protected override EasyDAItemSubscriptionArguments[] Delegate(
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Every subscription sent to the base client points to BaseClientCallback on this
            // instance.
            return DelegateArgumentsArray(itemSubscriptionArgumentsArray, BaseClientCallback);
        }

        /// <summary>
        /// Undelegates the event arguments.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments to be undelegated.
        /// </param>
        /// <returns>
        /// The undelegated event arguments.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyDAItemChangedEventArgs Undelegate(EasyDAItemChangedEventArgs eventArgs)
        {
            return UndelegateEventArgs(eventArgs);
        }

        /// <summary>
        /// Excluded from static contract checking. At run time it only checks its arguments.
        /// </summary>
        [ContractVerification(false)]
        private void BaseClientCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        #region Contract invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // Contract invariant


        /// <summary>
        /// Holds the caller's own state and callback while the subscription runs with the base
        /// client callback.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class DelegationRecord
        {
            /// <summary>
            /// State may be null. The callback may also be null, in which case none is restored when
            /// the event is undelegated.
            /// </summary>
            public DelegationRecord([CanBeNull] object state, [CanBeNull] EasyDAItemChangedEventHandler callback)
            {
                State = state;
                Callback = callback;
            }

            [CanBeNull]
            public EasyDAItemChangedEventHandler Callback { get; private set; }

            [CanBeNull]
            public object State { get; private set; }

            public override string ToString()
            {
                // Shows only the wrapped state, in brackets. The callback is not included.
                return string.Format(CultureInfo.InvariantCulture, "[{0}]", State);
            }

            #region Contract invariant

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // The callback is optional; subscriptions without one rely on the item-changed event.
            }

            #endregion // Contract invariant
        }
    }
}
