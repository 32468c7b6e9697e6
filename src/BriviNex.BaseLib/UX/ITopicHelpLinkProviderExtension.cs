using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// Provides extension methods for the <see cref="ITopicHelpLinkProvider"/> interface.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class ITopicHelpLinkProviderExtension
{
    #region Link checking

    /// <summary>
    /// Returns a help link provider capable of checking the result links of the specified provider for duplicate links and such.
    /// The link checking work (if any) is performed only when all the links of the result help link provider are enumerated
    /// for the first time.
    /// </summary>
    /// <param name="topicHelpLinkProvider">
    /// The help link provider to be checked.
    /// </param>
    [NotNull]
    public static ITopicHelpLinkProvider CheckLinks([NotNull] this ITopicHelpLinkProvider topicHelpLinkProvider)
    {
        // Each call builds a new checking wrapper; calling it twice on one provider gives two
        // independent wrappers.
        return new LinkCheckingTopicHelpLinkProvider(Always.PassThroughNonNull(topicHelpLinkProvider, nameof(topicHelpLinkProvider)));
    }

    #endregion
}
