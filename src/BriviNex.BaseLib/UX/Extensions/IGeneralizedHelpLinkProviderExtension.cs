using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.UX.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IGeneralizedHelpLinkProvider"/>.
    /// </summary>
    /// <remarks>
    /// See <see cref="IGeneralizedHelpLinkProvider"/> for details.
    /// </remarks>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IGeneralizedHelpLinkProviderExtension
    {
        /// <summary>
        /// Returns a <see cref="IGeneralizedHelpLinkProvider"/> that checks that the links it returns exist.
        /// </summary>
        /// <param name="generalizedHelpLinkProvider">
        /// The <see cref="IGeneralizedHelpLinkProvider"/> to use.
        /// </param>
        [NotNull]
        public static IGeneralizedHelpLinkProvider CheckLinks([NotNull] this IGeneralizedHelpLinkProvider generalizedHelpLinkProvider)
        {
            // The wrapper keeps only the links that exist. Existence is decided by the wrapping
            // class, not here.
            return new LinkCheckingGeneralizedHelpLinkProvider(Always.PassThroughNonNull(generalizedHelpLinkProvider, nameof(generalizedHelpLinkProvider)));
        }

        /// <summary>
        /// Returns a <see cref="IGeneralizedHelpLinkProvider"/> that filters returned links by a namespace regular expression.
        /// </summary>
        /// <param name="generalizedHelpLinkProvider">
        /// The <see cref="IGeneralizedHelpLinkProvider"/> to use.
        /// </param>
        /// <param name="namespaceRegexPattern">
        /// The Regex pattern of the namespace names to search for.
        /// </param>
        [NotNull]
        public static IGeneralizedHelpLinkProvider Filter([NotNull] this IGeneralizedHelpLinkProvider generalizedHelpLinkProvider, [NotNull] string namespaceRegexPattern)
        {
            // Both arguments are checked for null here. The pattern is handed to the filtering
            // wrapper unchanged, and it is not compiled at this point.
            return new FilteringGeneralizedHelpLinkProvider(Always.PassThroughNonNull(generalizedHelpLinkProvider, nameof(generalizedHelpLinkProvider)), Always.PassThroughNonNull(namespaceRegexPattern, nameof(namespaceRegexPattern)));
        }
    }
}
