// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Forms
// ReSharper restore CheckNamespace
{

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;


/// <summary>
/// Provides any member (using reflection) promiscuously.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class AllMemberInfoProvider: IMemberInfoProvider
{

// Interface implementation

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public virtual IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
{
    // A null path is rejected with ArgumentNullException before any reflection is done.
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // Members are listed only when the last member of the path leads to a class or struct type;
    // every other case yields an empty sequence, never null.
    var memberType = MayHaveAnyMembersType(memberInfoPath);
    IEnumerable<MemberInfo> result;
    // Type.GetMembers with no binding flags returns the public members of that type.
    if (memberType != null)
        result = memberType.GetMembers();
    else
        result = Enumerable.Empty<MemberInfo>();
    return result;
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public virtual bool IsIntermediate(MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");
    // Uses the same test as GetMembers, so a path is intermediate exactly when GetMembers can look
    // into a type for it.
    bool result = MayHaveAnyMembersType(memberInfoPath) != null;
    return result;
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public virtual bool IsFinal(MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // Every path counts as final here, so a path can be intermediate and final at once.
    var result = true;
    return result;
}


// Helper methods

[CanBeNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
protected virtual Type MayHaveAnyMembersType([NotNull] MemberInfoPath memberInfoPath)
{
    Contract.Requires<ArgumentNullException>(memberInfoPath != null, "memberInfoPath");

    // The last element of the path; an empty path gives null, and so no type.
    var memberInfo = memberInfoPath.MemberInfo;
    if (memberInfo == null)
        return null;
    Type returnedType = null;
    // Member kinds other than field, method and property, such as events or constructors, leave
    // returnedType null and end in a null result.
    switch (memberInfo.MemberType)
        {
        case MemberTypes.Field:
        case MemberTypes.Method:
            returnedType = memberInfo.GetReturnedType();
            break;
        case MemberTypes.Property:
            var propertyInfo = memberInfo as PropertyInfo;
            if (propertyInfo == null)
                return null;
            // A property with no public getter cannot be read through, so it ends the path.
            if (propertyInfo.GetGetMethod() == null)
                return null;
            returnedType = memberInfo.GetReturnedType();
            break;
        }
    if (returnedType != null)
        {
        // For example, a property of type string yields typeof(string), because string is a class.
        if (returnedType.IsClass || returnedType.IsStruct())
            return returnedType;
        }
    return null;
}

}

}
