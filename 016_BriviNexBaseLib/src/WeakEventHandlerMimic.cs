using System;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib
{

/// <summary>
/// Weak event handler mimic that provides weak event handling semantics while not requiring implementation of
/// special weak event handler mechanism.
/// </summary>
/// <typeparam name="TEventArgs">
/// The type of event argument.
/// </typeparam>
/// <remarks>
/// <para>
/// Instance of this type itself should not be referenced by the object that holds this event handler object; if so,
/// you lose the weak event handling semantics. However, in cases where you do not need event removal (either
/// completely, or because this event handler lasts with the subscriber's lifetime which is the common case), this is
/// perfectly fine, because all the reference holding to the subscriber's instance is handled weakly.
///  </para>
/// </remarks>
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class WeakEventHandlerMimic<TEventArgs>
    where TEventArgs : EventArgs
{

    /// <summary>
    /// Constructs the weak event handler mimic.
    /// </summary>
    public WeakEventHandlerMimic([NotNull] EventHandler<TEventArgs> eventHandler) :
        this(Always.PassThroughNonNull(eventHandler, nameof(eventHandler)), null)
    { }

    /// <summary>
    /// Constructs the weak event handler mimic.
    /// </summary>
    public WeakEventHandlerMimic(
        [NotNull] EventHandler<TEventArgs> eventHandler,
        [CanBeNull] Action<EventHandler<TEventArgs>> removeHandlerAction)
    {
        Always.RequiresNotNull(eventHandler, nameof(eventHandler));

        // Only the method and a weak reference to the target are kept, never the delegate itself,
        // because the delegate would hold the subscriber strongly.
        _method = eventHandler.Method;
        RemoveHandlerAction = removeHandlerAction;
        // For a static handler the target is null; Handler recognises a static method and calls it
        // without a target. The true argument tracks the
        // target through finalization.
        _targetWeakReference = new WeakReference(eventHandler.Target, true);
    }

    /// <summary>
    /// Converts weak event handler mimic to event handler.
    /// </summary>
    /// <remarks>
    /// Do not expect this operator to transfer the weak semantics across the client code! In the following snippet,
    /// the weak semantics is preserved as Foo operator supports the argument coming in.
    /// <code language="cs">
    /// Baz.SomeEvent += new WeakEventHandlerMimic&lt;SomeEventArgs>(Foo)
    /// static void Foo(object sender, SomeEventArgs e) {}
    /// </code>
    /// Whereas in the second example, the weak semantics just don’t work as Strong1 and Strong2 are strong handlers
    /// each referencing the Foo instance. In other words, the weakness only works for as long as the Bar object only
    /// contains the weak reference.
    /// <code language="cs">
    /// Baz.SomeEvent += Weak1;
    /// Baz.SomeEvent += Strong;
    /// WeakEventHandlerMimic&lt;SomeEventArgs> Weak1 = new WeakEventHandlerMimic&lt;SomeEventArgs>(Foo);
    /// EventHandler&lt;SomeEventArgs> Strong1 = Weak1;
    /// EventHandler&lt;SomeEventArgs> Strong2 = Foo;
    /// static void Foo(object sender, SomeEventArgs e) {}
    /// }
    /// </code>
    /// </remarks>
    [CanBeNull]
    public static implicit operator EventHandler<TEventArgs>([CanBeNull] WeakEventHandlerMimic<TEventArgs> weakEventHandlerMimic)
    {
        return ToEventHandler(weakEventHandlerMimic);
    }

    /// <summary>
    /// Converts weak event handler mimic to event handler.
    /// </summary>
    /// <remarks>
    /// See remarks at the implicit operator with the same algorithm.
    /// </remarks>
    [return: CanBeNull]
    public static EventHandler<TEventArgs> ToEventHandler([CanBeNull] WeakEventHandlerMimic<TEventArgs> weakEventHandlerMimic)
    {
        if (weakEventHandlerMimic != null)
        {
            // Each conversion creates a new delegate, so removing an event with a second
            // conversion of the same mimic relies on delegate equality by target and method, which
            // holds because both point to this instance's Handler.
            return new EventHandler<TEventArgs>(weakEventHandlerMimic.Handler);
        }
        return null;
    }

    /// <summary>
    /// Action that removes this weak handler from an event; can be null.
    /// </summary>
    [CanBeNull]
    public Action<EventHandler<TEventArgs>> RemoveHandlerAction { get; set; }

    /// <summary>
    /// Handler method with weak semantics.
    /// </summary>
    public void Handler([NotNull] object sender, [NotNull] TEventArgs eventArgs)
    {
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(eventArgs, nameof(eventArgs));

        // The target is read into a local first so it cannot be collected between the null check
        // and the invocation.
        object? target = _targetWeakReference.Target;
        if (target == null && !_method.IsStatic)
        {
            if (RemoveHandlerAction != null)
            {
                // Remove the event handler, so that no further cost is paid.
                RemoveHandlerAction(Handler);
                // Cleared after the first removal so a later raise that is already under way does
                // not try to remove the handler again.
                RemoveHandlerAction = null;
            }
        }
        else
        {
            // Invoke the event handler.
            var action = (Action<object, TEventArgs>)Delegate.CreateDelegate(typeof(Action<object, TEventArgs>), target, _method, true);
            // A delegate is rebuilt on every call so that no strong reference to the target
            // outlives the invocation; this costs a reflection bind per event.
            action(sender, eventArgs);
        }
    }

    // Field that holds the method info of the method to invoke.
    [NotNull]
    private readonly MethodInfo _method;

    // Field that holds the [weak reference to the] target (instance) on which to invoke the method; or null.
    [NotNull]
    private readonly WeakReference _targetWeakReference;

}

}
