using System;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Empty member info provider (not to be confused with <see cref="MemberInfoPath.Empty"/>).
    /// </summary>
    internal class EmptyMemberInfoProvider : IMemberInfoProvider
    {
        /// <summary>
        /// Provides a list of children member info objects for given member info path.
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Sequence of member info objects.</returns>
        [NotNull]
        public IEnumerable<MemberInfo> GetMembers(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // No path has children here, whatever member it ends in.
            return Array.Empty<MemberInfo>();
        }

        /// <summary>
        /// Whether given member info path is intermediate (has any children).
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Whether intermediate.</returns>
        public bool IsIntermediate(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // Kept consistent with GetMembers: a node with no members is never shown as
            // expandable.
            return false;
        }

        /// <summary>
        /// Whether this object is final (has no more member infos).
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Whether is final member info.</returns>
        /// <remarks>
        /// 	<para>A final member info path means that it makes no sense to insert additional
        /// member information into the path; in this case, an instance of a subsequent editor
        /// may be inserted.</para>
        /// </remarks>
        public bool IsFinal(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // Every path is final, so an editor may always be inserted at any node.
            return true;
        }
    }
}
