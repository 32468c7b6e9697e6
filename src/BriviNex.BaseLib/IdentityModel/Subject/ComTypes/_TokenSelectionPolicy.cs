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
[Guid("BDE1B622-5CB3-4FC9-8BB2-E08D7D69DA1A")]
[Description("Determines how the client chooses the user identity for communication with the server.")]
[MembersFrom(typeof(_Parameters))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _TokenSelectionPolicy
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
        // DispId 0: this string is the value COM scripts see when they use the policy object
        // directly.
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
        // Unlike the token infos, this setter declares no ArgumentException; null is allowed, and
        // an empty getter result means there is no standard name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

} // _TokenSelectionPolicy
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
