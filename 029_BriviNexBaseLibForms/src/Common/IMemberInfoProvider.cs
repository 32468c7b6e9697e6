using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Common
{

// Provides [reflection] member infos based on a member info path.
[ContractClass(typeof(IMemberInfoProviderContract))]
internal interface IMemberInfoProvider
{
    // Retrieves the members on this level.
    [NotNull]
    IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath);

    // Tests whether the supplied member info path is intermediate
    // (contains more information to disambiguate than what is retrievable from the last member info).
    bool IsIntermediate([NotNull] MemberInfoPath memberInfoPath);

    // Tests whether the supplied member info path is final
    // (contains all necessary information to disambiguate and locate arbitrary element).
    bool IsFinal([NotNull] MemberInfoPath memberInfoPath);

}


// Specifies contracts for interface IMemberInfoProvider
[ContractClassFor(typeof(IMemberInfoProvider))]
internal abstract class IMemberInfoProviderContract : IMemberInfoProvider
{
    /// <summary>
    /// Every implementation must accept only non-null paths and return a non-null sequence, which
    /// may be empty.
    /// </summary>
    public IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
    {
        ContractUtils.RequiresNotNull(memberInfoPath, "memberInfoPath");
        ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();
        return
            /* Usually non-null, except when contracts are inoperative. */
            default(IEnumerable<MemberInfo>);
    }


    /// <summary>
    /// Intermediate and final are independent tests, so a path can be both. AllMemberInfoProvider
    /// treats every path as final.
    /// </summary>
    public bool IsIntermediate(MemberInfoPath memberInfoPath)
    {
        ContractUtils.RequiresNotNull(memberInfoPath, "memberInfoPath");
        return default(bool);
    }


    /// <summary>
    /// Only the argument is constrained. The answer is left to each implementation, and
    /// EmptyMemberInfoProvider always answers true.
    /// </summary>
    public bool IsFinal(MemberInfoPath memberInfoPath)
    {
        ContractUtils.RequiresNotNull(memberInfoPath, "memberInfoPath");
        return default(bool);
    }
}

}
