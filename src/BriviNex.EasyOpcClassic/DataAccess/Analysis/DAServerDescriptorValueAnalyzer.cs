using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Analysis;

namespace BriviNex.EasyOpc.DataAccess.Analysis
{
    /// <summary>
    /// Server descriptor analyzer for OPC Data Access (OPC-DA), the counterpart of <c>AEServerDescriptorValueAnalyzer</c>.
    /// </summary>
    /// <remarks>Used by <c>ErrorEnhancingEasyDAClient</c>.</remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DAServerDescriptorValueAnalyzer : ServerDescriptorValueAnalyzer
    {
        /// <summary>
        /// Stateless instance of the analyzer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new static readonly DAServerDescriptorValueAnalyzer Instance = new DAServerDescriptorValueAnalyzer();

        /// <summary>
        /// Server scheme analyzer.
        /// </summary>
        protected override ServerSchemeValueAnalyzer ServerSchemeValueAnalyzer => DAServerSchemeValueAnalyzer.Instance;
    }
}
