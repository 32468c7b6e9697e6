/*
 * Declares the COM-visible interface for the data passed to handlers of EasyAEClient's
 * Notification event. It repeats the System.Object members, the diagnostics and error members of
 * operation event args, and ToLongString. It then adds what is specific to an A&E notification:
 * the subscription Arguments that produced it, the Refresh and RefreshComplete markers, one
 * Boolean per condition property that can change, the EventData payload and a ChangeMask. Member
 * order fixes the IUnknown vtable layout, so changing it breaks COM clients built against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Provides data for the EasyAEClient.Notification event.")]
    [Guid("615EB036-EF3E-4B3F-8521-120483BF68AC")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_OperationEventArgs))]
    public interface _EasyAENotificationEventArgs
    {
        #region Selected members of System.Object
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 makes DisplayString the default member that COM clients get when they read the
        /// object's default value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.OperationModel.ComTypes._OperationEventArgs
        /// <summary>
        /// Diagnostics is declared never null and free of null entries, and assigning null is
        /// marked invalid, paired with ArgumentNullException.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        new Int32 DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        [NotNull]
        String DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        [CanBeNull]
        String ErrorId { [Description("Gets or sets the error ID of the error.")] get; set; }

        [CanBeNull]
        String ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        [NotNull]
        String ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        /// <summary>
        /// Exception is CanBeNull, with null meaning no error; per its description,
        /// NormalizedException below is null in the same case.
        /// </summary>
        [CanBeNull]
        new Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

        [NotNull]
        [ElementsNotNull]
        NormalizedExceptionCollection NormalizedDiagnostics { [Description("A normalized Diagnostics collection.")] get; }

        [CanBeNull]
        NormalizedException NormalizedException { [Description("A normalized Exception object, or null if there was no error.")] get; }

        Boolean Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();

        /// <summary>
        /// This copy is declared as the base OperationEventArgs type, not as the notification's own
        /// type, while Clone above returns a plain Object.
        /// </summary>
        [Description("Creates a new object that is a memberwise copy of the current instance.")]
        [NotNull]
        OperationEventArgs MemberwiseClone();
        #endregion

        #region Selected members of BriviNex.BaseLib.ComTypes._IToLongString
        /// <summary>
        /// ToLongString is declared never to return null, unlike ToString above, which is
        /// CanBeNull.
        /// </summary>
        [Description("Returns a long string representation of the current object.")]
        [NotNull]
        string ToLongString();
        #endregion

        #region Selected members of BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes._EasyAENotificationEventArgs
        /// <summary>
        /// Arguments links the notification back to the subscription arguments that produced it,
        /// including their State, so a handler can tell subscriptions apart; assigning null is
        /// marked invalid.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyAEEventsSubscriptionArguments Arguments { [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")] get; set; }

        /// <summary>
        /// Refresh marks notifications produced by a subscription refresh, while RefreshComplete
        /// marks the one that ends it, so a client collecting refreshed events knows when that set
        /// is finished.
        /// </summary>
        Boolean Refresh { [Description("Denotes whether this notification was triggered by subscription refresh.")] get; set; }

        Boolean RefreshComplete { [Description("When True, this notification denotes that the subscription refresh is complete.")] get; set; }

        /// <summary>
        /// EnabledChanged through AttributeChanged are eight independent Boolean flags, one per
        /// condition property, and more than one can be true in the same notification.
        /// </summary>
        Boolean EnabledChanged { [Description("Indicates to the application that the Enabled state of the condition has changed.")] get; set; }

        Boolean ActiveChanged { [Description("Indicates to the application that the Active state of the condition has changed.")] get; set; }

        Boolean AcknowledgedChanged { [Description("Indicates to the application that the Acknowledged state of the condition has changed.")] get; set; }

        Boolean QualityChanged { [Description("Indicates to the application that the Quality of the condition has changed.")] get; set; }

        Boolean SeverityChanged { [Description("Indicates to the application that the Severity of the condition has changed.")] get; set; }

        Boolean SubconditionChanged { [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")] get; set; }

        Boolean MessageChanged { [Description("Indicates to the application that the Message of the condition has changed.")] get; set; }

        Boolean AttributeChanged { [Description("Indicates to the application that one or more attributes of the condition have changed.")] get; set; }

        /// <summary>
        /// EventData is CanBeNull, so a handler must null-check it before reading any event fields.
        /// </summary>
        [CanBeNull]
        AEEventData EventData { [Description("Event notification information.")] get; set; }

        /// <summary>
        /// ChangeMask is a settable signed 16-bit mask declared separately from the Boolean flags
        /// above; this interface does not tie the two together.
        /// </summary>
        Int16 ChangeMask { [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")] get; set; }
        #endregion
    }
}
