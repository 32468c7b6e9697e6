using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// An <see cref="GenericDiagnosticAnalyzer"/> for <see cref="string"/> values used as an OPC UA node Id expanded text.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UANodeIdExpandedTextValueAnalyzer : ValueAnalyzer<string>
{
    /// <summary>
    /// Gets the supported diagnostic rules.
    /// </summary>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => new[] { ExpandedTextIsParseableAsUaExpertNodeIdRule, ExpandedTextParsingError }.Concat(UANodeIdValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    /// <summary>
    /// Analyzes the specified node Id expanded text.
    /// </summary>
    /// <param name="nodeIdExpandedText">The node Id expanded text; must not be <see langword="null"/>.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    public override IEnumerable<GenericDiagnostic> Analyze(string nodeIdExpandedText)
    {
        // Checked eagerly, outside the iterator, so a null argument throws at the call and not on
        // enumeration.
        Always.RequiresNotNull(nodeIdExpandedText);

        return AnalyzeIterator();

        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            // TryParse returns null on success, so this fires when the text also parses in the
            // UaExpert format. It does not stop the standard parse below.
            if (UANodeId.UAExpertParser.TryParse(nodeIdExpandedText, false, out _) == null)
            {
                // IsUAExpert.
                yield return GenericDiagnostic.Create(ExpandedTextIsParseableAsUaExpertNodeIdRule, nodeIdExpandedText);
            }

            UANodeId? nodeId = null;
            // The caught message, not a null nodeId, is what marks failure, so the two outcomes
            // below never overlap.
            string? parsingErrorMessage = null; // Done this way, resharper understands the condition below...
            try
            {
                nodeId = new UANodeId(nodeIdExpandedText);
            }
            catch (UANodeIdFormatException exception)
            {
                // Only UANodeIdFormatException is turned into a diagnostic; any other exception
                // from the constructor reaches the caller.
                parsingErrorMessage = exception.Message; // Done this way, resharper understands the condition below...
            }
            if (parsingErrorMessage != null)
            {
                // Parsing error...
                yield return GenericDiagnostic.Create(ExpandedTextParsingError, nodeIdExpandedText, parsingErrorMessage);
            }
            else
            {
                // Parsed OK...
                foreach (var diagnostic in UANodeIdValueAnalyzer.Instance.Analyze(nodeId!, false))
                {
                    // Passes false as expandedTextAnalyzed, so the string identifier's UaExpert
                    // check also runs in UANodeIdValueAnalyzer.
                    yield return diagnostic;
                }
            }
        }
    }

    /// <summary>
    /// A singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UANodeIdExpandedTextValueAnalyzer Instance = new();

    /// <summary>
    /// Diagnostic rule "Node Id expanded text can be properly parsed as an UaExpert Node Id (suspicious)".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor ExpandedTextIsParseableAsUaExpertNodeIdRule = new(id: "OPCUA0003", title: "OPC UA node Id expanded text is parseable as UaExpert node Id (suspicious)", messageFormat: "OPC UA node Id expanded text is parseable as UaExpert node Id: \"{0}\" (suspicious).", help: "It looks like that you have mistakenly specified the Node Id string in the UaExpert format.");

    /// <summary>
    /// Diagnostic rule "Node Id expanded text parsing error".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor ExpandedTextParsingError = new(id: "OPCUA0031", title: "OPC UA node Id expanded text expanded text parsing error", messageFormat: "OPC UA node Id expanded text \"{0}\" parsing error: {1}", severity: GenericDiagnosticSeverity.Error, help: "The expanded text of the node Id does not conform to the prescribed format and cannot be parsed.");
}
