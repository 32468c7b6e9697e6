/*
 * Carries the data of one alarms-and-events notification: the subscription arguments it belongs
 * to, ten flags telling which condition properties changed or whether it stems from a refresh,
 * optional event data, and a change mask. Copies are made through the copy constructor and
 * ICloneable. Binary serialization goes through GetObjectData and the protected deserialization
 * constructor, and XML through WriteXmlElement and ReadXmlElement; each pair writes and reads the
 * same names in the same order. Equality, hashing and both serializers cover Arguments, the ten
 * flags and EventData, while ChangeMask is carried only by the copy constructor and the clone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="EasyAEClient.Notification"/> event.
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(_EasyAENotificationEventArgs))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BC877226-8A44-4389-B95E-3DD44950FEF5")]
    [DesignableAttribute]
    [Serializable]
    [CLSCompliant(true)]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAENotificationEventArgs))]
    [MembersFrom(typeof(_OperationEventArgs))]
    [Description("Provides data for the EasyAEClient.Notification event.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class EasyAENotificationEventArgs : OperationEventArgs, _EasyAENotificationEventArgs, ICloneable
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        // ReSharper disable once DoNotCallOverridableMethodsInConstructor
        public EasyAENotificationEventArgs()
            : this(DefaultArguments)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventArgs">
        /// The object to copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAENotificationEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
        {
            // Both checks run before any field is set. The source must be non-null, and so must
            // its Arguments, because this object's invariant forbids a null _arguments. The
            // eventArgs == null branch only keeps the second condition from dereferencing null.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments != null));
            // Copies this class's members one by one. The base part is built by the implicit
            // parameterless base constructor, so base state is not taken from eventArgs here.
            Arguments = eventArgs.Arguments;
            Refresh = eventArgs.Refresh;
            RefreshComplete = eventArgs.RefreshComplete;
            EnabledChanged = eventArgs.EnabledChanged;
            ActiveChanged = eventArgs.ActiveChanged;
            AcknowledgedChanged = eventArgs.AcknowledgedChanged;
            QualityChanged = eventArgs.QualityChanged;
            SeverityChanged = eventArgs.SeverityChanged;
            SubconditionChanged = eventArgs.SubconditionChanged;
            MessageChanged = eventArgs.MessageChanged;
            AttributeChanged = eventArgs.AttributeChanged;
            EventData = eventArgs.EventData;
            // ChangeMask is copied here even though equality, hashing, GetObjectData and the XML
            // methods leave it out.
            ChangeMask = eventArgs.ChangeMask;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAENotificationEventArgs([NotNull] EasyAEEventsSubscriptionArguments arguments)
        {
            // Only Arguments is set. The ten flags start false, EventData starts null and
            // ChangeMask starts 0, which is also what the parameterless constructor produces, with
            // a fresh default Arguments.
            ContractUtils.RequiresNotNull(arguments, nameof(arguments));
            Arguments = arguments;
        }

        /// <summary>
        /// Constructor used during deserialization.
        /// </summary>
        /// <param name="info">
        /// Serialization data.
        /// </param>
        /// <param name="context">
        /// Serialization context.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAENotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores its own state from info. Here the null precondition is
            // enforced and the values written by GetObjectData are read back.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // Each key must match a name added in GetObjectData; if a key is renamed there,
            // GetValue or GetBoolean throws SerializationException here.
            Arguments = (EasyAEEventsSubscriptionArguments)info.GetValue("Arguments", typeof(EasyAEEventsSubscriptionArguments));
            Refresh = info.GetBoolean("Refresh");
            RefreshComplete = info.GetBoolean("RefreshComplete");
            EnabledChanged = info.GetBoolean("EnabledChanged");
            ActiveChanged = info.GetBoolean("ActiveChanged");
            AcknowledgedChanged = info.GetBoolean("AcknowledgedChanged");
            QualityChanged = info.GetBoolean("QualityChanged");
            SeverityChanged = info.GetBoolean("SeverityChanged");
            SubconditionChanged = info.GetBoolean("SubconditionChanged");
            MessageChanged = info.GetBoolean("MessageChanged");
            AttributeChanged = info.GetBoolean("AttributeChanged");
            // EventData was added even when null, so it can come back null. ChangeMask is not
            // stored and stays 0 after deserialization.
            EventData = (AEEventData)info.GetValue("EventData", typeof(AEEventData));
        }

        #endregion

        #region Predefined Objects

        /// <summary>
        /// Returns a new instance on every read, so ResetArguments, ShouldSerializeArguments, the
        /// parameterless constructor and the XML methods each get their own object and never share
        /// one default.
        /// </summary>
        [NotNull]
        protected static EasyAEEventsSubscriptionArguments DefaultArguments
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
                return new EasyAEEventsSubscriptionArguments();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for Arguments. The object invariant requires it to be non-null, and the
        /// setter adds no check of its own, so a null value is reported by the invariant when
        /// contract checking is on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEEventsSubscriptionArguments _arguments;

        /// <summary>
        /// Object with arguments, that were used to subscribe in the server.
        /// </summary>
        [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyAEEventsSubscriptionArguments))]
        [PropertyBehavior(visible: true)]
        public EasyAEEventsSubscriptionArguments Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        /// <summary>
        /// If true, then this event notification is triggered by refresh.
        /// </summary>
        [DefaultValue(false)]
        [Description("Denotes whether this notification was triggered by subscription refresh.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool Refresh { get; set; }

        /// <summary>
        /// If true, then this event notification informs about the end of refresh.
        /// </summary>
        [DefaultValue(false)]
        [Description("When True, this notification denotes that the subscription refresh is complete.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool RefreshComplete { get; set; }

        /// <summary>
        /// True if the Enabled state of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Enabled state of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool EnabledChanged { get; set; }

        /// <summary>
        /// True if the Active state of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Active state of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool ActiveChanged { get; set; }

        /// <summary>
        /// True if the Acknowledged state of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Acknowledged state of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool AcknowledgedChanged { get; set; }

        /// <summary>
        /// True if the Quality of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Quality of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool QualityChanged { get; set; }

        /// <summary>
        /// True if the Severity of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Severity of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool SeverityChanged { get; set; }

        /// <summary>
        /// True if the subcondition (SubconditionName) of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubconditionName")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool SubconditionChanged { get; set; }

        /// <summary>
        /// True if the Message of the condition has changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that the Message of the condition has changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool MessageChanged { get; set; }

        /// <summary>
        /// True if one or more active attributes of the condition have changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates to the application that one or more attributes of the condition have changed.")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(visible: true)]
        public bool AttributeChanged { get; set; }

        /// <summary>
        /// Event notification information (retrieved when custom event notification requested).
        /// </summary>
        [DefaultValue((string)null)]
        [Description("Event notification information.")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(AEEventData))]
        [PropertyBehavior(visible: true)]
        public AEEventData EventData { get; set; }

        /// <summary>
        /// Additional parameters to indicate to the client which properties of
        /// the condition have changed, to cause the server to send the event notification.
        /// </summary>
        [DefaultValue(0)]
        [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")]
        [ValidValue((short)0)]
        [ValidValue((short)1)]
        [ValidValue((short)255)]
        [XmlIgnore]
        [PropertyBehavior(visible: true)]
        public short ChangeMask { get; set; }

        #endregion

        #region Comparison

        /// <summary>
        /// Static contract verification is switched off for this method. The exact runtime types
        /// must match, so a derived-class instance never equals a plain EasyAENotificationEventArgs
        /// even when all members are equal. The member comparison itself is done by the protected
        /// overload.
        /// </summary>
        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            EasyAENotificationEventArgs other = (EasyAENotificationEventArgs)obj;
            return Equals(other);
        }

        /// <summary>
        /// XORs the base hash with every member that the protected Equals compares. ChangeMask is
        /// absent, matching Equals, and the trailing ^ 0 leaves the value unchanged. A bool hashes
        /// to 1 or 0, so with all other inputs fixed, switching Refresh between true and false
        /// flips only bit 0 of the result. Arguments must be non-null here, as the invariant
        /// requires.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ Arguments.GetHashCode() ^ Refresh.GetHashCode()
                ^ RefreshComplete.GetHashCode() ^ EnabledChanged.GetHashCode() ^ ActiveChanged.GetHashCode()
                ^ AcknowledgedChanged.GetHashCode() ^ QualityChanged.GetHashCode()
                ^ SeverityChanged.GetHashCode() ^ SubconditionChanged.GetHashCode() ^ MessageChanged.GetHashCode()
                ^ AttributeChanged.GetHashCode() ^ ObjectUtilities.GetHashCode(EventData) ^ 0;
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
        {
            // The same reference, including both sides being null, counts as equal without calling
            // Equals.
            if (ReferenceEquals(eventArgs1, eventArgs2))
            {
                return true;
            }
            // Casting to object makes these null tests use reference comparison instead of
            // re-entering this operator.
            if (((object)eventArgs1 == null) || ((object)eventArgs2 == null))
            {
                return false;
            }
            // Delegates to Equals(object), so the exact-type rule applies to the operator as well.
            return eventArgs1.Equals(eventArgs2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(eventArgs1 == eventArgs2);
        }

        #endregion

        #region Overridden Public Methods

        /// <summary>
        /// Every result starts with the subscription state in brackets. When Succeeded is false the
        /// base text follows; otherwise EventData, if present, is shown alone, and if it is absent
        /// a RefreshComplete marker may precede the base text. For example, with state S, Succeeded
        /// true, no EventData and RefreshComplete true, the result is "[S] RefreshComplete; "
        /// followed by the base text.
        /// </summary>
        public override string ToString()
        {
            string prefix = string.Format(CultureInfo.CurrentCulture, "[{0}] ", Arguments.State);
            if (!Succeeded)
            {
                return prefix + base.ToString();
            }
            if (EventData != null)
            {
                // In this branch the RefreshComplete flag is not reflected in the text.
                return prefix + string.Format(CultureInfo.CurrentCulture, "{0}", EventData);
            }
            return prefix + (RefreshComplete ? "RefreshComplete; " : "") + base.ToString();
        }

        #endregion

        #region Overridden Protected Methods

        /// <summary>
        /// Compares Arguments and EventData with their == operators and the ten flags by value.
        /// Base-class state and ChangeMask are not compared. The argument must be non-null, which
        /// Equals(object) ensures through its own null and type test.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAENotificationEventArgs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return
                Arguments == other.Arguments
                && Refresh == other.Refresh
                && RefreshComplete == other.RefreshComplete
                && EnabledChanged == other.EnabledChanged
                && ActiveChanged == other.ActiveChanged
                && AcknowledgedChanged == other.AcknowledgedChanged
                && QualityChanged == other.QualityChanged
                && SeverityChanged == other.SeverityChanged
                && SubconditionChanged == other.SubconditionChanged
                && MessageChanged == other.MessageChanged
                && AttributeChanged == other.AttributeChanged
                && EventData == other.EventData;
        }

        /// <summary>
        /// The base part is read first, then the members in the same order in which WriteXmlElement
        /// emits them, all in the XmlNs namespace. Each read passes the same default as the
        /// matching write: a fresh DefaultArguments, false for each flag, and no default for
        /// EventData. ChangeMask is not read and keeps its current value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            Arguments = reader.DeserializeWithDefault<EasyAEEventsSubscriptionArguments>("Arguments", XmlNs, DefaultArguments);
            Refresh = reader.ReadElementContentAsBooleanWithDefault("Refresh", XmlNs, false);
            RefreshComplete = reader.ReadElementContentAsBooleanWithDefault("RefreshComplete", XmlNs, false);
            EnabledChanged = reader.ReadElementContentAsBooleanWithDefault("EnabledChanged", XmlNs, false);
            ActiveChanged = reader.ReadElementContentAsBooleanWithDefault("ActiveChanged", XmlNs, false);
            AcknowledgedChanged = reader.ReadElementContentAsBooleanWithDefault("AcknowledgedChanged", XmlNs, false);
            QualityChanged = reader.ReadElementContentAsBooleanWithDefault("QualityChanged", XmlNs, false);
            SeverityChanged = reader.ReadElementContentAsBooleanWithDefault("SeverityChanged", XmlNs, false);
            SubconditionChanged = reader.ReadElementContentAsBooleanWithDefault("SubconditionChanged", XmlNs, false);
            MessageChanged = reader.ReadElementContentAsBooleanWithDefault("MessageChanged", XmlNs, false);
            AttributeChanged = reader.ReadElementContentAsBooleanWithDefault("AttributeChanged", XmlNs, false);
            // EventData is read through DeserializeIfPresent, which pairs with SerializeIfNotNull
            // on the writing side.
            EventData = reader.DeserializeIfPresent<AEEventData>("EventData", XmlNs);
        }

        /// <summary>
        /// Must stay in step with ReadXmlElement, using the same element names, order, namespace
        /// and defaults, after the base class writes its part. ChangeMask is not written, in line
        /// with its XmlIgnore attribute.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault<EasyAEEventsSubscriptionArguments>("Arguments", XmlNs, Arguments, DefaultArguments);
            writer.WriteElementStringAsBooleanWithDefault("Refresh", XmlNs, Refresh, false);
            writer.WriteElementStringAsBooleanWithDefault("RefreshComplete", XmlNs, RefreshComplete, false);
            writer.WriteElementStringAsBooleanWithDefault("EnabledChanged", XmlNs, EnabledChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("ActiveChanged", XmlNs, ActiveChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("AcknowledgedChanged", XmlNs, AcknowledgedChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("QualityChanged", XmlNs, QualityChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("SeverityChanged", XmlNs, SeverityChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("SubconditionChanged", XmlNs, SubconditionChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("MessageChanged", XmlNs, MessageChanged, false);
            writer.WriteElementStringAsBooleanWithDefault("AttributeChanged", XmlNs, AttributeChanged, false);
            writer.SerializeIfNotNull("EventData", XmlNs, EventData);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The one namespace used by both ReadXmlElement and WriteXmlElement, so the reader and the
        /// writer stay consistent.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return EasyAEConstants.OperationModelXmlns;
            }
        }

        /// <summary>
        /// Returns a clone of the instance.
        /// </summary>
        [NotNull]
        private EasyAENotificationEventArgs Clone()
        {
            // MemberwiseClone makes a shallow copy. Every field, ChangeMask included, is copied,
            // but members that hold objects refer to the same instances as in the original.
            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();
            return (EasyAENotificationEventArgs)MemberwiseClone();
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Code Contracts invariant: with runtime checking on, _arguments must be non-null on exit
        /// from every public member, including the Arguments setter.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_arguments != null);
        }

        #endregion

        #region Interface Implementations

        #region _EasyAENotificationEventArgs

        string _EasyAENotificationEventArgs.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The COM-facing display text is the same string that ToString builds.
                return ToString();
            }
        }

        Type _EasyAENotificationEventArgs.GetType()
        {
            // base.GetType resolves to object.GetType, so this returns the runtime type, for
            // example a derived class rather than EasyAENotificationEventArgs.
            return base.GetType();
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            // Callers outside the class reach the private shallow Clone through ICloneable.
            return Clone();
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// Writes the base state first, then one entry per member under the names the
        /// deserialization constructor reads. EventData is added even when null, and ChangeMask is
        /// left out.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("Arguments", Arguments);
            info.AddValue("Refresh", Refresh);
            info.AddValue("RefreshComplete", RefreshComplete);
            info.AddValue("EnabledChanged", EnabledChanged);
            info.AddValue("ActiveChanged", ActiveChanged);
            info.AddValue("AcknowledgedChanged", AcknowledgedChanged);
            info.AddValue("QualityChanged", QualityChanged);
            info.AddValue("SeverityChanged", SeverityChanged);
            info.AddValue("SubconditionChanged", SubconditionChanged);
            info.AddValue("MessageChanged", MessageChanged);
            info.AddValue("AttributeChanged", AttributeChanged);
            info.AddValue("EventData", EventData);
        }

        #endregion

        #endregion

        #region "Clear" and "ShouldSerialize" methods

        // Because the "Arguments" property has a non-trivial default value.

        protected void ResetArguments()
        {
            // Replaces Arguments with a new default instance. By the Reset/ShouldSerialize naming
            // pattern of System.ComponentModel, designers and TypeDescriptor-based tools find this
            // pair for the Arguments property.
            Arguments = DefaultArguments;
        }

        protected bool ShouldSerializeArguments()
        {
            // True when Arguments differs from a freshly built default. The two are never the same
            // instance, so the result depends on how EasyAEEventsSubscriptionArguments defines !=.
            return Arguments != DefaultArguments;
        }

        #endregion
    }
}
