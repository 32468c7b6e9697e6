using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// Provides extension methods for the <see cref="IGeneralizedHelpLinkProvider"/> interface.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class IGeneralizedHelpLinkProviderExtension
{
    #region Link checking

    /// <summary>
    /// Returns a help link provider capable of checking the result links of the specified provider for duplicate links and such.
    /// The link checking work (if any) is performed only when all the links of the result help link provider are enumerated
    /// for the first time.
    /// </summary>
    /// <param name="generalizedHelpLinkProvider">
    /// The help link provider to be checked.
    /// </param>
    [NotNull]
    public static IGeneralizedHelpLinkProvider CheckLinks([NotNull] this IGeneralizedHelpLinkProvider generalizedHelpLinkProvider)
    {
        // Each call builds a new wrapper around the given provider; nothing here caches or reuses
        // one.
        return new LinkCheckingGeneralizedHelpLinkProvider(Always.PassThroughNonNull(generalizedHelpLinkProvider, nameof(generalizedHelpLinkProvider)));
    }

    #endregion

    #region Other wrapping

    /// <summary>
    /// Returns a generalized help link provider capable of filtering the result links according to the code namespace name.
    /// Both the links for providers by code namespace and topic are filtered.
    /// The filtering work is immediate.
    /// </summary>
    /// <param name="generalizedHelpLinkProvider">
    /// The help link provider to be filtered.
    /// </param>
    /// <param name="namespaceRegexPattern">
    /// Regex pattern to be used for filtering.
    /// </param>
    [NotNull]
    public static IGeneralizedHelpLinkProvider Filter([NotNull] this IGeneralizedHelpLinkProvider generalizedHelpLinkProvider, [NotNull] string namespaceRegexPattern)
    {
        // Arguments are evaluated left to right, so the provider goes through its check before the
        // pattern does. The pattern is passed on as an uncompiled string.
        return new FilteringGeneralizedHelpLinkProvider(Always.PassThroughNonNull(generalizedHelpLinkProvider, nameof(generalizedHelpLinkProvider)), Always.PassThroughNonNull(namespaceRegexPattern, nameof(namespaceRegexPattern)));
    }

    #endregion
}
