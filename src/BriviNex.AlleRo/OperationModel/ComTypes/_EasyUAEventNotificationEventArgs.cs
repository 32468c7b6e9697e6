/*
 * Defines the COM-visible contract for the arguments of an OPC-UA event notification. Through it,
 * COM clients read the operation outcome, the arguments the item was subscribed with, the event
 * payload and the refresh markers. The interface is IUnknown-based, so clients bind to its members
 * by vtable slot rather than by name. That makes the declaration order and the Guid a binary
 * contract with compiled clients: reordering or removing members, or changing the Guid, breaks
 * them. The members from ToString through Arguments repeat, in the same order, those of
 * _EasyUAMonitoredItemChangedEventArgs. EventData, the three refresh flags and StatusInfo follow
 * them.
 */
using System;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUAEventNotificationEventArgs"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Provides data for the EasyUAClient.EventNotification event.")]
    [System.Runtime.InteropServices.Guid("7A12AC93-3C60-496F-959A-DD1732AB9740")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_EasyUAMonitoredItemChangedEventArgs))]
    public interface _EasyUAEventNotificationEventArgs
    {
        /// <summary>
        /// System.Object members are declared again because a COM client sees only what the
        /// interface lists. Without these four, ToString, Equals, GetHashCode and GetType could not
        /// be called from COM.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToString();
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();
        /// <summary>
        /// The annotations declare that this never throws but may return null, so COM callers
        /// should check the result before using it.
        /// </summary>
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        System.Type GetType();
        /// <summary>
        /// DispId(0) makes this the default member for callers that bind by dispatch ID. The
        /// annotation names object.ToString as its implementation.
        /// </summary>
        [System.ComponentModel.Description("The display string for the current object.")]
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString { get; }

        /// <summary>
        /// The setter exists, but the collection and its items are declared non-null. The test
        /// annotation pairs null with ArgumentNullException, so assigning null is expected to fail
        /// rather than clear the diagnostics.
        /// </summary>
        [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { get; set; }
        /// <summary>
        /// DiagnosticsCount and DiagnosticsSummary have no setters. The implementing object
        /// produces their values; clients cannot store them.
        /// </summary>
        [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
        int DiagnosticsCount { get; }
        [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
        [JetBrains.Annotations.NotNull]
        string DiagnosticsSummary { get; }
        /// <summary>
        /// ErrorId and ErrorMessage are nullable and settable on their own. The interface holds no
        /// logic that keeps them in step with Exception.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the error ID of the error.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorId { get; set; }
        [System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
        [JetBrains.Annotations.CanBeNull]
        string ErrorMessage { get; set; }
        /// <summary>
        /// This is declared non-null even when ErrorMessage may be null, so COM callers can display
        /// it without checking for null.
        /// </summary>
        [System.ComponentModel.Description("The first line of the error message.")]
        [JetBrains.Annotations.NotNull]
        string ErrorMessageBrief { get; }

        /// <summary>
        /// Exception is nullable and settable, while NormalizedException and Succeeded below have
        /// no setters in this contract.
        /// </summary>
        [System.ComponentModel.Description("Gets the current exception. Contains null reference when no exception.")]
        [JetBrains.Annotations.CanBeNull]
        System.Exception Exception { get; set; }

        /// <summary>
        /// The normalized collection is always declared non-null with non-null items, whereas the
        /// normalized exception below may be null.
        /// </summary>
        [System.ComponentModel.Description("A normalized Diagnostics collection.")]
        [JetBrains.Annotations.NotNull]
        [JetBrains.Annotations.ItemNotNull]
        BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection NormalizedDiagnostics { get; }
        [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
        [JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.NormalizedException NormalizedException { get; }
        [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
        bool Succeeded { get; }
        /// <summary>
        /// Clone returns a plain object, and MemberwiseClone returns the base OperationEventArgs
        /// type, not this interface. COM callers must therefore cast either result. MemberwiseClone
        /// also exposes publicly what System.Object keeps protected.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.OperationModel.OperationEventArgs MemberwiseClone();
        [System.ComponentModel.Description("Returns a long string representation of the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToLongString();

        /// <summary>
        /// This is the last member shared with the monitored-item change contract. It is non-null,
        /// and assigning null is paired with ArgumentNullException. Its class has the COM contract
        /// _EasyUAMonitoredItemArguments.
        /// </summary>
        [System.ComponentModel.Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments Arguments { get; set; }
        /// <summary>
        /// EventData may be null by annotation, so callers must check it before reading the event
        /// payload.
        /// </summary>
        [System.ComponentModel.Description("Event notification information.")]
        [JetBrains.Annotations.CanBeNull]
        UAEventData EventData { get; set; }
        /// <summary>
        /// Refresh, RefreshComplete and RefreshInitiated are three independent settable booleans.
        /// Nothing in this contract stops more than one from being true, so consumers should test
        /// each flag separately.
        /// </summary>
        [System.ComponentModel.Description("Denotes whether this notification was triggered by subscription refresh.")]
        bool Refresh { get; set; }
        [System.ComponentModel.Description("When True, this notification denotes that the subscription refresh is complete.")]
        bool RefreshComplete { get; set; }
        [System.ComponentModel.Description("When True, this notification denotes that the subscription refresh has been initiated.")]
        bool RefreshInitiated { get; set; }
        /// <summary>
        /// StatusInfo is read-only with no nullability annotation. Clients cannot assign status;
        /// the implementing object reports it.
        /// </summary>
        [System.ComponentModel.Description("Status information corresponding to the contents of the event arguments.")]
        BriviNex.BaseLib.Data.StatusInfo StatusInfo { get; }

    }
}
