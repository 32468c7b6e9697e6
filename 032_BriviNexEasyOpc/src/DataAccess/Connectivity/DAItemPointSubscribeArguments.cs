using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.BaseLib.Data;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
	/// <summary>
	/// Describes a data item as well as a value, represented by a <see cref="DAVtq"/> structure.
	/// </summary>
	// ReSharper disable BaseObjectEqualsIsObjectEquals
	// ReSharper disable UseNameofExpression
	[Serializable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[CLSCompliant(true)]
	[System.Runtime.InteropServices.ComVisible(false)]
	[KnownType(typeof(StatusInfo))]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointSubscribeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DAItemPointSubscribeArguments : DAItemPointArguments
	{
		/// <summary>
		/// Constructs a <see cref="DAItemPointSubscribeArguments"/> object with default values.
		/// </summary>
		public DAItemPointSubscribeArguments()
		{
		}

		/// <summary>
		/// INTERNAL USE ONLY.
		/// Constructs a <see cref="DAItemPointSubscribeArguments"/> object using another
		/// <see cref="DAItemPointSubscribeArguments"/> object.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAItemPointSubscribeArguments([NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
			: base(itemPointSubscribeArguments)
		{
			// This check runs after the base constructor has already received the argument.
			ContractUtils.RequiresNotNull(itemPointSubscribeArguments, "itemPointSubscribeArguments");
		}

		/// <summary>
		/// Constructs a <see cref="DAItemPointSubscribeArguments"/> object from serialization data.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private DAItemPointSubscribeArguments([NotNull] SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
			// This check runs after the base constructor has already received the serialization
			// data.
			ContractUtils.RequiresNotNull(info, "info");
		}

		/// <summary>
		/// Indicates whether two <see cref="DAItemPointSubscribeArguments"/> objects are equal. Use of this operator rather than
		/// <see cref="IComparable{T}.CompareTo(T)"/> is recommended for reasons of a better code readability.
		/// </summary>
		/// <param name="left">The first <see cref="DAItemPointSubscribeArguments"/> object to compare.</param>
		/// <param name="right">The second <see cref="DAItemPointSubscribeArguments"/> object to compare.</param>
		/// <returns>True if the two DAItemPointSubscribeArguments are equal.</returns>
		public static bool operator ==([CanBeNull] DAItemPointSubscribeArguments left, [CanBeNull] DAItemPointSubscribeArguments right)
		{
			// This goes through the static object.Equals. It returns true when both sides are the
			// same reference or both are null, and otherwise calls the overridden Equals(object).
			return Equals(left, right);
		}

		/// <summary>
		/// Indicates whether two <see cref="DAItemPointSubscribeArguments"/> objects are not equal. Use of this operator rather than
		/// <see cref="IComparable{T}.CompareTo(T)"/> is recommended for reasons of a better code readability.
		/// </summary>
		/// <param name="left">The first <see cref="DAItemPointSubscribeArguments"/> object to compare.</param>
		/// <param name="right">The second <see cref="DAItemPointSubscribeArguments"/> object to compare.</param>
		/// <returns>True if the two <see cref="DAItemPointSubscribeArguments"/> are not equal.</returns>
		public static bool operator !=([CanBeNull] DAItemPointSubscribeArguments left, [CanBeNull] DAItemPointSubscribeArguments right)
		{
			// This is the exact negation of ==, so the two operators can never disagree.
			return !Equals(left, right);
		}

		/// <summary>
		/// Gets or sets the quality.
		/// </summary>
		/// <value>
		/// The quality.
		/// </value>
		/// <remarks>
		/// If the get/set methods are modified, remember to modify also the corresponding ResetXxx() and ShouldSerializeXxx() methods.
		/// </remarks>
		[NotNull]
		[Category("Input/Output")]
		[Description("The quality.")]
		[DisplayAttribute(ShortName = "Quality", Order = 2903, AutoGenerateField = true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[ColumnDisplay(MinimumWidth = 232)]
		public DAQuality Quality
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAQuality>();
				DAQuality result = default;
				return result;
			}
			set
			{
				// A null Quality is rejected with ArgumentNullException, as the InvalidValue
				// attribute above declares.
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// Gets or sets the status information.
		/// </summary>
		/// <value>
		/// The status information.
		/// </value>
		[DataMember]
		[DefaultValue(default(StatusInfo))]
		[Category("Result")]
		[Description("Status information.")]
		[DisplayAttribute(ShortName = "Status Info", Order = 2905, AutoGenerateField = false)]
		[ValidValues(typeof(StatusInfo))]
		[PropertyBehavior(true)]
		[ArgumentDirections(ArgumentDirections.Out)]
		public StatusInfo StatusInfo { get; set; }

		/// <summary>
		/// Gets or sets the timestamp.
		/// </summary>
		/// <value>
		/// The timestamp.
		/// </value>
		/// <remarks>
		/// If the get/set methods are modified, remember to modify also the corresponding ResetXxx() and ShouldSerializeXxx() methods.
		/// </remarks>
		[Category("Input/Output")]
		[Description("The timestamp. In UTC.")]
		[DisplayAttribute(ShortName = "Timestamp (UTC)", Order = 2901, AutoGenerateField = false)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[ColumnDisplay(MinimumWidth = 154)]
		public new DateTime Timestamp
		{
			// This hides the base member rather than overriding it, so that this class can carry
			// its own editor and validation attributes. The stored value stays in the base class.
			get { return base.Timestamp; }
			set { base.Timestamp = value; }
		}

		/// <summary>
		/// Gets or sets the timestamp in local time.
		/// </summary>
		/// <value>
		/// The timestamp in local time.
		/// </value>
		/// <remarks>
		/// If the get/set methods are modified, remember to modify also the corresponding ResetXxx() and ShouldSerializeXxx() methods.
		/// </remarks>
		/// <seealso cref="Timestamp"/>
		[XmlIgnore]
		[Category("Input/Output")]
		[Description("The timestamp. In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayAttribute(ShortName = "Timestamp (Local)", Order = 2902, AutoGenerateField = true)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[ColumnDisplay(MinimumWidth = 154)]
		public new DateTime TimestampLocal
		{
			// The local view shares storage with Timestamp through the base class. Setting either
			// one changes the other, which is why both properties carry RefreshProperties.All.
			get { return base.TimestampLocal; }
			set { base.TimestampLocal = value; }
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		[CanBeNull]
		[DefaultValue(null)]
		[Category("Input/Output")]
		[Description("The data value.")]
		[DisplayAttribute(ShortName = "Value", Order = 2900, AutoGenerateField = true)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValue(null)]
		[PropertyBehavior(true)]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[ColumnDisplay(MinimumWidth = 120)]
		public new object Value
		{
			// This only re-exposes the base value with this class's metadata. Null is a permitted
			// value here.
			get { return base.Value; }
			set { base.Value = value; }
		}

		/// <summary>
		/// Gets or sets the Value/Timestamp/Quality structure.
		/// </summary>
		/// <value>
		/// The Value/Timestamp/Quality structure.
		/// </value>
		/// <remarks>
		/// If the get/set methods are modified, remember to modify also the corresponding ResetXxx() and ShouldSerializeXxx() methods.
		/// </remarks>
		[NotNull]
		[Category("Input/Output")]
		[Description("A value, timestamp and quality.")]
		[DisplayAttribute(ShortName = "Value/Timestamp/Quality", Order = 2904, AutoGenerateField = false)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
		public DAVtq Vtq
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAVtq>();
				DAVtq result = default;
				return result;
			}
			set
			{
				// A null Vtq is rejected with ArgumentNullException, as the InvalidValue attribute
				// above declares.
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// INTERNAL USE ONLY.
		/// Assigns all writable properties from a <see cref="EasyDAItemChangedEventArgs"/> object.
		/// </summary>
		/// <param name="easyDAItemChangedEventArgs">The object to assign properties from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void Assign([NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
		{
			// The argument must not be null.
			ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, "easyDAItemChangedEventArgs");
		}

		// service methods

		/// <summary>
		/// Indicates whether this <see cref="DAItemPointSubscribeArguments"/> is equal to another
		/// <see cref="DAItemPointSubscribeArguments"/>.
		/// </summary>
		/// <param name="other">The <see cref="DAItemPointSubscribeArguments"/> object to compare with this
		/// <see cref="DAItemPointSubscribeArguments"/>.</param>
		/// <returns>True if the two <see cref="DAItemPointSubscribeArguments"/> are equal.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] DAItemPointSubscribeArguments other)
		{
			// A null argument is never equal. This also lets the == operator, through
			// Equals(object, object), treat null == null as true and null == instance as false.
			if (other is null)
				return false;

			// Equality is the base comparison plus StatusInfo, which is the only state this class
			// adds. Any new field added here must be added both here and in GetHashCode, or equal
			// objects could hash differently.
			return base.Equals(other) && StatusInfo == other.StatusInfo;
		}

		/// <summary>
		/// Indicates whether this <see cref="DAItemPointSubscribeArguments"/> is equal to an <see cref="object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this <see cref="DAItemPointSubscribeArguments"/>.</param>
		/// <returns>True if the objects are equal.</returns>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The exact runtime type must match, not just be assignable, so a base-class instance
			// with equal fields never counts as equal to this one. This keeps Equals symmetric
			// with the base type's own comparison.
			if (obj.GetType() != GetType()) return false;
			var other = (DAItemPointSubscribeArguments)obj;
			return Equals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// The hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// XOR combines the base hash with StatusInfo, matching the fields compared in Equals.
			// Equal objects therefore always produce equal hash codes.
			return base.GetHashCode() ^ StatusInfo.GetHashCode();
		}

		/// <summary>
		/// Clones this structure.
		/// </summary>
		/// <returns>
		/// Returns clone of the structure.
		/// </returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public override object Clone()
		{
			// Clone returns a deep copy, so changing the copy does not affect this instance.
			return DeepClone();
		}

		/// <summary>
		/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This check runs before the base call, so a null info fails here rather than inside
			// the base class.
			NoContract.RequiresNotNull(info, "info");

			// The base data must be written first, and under its own keys. Only "StatusInfo" is
			// added here, and the serialization constructor relies on the base constructor to read
			// everything else back.
			base.GetObjectData(info, context);
			// The key "StatusInfo" is the name stored in binary streams. Renaming it breaks
			// reading of data that is already serialized.
			info.AddValue("StatusInfo", StatusInfo);
		}

		/// <summary>
		/// INTERNAL USE ONLY.
		/// Read class content from an <see cref="XmlReader"/> expecting a particular element name (and namespace).
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader"/> to read the object content from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// The base elements are read before StatusInfo, matching the order written by
			// WriteXmlElement. XML element reading is order-sensitive, so both methods must keep
			// the same sequence.
			base.ReadXmlElement(reader);
			// A missing StatusInfo element yields default(StatusInfo). This mirrors the writer,
			// which uses the same default.
			StatusInfo = reader.ReadElementContentAsEnumWithDefault<StatusInfo>("StatusInfo", XmlNs, default(StatusInfo));
		}

		/// <summary>
		/// Writes the content of an element to an <see cref="XmlWriter"/> expecting a particular element name (and namespace).
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter"/> to write the object content to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The default passed here must stay the same as the one used in ReadXmlElement, so
			// that whatever is written round-trips to the same value.
			writer.WriteElementStringAsEnumWithDefault("StatusInfo", XmlNs, StatusInfo, default(StatusInfo));
		}

		/// <summary>
		/// Gets the namespace of the XML file for serialization.
		/// </summary>
		/// <value>
		/// XML namespace.
		/// </value>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				string result = default;
				return result;
			}
		}

		/// <summary>
		/// Deep clones this object.
		/// </summary>
		/// <returns>Result of deep cloning as <see cref="DAItemPointSubscribeArguments"/>.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private DAItemPointSubscribeArguments DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<DAItemPointSubscribeArguments>();
			DAItemPointSubscribeArguments result = default;
			return result;
		}

		// methods

		private void ResetQuality()
		{
			// Reset and ShouldSerialize must use the same default, so that after a reset the
			// property is no longer serialized.
			Quality = DefaultQuality;
		}

		/// <summary>
		/// This method is found by the designer and serializers through its name pattern,
		/// ShouldSerialize plus the property name. It must stay named after the property and stay
		/// consistent with ResetQuality.
		/// </summary>
		private bool ShouldSerializeQuality()
		{
			return Quality != DefaultQuality;
		}

		/// <summary>
		/// The same name-pattern rule applies here. Resetting Timestamp also moves TimestampLocal,
		/// because both share the base storage.
		/// </summary>
		private void ResetTimestamp()
		{
			Timestamp = DefaultTimestamp;
		}

		/// <summary>
		/// This returns false exactly when Timestamp equals the default that ResetTimestamp
		/// assigns.
		/// </summary>
		private bool ShouldSerializeTimestamp()
		{
			return Timestamp != DefaultTimestamp;
		}

		/// <summary>
		/// This also changes Timestamp, because the two share the base storage.
		/// </summary>
		private void ResetTimestampLocal()
		{
			TimestampLocal = DefaultTimestampLocal;
		}

		/// <summary>
		/// This returns false exactly when TimestampLocal equals the default that
		/// ResetTimestampLocal assigns.
		/// </summary>
		private bool ShouldSerializeTimestampLocal()
		{
			return TimestampLocal != DefaultTimestampLocal;
		}

		/// <summary>
		/// Vtq groups value, timestamp and quality, so a reset here affects those properties too.
		/// </summary>
		private void ResetVtq()
		{
			Vtq = DefaultVtq;
		}

		/// <summary>
		/// This returns false exactly when Vtq equals the default that ResetVtq assigns.
		/// </summary>
		private bool ShouldSerializeVtq()
		{
			return Vtq != DefaultVtq;
		}
	}

	// ReSharper restore UseNameofExpression
	// ReSharper restore BaseObjectEqualsIsObjectEquals
}
