using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.Internal;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// An <see cref="GenericDiagnosticAnalyzer"/> for <see cref="string"/> values used as an OPC UA security policy URI.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UASecurityPolicyUriStringValueAnalyzer : ValueAnalyzer<string>
{
    /// <summary>
    /// Gets the supported diagnostic rules.
    /// </summary>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => new[] { Unknown }.AsIReadOnlyList();

    /// <summary>
    /// Analyzes the specified security policy URI string.
    /// </summary>
    /// <param name="value">The OPC UA security policy URI string value to analyze; must not be <see langword="null"/>.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    public override IEnumerable<GenericDiagnostic> Analyze(string value)
    {
        // Checked eagerly, outside the iterator, so a null argument throws at the call and not on
        // enumeration.
        Always.RequiresNotNull(value);

        return AnalyzeIterator();

        [JetBrains.Annotations.NotNull]
        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            // An empty string gives no diagnostic and is never passed to IsKnown; null cannot get
            // here because of the check above.
            if (string.IsNullOrEmpty(value))
            {
                yield break;
            }

            // Known-ness is decided entirely by UASecurityPolicyUtilities2; whatever it rejects is
            // reported as unknown, once.
            if (!UASecurityPolicyUtilities2.IsKnown(value))
            {
                yield return GenericDiagnostic.Create(Unknown, value);
            }
        }
    }

    /// <summary>
    /// A singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UASecurityPolicyUriStringValueAnalyzer Instance = new();

    /// <summary>
    /// Diagnostic rule "Unknown".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor Unknown = new(id: "OPCUA0032", title: "OPC UA security policy URI string is unknown", messageFormat: "OPC UA security policy URI string is unknown: \"{0}\".", help: "The security policy URI is not among the known security policies, including the None, RSA and ECC policies.");
}
