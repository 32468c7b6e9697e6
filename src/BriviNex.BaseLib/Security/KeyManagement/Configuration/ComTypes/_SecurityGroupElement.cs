using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Security.KeyManagement.Configuration.ComTypes;

/// <summary>
/// Represents a security group element in the Security Key Service (SKS).
/// </summary>
[ComVisible(true)]
[Guid("6F34D674-87EF-48DE-8150-BB037FCCBB74")]
[CLSCompliant(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_Info))]
[Description("Represents a security group element in the Security Key Service (SKS).")]
public interface _SecurityGroupElement
{
#pragma warning disable 1591

    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    double KeyLifetime { [Description("The lifetime of a key in milliseconds.")] get; set; }

    long MaximumFutureKeyCount { [Description("The maximum number of future keys returned by the method GetSecurityKeys.")] get; set; }

    decimal MaximumFutureKeyCountDecimal { [Description("The maximum number of future keys returned by the method GetSecurityKeys, expressed in Decimal type.")] get; set; }

    double MaximumFutureKeyCountDouble { [Description("The maximum number of future keys returned by the method GetSecurityKeys, expressed in Double type.")] get; set; }

    long MaximumPastKeyCount { [Description("The maximum number of historical keys stored by the SKS.")] get; set; }

    decimal MaximumPastKeyCountDecimal { [Description("The maximum number of historical keys stored by the SKS, expressed in Decimal type.")] get; set; }

    double MaximumPastKeyCountDouble { [Description("The maximum number of historical keys stored by the SKS, expressed in Double type.")] get; set; }

    [NotNull]
    string SecurityGroupId { [Description("The identifier for the security group.")] get; [CanBeNull] set; }

    [NotNull]
    string SecurityPolicyUriString { [Description("The URI string of the security policy used for the security group.")] get; [CanBeNull] set; }

#pragma warning restore 1591
}
