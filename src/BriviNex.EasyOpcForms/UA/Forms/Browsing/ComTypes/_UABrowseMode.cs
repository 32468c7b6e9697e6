/*
 * Exposes the browse mode object to COM automation clients. Beyond the re-declared object members,
 * DisplayString and Clone, its read-write properties control several choices: whether the user may
 * add nodes manually, whether several nodes may be selected and whether branches show in the list
 * view. They also set which node classes and element type are selectable, which part of the
 * selection is fixed on input and which browse filter applies. IsSelectable asks whether a given
 * element type may be selected in this mode.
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
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;

// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
#pragma warning disable CA1709, IDE1006
/// <summary>
/// The Guid and member order form the identity and vtable layout that early-bound COM clients rely
/// on, so they must not change. MultiSelect pairs with SelectionDescriptors on the inputs-outputs
/// interface, whose description ties it to multi-select mode, while CurrentNodeDescriptor there
/// holds the single current node. AnchorElementType marks the part of the selection that is given
/// on input and cannot be changed by the user. SelectElementType names the element the user must
/// select to finish the dialog. NodeBrowseFilter is NotNull, so a client should assign a filter
/// rather than null.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("87F93898-E860-4E9B-993B-2CACD0E02502")]
[InterfaceKind(ComInterfaceKind.AutomationOnly)]
[Description("Determines the OPC-UA user browsing mode.")]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
public interface _UABrowseMode
{
    /// <inheritdoc cref="UABrowseMode.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseMode.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseMode.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseMode.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();


    /// <inheritdoc cref="UABrowseMode.DisplayString"/>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    String DisplayString { [Description("The display string for the current object.")] get; }
    /// <inheritdoc cref="UABrowseMode.Clone"/>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    new object Clone();
    #region Accessors

    /// <inheritdoc cref="UABrowseMode.ManualNodes"/>
    bool ManualNodes { [Description("Determines whether the user will be allowed to add nodes (such as computers and OPC servers) manually.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.MultiSelect"/>
    bool MultiSelect { [Description("Determines whether the dialog allows the user to select multiple nodes as output.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.ShowListBranches"/>
    bool ShowListBranches { [Description("Determines whether the list view will also show the browseable tree branches.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.AnchorElementType"/>
    UAElementType AnchorElementType { [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.NodeBrowseFilter"/>
    [NotNull]
    UANodeBrowseFilter NodeBrowseFilter { [Description("Filter for OPC-UA node browsing.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.SelectableNodeClasses"/>
    UANodeClass SelectableNodeClasses { [Description("The classes of nodes that the user is allowed to select in the dialog.")] get; set; }
    /// <inheritdoc cref="UABrowseMode.SelectElementType"/>
    UAElementType SelectElementType { [Description("The type of the element that the user needs to select in order to finalize the dialog.")] get; set; }

    /// <inheritdoc cref="UABrowseMode.IsSelectable"/>
    [Description("Determines whether the given OPC element type is selectable in this browse mode.")]
    bool IsSelectable(UAElementType elementType);

    #endregion
}

#pragma warning restore CA1709, IDE1006
}
