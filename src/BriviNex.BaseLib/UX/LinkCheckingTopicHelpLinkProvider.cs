using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Internal;

namespace BriviNex.BaseLib.UX
{
    /// <summary>
    /// A topic help link provider that only returns those links of an inner provider that exist.
    /// </summary>
    [CLSCompliant(true)]
    internal class LinkCheckingTopicHelpLinkProvider : ITopicHelpLinkProvider
    {
        /// <summary>
        /// The inner <b>ITopicHelpLinkProvider</b>.
        /// </summary>
        [NotNull]
        private readonly ITopicHelpLinkProvider _innerTopicHelpLinkProvider;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerTopicHelpLinkProvider">
        /// The inner <b>ITopicHelpLinkProvider</b> to use.
        /// </param>
        public LinkCheckingTopicHelpLinkProvider([NotNull] ITopicHelpLinkProvider innerTopicHelpLinkProvider)
        {
            // The inner provider is stored without a null check. The CheckLinks extension performs
            // that check before constructing this class.
            _innerTopicHelpLinkProvider = innerTopicHelpLinkProvider;
        }

        /// <summary>
        /// For a .NET topic name and culture, finds URI(s) of external help files.
        /// </summary>
        public IEnumerable<string> FindHelpLinks(string topicName, string cultureName)
        {
            // The filter is lazy. Each existence check runs only when the result is enumerated,
            // and runs again on every enumeration.
            return _innerTopicHelpLinkProvider.FindHelpLinks(topicName, cultureName).Where(WebUtilities.RemoteFileExists);
        }
    }
}
