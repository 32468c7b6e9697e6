/*
 * Defines the COM-visible settings contract for the Windows Forms interaction plugin as a dual
 * interface, so both IDispatch scripting callers and vtable callers can use it. It carries
 * StandardName and UseParallelNotifier. It also redeclares the System.Object members so COM can
 * call them, and adds Clone to copy the settings and Reset to restore their defaults.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Plugins.WindowsFormsInteraction.ComTypes
{
/// <summary>
/// The Guid is this interface's fixed COM identity, and member order sets the vtable layout. Any
/// edit here must keep both stable for existing clients.
/// </summary>
[global::System.CLSCompliant(false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::System.Runtime.InteropServices.Guid("DA40643C-8064-4A5C-86FD-3C71850B2C56")]
[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.ComImplementableInterface)]
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
[global::System.ComponentModel.Description("Contains parameters for Windows Forms Interaction plugin (for OPC UA).")]
public interface _UAWindowsFormsInteractionPluginParameters
{
    [global::System.ComponentModel.Description("Returns a string that represents the current object.")]
    [Annotations.CanBeNull]
    new string ToString();

    [global::System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([Annotations.CanBeNull] object obj);

    [global::System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [global::System.ComponentModel.Description("Gets the Type of the current instance.")]
    [Annotations.CanBeNull]
    new global::System.Type GetType();

    /// <summary>
    /// With DispId 0 this is the IDispatch default value of the object, and the attribute ties it
    /// to object.ToString.
    /// </summary>
    [global::System.ComponentModel.Description("The display string for the current object.")]
    [Annotations.CanBeNull]
    [global::System.Runtime.InteropServices.DispId(0)]
    [global::BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(ToString))]
    string DisplayString
    {
        get;
    }

    /// <summary>
    /// The copy comes back as plain object and is annotated never null, so typed callers must cast
    /// or query it for this interface before using its properties.
    /// </summary>
    [global::System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [return: Annotations.NotNull]
    object Clone();

    [global::System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    [Annotations.NotNull]
    string StandardName
    {
        get;
        // Null may be assigned here even though the getter never returns null.
        [param: Annotations.CanBeNull]
        set;
    }

    [global::System.ComponentModel.Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
    bool UseParallelNotifier
    {
        get;
        set;
    }

    [global::System.ComponentModel.Description("Sets the object properties back to their defaults.")]
    void Reset();

}

}
