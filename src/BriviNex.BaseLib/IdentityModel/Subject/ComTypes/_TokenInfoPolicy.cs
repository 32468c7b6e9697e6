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
[Guid("3CCB0358-3F81-4A3F-9EA5-0BE74B41F28E")]
[Description("Token info policy.")]
[MembersFrom(typeof(_Info))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _TokenInfoPolicy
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
// _TokenInfoPolicy
//
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets or sets the security policy URI.
    /// </summary>
    /// <value>
    /// The security policy URI.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string SecurityPolicyUriString
    {
        // Null is accepted on set, but the getter never returns null, so null is stored in some
        // non-null form.
        [Description("URI string of the security policy.")]
        get;
        [CanBeNull]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the name of the service principal.
    /// </summary>
    /// <value>
    /// The name of the service principal.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string ServicePrincipalName
    {
        // The service principal name matters for Kerberos tokens; the getter never returns null
        // even when it was set to null.
        [Description("The name of the service principal.")]
        get;
        [CanBeNull]
        set;
    }

    #region Documentation
    /// <summary>
    /// Gets or sets the token profile URI string.
    /// </summary>
    /// <value>
    /// The token profile URI string.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string TokenProfileUriString
    {
        // A token info checks whether it is applicable by comparing its own profile URI with this
        // one; the getter never yields null.
        [Description("The URI string of a token profile of this token info.")]
        get;
        [CanBeNull]
        set;
    }

} // _TokenInfoPolicy
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
