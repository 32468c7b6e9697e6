using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;


namespace BriviNex.EasyOpc.UA.Application.ComTypes
{


/// <summary>
/// Contains arguments for operations related to OPC UA certificate generation.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains arguments for operations related to OPC UA certificate generation.")]
[Guid("52EA37D5-94AA-4EB9-9159-AF32E5D3C766")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UACertificateArguments))]
public interface _UAValidateCertificateArguments // interface is generated for COM exposure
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
        // DispId 0 makes this the default member for COM callers. It returns the same text as
        // ToString.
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
    /// An arbitrary object associated with the operation.
    /// </summary>
    [CanBeNull]
    object State
    {
        // The library does not interpret this object; it only carries it for the caller, and null
        // is allowed.
        [Description("An arbitrary object associated with the operation.")]
        get;
        set;
    }

    /// <summary>
    /// Creates a new object that is a memberwise copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    OperationArguments MemberwiseClone();

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// The sub-id of the certificate. Normally an empty string.
    /// </summary>
    [CanBeNull]
    string CertificateSubId
    {
        // Usually an empty string, but the annotation allows null.
        [Description("The sub-id of the certificate. Normally an empty string.")]
        get;
        set;
    }

    /// <summary>
    /// The Id of the certificate type of the certificate.
    /// </summary>
    [CanBeNull]
    UANodeId CertificateTypeId
    {
        // May be null; check it before use.
        [Description("The Id of the certificate type of the certificate.")]
        get;
        set;
    }

    /// <summary>
    /// Contains parameters that determine how certificates are generated.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    CertificateGenerationParameters Parameters
    {
        // Null is rejected with ArgumentNullException, so the getter never returns null.
        [Description("Contains parameters that determine how certificates are generated.")]
        get;
        set;
    }

}


} // namespace BriviNex.EasyOpc.UA.Application.ComTypes
