using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Analysis;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Analysis
{
    /// <summary>
    /// Server descriptor analyzer for OPC Alarms and Events (OPC-A&amp;E).
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AEServerDescriptorValueAnalyzer : ServerDescriptorValueAnalyzer
    {
        /// <summary>
        /// Stateless instance of the analyzer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly AEServerDescriptorValueAnalyzer Instance = new AEServerDescriptorValueAnalyzer();

        /// <summary>
        /// Server scheme analyzer.
        /// </summary>
        protected override ServerSchemeValueAnalyzer ServerSchemeValueAnalyzer => AEServerSchemeValueAnalyzer.Instance;
    }
}
