using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.UX.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ITopicHelpLinkProvider"/>.
    /// </summary>
    /// <remarks>
    /// See <see cref="ITopicHelpLinkProvider"/> for details.
    /// </remarks>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ITopicHelpLinkProviderExtension
    {
        /// <summary>
        /// Returns a <see cref="ITopicHelpLinkProvider"/> that checks that the links it returns exist.
        /// </summary>
        /// <param name="topicHelpLinkProvider">
        /// The <see cref="ITopicHelpLinkProvider"/> to use.
        /// </param>
        [NotNull]
        public static ITopicHelpLinkProvider CheckLinks([NotNull] this ITopicHelpLinkProvider topicHelpLinkProvider)
        {
            // Null is rejected here, because the wrapper's constructor does not check its
            // argument.
            return new LinkCheckingTopicHelpLinkProvider(Always.PassThroughNonNull(topicHelpLinkProvider, nameof(topicHelpLinkProvider)));
        }
    }
}
