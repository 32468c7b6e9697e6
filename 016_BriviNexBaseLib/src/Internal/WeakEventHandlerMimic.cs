using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Mimics weak event handler with totally different design from <see cref="WeakEventHandler{TEventArgs}"/>.
    /// </summary>
    /// <remarks>
    /// <note type="note">
    /// <para>
    /// The type is not <see cref="Serializable"/> and should not be used in properties or other type designs that
    /// rely on serialization restrictions.
    /// </para>
    /// </note>
    /// </remarks>

    [PublicAPI]
    [ComVisible(false)]

    public sealed class WeakEventHandlerMimic<TEventArgs>
        where TEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="eventHandler">
        /// The event handler.
        /// </param>

        public WeakEventHandlerMimic([NotNull] EventHandler<TEventArgs> eventHandler)
            : this(Always.PassThroughNonNull(eventHandler, nameof(eventHandler)), null)
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="eventHandler">
        /// The event handler.
        /// </param>
        /// <param name="removeHandlerAction">
        /// An action to remove <paramref name="eventHandler"/> from the event.
        /// </param>

        public WeakEventHandlerMimic([NotNull] EventHandler<TEventArgs> eventHandler, [CanBeNull] Action<EventHandler<TEventArgs>> removeHandlerAction)
        {
            // Only the target and the method are kept, not the delegate, so this object does not
            // hold the subscriber alive.
            Always.RequiresNotNull(eventHandler, nameof(eventHandler));

            this._method = eventHandler.Method;
            this.RemoveHandlerAction = removeHandlerAction;
            // A static handler has a null Target, which Handler treats the same as a collected
            // target. A short weak reference is used, so the target stops being reachable through it
            // once it becomes eligible for finalization.
            this._targetWeakReference = new WeakReference(eventHandler.Target, trackResurrection: false);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Converts this instance to <see cref="EventHandler{TEventArgs}"/>.
        /// </summary>
        /// <param name="weakEventHandlerMimic">
        /// The weak event handler to convert.
        /// </param>
        /// <returns>
        /// The <see cref="EventHandler{TEventArgs}"/>. May be null.
        /// </returns>

        [PublicAPI]
        [CanBeNull]
        public static implicit operator EventHandler<TEventArgs>([CanBeNull] WeakEventHandlerMimic<TEventArgs> weakEventHandlerMimic)
        {
            // Every conversion builds a new delegate. Delegates over the same instance and method
            // compare equal, so -= with a fresh conversion removes the earlier one.
            return ToEventHandler(weakEventHandlerMimic);
        }

        /// <summary>
        /// Converts this instance to <see cref="EventHandler{TEventArgs}"/>.
        /// </summary>
        /// <param name="weakEventHandlerMimic">
        /// The weak event handler to convert.
        /// </param>
        /// <returns>
        /// The <see cref="EventHandler{TEventArgs}"/>. May be null.
        /// </returns>

        [CanBeNull]
        public static EventHandler<TEventArgs> ToEventHandler([CanBeNull] WeakEventHandlerMimic<TEventArgs> weakEventHandlerMimic)
        {
            // A null mimic yields a null handler, so subscribing it adds nothing.
            return weakEventHandlerMimic != null ? new EventHandler<TEventArgs>(weakEventHandlerMimic.Handler) : null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets or retrieves an action that removes the event handler from the event.
        /// </summary>
        /// <value>
        /// The action that removes the event handler from the event. Can be <see langword="null"/>.
        /// </value>
        
        [CanBeNull]
        public Action<EventHandler<TEventArgs>> RemoveHandlerAction { get; set; }

        /// <summary>
        /// The event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="eventArgs">
        /// The <see cref="EventArgs"/>.
        /// </param>

        public void Handler([NotNull] object sender, [NotNull] TEventArgs eventArgs)
        {
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(eventArgs, nameof(eventArgs));

            // Reading Target once into a strong local keeps the target from being collected
            // between the check and the call.
            object target = this._targetWeakReference.Target;

            // If no target, remove the event, otherwise dispatch the event

            if (target == null)
            {
                // Removal runs only once the subscriber is gone. Clearing the action afterwards
                // stops later raises on this thread from repeating it.
                if (this.RemoveHandlerAction != null)
                {
                    // The Handler method group equals the delegate produced by ToEventHandler, so
                    // the remove action can match the subscribed handler.
                    this.RemoveHandlerAction.Invoke(Handler);
                    this.RemoveHandlerAction = null;
                }
            }
            else
            {
                ((Action<object, TEventArgs>) Delegate.CreateDelegate(typeof(Action<object, TEventArgs>), target, this._method)).Invoke(sender, eventArgs);
            }
        }
        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly MethodInfo _method;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly WeakReference _targetWeakReference;

        #endregion
    }
}
