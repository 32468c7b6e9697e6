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
[Guid("540EFA45-46A8-4731-BB08-77012A0BE794")]
[Description("Specifies user's identity info, using one or more token infos, such as anonymous, username, Kerberos, or X.509 certificate.")]
[MembersFrom(typeof(_Parameters))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UserIdentityInfo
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
        // DispId 0 default member, implemented through ToString.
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
// ALIASING
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets or sets the name of the alias.
    /// </summary>
    /// <returns>The name of the alias.</returns>
    #endregion
    [NotNull]
    string AliasName
    {
        // An empty string, never null, means the object is not aliased; IsAliased follows from
        // this value.
        [Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
        get;
        // Setting null clears the alias the same way an empty string does, as far as the non-null
        // getter shows.
        [CanBeNull]
        set;
    }

    #region Documentation
    /// <summary>
    /// Determines whether this instance is aliased.
    /// </summary>
    /// <returns>
    /// true if this instance is aliased; otherwise, false.
    /// </returns>
    #endregion
    bool IsAliased { [Description("Determines whether this object is aliased.")] get; }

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
        // Never throws; empty means no standard name applies.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // An unknown standard name can raise ArgumentException.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

//
//
// _UserIdentityInfo
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets or sets the anonymous token info.
    /// </summary>
    /// <value>
    /// The anonymous token info.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    AnonymousTokenInfo AnonymousTokenInfo
    {
        // The property always holds an instance; to disable anonymous use, change the token's own
        // state and do not clear the property.
        [Description("An anonymous token info.")]
        [ThrowsNothing]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets the count of configured token infos in this instance.
    /// </summary>
    /// <value>
    /// The count of configured token infos in this instance.
    /// </value>
    #endregion
    int ConfiguredTokenInfoCount
    {
        // Counts only token infos whose IsConfigured is true, so it ranges from 0 to the number of
        // token kinds.
        [Description("The number of configured token infos in this user identity info.")]
        [ThrowsNothing]
        get;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the Kerberos token info.
    /// </summary>
    /// <value>
    /// The Kerberos token info.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    KerberosTokenInfo KerberosTokenInfo
    {
        // Cannot be set to null; call Deconfigure on the token to reset it.
        [Description("A Kerberos (issued) token info.")]
        [ThrowsNothing]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets a collection of token infos holding the individual token infos.
    /// </summary>
    /// <value>
    /// The collection of token infos holding the individual token infos.
    /// </value>
    #endregion
    [ItemNotNull]
    [NotNull]
    TokenInfoCollection TokenInfos
    {
        // The collection is read-only as a property, and its items are never null.
        [Description("A collection of token infos (TokenInfo) for this user identity info.")]
        [ThrowsNothing]
        get;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the username token info.
    /// </summary>
    /// <value>
    /// The username token info.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UserNameTokenInfo UserNameTokenInfo
    {
        // Null assignment raises ArgumentNullException; the getter never throws.
        [Description("A username token info (with optional password).")]
        [ThrowsNothing]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the X509 certificate token info.
    /// </summary>
    /// <value>
    /// The X509 certificate token info.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    X509CertificateTokenInfo X509CertificateTokenInfo
    {
        // Same rule as the other token properties: always non-null, and the setter rejects null.
        [Description("A token info represented by an X.509 certificate.")]
        [ThrowsNothing]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    // Methods

    #region Documentation
    /// <summary>
    /// Defaults this instance to the given parameter combination.
    /// </summary>
    /// <param name="other">The parameter combination to use defaults from.</param>
    /// <returns>Reference to this instance after the operation has completed.</returns>
    #endregion
    [Description("Defaults this user identity info to other. Modifies this user identity info.")]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    UserIdentityInfo DefaultTo([NotNull] object other);

    #region Documentation
    /// <summary>
    /// Overrides the parameters of this instance by the given parameter combination.
    /// </summary>
    /// <param name="other">The parameter combination to override values by.</param>
    /// <returns>Reference to this instance after the operation has completed.</returns>
    #endregion
    [Description("Overrides this user identity info by other. Modifies this user identity info.")]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    UserIdentityInfo OverrideBy([NotNull] object other);

} // _UserIdentityInfo
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
