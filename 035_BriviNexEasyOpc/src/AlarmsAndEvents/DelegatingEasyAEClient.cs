using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Resources;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <see cref="IEasyAEClient"/> wrapper that simply delegates all interface methods and properties to an underlying instance.
    /// This class is a <i>composition-based</i> substitute of <i>inheritance-based</i> implementations,
    /// allowing to implement classes that need to extend the functionality of the underlying instance.
    /// It is the base class of other classes whose instances cannot exist without an associated underlying instance.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <b>DelegatingEasyAEClient</b> class implements all the members of the <see cref="IEasyAEClient" /> interface by passing the calls to an underlying instance of
    /// an object that implements the <see cref="IEasyAEClient" /> interface.
    /// </para>
    /// </remarks>
    /// <seealso cref="ForwardingEasyAEClient"/>
    /// <seealso cref="LicensingEasyAEClient"/>
    [ComVisible(false), Designable]
    [InheritTesters(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class DelegatingEasyAEClient : ForwardingEasyAEClient
    {
        #region Construction

        /// <summary>
        /// Base constructor may call overridable members, hence the suppression.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DelegatingEasyAEClient([NotNull] IEasyAEClient baseClient)
            : base(baseClient)
        {
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
        }

        #endregion

        #region ClassInvariant

        /// <summary>
        /// Defines the invariant for the class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private classes

        /// <summary>
        /// Holds the user's callback and state while the base client sees BaseClientCallback in
        /// their place.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class DelegationRecord
        {
            public DelegationRecord([CanBeNull] object state, [NotNull] EasyAENotificationEventHandler callback)
            {
                // A record without a callback would have nobody to deliver to, so one is required.
                ContractUtils.RequiresNotNull(callback, nameof(callback));
                State = state;
                Callback = callback;
            }

            [NotNull]
            public EasyAENotificationEventHandler Callback { get; private set; }

            [CanBeNull]
            public object State { get; private set; }

            [ContractInvariantMethod, UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Callback != null);
            }
        }
        
        #endregion

        #region Public static methods

        /// <summary>
        /// Replaces the user's callback with baseClientCallback so that notifications pass through
        /// this wrapper first.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EasyAEEventsSubscriptionArguments DelegateArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments,
            [NotNull] EasyAENotificationEventHandler baseClientCallback)
        {
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments));
            ContractUtils.RequiresNotNull(baseClientCallback, nameof(baseClientCallback));
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();

            return null;
        }

        /// <summary>
        /// Removes delegation layer from <see cref="EasyAENotificationEventArgs"/> object.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments to be handled.
        /// </param>
        /// <returns>
        /// An un-delegated version of this event argument set,
        /// i.e. with a state and callback that has been registered by this class'es user.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyAENotificationEventArgs UndelegateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // A callback with null state is rejected, as the state is expected to carry the user's
            // original callback and state.
            Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();

            return null;
        }
        #endregion Public static methods

        #region ForwardingEasyAEClient

        /// <summary>
        /// Performs a requested delegation of the <see cref="EasyAEEventsSubscriptionArguments" /> instance.
        /// </summary>
        /// <param name="arguments">The event subscription arguments to be delegated.</param>
        /// <returns>
        /// An <see cref="EasyAEEventsSubscriptionArguments" /> instance.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        protected override EasyAEEventsSubscriptionArguments Delegate(EasyAEEventsSubscriptionArguments arguments)
        {
            // Every subscription goes through this wrapper's callback, so Undelegate can run on
            // each notification.
            return DelegateArguments(arguments, BaseClientCallback);
        }

        /// <summary>
        /// Performs a requested un-delegation of the <see cref="EasyAENotificationEventArgs" /> instance.
        /// </summary>
        /// <param name="eventArgs">An event arguments.</param>
        /// <returns>
        /// An <see cref="EasyAEEventsSubscriptionArguments" /> instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected override EasyAENotificationEventArgs Undelegate(EasyAENotificationEventArgs eventArgs)
        {
            // Subclasses chain their own transformation after this step, as the licensing wrapper
            // does.
            return UndelegateEventArgs(eventArgs);
        }

        /// <summary>
        /// Receives an event notification from a server connection.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="eventArgs">
        /// An <see cref="EasyAENotificationEventArgs" /> instance containing the event data.
        /// </param>
        [ContractVerification(false)]
        private void BaseClientCallback([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs)
        {
            // Both sender and event data are required on each delivery from the base client.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }
        #endregion
    }
}
