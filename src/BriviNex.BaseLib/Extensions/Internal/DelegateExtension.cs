using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="Delegate"/> type.
/// </summary>
[ComVisible(false)]
public static class DelegateExtension
{
    /// <summary>
    /// Gets information about the Invoke method of this delegate type.
    /// </summary>
    /// <returns>
    /// An <see cref="MethodInfo"/> that represents the Invoke method of this delegate type.
    /// </returns>
    [NotNull]
    public static MethodInfo GetInvokeMethodInfo([NotNull] this Delegate @delegate)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));

        // Every delegate type declares its own Invoke, so this lookup finds the signature of the
        // concrete type.
        return @delegate.GetType().GetMethod("Invoke");
    }

    /// <summary>
    /// Invokes all the handlers of this multi-cast delegate.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="invoker">
    /// A method that invokes the desired method on the provided delegate (of correct type).
    /// </param>
    /// <param name="sync">
    /// An object or null. If not null, the method is thread-safe, using this object for synchronization.
    /// </param>
    public static void InvokeAll(
        [NotNull] this Delegate @delegate,
        [NotNull] Action<Delegate> invoker,
        [CanBeNull] object sync = null)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(invoker, nameof(invoker));

        // Adapts the action to the Func overload; every handler counts as requesting continuation,
        // so the result is always true unless invoker throws.
        InvokeAll(@delegate, handler => { invoker(handler); return true; }, sync);
    }

    /// <summary>
    /// Invokes all the handlers of this multi-cast delegate.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="invoker">
    /// A method that invokes the desired method on the provided delegate (of correct type). It returns true if handling
    /// was to be continued, false if handling was to be cancelled.
    /// </param>
    /// <param name="sync">
    /// An object or null. If not null, the method is thread-safe, using this object for synchronization.
    /// </param>
    /// <returns>
    /// true if all handlers returned true, i.e. requested that handling continue, false if at least one handler
    /// returned false, i.e. canceled handling.
    /// </returns>
    public static bool InvokeAll(
        [NotNull] this Delegate @delegate,
        [NotNull] Func<Delegate, bool> invoker,
        [CanBeNull] object sync = null)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(invoker, nameof(invoker));

        bool result = true;
        Delegate[] invocationList;
        if (sync == null)
        {
            invocationList = @delegate.GetInvocationList();
        }
        else
        {
            // The lock is only held to snapshot the invocation list; handlers run outside it, so
            // they may subscribe or unsubscribe without deadlocking on sync.
            lock (sync)
            {
                invocationList = @delegate.GetInvocationList();
            }
        }
        // A false return does not stop the loop; every handler still runs and only the overall
        // result becomes false.
        foreach (Delegate handler in invocationList)
        {
            if (!invoker(handler))
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Invokes all the handlers of this multi-cast delegate, until a handler handles it.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="e">
    /// An argument to pass to invoker. This argument must derive from <see cref="HandledEventArgs"/>.
    /// </param>
    /// <param name="invoker">
    /// A method that invokes the desired method on the provided delegate (of correct type), optionally setting the
    /// <see cref="HandledEventArgs.Handled"/> property to true, and canceling delegate invocation of the remaining
    /// handlers.
    /// </param>
    public static void InvokeUntilHandled(
        [NotNull] this Delegate @delegate,
        [NotNull] HandledEventArgs e,
        [NotNull] Action<Delegate> invoker)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(e, nameof(e));
        Always.RequiresNotNull(invoker, nameof(invoker));

        InvokeUntilHandled(@delegate, e, handler => { invoker(handler); return true; });
    }

    /// <summary>
    /// Invokes all the handlers of this multi-cast delegate, until a handler handles it.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="e">
    /// An argument to pass to invoker. This argument must derive from <see cref="HandledEventArgs"/>.
    /// </param>
    /// <param name="invoker">
    /// A method that invokes the desired method on the provided delegate (of correct type), optionally setting the
    /// <see cref="HandledEventArgs.Handled"/> property to true, and canceling delegate invocation of the remaining
    /// handlers. It returns true if handling was to be continued, false if handling was to be cancelled.
    /// </param>
    /// <returns>
    /// true if all handlers returned true, i.e. requested that handling continue, false if at least one handler
    /// returned false, i.e. canceled handling.
    /// </returns>
    public static bool InvokeUntilHandled(
        [NotNull] this Delegate @delegate,
        [NotNull] HandledEventArgs e,
        [NotNull] Func<Delegate, bool> invoker)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(e, nameof(e));
        Always.RequiresNotNull(invoker, nameof(invoker));

        // An event that has already been handled is not passed to any handler and counts as
        // success.
        if (e.Handled)
        {
            return true;
        }
        bool result = true;
        // No lock is taken here; the snapshot from GetInvocationList still protects the loop from
        // later changes to the delegate.
        foreach (Delegate handler in @delegate.GetInvocationList())
        {
            if (!invoker(handler))
            {
                result = false;
            }
            // The check comes after the invoker, so the handler that sets Handled has run and only
            // the remaining handlers are skipped.
            if (e.Handled)
            {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Safely invokes all the handlers of this multi-cast delegate.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="sender">
    /// Event sender.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    /// <param name="sync">
    /// An object or null. If not null, the method is thread-safe, using this object for synchronization.
    /// </param>
    /// <returns>
    /// true if all handlers returned true, i.e. requested that handling continue, false if at least one handler
    /// returned false, i.e. canceled handling or thrown an exception.
    /// </returns>
    public static bool SafeDynamicInvokeAll(
        [NotNull] this Delegate @delegate,
        [NotNull] object sender,
        [NotNull] EventArgs e,
        [CanBeNull] object sync = null)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(e, nameof(e));

        return @delegate.InvokeAll(
            handler =>
            {
                try
                {
                    // DynamicInvoke wraps exceptions from the handler in
                    // TargetInvocationException; the catch below swallows them all.
                    handler.DynamicInvoke(sender, e);
                }
                catch
                {
                    // Exception to the "Always..." rule: Call to DynamicInvoke might fail due to
                    // buggy clients; and such exception situation should only result a return value of "false",
                    // canceling ongoing handling.
                    return false;
                }
                // A failing handler makes the overall result false, but the remaining handlers
                // still run because InvokeAll does not stop on false.
                return true;
            },
            sync);
    }

    /// <summary>
    /// Safely invokes all the handlers of this multi-cast delegate, until a handler handles it.
    /// </summary>
    /// <param name="delegate">
    /// A multicast delegate.
    /// </param>
    /// <param name="sender">
    /// Event sender.
    /// </param>
    /// <param name="e">
    /// Event data; it must derive from <see cref="HandledEventArgs"/>.
    /// </param>
    /// <returns>
    /// true if all handlers returned true, i.e. requested that handling continue, false if at least one handler
    /// returned false, i.e. canceled handling or thrown an exception.
    /// </returns>
    public static bool SafeDynamicInvokeUntilHandled(
        [NotNull] this Delegate @delegate,
        [NotNull] object sender,
        [NotNull] HandledEventArgs e)
    {
        Always.RequiresNotNull(@delegate, nameof(@delegate));
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(e, nameof(e));

        return @delegate.InvokeUntilHandled(
            e,
            handler =>
            {
                try
                {
                    // A throwing handler makes the result false, but it does not set Handled, so
                    // later handlers are still called.
                    handler.DynamicInvoke(sender, e);
                }
                catch
                {
                    // Exception to the "Always..." rule: Call to DynamicInvoke might fail due to
                    // buggy clients; and such exception situation should only result a return value of "false",
                    // canceling ongoing handling.
                    return false;
                }
                return true;
            });
    }
}
