/*
 * Non-generic base that holds shared defaults, a periodic update interval of 10000 and an update
 * count threshold of 1, and whose internal constructor limits subclasses to this assembly.
 */
namespace BriviNex.Office.Excel
{
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.InteropServices;

    using Microsoft.Office.Interop.Excel;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Testing;

	[CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class RtdServerBase
    {
        /// <summary>
        /// Runs once, before the first instance is created, so fallback assembly search is enabled
        /// for every server object.
        /// </summary>
        static RtdServerBase()
        {
            AssemblyLoader.EnableFallbackSearch = true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal RtdServerBase()
        {
        }

        /// <summary>
        /// The default periodic update interval.
        /// </summary>
        public const int DefaultPeriodicUpdateInterval = 10000;

        /// <summary>
        /// The default update count threshold.
        /// </summary>
        public const int DefaultUpdateCountThreshold = 1;
    }
}
