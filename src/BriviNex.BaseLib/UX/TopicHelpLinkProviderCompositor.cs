using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.UX
{
    /// <summary>
    /// A node that finds help links to a topic compositing all specified help link providers.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TopicHelpLinkProviderCompositor : InterfaceCompositorBase<ITopicHelpLinkProvider>, ITopicHelpLinkProvider
    {
        /// <summary>
        /// For a .NET topic name and culture, finds URI(s) of external help files.
        /// </summary>
        public IEnumerable<string> FindHelpLinks(string topicName, string cultureName)
        {
            // Arguments are checked here, before the lazy SelectMany, so a null fails at the call
            // rather than on first enumeration.
            Always.RequiresNotNull(topicName, nameof(topicName));
            Always.RequiresNotNull(cultureName, nameof(cultureName));

            // Links are concatenated in provider order. Duplicates returned by several providers
            // are kept.
            return Interfaces.SelectMany(provider => provider.FindHelpLinks(topicName, cultureName));
        }
    }
}
