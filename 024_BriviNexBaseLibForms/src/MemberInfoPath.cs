// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Forms
// ReSharper restore CheckNamespace
{

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;


/// <summary>
/// Represents a path to a member (relative in general), such as would be used to define a testing element,
/// a data element (field) setting/getting expression or a measured element.
/// </summary>
/// <remarks>
/// This is basically a sub-path of a ElementPath.
/// </remarks>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
public class MemberInfoPath : IEnumerable<MemberInfo>
{

#region Fields
    
/// <summary>
/// The sequence is stored as given, not copied, so a lazy or mutable source is re-enumerated on
/// every access and the path changes if the source does.
/// </summary>
[NotNull]
private readonly IEnumerable<MemberInfo> _memberInfoPath;
    
#endregion Fields

#region Constructor
        
/// <summary>
/// Creates a member info path from a sequence of member infos.
/// </summary>
/// <param name="memberInfoPath">
/// Member info path.
/// </param>
public MemberInfoPath([NotNull] IEnumerable<MemberInfo> memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");
    Contract.Requires(Contract.ForAll(memberInfoPath, memberInfo => memberInfo != null));

    _memberInfoPath = memberInfoPath;
}

#endregion
        
#region Public Properties

/// <summary>
/// Member info.
/// </summary>
[CanBeNull]
public MemberInfo MemberInfo
{
    // Null when the path is empty; otherwise the last member, which is the one the path points at.
    get { return _memberInfoPath.LastOrDefault(); }
}


/// <summary>
/// True if the path has no elements. An empty path may be the only valid path on one memberInfoProvider but not on another.
/// </summary>
public bool IsEmpty
{
    get { return !(_memberInfoPath.Any()); }
}

/// <summary>
/// Parent memberInfoPath.
/// </summary>
[NotNull]
public MemberInfoPath ParentMemberInfoPath
{
    get
    {
        // Count minus one is the parent length; a path of one or zero members gives zero or less,
        // so both map to Empty.
        var count = _memberInfoPath.Count() - 1;
        if (count <= 0)
            return Empty;
        // Take is lazy, so the parent path still reads from this path's sequence.
        return new MemberInfoPath(_memberInfoPath.Take(count));
    }
}

#endregion

#region Public Methods

/// <summary>
/// Returns an enumerator that iterates through the collection.
/// </summary>
/// <returns>A IEnumerator that can be used to iterate through the collection.</returns>
public IEnumerator<MemberInfo> GetEnumerator()
{
    return _memberInfoPath.GetEnumerator();
}


/// <summary>
/// Returns an enumerator that iterates through the collection.
/// </summary>
/// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
IEnumerator IEnumerable.GetEnumerator()
{
    return GetEnumerator();
}


/// <summary>
/// Splits a string path to an array of member names.
/// </summary>
/// <param name="memberPath">
/// String member path.
/// </param>
/// <returns>
/// Array of member names.
/// </returns>
[NotNull]
public static string[] SplitToMemberName([LocalizationRequired(false), CanBeNull] string memberPath)
{
    // Null and empty both yield an empty array, so they split the same way as a path with no
    // members.
    if (string.IsNullOrEmpty(memberPath))
        return new string[0];
    else
        return BriviNex.BaseLib.ComponentModel.ElementPath.ElementsFromPath(memberPath).ToArray();
}


// ReSharper disable SuggestBaseTypeForParameter
protected bool Equals([NotNull] MemberInfoPath other)
// ReSharper restore SuggestBaseTypeForParameter
{
    Contract.Requires<ArgumentNullException>(other != null, "other");

    // Each ElementAt call may walk the sequence from the start, so comparing paths that are not
    // lists costs quadratic time in their length.
    var count = _memberInfoPath.Count();
    if (count != other.Count())
        return false;
    for (int i = 0; i < count; i++)
        {
        // Members are compared one by one with object.Equals, so both paths must hold the same
        // members in the same order.
        if (!Equals(_memberInfoPath.ElementAt(i), other.ElementAt(i)))
            return false;
        }
    return true;
}


public override int GetHashCode()
{
    // The hash is built from the elements so that paths equal by Equals also hash alike.
    return _memberInfoPath.HashCodeOfElements();
}


public override bool Equals([CanBeNull] object obj)
{
    if (ReferenceEquals(this, obj))
        return true;
    var other = obj as MemberInfoPath;
    if (other == null)
        return false;
    // The cast above has already excluded null and other types, so the typed comparison's
    // precondition holds.
    return Equals(other);
}


public override string ToString()
{
    // Only member names go into the text, so two paths through different types with the same names
    // print alike.
    var segments = _memberInfoPath.Select(memberInfo => memberInfo.Name).ToList();
    return BriviNex.BaseLib.ComponentModel.ElementPath.PathFromElements(segments);
}

#endregion Public Methods

#region Public Static Finals

/// <summary>
/// Empty member info path.
/// </summary>
[NotNull]
[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
public static readonly MemberInfoPath Empty = new MemberInfoPath(Enumerable.Empty<MemberInfo>());

#endregion Public Static Finals

}

}
