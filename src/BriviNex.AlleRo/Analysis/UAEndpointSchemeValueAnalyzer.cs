using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// An <see cref="GenericDiagnosticAnalyzer"/> for <see cref="string"/> values used as an OPC UA endpoint scheme (URI scheme).
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAEndpointSchemeValueAnalyzer : ValueAnalyzer<string>
{
    /// <summary>
    /// Gets the supported diagnostic rules.
    /// </summary>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics => new[] { CommonTypoRule, MisplacedOpcUAPubSubSchemeRule, NotAStandardSchemeRule, ObsoleteSchemeRule, OpcClassicSchemeRule, TypicalOpcUAPubSubSchemeRule };

    /// <summary>
    /// Analyzes the specified endpoint scheme.
    /// </summary>
    /// <param name="endpointScheme">The endpoint scheme value to analyze; must not be <see langword="null"/>.</param>
    /// <returns>
    /// An enumerable collection of diagnostics; <see cref="GenericDiagnostic"/> objects; may be empty.
    /// </returns>
    public override IEnumerable<GenericDiagnostic> Analyze(string endpointScheme)
    {
        // The null check runs here, outside the iterator, so a null argument throws when Analyze
        // is called rather than when the result is first enumerated.
        Always.RequiresNotNull(endpointScheme);

        // The local iterator defers all checks until enumeration; each enumeration reruns them
        // from the start.
        return AnalyzeIterator();

        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            // Switch to various checks... .
            if (UASchemes.IsObsolete(endpointScheme))
            {
                // Obsolete...
                yield return GenericDiagnostic.Create(ObsoleteSchemeRule, endpointScheme, UASchemes.GetObsolescenceMessage(endpointScheme));
            }
            else
            {
                // Not obsolete...
                var canonicalizedEndpointScheme = UriUtilities.CanonicalizeScheme(endpointScheme);

                // Check four known cases...
                var standardSchemeArray = UAInternalUtilities.GetStandardSchemes().AsArray(); // Performance...
                // A standard scheme yields no diagnostics at all, so the typo, OPC Classic and
                // PubSub checks below only ever see non-standard schemes.
                if (standardSchemeArray.Contains(canonicalizedEndpointScheme))
                {
                    // It is one of the standard schemes.
                    yield break;
                }

                // Not a standard scheme...
                yield return GenericDiagnostic.Create(NotAStandardSchemeRule, endpointScheme);

                // Every later diagnostic comes after NotAStandardSchemeRule, so a non-standard
                // scheme always reports that rule first and at most one more.
                foreach (var standardScheme in standardSchemeArray)
                {
                    // Check for common typo...
                    if (UriUtilities.IsSchemeCommonTypoOf(canonicalizedEndpointScheme, standardScheme))
                    {
                        // Only the first standard scheme that matches as a typo is reported, and
                        // the checks after this loop are skipped.
                        yield return GenericDiagnostic.Create(CommonTypoRule, endpointScheme, standardScheme);
                        yield break;
                    }
                }

                // Check for classic OPC...
                if (UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "dcom") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opcae") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opcbatch") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opcda") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opcdx") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opchda") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opc.xmlda"))
                {
                    // Obsolete... (should have been caught already, or missing in our register).
                    yield return GenericDiagnostic.Create(OpcClassicSchemeRule, endpointScheme);
                    // Stops here so an OPC Classic scheme is never also tested against the PubSub
                    // lists below.
                    yield break;
                }

                // Check for not-typical schemes for OPC UA client-server model...
                if (UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opc.udp") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "opc.eth") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "amqp") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "amqps") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "mqtt") ||
                    UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "mqtts"))
                {
                    // It is a typical scheme for OPC UA PubSub.
                    yield return GenericDiagnostic.Create(TypicalOpcUAPubSubSchemeRule, endpointScheme);
                    // The PubSub schemes listed above get no further check; only "wss" falls
                    // through to the next test.
                    yield break;
                }

                // Unlike the schemes above, "wss" has a client-server counterpart, so this
                // diagnostic names "opc.wss" as the one to use.
                if (UriUtilities.SchemesEqual(canonicalizedEndpointScheme, "wss"))
                {
                    // It is a typical scheme for OPC UA PubSub.
                    yield return GenericDiagnostic.Create(MisplacedOpcUAPubSubSchemeRule, endpointScheme, "opc.wss");
                }
            }
        }
    }

    /// <summary>
    /// A singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UAEndpointSchemeValueAnalyzer Instance = new();

    /// <summary>
    /// Diagnostic rule "Common typo".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor CommonTypoRule = new(id: "OPCUA0004", title: "The OPC UA endpoint scheme used looks like a common typo", messageFormat: "The OPC UA endpoint scheme used, \"{0}\", looks like a common typo of \"{1}\".");

    /// <summary>
    /// Diagnostic rule "Misplaced OPC UA PubSub scheme".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor MisplacedOpcUAPubSubSchemeRule = new(id: "OPCUA0007", title: "The OPC UA endpoint scheme used is for OPC UA PubSub, and there is an alternative for the OPC UA client-server model", messageFormat: "The scheme used, \"{0}\", is for OPC UA PubSub. The OPC UA client-server model uses \"{1}\" instead.");

    /// <summary>
    /// Diagnostic rule "Not a standard scheme".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor NotAStandardSchemeRule = new(id: "OPCUA0009", title: "The OPC endpoint scheme is not a standard OPC UA (client-server) scheme", messageFormat: "The OPC endpoint scheme used, \"{0}\", is not a standard OPC UA (client-server) scheme.");

    /// <summary>
    /// Diagnostic rule "Obsolete scheme".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor ObsoleteSchemeRule = new(id: "OPCUA0008", title: "Obsolete OPC UA endpoint scheme", messageFormat: "Obsolete OPC UA endpoint scheme \"{0}\". {1}");

    /// <summary>
    /// Diagnostic rule "OPC Classic scheme".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor OpcClassicSchemeRule = new(id: "OPCUA0005", title: "The OPC UA endpoint scheme used is for OPC Classic and not for OPC UA", messageFormat: "The OPC UA endpoint scheme used, \"{0}\", is for OPC Classic and not for OPC UA.");

    /// <summary>
    /// Diagnostic rule "Typical OPC UA PubSub scheme".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly GenericDiagnosticDescriptor TypicalOpcUAPubSubSchemeRule = new(id: "OPCUA0006", title: "The OPC UA endpoint scheme used is normally used with the OPC UA PubSub and not the client-server model", messageFormat: "The OPC UA endpoint scheme used, \"{0}\", is normally used with the OPC UA PubSub and not the client-server model.");
}
