using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComplexEventProcessing
{
    /// <summary>Payload contents of an <see cref="AEEventData"/> object.</summary>
    /// <remarks>
    /// This class is useful for situations where a <see cref="AEEventData"/> object cannot be
    /// instantiated, but its contents must be converted to an object that is serializable.
    /// </remarks>
    /// <seealso cref="AEEventData">AEEventData class</seealso>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AEEventDataPayload
    {
        /// <summary>Default constructor. Initializes the object to its [almost] initial state.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventDataPayload()
            : this("", default(DateTime), "", 0L, 0L, 0, "", "", false, false, false, 0,
                false, default(DateTime), 0L, "")
        {
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="AEEventData"/> object.</summary>
        /// <param name="eventData">The object that serves as the input to initialize
        /// this object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventData"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventDataPayload([NotNull] AEEventData eventData)
            : this(
                eventData.QualifiedSourceName,
                eventData.Time,
                eventData.Message,
                eventData.EventType.NumericalValue,
                eventData.CategoryId,
                eventData.Severity,
                eventData.ConditionName,
                eventData.SubconditionName,
                eventData.Enabled,
                eventData.Active,
                eventData.Acknowledged,
                (int) eventData.Quality,
                eventData.AcknowledgeRequired,
                eventData.ActiveTime,
                eventData.Cookie,
                eventData.ActorId
            )
        {
            // Code Contracts treats these calls as preconditions. Null checks on the source's
            // string members match the non-null string parameters of the full constructor that
            // this call chains to.
            ContractUtils.RequiresNotNull(eventData, "eventData");
            // These string members are checked because the full constructor rejects null for each
            // of them. Value-type members need no check.
            Contract.Requires(eventData.ActorId != null);
            Contract.Requires(eventData.ConditionName != null);
            Contract.Requires(eventData.Message != null);
            Contract.Requires(eventData.QualifiedSourceName != null);
            Contract.Requires(eventData.SubconditionName != null);
        }

        /// <summary>Constructor. Initializes the object as a copy of the specified
        /// <see cref="AEEventDataPayload"/> object.</summary>
        /// <param name="eventDataPayload">The object that serves as the input to construct
        /// this object.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="eventDataPayload"/> is a
        /// null reference (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventDataPayload([NotNull] AEEventDataPayload eventDataPayload)
            : this(
                eventDataPayload.QualifiedSourceName,
                eventDataPayload.Time,
                eventDataPayload.Message,
                eventDataPayload.EventType,
                eventDataPayload.CategoryId,
                eventDataPayload.Severity,
                eventDataPayload.ConditionName,
                eventDataPayload.SubconditionName,
                eventDataPayload.Enabled,
                eventDataPayload.Active,
                eventDataPayload.Acknowledged,
                eventDataPayload.Quality,
                eventDataPayload.AcknowledgeRequired,
                eventDataPayload.ActiveTime,
                eventDataPayload.Cookie,
                eventDataPayload.ActorId
            )
        {
            // Copy constructor. It has the same preconditions as the AEEventData overload, because
            // it feeds the same non-null string parameters.
            ContractUtils.RequiresNotNull(eventDataPayload, "eventDataPayload");
            // A payload whose string property was set to null breaks the object invariant and
            // fails this precondition.
            Contract.Requires(eventDataPayload.ActorId != null);
            Contract.Requires(eventDataPayload.ConditionName != null);
            Contract.Requires(eventDataPayload.Message != null);
            Contract.Requires(eventDataPayload.QualifiedSourceName != null);
            Contract.Requires(eventDataPayload.SubconditionName != null);
        }

        /// <summary>Constructor. Initializes the object from the specified data.</summary>
        /// <param name="qualifiedSourceName">The value to be assigned
        /// to the <see cref="QualifiedSourceName"/> property.</param>
        /// <param name="time">The value to be assigned
        /// to the <see cref="Time"/> property.</param>
        /// <param name="message">The value to be assigned
        /// to the <see cref="Message"/> property.</param>
        /// <param name="eventType">The value to be assigned
        /// to the <see cref="EventType"/> property.</param>
        /// <param name="categoryId">The value to be assigned
        /// to the <see cref="CategoryId"/> property.</param>
        /// <param name="severity">The value to be assigned
        /// to the <see cref="Severity"/> property.</param>
        /// <param name="conditionName">The value to be assigned
        /// to the <see cref="ConditionName"/> property.</param>
        /// <param name="subconditionName">The value to be assigned
        /// to the <see cref="SubconditionName"/> property.</param>
        /// <param name="enabled">The value to be assigned
        /// to the <see cref="Enabled"/> property.</param>
        /// <param name="active">The value to be assigned
        /// to the <see cref="Active"/> property.</param>
        /// <param name="acknowledged">The value to be assigned
        /// to the <see cref="Acknowledged"/> property.</param>
        /// <param name="quality">The value to be assigned
        /// to the <see cref="Quality"/> property.</param>
        /// <param name="acknowledgeRequired">The value to be assigned
        /// to the <see cref="AcknowledgeRequired"/> property.</param>
        /// <param name="activeTime">The value to be assigned
        /// to the <see cref="ActiveTime"/> property.</param>
        /// <param name="cookie">The value to be assigned
        /// to the <see cref="Cookie"/> property.</param>
        /// <param name="actorId">The value to be assigned
        /// to the <see cref="ActorId"/> property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventDataPayload(
            [NotNull] string qualifiedSourceName,
            DateTime time,
            [NotNull] string message,
            long eventType,
            long categoryId,
            int severity,
            [NotNull] string conditionName,
            [NotNull] string subconditionName,
            bool enabled,
            bool active,
            bool acknowledged,
            int quality,
            bool acknowledgeRequired,
            DateTime activeTime,
            long cookie,
            [NotNull] string actorId)
        {
            // Only the five string parameters are validated. DateTime, numeric and bool arguments
            // are accepted as given, so the default constructor passes default(DateTime) and
            // zeros.
            ContractUtils.RequiresNotNull(actorId, "actorId");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            ContractUtils.RequiresNotNull(message, "message");
            ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
            ContractUtils.RequiresNotNull(subconditionName, "subconditionName");

            QualifiedSourceName = qualifiedSourceName;
            Time = time;
            Message = message;
            EventType = eventType;
            CategoryId = categoryId;
            Severity = severity;
            ConditionName = conditionName;
            SubconditionName = subconditionName;
            Enabled = enabled;
            Active = active;
            Acknowledged = acknowledged;
            Quality = quality;
            AcknowledgeRequired = acknowledgeRequired;
            ActiveTime = activeTime;
            Cookie = cookie;
            ActorId = actorId;
        }

        #region Conversion operators

        /// <summary>Converts the specified <see cref="AEEventData"/> object to
        /// <see cref="AEEventDataPayload"/> object.</summary>
        /// <param name="eventData">The object that serves as the input to construct
        /// the <see cref="AEEventDataPayload"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>An <see cref="AEEventDataPayload"/> object
        /// with the same contents as <paramref name="eventData"/>.</returns>
        [CanBeNull]
        public static implicit operator AEEventDataPayload([CanBeNull] AEEventData eventData)
        {
            // A null source converts to null rather than throwing, so implicit conversions of a
            // missing event stay null.
            return FromAEEvent(eventData);
        }

        /// <summary>Converts the specified <see cref="AEEventData"/> object to
        /// an <see cref="AEEventDataPayload"/> object.</summary>
        /// <param name="eventData">The object to be converted to
        /// an <see cref="AEEventDataPayload"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>An <see cref="AEEventDataPayload"/> object
        /// with the same contents as <paramref name="eventData"/>.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static AEEventDataPayload FromAEEvent([CanBeNull] AEEventData eventData)
        {
            // A null check is needed here because the constructor it calls reads members of
            // eventData and requires it to be non-null.
            if (eventData == null)
                return null;
            else
                return new AEEventDataPayload(eventData);
        }

        #endregion

        /// <summary>Gets or sets the qualified name of the source item.</summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string QualifiedSourceName { get; set; }

        /// <summary>Gets or sets the event’s time.</summary>
        public DateTime Time { get; set; }

        /// <summary>Gets or sets the human readable description of the event.</summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the OPC alarm and event event type.
        /// </summary>
        public long EventType { get; set; }

        /// <summary>
        /// Gets or sets the classification of the event.
        /// </summary>
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        public long CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the severity of the event.
        /// </summary>
        public int Severity { get; set; }

        /// <summary>
        /// Gets or sets the name of the condition with which the event is associated.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ConditionName { get; set; }

        /// <summary>
        /// Gets or sets the name of the subcondition, having the given state, with which
        /// the event is associated.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string SubconditionName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the condition is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the condition is active.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the condition is acknowledged.
        /// </summary>
        public bool Acknowledged { get; set; }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        public int Quality { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether acknowledgement is required.
        /// </summary>
        public bool AcknowledgeRequired { get; set; }

        /// <summary>
        /// Gets or sets the time of becoming active.
        /// </summary>
        public DateTime ActiveTime { get; set; }

        /// <summary>
        /// Gets or sets the cookie (client handle).
        /// </summary>
        public long Cookie { get; set; }

        /// <summary>
        /// Gets or sets the string representation of the user’s identifier that performed
        /// the acknowledge.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ActorId { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object in a human-readable form.
        /// </returns>
        public override string ToString()
        {
            // The null format provider means the current culture formats Time. Example: severity
            // 500, message "High", quality 192 gives "500! High @<time>; 192".
            return string.Format(null, "{0}! {1} @{2}; {3}", Severity, Message, Time, Quality);
        }

        // ReSharper disable once UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The invariant matches the [NotNull] property annotations. Setting any of these five
            // strings to null violates it when contract checking is on.
            Contract.Invariant(ActorId != null);
            Contract.Invariant(ConditionName != null);
            Contract.Invariant(Message != null);
            Contract.Invariant(QualifiedSourceName != null);
            Contract.Invariant(SubconditionName != null);
        }
    }
}
