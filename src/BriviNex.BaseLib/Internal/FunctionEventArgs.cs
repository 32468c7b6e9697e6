using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Event arguments that carry an argument to the handlers and bring a result back from them, so that an event can
    /// serve as a replaceable function.
    /// </summary>
    /// <typeparam name="TArgument">The type of the argument.</typeparam>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    [ComVisible(false)]
    public class FunctionEventArgs<TArgument, TResult> : EventArgs
    {
        /// <summary>
        /// Initializes the event arguments with the argument.
        /// </summary>
        public FunctionEventArgs(TArgument argument1)
        {
            Argument1 = argument1;
        }

        /// <summary>
        /// Gets the (first) argument passed to the handlers.
        /// </summary>
        public TArgument Argument1 { get; }

        /// <summary>
        /// Gets or sets the result; the last handler that sets it wins.
        /// </summary>
        [CanBeNull]
        public TResult Result { get; set; }
    }

    /// <summary>
    /// Raises function-like events.
    /// </summary>
    [ComVisible(false)]
    public static class FunctionEventArgs
    {
        /// <summary>
        /// Raises the event with the argument and returns the result the handlers set; the default of
        /// <typeparamref name="TResult"/> when nobody handles the event.
        /// </summary>
        [CanBeNull]
        public static TResult Invoke<TArgument, TResult>([CanBeNull] object sender,
            [CanBeNull] EventHandler<FunctionEventArgs<TArgument, TResult>> handler, TArgument argument)
        {
            if (handler == null)
                return default(TResult);
            var eventArgs = new FunctionEventArgs<TArgument, TResult>(argument);
            handler(sender, eventArgs);
            return eventArgs.Result;
        }
    }
}
