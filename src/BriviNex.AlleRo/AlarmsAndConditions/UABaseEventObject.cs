using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes;
using BriviNex.EasyOpc.UA.Filtering;

// ReSharper disable AccessToStaticMemberViaDerivedType
namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// OPC-UA: Base event object.
    /// </summary>
    [Designable]
    [Serializable]
    [DisplayName("OPC-UA Base Event Object")]
    [Description("Contains the base event object.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABaseEventObject))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("ED33148F-DC26-4229-AF4C-41EA46A27831")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.AlarmsAndConditions.UABaseEventObjectInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UABaseEventObject))]
    public class UABaseEventObject : Info, _UABaseEventObject
    {
        /// <summary>
        /// OPC-UA: EventType.
        /// </summary>
        /// <remarks>
        /// Describes the specific type of Event.
        /// </remarks>
        [Description("Describes the specific type of Event.")]
        [DisplayName("Event Type")]
        public UANodeId EventType
        {
            get
            {
                // The value falls back to the default in two cases: when the field is absent from
                // the store, and when it is present but null. The getter therefore never returns
                // null.
                if (!_eventData.TryGetFieldValue(Operands.EventType, out UANodeId? result))
                    return DefaultNodeId;
                return result ?? DefaultNodeId;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.EventType, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="EventType"/> (invalid value).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeId DefaultEventType { get { return UANodeId.Null; } }

        // This follows the ShouldSerialize* naming pattern recognised by the component model and
        // XmlSerializer. It reports true only when the value differs from UANodeId.Null.
        private bool ShouldSerializeEventType()
        {
            // The comparison uses the UANodeId != operator against the Null node ID.
            return this.EventType != DefaultEventType;
        }

        /// <summary>
        /// OPC-UA: EventId.
        /// </summary>
        /// <remarks>
        /// Generated by the Server to uniquely identify a particular Event Notification.
        /// DataType=ByteString.
        /// </remarks>
        [Description("Generated by the Server to uniquely identify a particular Event Notification.")]
        [DisplayName("Event ID")]
        [NotNull]
        public byte[] EventId
        {
            get
            {
                // The getter returns DefaultEventId, a fresh empty array, when the field is absent
                // or null. Callers therefore always get a non-null array.
                if (!_eventData.TryGetFieldValue(Operands.EventId, out byte[]? result))
                    return DefaultEventId;
                return result ?? DefaultEventId;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.EventId, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="EventId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static byte[] DefaultEventId { get { return Array.Empty<byte>(); } }

        private bool ShouldSerializeEventId()
        {
            // An empty array counts as the default, so only non-empty IDs are serialized.
            return EventId.Length > 0;
        }

        /// <summary>
        /// OPC-UA: LocalTime.
        /// </summary>
        /// <remarks>
        /// The local time that may or may not take daylight saving time into account.
        /// </remarks>
        [Description("The local time that may or may not take daylight saving time into account.")]
        [DisplayName("Local Time")]
        public UATimeZoneData LocalTime
        {
            get
            {
                // A missing or null LocalTime yields a new UATimeZoneData from DefaultLocalTime.
                if (!_eventData.TryGetFieldValue(Operands.LocalTime, out UATimeZoneData? result))
                    return DefaultLocalTime;
                return result ?? DefaultLocalTime;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.LocalTime, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="LocalTime"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UATimeZoneData DefaultLocalTime { get { return new UATimeZoneData(); } }

        private bool ShouldSerializeLocalTime()
        {
            // This uses the != operator on UATimeZoneData, and DefaultLocalTime is a new instance
            // on every call. The result is correct only if that operator compares by value.
            return this.LocalTime != DefaultLocalTime;
        }

        /// <summary>
        /// OPC-UA: Message.
        /// </summary>
        /// <remarks>
        /// A human-readable text description of the Event.
        /// DataType=LocalizedText.
        /// </remarks>
        [Description("A human-readable text description of the Event.")]
        [DisplayName("Message")]
        public string Message
        {
            get
            {
                if (!_eventData.TryGetFieldValue(Operands.Message, out string? result))
                    return DefaultMessage;
                return result ?? DefaultMessage;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.Message, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="Message"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static string DefaultMessage { get { return string.Empty; } }

        private bool ShouldSerializeMessage()
        {
            // The comparison is ordinal string equality, so a message of "" is not serialized.
            return !Equals(this.Message, DefaultMessage);
        }

        /// <summary>
        /// OPC-UA: NodeId.
        /// </summary>
        /// <remarks>
        /// The NodeId of the event.
        /// </remarks>
        [Description("The NodeId of the event.")]
        [DisplayName("Node ID")]
        public UANodeId NodeId
        {
            get
            {
                // The fallback is UANodeId.Null, the same value that DefaultNodeId returns.
                if (!_eventData.TryGetFieldValue(Operands.NodeId, out UANodeId? result))
                    return UANodeId.Null;
                return result ?? UANodeId.Null;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.NodeId, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="NodeId"/> (invalid value).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeId DefaultNodeId { get { return UANodeId.Null; } }


        private bool ShouldSerializeNodeId()
        {
            return this.NodeId != DefaultNodeId;
        }

        /// <summary>
        /// OPC-UA: ReceiveTime.
        /// </summary>
        /// <remarks>
        /// Provides the time the OPC UA Server received the Event from the underlying device of another Server.
        /// DataType=UtcTime.
        /// </remarks>
        [Description("Provides the time the OPC UA Server received the Event from the underlying device of another Server.")]
        [DisplayName("Receive Time")]
        public DateTime ReceiveTime
        {
            get
            {
                // DateTime is a value type, so there is no null case. An absent field gives
                // default(DateTime), which is 0001-01-01 00:00:00.
                if (!_eventData.TryGetFieldValue(Operands.ReceiveTime, out DateTime result))
                    return DefaultReceiveTime;
                return result;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.ReceiveTime, value);
            }
        }

        /// <summary>
        /// The default value for <see cref="ReceiveTime"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultReceiveTime { get { return default; } }

        private bool ShouldSerializeReceiveTime()
        {
            return !Equals(this.ReceiveTime, DefaultReceiveTime);
        }

        /// <summary>
        /// OPC-UA: ReceiveTime (double).
        /// </summary>
        /// <remarks>
        /// Provides the time the OPC UA Server received the Event from the underlying device of another Server.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// DataType=UtcTime.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(hasSet: true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [DisplayName("Receive Time Double")]
        [Description("Provides the time the OPC UA Server received the Event from the underlying device of another Server. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ReceiveTimeDouble
        {
            // This converts to an OLE Automation date, where day 0 is 1899-12-30. For example,
            // 2000-01-01 00:00 becomes 36526.0, and 12:00 on that day becomes 36526.5. ToOADate
            // maps the default DateTime to 0.0.
            get { return ReceiveTime.ToOADate(); }
            // FromOADate accepts only the OLE Automation date range. Values outside it throw
            // ArgumentException.
            private set { ReceiveTime = DateTime.FromOADate(value); }
        }

        private bool ShouldSerializeReceiveTimeDouble()
        {
            // This is tied to ReceiveTime, not to the double value, so both forms are serialized
            // or skipped together.
            return !Equals(this.ReceiveTime, DefaultReceiveTime);
        }

        /// <summary>
        /// OPC-UA: Severity.
        /// </summary>
        /// <remarks>
        /// An indication of the urgency of the Event.
        /// DataType=UInt16.
        /// </remarks>
        [DefaultValue(DefaultSeverity)]
        [Description("An indication of the urgency of the Event.")]
        [DisplayName("Severity")]
        public int Severity
        {
            get
            {
                // An absent Severity reads as DefaultSeverity, which is 0. The store keeps it as
                // an int even though the remark gives its DataType as UInt16.
                if (!_eventData.TryGetFieldValue(Operands.Severity, out int result))
                    return DefaultSeverity;
                return result;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.Severity, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="Severity"/>.
        /// </summary>
        public const int DefaultSeverity = 0;

        /// <summary>
        /// OPC-UA: SourceName.
        /// </summary>
        /// <remarks>
        /// Provides a description of the source of the Event.
        /// DataType=String.
        /// </remarks>
        [Description("Provides a description of the source of the Event.")]
        [DisplayName("Source Name")]
        public string SourceName
        {
            get
            {
                // A missing or null source name becomes an empty string.
                if (!_eventData.TryGetFieldValue(Operands.SourceName, out string? result))
                    return DefaultSourceName;
                return result ?? DefaultSourceName;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.SourceName, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="SourceName"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static string DefaultSourceName { get { return string.Empty; } }

        private bool ShouldSerializeSourceName()
        {
            return !Equals(this.SourceName, DefaultSourceName);
        }

        /// <summary>
        /// OPC-UA: SourceNode.
        /// </summary>
        /// <remarks>
        /// Identifies the Node that the Event originated from.
        /// </remarks>
        [Description("Identifies the Node that the Event originated from.")]
        [DisplayName("Source Node")]
        public UANodeId SourceNode
        {
            get
            {
                // The fallback is UANodeId.Null, the same value that DefaultSourceNode returns.
                if (!_eventData.TryGetFieldValue(Operands.SourceNode, out UANodeId? result))
                    return UANodeId.Null;
                return result ?? UANodeId.Null;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.SourceNode, value);
            }
        }

        /// <summary>
        /// The default value for property <see cref="SourceNode"/> (invalid value).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeId DefaultSourceNode { get { return UANodeId.Null; } }

        private bool ShouldSerializeSourceNode()
        {
            return this.SourceNode != DefaultSourceNode;
        }

        /// <summary>
        /// OPC-UA: Time.
        /// </summary>
        /// <remarks>
        /// Provides the time the Event occurred.
        /// DataType=UtcTime.
        /// </remarks>
        [Description("Provides the time the Event occurred.")]
        [DisplayName("Time")]
        public DateTime Time
        {
            get
            {
                // An absent Time reads as default(DateTime), which ShouldSerializeTime then treats
                // as "not set".
                if (!_eventData.TryGetFieldValue(Operands.Time, out DateTime result))
                    return DefaultTime;
                return result;
            }
            private set
            {
                _eventData.SetFieldValue(Operands.Time, value);
            }
        }

        /// <summary>
        /// The default value for <see cref="Time"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultTime { get { return default; } }

        private bool ShouldSerializeTime()
        {
            return !Equals(this.Time, DefaultTime);
        }

        /// <summary>
        /// OPC-UA: Time (double).
        /// </summary>
        /// <remarks>
        /// Provides the time the Event occurred.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// DataType=UtcTime.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(hasSet: true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [DisplayName("Time Double")]
        [Description("Provides the time the Event occurred. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TimeDouble
        {
            // This is the same OLE Automation conversion as ReceiveTimeDouble. For example,
            // 2000-01-01 06:00 becomes 36526.25.
            get { return Time.ToOADate(); }
            private set { Time = DateTime.FromOADate(value); }
        }

        // This is decided by Time itself, so a time that is exactly the default is never
        // serialized in either form.
        private bool ShouldSerializeTimeDouble()
        {
            return !Equals(this.Time, DefaultTime);
        }

        #region Operands
        /// <summary>
        /// Operands for <see cref="UAEventFilter"/>.
        /// </summary>
        [ComVisible(false)]
        public static class Operands
        {
            [UsedImplicitly]
            static void ClassInvariant()
            {
                // Empty
            }

            /// <summary>
            /// NodeId
            /// <i>(passed through from corresponding OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand NodeId = new(UAObjectTypeIds.BaseEventType, UAQualifiedNameCollection.Empty, UAAttributeId.NodeId);

            /// <summary>
            /// EventId
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand EventId = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/EventId");

            /// <summary>
            /// EventType
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand EventType = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/EventType");

            /// <summary>
            /// SourceNode
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand SourceNode = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/SourceNode");

            /// <summary>
            /// SourceName
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand SourceName = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/SourceName");

            /// <summary>
            /// Time
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand Time = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Time");

            /// <summary>
            /// ReceiveTime
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand ReceiveTime = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/ReceiveTime");

            /// <summary>
            /// LocalTime
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand LocalTime = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/LocalTime");

            /// <summary>
            /// Message
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand Message = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Message");

            /// <summary>
            /// Severity
            /// <i>(corresponding to OPC-UA variable)</i>.
            /// </summary>
            [NotNull]
            public static readonly UASimpleAttributeOperand Severity = UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Severity");
        }
        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAEventData _eventData;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UABaseEventObject()
            : this(new UAEventData())
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UABaseEventObject([NotNull] UABaseEventObject baseEventObject )
            : this(new UAEventData(Always.PassThroughNonNull(baseEventObject, nameof(baseEventObject))._eventData))
        {
        }

        // The instance uses the given store directly and does not copy it. Every getter and
        // private setter reads and writes this same object.
        internal UABaseEventObject([NotNull] UAEventData eventData)
        {
            _eventData = eventData;
        }

        [UsedImplicitly]
        void ObjectInvariant()
        {
            // Empty
        }

        /// <summary>
        /// Gets array of all field associated with the object.
        /// </summary>
        /// <value>
        /// Array of all fields associated with object.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        public static UAAttributeFieldCollection AllFields
        {
            get
            {
                // A new collection is built on every call, so callers may modify the result
                // without affecting others. The order listed here is the order of the fields it
                // returns.
                return
                    new UAAttributeFieldCollection
                    {
                        Operands.NodeId,
                        Operands.EventId,
                        Operands.EventType,
                        Operands.SourceNode,
                        Operands.SourceName,
                        Operands.Time,
                        Operands.ReceiveTime,
                        Operands.LocalTime,
                        Operands.Message,
                        Operands.Severity,
                    };
            }
        }

        /// <summary>
        /// Compares two objects of the type <see cref="UABaseEventObject"/> to determine whether one is equal to the other.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>True if the objects are equal, false if they are not.</returns>
        /// <seealso cref="Equals(Object)"/>
        public static bool operator ==([CanBeNull] UABaseEventObject? left, [CanBeNull] UABaseEventObject? right)
        {
            // The static object.Equals handles reference identity and the case where both sides
            // are null. After that, a single null side means the two differ.
            if (Equals(left, right))
                return true;

            if (left is null || right is null)
                return false;

            return left.Equals(right);
        }

        /// <summary>
        /// Compares two objects of the type <see cref="UABaseEventObject"/> to determine whether one is not equal to another.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>False if the objects are equal, true if they are not.</returns>
        /// <seealso cref="Equals(Object)"/>
        public static bool operator !=([CanBeNull] UABaseEventObject? left, [CanBeNull] UABaseEventObject? right)
        {
            // Inequality is defined in terms of ==, so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be a <see cref="UABaseEventObject"/> object, have the same value.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns>True if obj is a <see cref="UABaseEventObject"/> and its value is the same as the value of this object, false otherwise.</returns>
        /// <seealso cref="UABaseEventObject.operator ==(UABaseEventObject, UABaseEventObject)"/>
        public override bool Equals(object? obj)
        {
            // An exact runtime type match is required, so a derived instance never equals a base
            // instance even when all fields agree. This keeps the comparison symmetric.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            var other = (UABaseEventObject)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the whole field store, while Equals compares the ten properties
            // plus the base class. Equal objects are assumed to have stores that hash alike.
            return this._eventData.GetHashCode();
        }

        /// <summary>
        /// Determines whether this object is equal to the other object.
        /// </summary>
        /// <param name="other">The object to compare to this instance.</param>
        /// <returns>True if the value of this instance is the same as the value of the other object; otherwise, false.</returns>
        protected bool Equals([NotNull] UABaseEventObject other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // EventId is compared element by element with SequenceEqual because arrays use
            // reference equality. Two events with equal bytes in distinct arrays still compare
            // equal.
            return
                base.Equals(other) &&
                EventId.SequenceEqual(other.EventId) &&
                Equals(EventType, other.EventType) &&
                LocalTime.Equals(other.LocalTime) &&
                Message.Equals(other.Message) &&
                Equals(NodeId, other.NodeId) &&
                ReceiveTime.Equals(other.ReceiveTime) &&
                Severity == other.Severity &&
                SourceName.Equals(other.SourceName) &&
                Equals(SourceNode, other.SourceNode) &&
                Time.Equals(other.Time);
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the object.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the object.</returns>
        public override string ToString()
        {
            // Braces in the interpolated string are doubled to produce literal { and } around
            // EventType. For example, the output looks like: [Pump1] 500! {ns=2;i=7} "Overheat"
            // @<time>.
            return $"[{this.SourceName}] {this.Severity}! {{{this.EventType}}} \"{this.Message}\" @{this.Time}";
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return this.DeepClone();
        }

        // This returns the concrete UABaseEventObject type, so it also produces a base-typed
        // object when called on a derived instance.
        [NotNull]
        private UABaseEventObject DeepClone()
        {
            // Cloning goes through the copy constructor, so a clone gets its own event data store.
            return new UABaseEventObject(this);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is added first, then the event store is added under its own key.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The whole field store is written under the key "EventData". The deserialization
            // constructor reads that same key, so the two names must match.
            info.AddValue("EventData", _eventData);
        }
        #endregion

        /// <summary>
        /// For internal use only.
         /// </summary>
        protected UABaseEventObject([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base constructor has already consumed info, and it is checked again here before
            // the field store is read from it.
            Always.RequiresNotNull(info, nameof(info));
            // The field store is restored from the "EventData" entry written by GetObjectData.
            // Because of the NotNull expectation, a missing or null entry is not accepted.
            _eventData = info.GetObjectNotNull<UAEventData>("EventData");
        }

        #region _UABaseEventObject Members

        Type _UABaseEventObject.GetType()
        {
            // The COM interface exposes the runtime type through base.GetType(). That call
            // resolves to the inherited System.Object method, since this explicit member does not
            // call itself.
            return base.GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABaseEventObject.DisplayString
        {
            get { return this.ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        object[] _UABaseEventObject.EventId
        {
            // Each byte is boxed into an object[] for COM clients. The array is built anew on
            // every access, so changes to it do not reach the stored EventId.
            get { return this.EventId.Cast<object>().ToArray(); }
        }
        #endregion

        #region XML serialization & deserialization.
        /// <summary>
        /// Reads XML element known to the current class from XML, and optionally delegates the rest to the base class.
        /// </summary>
        /// <param name="reader"> Reader to read XML from.</param>
        /// <remarks>
        /// Note that when implementing this, if you are unsure about exact correspondence between Clr member names ans XML element names,
        /// use <see cref="GetClrMemberName(XmlReader)"/> and <see cref="GetXmlElementName(String)"/>.
        /// </remarks>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The base class elements must be read first, matching WriteXmlElement, which writes
            // the base elements before this class's elements. Reordering one side without the
            // other would misalign the element sequence.
            base.ReadXmlElement(reader);
            // Each property is read in a fixed order, which must match the write order in
            // WriteXmlElement. When an element is missing, the Default* value is used, so an
            // omitted element round-trips to the same value.
            this.EventId = reader.ReadElementContentAsArrayOfByteWithDefault(nameof(this.EventId), this.XmlNs, DefaultEventId);
            this.EventType = reader.DeserializeWithDefault(nameof(this.EventType), this.XmlNs, DefaultEventType);
            this.LocalTime = reader.DeserializeWithDefault(nameof(this.LocalTime), this.XmlNs, DefaultLocalTime);
            // Message and SourceName are read here, but only Message and SourceName are written
            // with the same names and order in WriteXmlElement. Keeping both methods in step
            // matters because each read falls back to the default when its element is absent.
            this.Message = reader.ReadElementContentAsStringWithDefault(nameof(this.Message), this.XmlNs, DefaultMessage);
            this.NodeId = reader.DeserializeWithDefault(nameof(this.NodeId), this.XmlNs, DefaultNodeId);
            this.ReceiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault(nameof(this.ReceiveTime), this.XmlNs, DefaultReceiveTime);
            this.Severity = reader.ReadElementContentAsIntWithDefault(nameof(this.Severity), this.XmlNs, DefaultSeverity);
            this.SourceName = reader.ReadElementContentAsStringWithDefault(nameof(this.SourceName), this.XmlNs, DefaultSourceName);
            this.SourceNode = reader.DeserializeWithDefault(nameof(this.SourceNode), this.XmlNs, DefaultSourceNode);
            this.Time = reader.ReadElementContentAsDateTimeRoundtripWithDefault(nameof(this.Time), this.XmlNs, DefaultTime);
        }
        /// <summary>
        /// Writes XML element known to the current class to XML, and optionally delegates the rest to the base class.
        /// </summary>
        /// <param name="writer">Writer to write XML to.</param>
        /// <remarks>
        /// Note that when implementing this, if you are unsure about exact correspondence between Clr member names ans XML element names,
        /// use <see cref="GetXmlElementName(String)"/> or just write XML elements directly (not using <see cref="Info.WriteXmlElement(XmlWriter)"/> method).
        /// </remarks>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // The base class elements go first so that ReadXmlElement, which reads the base first,
            // sees the same order.
            base.WriteXmlElement(writer);
            // EventId is written only when it is non-empty. An empty array is skipped, and the
            // reader then restores DefaultEventId, which is also empty.
            if (this.ShouldSerializeEventId())
                writer.WriteElementStringAsArrayOfByte(nameof(this.EventId), this.XmlNs, this.EventId);
            // The *WithDefault writers omit an element whose value equals the given default, and
            // the matching reader restores that default. Any change to a Default* property must
            // therefore keep both sides consistent.
            writer.SerializeWithDefault(nameof(this.EventType), this.XmlNs, this.EventType, DefaultEventType);
            writer.SerializeWithDefault(nameof(this.LocalTime), this.XmlNs, this.LocalTime, DefaultLocalTime);
            writer.WriteElementStringWithDefault(nameof(this.Message), this.XmlNs, this.Message, DefaultMessage);
            writer.SerializeWithDefault(nameof(this.NodeId), this.XmlNs, this.NodeId, DefaultNodeId);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault(nameof(this.ReceiveTime), this.XmlNs, this.ReceiveTime, DefaultReceiveTime);
            writer.WriteElementStringAsIntWithDefault(nameof(this.Severity), this.XmlNs, this.Severity, DefaultSeverity);
            writer.WriteElementStringWithDefault(nameof(this.SourceName), this.XmlNs, this.SourceName, DefaultSourceName);
            writer.SerializeWithDefault(nameof(this.SourceNode), this.XmlNs, this.SourceNode, DefaultSourceNode);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault(nameof(this.Time), this.XmlNs, this.Time, DefaultTime);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from the data-contract namespace of the runtime type, and both
            // reading and writing use it. Elements written under one type's namespace are found
            // only when read under that same namespace.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }
        #endregion
    }
}
