/*
 * Wraps a reflection MemberInfo together with a flag marking whether it is an extension member.
 * Both properties have private setters, and Code Contracts require the member to be non-null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class ExtendedMemberInfo

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ExtendedMemberInfo
    {
        [NotNull]
        private MemberInfo _member;
        /// <summary>
        /// MemberInfo object.
        /// </summary>
        [NotNull]
        public MemberInfo Member
        {
            get
            {
                Contract.Ensures(_member != null);
                return _member;
            }
            private set
            {
                Contract.Requires(value != null);
                _member = value;
            }
        }


        private bool _isExtension;
        public bool IsExtension
        {
            get { return _isExtension; }
            private set { _isExtension = value; }
        }

        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // Checked after each public member by the Code Contracts rewriter, together with the
            // Requires in the Member setter.
            Contract.Invariant(_member != null);
        }
    }

    #endregion
}
