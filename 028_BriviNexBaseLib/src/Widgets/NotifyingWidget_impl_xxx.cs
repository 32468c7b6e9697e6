/*
 * Gives NotifyingWidget its serialization hooks, COM-facing members, value-equality check, cloning
 * entry points, a stored SynchronizationContext, and the argument checks for its event and
 * callback helpers. The parameterless constructor calls Construct, which records the creating
 * thread's SynchronizationContext; the copy and serialization constructors do not, so the property
 * stays null on those paths until assigned. Both Clone routes go through this class's private
 * DeepClone. Only Widget's CustomReference is written during serialization, because GetObjectData
 * adds nothing of its own. The SynchronizationContext property is also marked XmlIgnore. Raise,
 * Callback, SafeCallback, SafeSendCallback and CallbackState each require their handler, widget,
 * event-args or delegate inputs to be non-null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Widgets
{
    public partial class NotifyingWidget
    {
        /// <summary>
        /// Static, so it needs no widget instance; both the name and the action are required to be
        /// non-null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static void SafeCriticalCallback([NotNull] string name, [NotNull] Action action)
        {
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(action, "action");
        }

        /// <summary>
        /// Used when deserializing. Widget's serialization constructor runs before this body and
        /// restores CustomReference from the "CustomReference" entry, so a null info meets that
        /// base check first. Construct is not called here, so SynchronizationContext is null after
        /// deserialization.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected NotifyingWidget([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#1")]
        [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds no entries of its own. The base call writes only "CustomReference", so
            // SynchronizationContext is not carried through this serialization.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="other">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // The checks go from cheapest to strictest: null gives false, the same reference gives
            // true, and a different runtime type gives false.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // ReSharper disable once PossibleNullReferenceException
            if (other.GetType() != GetType())
            {
                return false;
            }
            // The runtime types matched exactly, so the cast cannot fail. A plain Widget compared
            // with a NotifyingWidget, or a NotifyingWidget compared with an instance of a
            // subclass, was already rejected above.
            return ValueEquals((NotifyingWidget) other);
        }



        #region 'Yet to be categorized'

        /// <summary>
        /// COM callers get the same text as ToString, which Widget overrides to return the runtime
        /// type name, for example "NotifyingWidget".
        /// </summary>
        string ComTypes._NotifyingWidget.DisplayString
        {
            get { return ToString(); }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object ComTypes._NotifyingWidget.Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Overrides Widget's virtual Clone. Both this and the COM Clone go through this class's
        /// private DeepClone, not Widget's.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Explicit COM member that returns the same runtime type as Object.GetType.
        /// </summary>
        Type ComTypes._NotifyingWidget.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains synchronization context used by the object when performing asynchronous operations (including event notifications).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValidValue(null)]
        public System.Threading.SynchronizationContext SynchronizationContext { get; set; }


        #endregion

        #region 'Yet to be categorized'

        /// <summary>
        /// Contravariant in TEventArgs, so a Handler&lt;EventArgs&gt; can be passed where a
        /// Handler&lt;ProcessedEventArgs&gt; is expected.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "e")]
        [ComVisible(false)] // Generic delegates are not callable from COM.
        [SuppressMessage("BriviNex.Interoperability", "CX1402:ComVisibleOnPublicTypesOnly")]
        protected delegate void Handler<in TEventArgs>([NotNull] object sender, [NotNull] TEventArgs e);

        /// <summary>
        /// The handler is annotated as possibly null and is not checked here. Only eventArgs is
        /// required to be non-null.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void Raise<TEventArgs>([CanBeNull] Handler<TEventArgs> handler, [NotNull] TEventArgs eventArgs) 
        {
                ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        #endregion

        #region 'Yet to be categorized'

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="name">Name of the source place of the exception.</param>
        /// <param name="exception">Exception that was thrown.</param>
        protected virtual void CallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            // Virtual hook. The base version enforces only that name and exception are non-null,
            // so an override that calls it keeps those preconditions.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(exception, "exception");
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="name">Name of the source place of the exception.</param>
        /// <param name="exception">Exception that was thrown.</param>
        protected virtual void SendCallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            // Same preconditions as CallbackError; overrides can give the send path its own
            // handling.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(exception, "exception");
        }

        /// <summary>
        /// For internal library use only. 
        /// </summary>
        /// <param name="other"></param>
        /// <returns>For internal library use only.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] NotifyingWidget other)
        {
            // Requires a non-null argument and then returns false for every input. As a result,
            // ValueEquals(object) yields true only when both references are the same instance.
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }
        #endregion

        #region 'Yet to be categorized'


        /// <summary>
        /// Takes a single object and returns nothing, the shape of SendOrPostCallback. The state
        /// must not be null.
        /// </summary>
        private void Callback<TEventArgs>([NotNull] object state)
        {
            ContractUtils.RequiresNotNull(state, "state");
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private NotifyingWidget DeepClone()
        {
            // Declares the non-null-result postcondition that both Clone paths rely on.
            ContractUtils.EnsuresNotNullResult<NotifyingWidget>();
            return null;
        }

        private void Construct()
        {
            // SynchronizationContext.Current belongs to the calling thread and is null on a thread
            // with no context installed, so the stored value depends on which thread constructs
            // the widget.
            SynchronizationContext = SynchronizationContext.Current;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void SafeCallback([NotNull] string name, [NotNull] Action action)
        {
            // Both the name and the action are required to be non-null.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(action, "action");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SafeSendCallback([NotNull] string name,
            [NotNull] SynchronizationContext synchronizationContext,
            [NotNull] SendOrPostCallback callback, [CanBeNull] object state)
        {
            // Unlike the SynchronizationContext property, which may be null, the context passed
            // here must be non-null. The state may be null and is not checked.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(synchronizationContext, "synchronizationContext");
            ContractUtils.RequiresNotNull(callback, "callback");
        }

        #endregion

        /// <summary>
        /// A state record for a callback.
        /// </summary>
        /// <typeparam name="TEventArgs"></typeparam>
        /// <threadsafety static="true" instance="false" />
        private class CallbackState<TEventArgs>
        {
            /// <summary>
            /// All three arguments must be non-null, matching the invariant declared in
            /// ObjectInvariant.
            /// </summary>
            public CallbackState([NotNull] Handler<TEventArgs> handler,
                [NotNull] NotifyingWidget notifyingWidget, [NotNull] TEventArgs eventArgs)
            {
                ContractUtils.RequiresNotNull(handler, "handler");
                ContractUtils.RequiresNotNull(notifyingWidget, "notifyingWidget");
                ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            }

            /// <summary>
            /// The private setter means only CallbackState itself can change this property.
            /// </summary>
            [NotNull]
            public NotifyingWidget NotifyingWidget { get; private set; }

            [NotNull]
            public Handler<TEventArgs> Handler { get; private set; }

            [NotNull]
            public TEventArgs EventArgs { get; private set; }

            /// <summary>
            /// Code Contracts invariant method: with runtime checking enabled it is evaluated after
            /// public members of this class, and it requires all three properties to be non-null.
            /// </summary>
            [ContractInvariantMethod]
            [JetBrains.Annotations.UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(NotifyingWidget != null);
                Contract.Invariant(Handler != null);
                // ReSharper disable once InvocationIsSkipped
                Contract.Invariant(EventArgs != null);
            }
        }
    }
}
