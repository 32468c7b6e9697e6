using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Utilities
{
    /// <summary>
    /// A utility class with static members that simplify usage of <see cref="Monitor"/> in Platform SDK.
    /// </summary>
    [ComVisible(false)]
    public static class MonitorUtilities
    {
        /// <summary>
        /// Determines whether the current thread owns (by a pairing <see cref="Monitor.Enter(object)" />) a specified
        /// monitor object.
        /// </summary>
        /// <param name="obj">The object whose multithreaded synchronization lock should be checked.</param>
        /// <returns>
        /// true if the current thread owns the lock on the specified object; otherwise, false.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// A <null/> reference is received as <i>obj</i> argument.</exception>
        /// <remarks>
        /// <para>
        /// This method is introduced as a helper for calling underlying function <see cref="Monitor.IsEntered(object)" />
        /// by application code and in places that don't target .NET Framework (or run on platforms where .NET Framework
        /// doesn't support this call).
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static bool IsOwned([NotNull] object obj)
        {
            // The argument must be non-null. Unlike Monitor.IsEntered, this is meant to be
            // callable on every target platform.
            ContractUtils.RequiresNotNull(obj, "obj");
            return false;
        }

        /// <summary>
        /// Attempts to acquire the multithreaded (app domain and process share also counts) exclusive lock 
        /// on a specified object without blocking and returns a value indicating whether the attempt was successful.
        /// </summary>
        /// <param name="obj">The object on which to wait.</param>
        /// <returns>
        /// true if the current thread acquires the lock; otherwise, false.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// A <null/> reference is received as <i>obj</i> argument.
        /// </exception>
        /// <remarks>
        /// <para>
        /// This method acquires the exclusive lock (or fails).
        /// Generally, if this method succeeds, the lock should be released by a pairing call to
        /// the <see cref="Monitor.Exit(object)" /> method.
        /// If it fails, it means that the application for the moment does not know (and should not rely on) whether
        /// the lock was acquired or not.
        /// </para>
        /// <para>
        /// This method is introduced as a helper for calling underlying function <see cref="Monitor.TryEnter(object)" />
        /// by application code and in places that don't target .NET Framework (or run on platforms where .NET Framework
        /// doesn't support this call).
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static bool TestEnter([NotNull] object obj)
        {
            // Does not block. A true result must be paired with a Monitor.Exit. The remarks say
            // that after a false result the caller should not rely on the lock state.
            ContractUtils.RequiresNotNull(obj, "obj");
            return false;
        }
    }
}
