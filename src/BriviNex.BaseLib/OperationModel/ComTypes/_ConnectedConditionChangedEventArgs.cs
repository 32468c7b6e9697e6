using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    /// <summary>
    /// COM-visible interface for the <see cref="ConnectedConditionChangedEventArgs"/> class.
    /// </summary>
    [ComVisible(true)]
    [Description("Provides data for events that describe a change in a connected condition.")]
    [Guid("290C6ABC-988A-4399-94A3-CF2C33B79961")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_OperationEventArgs))]
    [CLSCompliant(false)]
    public interface _ConnectedConditionChangedEventArgs
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);


        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();


        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <value>
        /// The Type of the current instance. Returns a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </value>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        Type GetType();


        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <value>
        /// The display string for the current object.
        /// </value>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }


        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        /// <value>
        /// The diagnostics.
        /// </value>
        /// <remarks>
        /// <para>The collection has to be non-null and all its elements non-null.</para>
        /// </remarks>
        [ElementsNotNull]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }


        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        /// <value>
        /// The diagnostics count.
        /// </value>
        /// <remarks>
        /// <para>The value reports the length of the collection that is returned by <see cref="Diagnostics"/>.</para>
        /// </remarks>
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }


        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        /// <value>
        /// The diagnostics summary.
        /// </value>
        [NotNull]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }


        /// <summary>
        /// Gets or sets the error ID of the error.
        /// </summary>
        /// <value>
        /// The error id.
        /// </value>
        [CanBeNull]
        string ErrorId { [Description("Gets or sets the error ID of the error.")] get; set; }


        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }


        /// <summary>
        /// The first line of the error message.
        /// </summary>
        /// <value>
        /// The error message brief.
        /// </value>
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }


        /// <summary>
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        [CanBeNull]
        Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }


        /// <summary>
        /// A normalized Diagnostics collection.
        /// </summary>
        /// <value>
        /// The normalized diagnostics.
        /// </value>
        [ElementsNotNull]
        [NotNull]
        NormalizedExceptionCollection NormalizedDiagnostics { [Description("A normalized Diagnostics collection.")] get; }


        /// <summary>
        /// A normalized Exception object, or null if there was no error.
        /// </summary>
        /// <value>
        /// The normalized exception.
        /// </value>
        [CanBeNull]
        NormalizedException NormalizedException { [Description("A normalized Exception object, or null if there was no error.")] get; }


        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        /// <value>
        /// <c>true</c> if succeeded; otherwise, <c>false</c>.
        /// </value>
        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <value>
        /// A new object that is a copy of this instance.
        /// </value>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();


        /// <summary>
        /// Creates a new object that is a memberwise copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [Description("Creates a new object that is a memberwise copy of the current instance.")]
        OperationEventArgs MemberwiseClone();


        /// <summary>
        /// Returns a long string representation of the current object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        [NotNull]
        [Description("Returns a long string representation of the current object.")]
        string ToLongString();


        /// <summary>
        /// Indicates whether the object is now connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if connected; otherwise, <c>false</c>.
        /// </value>
        bool Connected { [Description("Indicates whether the object is now connected.")] get; set; }


        /// <summary>
        /// Indicates the state of the connection.
        /// </summary>
        /// <value>
        /// The connection state.
        /// </value>
        [ValidValues(typeof(ConnectionState))]
        ConnectionState ConnectionState { [Description("Indicates the state of the connection.")] get; set; }


        /// <summary>
        /// When disconnected, time to next reconnection attempt. In milliseconds.
        /// </summary>
        /// <value>
        /// The retrial delay.
        /// </value>
        int RetrialDelay { [Description("When disconnected, time to next reconnection attempt. In milliseconds.")] get; set; }


        /// <summary>
        /// Status information corresponding to the contents of the event arguments.
        /// </summary>
        /// <value>
        /// The status information.
        /// </value>
        StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }

    }
}
