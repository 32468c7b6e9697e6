using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACertificateArguments"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("CB255BA0-8B5C-4BBE-9A86-98FF964C36A5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Contains arguments for OPC UA application certificate-related operations.")]
[InterfaceKind(ComInterfaceKind.DefaultDisplayString), MembersFrom(typeof(_OperationArguments))]
public interface _UACertificateArguments
{
    /// <summary>
    /// Gives the textual form of this object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Tells whether another object equals this one.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Gives the hash code of this object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gives the runtime type of this instance.
    /// </summary>
    [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The text used to display this object.
    /// </summary>
    [CanBeNull, DispId(0), ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Makes a copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance."), NotNull]
    object Clone();

    /// <summary>
    /// Any object that the caller associates with the operation.
    /// </summary>
    [CanBeNull]
    object? State { [Description("An arbitrary object associated with the operation.")] get; set; }

    /// <summary>
    /// Makes a shallow copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance."), NotNull]
    OperationArguments MemberwiseClone();

    /// <summary>
    /// Associates any object with the operation.
    /// </summary>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object? state);

    /// <summary>
    /// The sub-id of the certificate. Normally an empty string.
    /// </summary>
    [CanBeNull]
    string? CertificateSubId { [Description("The sub-id of the certificate. Normally an empty string.")] get; set; }

    /// <summary>
    /// The Id of the certificate type of the certificate.
    /// </summary>
    [CanBeNull]
    UANodeId? CertificateTypeId { [Description("The Id of the certificate type of the certificate.")] get; set; }
}
