using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Common
{

#pragma warning disable CA1710  // As we have many enumerable types, we do not want this type being confused with them
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
#pragma warning restore CA1710

[System.Runtime.InteropServices.ComVisible(false)]

// Represents a sequence of member infos.
// Multiple levels of member info construct a path, as in a reference path.
// For example: [0] A .NET property, [1] .NET type info, [2] .NET property, [3] a property info, etc.,
// and not just standard reference path (that uses just the name of the member of the container).
public partial class MemberInfoPath : IEnumerable<MemberInfo>
{
    // An empty instance
    [NotNull]
    // ReSharper disable once RedundantNameQualifier
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    public static readonly MemberInfoPath Empty = new MemberInfoPath(Enumerable.Empty<MemberInfo>());

    [NotNull]
    private readonly IEnumerable<MemberInfo> _memberInfoPath;


    [CanBeNull]
    public MemberInfo MemberInfo
    {
        // Null when the path has no elements, as for Empty; otherwise the last element is the
        // member the path points at.
        get { return _memberInfoPath.LastOrDefault(); }
    }


    public bool IsEmpty
    {
        // True for Empty. Any() only has to look at the first element.
        get { return !_memberInfoPath.Any(); }
    }

    [NotNull]
    public MemberInfoPath ParentMemberInfoPath
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<MemberInfoPath>();
            return
                /* Usually non-null, except when contracts are inoperative. */
                default(MemberInfoPath);
        }
    }



    public IEnumerator<MemberInfo> GetEnumerator()
    {
        return _memberInfoPath.GetEnumerator();
    }


    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }


    protected bool Equals([NotNull] MemberInfoPath other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return default(bool);
    }


    public override int GetHashCode()
    {
        // Computed over the elements rather than the instance reference, so separate instances
        // holding the same members can hash alike.
        return _memberInfoPath.HashCodeOfElements();
    }


    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId="0#")]
    public override bool Equals(object obj)
    {
        // The same instance is always equal to itself, Empty included, without comparing elements.
        if (ReferenceEquals(this, obj))
            return true;

        // Null or a different type yields false before the typed Equals is reached, because that
        // overload requires a non-null argument.
        MemberInfoPath otherMemberInfoPath = obj as MemberInfoPath;
        return (otherMemberInfoPath != null && this.Equals(otherMemberInfoPath));
    }


    public override string ToString()
    {
        // Only member names are kept. Declaring type and member kind are dropped, so two paths
        // with the same names print identically.
        List<string> names = _memberInfoPath.Select(memberInfo => memberInfo.Name).ToList();
        return ElementPath.PathFromElements(names);
    }




}

}
