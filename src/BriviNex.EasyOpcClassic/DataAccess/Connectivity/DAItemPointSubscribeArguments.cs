/*
 * Holds the inputs and results of subscribing to one OPC-DA item point. It builds on
 * DAItemPointArguments and adds one field of its own, StatusInfo. Inherited properties are
 * re-declared with `new` so they can carry validation and display metadata, and each get or set
 * forwards to the base. Only the Quality and Vtq setters add a null check. Assign fills the
 * instance from an item-changed event. Equality, hashing, cloning, binary serialization and XML
 * read/write each run the base logic first and then handle StatusInfo. The private
 * Reset/ShouldSerialize pairs compare against the base class defaults.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using System.Xml;
	using System.Xml.Serialization;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.ComponentModel.DataAnnotations;
	using BriviNex.BaseLib.Data;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Runtime.Serialization.Extensions;
	using BriviNex.BaseLib.Testing;
	using BriviNex.BaseLib.Transfer;
	using BriviNex.BaseLib.Utilities.Internal;
	using BriviNex.BaseLib.Xml.Extensions;
	using BriviNex.EasyOpc.DataAccess.OperationModel;

	/// <summary>
	/// Arguments used when subscribing to OPC-DA item points.
	/// </summary>
	[Description("Arguments used when subscribing to OPC-DA item points.")]
	[DisplayName("OPC-DA Item Point Subscribe Arguments")]
	[KnownType(typeof(StatusInfo))]
	[Instances(
		"BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointSubscribeArgumentsInstances, BriviNex.EasyOpcFactory")]
	[Tester(
		"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
	[Tester(
		"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	public sealed class DAItemPointSubscribeArguments : DAItemPointArguments {
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DAItemPointSubscribeArguments() {
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="itemPointSubscribeArguments">Other instance whose contents are to be copied.</param>
		public DAItemPointSubscribeArguments([NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments) :
			base(Always.PassThroughNonNull(itemPointSubscribeArguments, nameof(itemPointSubscribeArguments))) {
			// The base copy constructor has already copied the inherited state, and
			// PassThroughNonNull has already guarded the argument, so dereferencing it here is
			// safe from null. StatusInfo is an enum, so this assignment copies its value.
			this.StatusInfo = itemPointSubscribeArguments.StatusInfo;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		[UsedImplicitly]
		private DAItemPointSubscribeArguments([NotNull] SerializationInfo info, StreamingContext context) :
			base(Check.PassThroughNonNull(info, nameof(info)), context) {
			// The inherited members were read by the base deserialization constructor. Only the
			// "StatusInfo" entry written by GetObjectData is read here, and the key strings must
			// stay identical.
			this.StatusInfo = info.GetObject<StatusInfo>("StatusInfo");
		}

		/// <summary>
		/// Determines whether two object instances are equal.
		/// </summary>
		/// <returns>
		/// True if the specified object instances are considered equal, otherwise false.
		/// If both <paramref name="left"/> and <paramref name="right"/> are null,
		/// the method returns true.
		/// </returns>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		public static bool operator ==([CanBeNull] DAItemPointSubscribeArguments left,
			[CanBeNull] DAItemPointSubscribeArguments right) {
			// Object.Equals returns true when both are null and false when only one is null;
			// otherwise it calls the Equals(object) override. Comparing with == here instead would
			// recurse into this operator.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether two object instances are unequal.
		/// </summary>
		/// <returns>
		/// False if the specified object instances are considered equal, otherwise true.
		/// If both <paramref name="left"/> and <paramref name="right"/> are null,
		/// the method returns false.
		/// </returns>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		public static bool operator !=([CanBeNull] DAItemPointSubscribeArguments left,
			[CanBeNull] DAItemPointSubscribeArguments right) {
			// Defined as the exact negation of ==, so the two operators can never disagree.
			return !Object.Equals(left, right);
		}

		/// <summary>
		/// The quality.
		/// </summary>
		[Display(AutoGenerateField = true, Order = 2903, ShortName = "Quality")]
		[Description("The quality.")]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[Category("Input/Output")]
		[DisplayName("Quality")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory")]
		[NotNull]
		[ColumnDisplayAttribute(MinimumWidth = -224)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		public new DAQuality Quality {
			// The getter adds nothing to the inherited Quality; only the setter below adds a rule.
			get { return base.Quality; }
			set {
				// Throws before the base is touched, so a null passed through this property never
				// reaches the stored quality.
				Always.RequiresNotNull(value, nameof(value));
				base.Quality = value;
			}
		}

		/// <summary>
		/// Status information.
		/// </summary>
		[Display(AutoGenerateField = false, Order = 2905, ShortName = "Status Info")]
		[Description("Status information.")]
		[ArgumentDirections(ArgumentDirections.Out)]
		[Category("Result")]
		[DataMember]
		[DefaultValue(StatusInfo.Nominal)]
		[DisplayName("Status Info")]
		[ValidValues(typeof(StatusInfo))]
		[PropertyBehavior(true)]
		public StatusInfo StatusInfo { get; set; }

		/// <summary>
		/// The timestamp. In UTC.
		/// </summary>
		[Display(AutoGenerateField = false, Order = 2901, ShortName = "Timestamp (UTC)")]
		[Description("The timestamp. In UTC.")]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[Category("Input/Output")]
		[DisplayName("Timestamp")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory",
			typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ColumnDisplayAttribute(MinimumWidth = -154)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		public new DateTime Timestamp {
			// Adds only metadata; any check on the DateTime kind is left to the base setter.
			get { return base.Timestamp; }
			set { base.Timestamp = value; }
		}

		/// <summary>
		/// The timestamp. In local time.
		/// </summary>
		[Display(AutoGenerateField = true, Order = 2902, ShortName = "Timestamp (Local)")]
		[Description("The timestamp. In local time.")]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[Category("Input/Output")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Timestamp Local")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory",
			typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ColumnDisplayAttribute(MinimumWidth = -154)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(false)]
		[XmlIgnore]
		public new DateTime TimestampLocal {
			// Marked XmlIgnore and hidden from designer serialization, so only the UTC Timestamp
			// is persisted and this property is just another view of it.
			get { return base.TimestampLocal; }
			set { base.TimestampLocal = value; }
		}

		/// <summary>
		/// The data value.
		/// </summary>
		[Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
		[Description("The data value.")]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[Category("Input/Output")]
		[DefaultValue(null)]
		[DisplayName("Value")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[ValidValue(null)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory")]
		[CanBeNull]
		[ColumnDisplayAttribute(MinimumWidth = -120)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[PropertyBehavior(true)]
		public new object Value {
			// Null is a valid value here, unlike Quality and Vtq, so no check is made.
			get { return base.Value; }
			set { base.Value = value; }
		}

		/// <summary>
		/// A value, timestamp and quality.
		/// </summary>
		[Display(AutoGenerateField = false, Order = 2904, ShortName = "Value/Timestamp/Quality")]
		[Description("A value, timestamp and quality.")]
		[ArgumentDirections(ArgumentDirections.InOut)]
		[Category("Input/Output")]
		[DisplayName("VTQ")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory")]
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		public new DAVtq Vtq {
			get { return base.Vtq; }
			set {
				// Same guard as Quality: a null VTQ is rejected with ArgumentNullException before
				// base.Vtq is assigned.
				Always.RequiresNotNull(value, nameof(value));
				base.Vtq = value;
			}
		}

		/// <summary>
		/// Assigns data from the specified instance of <see cref="EasyDAItemChangedEventArgs"/>
		/// to this instance. In case the event arguments were unsuccessful, this instance's data are reset.
		/// </summary>
		public void Assign([NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs,
			[NotNull] DAItemPoint itemPoint) {
			// Both checks run before any field changes, so a null argument leaves the instance
			// untouched.
			Always.RequiresNotNull(easyDAItemChangedEventArgs, nameof(easyDAItemChangedEventArgs));
			Always.RequiresNotNull(itemPoint, nameof(itemPoint));

			// The cast picks the base Assign overload that copies the general operation outcome,
			// before the fields specific to this class are set.
			this.Assign((BaseLib.OperationModel.OperationEventArgs) easyDAItemChangedEventArgs);

			// StatusInfo is copied whether or not the event succeeded, so a failure's status is
			// still recorded.
			this.StatusInfo = easyDAItemChangedEventArgs.StatusInfo;

			// When the event failed, its Vtq is never read; null is passed on to the VTQ
			// assignment instead.
			DAVtq vtq = null;
			if (easyDAItemChangedEventArgs.Succeeded)
				vtq = easyDAItemChangedEventArgs.Vtq;
			this.Assign(vtq, itemPoint);
		}

		/// <summary>
		/// Returns false for null. Otherwise the base compares the inherited data, and the enum
		/// StatusInfo is compared by value.
		/// </summary>
		public bool Equals([CanBeNull] DAItemPointSubscribeArguments other) {
			if (other == null)
				return false;
			return base.Equals(other) && this.StatusInfo == other.StatusInfo;
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			// A reference match short-circuits the field comparison.
			if (ReferenceEquals(this, obj))
				return true;
			// Requires the exact runtime type, so a plain DAItemPointArguments holding the same
			// data never equals this instance.
			if (obj.GetType() != this.GetType())
				return false;
			return this.Equals((DAItemPointSubscribeArguments) obj);
		}

		public override int GetHashCode() {
			// Equal instances have equal base hashes and equal StatusInfo values, so the XOR
			// agrees with Equals. For example, two objects that differ only in StatusInfo usually
			// get different hashes.
			return base.GetHashCode() ^ this.StatusInfo.GetHashCode();
		}

		public override object Clone() {
			// Goes through the copy constructor, so how deep the copy is follows the base copy
			// constructor.
			return this.DeepClone();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Checked before the base call so that a null info fails with this argument name.
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);
			// Written after the base entries under the key that the deserialization constructor
			// reads.
			info.AddValue("StatusInfo", this.StatusInfo);
		}

		protected override void ReadXmlElement(XmlReader reader) {
			// XmlReader is forward-only, so the base elements must be read first, in the same
			// order that WriteXmlElement writes them.
			base.ReadXmlElement(reader);
			// nameof yields "StatusInfo", the same element name the writer uses. Nominal is passed
			// to both reader and writer as the default so the two sides agree.
			this.StatusInfo = reader.ReadElementContentAsEnumWithDefault(nameof(this.StatusInfo), XmlNs,
				StatusInfo.Nominal);
		}

		protected override void WriteXmlElement(XmlWriter writer) {
			base.WriteXmlElement(writer);
			// Nominal is given as the default, matching both the DefaultValue attribute and the
			// reader.
			writer.WriteElementStringAsEnumWithDefault("StatusInfo", XmlNs, this.StatusInfo, StatusInfo.Nominal);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

		[NotNull]
		private DAItemPointSubscribeArguments DeepClone() {
			// A private helper behind Clone that builds the copy through the public copy
			// constructor.
			return new DAItemPointSubscribeArguments(this);
		}

		private void ResetQuality() {
			// Goes through the property setter, so the null check still applies to DefaultQuality.
			this.Quality = DefaultQuality;
		}

		private void ResetTimestamp() {
			// Restores the inherited default timestamp through the re-declared property.
			this.Timestamp = DefaultTimestamp;
		}

		private void ResetTimestampLocal() {
			// Restores the local-time default, which is kept separate from the UTC default.
			this.TimestampLocal = DefaultTimestampLocal;
		}

		private void ResetVtq() {
			// Like ResetQuality, this passes through the non-null check in the Vtq setter.
			this.Vtq = DefaultVtq;
		}

		private bool ShouldSerializeQuality() {
			// Component-model designers find these ShouldSerialize and Reset pairs by name through
			// reflection. Each returns true only when the value differs from the base default.
			return this.Quality != DefaultQuality;
		}

		private bool ShouldSerializeTimestamp() {
			// Compared with the DateTime != operator, which compares ticks and ignores Kind.
			return this.Timestamp != DefaultTimestamp;
		}

		private bool ShouldSerializeTimestampLocal() {
			// Same test for the local-time view of the timestamp.
			return this.TimestampLocal != DefaultTimestampLocal;
		}

		private bool ShouldSerializeVtq() {
			// Decides whether the VTQ is persisted, using the != operator that DAVtq defines or
			// inherits.
			return this.Vtq != DefaultVtq;
		}
	}
}
