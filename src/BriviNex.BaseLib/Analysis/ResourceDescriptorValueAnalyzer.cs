/*
 * Checks a resource descriptor and yields diagnostics lazily. A null or aliased descriptor yields
 * nothing. A descriptor with no parsed URL gets an invalid-URL warning, plus an info diagnostic if
 * its text holds a zero width space. A descriptor with a parsed URL has its host, if any, handed
 * to a computer-name analyzer, and that analyzer's diagnostics are passed on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>
/// Reports any issue related to a <see cref="ResourceDescriptor"/>.
/// </summary>
/// <remarks>
/// <para>The analyzer works solely on the value of the descriptor and does not have (should not have) any side-effect,
/// especially not change the descriptor while doing so.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ResourceDescriptorValueAnalyzer : ValueAnalyzer<ResourceDescriptor>
{
    // Static fields

    /// <summary>
    /// Singleton instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly ResourceDescriptorValueAnalyzer Instance = new();

    /// <summary>
    /// Warning rule; its format takes the descriptor and the parse error message.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly GenericDiagnosticDescriptor InvalidUrlRule = new
    (
        "BASE0004",
        "Invalid URL in resource descriptor",
        "Invalid URL in resource descriptor \"{0}\". {1}",
        string.Empty, // category
        GenericDiagnosticSeverity.Warning,
        true // isEnabledByDefault
    );

    /// <summary>
    /// Info rule; its format takes the raw URL text and the zero-based index of the character.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly GenericDiagnosticDescriptor ZeroWidthSpaceInInvalidUrlRule = new
    (
        "BASE0014",
        "Zero Width Space character in an invalid resource descriptor URL.",
        "Zero Width Space character in an invalid resource descriptor URL \"{0}\", position {1}.",
        string.Empty, // category
        GenericDiagnosticSeverity.Info,
        true // isEnabledByDefault
    );

    /// <summary>
    /// Supported diagnostics.
    /// </summary>
    /// <value>The list of supported diagnostics.</value>
    /// <remarks>
    /// See <see cref="Microsoft.CodeAnalysis.Diagnostics.DiagnosticAnalyzer.SupportedDiagnostics"/>.
    /// </remarks>
    /// <threadsafety static="true" instance="true"/>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
        Array.Empty<GenericDiagnosticDescriptor>()
            .Concat(DnsComputerNameValueAnalyzer.Instance.SupportedDiagnostics)
            .Concat(new[] { InvalidUrlRule, ZeroWidthSpaceInInvalidUrlRule })
            .AsIReadOnlyList();

    /// <summary>
    /// Type-safe override reached through the base Analyze(object); it does not accept UNC computer
    /// names.
    /// </summary>
    public override IEnumerable<GenericDiagnostic> Analyze(ResourceDescriptor resourceDescriptor)
    {
        return Analyze(Always.PassThroughNonNull(resourceDescriptor, nameof(resourceDescriptor)), false);
    }

    /// <summary>
    /// allowUncComputerNames picks which computer-name analyzer checks the host.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    public IEnumerable<GenericDiagnostic> Analyze([NotNull] ResourceDescriptor resourceDescriptor,
        bool allowUncComputerNames)
    {
        Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));

        // Returning a local iterator keeps the null check above eager, so a null argument throws
        // at the call rather than on first enumeration.
        return AnalyzeIterator();

        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            if (!resourceDescriptor.IsNull)
            {
                if (resourceDescriptor.IsAliased)
                    yield break;

                // A null Url is taken to mean the URL text failed to parse.
                if (resourceDescriptor.Url is null)
                {
                    // Parsing again only recovers the exception, whose message fills the second
                    // placeholder; the parsed uri is not used.
                    string urlString = resourceDescriptor.UrlString;
                    // ReSharper disable once UnusedVariable
                    // ReSharper disable once SuggestVarOrType_SimpleTypes
                    System.Exception? exception = UriUtilities.TryNew(urlString, out System.Uri? uri);
                    // If no exception comes back, the message argument is null.
                    yield return GenericDiagnostic.Create(InvalidUrlRule, resourceDescriptor, exception?.Message);
                    var zeroWidthSpaceIndex = urlString.LastIndexOf('\u200B');
                    if (zeroWidthSpaceIndex >= 0)
                        yield return GenericDiagnostic.Create(ZeroWidthSpaceInInvalidUrlRule, urlString, zeroWidthSpaceIndex);
                }
                else
                {
                    string? host = resourceDescriptor.Host;
                    // A parsed URL without a host, such as one with no authority part, adds no
                    // diagnostics.
                    if (host is not null)
                    {
                        // The cast gives both branches the common type ValueAnalyzer<string>, so
                        // the conditional compiles.
                        var valueAnalyzer = allowUncComputerNames
                            ? UncOrDnsComputerNameValueAnalyzer.Instance as ValueAnalyzer<string>
                            : DnsComputerNameValueAnalyzer.Instance;
                        foreach (var genericDiagnostic in valueAnalyzer.Analyze(host))
                            yield return genericDiagnostic;
                    }
                }
            }
        }
    }

}

}
