/*
 * Declares the IUnknown-based COM interface for parameters that set certificate security
 * statically: queries that supply local certificates, the policy for accepting remote
 * certificates, and an optional standard name for the combination. The object members are
 * redeclared so COM clients can call them, and a default display property and Clone round out the
 * contract.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Security.ComTypes;

[ComVisible(true)]
[Guid("CA858C71-E5D3-467B-89D5-0D2D01C808BF")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_Parameters))]
[Description("Contains parameters that define the certificate security statically.")]
[CLSCompliant(false)]
public interface _StaticCertificateSecurityParameters
{
    /// <summary>
    /// Redeclared with new so these object members appear on the COM interface; an implementing
    /// class's public ToString, Equals, GetHashCode and GetType satisfy them.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();
    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object? obj);
    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();
    [ThrowsNothing]
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    new Type GetType();
    /// <summary>
    /// DispId 0 makes this the COM default member, so automation clients that read the object as a
    /// value receive this string.
    /// </summary>
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    [DispId(0)]
    string DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    /// <summary>
    /// The setter is annotated to accept null and may throw ArgumentException, while the getter is
    /// annotated non-null and returns an empty string when the combination has no standard name.
    /// </summary>
    [NotNull]
    string StandardName { [ThrowsNothing][Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [Throws(typeof(ArgumentException))][CanBeNull] set; }
    [NotNull]
    [ItemNotNull]
    CertificateQueryCollection LocalCertificateQueries { [Description("Specifies queries for supplying local certificates.")] get; set; }
    [NotNull]
    CertificateAcceptancePolicy RemoteCertificateAcceptancePolicy { [Description("Specifies criteria for accepting remote certificates.")] get; set; }
}
