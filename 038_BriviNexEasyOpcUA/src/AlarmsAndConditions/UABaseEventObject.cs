/*
 * Wraps one UAEventData record as an OPC UA base event, exposing its ten standard fields as
 * properties that look each value up by the matching filter operand and fall back to a default
 * when the field is absent. Each getter casts its operand from the nested Operands class to a
 * UAAttributeField key, and AllFields lists those same ten operands. Equality, hashing, cloning
 * and binary serialization all go through the single event-data field. XML writing and reading
 * visit the fields in one shared alphabetical order under a fixed namespace. COM clients see the
 * object through the _UABaseEventObject interface, which adds a display string and an object-array
 * view of the event id.
 */
namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    using System;
    using System.Linq;
    using System.Xml;
    using System.ServiceModel;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Security;
    using System.Security.Permissions;
    using System.Globalization;
    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes;
    using BriviNex.EasyOpc.UA.Filtering;

    /// <summary>
    /// Contains the base event object.
    /// </summary>
    /// <remarks>
    /// This object holds information as specified by the baseEventType in the UA specification.
    /// This type's structure is equivalent to UA Part 9 baseEventType.
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("ED33148F-DC26-4229-AF4C-41EA46A27831")]
    [ComDefaultInterface(typeof(_UABaseEventObject))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
        Justification = "Type with April-2013 pattern.")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable",
        Justification = "Type with April-2013 pattern.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [CLSCompliant(true)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.AlarmsAndConditions.UABaseEventObjectInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABaseEventObject))]
    [Description("Contains the base event object.")]
    public class UABaseEventObject : Info, _UABaseEventObject
    {
        // Declared const rather than as a forwarding property like the other defaults, so that it
        // can be the argument of the DefaultValue attribute on Severity. The getter, the XML
        // reader and the XML writer use the same value, so an event without a severity field reads
        // and writes as 0.
        public const int DefaultSeverity = 0;

        // The only instance state. Every property getter, Equals, GetHashCode, the copy
        // constructor and binary serialization go through this object. It is assigned once in a
        // constructor and kept non-null by the constructor checks and ObjectInvariant.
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
        /// <param name="baseEventObject">Object to copy values from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABaseEventObject([NotNull] UABaseEventObject baseEventObject)
            : this(new UAEventData(baseEventObject._eventData))
        {
            ContractUtils.RequiresNotNull(baseEventObject, nameof(baseEventObject));
        }

        /// <summary>
        /// Full ctor.
        /// </summary>
        /// <param name="eventData">Data of the event.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        internal UABaseEventObject(
            [NotNull] UAEventData eventData)
        {
            // The default and copy constructors both chain into this one, so this check is what
            // establishes the non-null rule on _eventData. A null argument fails here instead of
            // surfacing later as a null reference inside a getter.
            ContractUtils.RequiresNotNull(eventData, nameof(eventData));

            this._eventData = eventData;
        }

        /// <summary>
        /// Deserialize the object from the binary stream
        /// </summary>
        /// <param name="info">SerializationInfo object containing the information required to serialize
        /// this class</param>
        /// <param name="context">StreamingContext object containing the source of the serialized stream
        /// associated with this class.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UABaseEventObject([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            // The key must match the one GetObjectData writes. The base constructor has already
            // restored the Info part of the state from the same SerializationInfo before this line
            // runs.
            this._eventData = (UAEventData)info.GetValue("EventData", typeof(UAEventData));
        }

        /// <summary>
        /// Collection of all possible fields.
        /// </summary>
        [NotNull]
        public static UAAttributeFieldCollection AllFields
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeFieldCollection>();
                Contract.Ensures(Contract.Result<UAAttributeFieldCollection>() != null);

                // A new collection instance is built on every access. It holds the ten base-event
                // operands cast to attribute fields, in this order, so no caller shares an
                // instance with another.
                UAAttributeFieldCollection result = new UAAttributeFieldCollection(new UAAttributeField[]
                {
                    (UAAttributeField)Operands.EventId,
                    (UAAttributeField)Operands.EventType,
                    (UAAttributeField)Operands.NodeId,
                    (UAAttributeField)Operands.SourceName,
                    (UAAttributeField)Operands.SourceNode,
                    (UAAttributeField)Operands.Severity,
                    (UAAttributeField)Operands.Message,
                    (UAAttributeField)Operands.ReceiveTime,
                    (UAAttributeField)Operands.Time,
                    (UAAttributeField)Operands.LocalTime
                });
                return result;
            }
        }

        public static bool operator ==([CanBeNull] UABaseEventObject left, [CanBeNull] UABaseEventObject right)
        {
            // The same reference, including both sides being null, is equal without calling
            // Equals.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if (ReferenceEquals(left, null) ||
                ReferenceEquals(right, null)) // Henceforth, we know the left is not null.
            {
                return false;
            }
            // Both sides are non-null here. Equals(object) also requires the same runtime type, so
            // a derived event object never equals a base one, even when the event data match.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] UABaseEventObject left, [CanBeNull] UABaseEventObject right)
        {
            // Defined through == so the two operators cannot disagree.
            return !(left == right);
        }

        // These default properties forward to UAEventData, so the XML reader defaults and the XML
        // writer comparisons share one definition per field with the event-data type.
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public static byte[] DefaultEventId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<byte[]>();
                return UAEventData.DefaultEventId;
            }
        }

        [NotNull]
        public static UANodeId DefaultEventType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return UAEventData.DefaultEventType;
            }
        }

        [NotNull]
        public static UATimeZoneData DefaultLocalTime
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UATimeZoneData>();
                return UAEventData.DefaultLocalTime;
            }
        }

        [NotNull]
        public static String DefaultMessage
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();
                return UAEventData.DefaultMessage;
            }
        }

        [NotNull]
        public static UANodeId DefaultNodeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return UAEventData.DefaultNodeId;
            }
        }

        public static DateTime DefaultReceiveTime
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DateTime>();
                return UAEventData.DefaultReceiveTime;
            }
        }

        [NotNull]
        public static String DefaultSourceName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();
                return UAEventData.DefaultSourceName;
            }
        }

        [NotNull]
        public static UANodeId DefaultSourceNode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return UAEventData.DefaultSourceNode;
            }
        }

        public static DateTime DefaultTime
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DateTime>();
                return UAEventData.DefaultTime;
            }
        }

        [Description("Generated by the Server to uniquely identify a particular Event Notification.")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public byte[] EventId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<byte[]>();
                byte[] value;
                // The field is looked up by the EventId operand cast to an attribute-field key.
                // When the event data hold no such field, DefaultEventId is returned.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.EventId, out value) ? value : UAEventData.DefaultEventId;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("Describes the specific type of Event.")]
        public UANodeId EventType
        {
            get
            {
                UANodeId value;
                // Both an absent field and a stored null give DefaultEventType, the same value that
                // ShouldSerializeEventType and the XML writer compare against.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.EventType, out value) ? (value ?? DefaultEventType) : DefaultEventType;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("The local time that may or may not take daylight saving time into account.")]
        public UATimeZoneData LocalTime
        {
            get
            {
                UATimeZoneData value;
                // Same pattern as EventType: an absent field and a stored null both yield
                // DefaultLocalTime.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.LocalTime, out value) ? (value ?? DefaultLocalTime) : DefaultLocalTime;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("A human-readable text description of the Event.")]
        public String Message
        {
            get
            {
                String value;
                // An absent field and a stored null both yield DefaultMessage, so the string
                // passed to ToString and the XML writer is the default rather than null.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.Message, out value) ? (value ?? DefaultMessage) : DefaultMessage;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("The NodeId of the event.")]
        // ReSharper disable once StringLiteralTypo
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NodeId",
            Justification = "string value NodeId intended")]
        public UANodeId NodeId
        {
            get
            {
                UANodeId value;
                // Here both the absent and the stored-null case fall back to UANodeId.Null, not to
                // DefaultNodeId.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.NodeId, out value) ? (value ?? UANodeId.Null) : UANodeId.Null;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("Provides the time the OPC UA Server received the Event from the underlying device of another Server.")]
        public DateTime ReceiveTime
        {
            get
            {
                DateTime value;
                // DateTime is a value type, so only an absent field needs a fallback. In that case
                // DefaultReceiveTime is returned.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.ReceiveTime, out value) ? value : DefaultReceiveTime;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [DefaultValue(DefaultSeverity)]
        [Description("An indication of the urgency of the Event.")]
        public int Severity
        {
            get
            {
                Int32 value;
                // An event whose data carry no severity field reports DefaultSeverity, which is 0.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.Severity, out value) ? value : DefaultSeverity;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("Provides a description of the source of the Event.")]
        public String SourceName
        {
            get
            {
                String value;
                // The absent and the stored-null case both give an empty string, so SourceName
                // never returns null, and ToString always has text for its first placeholder.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.SourceName, out value) ? (value ?? "") : "";
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("Identifies the Node that the Event originated from.")]
        public UANodeId SourceNode
        {
            get
            {
                UANodeId value;
                // Follows NodeId: a missing or null source node becomes UANodeId.Null.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.SourceNode, out value) ? (value ?? UANodeId.Null) : UANodeId.Null;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [Description("Provides the time the Event occurred.")]
        public DateTime Time
        {
            get
            {
                DateTime value;
                // Without a stored time this returns default(DateTime), which is DateTime.MinValue
                // with an unspecified kind.
                return this._eventData.TryGetFieldValue((UAAttributeField)Operands.Time, out value) ? value : default(DateTime);
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="Object" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [ContractVerification(false)]
        public override bool Equals(Object obj)
        {
            // Comparing exact runtime types, rather than testing with 'is', keeps the result
            // symmetric when one side is a subclass.
            if ((obj == null) ||
                (GetType() != obj.GetType())) // same type required by implementation of ==
            {
                return false;
            }
            UABaseEventObject other = (UABaseEventObject)obj;
            // Overload resolution picks the protected Equals(UABaseEventObject), which compares
            // only the event data.
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes only the event data, which is also all that Equals compares once the types
            // match. Objects that are equal therefore hash alike as long as UAEventData keeps its
            // own hash and equality consistent.
            return this._eventData.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String" />, that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" />, that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // For example, SourceName "Pump1", Severity 500, Message "Overheat" and some Time give
            // [Pump1] 500! "Overheat" @ followed by the time in the current culture's format.
            return String.Format(CultureInfo.CurrentCulture, "[{0}] {1}! \"{2}\" @{3}",
                SourceName, Severity, Message, Time);
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>Copy of this instance.</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone holds its own UAEventData instance,
            // built from this object's data.
            return this.DeepClone();
        }

        /// <summary>
        /// Retrieves the data needed to serialize an object.
        /// </summary>
        /// <param name="info">SerializationInfo object containing the information required
        /// to serialize this class</param>
        /// <param name="context">StreamingContext object containing the source and destination
        /// of the serialized stream associated.</param>
        [SecurityCritical]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Covered by 'unexplainable' contract above, not understood by the checker.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base part is stored first. The event data then go under the key that the
            // deserialization constructor reads back.
            base.GetObjectData(info, context);

            info.AddValue("EventData", this._eventData);
        }

        #region _UABaseEventObject Members

        String _UABaseEventObject.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return this.ToString(); }
        }

        Object[] _UABaseEventObject.EventId
        {
            // COM clients receive the id as an Object array, with each byte boxed separately. A
            // three-byte id becomes a three-element array in the same order.
            get { return this.EventId.Cast<Object>().ToArray(); }
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object. </param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UABaseEventObject other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // With two arguments this is the static Object.Equals. It treats two null references
            // as equal, a single null as unequal, and otherwise calls UAEventData's own Equals.
            return Equals(this._eventData, other._eventData);
        }

        /// <summary>
        /// Reads object's data using provided XmlReader.
        /// </summary>
        /// <remarks>
        /// Call is forwarded to the base class, and then all fields that are not set to default values are read.
        /// </remarks>
        /// <param name="reader">XmlReader to read the object's data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base content is read first, matching WriteXmlElement, which writes the base
            // content before the ten fields.
            base.ReadXmlElement(reader);

            // Each helper is given the element name, the shared namespace and the default for that
            // field. The ten calls run in the same alphabetical order as the writes in
            // WriteXmlElement, because the XmlReader moves forward only. Reordering one side but
            // not the other would make later elements fall to their defaults.
            this.EventId = reader.ReadElementContentAsArrayOfByteWithDefault("EventId", this.XmlNs, DefaultEventId);
            this.EventType = reader.DeserializeWithDefault<UANodeId>("EventType", this.XmlNs, DefaultEventType);
            this.LocalTime = reader.DeserializeWithDefault<UATimeZoneData>("LocalTime", this.XmlNs, DefaultLocalTime);
            this.Message = reader.ReadElementContentAsStringWithDefault("Message", this.XmlNs, DefaultMessage);
            this.NodeId = reader.DeserializeWithDefault<UANodeId>("NodeId", this.XmlNs, DefaultNodeId);
            this.ReceiveTime = reader.ReadElementContentAsDateTimeWithDefault("ReceiveTime", this.XmlNs, DefaultReceiveTime);
            this.Severity = reader.ReadElementContentAsIntWithDefault("Severity", this.XmlNs, DefaultSeverity);
            this.SourceName = reader.ReadElementContentAsStringWithDefault("SourceName", this.XmlNs, DefaultSourceName);
            this.SourceNode = reader.DeserializeWithDefault<UANodeId>("SourceNode", this.XmlNs, DefaultSourceNode);
            this.Time = reader.ReadElementContentAsDateTimeWithDefault("Time", this.XmlNs, DefaultTime);
        }

        /// <summary>
        /// Writes object's data using provided XmlWriter.
        /// </summary>
        /// <remarks>
        /// Call is forwarded to the base class, and then all fields that are not set to default values are written.
        /// </remarks>
        /// <param name="writer">XmlWriter to write the object's data to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // EventId is the only field written under an explicit ShouldSerialize test. An empty
            // id array is omitted, and any non-empty one is written.
            if (this.ShouldSerializeEventId())
            {
                writer.WriteElementStringAsArrayOfByte("EventId", this.XmlNs, this.EventId);
            }
            // The remaining fields go through helpers that receive the same default values the
            // reader passes for the matching element.
            writer.SerializeWithDefault("EventType", this.XmlNs, this.EventType, DefaultEventType);
            writer.SerializeWithDefault("LocalTime", this.XmlNs, this.LocalTime, DefaultLocalTime);
            writer.WriteElementStringWithDefault("Message", this.XmlNs, this.Message, DefaultMessage);
            writer.SerializeWithDefault("NodeId", this.XmlNs, this.NodeId, DefaultNodeId);
            // RoundtripKind keeps the DateTimeKind in the text, so a UTC receive time is read back
            // as UTC instead of being shifted to local time.
            writer.WriteElementStringAsDateTimeWithDefault("ReceiveTime", this.XmlNs, this.ReceiveTime, XmlDateTimeSerializationMode.RoundtripKind, DefaultReceiveTime);
            writer.WriteElementStringAsIntWithDefault("Severity", this.XmlNs, this.Severity, DefaultSeverity);
            writer.WriteElementStringWithDefault("SourceName", this.XmlNs, this.SourceName, DefaultSourceName);
            writer.SerializeWithDefault("SourceNode", this.XmlNs, this.SourceNode, DefaultSourceNode);
            writer.WriteElementStringAsDateTimeWithDefault("Time", this.XmlNs, this.Time, XmlDateTimeSerializationMode.RoundtripKind, DefaultTime);
        }

        [NotNull]
        private String XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();
                // One fixed namespace for every element. The reader and the writer both take it
                // from here, so changing it changes the names that existing XML documents must
                // use.
                return EasyOpcNamespace.Https20160701;
            }
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Copy of the object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UABaseEventObject DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UABaseEventObject>();

            // Built through the copy constructor, so Clone and the copy constructor produce the
            // same result.
            UABaseEventObject result = new UABaseEventObject(this);
            return result;
        }

        /// <summary>
        /// Object invariant is maintained among all non-private methods.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariant, checked around non-private members when contract checking
            // is enabled.
            Contract.Invariant(this._eventData != null);
        }

        // System.ComponentModel looks up methods named ShouldSerialize plus a property name by
        // reflection to decide whether a property differs from its default. Severity has no such
        // method because its DefaultValue attribute serves the same purpose. Within this class
        // only ShouldSerializeEventId is called directly, by WriteXmlElement.
        private bool ShouldSerializeEventId()
        {
            // A zero-length id counts as unset. Any id with one or more bytes is serialized.
            return this.EventId.Length != 0;
        }

        private bool ShouldSerializeEventType()
        {
            return this.EventType != DefaultEventType;
        }

        private bool ShouldSerializeLocalTime()
        {
            return this.LocalTime != DefaultLocalTime;
        }

        private bool ShouldSerializeMessage()
        {
            return this.Message != DefaultMessage;
        }

        private bool ShouldSerializeNodeId()
        {
            return this.NodeId != DefaultNodeId;
        }

        private bool ShouldSerializeReceiveTime()
        {
            return this.ReceiveTime != DefaultReceiveTime;
        }

        private bool ShouldSerializeSourceName()
        {
            return this.SourceName != DefaultSourceName;
        }

        private bool ShouldSerializeSourceNode()
        {
            return this.SourceNode != DefaultSourceNode;
        }

        private bool ShouldSerializeTime()
        {
            return this.Time != DefaultTime;
        }

        Type _UABaseEventObject.GetType()
        {
            // The COM interface declares its own GetType member. Forwarding to base.GetType, which
            // is Object.GetType, means a derived object still reports its derived runtime type.
            return base.GetType();
        }

        // Each operand is created once during static initialization and shared. The getters above
        // cast these same objects to UAAttributeField keys, and AllFields gathers them, so a field
        // is identified the same way everywhere. NodeId is built directly from BaseEventType with
        // an empty browse path and the NodeId attribute id. The other nine come from
        // UAFilterElements.SimpleAttribute with a one-step browse path. ComVisible(false) keeps
        // this class out of the COM surface, while its outer class stays visible.
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [ComVisible(false)]
        // ReSharper disable once InvalidXmlDocComment
#pragma warning disable 1584,1711,1572,1581
        /// <summary>
        /// Contains filter operands appropriate for this type of object.
        /// </summary>
#pragma warning restore 1584,1711,1572,1581
        public static class Operands
        {
            /// <summary>
            /// /NodeId
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand NodeId =
                new UASimpleAttributeOperand(UAObjectTypeIds.BaseEventType, UAQualifiedNameCollection.Empty,
                    UAAttributeId.NodeId);

            /// <summary>
            /// /EventId
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand EventId =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/EventId");

            /// <summary>
            /// /EventType
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand EventType =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/EventType");

            /// <summary>
            /// /SourceNode
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand SourceNode =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/SourceNode");

            /// <summary>
            /// /SourceName
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand SourceName =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/SourceName");

            /// <summary>
            /// /Time
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand Time =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Time");

            /// <summary>
            /// /ReceiveTime
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand ReceiveTime =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/ReceiveTime");

            /// <summary>
            /// /LocalTime
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand LocalTime =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/LocalTime");

            /// <summary>
            /// /Message
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand Message =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Message");

            /// <summary>
            /// /Severity
            /// </summary>
            [NotNull]
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
            [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
                Justification = "Cannot express is in the contract yet.")]
            public static readonly UASimpleAttributeOperand Severity =
                UAFilterElements.SimpleAttribute(UAObjectTypeIds.BaseEventType, "/Severity");
        }
    }
}
