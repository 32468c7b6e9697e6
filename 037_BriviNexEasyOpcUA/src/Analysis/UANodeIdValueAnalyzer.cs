/*
 * Produces warnings for UANodeId values. Each node Id first receives the diagnostics for its
 * namespace URI from UANamespaceUriStringValueAnalyzer, and then, for string identifiers only, two
 * checks: whether the string parses in the UaExpert format, and whether it contains node Id part
 * prefixes such as "ns=" once spaces are removed. Results are produced lazily by an iterator.
 * SupportedDiagnostics joins this class's two rules with the namespace analyzer's rules. The
 * internal overload lets callers that have already checked the expanded text skip the UaExpert
 * check.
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
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable UseIndexFromEndExpression

namespace BriviNex.EasyOpc.UA.Analysis
{
    /// <summary>
    /// Value analyzer for <see cref="UANodeId"/>.
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Analysis.ValueAnalyzer{uaNodeId}"/>
    /// <seealso cref="UANodeIdListValueAnalyzer"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class UANodeIdValueAnalyzer: ValueAnalyzer<UANodeId>
    {
        #region Private constants
        /// <summary>
        /// Warning rule for a string identifier that contains a part prefix; its message formats
        /// {0} with the identifier string exactly as it was entered, spaces included.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor StringIdentifierContainsPartPrefixRule = new(
            "OPCUA0002",
            "OPC UA node Id string identifier contains part prefix (suspicious)",
            "OPC UA node Id string identifier contains part prefix: \"{0}\" (suspicious).",
            "",
            GenericDiagnosticSeverity.Warning,
            true,
            "The Node Id looks suspicious. Haven't you put in some extra space characters where they do not belong to?");

        /// <summary>
        /// Warning rule for a string identifier that the UaExpert parser accepts; it is created
        /// with the node Id itself as the message argument, not with the string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor StringIdentifierIsParseableAsUaExpertNodeIdPrefixRule = new(
            "OPCUA0010",
            "OPC UA node Id string identifier is parseable as UaExpert node Id",
            "OPC UA node Id string identifier is parseable as UaExpert node Id: \"{0}\".",
            "",
            GenericDiagnosticSeverity.Warning,
            true,
            "It looks like that you have mistakenly specified the Node Id string in the UaExpert format.");
        #endregion

        #region Other public instances
        /// <summary>
        /// Value analyzer for <see cref="UANodeId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly UANodeIdValueAnalyzer Instance = new();
        #endregion

        /// <inheritdoc/>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => IEnumerableExtension
            .AsIReadOnlyList(Enumerable
                .Concat(
                    new[] {StringIdentifierContainsPartPrefixRule, StringIdentifierIsParseableAsUaExpertNodeIdPrefixRule},
                    UANamespaceUriStringValueAnalyzer.Instance.SupportedDiagnostics)
            );

        /// <inheritdoc/>
        public override IEnumerable<GenericDiagnostic> Analyze(UANodeId nodeId)
        {
            // Because this method is not an iterator, the null check runs as soon as it is called;
            // the iterator overload it delegates to runs only when the result is enumerated.
            return Analyze(nodeId.PassThroughNonNull(nameof(nodeId)), false);
        }

        /// <summary>
        /// Analyzes the specified value.
        /// </summary>
        /// <param name="nodeId">Value to analyze.</param>
        /// <param name="expandedTextAnalyzed">Whether expanded text of the node Id has already been analyzed.
        /// <para>If this parameter is true, redundant warnings may be avoided by not analyzing the string for
        /// UaExpert or EasyUAClient standard namespace prefixes again.</para></param>
        /// <returns>
        /// The list of diagnostics.
        /// </returns>
        [NotNull]
        internal IEnumerable<GenericDiagnostic> Analyze([NotNull] UANodeId nodeId, bool expandedTextAnalyzed)
        {
            // Namespace URI
            foreach (var diagnostic in UANamespaceUriStringValueAnalyzer.Instance.Analyze(nodeId.NamespaceUriString))
                yield return diagnostic;

            // Try all various string identifier checks
            if (nodeId.NodeIdType == UANodeIdType.String)
            {
                string stringIdentifier = nodeId.StringIdentifier;

                #region UAExpert parse-ability (warning)
                // TryParse returns null when parsing succeeds, so the warning fires only for
                // strings that do parse as UaExpert node Ids; when expandedTextAnalyzed is true,
                // the check is skipped.
                if (!expandedTextAnalyzed && UANodeId.UAExpertParser.TryParse(stringIdentifier, false, out _) == null)
                    yield return GenericDiagnostic.Create(StringIdentifierIsParseableAsUaExpertNodeIdPrefixRule, nodeId);
                #endregion

                #region Unsupported prefix (suspicious) (warning)
                // Spaces are removed before the substring tests, so "n s = 2" becomes "ns=2" and
                // still matches. The tests are case-sensitive and match anywhere in the string,
                // and "s=" is also contained in "ns=" and "nsu=", so the branch fires once however
                // many prefixes are present.
                string stringIdentifierCompacted = stringIdentifier.RemoveAny(" ");
                if (stringIdentifierCompacted.Contains("b=")
                    || stringIdentifierCompacted.Contains("g=")
                    || stringIdentifierCompacted.Contains("i=")
                    || stringIdentifierCompacted.Contains("ns=")
                    || stringIdentifierCompacted.Contains("nsu=")
                    || stringIdentifierCompacted.Contains("s=")
                    || stringIdentifierCompacted.Contains("svr="))
                {
                    // The original identifier string is reported here, not the compacted one, so
                    // the message shows the spaces the user typed.
                    yield return GenericDiagnostic.Create(StringIdentifierContainsPartPrefixRule, stringIdentifier);
                }
                #endregion
            }
        }
    }
}
