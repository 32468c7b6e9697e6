/*
 * Exposes a browse node descriptor to COM automation clients. Besides the re-declared object
 * members, DisplayString and Clone, it holds three things together: the node identity, an
 * attribute of that node, and the endpoint of the server that holds it. One object can therefore
 * carry server, node and attribute through the dialog's inputs and outputs.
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
/// NodeDescriptor and EndpointDescriptor are both NotNull and record null as invalid with
/// ArgumentNullException, so a client replacing either must supply a real object. AttributeId
/// carries no such annotation. UABrowseNodeDescriptor, whose members this interface mirrors, is the
/// type held by CurrentNodeDescriptor and stored in UABrowseNodeDescriptorCollection.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("C603A6B8-B08A-480B-921C-7607C1358DB0")]
[InterfaceKind(ComInterfaceKind.AutomationOnly)]
[Description("Contains descriptor (an object specifying a node) for OPC-UA user browsing.")]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
[MembersFrom(typeof(_Info))]
public interface _UABrowseNodeDescriptor
{
    /// <inheritdoc cref="UABrowseNodeDescriptor.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseNodeDescriptor.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseNodeDescriptor.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseNodeDescriptor.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();


    /// <inheritdoc cref="UABrowseNodeDescriptor.DisplayString"/>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    String DisplayString { [Description("The display string for the current object.")] get; }
    /// <inheritdoc cref="UABrowseNodeDescriptor.Clone"/>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    new object Clone();
    #region Accessors

    /// <inheritdoc cref="UABrowseNodeDescriptor.NodeDescriptor"/>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UANodeDescriptor NodeDescriptor { [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")] get; set; }

    /// <inheritdoc cref="UABrowseNodeDescriptor.AttributeId"/>
    UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }
    /// <inheritdoc cref="UABrowseNodeDescriptor.EndpointDescriptor"/>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UAEndpointDescriptor EndpointDescriptor { [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

    #endregion
}

#pragma warning restore CA1709, IDE1006
}
