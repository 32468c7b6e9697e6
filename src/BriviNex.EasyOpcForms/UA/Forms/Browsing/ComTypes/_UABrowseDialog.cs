/*
 * Exposes the browse dialog to COM automation clients as a dual interface whose members mirror
 * UABrowseDialog, inherit its documentation and carry a Description each. A client sets
 * ClientSelector and Simulated, configures the objects returned by the read-only Mode, Inputs and
 * InputsOutputs properties, runs ShowDialog, and reads results from Outputs. Reset restores dialog
 * properties to their defaults, and Tag or SetTag attaches an object to the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
#pragma warning disable CA1709, IDE1006
/// <summary>
/// The Guid is the interface identity COM clients bind to, and a dual interface is reached both by
/// IDispatch late binding and by vtable calls, so changing the Guid or the member order alters what
/// existing clients use. The new members re-declare object's ToString, Equals, GetHashCode and
/// GetType so they appear on the COM interface, and DispId(0) makes DisplayString the default
/// member. ShowDialog's owner defaults to null, so a client may call it with no argument. Because
/// of the underscore name, CA1709 and IDE1006 are suppressed and CLSCompliant is false.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("7A206458-84DE-4066-ABD3-41016B63C32A"), InterfaceKind(ComInterfaceKind.AutomationOnly),
Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
public interface _UABrowseDialog
{
    /// <inheritdoc cref="UABrowseDialog.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseDialog.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseDialog.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseDialog.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();


    /// <inheritdoc cref="UABrowseDialog.DisplayString"/>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    String DisplayString { [Description("The display string for the current object.")] get; }
    /// <inheritdoc cref="UABrowseDialog.Tag"/>
    [CanBeNull]
    object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }
    /// <inheritdoc cref="UABrowseDialog.Reset"/>
    [Description("Resets the properties of a common dialog to their default values.")]
    void Reset();
    /// <inheritdoc cref="UABrowseDialog.ShowDialog(IWin32Window)"/>
    [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
    [VBScriptCompatible(false)]
    // ReSharper disable once AssignNullToNotNullAttribute
    DialogResult ShowDialog([CanBeNull]IWin32Window owner = null);

    /// <inheritdoc cref="UABrowseDialog.ClientSelector"/>
    [NotNull]
    EasyUAClientSelector ClientSelector { [Description("The selector of the client object that is used for the dialog operations.")] get; set; }
    /// <inheritdoc cref="UABrowseDialog.Mode"/>
    [NotNull]
    UABrowseMode Mode { [Description("Determines the browsing mode.")] get; }
    /// <inheritdoc cref="UABrowseDialog.Inputs"/>
    [NotNull]
    UABrowseInputs Inputs { [Description("Contains inputs to the browsing.")] get; }
    /// <inheritdoc cref="UABrowseDialog.InputsOutputs"/>
    [NotNull]
    UABrowseInputsOutputs InputsOutputs { [Description("Contains inputs/outputs to/from the browsing.")] get; }
    /// <inheritdoc cref="UABrowseDialog.Outputs"/>
    [NotNull]
    UABrowseOutputs Outputs { [Description("Contains outputs from the browsing.")] get; }
    /// <inheritdoc cref="UABrowseDialog.Simulated"/>
    bool Simulated { [Description("Determines whether the underlying browseable data for this dialog will be simulated.")] get; set; }

    /// <inheritdoc cref="UABrowseDialog.SetTag"/>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull]object tag);
}

#pragma warning restore CA1709, IDE1006
}
