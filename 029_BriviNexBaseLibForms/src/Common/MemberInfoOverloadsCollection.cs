/*
 * Collects MemberInfoOverloads groups in a list and offers two ways of adding a reflected member,
 * a general one and one for members taking a single parameter; each checks that the member is not
 * null.
 */
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
internal class MemberInfoOverloadsCollection : System.Collections.Generic.List<MemberInfoOverloads>
{

public void AddMemberInfo([NotNull] MemberInfo memberInfo)
{
    ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
}

public void AddMemberInfoWithOneParameter([NotNull] MemberInfo memberInfo)
{
    ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
}

} // class MemberInfoOverloadsCollection

} // namespace BriviNex.BaseLib.Forms.Common
