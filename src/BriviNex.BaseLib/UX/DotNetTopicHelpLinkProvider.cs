using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using static System.FormattableString;

namespace BriviNex.BaseLib.UX
{
    /// <summary>
    /// Provides help links for .NET types and members.
    /// </summary>
    /// <remarks>
    /// See <see cref="ITopicHelpLinkProvider"/> for more details.
    /// </remarks>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DotNetTopicHelpLinkProvider : ITopicHelpLinkProvider
    {
        /// <summary>
        /// A singleton instance of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly DotNetTopicHelpLinkProvider Instance = new DotNetTopicHelpLinkProvider();

        /// <summary>
        /// For a .NET topic name and culture, finds URI(s) of external help files.
        /// </summary>
        [NotNull]
        public IEnumerable<string> FindHelpLinks(string topicName, string cultureName)
        {
            // Both arguments must be non-null. An empty culture name still produces a URL, with an
            // empty path segment.
            Always.RequiresNotNull(topicName, nameof(topicName));
            Always.RequiresNotNull(cultureName, nameof(cultureName));

            // Exactly one link is returned, and it is never checked for existence. The culture is
            // lowercased, and both parts are escaped as URI data. For example, "en-US" and
            // "System.String" give .../en-us/dotnet/api/System.String.
            return EnumerableUtilities.One(Invariant(
                $"https://docs.microsoft.com/{Uri.EscapeDataString(cultureName.ToLowerInvariant())}/dotnet/api/{Uri.EscapeDataString(topicName)}"
                    ));
        }
    }
}
