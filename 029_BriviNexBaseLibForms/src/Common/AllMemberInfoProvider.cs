/*
 * Implements IMemberInfoProvider by asking one overridable hook, MayHaveAnyMembersType, for the
 * type whose members lie beneath a path. GetMembers lists that type's public members through
 * reflection, and IsIntermediate reports whether such a type exists. Because both go through the
 * same hook, a subclass that overrides only the hook keeps the two answers consistent. IsFinal
 * treats every path as final, so a path can be intermediate and final at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class AllMemberInfoProvider : IMemberInfoProvider
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public virtual IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
    {
        // The hook is asked once per call, and its result decides between reflection and an empty
        // list.
        Type type = this.MayHaveAnyMembersType(memberInfoPath);
        if (type != null)
            return type.GetMembers();

        // A missing type yields an empty sequence rather than null, which keeps the non-null
        // result promised by the interface.
        return Enumerable.Empty<MemberInfo>();
    }


    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public virtual bool IsIntermediate(MemberInfoPath memberInfoPath)
    {
        return (this.MayHaveAnyMembersType(memberInfoPath) != null);
    }


    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public virtual bool IsFinal(MemberInfoPath memberInfoPath)
    {
        return true;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [CanBeNull]
    protected virtual Type MayHaveAnyMembersType([NotNull] MemberInfoPath memberInfoPath)
    {
        // Overrides that do not call this base method skip this null check.
        ContractUtils.RequiresNotNull(memberInfoPath, "memberInfoPath");
        return default(Type);
    }
}

}
