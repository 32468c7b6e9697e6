namespace BriviNex.EasyOpc.UA.Engine.ComTypes;

#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.ComTypes;

#endregion

/// <summary>
/// Contains parameters that define the OPC UA application and its behavior.
/// </summary>
[Description("Contains parameters that define the OPC UA application and its behavior.")]
[ComVisible(true)]
[Guid("4EBB9E50-E292-4D01-A182-8345BC293D21")]
[InterfaceKind(ComInterfaceKind.InterfaceAndClass)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[MembersFrom(typeof(_Parameters))]
[CLSCompliant(false)]
public interface _UAClientApplicationParameters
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

    #region Members of Parameters

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion // Members of Parameters

    #region Properties

    /// <summary>
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// Determines whether the component can interact with the user when checking or creating an application instance
    /// certificate.
    /// </summary>
    bool AllowClientCertificatePrompt
    {
        // In a dual interface, member order fixes the vtable slots that early-bound COM clients
        // are compiled against. Add new members at the end, and never reorder or remove the
        // accessors here.
        [Description("Determines whether the component can interact with the user when checking or creating an " +
                     "application instance certificate.")]
        get;
        // Unlike the StandardName setter, this one has no CanBeNull on its parameter, because a
        // bool cannot be null.
        set;
    }

    /// <summary>
    /// The OPC UA application manifest,
    /// i.e. the application registration information together with data related to PKI administration,
    /// such as paths to the certificate stores used.
    /// </summary>
    [NotNull]
    UAApplicationManifest ApplicationManifest
    {
        // Attribute arguments must be compile-time constants. Two literals joined with + still
        // fold into one, which lets the text span lines. Keep it matching the summary above.
        [Description("The OPC UA application manifest, i.e. the application registration information together with " +
                     "data related to PKI administration, such as paths to the certificate stores used.")]
        get;
        // In COM, a property's getter and setter share one dispatch ID, so late-bound callers
        // reach both by the property name.
        set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();

    #endregion
}
