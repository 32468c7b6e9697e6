namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

#endregion

#pragma warning disable CS0618 // Allow deprecated ancestor interfaces

/// <summary>
/// Holds result of an OPC-UA Write operation.
/// </summary>
[Description("Holds result of an OPC-UA Write operation.")]
[Guid("262AFFB0-449E-4A62-8E35-000988C0487B")]
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationResult))]
[CLSCompliant(false)]
public interface _UAWriteResult
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    [ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString
    {
        // DisplayString has DispId 0, so COM and scripting clients use it as the default member;
        // its text comes from the object's own ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    /// <param name="format">The format to use.</param>
    /// <param name="formatProvider">The provider to use to format the value.</param>
    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider);

    /// <summary>
    /// Converts the value of the current object to its equivalent string representation using the specified format.
    /// </summary>
    /// <param name="format">The format to use.</param>
    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string? format);

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Diagnostics information (such as warnings) assembled during the operation.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// value is a null reference.
    /// </exception>
    [NotNull]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    [ItemNotNull]
    ExceptionCollection Diagnostics
    {
        // The getter never returns null and holds no null items; assigning null throws
        // ArgumentNullException rather than clearing the collection.
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        get;
        // To empty the diagnostics, assign an empty collection instead of null.
        set;
    }

    /// <summary>
    /// Count of diagnostic information elements assembled during the operation.
    /// </summary>
    int DiagnosticsCount
    {
        // This count is read-only and follows the Diagnostics collection, so change the collection
        // rather than expecting to set the count.
        [Description("Count of diagnostic information elements assembled during the operation.")]
        get;
    }

    /// <summary>
    /// Textual summary of diagnostics information, one message per line.
    /// </summary>
    [NotNull]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    string DiagnosticsSummary
    {
        // The summary is never null, and with no diagnostics it holds no message lines.
        [Description("Textual summary of diagnostics information, one message per line.")]
        get;
    }

    /// <summary>
    /// Gets or sets the error ID of the error.
    /// </summary>
    [CanBeNull]
    string? ErrorId
    {
        [Description("Gets or sets the error ID of the error.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets a message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string? ErrorMessage
    {
        [Description("Gets or sets a message that describes the current exception.")]
        get;
        set;
    }

    /// <summary>
    /// The first line of the error message.
    /// </summary>
    [NotNull]
    string ErrorMessageBrief
    {
        // Unlike ErrorMessage, this is never null, so callers can print it without a null check.
        [Description("The first line of the error message.")]
        get;
    }

    /// <summary>
    /// Gets or sets the information about the reason of the failure of the operation.
    /// </summary>
    [CanBeNull]
    Exception? Exception
    {
        // Succeeded and ThrowIfFailed both depend on this value, so setting it turns a successful
        // result into a failed one.
        [Description("Gets or sets the information about the reason of the failure of the operation.")]
        get;
        set;
    }

    /// <summary>
    /// A normalized Diagnostics collection.
    /// </summary>
    /// <value>
    /// A <see cref="NormalizedExceptionCollection"/> object.
    /// </value>
    /// <remarks>
    /// The normalized <see cref="Diagnostics"/> collection converts `null` to `string.Empty` for
    /// better compatibility with scripting languages.
    /// </remarks>
    [NotNull, ItemNotNull]
    NormalizedExceptionCollection NormalizedDiagnostics
    {
        // Script clients should read this rather than Diagnostics, because null entries come back
        // as empty strings here.
        [Description("A normalized Diagnostics collection.")]
        get;
    }

    /// <summary>
    /// A normalized Exception object, or null if there was no error.
    /// </summary>
    /// <value>
    /// A <see cref="IException"/> object.
    /// </value>
    /// <remarks>
    /// The normalized <see cref="Exception"/> object converts `null` to `string.Empty`, a standard
    /// <see cref="Exception"/> object to <see cref="IException"/>, an
    /// <see cref="Exceptional"/> object to <see cref="IException"/> (deep-cloning the inner
    /// exception if present) for better compatibility with scripting languages.
    /// </remarks>
    [CanBeNull]
    NormalizedException? NormalizedException
    {
        // This is null only when there was no error; otherwise it wraps Exception in a form that
        // scripting languages can read.
        [Description("A normalized Exception object, or null if there was no error.")]
        get;
    }

    /// <summary>
    /// Gets or sets the arbitrary object associated with the operation.
    /// </summary>
    [CanBeNull]
    object? State
    {
        [Description("Gets or sets the arbitrary object associated with the operation.")]
        get;
        set;
    }

    /// <summary>
    /// Gets indication whether the operation has succeeded.
    /// </summary>
    bool Succeeded
    {
        // Succeeded is read-only and follows the Exception property, so it cannot be set on its
        // own.
        [Description("Gets indication whether the operation has succeeded.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a memberwise copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a memberwise copy of the current instance.
    /// </returns>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationResult MemberwiseClone();

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    /// <param name="state">The arbitrary object to associate with the operation.</param>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object? state);
    
    /// <summary>
    /// Throws Exception if it is not a null reference.
    /// </summary>
    [Description("Throws Exception if it is not a null reference.")]
    void ThrowIfFailed();

    /// <summary>
    /// Determines whether the value written was accepted but was clamped.
    /// </summary>
    bool Clamped
    {
        // Clamped can be true even when the write succeeded, because the server accepted the value
        // only after adjusting it.
        [Description("Determines whether the value written was accepted but was clamped.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the processing will complete asynchronously.
    /// </summary>
    bool CompletesAsynchronously
    {
        // When this is true, the result may not yet reflect the final outcome of the write.
        [Description("Determines whether the processing will complete asynchronously.")]
        get;
        set;
    }
}

#pragma warning restore CS0618

}
