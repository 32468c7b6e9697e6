using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="EasyUAClient.EventNotification"/> event.
    /// </summary>
    [ComVisible(true)]
    [Guid("1E7ECB5E-16B7-4829-BAD4-7086E3173C75")]
    [ComDefaultInterface(typeof(_EasyUAEventNotificationEventArgs))]
    [ClassInterface(ClassInterfaceType.None)]
    // ReSharper disable once RedundantAttributeUsageProperty
    [CLSCompliant(true)]
    [Description("Provides data for the EasyUAClient.EventNotification event.")]
    [Designable]
    [DisplayName("AlleRo Event Notification Event Arguments")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAEventNotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    [Serializable]
    // Note: The object is mutable, and therefore cannot derive from SealableObject.
    public class EasyUAEventNotificationEventArgs : EasyUAMonitoredItemChangedEventArgs, _EasyUAEventNotificationEventArgs
    {
        /// <summary>
        /// Creates an instance.
        /// </summary>
        public EasyUAEventNotificationEventArgs()
            : this(DefaultArguments)
        {
        }

        /// <summary>
        /// Creates an instance copying the values from another one.
        /// </summary>
        public EasyUAEventNotificationEventArgs([NotNull] EasyUAEventNotificationEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // EventData gets its own copy, so changing the copy's event data leaves the source
            // untouched; null stays null rather than becoming an empty object.
            EventData = eventArgs.EventData is null ? null : new UAEventData(eventArgs.EventData);
            // The three refresh flags are plain booleans and are copied by value.
            Refresh = eventArgs.Refresh;
            RefreshComplete = eventArgs.RefreshComplete;
            RefreshInitiated = eventArgs.RefreshInitiated;
        }

        /// <summary>
        /// Creates an instance supplying the arguments.
        /// </summary>
        public EasyUAEventNotificationEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
        }

        /// <summary>
        /// Used for deserialization in the binary serialization format.
        /// </summary>
        // ReSharper disable once UnusedParameter.Local
        protected EasyUAEventNotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base call has already rejected a null info; this repeat check guards the reads
            // below if that base call is ever changed.
            Always.RequiresNotNull(info, nameof(info));
            // The keys read here must match the names written in GetObjectData exactly, or
            // deserialization fails. EventData may come back as null, because GetObjectData stores
            // a null EventData as it is.
            EventData = info.GetObject<UAEventData>(nameof(EventData));
            Refresh = info.GetBoolean(nameof(Refresh));
            RefreshComplete = info.GetBoolean(nameof(RefreshComplete));
            RefreshInitiated = info.GetBoolean(nameof(RefreshInitiated));
        }

        /// <summary>
        /// Overloads the equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUAEventNotificationEventArgs left, [CanBeNull] EasyUAEventNotificationEventArgs right)
        {
            // Goes through object.Equals, which handles null on either side and then calls the
            // virtual Equals override. Two nulls compare equal; one null does not.
            return Equals(left, right);
        }

        /// <summary>
        /// Overloads the inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUAEventNotificationEventArgs left, [CanBeNull] EasyUAEventNotificationEventArgs right)
        {
            // Defined as the exact negation of the equality operator, so the two can never
            // disagree.
            return !Equals(left, right);
        }

        #region Public Properties

        /// <summary>
        /// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
        /// </summary>
        // ReSharper disable once AnnotateNotNullMember
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
        [DisplayName("Arguments")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        // ReSharper disable once RedundantNameQualifier
        public new EasyUAMonitoredItemArguments Arguments
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            get => base.Arguments;
            // Redeclares the base Arguments with the same null rule so the property grid and the
            // testers see it on this type. Both the getter and the setter pass through to the base
            // storage.
            set
            {
                // Null is rejected even though the base setter checks as well; the InvalidValue
                // attribute above expects ArgumentNullException here.
                Always.RequiresNotNull(value, nameof(value));

                base.Arguments = value;
            }
        }

        /// <summary>
        /// Event notification information.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        [DefaultValue(null)]
        [Description("Event notification information.")]
        [DisplayName("Event Data")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEventDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        // ReSharper disable once RedundantNameQualifier
        [ValidValues(typeof(UAEventData))]
        public UAEventData? EventData { get; set; }

        /// <summary>
        /// Denotes whether this notification was triggered by subscription refresh.
        /// </summary>
        [DefaultValue(false)]
        [Description("Denotes whether this notification was triggered by subscription refresh.")]
        [DisplayName("Refresh")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Refresh { get; set; }

        /// <summary>
        /// When True, this notification denotes that the subscription refresh is complete.
        /// </summary>
        [DefaultValue(false)]
        [Description("When True, this notification denotes that the subscription refresh is complete.")]
        [DisplayName("Refresh Complete")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RefreshComplete { get; set; }

        /// <summary>
        /// When True, this notification denotes that the subscription refresh has been initiated.
        /// </summary>
        [DefaultValue(false)]
        [Description("When True, this notification denotes that the subscription refresh has been initiated.")]
        [DisplayName("Refresh Initiated")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RefreshInitiated { get; set; }

        /// <summary>
        /// Status information corresponding to the contents of the event arguments.
        /// </summary>
        [DefaultValue(StatusInfo.Unknown)]
        [Description("Status information corresponding to the contents of the event arguments.")]
        [DisplayName("Status Info")]
        [XmlIgnore]
        // ReSharper disable once RedundantNameQualifier
        public StatusInfo StatusInfo
        {
            // Read-only and derived, so it is not stored: it is excluded from XML, binary data and
            // equality.
            get
            {
                // A notification that carries an exception is reported as Error even if
                // EventData is also present.
                if (Exception != null)
                    return StatusInfo.Error;
                // Without event data nothing can be judged, so a default-constructed instance
                // reports Unknown.
                if (EventData is null)
                    return StatusInfo.Unknown;

                return StatusInfo.Normal;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Null first, then the same reference as a fast path, then an exact runtime type
            // match. A subclass therefore never equals a base instance, which keeps equality
            // symmetric.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyUAEventNotificationEventArgs)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance, suitable for use in hashing algorithms and data structures
        /// such as a hash table.
        /// </summary>
        public override int GetHashCode()
        {
            // The XOR below cannot overflow. Unchecked keeps a checked build from throwing if a
            // multiply is added later.
            unchecked
            {
                // Only the base hash and EventData are mixed in. The refresh flags are left out,
                // which is allowed because objects that are equal have equal flags and therefore
                // still hash equal.
                var hashCode = base.GetHashCode();

                // ReSharper disable once RedundantNameQualifier
                hashCode = hashCode ^ (EventData?.GetHashCode() ?? 0);

                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // The base text comes first. Each true flag and the event data are appended after it,
            // joined by "; ". For example: "[state] ...; Refresh; RefreshComplete".
            var pieces = new List<string> { base.ToString() };
            if (Refresh)
                pieces.Add(nameof(Refresh));
            if (RefreshComplete)
                pieces.Add(nameof(RefreshComplete));
            if (RefreshInitiated)
                pieces.Add(nameof(RefreshInitiated));
            // A null EventData adds nothing, so there is no empty trailing segment.
            if (EventData != null)
                pieces.Add(EventData.ToString());

            return string.Join("; ", pieces);
        }
        
        /// <summary>
        /// Creates new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor, so EventData and Arguments are copied as well,
            // not shared with the clone.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base writes Arguments first. The key names here must stay in step with the
            // deserialization constructor.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Null is stored as it is, and the reader accepts it.
            info.AddValue(nameof(EventData), EventData);
            info.AddValue(nameof(Refresh), Refresh);
            info.AddValue(nameof(RefreshComplete), RefreshComplete);
            info.AddValue(nameof(RefreshInitiated), RefreshInitiated);
        }

        #endregion

        #region COM-visible Methods

        // For COM clients this gives the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAEventNotificationEventArgs.DisplayString => ToString();

        // Note: This method is needed for COM interop. Even though a method of the same name is defined in System.Object, 
        // its visibility is changed by defining it here, so that you can call it from JScript. 
        // ReSharper disable once RedundantNameQualifier
        System.Type _EasyUAEventNotificationEventArgs.GetType() => GetType();

        #endregion

        #region Protected Members

        /// <summary>
        /// Compares this instance for equality with an instance of the same type.
        /// </summary>
        // ReSharper disable once UnusedMethodReturnValue.Local
        protected bool Equals([NotNull] EasyUAEventNotificationEventArgs other)
        {
            // Reached only from Equals(object) after the exact type check, so other is guaranteed
            // to be this type.
            Always.RequiresNotNull(other, nameof(other));

            // EventData is compared with ==, which here uses UAEventData's own operator or
            // reference identity. Both values being null counts as equal.
            return
                base.Equals(other) &&
                EventData == other.EventData &&
                Refresh == other.Refresh &&
                RefreshComplete == other.RefreshComplete &&
                RefreshInitiated == other.RefreshInitiated;
        }

        /// <summary>
        /// Reads an XML element from the specified reading stream, populating the target object.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them: base data, then
            // EventData, then the three flags. Changing the order on one side breaks
            // round-tripping.
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // A missing EventData element leaves EventData null, matching the writer, which skips
            // null.
            EventData = reader.DeserializeIfPresent<UAEventData>(nameof(EventData), XmlNs);
            // A missing element reads as false. This mirrors the writer, which leaves out flags
            // that equal false.
            Refresh = reader.ReadElementContentAsBooleanWithDefault(nameof(Refresh), XmlNs, false);
            RefreshComplete = reader.ReadElementContentAsBooleanWithDefault(nameof(RefreshComplete), XmlNs, false);
            RefreshInitiated = reader.ReadElementContentAsBooleanWithDefault(nameof(RefreshInitiated), XmlNs, false);
        }

        /// <summary>
        /// Writes an XML element to the specified writing stream, writing out the contents of the target object.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Each write here must match a read in ReadXmlElement, in the same order.
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.SerializeIfNotNull(nameof(EventData), XmlNs, EventData);
            writer.WriteElementStringAsBooleanWithDefault(nameof(Refresh), XmlNs, Refresh, false);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RefreshComplete), XmlNs, RefreshComplete, false);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RefreshInitiated), XmlNs, RefreshInitiated, false);
        }

        #endregion

        #region Private Properties

        // Namespace used for every element this class reads and writes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Util

        [NotNull]
        private EasyUAEventNotificationEventArgs DeepClone()
        {
            // The copy constructor does the deep copy work.
            return new EasyUAEventNotificationEventArgs(this);
        }

        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        protected void ResetArguments()
        {
            // DefaultArguments builds a new instance on every access, so resetting never shares
            // one object between event args.
            Arguments = DefaultArguments;
        }

        /// <summary>
        /// Determines whether the property should be serialized, and hence has non-default value.
        /// </summary>
        protected bool ShouldSerializeArguments()
        {
            // Because DefaultArguments is always a new object, this gives the intended result only
            // if the != operator on the arguments type compares by value.
            return Arguments != DefaultArguments;
        }

        #endregion
    }
}
