/*
 * Exposes the browse inputs-outputs object to COM automation clients. Besides the re-declared
 * object members, DisplayString and Clone, it carries the current node, which a client can read
 * and replace. It also carries the collection of nodes selected in multi-select mode, which a
 * client can only read.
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
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
#pragma warning disable CA1709, IDE1006
/// <summary>
/// The Guid and member order are what dual-interface clients bind to, so they must stay stable.
/// CurrentNodeDescriptor is annotated NotNull and records null as an invalid value paired with
/// ArgumentNullException, so a client should assign a real descriptor. SelectionDescriptors has no
/// setter, so a client changes the selection through the returned collection's own members, such as
/// Add, Remove and Clear, rather than by swapping the collection. Its ItemNotNull annotation also
/// rules out null entries.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("C6A5FE28-30F0-40B2-8292-C7D1455150CF")]
[InterfaceKind(ComInterfaceKind.AutomationOnly)]
[Description("Contains inputs/outputs to/from OPC-UA user browsing.")]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
[MembersFrom(typeof(_Info))]
public interface _UABrowseInputsOutputs
{
    /// <inheritdoc cref="UABrowseInputsOutputs.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseInputsOutputs.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseInputsOutputs.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseInputsOutputs.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();


    /// <inheritdoc cref="UABrowseInputsOutputs.DisplayString"/>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    String DisplayString { [Description("The display string for the current object.")] get; }
    /// <inheritdoc cref="UABrowseInputsOutputs.Clone"/>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    new object Clone();
    #region Accessors

    /// <inheritdoc cref="UABrowseInputsOutputs.CurrentNodeDescriptor"/>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UABrowseNodeDescriptor CurrentNodeDescriptor { [Description("Contain information necessary to identify the current node.")] get; set; }

    /// <inheritdoc cref="UABrowseInputsOutputs.SelectionDescriptors"/>
    [NotNull][ItemNotNull]
    UABrowseNodeDescriptorCollection SelectionDescriptors { [Description("Contain information that identifies the selected nodes (for multi-select mode).")] get; }

    #endregion
}

#pragma warning restore CA1709, IDE1006
}
