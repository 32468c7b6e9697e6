using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// An <see cref="GenericDiagnosticAnalyzer"/> for <see cref="UANodeId"/> values used as an OPC UA node Id.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UANodeIdValueAnalyzer : ValueAnalyzer<UANodeId>
{
    /// <summary>
    /// Gets the supported diagnostic rules.
    /// </summary>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => new[] { StringIdentifierContainsPartPrefixRule, StringIdentifierIsParseableAsUaExpertNodeIdRule }.Concat(UANamespaceUriStringValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    /// <summary>
    /// Analyzes the specified node Id.
    /// </summary>
    /// <param name="nodeId">The OPC UA node Id value to analyze; must not be <see langword="null"/>.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    public override IEnumerable<GenericDiagnostic> Analyze(UANodeId nodeId)
    {
        // Listed to comply with Microsoft API convention (can result in warning CA1062 in client analyzing code).
        return Analyze(Always.PassThroughNonNull(nodeId), false);
    }

    /// <summary>
    /// Analyzes the specified node Id <see cref="string"/> (low-level version).
    /// </summary>
    /// <param name="nodeId">The OPC UA node Id to analyze; must not be <see langword="null"/>.</param>
    /// <param name="expandedTextAnalyzed">Specifies whether we have already analyzed the expanded text, and thus there is no need to analyze
    /// the parts containing expanded text content.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    internal IEnumerable<GenericDiagnostic> Analyze([JetBrains.Annotations.NotNull] UANodeId nodeId, bool expandedTextAnalyzed)
    {
        // The namespace URI string part.
        foreach (var diagnostic in UANamespaceUriStringValueAnalyzer.Instance.Analyze(nodeId.NamespaceUriString))
        {
            // The namespace URI diagnostics always come before the string-identifier ones,
            // whatever the node Id type.
            yield return diagnostic;
        }

        // The checks below apply only to string identifiers; numeric, GUID and opaque node Ids get
        // only the namespace check.
        if (nodeId.NodeIdType == UANodeIdType.String)
        {
            var nodeIdStringIdentifier = nodeId.StringIdentifier;

            // Parseable as an UaExpert node Id...
            if (!expandedTextAnalyzed)
            {
                // TryParse returns null when parsing succeeds, so a null result means the
                // identifier is valid UaExpert text.
                if (UANodeId.UAExpertParser.TryParse(nodeIdStringIdentifier, false, out _) == null)
                {
                    // IsUAExpert.
                    yield return GenericDiagnostic.Create(StringIdentifierIsParseableAsUaExpertNodeIdRule, nodeId);
                }
            }

            // Containing prefixes...

            var parts = new[] { "b=", "g=", "i=", "ns=", "nsu=", "s=", "svr=" };

            // Don't forget to change the code below when changing the list above.

            var nodeIdStringIdentifierCondensed = nodeIdStringIdentifier.RemoveAny(" ");
            // The search runs after removing spaces, so "ns = 2" still matches "ns=". It is
            // case-sensitive, and a single diagnostic is reported however many prefixes occur. The
            // indexes must stay in step with the parts array.
            if (nodeIdStringIdentifierCondensed.Contains(parts[0]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[1]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[2]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[3]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[4]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[5]) ||
                nodeIdStringIdentifierCondensed.Contains(parts[6]))
            {
                // The diagnostic reports the identifier as given, not the space-stripped copy.
                yield return GenericDiagnostic.Create(StringIdentifierContainsPartPrefixRule, nodeIdStringIdentifier);
            }
        }
    }

    /// <summary>
    /// A singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UANodeIdValueAnalyzer Instance = new();

    /// <summary>
    /// Diagnostic rule "Node Id string identifier part contains other part prefix (suspicious)".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor StringIdentifierContainsPartPrefixRule = new(id: "OPCUA0002", title: "OPC UA node Id string identifier contains part prefix (suspicious)", messageFormat: "OPC UA node Id string identifier contains part prefix: \"{0}\" (suspicious).", help: "The Node Id looks suspicious. Haven't you put in some extra space characters where they do not belong to?");

    /// <summary>
    /// Diagnostic rule "Node Id string identifier is parseable as UaExpert node Id".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor StringIdentifierIsParseableAsUaExpertNodeIdRule = new(id: "OPCUA0010", title: "OPC UA node Id string identifier is parseable as UaExpert node Id", messageFormat: "OPC UA node Id string identifier is parseable as UaExpert node Id: \"{0}\".", help: "It looks like that you have mistakenly specified the Node Id string in the UaExpert format.");
}
