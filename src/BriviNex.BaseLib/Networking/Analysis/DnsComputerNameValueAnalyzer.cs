using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Networking.Analysis;

/// <summary>
/// Analyzes a DNS computer name (http://en.wikipedia.org/wiki/Hostname).
/// </summary>
/// <example>
/// The following example demonstrates how to analyze a DNS computer name using <see cref="DnsComputerNameValueAnalyzer"/>.
/// <code language="CS">
/// <![CDATA[
/// using System;
/// using System.Collections.Generic;
/// using BriviNex.BaseLib.Analysis;
/// using BriviNex.BaseLib.Networking.Analysis;
/// 
/// namespace BriviNex.BaseLibSamples.Networking;
/// 
/// static class DnsComputerNameValueAnalyzerSample
/// {
///     public static void Main()
///     {
///         Console.WriteLine(
///             "DnsComputerNameValueAnalyzer.Instance.Analyze('loacalhost'):\n{0}",
///             DnsComputerNameValueAnalyzer.Instance.Analyze("loacalhost").ToDisplayStringDefault());
///         Console.WriteLine();
///     }
/// }
/// ]]>
/// </code>
/// </example>
[PublicAPI]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DnsComputerNameValueAnalyzer : ComputerNameValueAnalyzer
{
    #region Public Instance Instance

    /// <summary>
    /// The singleton instance of the <strong>DnsComputerNameValueAnalyzer</strong> class.
    /// </summary>
    [NotNull]
    public static readonly DnsComputerNameValueAnalyzer Instance = new();

    #endregion

    #region Dynamic data descriptors

    /// <summary>
    /// Analysis rule - empty DNS computer name.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor EmptyRule = new(
        "BASE0002",
        "The host name used is empty",
        "The host name used is empty.");

    /// <summary>
    /// Analysis rule - the host name used looks like a typo of a common name.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor CommonNameTypoRule = new(
        "BASE0009",
        "The host name used looks like a typo of a common name",
        "The host name used, \"{0}\", looks like a typo of the common name \"{1}\".");

    /// <summary>
    /// Analysis rule - the host name used looks like a typo of a common address.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor CommonAddressTypoRule = new(
        "BASE0010",
        "The host name used looks like a typo of a common address",
        "The host name used, \"{0}\", looks like a typo of a common address \"{1}\".");

    /// <summary>
    /// Analysis rule - the host name used looks like typo of a reserved name.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor ReservedNameTypoRule = new(
        "BASE0003",
        "The host name used looks like a typo of a reserved name",
        "The host name used, \"{0}\", looks like a typo of the reserved name \"{1}\".");

    /// <summary>
    /// Analysis rule - the host name used looks like typo of a reserved address.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor ReservedAddressTypoRule = new(
        "BASE0008",
        "The host name used looks like a typo of a reserved address",
        "The host name used, \"{0}\", looks like a typo of a reserved address \"{1}\".");

    /// <summary>
    /// Analysis rule - the DNS host name contains disallowed characters.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor DisallowedCharactersRule = new(
        "BASE0013",
        "The DNS host name contains disallowed character(s)",
        "The DNS host name '{0}' contains disallowed character(s).");

    #endregion

    #region ValueAnalyzer methods

    /// <inheritdoc/>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
    [
        .. base.SupportedDiagnostics,

        CommonAddressTypoRule,
        CommonNameTypoRule,
        DisallowedCharactersRule,
        EmptyRule,
        ReservedAddressTypoRule,
        ReservedNameTypoRule,
    ];

    /// <summary>
    /// Analyzes the specified DNS computer name.
    /// </summary>
    /// <param name="dnsComputerName">The DNS computer name.</param>
    /// <returns>An enumerable collection of diagnostics related to the analyzed value.</returns>
    [NotNull, ItemNotNull]
    public override IEnumerable<GenericDiagnostic> Analyze(string dnsComputerName) =>
        Analyze(Always.PassThroughNonNull(dnsComputerName), false);

    #endregion

    #region Private Methods

    /// <summary>
    /// Analyzes the specified DNS computer name.
    /// </summary>
    /// <param name="dnsComputerName">The DNS computer name.</param>
    /// <returns>An enumerable collection of diagnostics related to the analyzed value.</returns>
    [NotNull, ItemNotNull]
    internal IEnumerable<GenericDiagnostic> Analyze([NotNull] string dnsComputerName, bool allowUncComputerNames)
    {
        // First analyze using the base analyzer.
        foreach (var diagnostic in base.Analyze(dnsComputerName))
        {
            // Base diagnostics come first, so callers always see the local-name and URI checks
            // ahead of the DNS-specific ones.
            yield return diagnostic;
        }

        // BASE0002
        if (string.IsNullOrEmpty(dnsComputerName))
        {
            // An empty name is not treated as terminal; the typo and character checks below still
            // run on it.
            yield return GenericDiagnostic.Create(EmptyRule);
        }

        // The lowered copy is used only for matching; the messages quote the value as the user
        // entered it.
        var dnsComputerNameLower = dnsComputerName.ToLowerInvariant();

        // BASE0003
        if (dnsComputerNameLower.IsCommonTypoOf("localhost"))
        {
            // Literal reserved names are compared directly in lower case, so they must be written
            // here in lower case to match.
            yield return GenericDiagnostic.Create(ReservedNameTypoRule, dnsComputerName, "localhost");
        }

        // BASE0008
        if (dnsComputerNameLower.IsCommonTypoOf("127.0.0.1"))
        {
            // The IPv4 and IPv6 loopback forms are tested independently, so one value can produce
            // both BASE0008 diagnostics.
            yield return GenericDiagnostic.Create(ReservedAddressTypoRule, dnsComputerName, "127.0.0.1");
        }

        // BASE0008
        if (dnsComputerNameLower.IsCommonTypoOf("::1"))
        {
            yield return GenericDiagnostic.Create(ReservedAddressTypoRule, dnsComputerName, "::1");
        }

        // BASE0009
        foreach (var commonName in HostNameUtilities.CommonNames)
        {
            // Every common name is checked without stopping at the first match, so one value can
            // raise BASE0009 several times.
            if (dnsComputerNameLower.IsCommonTypoOf(commonName))
            {
                yield return GenericDiagnostic.Create(CommonNameTypoRule, dnsComputerName, commonName);
            }
        }

        // BASE0010
        foreach (var commonAddress in HostNameUtilities.CommonAddresses)
        {
            if (dnsComputerNameLower.IsCommonTypoOf(commonAddress))
            {
                // This rule reports the lowered value rather than the value as entered, so its
                // message can differ in case from the other rules.
                yield return GenericDiagnostic.Create(CommonAddressTypoRule, dnsComputerNameLower, commonAddress);
            }
        }

        // BASE0013
        if (!allowUncComputerNames && dnsComputerName.ContainsAny(",~:!@#$%^&'(){} ".ToCharArray()))
        {
            // UNC-style callers skip this check; the list includes the colon and the space, so an
            // IPv6 literal or a name with a space is flagged when UNC names are not allowed.
            yield return GenericDiagnostic.Create(DisallowedCharactersRule, dnsComputerName);
        }
    }

    #endregion
}
