using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides an "auto-deregistering" <c>EventHandler</c> delegate.
/// </summary>
/// <remarks>
/// <para>
/// A <see cref="WeakEventHandlerMimic{TEventArgs}"/> is a "mimic" of a WPF <c>WeakEventHandler</c> class.
/// </para>
/// <para>
/// <see cref="WeakEventHandlerMimic{TEventArgs}"/> serves as an event handler, which
/// together with its targeted instance acts as a "weak reference pair".
/// </para>
/// </remarks>
[ComVisible(false)]
public sealed class WeakEventHandlerMimic<TEventArgs>
    where TEventArgs: EventArgs
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="WeakEventHandlerMimic{TEventArgs}"/> class.
    /// </summary>
    /// <param name="eventHandler">
    /// The <see cref="EventHandler{e}"/> that should be associated with the newly constructed
    /// <see cref="WeakEventHandlerMimic{TEventArgs}"/> instance (call-back).
    /// </param>
    public WeakEventHandlerMimic([NotNull] EventHandler<TEventArgs> eventHandler)
        : this(eventHandler.PassThroughNonNull(nameof(eventHandler)), null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WeakEventHandlerMimic{TEventArgs}"/> class.
    /// </summary>
    /// <param name="eventHandler">
    /// The <see cref="EventHandler{e}"/> that should be associated with the newly constructed
    /// <see cref="WeakEventHandlerMimic{TEventArgs}"/> instance (call-back).
    /// </param>
    /// <param name="removeHandlerAction">
    /// The delegate that removes a handler from the <see cref="EventHandler{e}"/>, in case the target
    /// object has already been garbage-collected.
    /// </param>
    public WeakEventHandlerMimic([NotNull] EventHandler<TEventArgs> eventHandler, [CanBeNull] Action<EventHandler<TEventArgs>> removeHandlerAction)
    {
        eventHandler.RequiresNotNull(nameof(eventHandler));

        // Only the method and a weak reference to the target are kept, never the delegate itself,
        // so this object does not keep the subscriber alive while the event source holds this
        // handler.
        _method = eventHandler.Method;
        RemoveHandlerAction = removeHandlerAction;
        // The second argument asks for a short weak reference, so the target stops being reachable
        // through it once it becomes eligible for finalization. A static handler has a null target,
        // and Handler calls it without one.
        _targetWeakReference = new WeakReference(eventHandler.Target, false);
    }

    #endregion

    #region Operators

    /// <summary>
    /// Converts a <see cref="WeakEventHandlerMimic{TEventArgs}"/> instance to an <see cref="EventHandler{e}"/> instance.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator EventHandler<TEventArgs>([CanBeNull] WeakEventHandlerMimic<TEventArgs> weakEventHandlerMimic)
    {
        // A new delegate is created on every conversion; pass that same delegate instance to the
        // event's remove accessor, because one from a later conversion may not match the
        // subscribed one.
        return ToEventHandler(weakEventHandlerMimic);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Converts a <see cref="WeakEventHandlerMimic{TEventArgs}"/> instance to an <see cref="EventHandler{e}"/> instance.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static EventHandler<TEventArgs>? ToEventHandler([CanBeNull] WeakEventHandlerMimic<TEventArgs>? weakEventHandlerMimic)
    {
        if (weakEventHandlerMimic is not null)
        {
            // The delegate is bound to this mimic's Handler, so the event source references the
            // mimic and the mimic references the subscriber only weakly.
            return
                new EventHandler<TEventArgs>(weakEventHandlerMimic.Handler);
        }

        return null;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the delegate that removes a handler from the <see cref="EventHandler"/>, in case the target
    /// object has already been garbage-collected.
    /// </summary>
    [CanBeNull]
    public Action<EventHandler<TEventArgs>>? RemoveHandlerAction { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// Handles the specified event.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="eventArgs">
    /// A <see cref="EventArgs"/> that contains the event data.
    /// </param>
    /// <remarks>
    /// <para>
    /// Method <see cref="Handler"/> is designed to be very simple, with no <c>try...finally</c> statement and no allocation of the
    /// <see cref="RemoveHandlerAction"/> delegate during normal operation.
    /// </para>
    /// </remarks>
    public void Handler([NotNull] object sender, [NotNull] TEventArgs eventArgs)
    {
        sender.RequiresNotNull(nameof(sender));
        eventArgs.RequiresNotNull(nameof(eventArgs));

        object? target = _targetWeakReference.Target;
        if (target is null && !_method.IsStatic)
        {
            // This can only happen when the "weak target" has already been garbage-collected.
            if (RemoveHandlerAction is not null)
            {
                // The delegate passed to the remove action is a new one for Handler on this
                // instance; delegate equality compares target and method, so it should still match
                // the subscribed delegate when the subscription was made through ToEventHandler.
                RemoveHandlerAction(Handler);
                // Clearing the action makes the unsubscribe run at most once, even if the event
                // fires again before removal takes effect.
                RemoveHandlerAction = null;
            }

            return;
        }

        // A delegate is bound to the live target on every call, which costs an allocation per
        // event but keeps no strong reference between calls. The last argument makes binding
        // failures throw instead of returning null.
        var action = (Action<object, TEventArgs>) Delegate.CreateDelegate(typeof(Action<object, TEventArgs>), target, _method, true)!;
        action(sender, eventArgs);
    }

    #endregion

    #region Private fields

    /// <summary>
    /// The method of the event handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly MethodInfo _method;

    /// <summary>
    /// A weak reference to the target object of the event handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly WeakReference _targetWeakReference;

    #endregion
}
