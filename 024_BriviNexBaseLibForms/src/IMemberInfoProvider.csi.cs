using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Provides the <see cref="MemberInfo"/> information to be used in presenting a set of members
    /// on a path.
    /// </summary>
    [ComVisible(false)]
    public interface IMemberInfoProvider
    {
        /// <summary>
        /// Gets the members that need to be presented.
        /// </summary>
        /// <param name="memberInfoPath">The member information path representing an object that the member(s)
        /// should be presented for.</param>
        /// <returns>
        /// The member information for the members that should be presented.
        /// If none, returns empty sequence.
        /// </returns>
        [NotNull]
        IEnumerable<MemberInfo> GetMembers([NotNull] MemberInfoPath memberInfoPath);

        /// <summary>
        /// Determines whether the specified member information path identifies an intermediate node,
        /// i.e. a node for which the next level should be also presented.
        /// </summary>
        /// <param name="memberInfoPath">The member information path representing an object that the member(s)
        /// belong to.</param>
        /// <returns>
        /// <c>true</c> if the specified member information path identifies an intermediate node, otherwise
        /// <c>false</c>.
        /// </returns>
        bool IsIntermediate([NotNull] MemberInfoPath memberInfoPath);

        /// <summary>
        /// Determines whether the specified member information path identifies a final node, i.e. a node
        /// that does not lead to presenting further levels of member information.
        /// </summary>
        /// <param name="memberInfoPath">The member information path representing an object that the member belongs to.</param>
        /// <returns>
        /// <c>true</c> if the specified member information path identifies a final node, otherwise
        /// <c>false</c>.
        /// </returns>
        bool IsFinal([NotNull] MemberInfoPath memberInfoPath);
    }
}
