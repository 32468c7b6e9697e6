namespace BriviNex.EasyOpc.UA.ComTypes;

#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.ComTypes;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
#endregion

// ReSharper disable InconsistentNaming

/// <summary>
/// Allows static configuration of the EasyUAClient object.
/// </summary>
[Description("Allows static configuration of the EasyUAClient object.")]
[ComVisible(true)]
[Guid("A1C5264B-D40E-4AB2-8A12-3AC09A4E947D")]
[InterfaceKind(ComInterfaceKind.InterfaceAndClass)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[MembersFrom(typeof(_Widget))]
[CLSCompliant(false)]
public interface _EasyUAClientConfiguration
{
    #region Methods of Object

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [CanBeNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new Type GetType();

    #endregion // Methods of Object

    #region Members of Widget

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Can be used to distinguish otherwise equal widgets.
    /// </summary>
    [NotNull]
    string CustomReference { [Description("Can be used to distinguish otherwise equal widgets.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    [Description("Gets the service object of the specified type.")]
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    object GetService([NotNull] Type serviceType);

    /// <summary>
    /// Gets the service object of the specified type, given by type name.
    /// </summary>
    /// <param name="serviceTypeName">
    /// Assembly qualified name of the service type.
    /// </param>
    [Description("Gets the service object of the specified type, given by type name.")]
    [CanBeNull]
    object GetServiceByName([CanBeNull] string serviceTypeName);

    /// <summary>
    /// Determines whether this instance has the same value as a given other instance.
    /// </summary>
    /// <param name="other">The other instance.</param>
    [Description("Determines whether this instance has the same value as a given other instance.")]
    bool ValueEquals([CanBeNull] object other);

    #endregion // Members of Widget

    #region COM-Visible Properties

    /// <summary>
    /// Contains default adaptable parameters for non-isolated clients.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    EasyUAAdaptableParameters AdaptableParameters { [Description("Contains default adaptable parameters for non-isolated clients.")] get; set; }

    /// <summary>
    /// A default, shared instance of the client object.
    /// </summary>
    [NotNull]
    EasyUAClient SharedInstance { [Description("A default, shared instance of the client object.")] get; }

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the shared (global) level.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    EasyUASharedParameters SharedParameters { [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")] get; set; }

    #endregion // COM-Visible Properties
}
