/*
 * Checks an OPC server scheme string and reports diagnostic OPC0007 when the scheme is neither
 * "opcae" nor "dcom". The only fields are static readonly, so the shared Instance can be reused
 * for any number of calls.
 */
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

namespace BriviNex.EasyOpc.AlarmsAndEvents.Analysis
{
    /// <summary>
    /// Server scheme analyzer for OPC Alarms and Events (OPC-A&amp;E).
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AEServerSchemeValueAnalyzer : ServerSchemeValueAnalyzer
    {
        /// <summary>
        /// Stateless instance of the analyzer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly AEServerSchemeValueAnalyzer Instance = new AEServerSchemeValueAnalyzer();

        /// <summary>
        /// The {0} placeholder in the message is filled with the scheme string that was analyzed.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly GenericDiagnosticDescriptor NotAnOpcAESchemeRule =
            new GenericDiagnosticDescriptor("OPC0007",
                "The OPC server scheme is not an OPC Alarms and Events (OPC-A&E) scheme",
                "The OPC server scheme used, \"{0}\", is not an OPC Alarms and Events (OPC-A&E) scheme.");

        /// <summary>
        /// List of diagnostics supported by the analyzer.
        /// </summary>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
            [NotAnOpcAESchemeRule];

        /// <summary>
        /// Analyzes the given server scheme.
        /// </summary>
        public override IEnumerable<GenericDiagnostic> Analyze([NotNull] string serverScheme)
        {
            // Analyze itself is not an iterator, so this null check runs as soon as it is called.
            // The comparison waits until the returned sequence is enumerated.
            Always.RequiresNotNull(serverScheme);

            return AnalyzeIterator();

            IEnumerable<GenericDiagnostic> AnalyzeIterator()
            {
                // Yields at most one diagnostic. For example, "http" yields one OPC0007 naming
                // "http", while "opcae" yields an empty sequence.
                if (!UriUtilities.SchemesEqual(serverScheme, "opcae") && !UriUtilities.SchemesEqual(serverScheme, "dcom"))
                    yield return GenericDiagnostic.Create(NotAnOpcAESchemeRule, serverScheme);
            }
        }
    }
}
