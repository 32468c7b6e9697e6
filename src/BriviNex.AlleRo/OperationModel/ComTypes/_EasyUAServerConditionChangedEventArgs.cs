/*
 * Defines the COM-visible, IUnknown-based contract for the arguments of a server condition change
 * event. It starts with the operation outcome members that the other event contracts share. These
 * are followed by the connection state, the reconnection delay, statistics, status, the
 * communication profile and the endpoint. The annotation names _ConnectedConditionChangedEventArgs
 * as the source of the members. The CommunicationProfile getter and setter carry separate throw
 * annotations: it can be read freely, but assigning null is declared to fail. Member order and the
 * Guid fix the binary layout for compiled clients.
 */
using System;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUAServerConditionChangedEventArgs"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Provides data for the EasyUAClient.ServerConditionChanged event.")]
    [System.Runtime.InteropServices.Guid("EB380053-871B-4F51-932E-CB1E25C5154C")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs))]
    public interface _EasyUAServerConditionChangedEventArgs
    {
        /// <summary>
        /// The object members are declared again so COM clients can call them through this
        /// interface.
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
        /// DispId(0) marks the default dispatch member, which the annotation ties to
        /// object.ToString.
        /// </summary>
        [System.ComponentModel.Description("The display string for the current object.")]
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString { get; }

        /// <summary>
        /// InvalidValue here is the same testing attribute, brought in by the using directive. Null
        /// is paired with ArgumentNullException.
        /// </summary>
        [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { get; set; }
        /// <summary>
        /// DiagnosticsCount has no setter; its value comes from the implementing object.
        /// </summary>
        [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
        int DiagnosticsCount { get; }
        [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
        [JetBrains.Annotations.NotNull]
        string DiagnosticsSummary { get; }
        /// <summary>
        /// ErrorId and ErrorMessage are nullable and settable independently of Exception.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the error ID of the error.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorId { get; set; }
        [System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorMessage { get; set; }
        [System.ComponentModel.Description("The first line of the error message.")]
        [JetBrains.Annotations.NotNull]
        string ErrorMessageBrief { get; }

        /// <summary>
        /// Exception is nullable. The normalized exception and Succeeded below are read-only in
        /// this contract.
        /// </summary>
        [System.ComponentModel.Description("Gets the current exception. Contains null reference when no exception.")]
        [JetBrains.Annotations.CanBeNull]
        System.Exception Exception { get; set; }

        [System.ComponentModel.Description("A normalized Diagnostics collection.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection NormalizedDiagnostics { get; }
        /// <summary>
        /// The normalized exception may be null, while the normalized diagnostics above are always
        /// declared non-null.
        /// </summary>
        [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
        [JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.NormalizedException NormalizedException { get; }
        [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
        bool Succeeded { get; }
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();
        /// <summary>
        /// The return type is the base OperationEventArgs, so COM callers must cast the result.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.OperationModel.OperationEventArgs MemberwiseClone();
        [System.ComponentModel.Description("Returns a long string representation of the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToLongString();

        /// <summary>
        /// The annotation restricts ConnectionState to members of CommunicationConnectionState. COM
        /// passes enums as integers, so the type alone cannot keep out other numbers.
        /// </summary>
        [System.ComponentModel.Description("Indicates the state of the connection.")]
        [ValidValues(typeof (CommunicationConnectionState))]
        CommunicationConnectionState ConnectionState { get; set; }
        /// <summary>
        /// IsConnected has no setter, unlike ConnectionState. The contract leaves deriving it to
        /// the implementing object.
        /// </summary>
        [System.ComponentModel.Description("Indicates whether the object is now connected.")]
        bool IsConnected { get; }
        /// <summary>
        /// RetrialDelay is a plain int with no range annotation. For example, 5000 means five
        /// seconds before the next attempt.
        /// </summary>
        [System.ComponentModel.Description("When disconnected, time to next reconnection attempt. In milliseconds.")]
        int RetrialDelay { get; set; }
        /// <summary>
        /// Statistics is a settable snapshot, declared non-null.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets statistics for the connected condition at the moment the event was generated.")]
        [JetBrains.Annotations.NotNull]
        ConnectedConditionStatistics Statistics { get; set; }
        /// <summary>
        /// StatusInfo is read-only with no nullability annotation; the implementing object reports
        /// it.
        /// </summary>
        [System.ComponentModel.Description("Status information corresponding to the contents of the event arguments.")]
        BriviNex.BaseLib.Data.StatusInfo StatusInfo { get; }
        /// <summary>
        /// CommunicationProfile carries its throw annotations on the separate accessors, not on the
        /// property.
        /// </summary>
        [System.ComponentModel.Description("The OPC UA communication profile used by the connection.")]
        [JetBrains.Annotations.NotNull]
        UACommunicationProfile CommunicationProfile
        {
            // Reading the profile is declared never to throw.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            // Assigning null is declared to raise ArgumentNullException, which keeps the non-null
            // annotation above true.
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }
        /// <summary>
        /// EndpointDescriptor is non-null and uses the same descriptor type that
        /// _EasyUAMonitoredItemArguments uses for its connection target.
        /// </summary>
        [System.ComponentModel.Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [JetBrains.Annotations.NotNull]
        UAEndpointDescriptor EndpointDescriptor { get; set; }

    }
}
