// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Forms
// ReSharper restore CheckNamespace
{

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;


/// <summary>
/// Provides no members.
/// </summary>
internal class EmptyMemberInfoProvider: IMemberInfoProvider
{

// Interface implementation

public IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // No member is offered for any path.
    IEnumerable<MemberInfo> result = Enumerable.Empty<MemberInfo>();
    return result;
}


public bool IsIntermediate(MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // No path can be extended through this provider, so none counts as intermediate.
    bool result = false;
    return result;
}


public bool IsFinal(MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // Every path is final, so wherever a caller stands is where navigation stops.
    bool result = true;
    return result;
}

}

}
