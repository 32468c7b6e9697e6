/*
 * Defines the COM-visible settings contract for the console interaction plugin. It is a dual
 * interface, so late-bound callers reach it through IDispatch and early-bound callers through the
 * vtable. Besides StandardName and ColorizeOutput, it redeclares the System.Object members, Clone
 * and Reset, because COM clients can reach only what an interface declares.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.ComTypes
{
/// <summary>
/// The Guid below is the interface ID that COM clients bind to. Changing it, or reordering the
/// members of this dual interface, breaks clients built against the current layout.
/// </summary>
[global::System.CLSCompliant(false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::System.Runtime.InteropServices.Guid("017F7C43-FE54-45E5-AAFF-FA92BA5BABEC")]
[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.ComImplementableInterface)]
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
[global::System.ComponentModel.Description("Contains parameters for Console Interaction plugin (for OPC UA).")]
public interface _UAConsoleInteractionPluginParameters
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
    /// DispId 0 makes this the default member, so a late-bound client that uses the object as a
    /// plain value gets this string. The attribute arguments name object.ToString as its source.
    /// </summary>
    [global::System.ComponentModel.Description("The display string for the current object.")]
    [Annotations.CanBeNull]
    [global::System.Runtime.InteropServices.DispId(0)]
    [global::BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(ToString))]
    string DisplayString
    {
        get;
    }

    [global::System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [return: Annotations.NotNull]
    object Clone();

    [global::System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    [Annotations.NotNull]
    string StandardName
    {
        get;
        // The getter is annotated never null while the setter accepts null, so an assigned null
        // has to end up stored as a non-null value such as the empty string.
        [param: Annotations.CanBeNull]
        set;
    }

    [global::System.ComponentModel.Description("Determines whether the console output will be colorized.")]
    bool ColorizeOutput
    {
        get;
        set;
    }

    [global::System.ComponentModel.Description("Sets the object properties back to their defaults.")]
    void Reset();

}

}
