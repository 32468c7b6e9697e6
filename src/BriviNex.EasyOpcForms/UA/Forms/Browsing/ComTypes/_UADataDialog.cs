namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

/// <summary>
/// Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
[GeneratedTestCategory("OpcUA")]
[Guid("68798837-AA6C-4412-B9A2-F069BF8BE160")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_UADialog))]
public interface _UADataDialog
{
    #region Common members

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
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString
    {
        // The common members here mirror those of the shared dialog interface, and MembersFrom
        // ties the two together, so a change there must be repeated in this file.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    object Tag
    {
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

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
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
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    /// <summary>
    /// The selector of the client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector
    {
        // Null is not allowed, because every browse operation goes through the client this
        // selector designates.
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        set;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Determines whether Property nodes will be included in browse results.
    /// </summary>
    bool IncludeProperties
    {
        // When this is false, only Data Variables can be chosen, which matches the dialog's
        // purpose of picking data nodes.
        [Description("Determines whether Property nodes will be included in browse results.")]
        get;
        set;
    }

    /// <summary>
    /// Browse following very wide set of reference types, in order to cope with non-compliant servers.
    /// </summary>
    bool LooseReferenceTypes
    {
        // Widening the reference types can surface nodes that a compliant server would not expose
        // through its standard references.
        [Description("Browse following very wide set of reference types, in order to cope with non-compliant servers.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the user will be allowed to add computers and OPC servers manually.
    /// </summary>
    bool ManualNodes
    {
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the dialog allows the user to select multiple nodes as output.
    /// </summary>
    bool MultiSelect
    {
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the user will be also picking the OPC-UA server endpoint.
    /// </summary>
    bool UserPickEndpoint
    {
        // When this is true, the user also chooses an endpoint. Otherwise the endpoint comes from
        // EndpointDescriptor or EndpointDescriptors.
        [Description("Determines whether the user will be also picking the OPC-UA server endpoint.")]
        get;
        set;
    }

    /// <summary>
    /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    [CanBeNull]
    UAEndpointDescriptor EndpointDescriptor
    {
        // Null is allowed, meaning no endpoint has been preset.
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        get;
        set;
    }

    /// <summary>
    /// Array of endpoint descriptor objects.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    object[] EndpointDescriptors
    {
        [Description("Array of endpoint descriptor objects.")]
        get;
        // This setter is marked unusable from VB6, so those callers use SetEndpointDescriptors
        // instead. Null throws ArgumentNullException.
        [VB6Compatible(false)]
        set;
    }

    /// <summary>
    /// Contains information necessary to identify an OPC-UA node, such as its Node Id.
    /// </summary>
    [CanBeNull]
    UANodeDescriptor NodeDescriptor
    {
        [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
        get;
        set;
    }

    /// <summary>
    /// Array of node descriptor objects.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    object[] NodeDescriptors
    {
        [Description("Array of node descriptor objects.")]
        get;
        // This setter is marked unusable from VB6, so those callers use SetNodeDescriptors
        // instead. Null throws ArgumentNullException.
        [VB6Compatible(false)]
        set;
    }

    /// <summary>
    /// Gets the information about the OPC-UA node selected in the dialog box.
    /// </summary>
    [CanBeNull]
    UANodeElement NodeElement
    {
        // This is read-only and holds the single result. It is null when nothing has been chosen.
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        get;
    }

    /// <summary>
    /// Contains information gathered about OPC-UA nodes selected by the user.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    object[] NodeElements
    {
        // This holds the results in multi-select mode. It is never null, and it is empty when
        // nothing is chosen.
        [Description("Contains information gathered about OPC-UA nodes selected by the user.")]
        get;
    }

    /// <summary>
    /// The start node for an endpoint.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UANodeDescriptor StartNodeDescriptor
    {
        // Null is rejected with ArgumentNullException, because browsing always needs a root node
        // to begin from.
        [Description("The start node for an endpoint.")]
        get;
        set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Set the array of endpoint descriptor objects.
    /// </summary>
    [Description("Set the array of endpoint descriptor objects.")]
    [VBScriptCompatible(false)]
    void SetEndpointDescriptors([NotNull] [ItemCanBeNull] ref UAEndpointDescriptor[] endpointDescriptors);

    /// <summary>
    /// Set the array of node descriptor objects.
    /// </summary>
    [Description("Set the array of node descriptor objects.")]
    [VBScriptCompatible(false)]
    void SetNodeDescriptors([NotNull] [ItemCanBeNull] ref UANodeDescriptor[] nodeDescriptors);

    #endregion
}
