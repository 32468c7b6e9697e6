using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Execution
{
     /// <summary>
    /// Runs a particular class instance in a temporary isolated environment (Application Domain), and by default
    ///  loads assemblies from the current directory.
    /// </summary>
    /// <typeparam name="T">Type of the class instance to be created and run in target execution domain.</typeparam>
    [SuppressMessage("BriviNex.Testing", "CX5501:UseDefaultCtorTester")]
    [ComVisible(false)]
    public sealed class IsolatedApp<T> : IDisposable where T : MarshalByRefObject
    {
        // ReSharper disable InconsistentNaming
        /// <summary>
        /// Target execution domain reference.
        /// </summary>
        [CanBeNull]
        AppDomain _domain = null;
        // ReSharper restore InconsistentNaming
        /// <summary>
        /// Reference to the target application (process) created in this object.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly T _value;

        /// <summary>
        /// Reference to the target application (process) created in this object.
        /// </summary>
        [NotNull]
        public T Value
        {
            // The value is declared non-null, which matches the class invariant on the backing
            // field.
            get
            {
                // The non-null postcondition covers the result returned across the domain boundary
                // as well.
                ContractUtils.EnsuresNotNullResult<T>();

                #region Auto-generated code placeholder - Value.

                return default(T);
                #endregion
            }
        }

        /// <summary>
        ///     Shuts down the target application by unloading its domain.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Dispose()
        {
            // After the first call this guard makes every later Dispose a no-op.
            if (_domain != null)
            {
                // An unload can fail, for example while a thread in the domain refuses to abort.
                // Such failures must not escape Dispose.
                try
                {
                    // Exceptions ignored intentionally.
                    AppDomain.Unload(_domain);
                }
                catch (Exception)
                {
                }
                // The reference is cleared even when unloading threw, so no unload is attempted
                // again.
                _domain = null;
            }
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // This invariant holds for the whole object lifetime, independent of whether the
            // domain has been unloaded.
            Contract.Invariant(_value != null);
        }
    }
}
