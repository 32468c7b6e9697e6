/*
 * Exposes the browse inputs object to COM automation clients. Apart from the re-declared object
 * members and the DisplayString default member, its only member is Clone, which returns a non-null
 * copy typed as object.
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

// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
#pragma warning disable CA1709, IDE1006
/// <summary>
/// As with the other dual interfaces here, the Guid and the member order form the contract COM
/// clients are built against, so changing either breaks them. DispId(0) makes DisplayString the
/// value a late-bound client reads when it uses the object without naming a member. Clone returns
/// object, so a client gets the copy untyped and must query it for this interface.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("8DEC0ADC-E183-47BD-BB3D-EA22ADA30341")]
[InterfaceKind(ComInterfaceKind.AutomationOnly)]
[Description("Contains inputs to OPC-UA user browsing.")]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
[MembersFrom(typeof(_Info))]
public interface _UABrowseInputs
{
    /// <inheritdoc cref="UABrowseInputs.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseInputs.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseInputs.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseInputs.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();


    /// <inheritdoc cref="UABrowseInputs.DisplayString"/>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    String DisplayString { [Description("The display string for the current object.")] get; }
    /// <inheritdoc cref="UABrowseInputs.Clone"/>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    new object Clone();
}

#pragma warning restore CA1709, IDE1006
}
