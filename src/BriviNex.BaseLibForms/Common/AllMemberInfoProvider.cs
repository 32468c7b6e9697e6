using System;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// All member info provider.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class AllMemberInfoProvider : IMemberInfoProvider
    {
        /// <summary>
        /// Provides a list of children member info objects for given member info path.
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Sequence of member info objects.</returns>
        [NotNull]
        public virtual IEnumerable<MemberInfo> GetMembers(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // Only the last member of the path decides the children; the earlier members are not
            // consulted.
            Type mayHaveAnyMembersType = MayHaveAnyMembersType(memberInfoPath);
            if (mayHaveAnyMembersType != null)
                return mayHaveAnyMembersType.GetMembers();

            // Null from MayHaveAnyMembersType means a leaf, an unreadable property or a type not
            // examined, and all give no children.
            return Array.Empty<MemberInfo>();
        }

        /// <summary>
        /// Whether given member info path is intermediate (has any children).
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Whether intermediate.</returns>
        public virtual bool IsIntermediate(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // Uses the same test as GetMembers so expandability matches whether children can be
            // listed; a class with no public members still counts as intermediate.
            return MayHaveAnyMembersType(memberInfoPath) != null;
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
        public virtual bool IsFinal(
            [NotNull]MemberInfoPath memberInfoPath
        )
        {
            return true;
        }

        /// <summary>
        /// Returns a type that can be examined for any members.
        /// </summary>
        /// <param name="memberInfoPath">Member info path.</param>
        /// <returns>Type that can be examined for any members.</returns>
        [CanBeNull]
        protected virtual Type MayHaveAnyMembersType(
            [NotNull] MemberInfoPath memberInfoPath
        )
        {
            // The empty path has no member, so the root itself yields no type.
            MemberInfo memberInfo = memberInfoPath.MemberInfo;
            if (memberInfo == null)
                return null;
            Type returnedType = null;
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                // Fields and methods are taken by their returned type; other member kinds such as
                // events or nested types leave returnedType null.
                case MemberTypes.Method:
                    returnedType = memberInfo.GetReturnedType();
                    break;
                case MemberTypes.Property:
                    var propertyInfo = memberInfo as PropertyInfo;
                    // A property without a public getter gives null, since its value cannot be
                    // read to walk further.
                    if (propertyInfo?.GetGetMethod() == null)
                        return null;
                    returnedType = memberInfo.GetReturnedType();
                    break;
            }
            if (returnedType != null)
            {
                // Only classes and structs are offered for expansion; interfaces and other
                // non-class types end the branch.
                if (returnedType.IsClass || returnedType.IsStruct())
                    return returnedType;
            }
            return null;
        }
    }
}
