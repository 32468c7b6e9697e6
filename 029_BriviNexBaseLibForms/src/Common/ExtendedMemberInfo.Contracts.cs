#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Common
{
    using System.Reflection;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Represents a <see cref="MemberInfo"/> with additional information.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ExtendedMemberInfo
    {
        #region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public ExtendedMemberInfo([NotNull] MemberInfo member, bool isExtension)
        {
            ContractUtils.RequiresNotNull(member, "member");
        }

        #endregion

        #region Public Properties

        [NotNull]
        public MemberInfo Member { get; private set; }

        public bool IsExtension { get; private set; }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Member != null);
        }

        #endregion

    } // class ExtendedMemberInfo
}
#endif
