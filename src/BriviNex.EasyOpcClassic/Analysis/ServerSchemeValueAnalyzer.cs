/*
 * Classifies an OPC server scheme string and yields diagnostics lazily. An obsolete scheme yields
 * one diagnostic with its explanatory message and nothing more. Any other scheme is canonicalized
 * and looked up among the standard schemes. A standard scheme yields nothing. A non-standard one
 * yields the non-standard diagnostic, then at most one more: a typo of the first standard scheme
 * it resembles, or a note that it belongs to OPC UA client-server or OPC UA PubSub.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.Analysis
{
    /// <summary>
    /// Analyzer for <see cref="string" /> values containing OPC server scheme names.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ServerSchemeValueAnalyzer : ValueAnalyzer<string>
    {
        /// <summary>
        /// An instance of <see cref="ServerSchemeValueAnalyzer"/> that can be globally used.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        public static readonly ServerSchemeValueAnalyzer Instance = new ServerSchemeValueAnalyzer();

        /// <summary>
        /// {0} is the scheme as given, not canonicalized; {1} is the standard scheme it resembles.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor CommonTypoRule = new GenericDiagnosticDescriptor(
            "OPC0001",
            "The OPC server scheme used looks like a common typo",
            "The OPC server scheme used, \"{0}\", looks like a common typo of \"{1}\".",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor NotAStandardSchemeRule = new GenericDiagnosticDescriptor(
            "OPC0005",
            "The OPC server scheme is not a standard OPC (Classic) scheme",
            "The OPC server scheme used, \"{0}\", is not a standard OPC (Classic) scheme.",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// {0} is the scheme; {1} is the obsolete message, appended after the first sentence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor ObsoleteSchemeRule = new GenericDiagnosticDescriptor(
            "OPC0004",
            "Obsolete OPC server scheme",
            "Obsolete OPC server scheme \"{0}\". {1}",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor OpcUAPubSubSchemeRule = new GenericDiagnosticDescriptor(
            "OPC0003",
            "The OPC server scheme used is for OPC UA PubSub and not for OPC Classic",
            "The OPC server scheme used, \"{0}\", is for OPC UA PubSub and not for OPC Classic.",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor OpcUASchemeRule = new GenericDiagnosticDescriptor(
            "OPC0002",
            "The OPC server scheme used is for OPC UA (Client-Server) and not for OPC Classic",
            "The OPC server scheme used, \"{0}\", is for OPC UA (Client-Server) and not for OPC Classic.",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// The diagnostics supported by this analyzer.
        /// </summary>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics
        {
            // A new array is built on each get; the order here fixes the order of
            // SupportedDiagnostics, not the order of reporting.
            get
            {
                return new[]
                {
                    CommonTypoRule,
                    NotAStandardSchemeRule,
                    ObsoleteSchemeRule,
                    OpcUAPubSubSchemeRule,
                    OpcUASchemeRule,
                }.AsIReadOnlyList();
            }
        }

        /// <summary>
        /// Analyzes the specified value.
        /// </summary>
        public override IEnumerable<GenericDiagnostic> Analyze([NotNull] string serverScheme)
        {
            // Checked eagerly so that a null scheme fails at the call, before the deferred
            // iterator runs.
            Always.RequiresNotNull(serverScheme, nameof(serverScheme));
            return AnalyzeIterator(serverScheme);
        }

        private static IEnumerable<GenericDiagnostic> AnalyzeIterator([NotNull] string serverScheme)
        {
            // The obsolete test uses the raw scheme, and an obsolete scheme skips all standard,
            // typo and OPC UA checks.
            if (OpcSchemes.IsObsolete(serverScheme))
            {
                yield return GenericDiagnostic.Create(ObsoleteSchemeRule, serverScheme, OpcSchemes.GetObsoleteMessage(serverScheme));
            }
            else
            {
                string canonicalizedServerScheme = UriUtilities.CanonicalizeScheme(serverScheme);
                // Materialized once so that the membership test and the typo loop both reuse it.
                var standardSchemeArray = OpcUtilities.GetStandardSchemes().AsArray();
                // Array.Contains uses default string equality, so only the canonical form is
                // compared here.
                if (standardSchemeArray.Contains(canonicalizedServerScheme))
                    yield break;

                // The general diagnostic comes first, and any more specific follow-up comes after
                // it.
                yield return GenericDiagnostic.Create(NotAStandardSchemeRule, serverScheme);

                foreach (string known in standardSchemeArray)
                {
                    // Standard schemes are tried in array order, so when several are close, the
                    // first one wins.
                    if (UriUtilities.IsSchemeCommonTypoOf(canonicalizedServerScheme, known))
                    {
                        yield return GenericDiagnostic.Create(CommonTypoRule, serverScheme, known);
                        // Stopping here means a typo match also suppresses the OPC UA checks
                        // below.
                        yield break;
                    }
                }

                // Reached only when no typo matched. A scheme that is in neither list below yields
                // only the non-standard diagnostic.
                if (
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "net.pipe") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "net.tcp") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "nosecurityhttp") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.http") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.https") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.tcp") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.wss")
                )
                {
                    // Client-server transport schemes get this note in addition to the
                    // non-standard diagnostic.
                    yield return GenericDiagnostic.Create(OpcUASchemeRule, serverScheme);
                }
                else if (
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "amqp") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "amqps") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "mqtt") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "mqtts") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.eth") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "opc.udp") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "ssl") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "tls") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "ws") ||
                    UriUtilities.SchemesEqual(canonicalizedServerScheme, "wss")
                )
                {
                    // Messaging and datagram transport schemes are reported as OPC UA PubSub
                    // rather than client-server.
                    yield return GenericDiagnostic.Create(OpcUAPubSubSchemeRule, serverScheme);
                }
            }
        }
    }
}
