namespace BriviNex.BaseLib.Threading.Extensions
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Threading.Utilities;

    #endregion

    /// <summary>
    /// Provides extensions for the <see cref="Thread"/> class.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class ThreadExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Clones some properties of the current thread that are often cloned at thread spawning.
        /// </summary>
        /// <param name="thread">
        /// The instance of the <see cref="Thread"/> class this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="spawningThread">
        /// The instance of the <see cref="Thread"/> class that is going to be (or was) the creator of
        /// the current thread. Must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="thread"/> or <paramref name="spawningThread"/> is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public static void InitializeSpawnedFrom([NotNull] this Thread thread, [NotNull] Thread spawningThread)
        {
            Always.RequiresNotNull(thread, nameof(thread));
            Always.RequiresNotNull(spawningThread, nameof(spawningThread));

            // A null base name lets the thread name be built from the spawning thread.
            thread.InitializeSpawnedFrom(spawningThread, null);
        }

        /// <summary>
        /// Clones some properties of the current thread that are often cloned at thread spawning.
        /// </summary>
        /// <param name="thread">
        /// The instance of the <see cref="Thread"/> class this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="spawningThread">
        /// The instance of the <see cref="Thread"/> class that is going to be (or was) the creator of
        /// the current thread. Must not be <c>null</c>.
        /// </param>
        /// <param name="baseName">
        /// The base name for the spawned thread, or <c>null</c> if it will be synthesized
        /// from the <paramref name="spawningThread"/> <c>Name</c> property, or the thread ID otherwise.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="thread"/> or <paramref name="spawningThread"/> is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public static void InitializeSpawnedFrom([NotNull] this Thread thread, [NotNull] Thread spawningThread,
            [CanBeNull] string baseName)
        {
            Always.RequiresNotNull(thread, nameof(thread));
            Always.RequiresNotNull(spawningThread, nameof(spawningThread));

            // Cultures are copied so formatting and resource lookup on the new thread match the
            // spawning thread.
            thread.CurrentCulture = spawningThread.CurrentCulture;
            thread.CurrentUICulture = spawningThread.CurrentUICulture;
            // Copying IsBackground means the new thread keeps the process alive exactly when the
            // spawning thread would.
            thread.IsBackground = spawningThread.IsBackground;
            // Setting Name throws if the thread already has a name, so this should be called once,
            // before anything else names the thread.
            thread.Name = ThreadUtilities.FormatSpawnedThreadName(spawningThread, baseName);
            thread.Priority = spawningThread.Priority;
        }

        /// <summary>
        /// Determines whether the <see cref="System.Threading.ApartmentState"/> of the current thread is <see cref="F:System.Threading.ApartmentState.STA"/>.
        /// </summary>
        /// <param name="thread">
        /// The instance of the <see cref="Thread"/> class this method extends. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>true</c> if the <see cref="P:System.Threading.Thread.ApartmentState"/> of the current thread
        /// is <see cref="F:System.Threading.ApartmentState.STA"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="thread"/> is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public static bool IsStaThread([NotNull] this Thread thread)
        {
            Always.RequiresNotNull(thread, nameof(thread));

            // The apartment state is read directly from the thread; an STA thread returns true.
            return thread.GetApartmentState() == ApartmentState.STA;
        }

        /// <summary>
        /// Try aborting the current thread.
        /// </summary>
        /// <param name="thread">
        /// The instance of the <see cref="Thread"/> class this method extends. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>null</c> if the thread abort was successful, a platform-specific <see cref="Exception"/> otherwise.
        /// </returns>
        /// <remarks>
        /// The <see cref="ThreadAbortException"/> is never thrown from this method.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="thread"/> is <c>null</c>.
        /// </exception>
        [Obsolete("Does never abort on .NET Core or .NET 5+.")]
        [Throws(typeof(ArgumentNullException))]
        [CanBeNull]
        public static Exception TryAbort([NotNull] this Thread thread)
        {
            Always.RequiresNotNull(thread, nameof(thread));

            try
            {
                // On .NET Core and .NET 5 and later, Abort always throws
                // PlatformNotSupportedException, so there this method only ever returns that
                // exception.
                thread.Abort();
                return null; // OK.
            }
            catch (PlatformNotSupportedException exception)
            {
                // The known failure cases are returned instead of thrown so callers can test the
                // result for null.
                return exception;
            }
            catch (SecurityException exception)
            {
                return exception;
            }
            catch (ThreadStateException exception)
            {
                return exception;
            }
            // Intentionally, no ThreadAbortException
        }

        #endregion
    }
}
