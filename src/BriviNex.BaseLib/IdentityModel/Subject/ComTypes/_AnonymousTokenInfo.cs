using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.Subject.ComTypes
{
#region Documentation

/// <exclude/>
#endregion
[InterfaceKind(ComInterfaceKind.Object)]
[CLSCompliant(false)]
[ComVisible(true)]
[Guid("46F3C283-8B4C-408E-8CC9-F2AFA1F20C5C")]
[Description("An anonymous token info.")]
[MembersFrom(typeof(_TokenInfo))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _AnonymousTokenInfo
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
        // DisplayString carries DispId 0, so COM clients that read the object as a value get this
        // string; it is routed through ToString.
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
        // The getter is marked as never throwing and never null: a token info with no standard
        // name returns an empty string rather than null.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Null is accepted here, but an unrecognised name may raise ArgumentException, so callers
        // should not assign arbitrary text.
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
        // This URI is the key the token info collection files the token under; TokenProfiles gives
        // the values, and the anonymous profile is the empty string.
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

    #region Documentation
    /// <summary>
    /// Gets or sets a value indicating whether this token info is enabled.
    /// </summary>
    /// <value>
    /// <c>true</c> if this token info is enabled; otherwise, <c>false</c>.
    /// </value>
    #endregion
    [Category("Classification")]
    [DisplayName("Is Enabled")]
    [DefaultValue(true)]
    bool IsEnabled
    {
        // Defaults to true, so a fresh anonymous token info takes part in token selection until a
        // caller turns it off.
        [Description("Determines whether the anonymous token info is enabled.")]
        get;
        // Turning this off takes the anonymous token out of selection without deconfiguring it.
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets a value indicating whether this token info is a null token info.
    /// </summary>
    /// <value>
    /// <c>true</c> if this object is a null token info; otherwise, <c>false</c>.
    /// </value>
    #endregion
    bool IsNull { [Description("Determines whether this anonymous token info is a null token info.")] get; }

} // _AnonymousTokenInfo
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
