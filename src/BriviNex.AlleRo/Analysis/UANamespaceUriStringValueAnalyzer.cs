using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// An <see cref="GenericDiagnosticAnalyzer"/> for <see cref="string"/> values used as an OPC UA namespace URI.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UANamespaceUriStringValueAnalyzer : ValueAnalyzer<string>
{
    /// <summary>
    /// Gets the supported diagnostic rules.
    /// </summary>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => new[] { StringIdentifierContainsPartPrefixRule };

    /// <summary>
    /// Analyzes the specified namespace URI string.
    /// </summary>
    /// <param name="namespaceUriString">The OPC UA namespace URI string value to analyze; must not be <see langword="null"/>.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    public override IEnumerable<GenericDiagnostic> Analyze(string namespaceUriString)
    {
        // Checked eagerly, outside the iterator, so a null argument throws at the call and not on
        // enumeration.
        Always.RequiresNotNull(namespaceUriString);

        return AnalyzeIterator();

        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            // Ordinal comparison is case-sensitive, so "NS=" or "Nsu=" is not flagged. Only a
            // leading prefix counts, so "urn:x;ns=1" passes.
            if (namespaceUriString.StartsWith("ns=", StringComparison.Ordinal) ||
                namespaceUriString.StartsWith("nsu=", StringComparison.Ordinal))
            {
                // At most one diagnostic comes out, because a string starting with "nsu=" does not
                // also start with "ns=".
                yield return GenericDiagnostic.Create(StringIdentifierContainsPartPrefixRule, namespaceUriString);
            }
        }
    }

    /// <summary>
    /// A singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UANamespaceUriStringValueAnalyzer Instance = new();

    /// <summary>
    /// Diagnostic rule "Namespace URI string starts with namespace part prefix (suspicious)".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor StringIdentifierContainsPartPrefixRule = new(id: "OPCUA0001", title: "OPC UA namespace URI string starts with namespace part prefix (suspicious)", messageFormat: "OPC UA namespace URI string starts with namespace part prefix: \"{0}\" (suspicious).", help: "The namespace URI string looks suspicious. Haven't you erroneously specified an extra prefix?");
}
