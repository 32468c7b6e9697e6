using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides basic information about a member and whether the member is extension member (of a static class).
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ExtendedMemberInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedMemberInfo" /> class.
        /// </summary>
        /// <param name="member"><para>
        /// A <see cref="MemberInfo" /> value; the member for which the cache exists.
        /// </para></param>
        /// <param name="isExtension"><para>
        /// A <see langword="Boolean" /> value specifying whether the member is extension member
        /// (of a static class).
        /// </para></param>
        public ExtendedMemberInfo([NotNull] MemberInfo member, bool isExtension)
        {
            // A null member is rejected, since the member is the only thing this object describes.
            ContractUtils.RequiresNotNull(member, nameof(member));
        }

        #endregion

        /// <summary>
        /// Specifies the member.
        /// </summary>
        /// <value><para>
        /// A <see cref="MemberInfo" /> value; the member for which the cache exists.
        /// </para></value>
        [NotNull]
        public MemberInfo Member { get; private set; }

        /// <summary>
        /// Specifies whether the member is extension member (of a static class).
        /// </summary>
        /// <value><para>
        /// A <see langword="Boolean" /> value specifying whether the member is extension member
        /// (of a static class).
        /// </para></value>
        public bool IsExtension { get; private set; }

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Member is set only in the constructor, so it stays non-null for the object's life.
            Contract.Invariant(Member != null);
        }
    }
}
