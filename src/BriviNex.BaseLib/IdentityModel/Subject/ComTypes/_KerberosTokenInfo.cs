using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.Subject.ComTypes
{
#region Documentation

/// <exclude/>
#endregion
[InterfaceKind(ComInterfaceKind.Object)]
[CLSCompliant(false)]
[ComVisible(true)]
[Guid("640E8379-8450-464B-9A92-4FA29CBDEB9A")]
[Description("A Kerberos (issued) token info.")]
[MembersFrom(typeof(_TokenInfo))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _KerberosTokenInfo
{

//
// IPropertyObjectMembers
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets the display string.
    /// </summary>
    /// <value>
    /// The display string.
    /// </value>
    #endregion
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for late-bound COM callers; its value comes from
        // ToString.
        [Description("The display string for the current object.")]
        get;
    }

    // Methods

    #region Documentation
    /// <summary>
    /// Gets the <see cref="T:System.String"/> representing this instance.
    /// </summary>
    /// <returns>
    /// The <see cref="T:System.String"/> representation of this instance.
    /// </returns>
    #endregion
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    #region Documentation
    /// <summary>
    /// Tests whether the current instance equals another object.
    /// </summary>
    /// <param name="obj">The object to be tested for equality.</param>
    /// <returns>
    /// True if this instance equals <paramref name="obj"/>; otherwise,
    /// False.
    /// </returns>
    #endregion
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    #region Documentation
    /// <summary>
    /// Gets the hash code for the current instance.
    /// </summary>
    /// <returns>
    /// Hash code for the current instance.
    /// </returns>
    #endregion
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    #region Documentation
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>
    /// The exact runtime Type of the current instance.
    /// </returns>
    #endregion
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

//
// IModifyable<>
//

    // Methods

    #region Documentation
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A clone of this instance.
    /// </returns>
    #endregion
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

//
//
// _Parameters
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets or sets the standard name.
    /// </summary>
    /// <returns>The standard name.</returns>
    #endregion
    [NotNull]
    string StandardName
    {
        // Never null and never throws; an empty string means the combination has no standard name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Null may be passed, but a name that is not recognised can raise ArgumentException.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

//
//
// _TokenInfo
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets a value indicating whether this token info represents an anonymous user token.
    /// </summary>
    /// <value>
    /// <c>true</c> if this token info represents an anonymous user token; otherwise, <c>false</c>.
    /// </value>
    #endregion
    bool IsAnonymous { [Description("Determines whether this token represents an anonymous user token.")] get; }

    #region Documentation
    /// <summary>
    /// Gets a value indicating whether this token info is configured.
    /// </summary>
    /// <value>
    /// <c>true</c> if this token info is configured; otherwise, <c>false</c>.
    /// </value>
    #endregion
    bool IsConfigured { [Description("Determines whether the token info is (sufficiently) configured.")] get; }

    #region Documentation
    /// <summary>
    /// Gets the token profile URI string.
    /// </summary>
    /// <value>
    /// The token profile URI string.
    /// </value>
    #endregion
    [DisplayName("Token Profile URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string TokenProfileUriString
    {
        // The Kerberos profile URI from TokenProfiles; the collection keys this token info by it.
        [Description("The URI string of a token profile of this token info.")]
        get;
    }

    // Methods

    #region Documentation
    /// <summary>
    /// Deconfigures this token info.
    /// </summary>
    #endregion
    [Description("Deconfigures the token info.")]
    void Deconfigure();

    #region Documentation
    /// <summary>
    /// Determines whether this token info can be used with a given token info policy.
    /// </summary>
    /// <param name="tokenInfoPolicy">Token info policy the applicability of which to ask about.</param>
    /// <returns>
    /// true if this token info can be used with a given token info policy; otherwise false.
    /// </returns>
    #endregion
    [Description("Determines whether this token info can be used with a given token info policy.")]
    bool IsApplicable([NotNull] object tokenInfoPolicy);

//
//
// _KerberosTokenInfo
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets a value indicating whether this Kerberos token info is a null token info.
    /// </summary>
    /// <value>
    /// <c>true</c> if this Kerberos object is a null token info; otherwise, <c>false</c>.
    /// </value>
    #endregion
    bool IsNull { [Description("Determines whether this Kerberos token info is a null token info.")] get; }

    #region Documentation
    /// <summary>
    /// Gets or sets the network security.
    /// </summary>
    /// <value>
    /// The network security.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    NetworkSecurity NetworkSecurity
    {
        // Null is rejected with ArgumentNullException, so a Kerberos token info always holds a
        // NetworkSecurity that stands for its identity.
        [Description("Security settings representing the identity of the token info.")]
        get;
        // A new NetworkSecurity changes the identity this token presents, which can change whether
        // IsConfigured is true.
        set;
    }

} // _KerberosTokenInfo
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
