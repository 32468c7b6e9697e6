using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Networking.Analysis;

/// <summary>
/// Analyzes a computer name (Windows API format), without knowing if it is UNC (\\computername) or a simple computer name.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class ComputerNameValueAnalyzer : ValueAnalyzer<string>
{
    #region Dynamic data descriptors

    /// <summary>
    /// Analysis rule - the host name used looks like a typo of the local computer name.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor ThisComputerNameTypoRule = new(
        "BASE0005",
        "The computer name used looks like a typo of the local computer name",
        "The computer name used, \"{0}\", looks like a typo of the local computer name, \"{1}\".");

    /// <summary>
    /// Analysis rule - the computer name looks like an URI.
    /// </summary>
    [NotNull]
    private static readonly GenericDiagnosticDescriptor UriLikeRule = new(
        "BASE0007",
        "The computer name looks like a URI",
        "The computer name '{0}' looks like a URI with scheme '{1}'; this is most likely incorrect.");

    #endregion

    #region ValueAnalyzer methods

    /// <inheritdoc/>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
    [
        ThisComputerNameTypoRule,
        UriLikeRule,
    ];

    /// <summary>
    /// Analyzes the specified computer name.
    /// </summary>
    /// <param name="computerName">The computer name.</param>
    /// <returns>An enumerable collection of diagnostics related to the analyzed value.</returns>
    [NotNull]
    [ItemNotNull]
    public override IEnumerable<GenericDiagnostic> Analyze(string computerName)
    {
        // Null is rejected here, before any iteration, because AnalyzeCore is an iterator and
        // would otherwise fail only when the caller first enumerates the result.
        Always.RequiresNotNull(computerName);

        // The returned sequence is lazy; each enumeration repeats the whole analysis, including
        // the local computer name lookup.
        return AnalyzeCore(computerName);
    }

    #endregion

    #region Private Methods

    [NotNull]
    [ItemNotNull]
    private static IEnumerable<GenericDiagnostic> AnalyzeCore([NotNull] string computerName)
    {
        // Both sides are lowered with the invariant culture so the typo check ignores case and
        // gives the same result under any user locale.
        var computerNameLower = computerName.ToLowerInvariant();

        // BASE0005
        foreach (var thisComputerName in HostNameUtilities.ThisComputerNames)
        {
            if (computerNameLower.IsCommonTypoOf(thisComputerName.ToLowerInvariant()))
            {
                // One diagnostic is produced for each local name the value resembles, so a value
                // can yield several BASE0005 results.
                yield return GenericDiagnostic.Create(ThisComputerNameTypoRule, computerName, thisComputerName);
            }
        }

        // BASE0007
        if (UriUtilities.HasAnyScheme(computerName))
        {
            // The scheme is extracted only after HasAnyScheme has matched, so the message always
            // names the scheme that was found.
            yield return GenericDiagnostic.Create(UriLikeRule, computerName, UriUtilities.SafeExtractScheme(computerName));
        }
    }

    #endregion
}
