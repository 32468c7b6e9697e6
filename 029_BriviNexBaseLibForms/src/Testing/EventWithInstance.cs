/*
 * Pairs a reflected event with the object that raises it, so the event can be attached to and
 * detached from at run time. Setting IsSubcribed to true builds a delegate of the event's handler
 * type, bound to the private TestHandler, and adds it through the event's add accessor. Setting it
 * to false removes that same delegate through the remove accessor. The stored delegate is the only
 * subscription state, and CanBeSubsribed records whether the latest subscribe attempt finished.
 * TestHandler forwards the sender and the event args to OnEventInvoked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class EventWithInstance
    {
        // Delegate needed to keep track of subscription (so we can unsubscribe it).
        [CanBeNull]
        private Delegate _delegate;


        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(EventInfo != null);
        }

        // The event (collection of arguments).
        [NotNull]
        public EventInfo EventInfo { get; private set; }


        // The object providing the values.
        [CanBeNull]
        public object Instance { get; private set; }


        /// <summary>
        /// Formatting options passed to GetMemberInfoString when ToString renders the event; null
        /// is allowed.
        /// </summary>
        [CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }


        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal EventWithInstance([NotNull] EventInfo eventInfo, [CanBeNull] object instance,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(eventInfo, nameof(eventInfo));
            EventInfo = eventInfo;
            Instance = instance;
            TypeNameFormatInfo = typeNameFormatInfo;
        }


        /// <summary>
        /// The setter does nothing when the value equals the current state, so assigning true twice
        /// adds no duplicate handler and assigning false twice tries no second removal.
        /// </summary>
        public bool IsSubcribed
        {
            get { return (_delegate != null); }
            set
            {
                if (value != IsSubcribed)
                {
                    if (value)
                        Subsribe();
                    else
                        UnSubscribe();
                }
            }
        }


        /// <summary>
        /// Set to false at the start of each Subsribe attempt and set to true only after the add
        /// accessor has run, so any early return or caught exception leaves it false.
        /// </summary>
        public bool CanBeSubsribed { get; private set; }


        public override string ToString()
        {
            return EventInfo.GetMemberInfoString(true, true, TypeNameFormatInfo, false);
        }


        [NotNull]
        [LocalizationRequired(false)]
        public string ToString(bool withModifiers)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }


        /// <summary>
        /// Combines the event and instance hashes with XOR. With a null instance, as for a static
        /// event, the result is the EventInfo hash alone.
        /// </summary>
        public override int GetHashCode()
        {
            if (Instance != null)
                return (EventInfo.GetHashCode() ^ Instance.GetHashCode());
            return EventInfo.GetHashCode();
        }

        #region "EventInvoked event"

        // Event.
        // ReSharper disable once EventNeverSubscribedTo.Global
        [field: NonSerialized]
        [Category("Action"), Description("Occurs whenever the event is invoked.")]
        public event EventInvokedEventHandler EventInvoked;
        public delegate void EventInvokedEventHandler([CanBeNull] EventWithInstance sender, [CanBeNull] params object[] args);


        private void OnEventInvoked([NotNull] params object[] args)
        {
            ContractUtils.RequiresNotNull(args, nameof(args));
        }

        #endregion

        /// <summary>
        /// Reflection target for the subscription: its (object, EventArgs) shape lets
        /// Delegate.CreateDelegate bind it to a two-parameter handler type whose parameters are
        /// compatible with these.
        /// </summary>
        private void TestHandler([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            OnEventInvoked(sender, e);
        }


        /// <summary>
        /// Returns early without subscribing when the handler's parameter types are unavailable,
        /// when their count is not exactly two, or when TestHandler cannot be found.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Subsribe()
        {
            CanBeSubsribed = false;
            Type eventHandlerType = EventInfo.EventHandlerType;
            Type[] delegateParameters = eventHandlerType.GetDelegateParameterTypes();
            // Check number of parameters;
            if (delegateParameters == null)
                return;
            if (delegateParameters.Length != 2)
                return;
            MethodInfo methodInfo = typeof(EventWithInstance).GetMethod("TestHandler",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (methodInfo == null)
                return;
            try
            {
                // CreateDelegate throws when the handler signature cannot bind to TestHandler, and
                // Invoke throws when the add accessor fails. In either case the catch clears
                // _delegate, so IsSubcribed reports false.
                _delegate = Delegate.CreateDelegate(eventHandlerType, this, methodInfo);
                MethodInfo eventAddMethodInfo = EventInfo.GetAddMethod();
                object[] parameters = new object[]
                {
                    _delegate,
                };
                // Instance is the target of the accessor call; null is what a static event needs.
                eventAddMethodInfo.Invoke(Instance, parameters);
            }
            catch (Exception)
            {
                _delegate = null;
                return;
            }
            CanBeSubsribed = true;
        }


        /// <summary>
        /// Removes the exact delegate instance that was added, because removal matches by delegate
        /// equality, then clears it so IsSubcribed turns false.
        /// </summary>
        private void UnSubscribe()
        {
            if (_delegate != null)
            {
                MethodInfo methodInfo = EventInfo.GetRemoveMethod();
                object[] parameters = new Object[]
                {
                    _delegate,
                };
                methodInfo.Invoke(Instance, parameters);
                _delegate = null;
            }
        }


        [NotNull]
        public DynamicProperties GetParametersAsDynamicProperties([CanBeNull] object[] values,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.EnsuresNotNullResult<DynamicProperties>();

            return null;
        }
    }
}
