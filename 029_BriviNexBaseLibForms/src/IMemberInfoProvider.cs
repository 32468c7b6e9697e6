using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Interface for a handler of a member info path provider.
    /// </summary>
    [ContractClass(typeof(IMemberInfoProviderContract))]
    [ComVisible(false)]
    public interface IMemberInfoProvider
    {
        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <param name="memberInfoPath">The member information path.</param>
        /// <returns>
        /// Enumeration of members available at the given intermediate node.
        /// May be an empty enumeration if there are no members at all.
        /// </returns>
        [NotNull]
        IEnumerable<MemberInfo> GetMembers([NotNull] MemberInfoPath memberInfoPath);

        /// <summary>
        /// Determines whether the given path can lead somewhere.
        /// </summary>
        /// <param name="memberInfoPath">The member information path to determine with.</param>
        /// <returns>
        /// <see langword="true"/> if the path can lead somewhere, otherwise <see langword="false"/>.
        /// </returns>
        bool IsIntermediate([NotNull] MemberInfoPath memberInfoPath);

        /// <summary>
        /// Determines whether the member reached by the path is a valid value.
        /// </summary>
        /// <param name="memberInfoPath">The member information path to determine with.</param>
        /// <returns>
        /// <see langword="true"/> if the path denotes an object the class represented by this object can
        /// validly return; otherwise <see langword="false"/>.
        /// </returns>
        bool IsFinal([NotNull] MemberInfoPath memberInfoPath);
    }
}
