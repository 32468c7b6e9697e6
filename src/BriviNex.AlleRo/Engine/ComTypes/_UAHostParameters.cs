using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
// ReSharper disable StringLiteralTypo

#pragma warning disable IDE0130 // Namespace does not match folder structure
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
#pragma warning restore IDE0130 // Namespace does not match folder structure
{

/// <summary>
/// Contains parameters that influence the behavior of the component on the host level.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description(@"Contains parameters that influence the behavior of the component on the host level.")]
[Guid(@"A2020BCE-F738-4956-8021-2D603850BBB1")]
[InterfaceKind(ComInterfaceKind.Custom)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAHostParameters
{
    #region Interface _Parameters

    #region Mirror of object

    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull, Description(@"Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the <see cref="Type"/> of the current instance.</summary>
    [CanBeNull][ThrowsNothing][Description(@"Gets the Type of the current instance.")]
    Type GetType();

    #endregion // Mirror of object

    /// <summary>Calls the <see cref="object.ToString">ToString</see> method of the underlying object.</summary>
    [CanBeNull][DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    [Description(@"The display string for the current object.")]
    string DisplayString { get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull]
    [Description(@"Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Gets or sets the standard name of the current parameter combination.
    /// </summary>
    /// <remarks>
    /// If the current set of parameters is a standard settings combination, then this property can be used to
    /// get the symbolic name of such combination. You can also use this property for setting the value of one
    /// or more parameters, by setting the standard name. Note that it is theoretically possible
    /// two standard names have the same values for the common parameters.
    /// </remarks>
    [NotNull][ThrowsNothing]
    [Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    string StandardName { get; [param: CanBeNull][Throws(typeof(ArgumentException))] set; }

    #endregion // Interface _Parameters

    #region Properties

    /// <summary>
    /// Gets or sets the URLs of discovery endpoints used for discovery.
    /// </summary>
    [Description(@"The URLs of discovery endpoints that will be used for discovery tasks.")]
    [NotNull, ItemNotNull][InvalidValue(null, typeof(ArgumentNullException))]
    StringCollection DiscoveryUriTemplateStrings { get; [param: Throws(typeof(ArgumentNullException))] set; }
    #endregion // Properties

    #region Methods
    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description(@"Sets the object properties back to their defaults.")]
    void Reset();

    #endregion // Methods
}

} // namespace BriviNex.EasyOpc.UA.Engine.ComTypes
