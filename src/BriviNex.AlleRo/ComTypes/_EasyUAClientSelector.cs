using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Engine;


namespace BriviNex.EasyOpc.UA.ComTypes
{


/// <summary>
/// Describes how to select the EasyUAClient object.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Describes how to select the EasyUAClient object.")]
[Guid("CAD63DE0-9783-4FD2-A4DD-4837C10F2850")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
public interface _EasyUAClientSelector // interface is generated for COM exposure
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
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
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM and scripting callers. It returns the
        // same text as ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    [NotNull]
    string StandardName
    {
        // The getter never throws and never returns null; it returns an empty string when the
        // current combination has no standard name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Accepts null, but a name that is not recognised throws ArgumentException. Setting this
        // may change the other selector properties.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>
    /// An arbitrary string that differentiates the selected object from others with the same parameters.
    /// </summary>
    [CanBeNull]
    string Differentiator
    {
        // Two selectors with equal parameters still select different objects if their
        // differentiators differ.
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
        get;
        set;
    }

    /// <summary>
    /// Instance parameters of the object that should be selected.
    /// </summary>
    [NotNull]
    EasyUAClientInstanceParameters InstanceParameters
    {
        // Annotated as never null.
        [Description("Instance parameters of the object that should be selected.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the object selected should operate isolated from other objects.
    /// </summary>
    bool Isolated
    {
        // When false, IsolatedParameters describes an isolated object that is not the one
        // selected, so it should be read together with this flag.
        [Description("Determines whether the object selected should operate isolated from other objects.")]
        get;
        set;
    }

    /// <summary>
    /// Adaptable parameters of the isolated object that should be selected.
    /// </summary>
    [NotNull]
    EasyUAClientAdaptableParameters IsolatedParameters
    {
        // Annotated as never null, and it describes the isolated object selected when Isolated is
        // true.
        [Description("Adaptable parameters of the isolated object that should be selected.")]
        get;
        set;
    }

    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();

}


} // namespace BriviNex.EasyOpc.UA.ComTypes
