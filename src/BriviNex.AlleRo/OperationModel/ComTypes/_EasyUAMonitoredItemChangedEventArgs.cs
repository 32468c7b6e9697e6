/*
 * Defines the COM-visible, IUnknown-based contract for the arguments of a monitored-item change
 * event. It exposes the operation outcome (diagnostics, error text, exception and success) and the
 * arguments the item was subscribed with. The annotation names _OperationEventArgs as the source
 * of the members. The members through ToLongString form the operation part, and Arguments follows
 * them. _EasyUAEventNotificationEventArgs repeats this whole sequence in the same order before
 * adding its own members, so the two stay alike only if they are edited together. Compiled clients
 * depend on the order and the Guid.
 */
using System;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUAMonitoredItemChangedEventArgs"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Provides data for the EasyUAClient.MonitoredItemChanged event.")]
    [System.Runtime.InteropServices.Guid("3AC3E6D1-E4F1-4196-A7C1-3BDDC3D2B94F")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_OperationEventArgs))]
    public interface _EasyUAMonitoredItemChangedEventArgs
    {
        /// <summary>
        /// These System.Object members are declared again because COM clients see only the members
        /// this interface lists.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToString();
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();
        /// <summary>
        /// This is annotated as never throwing but possibly returning null.
        /// </summary>
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        System.Type GetType();
        /// <summary>
        /// DispId(0) makes this the default dispatch member. The annotation names object.ToString
        /// as its source.
        /// </summary>
        [System.ComponentModel.Description("The display string for the current object.")]
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString { get; }

        /// <summary>
        /// Assigning null is paired with ArgumentNullException, so the diagnostics are replaced
        /// with a collection, never cleared to null.
        /// </summary>
        [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { get; set; }
        /// <summary>
        /// The count and summary are read-only and computed by the implementing object.
        /// </summary>
        [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
        int DiagnosticsCount { get; }
        [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
        [JetBrains.Annotations.NotNull]
        string DiagnosticsSummary { get; }
        [System.ComponentModel.Description("Gets or sets the error ID of the error.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorId { get; set; }
        [System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorMessage { get; set; }
        /// <summary>
        /// This is declared non-null even though ErrorMessage may be null, so callers can show it
        /// directly.
        /// </summary>
        [System.ComponentModel.Description("The first line of the error message.")]
        [JetBrains.Annotations.NotNull]
        string ErrorMessageBrief { get; }

        /// <summary>
        /// Exception is settable and nullable. Its normalized form and Succeeded below have no
        /// setters in this contract.
        /// </summary>
        [System.ComponentModel.Description("Gets the current exception. Contains null reference when no exception.")]
        [JetBrains.Annotations.CanBeNull]
        System.Exception Exception { get; set; }

        [System.ComponentModel.Description("A normalized Diagnostics collection.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection NormalizedDiagnostics { get; }
        [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
        [JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.NormalizedException NormalizedException { get; }
        /// <summary>
        /// Succeeded is read-only. COM clients cannot mark the operation as succeeded themselves.
        /// </summary>
        [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
        bool Succeeded { get; }
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();
        /// <summary>
        /// The return type is the base OperationEventArgs, not this interface, so callers must cast
        /// the result.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.OperationModel.OperationEventArgs MemberwiseClone();
        [System.ComponentModel.Description("Returns a long string representation of the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToLongString();

        /// <summary>
        /// Arguments is the only member beyond the operation part. It is non-null and rejects null
        /// with ArgumentNullException. Its type is the value type that the dictionary contract
        /// stores under int keys.
        /// </summary>
        [System.ComponentModel.Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments Arguments { get; set; }

    }
}
