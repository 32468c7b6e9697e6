using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Analysis;

namespace BriviNex.EasyOpc.DataAccess.Analysis
{
    /// <summary>
    /// Server scheme analyzer for OPC Data Access (OPC-DA), the counterpart of the A&amp;E one.
    /// </summary>
    /// <remarks>
    /// Used by <c>ErrorEnhancingEasyDAClient</c> through <see cref="DAServerDescriptorValueAnalyzer"/>. The OPC-DA
    /// schemes are "opcda" and "dcom" (COM) and "http", "https" and "opc.xmlda" (XML-DA).
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DAServerSchemeValueAnalyzer : ServerSchemeValueAnalyzer
    {
        /// <summary>
        /// Stateless instance of the analyzer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new static readonly DAServerSchemeValueAnalyzer Instance = new DAServerSchemeValueAnalyzer();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly GenericDiagnosticDescriptor NotAnOpcDASchemeRule =
            new GenericDiagnosticDescriptor("OPC0006",
                "The OPC server scheme is not an OPC Data Access (OPC-DA) scheme",
                "The OPC server scheme used, \"{0}\", is not an OPC Data Access (OPC-DA) scheme.");

        /// <summary>
        /// List of diagnostics supported by the analyzer.
        /// </summary>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
            [NotAnOpcDASchemeRule];

        /// <summary>
        /// Analyzes the given server scheme.
        /// </summary>
        public override IEnumerable<GenericDiagnostic> Analyze([NotNull] string serverScheme)
        {
            Always.RequiresNotNull(serverScheme);

            return AnalyzeIterator();

            IEnumerable<GenericDiagnostic> AnalyzeIterator()
            {
                if (!UriUtilities.SchemesEqual(serverScheme, OpcSchemes.OpcDA) &&
                    !UriUtilities.SchemesEqual(serverScheme, "dcom") &&
                    !UriUtilities.SchemesEqual(serverScheme, "http") &&
                    !UriUtilities.SchemesEqual(serverScheme, "https") &&
                    !UriUtilities.SchemesEqual(serverScheme, OpcSchemes.OpcXmlDA))
                    yield return GenericDiagnostic.Create(NotAnOpcDASchemeRule, serverScheme);
            }
        }
    }
}
