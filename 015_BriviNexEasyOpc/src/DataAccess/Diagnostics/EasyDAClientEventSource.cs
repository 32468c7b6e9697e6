/*
 * Provides one process-wide instance of the Easy OPC DA client event source, named by the Name
 * constant and built on NotifyingEventSource. The logging methods declared in the other part of
 * this partial class are reached through Log.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Diagnostics
{
    /// <summary>
    /// The event source for Easy OPC DA Client.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed partial class EasyDAClientEventSource : NotifyingEventSource
    {
        #region Construction

        /// <summary>
        /// (Singleton) <see cref="EasyDAClientEventSource"/> event source.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static EasyDAClientEventSource Log { get { return ALog; } }

        /// <summary>
        /// Initialized once when the type is first used, so every caller of Log receives this same
        /// object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static readonly EasyDAClientEventSource ALog = new EasyDAClientEventSource();

        /// <summary>
        /// Private so that code outside the class cannot create a second instance; it hands Name to
        /// the base event source.
        /// </summary>
        private EasyDAClientEventSource() : base(Name)
        {
        }

        /// <summary>
        /// Name of the event source.
        /// </summary>
        public const string Name = "BriviNex-EasyDAClient";

        #endregion

        #region Private Methods

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion
    }
}
