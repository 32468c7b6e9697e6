using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// An observer class which ignores all supplied information.
    /// </summary>
    [ComVisible(false)]
    public class NullObserver<T> : IObserver<T>
    {
        /// <summary>
        /// A blank instance of this class.
        /// </summary>
        /// <remarks>
        /// The blank instance is provided in order to prevent creating multiple blank instances of this class.
        /// There may be thousands of observers or poll requests around.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly NullObserver<T> Instance = new NullObserver<T>();

        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        /// <param name="value">Value received by the provider.</param>
        public void OnNext([CanBeNull] T value)
        {
            // Do nothing
        }

        /// <summary>
        /// Notifies the observer that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">An object that provides additional information about the error.</param>
        public void OnError(Exception error)
        {
            // Even though errors are ignored, a null error is still rejected, as in the other
            // observers.
            Always.RequiresNotNull(error, nameof(error));
        }

        /// <summary>
        /// Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        public void OnCompleted()
        {
            // Do nothing
        }
    }
}
