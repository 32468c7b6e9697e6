using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// Displays a dialog box from which the user can select an OPC "Classic" server.
/// </summary>
[CLSCompliant(false)]
[Description("Displays a dialog box from which the user can select an OPC \"Classic\" server.")]
[Guid("50F0BA3D-30B6-40C6-882A-323484B9DD4C")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.ValueObject)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_OpcDialog))]
public interface _OpcServerDialog
{
    #region Interface _Object

    // -- Methods --

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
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
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    #endregion

    #region Interface _Info

    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    [ImplementedThrough(typeof(System.Object), "ToString")] // Needed for setting DispId=0
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers, and it is routed to ToString.
        [Description("The display string for the current object.")]
        get;
    }

    #endregion

    #region Interface _OpcDialog

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    Object Tag
    {
        // Tag holds caller data only and is also set through SetTag.
        [Description("Gets or sets an object that contains data about the control.")]
        get;
        set;
    }

    /// <summary>
    /// Resets the properties of a common dialog to their default values.
    /// </summary>
    [Description("Resets the properties of a common dialog to their default values.")]
    void Reset();

    /// <summary>
    /// Runs a common dialog box, optionally parented to the given IWin32Window.
    /// </summary>
    [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
    [VBScriptCompatible(false)]
    DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

    #endregion

    #region Interface _SizableCommonDialog

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
        // When this is true, appearance persists between invocations until RevertAppearance is
        // called.
        [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
        get;
        set;
    }

    /// <summary>
    /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
    /// </summary>
    [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
    void RevertAppearance();

    /// <summary>
    /// Determines the (initial) size of the dialog.
    /// </summary>
    [VBScriptCompatible(false)]
    SizeF SizeFactor
    {
        // This is marked not compatible with VBScript because of the SizeF struct type; use
        // SizeFactorName from script.
        [Description("Determines the (initial) size of the dialog.")]
        get;
        set;
    }

    /// <summary>
    /// The name of the size factor. Empty if none of the standard factors.
    /// </summary>
    [CanBeNull]
    string SizeFactorName
    {
        // This is empty when the size factor matches none of the standard ones.
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] Object tag);

    #endregion

    /// <summary>
    /// Gets or sets the selector of the OPC-A&amp;E client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyAEClientSelector AEClientSelector
    {
        // Both client selectors are declared not null and choose the client objects behind the
        // dialog.
        [Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the selector of the OPC-DA client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyDAClientSelector DAClientSelector
    {
        [Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the server family or families.
    /// </summary>
    ServerFamilies ServerFamilies
    {
        // ServerFamilies limits which server families are offered; it is a set of families, so
        // several may be combined.
        [Description("The server family or families.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the name of computer location.
    /// </summary>
    [NotNull]
    [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
    string Location
    {
        // The value must fit the UNC-or-DNS computer name value domain. The getter never returns
        // null even though the setter accepts null.
        [Description("The name of computer that is to be browsed for OPC servers.")]
        get;
        // Null is accepted here, yet the getter is declared not null, so a null write must read
        // back as a non-null string.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Gets or sets the server class.
    /// </summary>
    [NotNull]
    string ServerClass
    {
        // ServerClass prefers {CLSID} and ServerProgram prefers ProgID, so the two can differ for
        // the same server.
        [Description("Contains {CLSID} (if given) or ProgID of the OPC server.")]
        get;
        // Null is accepted here, yet the getter is declared not null.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Gets or sets the server program.
    /// </summary>
    [NotNull]
    string ServerProgram
    {
        [Description("Contains ProgID (if given) or {CLSID} of the OPC server.")]
        get;
        // Null is accepted here, yet the getter is declared not null.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Gets or sets the URL string of the server.
    /// </summary>
    [NotNull]
    string UrlString
    {
        // The URL is another way to name the server, next to Location and ServerClass; null writes
        // are accepted but reads are not null.
        [Description("A URL string of the resource.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Gets the server element.
    /// </summary>
    [CanBeNull]
    ServerElement ServerElement
    {
        // This is read-only and null until a server has been selected.
        [Description("Information about the OPC server selected in the dialog box.")]
        get;
    }

    /// <summary>
    /// Gets or sets the OPC technology or technologies.
    /// </summary>
    OpcTechnologies Technologies
    {
        // Technologies is a set of OPC technologies, so several may be combined to widen the list.
        [Description("The OPC technology or technologies.")]
        get;
        set;
    }
}
}
