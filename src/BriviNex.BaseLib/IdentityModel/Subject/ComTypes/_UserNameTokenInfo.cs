using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.Subject.ComTypes
{
#region Documentation

/// <exclude/>
#endregion
[InterfaceKind(ComInterfaceKind.Object)]
[CLSCompliant(false)]
[ComVisible(true)]
[Guid("1EF84C5C-9F88-4A8D-A1C4-8FEED34A6A78")]
[Description("A username token info (with optional password).")]
[MembersFrom(typeof(_TokenInfo))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UserNameTokenInfo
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
        // DispId 0 default member, routed through ToString.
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
        // Returns an empty string, not null, when no standard name applies.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Null is accepted; an unrecognised name can raise ArgumentException.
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
        // The username profile URI from TokenProfiles, which is this token's key in the
        // collection.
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
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    bool IsApplicable([NotNull] object tokenInfoPolicy);

//
//
// _UserNameTokenInfo
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets a value indicating whether this <see cref="_UserNameTokenInfo"/> is a null token info.
    /// </summary>
    /// <value>
    /// <c>true</c> if this object is a null token info; otherwise, <c>false</c>.
    /// </value>
    #endregion
    bool IsNull { [Description("Determines whether this user name token info is a null token info.")] get; }

    #region Documentation
    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    /// <value>
    /// The password.
    /// </value>
    #endregion
    [NotNull]
    string Password
    {
        // Never null; an unset password reads as an empty string.
        [Description("Gets or sets the password.")]
        get;
        // This overlaps UserInfo, so setting it also changes the text after the colon in UserInfo.
        [CanBeNull]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the user info (username and, if included, password.
    /// </summary>
    /// <value>
    /// The user info.
    /// </value>
    #endregion
    [NotNull]
    string UserInfo
    {
        // Takes the form user or user:password; for example "op:pw" sets UserName to "op" and
        // Password to "pw".
        [Description("Username, and an optional password preceded by a colon (:).")]
        get;
        // Assigning here sets UserName and Password together; null is allowed, and the getter
        // never returns null.
        [CanBeNull]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the username.
    /// </summary>
    /// <value>
    /// The username.
    /// </value>
    #endregion
    [NotNull]
    string UserName
    {
        [Description("Gets or sets the username.")]
        get;
        // Also changes the part of UserInfo before the colon.
        [CanBeNull]
        set;
    }

} // _UserNameTokenInfo
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
