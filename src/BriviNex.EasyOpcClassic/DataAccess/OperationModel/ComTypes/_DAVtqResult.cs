/*
 * Declares the COM-visible, IUnknown-based interface for the result of an operation whose
 * successful outcome is a DAVtq, a value with its timestamp and quality. Beside the value, it
 * carries the failure side of the result: the Exception, the error ID and messages, their
 * normalized forms, and a Diagnostics collection with a count and a text summary. It also carries
 * the Succeeded and StatusInfo indicators and caller State. Object's members and the formatting
 * overloads are listed again so COM clients can call them. Members bind by vtable slot in
 * declaration order under the fixed Guid, so the member order and the Guid must stay as they are.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
#region Interface _DAVtqResult

/// <summary>
/// Holds result of an operation in form of a <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAVtq"/> (value, timestamp, and quality).
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
[Guid("D2C93581-1262-4FF7-AF91-C09C5E5412BC")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationResult))]
public interface _DAVtqResult
{
    /// <summary>
    /// Object's members are declared here so COM clients can call them through this interface. The
    /// implementing class satisfies them with the methods it already has.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) marks DisplayString as the default member in COM type information. The attribute
    /// ties it to Object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// This overload takes an IFormatProvider, which VBScript cannot supply, so it is flagged as
    /// not VBScript-compatible. The one-argument overload below takes only a format string and is
    /// not flagged. Type libraries have no overloading, so the exported names of these ToString
    /// overloads get decorated.
    /// </summary>
    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string format);

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Diagnostics rejects null (with ArgumentNullException per the attribute) and holds no null
    /// elements. Give it an empty collection rather than null when there are no diagnostics.
    /// </summary>
    [ElementsNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ExceptionCollection Diagnostics
    {
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        get;
        set;
    }

    /// <summary>
    /// DiagnosticsCount is read-only and sits beside the Diagnostics collection, so COM callers can
    /// test for diagnostics without enumerating the collection.
    /// </summary>
    int DiagnosticsCount
    {
        [Description("Count of diagnostic information elements assembled during the operation.")]
        get;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string DiagnosticsSummary
    {
        [Description("Textual summary of diagnostics information, one message per line.")]
        get;
    }

    /// <summary>
    /// ErrorId and ErrorMessage are both settable and may be null.
    /// </summary>
    [CanBeNull]
    string ErrorId
    {
        [Description("Gets or sets the error ID of the error.")]
        get;
        set;
    }

    [CanBeNull]
    string ErrorMessage
    {
        [Description("Gets or sets a message that describes the current exception.")]
        get;
        set;
    }

    /// <summary>
    /// ErrorMessageBrief is annotated NotNull while ErrorMessage may be null, so the brief form
    /// gives callers a string even when ErrorMessage is null.
    /// </summary>
    [NotNull]
    string ErrorMessageBrief
    {
        [Description("The first line of the error message.")]
        get;
    }

    [CanBeNull]
    Exception Exception
    {
        [Description("Gets or sets the information about the reason of the failure of the operation.")]
        get;
        set;
    }

    /// <summary>
    /// NormalizedDiagnostics is read-only and NotNull with no null elements. NormalizedException is
    /// null when there was no error, which makes it a null-check alternative to reading Exception
    /// directly.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    NormalizedExceptionCollection NormalizedDiagnostics
    {
        [Description("A normalized Diagnostics collection.")]
        get;
    }

    [CanBeNull]
    NormalizedException NormalizedException
    {
        [Description("A normalized Exception object, or null if there was no error.")]
        get;
    }

    [CanBeNull]
    object State
    {
        [Description("Gets or sets the arbitrary object associated with the operation.")]
        get;
        set;
    }

    /// <summary>
    /// Succeeded is read-only here and has no setter to force it.
    /// </summary>
    bool Succeeded
    {
        [Description("Gets indication whether the operation has succeeded.")]
        get;
    }

    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationResult MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// ThrowIfFailed lets a caller turn a failed result into a thrown exception. When Exception is
    /// null it does nothing.
    /// </summary>
    [Description("Throws Exception if it is not a null reference.")]
    void ThrowIfFailed();

    StatusInfo StatusInfo
    {
        [Description("Status information.")]
        get;
    }

    /// <summary>
    /// Vtq is nullable and is described as the successful result, so test Succeeded or Exception
    /// before using it.
    /// </summary>
    [CanBeNull]
    DAVtq Vtq
    {
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")]
        get;
        set;
    }
}

#endregion

};
