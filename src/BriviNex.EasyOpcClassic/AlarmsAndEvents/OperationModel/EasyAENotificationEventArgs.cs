using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
using Description = System.ComponentModel.DescriptionAttribute;
using DisplayName = System.ComponentModel.DisplayNameAttribute;
using ExpandableObjectConverter = System.ComponentModel.ExpandableObjectConverter;
using TypeConverter = System.ComponentModel.TypeConverterAttribute;
using XmlIgnore = System.Xml.Serialization.XmlIgnoreAttribute;
using OpcRcw.Ae;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_EasyAENotificationEventArgs))]
	[ComVisible(true)]
	[Description("Provides data for the EasyAEClient.Notification event.")]
	[Designable]
	[DisplayName("Easy OPC-A&E Notification Event Arguments")]
	[Guid("BC877226-8A44-4389-B95E-3DD44950FEF5")]
	[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(EasyAENotificationEventArgs))]
	[MembersFrom(typeof(_OperationEventArgs))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
 	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class EasyAENotificationEventArgs : OperationEventArgs, _EasyAENotificationEventArgs
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private EasyAEEventsSubscriptionArguments _arguments;

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyAENotificationEventArgs"/> class.
		/// </summary>
		public EasyAENotificationEventArgs()
			: this(DefaultArguments)
		{
		}

		/// <summary>
		///  Initializes a new instance of the <see cref="EasyAENotificationEventArgs"/> class by
		///  cloning an existing one.
		/// </summary>
		/// <param name="eventArgs">An instance of the <see cref="EasyAENotificationEventArgs"/>
		/// class to be cloned.</param>
		/// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
		public EasyAENotificationEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
			: base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
		{
			// The base initializer has already rejected a null argument through
			// PassThroughNonNull; this repeats the check inside the body, where the members are
			// read.
			Always.RequiresNotNull(eventArgs, nameof(eventArgs));

			this.AcknowledgedChanged = eventArgs.AcknowledgedChanged;
			this.ActiveChanged = eventArgs.ActiveChanged;
			// Arguments and EventData are copied into new instances so the clone shares no mutable
			// subscription or event object with the source; the remaining members are value types
			// or strings, and Exception is copied by reference.
			this.Arguments = new EasyAEEventsSubscriptionArguments(eventArgs.Arguments);
			this.AttributeChanged = eventArgs.AttributeChanged;
			// ChangeMask is copied here but is left out of binary serialization, XML
			// serialization, Equals and GetHashCode, so two instances that differ only in
			// ChangeMask compare equal and a round trip resets it to zero.
			this.ChangeMask = eventArgs.ChangeMask;
			this.EnabledChanged = eventArgs.EnabledChanged;
			this.ErrorMessage = eventArgs.ErrorMessage;
			// EventData is optional, so a null source stays null rather than being passed to the
			// AEEventData copy constructor.
			this.EventData = eventArgs.EventData == null ? null : new AEEventData(eventArgs.EventData);
			this.Exception = eventArgs.Exception;
			this.MessageChanged = eventArgs.MessageChanged;
			this.QualityChanged = eventArgs.QualityChanged;
			this.Refresh = eventArgs.Refresh;
			this.RefreshComplete = eventArgs.RefreshComplete;
			this.SeverityChanged = eventArgs.SeverityChanged;
			this.SubconditionChanged = eventArgs.SubconditionChanged;
		}

		/// <summary>
		///  Initializes a new instance of the <see cref="EasyAENotificationEventArgs"/>
		///  class with specified subscription arguments.
		/// </summary>
		/// <param name="arguments">Arguments used to subscribe to events in an OPC-A&amp;E server.</param>
		/// <exception cref="ArgumentNullException"><paramref name="arguments"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
		public EasyAENotificationEventArgs([NotNull] EasyAEEventsSubscriptionArguments arguments)
		{
			// Arguments must never be null; ToString, GetHashCode and serialization dereference it
			// without checks.
			Always.RequiresNotNull(arguments, nameof(arguments));

			_arguments = arguments;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyAENotificationEventArgs"/> class
		/// with serialized data.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		private EasyAENotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The names read here must match the keys written in GetObjectData; a renamed key
			// makes earlier binary data fail to deserialize.
			_arguments = info.GetObjectNotNull<EasyAEEventsSubscriptionArguments>("Arguments");
			this.Refresh = info.GetBoolean("Refresh");
			this.RefreshComplete = info.GetBoolean("RefreshComplete");
			this.EnabledChanged = info.GetBoolean("EnabledChanged");
			this.ActiveChanged = info.GetBoolean("ActiveChanged");
			this.AcknowledgedChanged = info.GetBoolean("AcknowledgedChanged");
			this.QualityChanged = info.GetBoolean("QualityChanged");
			this.SeverityChanged = info.GetBoolean("SeverityChanged");
			this.SubconditionChanged = info.GetBoolean("SubconditionChanged");
			this.MessageChanged = info.GetBoolean("MessageChanged");
			this.AttributeChanged = info.GetBoolean("AttributeChanged");
			// EventData was stored even when null, so this may legitimately restore null.
			this.EventData = info.GetObject<AEEventData>("EventData");
		}

		/// <summary>
		/// Determines whether two specified instances are equal.
		/// </summary>
		/// <param name="eventArgs1">The first instance to compare.</param>
		/// <param name="eventArgs2">The second instance to compare.</param>
		/// <returns>
		/// <b>true</b> if the two specified objects are equal; otherwise, <b>false</b>.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
		{
			// Identical references, including two nulls, are equal without reaching the member
			// comparison.
			if (ReferenceEquals(eventArgs1, eventArgs2))
			{
				return true;
			}
			// Exactly one side is null at this point, and null never equals an instance.
			if (ReferenceEquals(eventArgs1, null) || ReferenceEquals(eventArgs2, null))
			{
				return false;
			}
			return eventArgs1.Equals(eventArgs2);
		}

		/// <summary>
		/// Determines whether two specified instances are not equal.
		/// </summary>
		/// <param name="eventArgs1">The first instance to compare.</param>
		/// <param name="eventArgs2">The second instance to compare.</param>
		/// <returns>
		/// <b>true</b> if the two specified objects are not equal; otherwise, <b>false</b>.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
		{
			return !(eventArgs1 == eventArgs2);
		}

		/// <summary>
		/// Holds arguments that were used to subscribe to events in an OPC-A&amp;E server.
		/// </summary>
		[Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")]
		[DisplayName("Arguments")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues(typeof(EasyAEEventsSubscriptionArguments))]
		public EasyAEEventsSubscriptionArguments Arguments
		{
			get { return _arguments; }
			set
			{
				// The setter enforces the same non-null rule as the constructor, so a reset or XML
				// read cannot leave Arguments null.
				Always.RequiresNotNull(value, nameof(value));
				_arguments = value;
			}
		}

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
		/// When <b>true</b>, this notification denotes that the subscription refresh is complete.
		/// </summary>
		[DefaultValue(false)]
		[Description("When True, this notification denotes that the subscription refresh is complete.")]
		[DisplayName("Refresh Complete")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool RefreshComplete { get; set; }

		/// <summary>
		/// Indicates to the application that the Enabled state of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Enabled state of the condition has changed.")]
		[DisplayName("Enabled Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool EnabledChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the Active state of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Active state of the condition has changed.")]
		[DisplayName("Active Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool ActiveChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the Acknowledged state of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Acknowledged state of the condition has changed.")]
		[DisplayName("Acknowledged Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool AcknowledgedChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the Quality of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Quality of the condition has changed.")]
		[DisplayName("Quality Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool QualityChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the Severity of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Severity of the condition has changed.")]
		[DisplayName("Severity Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool SeverityChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the subcondition of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")]
		[DisplayName("Subcondition Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool SubconditionChanged { get; set; }

		/// <summary>
		/// Indicates to the application that the Message of the condition has changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that the Message of the condition has changed.")]
		[DisplayName("Message Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool MessageChanged { get; set; }

		/// <summary>
		/// Indicates to the application that one or more attributes of the condition have changed.
		/// </summary>
		[DefaultValue(false)]
		[Description("Indicates to the application that one or more attributes of the condition have changed.")]
		[DisplayName("Attribute Changed")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool AttributeChanged { get; set; }

		/// <summary>
		/// Event notification information.
		/// </summary>
		[DefaultValue((string)null)]
		[Description("Event notification information.")]
		[DisplayName("Event Data")]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues(typeof(AEEventData))]
		public AEEventData EventData { get; set; }

		/// <summary>
		/// Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.
		/// </summary>
		[DefaultValue((short)0)]
		[Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")]
		[DisplayName("Change Mask")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[ValidValue((short)0)]
		[ValidValue((short)1)]
		[ValidValue((short)255)]
		public short ChangeMask { get; set; }

		/// <summary>
		/// Determines whether two specified instances are equal.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns>
		/// <b>true</b> if the two specified objects are equal; otherwise, <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// Exact type match is required, so an instance never equals an object of a different
			// runtime type even if the fields agree.
			if ((obj == null) || (base.GetType() != obj.GetType()))
			{
				return false;
			}
			EasyAENotificationEventArgs other = (EasyAENotificationEventArgs)obj;
			return this.Equals(other);
		}

		/// <summary>
		///  Returns hash code.
		/// </summary>
		/// <returns>
		///  The hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// XOR of the same members Equals compares, keeping equal instances at equal hash
			// codes; ChangeMask stays out of both. Identical boolean flags cancel pairwise under
			// XOR, for example Refresh and RefreshComplete both true contribute 1 ^ 1 = 0.
			return
				base.GetHashCode() ^
				this.Arguments.GetHashCode() ^
				this.Refresh.GetHashCode() ^
				this.RefreshComplete.GetHashCode() ^
				this.EnabledChanged.GetHashCode() ^
				this.ActiveChanged.GetHashCode() ^
				this.AcknowledgedChanged.GetHashCode() ^
				this.QualityChanged.GetHashCode() ^
				this.SeverityChanged.GetHashCode() ^
				this.SubconditionChanged.GetHashCode() ^
				this.MessageChanged.GetHashCode() ^
				this.AttributeChanged.GetHashCode() ^
				ObjectUtilities.GetHashCode(this.EventData) ^
				0;
		}

		/// <summary>
		///  Returns the human readable presentation of the object.
		/// </summary>
		/// <returns>
		///  A <see cref="System.String" /> value.
		/// </returns>
		public override string ToString()
		{
			// Every string starts with the subscription state in brackets, for example "[state] "
			// followed by the detail chosen below.
			string result = $"[{this.Arguments.State}] ";
			// A failed notification shows only the base text, which carries the error, even if
			// event data is present.
			if (!this.Succeeded)
			{
				return result + base.ToString();
			}
			if (this.EventData != null)
			{
				return result + $"{this.EventData}";
			}
			// Without event data the only extra detail is whether this notification marks the end
			// of a refresh.
			return result + (this.RefreshComplete ? "RefreshComplete; " : "") + base.ToString();
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>
		///  A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return this.DeepClone();
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// The base writes its own members first, so derived keys must not collide with names
			// the base uses.
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);

			// Keys and the set of stored members must stay in step with the serialization
			// constructor; ChangeMask is not stored.
			info.AddValue("Arguments", this.Arguments);
			info.AddValue("Refresh", this.Refresh);
			info.AddValue("RefreshComplete", this.RefreshComplete);
			info.AddValue("EnabledChanged", this.EnabledChanged);
			info.AddValue("ActiveChanged", this.ActiveChanged);
			info.AddValue("AcknowledgedChanged", this.AcknowledgedChanged);
			info.AddValue("QualityChanged", this.QualityChanged);
			info.AddValue("SeverityChanged", this.SeverityChanged);
			info.AddValue("SubconditionChanged", this.SubconditionChanged);
			info.AddValue("MessageChanged", this.MessageChanged);
			info.AddValue("AttributeChanged", this.AttributeChanged);
			info.AddValue("EventData", this.EventData);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _EasyAENotificationEventArgs.DisplayString
		{
			// The COM display text is the same as ToString.
			get { return this.ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			// The XML namespace comes from the data contract of this type, so every element is
			// read and written in that namespace.
			get { return ObjectUtilities.DataContractStaticNamespace(this); }
		}

		/// <summary>
		///  Reads XML element.
		/// </summary>
		/// <param name="reader">The XmlReader to read from.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Elements are read in the same order WriteXmlElement emits them, after the base
			// members; reordering either method without the other breaks reading of existing
			// documents.
			base.ReadXmlElement(reader);
			// A missing Arguments element yields a new default instance rather than null,
			// preserving the non-null rule on Arguments.
			this.Arguments = reader.DeserializeWithDefault<EasyAEEventsSubscriptionArguments>("Arguments", XmlNs, DefaultArguments);
			// Each flag is omitted on write when false and defaults to false on read, so absent
			// elements and false values are interchangeable.
			this.Refresh = reader.ReadElementContentAsBooleanWithDefault("Refresh", XmlNs, false);
			this.RefreshComplete = reader.ReadElementContentAsBooleanWithDefault("RefreshComplete", XmlNs, false);
			this.EnabledChanged = reader.ReadElementContentAsBooleanWithDefault("EnabledChanged", XmlNs, false);
			this.ActiveChanged = reader.ReadElementContentAsBooleanWithDefault("ActiveChanged", XmlNs, false);
			this.AcknowledgedChanged = reader.ReadElementContentAsBooleanWithDefault("AcknowledgedChanged", XmlNs, false);
			this.QualityChanged = reader.ReadElementContentAsBooleanWithDefault("QualityChanged", XmlNs, false);
			this.SeverityChanged = reader.ReadElementContentAsBooleanWithDefault("SeverityChanged", XmlNs, false);
			this.SubconditionChanged = reader.ReadElementContentAsBooleanWithDefault("SubconditionChanged", XmlNs, false);
			this.MessageChanged = reader.ReadElementContentAsBooleanWithDefault("MessageChanged", XmlNs, false);
			this.AttributeChanged = reader.ReadElementContentAsBooleanWithDefault("AttributeChanged", XmlNs, false);
			// EventData is written only when non-null, so an absent element reads back as null.
			this.EventData = reader.DeserializeIfPresent<AEEventData>("EventData", XmlNs);
		}

		/// <summary>
		///  Writes XML element.
		/// </summary>
		/// <param name="writer">The XmlWriter to write to.</param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Arguments equal to the default are omitted, and ReadXmlElement substitutes
			// DefaultArguments when the element is absent, so both sides must use the same default
			// for a round trip to hold.
			writer.SerializeWithDefault<EasyAEEventsSubscriptionArguments>("Arguments", XmlNs, this.Arguments, DefaultArguments);
			writer.WriteElementStringAsBooleanWithDefault("Refresh", XmlNs, this.Refresh, false);
			writer.WriteElementStringAsBooleanWithDefault("RefreshComplete", XmlNs, this.RefreshComplete, false);
			writer.WriteElementStringAsBooleanWithDefault("EnabledChanged", XmlNs, this.EnabledChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("ActiveChanged", XmlNs, this.ActiveChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("AcknowledgedChanged", XmlNs, this.AcknowledgedChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("QualityChanged", XmlNs, this.QualityChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("SeverityChanged", XmlNs, this.SeverityChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("SubconditionChanged", XmlNs, this.SubconditionChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("MessageChanged", XmlNs, this.MessageChanged, false);
			writer.WriteElementStringAsBooleanWithDefault("AttributeChanged", XmlNs, this.AttributeChanged, false);
			writer.SerializeIfNotNull<AEEventData>("EventData", XmlNs, this.EventData);
		}

		/// <summary>
		/// The copy constructor is the single cloning path; Clone goes through it, so a property
		/// added to the class must also be copied there or clones silently lose it.
		/// </summary>
		[NotNull]
		private EasyAENotificationEventArgs DeepClone() => new EasyAENotificationEventArgs(this);

		/// <summary>
		///  Returns a value indicating whether this instance is equal to a specified <see cref="EasyAENotificationEventArgs"></see> value.
		/// </summary>
		/// <param name="other">An <see cref="EasyAENotificationEventArgs"></see> value to compare to this instance.</param>
		/// <returns>
		/// <b>true</b> if <paramref name="other"/> has the same value as this instance; otherwise, <b>false</b>.
		/// </returns>
		private bool Equals(
			[NotNull] EasyAENotificationEventArgs other
			)
		{
			// The private overload assumes a non-null argument of exactly this type; the public
			// Equals and operator == guarantee that before calling it.
			return
				base.Equals(other) &&
				other.Arguments == this.Arguments &&
				other.Refresh == this.Refresh &&
				other.RefreshComplete == this.RefreshComplete &&
				other.EnabledChanged == this.EnabledChanged &&
				other.ActiveChanged == this.ActiveChanged &&
				other.AcknowledgedChanged == this.AcknowledgedChanged &&
				other.QualityChanged == this.QualityChanged &&
				other.SeverityChanged == this.SeverityChanged &&
				other.SubconditionChanged == this.SubconditionChanged &&
				other.MessageChanged == this.MessageChanged &&
				other.AttributeChanged == this.AttributeChanged &&
				other.EventData == this.EventData &&
				true;
		}

		/// <summary>
		/// The object invariant method.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		private void ResetArguments()
		{
			// Called by reflection-based tooling together with ShouldSerializeArguments to restore
			// the default.
			this.Arguments = DefaultArguments;
		}

		private bool ShouldSerializeArguments()
		{
			// Arguments are written only when they differ from a freshly built default, which
			// keeps designer and XML output free of unchanged values.
			return this.Arguments != DefaultArguments;
		}

		Type _EasyAENotificationEventArgs.GetType()
		{
			// Explicit interface member so COM clients can obtain the managed runtime type.
			return base.GetType();
		}

		/// <summary>
		/// The default value of the <see cref="Arguments"/> attribute.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static EasyAEEventsSubscriptionArguments DefaultArguments => new EasyAEEventsSubscriptionArguments();
	}
}
