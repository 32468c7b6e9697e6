using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics
{
    /// <summary>
    /// Mechanism for raising events related to the OPC UA Engine.
    /// </summary>
    /// <seealso cref="NotifyingEventSource" />
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal partial class UAEngineEventSource : NotifyingEventSource
    {
        /// <summary>
        /// The name.
        /// </summary>
        public const string Name = "BriviNex-UAEngine";

        /// <summary>
        /// Creates a new instance of the <see cref="UAEngineEventSource" /> class.
        /// </summary>
        public UAEngineEventSource()
            : base(Name)
        { }

        /// <summary>
        /// The one shared instance behind Log. It is created once when the type is first used, so
        /// every caller raises entries through the same source name.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly UAEngineEventSource ALog = new UAEngineEventSource();

        /// <summary>
        /// Gets an abstract of the instance of this event source.
        /// </summary>
        [NotNull]
        public static UAEngineEventSource Log
        {
            get
            {
                // This states a postcondition that the result is never null. It holds because ALog
                // is assigned once in a static readonly initializer and is never reassigned.
                ContractUtils.EnsuresNotNullResult<UAEngineEventSource>();
                return ALog;
            }
        }

        /// <summary>
        /// Code Contracts finds invariant methods through this attribute and calls them, so the
        /// method must stay even though it is empty. UsedImplicitly stops it being reported as
        /// unused.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
