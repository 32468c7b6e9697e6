using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComplexEventProcessing
{
    /// <summary>
    /// A payload for OPC Alarms&amp;Events notifications.
    /// </summary>
    [ComVisible(false)]
    [Description("A payload for OPC Alarms&Events notifications.")]
    [DisplayName("OPC-A&E Notification Payload")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AENotificationPayload : Object2
    {
        /// <summary>
        /// A constant for a default event severity.
        /// </summary>
        public const int DefaultEventSeverity = 9999;

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AENotificationPayload()
            : this("", "", false, false, new AEEventDataPayload())
        {
        }

        /// <summary>
        /// Constructor that takes notification event arguments.
        /// </summary>
        /// <param name="eventArgs">A <see cref="EasyAENotificationEventArgs"/> object containing source
        /// information about the event.</param>
        public AENotificationPayload([NotNull] EasyAENotificationEventArgs eventArgs)
            : this(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)),
                MakeDefaultEventPayload(Always.PassThroughNonNull(eventArgs, nameof(eventArgs))))
        {
        }

        /// <summary>
        /// Constructor that takes notification event arguments
        /// and default event information (which will be used when the event data are null).
        /// </summary>
        /// <param name="eventArgs">A <see cref="EasyAENotificationEventArgs"/> object containing source
        /// information about the event.</param>
        /// <param name="defaultEventDataPayload">A <see cref="AEEventDataPayload"/> containing
        /// default event information.</param>
        public AENotificationPayload([NotNull] EasyAENotificationEventArgs eventArgs,
            [NotNull] AEEventDataPayload defaultEventDataPayload)
            : this(
                ((AEEventsSubscriptionArguments) Always.PassThroughNonNull(eventArgs, nameof(eventArgs)).Arguments).ServerDescriptor.ToString() ?? "",
                GetErrorId(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)), "??"),
                Always.PassThroughNonNull(eventArgs, nameof(eventArgs)).Refresh,
                Always.PassThroughNonNull(eventArgs, nameof(eventArgs)).RefreshComplete,
                GetEventPayload(Always.PassThroughNonNull(eventArgs, nameof(eventArgs))
                    .EventData, Always.PassThroughNonNull(defaultEventDataPayload, nameof(defaultEventDataPayload))))
        {
        }

        /// <summary>
        /// Constructor that takes all properties.
        /// </summary>
        public AENotificationPayload(
            [NotNull] string server, [NotNull] string errorId, bool refresh, bool refreshComplete,
            [NotNull] AEEventDataPayload eventDataPayload)
        {
            // All three references must be non-null, because Equals, GetHashCode and ToString use
            // the fields without null checks. The setters keep the same rule after construction.
            Always.RequiresNotNull(server, nameof(server));
            Always.RequiresNotNull(errorId, nameof(errorId));
            Always.RequiresNotNull(eventDataPayload, nameof(eventDataPayload));

            // Assigns the fields directly because the arguments were validated above. Going
            // through the setters would only repeat the check.
            _server = server;

            _errorId = errorId;
            Refresh = refresh;
            RefreshComplete = refreshComplete;

            _eventDataPayload = eventDataPayload;
        }

        #endregion
        #region Public Members

        /// <summary>
        /// Compares two object instances for value equality.
        /// </summary>
        /// <param name="left">The object instance specified on the left-hand side of the equality sign.</param>
        /// <param name="right">The object instance specified on the right-hand side of the equality sign.</param>
        /// <returns>True when object instances are considered equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] AENotificationPayload left, [CanBeNull] AENotificationPayload right)
        {
            // Static object.Equals is true when both sides are null and false when only one is.
            // Otherwise it calls the overridden Equals(object), so these operators never throw on
            // null.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two object instances for value inequality.
        /// </summary>
        /// <param name="left">The object instance specified on the left-hand side of the inequality sign.</param>
        /// <param name="right">The object instance specified on the right-hand side of the inequality sign.</param>
        /// <returns>True when object instances are considered non-equal; false otherwise.</returns>
        public static bool operator !=([CanBeNull] AENotificationPayload left, [CanBeNull] AENotificationPayload right)
        {
            return !Equals(left, right);
        }

        #endregion
        #region Conversion

        /// <summary>
        /// Converts <see cref="EasyAENotificationEventArgs"/> to an instance of this class.
        /// </summary>
        /// <param name="eventArgs">The instance of <see cref="EasyAENotificationEventArgs"/> to convert.</param>
        /// <returns>The converted value.</returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator AENotificationPayload(
            [CanBeNull] EasyAENotificationEventArgs eventArgs)
        {
            return FromEasyAENotificationEventArgs(eventArgs);
        }

        /// <summary>
        /// Converts <see cref="EasyAENotificationEventArgs"/> to an instance of this class.
        /// </summary>
        /// <param name="eventArgs">The instance of <see cref="EasyAENotificationEventArgs"/> to convert.</param>
        /// <returns>The converted value.</returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static AENotificationPayload FromEasyAENotificationEventArgs(
            [CanBeNull] EasyAENotificationEventArgs eventArgs)
        {
            // A null input gives null instead of throwing, which the ContractAnnotation on the
            // conversion promises. Each non-null input builds a new instance through the
            // single-argument constructor.
            return eventArgs != null ? new AENotificationPayload(eventArgs) : null;
        }

        #endregion
        #region Implementation

        /// <summary>
        /// The operation's ErrorId is used when it succeeded or when it has a non-empty ErrorId,
        /// with null mapped to "". Only a failure with no error ID gets the default. For example,
        /// Succeeded=false with ErrorId="" gives "??", and Succeeded=true with ErrorId=null gives
        /// "".
        /// </summary>
        [NotNull]
        private static string GetErrorId([NotNull] OperationEventArgs eventArgs, [NotNull] string defaultErrorId)
        {
            return (eventArgs.Succeeded || !string.IsNullOrEmpty(eventArgs.ErrorId))
                ? eventArgs.ErrorId ?? ""
                : defaultErrorId;
        }

        /// <summary>
        /// When there is no event data, the given default payload instance itself is stored, not a
        /// new one. Changes made through it later are seen by every notification that received it.
        /// </summary>
        [NotNull]
        private static AEEventDataPayload GetEventPayload([CanBeNull] AEEventData eventData,
            [NotNull] AEEventDataPayload defaultEventDataPayload)
        {
            return (eventData != null) ? new AEEventDataPayload(eventData) : defaultEventDataPayload;
        }

        /// <summary>
        /// Used by the single-argument constructor. A notification without event data then carries
        /// the error message as its event message with severity DefaultEventSeverity (9999). An
        /// absent message becomes "".
        /// </summary>
        [NotNull]
        private static AEEventDataPayload MakeDefaultEventPayload([NotNull] EasyAENotificationEventArgs eventArgs)
        {
            return new AEEventDataPayload
            {
                Severity = DefaultEventSeverity,
                Message = eventArgs.ErrorMessage ?? ""
            };
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Name of the OPC-A&amp;E server.
        /// </summary>
        [DefaultValue("")]
        [Description("A string specifying the OPC-A&E server.")]
        [DisplayName("Server")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Server
        {
            get { return _server; }
            // Rejecting null keeps the non-null rule that equality, hashing and formatting depend
            // on.
            set { _server = Always.PassThroughNonNull(value, nameof(value)); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _server;

        /// <summary>
        /// Error ID.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets the error ID of the error.")]
        [DisplayName("Error ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ErrorId
        {
            get { return _errorId; }
            set { _errorId = Always.PassThroughNonNull(value, nameof(value)); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _errorId;

        /// <summary>
        /// Gets a value denoting whether this notification was triggered by the Refresh() method.
        /// </summary>
        [DefaultValue(false)]
        [Description("Denotes whether this notification was triggered by subscription refresh.")]
        [DisplayName("Refresh")]
        public bool Refresh { get; set; }

        /// <summary>
        /// Gets a value denoting whether this notification is the last one of all caused by a Refresh()
        /// method call.
        /// </summary>
        [DefaultValue(false)]
        [Description("When True, this notification denotes that the subscription refresh is complete.")]
        [DisplayName("Refresh Complete")]
        public bool RefreshComplete { get; set; }

        /// <summary>
        /// Payload for A&amp;E events.
        /// </summary>
        [Description("The event payload.")]
        [DisplayName("Event Data Payload")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public AEEventDataPayload EventDataPayload
        {
            get { return _eventDataPayload; }
            set { _eventDataPayload = Always.PassThroughNonNull(value, nameof(value)); }
        }
        // ReSharper disable once InconsistentNaming

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AEEventDataPayload _eventDataPayload;

        #endregion
        #region object, Object2 Overrides

        /// <summary>
        /// Determines whether this instance is equal to given object instance.
        /// </summary>
        /// <param name="obj">The object instance to compare this object instance with.</param>
        /// <returns>True if both objects are equal. False otherwise.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            // A reference to the same instance is equal without comparing fields.
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match means an instance of a derived type never equals a base instance,
            // so equality stays symmetric. It also makes the cast below succeed.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AENotificationPayload) obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // Unchecked lets the multiplications by 397 wrap on overflow instead of throwing when
            // arithmetic checking is on.
            unchecked
            {
                // Refresh and RefreshComplete are left out of the hash. This keeps equal objects
                // hashing alike, because Equals compares a superset of these fields.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _server.GetHashCode();
                hashCode = (hashCode * 397) ^ _eventDataPayload.GetHashCode();
                hashCode = (hashCode * 397) ^ _errorId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Computes a string representation of the contents of this instance.
        /// </summary>
        public override string ToString()
        {
            // The prefix is added only for a non-empty ErrorId, formatted with the current
            // culture. For example, ErrorId "E1" yields "*** Error ID: E1. " followed by the event
            // payload text.
            string result = "";
            if (!string.IsNullOrEmpty(ErrorId))
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, "*** Error ID: {0}. ",
                    ErrorId);
            return result + EventDataPayload?.ToString();
        }

        /// <summary>
        /// Determines whether this instance is equal to another instance.
        /// </summary>
        /// <param name="other">Other instance to compare this instance with.</param>
        /// <returns>True when both instances are found equal; false otherwise.</returns>
        protected bool Equals([NotNull] AENotificationPayload other)
        {
            // Equals(object) has already ruled out null and the wrong type before calling this.
            Always.RequiresNotNull(other, nameof(other));

            // Base state and all five members must match. The payload is compared with its own
            // Equals, which relies on the field being non-null.
            return base.Equals(other) &&
                   (_server == other._server) &&
                   _eventDataPayload.Equals(other._eventDataPayload) &&
                   (_errorId == other._errorId) &&
                   (Refresh == other.Refresh) &&
                   (RefreshComplete == other.RefreshComplete);
        }

        #endregion
        #region Class Invariant

        // ReSharper disable once InconsistentNaming
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Designer Support

        /// <summary>
        /// Component-model designers find ResetX and ShouldSerializeX methods by name through
        /// reflection, so they work while private. Renaming the property requires renaming both
        /// methods.
        /// </summary>
        private void ResetEventDataPayload()
        {
            EventDataPayload = new AEEventDataPayload();
        }

        private bool ShouldSerializeEventDataPayload()
        {
            // The payload is persisted only when it differs from a newly constructed default
            // payload.
            return EventDataPayload != new AEEventDataPayload();
        }

        #endregion
    }
}
