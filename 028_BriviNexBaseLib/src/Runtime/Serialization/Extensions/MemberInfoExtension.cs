using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions
{
#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

/// <summary>
/// Provides extension methods that work on the <see cref="MemberInfo"/> class (and its children),
/// focusing on the serialization.
/// </summary>
[ComVisible(false)]
public static class MemberInfoExtension
{
    /// <summary>
    /// Indicates whether the member is serialized.
    /// </summary>
    /// <param name="memberInfo">The <see cref="MemberInfo"/> to get the information on.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool IsSerialized
    (
        [NotNull] this MemberInfo memberInfo
    )
    {
        ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

        // Only NonSerializedAttribute placed directly on this member counts, since inherit is
        // false.
        object[] nonSerializedAttributes = memberInfo.GetCustomAttributes(typeof(NonSerializedAttribute), false);
        // Members marked NonSerialized are left out by the runtime formatters.
        return (nonSerializedAttributes.Length == 0);
    }
}

}
