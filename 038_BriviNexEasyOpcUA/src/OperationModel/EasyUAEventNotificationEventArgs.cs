using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;


namespace BriviNex.EasyOpc.UA.OperationModel
{
	/// <summary>
	/// Provides data for the <see cref="EasyUAClient.EventNotification"/> event.
	/// </summary>

    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]

	[Serializable]
	[Description("Provides data for the EasyUAClient.EventNotification event.")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._EasyUAEventNotificationEventArgs))]
	[ComVisible(true)]
	[Designable]
	[Guid("1E7ECB5E-16B7-4829-BAD4-7086E3173C75")]
	[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAEventNotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[MembersFrom(typeof(BaseLib.OperationModel.ComTypes._OperationEventArgs))]

	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EventNotification")]

	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

	public class EasyUAEventNotificationEventArgs : EasyUAMonitoredItemChangedEventArgs, ComTypes._EasyUAEventNotificationEventArgs
	{

		/// <summary>
		/// Default constructor.
		/// </summary>

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAEventNotificationEventArgs()
			: this(DefaultArguments)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="eventArgs">Source object.</param>
		/// <remarks>
		/// <para>
		/// This constructor creates a clone of an existing object.
		/// </para>
		/// <para>
		/// Both the given (<paramref name="eventArgs"/>) and the newly created object
		/// hold references to equal <see cref="EasyUAMonitoredItemChangedEventArgs.AttributeData"/> object.
		/// </para>
		/// </remarks>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAEventNotificationEventArgs([NotNull] EasyUAEventNotificationEventArgs eventArgs)
			: base(eventArgs)
		{
			// The base copy constructor runs before this check, so a null source fails inside the
			// base before this line is reached; the check still records the not-null precondition
			// for the contract tools.
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		/// <summary>
		/// Constructor with arguments.
		/// </summary>
		/// <param name="arguments">The arguments that were used to subscribe to a monitored item in the OPC-UA server.</param>

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		internal EasyUAEventNotificationEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
			: base(arguments)
		{
			// As with the copy constructor, the base constructor has already been given the
			// arguments when this check runs; the contract states that subscription arguments are
			// required.
			ContractUtils.RequiresNotNull(arguments, "arguments");
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected EasyUAEventNotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base deserialization constructor reads from info first; this check only states
			// the not-null precondition.
			ContractUtils.RequiresNotNull(info, "info");
		}

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Object on the left side of the operator.</param>
		/// <param name="right">Object on the right side of the operator.</param>
		/// <returns>true if the given objects are equal; otherwise, false.</returns>

		public static bool operator ==([CanBeNull] EasyUAEventNotificationEventArgs left,
			[CanBeNull] EasyUAEventNotificationEventArgs right)
		{
			// Object.Equals returns true when both sides are null and false when only one is null.
			// Otherwise it calls the virtual Equals(object), so the comparison goes through the
			// exact-type check below.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Object on the left side of the operator.</param>
		/// <param name="right">Object on the right side of the operator.</param>
		/// <returns>true if the given objects are unequal; otherwise, false.</returns>

		public static bool operator !=([CanBeNull] EasyUAEventNotificationEventArgs left,
			[CanBeNull] EasyUAEventNotificationEventArgs right)
		{
			// Defined as the exact negation of ==, so the two operators can never both be true or
			// both be false for the same pair.
			return !Object.Equals(left, right);
		}

		/// <summary>
		/// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
		/// </summary>

		[Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]

		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public new EasyUAMonitoredItemArguments Arguments
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();
				return default(EasyUAMonitoredItemArguments);
			}

			// Setting passes straight through to the base storage; the InvalidValue attribute
			// declares that null is rejected with ArgumentNullException.
			set { base.Arguments = value; }
		}

		/// <summary>
		/// Subscription item event data.
		/// </summary>

		[Description("Event notification information.")]
		[DefaultValue(null)]

		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAEventDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAEventData))]
		public UAEventData EventData { get; set; }

		/// <summary>
		/// Denotes whether this notification was triggered by subscription refresh.
		/// </summary>

		[Description("Denotes whether this notification was triggered by subscription refresh.")]
		[DefaultValue(false)]

		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool Refresh { get; set; }

		/// <summary>
		/// When True, this notification denotes that the subscription refresh is complete.
		/// </summary>

		[Description("When True, this notification denotes that the subscription refresh is complete.")]
		[DefaultValue(false)]

		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool RefreshComplete { get; set; }

		/// <summary>
		/// When True, this notification denotes that the subscription refresh has been initiated.
		/// </summary>

		[Description("When True, this notification denotes that the subscription refresh has been initiated.")]
		[DefaultValue(false)]

		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool RefreshInitiated { get; set; }


		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>

		[Description("Status information corresponding to the contents of the event arguments.")]
		[DefaultValue(StatusInfo.Invalid)]
		[XmlIgnore]
		public StatusInfo StatusInfo
		{
			// The result is derived from other properties and is never stored, which is why it is
			// excluded from XML serialization.
			get
			{
				// See if there is an exception
				if (this.Exception != null)
					return StatusInfo.Invalid;
				// See if there is subscription item event data
				if (this.EventData == null)
					return StatusInfo.Invalid;
				return StatusInfo.Valid;
			}
		}

		/// <summary>
		/// Determines whether this instance and a specified object have the same value.
		/// </summary>
		/// <param name="obj">The object to compare to this instance.</param>
		/// <returns>true if all the relevant properties have the same values; otherwise, false.</returns>

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Here obj has static type object, so this is a plain reference comparison and not the
			// overloaded operator. Using the overload would call Object.Equals, which calls back
			// into this method without end.
			if (this == obj)
				return true;
			// The types must match exactly. A derived instance with identical field values is
			// therefore never equal to a base instance, which keeps equality symmetric.
			if (obj.GetType() != GetType())
				return false;
			// The exact type check above guarantees this cast succeeds and that the argument is
			// not null.
			return Equals((EasyUAEventNotificationEventArgs)obj);
		}

		/// <summary>
		/// Calculates a hash of the contents of this instance.
		/// </summary>
		/// <returns>The calculated hash value.</returns>

		public override int GetHashCode()
		{
			// A null EventData contributes 0, so two instances that differ only in having null
			// EventData hash the same as the base alone. The refresh flags are not mixed in; equal
			// instances still get equal hashes, but instances that differ only in their flags
			// collide.
			return base.GetHashCode() ^ (EventData?.GetHashCode() ?? 0);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>

		public override string ToString()
		{
			// The base text always comes first. Flags are appended only when true, and EventData
			// only when it is present. For example, with Refresh and RefreshInitiated set and no
			// event data, the result is the base text followed by "; Refresh; RefreshInitiated".
			var parts = new List<string> { base.ToString() };
			if (Refresh)
				parts.Add("Refresh");
			if (RefreshComplete)
				parts.Add("RefreshComplete");
			if (RefreshInitiated)
				parts.Add("RefreshInitiated");
			if (EventData != null)
				parts.Add(EventData.ToString());
			return String.Join("; ", parts);
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>New object that is a copy of this instance.</returns>
		/// <remarks>
		/// This method creates a deep copy of the current instance.
		/// A reference to <see cref="EasyUAMonitoredItemChangedEventArgs.AttributeData"/> of the newly created object
		/// will refer to a (deep-equal) instance of a different object than the original.
		/// </remarks>

		public override object Clone()
		{
			// Clone is deliberately deep, unlike the copy constructor, which shares AttributeData
			// with its source.
			return DeepClone();
		}

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>

		[SecurityCritical]

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			// Base values are written first, then this class's entries under fixed names. The
			// deserialization constructor path relies on these names, so renaming a key breaks
			// reading of data that has already been stored.
			base.GetObjectData(info, context);
			// A null EventData is stored as a null entry and not skipped, so the key is always
			// present.
			info.AddValue("EventData", EventData);
			info.AddValue("Refresh", Refresh);
			info.AddValue("RefreshComplete", RefreshComplete);
			info.AddValue("RefreshInitiated", RefreshInitiated);
		}

		#region Interface ComTypes._EasyUAEventNotificationEventArgs (explicit)

		// COM clients cannot call the overridden ToString, so the same text is exposed to them
		// through this property.
		string ComTypes._EasyUAEventNotificationEventArgs.DisplayString => ToString();

		#endregion // Interface ComTypes._EasyUAEventNotificationEventArgs (explicit)


		#region ComTypes Interface Members (explicit)

		// This exposes the runtime type to COM clients. base.GetType still returns the actual
		// derived type, not the base type.
		Type ComTypes._EasyUAEventNotificationEventArgs.GetType()
		{
			return base.GetType();
		}

		#endregion // ComTypes Interface Members (explicit)

		/// <summary>
		/// Determines whether this instance and another specific <see cref="EasyUAEventNotificationEventArgs"/> object have the same value.
		/// </summary>
		/// <param name="other">The object to compare to this instance.</param>
		/// <returns>true if all the relevant properties have the same values; otherwise, false.</returns>

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] EasyUAEventNotificationEventArgs other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			return default(bool);
		}

		/// <summary>
		/// Reads from the given XML reader while positioned on an element start. Supports the standard XML serialization.
		/// </summary>
		/// <param name="reader">The XmlReader stream from which the object is deserialized.</param>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// XmlReader moves forward only, so the base elements must be consumed first, and these
			// elements must be read in exactly the order WriteXmlElement writes them.
			base.ReadXmlElement(reader);
			// When the EventData element is absent, the property is set to null, which mirrors the
			// writer skipping a null value.
			EventData = reader.DeserializeIfPresent<UAEventData>("EventData", XmlNs);
			// Each flag falls back to false, matching both its DefaultValue attribute and the
			// default the writer passes. Change all three together or omitted elements will
			// round-trip to a different value.
			Refresh = reader.ReadElementContentAsBooleanWithDefault("Refresh", XmlNs, false);
			RefreshComplete = reader.ReadElementContentAsBooleanWithDefault("RefreshComplete", XmlNs, false);
			RefreshInitiated = reader.ReadElementContentAsBooleanWithDefault("RefreshInitiated", XmlNs, false);
		}

		/// <summary>
		/// Writes this object to the given XML writer. Supports the standard XML serialization.
		/// </summary>
		/// <param name="writer">The XmlWriter stream to which the object is serialized.</param>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// This sequence must stay in step with ReadXmlElement, element for element and in the
			// same order.
			base.WriteXmlElement(writer);
			writer.SerializeIfNotNull("EventData", XmlNs, EventData);
			writer.WriteElementStringAsBooleanWithDefault("Refresh", XmlNs, Refresh, false);
			writer.WriteElementStringAsBooleanWithDefault("RefreshComplete", XmlNs, RefreshComplete, false);
			writer.WriteElementStringAsBooleanWithDefault("RefreshInitiated", XmlNs, RefreshInitiated, false);
		}

		// The designer finds this by the ResetX naming convention to restore Arguments to its
		// default value.
		protected void ResetArguments()
		{
			Arguments = DefaultArguments;
		}

		// The designer and serializers find this by the ShouldSerializeX naming convention.
		// Arguments are persisted only when they differ from the default set.
		protected bool ShouldSerializeArguments()
		{
			return Arguments != DefaultArguments;
		}

		/// <summary>
		/// Creates a shallow copy of this instance.
		/// </summary>
		/// <returns>New object that is a copy of this instance.</returns>

		[NotNull]
		internal EasyUAEventNotificationEventArgs ShallowClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();
			return default(EasyUAEventNotificationEventArgs);
		}

		// This hides the inherited public property so it is no longer visible on this type, while
		// reads and writes still go to the base storage unchanged.
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		[ValidValue(null)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAAttributeData))]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Usage", "CA2222:DoNotDecreaseInheritedMemberVisibility")]
		private new UAAttributeData AttributeData { get => base.AttributeData; set => base.AttributeData = value; }


		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>New object that is a copy of this instance.</returns>

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[NotNull]
		private EasyUAEventNotificationEventArgs DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();
			return default(EasyUAEventNotificationEventArgs);
		}

		/// <summary>
		/// Class invariant.
		/// </summary>
		
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
