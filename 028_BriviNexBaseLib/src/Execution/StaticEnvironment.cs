using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Execution
{
    /// <summary>
    /// Static environment (Application Domain).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class StaticEnvironment : IDisposable
    {
        /// <summary>
        /// This flag is the disposed state that Dispose(bool) promises to set through its
        /// postcondition.
        /// </summary>
        bool _disposed;


        /// <summary>
        /// Initializes a new instance of the <see cref="StaticEnvironment"/> class.
        /// </summary>
        /// <remarks>
        /// <para>Creates a new <see cref="StaticStorage"/> stack level.</para>
        /// </remarks>
        public StaticEnvironment()
        { 
            // Every instance pushes exactly one level. Its disposal is expected to balance this
            // with a single leave.
            StaticStorage.EnterNew();
        }

        /// <summary>
        /// <see cref="StaticEnvironment"/> finalizer.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        ~StaticEnvironment()
        {
            // False is passed because during finalization other managed objects may already be
            // finalized and must not be touched.
            Dispose(false);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "finalLevel")]
        public void Dispose()
        {
            // Cleanup runs before finalization is suppressed, so if it throws, the finalizer can
            // still run later.
            Dispose(true);
            // Suppressing finalization prevents Dispose(false) from running again after an
            // explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // This postcondition requires every override path to leave the object marked as
            // disposed.
            Contract.Ensures(_disposed);
        }
    }
}
