using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{

/// <summary>
/// Holds result of an operation in form of a <see cref="DAVtq">DAVtq</see> (value, timestamp, and quality).
/// </summary>
[Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
[Guid("D2C93581-1262-4FF7-AF91-C09C5E5412BC")]
[ComVisible(true)]
[CLSCompliant(false)]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(_OperationResult))]
[ContractClass(typeof(DAVtqResultContract))]
[InterfaceKind(ComInterfaceKind.EventSinkCompatible)]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
public interface _DAVtqResult
{
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    [Description("Gets the Type of the current instance.")]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Diagnostics information (such as warnings) assembled during the operation.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics
    {
        // Setting this to null is listed as an invalid value that raises ArgumentNullException,
        // and the getter is marked NotNull. Callers can therefore add to or enumerate the
        // collection without a null check, even when the operation produced no diagnostics.
        [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set;
    }

    /// <summary>
    /// Number of diagnostics information items assembled during the operation.
    /// </summary>
    int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

    /// <summary>
    /// Textual summary of diagnostics information, one message per line.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

    /// <summary>
    /// The numerical error code of the exception.
    /// </summary>
    int ErrorCode
    {
        // This is read and written independently of Exception in this interface. Nothing shown
        // here ties the two together, so a caller that sets one should not assume the other
        // follows.
        [Description("Gets or sets the numerical error code of the error.")] get; set;
    }

    /// <summary>
    /// A message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string ErrorMessage
    {
        // May be null, unlike ErrorMessageBrief, which is marked NotNull. Code that only needs a
        // one-line message can use ErrorMessageBrief and skip the null check.
        [Description("Gets or sets a message that describes the current exception.")] get; set;
    }

    /// <summary>
    /// The first line of the error message.
    /// </summary>
    [NotNull]
    string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

    /// <summary>
    /// The exception thrown during the operation, or null reference if no error occurred.
    /// </summary>
    [CanBeNull]
    Exception Exception
    {
        // A null reference means no error occurred. ThrowIfFailed rethrows exactly this object,
        // and it does nothing when this is null.
        [Description("Gets or sets the information about the reason of the failure of the operation.")] get; set;
    }

    /// <summary>
    /// Arbitrary object that can be associated with the operation.
    /// </summary>
    [CanBeNull]
    object State
    {
        // This is opaque to the operation and is carried along for the caller's own correlation.
        // SetState assigns the same slot, as a method form of this setter.
        [Description("Gets or sets the arbitrary object associated with the operation.")] get; set;
    }

    /// <summary>
    /// Indication whether the operation has succeeded.
    /// </summary>
    bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    /// <param name="state">An arbitrary object to associate with the
    /// <see cref="_OperationResult"/>.</param>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// Throws the exception it contains, if it is not a null reference.
    /// </summary>
    /// <exception cref="Exception">The exception.</exception>
    [Description("Throws Exception if it is not a null reference.")]
    void ThrowIfFailed();

    /// <summary>
    /// Status information.
    /// </summary>
    BriviNex.BaseLib.Data.StatusInfo StatusInfo
    {
        // Status information is read-only here. No setter is declared, so it cannot be assigned
        // through this COM interface.
        [Description("Status information.")] get;
    }

    //
    // Non-exception properties
    //

    /// <summary>
    /// OPC DA value, timestamp and quality.
    /// </summary>
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
    DAVtq Vtq
    {
        // Marked CanBeNull, unlike the NotNull Vtq on the argument interfaces. Callers should
        // expect no DAVtq when the operation failed, so they should check Succeeded or Exception
        // before dereferencing it.
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")] get; set;
    }
}
}
