using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Holds information about a member, optionally describing whether it is an extension method.
    /// </summary>
    internal class ExtendedMemberInfo
    {
        /// <summary>
        /// Member is fixed at construction, and IsExtension is only set here.
        /// </summary>
        public ExtendedMemberInfo([NotNull] MemberInfo member, bool isExtension)
        {
            Member = member;
            IsExtension = isExtension;
        }

        [NotNull]
        public MemberInfo Member { get; }

        public bool IsExtension { get; private set; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
