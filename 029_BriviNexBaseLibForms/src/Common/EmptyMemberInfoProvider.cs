/*
 * Implements IMemberInfoProvider for a path with nothing below it: there are no members, it is
 * never intermediate and it is always final, whatever path is passed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace BriviNex.BaseLib.Forms.Common
{

internal class EmptyMemberInfoProvider : IMemberInfoProvider
{
    public IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
    {
        return Enumerable.Empty<MemberInfo>();
    }


    public bool IsIntermediate(MemberInfoPath memberInfoPath)
    {
        return false;
    }


    public bool IsFinal(MemberInfoPath memberInfoPath)
    {
        return true;
    }
}

}
