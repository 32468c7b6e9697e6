using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Formatting;
#pragma warning restore IDE0035
#pragma warning restore CS1591
#pragma warning restore CA2200

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// Holds data value, timestamp and quality, abbreviated sometimes as VTQ.
	/// This is a common combination in OPC, e.g. returned when an OPC item is read.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_DAVtq))]
	[ComVisible(true)]
	[Description("Holds data value, timestamp and quality, abbreviated sometimes as VTQ. "
	             + "This is a common combination in OPC, e.g. returned when an OPC item is read.")]
	[Guid("FAA7B8BC-82B6-4BC7-AB7B-C3671D622DE0")]
	[Instances("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[KnownType(typeof(DAQuality))]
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
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[DisplayName("OPC-DA VTQ (Value-Timestamp-Quality)")]
	[Designable]
#pragma warning disable CA1010
	public class DAVtq: BriviNex.BaseLib.Info, IFormattable,
#pragma warning restore CA1010
	                    // for COM only:
	                    _DAVtq
	{
		#region Fields

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _value;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DAQuality _quality;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _timestamp;

		#endregion

		//// This regions contains constructors and code related to any construction aspect of this type.

		#region Construction

		/// <summary/>
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentNullException))]
		public DAVtq([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
		{
			// The timestamp is checked before anything is assigned, so a rejected time leaves no
			// half-built object behind. The Timestamp setter below checks it again.
			DAUtilities.ValidateTime(timestamp, nameof(timestamp));
			// ReSharper disable once AssignNullToNotNullAttribute
			Always.RequiresNotNull(quality, nameof(quality));

			// The call to the virtual ValidateValue runs before any derived constructor body. An
			// override must therefore not rely on fields that its own class sets up in its
			// constructor.
			ValidateValue(value);
			// This goes through the Value setter, so ValidateValue runs a second time for the same
			// value. Any override must give the same answer on repeated calls.
			this.Value = value;
			Timestamp = timestamp;
			// This writes the field directly because the null check above already ran. The Quality
			// setter would only repeat that check.
			this._quality = quality;
		}

		/// <summary/>
		[Throws(typeof(ArgumentException))]
		public DAVtq([CanBeNull] object value, DateTime timestamp)
			: this(value, timestamp, DefaultQuality)
		{
			DAUtilities.ValidateTime(timestamp, nameof(timestamp));
		}

		/// <summary/>
		[ThrowsNothing]
		public DAVtq([CanBeNull] object value, [NotNull] DAQuality quality)
			// ReSharper disable once AssignNullToNotNullAttribute
			: this(value, DefaultTimestamp, Always.PassThroughNonNull(quality, nameof(quality)))
		{
			this.Quality = quality;
		}

		/// <summary/>
		[ThrowsNothing]
		public DAVtq([CanBeNull] object value)
			: this(value, DefaultTimestamp)
		{
		}

		/// <summary/>
		[ThrowsNothing]
		public DAVtq()
			: this(null, DefaultTimestamp)
		{
		}

		/// <summary/>
		[Throws(typeof(ArgumentNullException))]
		public DAVtq([NotNull] DAVtq vtq)
			: this(
				Always.PassThroughNonNull(vtq, nameof(vtq)).Value,
				Always.PassThroughNonNull(vtq, nameof(vtq)).Timestamp,
				Always.PassThroughNonNull(vtq, nameof(vtq)).Quality)
		{
		}

		/// <summary/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected DAVtq([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// These entry names must match the ones written in GetObjectData. Renaming a property
			// without keeping the old entry name breaks reading of data that was already stored.
			this.Value = info.GetObject(nameof(Value));
			// This reads the Timestamp entry with the roundtrip helper that pairs with
			// AddRoundtripValue in GetObjectData. The two must stay matched.
			Timestamp = info.GetRoundtripDateTime(nameof(Timestamp));
			// This writes the quality field directly, bypassing the setter. GetObjectNotNull is
			// what rules out a null quality coming from the stream.
			this._quality = info.GetObjectNotNull<DAQuality>(nameof(Quality));
		}

		#endregion

		//// This region defines static properties that access a singleton that is related to this type, e.g. the default instance.

		#region Singleton Related Static Properties

		/// <summary>
		/// Returns the default quality, <c>DAQuality.GoodNonspecific</c>.
		/// </summary>
		/// <value>
		/// Returns the default quality, <c>DAQuality.GoodNonspecific</c>.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static DAQuality DefaultQuality
		{
			[ThrowsNothing]
			get => (DAQuality)DAQualities.GoodNonspecific;
		}

		/// <summary>
		/// Returns the default timestamp.
		/// </summary>
		/// <value>
		/// Returns the default timestamp.
		/// </value>
		/// <remarks>
		/// <para>
		/// The reason for not choosing system-defined <see cref="DateTime.MinValue"/> is that this would
		/// preclude time conversions due to a time zone difference.
		/// </para>
		/// <para>
		/// The value is the same for local time and for UTC time.
		/// </para>
		/// </remarks>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		public static DateTime DefaultTimestamp => DateTime.FromFileTimeUtc(0);

		/// <summary>
		/// Returns the default timestamp in local time.
		/// </summary>
		/// <value>
		/// Returns the default timestamp.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		public static DateTime DefaultTimestampLocal => DefaultTimestamp.ToLocalTime();

		/// <summary>
		/// Singleton instance containing all-default elements.
		/// </summary>
		/// <value>
		/// Singleton instance containing all-default elements.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static DAVtq Null
		{
			// Each call builds a new instance. Changing the returned object never affects later
			// results.
			[ThrowsNothing]
			get => new DAVtq();
		}

		#endregion

		//// This region contains static methods that relate to this type as a whole, not to individual instances, e.g. a comparison operator.

		#region Static Methods

		/// <summary/>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] DAVtq? left, [CanBeNull] DAVtq? right)
		{
			// This also covers two nulls, which compare equal.
			if (ReferenceEquals(left, right))
				return true;

			// Only one side can be null here, because two nulls were handled above.
			if (left is null || right is null)
				return false;

			return left.Equals(right);
		}

		/// <summary/>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] DAVtq? left, [CanBeNull] DAVtq? right)
		{
			return !(left == right);
		}

		#endregion

		#region Object Invariant

		[ThrowsNothing]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		/// Determines whether there is a (non-default) timestamp in the VTQ.
		/// </summary>
		/// <value>
		/// Indicates whether there is a (non-default) timestamp in the VTQ.
		/// </value>
		[ColumnDisplay(RefinementRank = 2)]
		[Description("Determines whether there is a (non-default)  timestamp in the VTQ.")]
		[DisplayName("Has  Timestamp")]
		[DefaultValue(false)]
		[Category("Classification")]
		[ThrowsNothing]
		public bool HasTimestamp => ShouldSerializeTimestamp();

		/// <summary>
		/// Returns whether the Value contains valid data.
		/// </summary>
		/// <value>
		/// Indicates whether the Value contains valid data.
		/// </value>
		[Description("Returns whether the Value contains valid data.")]
		[DisplayName("Has Value")]
		[DefaultValue(false)]
		[Category("Classification")]
		[ThrowsNothing]
		public bool HasValue => this.Quality.CarriesValue;

		/// <summary>
		/// Gets or sets the quality.
		/// </summary>
		/// <value>
		/// Quality.
		/// </value>
		[DataMember]
		[Description("Gets or sets the quality.")]
		[DisplayName("Quality")]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public DAQuality Quality
		{
			[ThrowsNothing] get => this._quality;
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// ReSharper disable once LocalizableElement
				Always.RequiresNotNull(value, nameof(value));
				// The quality object is stored by reference, not copied.
				this._quality = value;
			}
		}

		// This is read only and derived from Quality. It is left out of XML, so it is never stored
		// separately and cannot disagree with Quality.
		[ColumnDisplay(MaximumWidth = 7)]
		[Description("Status information.")]
		[DisplayName("Status Info")]
		[Display(ShortName = "Status Info", Order = 22, AutoGenerateField = false)]
		[XmlIgnore]
		[DefaultValue(StatusInfo.None)]
		[ThrowsNothing]
		[ValidValue(StatusInfo.BadOrUncertain)]
		[ValidValue(StatusInfo.Good)]
		[ValidValue(StatusInfo.None)]
		[ValidValue(StatusInfo.Bad)]
		public StatusInfo StatusInfo => this.Quality.StatusInfo;

		/// <summary>
		/// Gets or sets the timestamp. In UTC.
		/// </summary>
		/// <remarks>
		/// According to OPC-DA specification, the timestamp is always in UTC. Therefore, by default, all provider methods
		/// that return VTQ have this property set to UTC. Client applications might wish to convert the value to local time.
		/// For many applications it will be easiest to use the <see cref="TimestampLocal"/> property.
		/// </remarks>
		/// <value>
		/// Timestamp. In UTC.
		/// </value>
		[DataMember]
		[Description("Gets or sets the timestamp. In UTC.")]
		[DisplayName("Timestamp")]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public DateTime Timestamp
		{
			[ThrowsNothing] get => this._timestamp;
			[Throws(typeof(ArgumentException))]
			set
			{
				// The time is validated before storage, so the field only ever holds a time that
				// ValidateTime accepts.
				DAUtilities.ValidateTime(value, nameof(value));
				this._timestamp = value;
			}
		}

		/// <summary>
		/// Gets or sets the timestamp. In UTC, as double-precision floating-point number
		/// that contains an OLE Automation date.
		/// </summary>
		/// <value>
		/// Timestamp. In UTC, as double-precision floating-point number that contains an OLE Automation date.
		/// </value>
		[Description("Gets or sets the timestamp. In UTC, as double-precision floating-point number "
		             + "that contains an OLE Automation date.")]
		[DisplayName("Timestamp Double")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double TimestampDouble
		{
			// An OLE Automation date counts days from 1899-12-30. For example, 1.5 is 1899-12-31
			// 12:00. Sub-millisecond ticks are lost in the conversion.
			[ThrowsNothing] get => this.Timestamp.ToOADate();
			// FromOADate returns Kind Unspecified, so the result is marked as UTC before it goes
			// through the validation in the Timestamp setter.
			[Throws(typeof(ArgumentException))]
			set => this.Timestamp = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc);
		}

		/// <summary>
		/// Gets or sets the timestamp. In local time.
		/// </summary>
		/// <value>
		/// Timestamp. In local time.
		/// </value>
		[Description("Gets or sets the timestamp. In local time.")]
		[DisplayName("Timestamp Local")]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(false)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[XmlIgnore]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime TimestampLocal
		{
			// Only the UTC value is stored. The local view is computed on each read through the
			// limit-preserving conversion helper.
			[ThrowsNothing] get => this.Timestamp.ToLocalTimePreservingLimits();
			[Throws(typeof(ArgumentException))]
			set
			{
				// The value is checked as a local time before it is converted, and then checked
				// again as UTC by the Timestamp setter.
				DAUtilities.ValidateTimeLocal(value, nameof(value));
				this.Timestamp = value.ToUniversalTimePreservingLimits();
			}
		}

		/// <summary>
		/// Gets or sets the timestamp. In local time, as double-precision floating-point number
		/// that contains an OLE Automation date.
		/// </summary>
		/// <value>
		/// Timestamp. In local time, as double-precision floating-point number that contains an OLE Automation date.
		/// </value>
		[Description("Gets or sets the timestamp. In local time, as double-precision floating-point number "
		             + "that contains an OLE Automation date.")]
		[DisplayName("Timestamp Local Double")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double TimestampLocalDouble
		{
			// This is based on the local view. The same instant gives a different number here than
			// from TimestampDouble whenever the local offset is not zero.
			[ThrowsNothing] get => this.TimestampLocal.ToOADate();
			[Throws(typeof(ArgumentException))]
			set => this.TimestampLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local);
		}

		/// <summary>
		/// Gets or sets the data value.
		/// </summary>
		/// <value>
		/// The data value.
		/// </value>
		[DataMember]
		// ReSharper disable once AnnotateNotNullParameter
		[Description("Gets or sets the data value.")]
		[DisplayName("Value")]
		[PropertyBehavior(true)]
		[DefaultValue(null)]
		// ReSharper disable once AssignNullToNotNullAttribute
		[TypeConverter(typeof(ExpandableObjectConverterWpf))]
		[ValidValue(null)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public object? Value
		{
			[ThrowsNothing] get => this._value;
			[Throws(typeof(ArgumentException))]
			set
			{
				// Validation runs before the field changes, so a rejected value leaves the
				// previous value in place.
				ValidateValue(value);
				this._value = value;
			}
		}

		/// <summary>
		/// Returns the type of the <see cref="Value"/>, or null if <see cref="Value"/> is null.
		/// </summary>
		/// <value>
		/// Returns the type of the <see cref="Value"/>, or null if <see cref="Value"/> is null.
		/// </value>
		[Description("Returns the type of the Value, or null if there is no value.")]
		[DisplayName("Value Type")]
		[DefaultValue(null)]
		[ThrowsNothing]
		public Type? ValueType => this.Value?.GetType();

		#endregion

		#region Public Instance Methods

		/// <summary>
		/// Formats the data value for display.
		/// </summary>
		/// <returns>
		/// Formatted value.
		/// </returns>
		[Description("Formats the data value for display.")]
		[ThrowsNothing]
		public string DisplayValue()
		{
			// ReSharper disable once SimplifyConditionalTernaryExpression
			return this.HasValue ? StringUtilities.FormatValue(this.Value) : "";
		}

		#endregion

		#region Interface Implementations

		#region Interface System.Object

		/// <summary/>
		[ThrowsNothing]
		public override bool Equals(object? obj)
		{
			// An exact runtime-type comparison is used, so a derived instance is never equal to a
			// base instance. This keeps Equals symmetric.
			if (obj is null || GetType() != obj.GetType())
				return false;

			var c = (DAVtq)obj;
			return this.Equals(c);
		}

		/// <summary/>
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// Equal instances must give equal hashes. The value part uses ValueHashCode, which
			// pairs with the ValueEquals used in Equals. XOR lets the parts combine in any order.
			return ObjectUtilities.ValueHashCode(this.Value) ^ this.Timestamp.GetHashCode() ^ this.Quality.GetHashCode();
		}

		/// <summary/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[ThrowsNothing]
		public void SetValue(object value)
		{
			// This goes through the Value setter, so the same validation applies as for a property
			// assignment.
			this.Value = value;
		}

		/// <summary/>
		[ThrowsNothing]
		public override string ToString()
		{
			// A null format is passed on to the formatter. The same path is used by DisplayString
			// for COM.
			return ToString(null);
		}

		/// <summary/>
		[ThrowsNothing]
		public string ToString(string format)
		{
			return ToString(format, null);
		}

		#endregion

		#region Interface ICloneable

		/// <summary/>
		[ThrowsNothing]
		public override object Clone()
		{
			// The copy constructor gives the clone the same Value reference and the same Quality
			// object that the original holds.
			return DeepClone();
		}

		#endregion

		#region Interface IFormattable

		/// <summary/>
		public string ToString(string? format, IFormatProvider? formatProvider)
		{
			return Formatter.Format(format, this, formatProvider);
		}

		#endregion

		#region Interface ISerializable

		/// <summary/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// ReSharper disable once AssignNullToNotNullAttribute
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);

			// Base data is added first, and these three names are read back by the serialization
			// constructor. Keep both places in step.
			info.AddValue(nameof(this.Value), this.Value);
			info.AddRoundtripValue(nameof(Timestamp), Timestamp);
			info.AddValue(nameof(this.Quality), this.Quality);
		}

		#endregion

		#region Interface _DAVtq

		/// <summary/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _DAVtq.DisplayString => this.ToString();

		/// <summary/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime _DAVtq.Timestamp
		{
			// COM callers receive and return DateTime values through OADateRoundtrip. The setter
			// marks the incoming value with the Kind that the target property's validation
			// expects.
			[ThrowsNothing] get => OADateRoundtrip.Give(this.Timestamp);
			set => Timestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc);
		}

		/// <summary/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime _DAVtq.TimestampLocal
		{
			[ThrowsNothing] get => OADateRoundtrip.Give(this.TimestampLocal);
			// The value is taken as Local and then passes through the TimestampLocal setter, which
			// converts it to the stored UTC value.
			set => TimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
		}

		/// <summary/>
		Type _DAVtq.GetType()
		{
			// This returns the runtime type for COM, because the explicit member hides the name on
			// the interface.
			return base.GetType();
		}

		#endregion

		#endregion

		#region Protected and Internal Methods

		/// <summary/>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] DAVtq other)
		{
			// ReSharper disable once AssignNullToNotNullAttribute
			Always.RequiresNotNull(other, nameof(other));

			// Value is compared with ValueEquals rather than reference equality. DateTime.Equals
			// compares ticks only, so a UTC and a Local stamp with the same ticks count as equal.
			return base.Equals(other)
				   && ObjectUtilities.ValueEquals(other.Value, this.Value)
				   && other.Timestamp.Equals(this.Timestamp)
				   && other.Quality.Equals(this.Quality);
		}

		/// <summary/>
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		[Throws(typeof(XmlException))]
		protected override void ReadXmlElement(XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			base.ReadXmlElement(reader);

			// Elements are read in the same order WriteXmlElement writes them: Timestamp, Quality,
			// Value. XmlReader only moves forward, so changing the order on one side alone breaks
			// reading. A missing element falls back to its default, which matches the writer
			// leaving out default values.
			Timestamp = reader.ReadElementContentAsDateTimeRoundtripWithDefault(
				nameof(Timestamp), XmlNs, DefaultTimestamp);
			Quality = reader.DeserializeWithDefault(nameof(Quality), XmlNs, DefaultQuality);
			// Value is read last and through polymorphic deserialization, because its runtime type
			// varies. It passes through the Value setter, so ValidateValue applies to XML input
			// too.
			Value = reader.PolymorphicDeserialize<object>(nameof(Value), XmlNs);
		}

		/// <summary/>
		[Throws(typeof(ArgumentException))]
		protected virtual void ValidateValue([CanBeNull] object value)
		{
		}

		/// <summary/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));

			base.WriteXmlElement(writer);

			// Timestamp and Quality are written with their defaults so that default values can be
			// left out. The reader supplies the same defaults when an element is absent.
			writer.WriteElementStringAsDateTimeRoundtripWithDefault(
				nameof(Timestamp), XmlNs, Timestamp, DefaultTimestamp);
			writer.SerializeWithDefault(nameof(Quality), XmlNs, Quality, DefaultQuality);
			// Value is always written, using a polymorphic form so the reader can rebuild its
			// concrete type.
			writer.PolymorphicSerialize(nameof(Value), XmlNs, Value);
		}

		#endregion

		#region Private Methods

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			[ThrowsNothing]
			get => ObjectUtilities.DataContractStaticNamespace(this);
		}

		#region Low-Level Methods

		/// <summary/>
		[NotNull]
		[ThrowsNothing]
		private DAVtq DeepClone()
		{
			// Copies go through the public copy constructor, so the timestamp and quality checks
			// run on the copy as well.
			return new DAVtq(this);
		}

		#region Construction

		/// <summary/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly DAVtqFormatter Formatter = new DAVtqFormatter();

		#endregion

		#region Object Invariant

		[ThrowsNothing]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#endregion

		#region Semi-Standard Methods

		/// <summary/>
		[ThrowsNothing]
		private void ResetQuality()
		{
			this.Quality = DefaultQuality;
		}

		/// <summary/>
		[ThrowsNothing]
		private bool ShouldSerializeQuality()
		{
			return this.Quality != DefaultQuality;
		}

		/// <summary/>
		[ThrowsNothing]
		private void ResetTimestamp()
		{
			Timestamp = DefaultTimestamp;
		}

		/// <summary/>
		[ThrowsNothing]
		private bool ShouldSerializeTimestamp()
		{
			// HasTimestamp depends on this method. Changing the default comparison here also
			// changes what the display shows.
			return Timestamp != DefaultTimestamp;
		}

		/// <summary/>
		[ThrowsNothing]
		private void ResetTimestampDouble()
		{
			Timestamp = DefaultTimestamp;
		}

		/// <summary/>
		[ThrowsNothing]
		private bool ShouldSerializeTimestampDouble()
		{
			// Stays equal to ShouldSerializeTimestamp, because both properties view the same
			// stored UTC field.
			return Timestamp != DefaultTimestamp;
		}

		/// <summary/>
		[ThrowsNothing]
		private void ResetTimestampLocal()
		{
			// The local default is converted back to UTC through the setter and ends up at
			// DefaultTimestamp.
			TimestampLocal = DefaultTimestampLocal;
		}

		/// <summary/>
		[ThrowsNothing]
		private bool ShouldSerializeTimestampLocal()
		{
			// This compares the local views, which is equivalent to comparing the UTC values as
			// long as both conversions are exact.
			return TimestampLocal != DefaultTimestampLocal;
		}

		/// <summary/>
		[ThrowsNothing]
		private void ResetTimestampLocalDouble()
		{
			TimestampLocal = DefaultTimestampLocal;
		}

		/// <summary/>
		[ThrowsNothing]
		private bool ShouldSerializeTimestampLocalDouble()
		{
			return TimestampLocal != DefaultTimestampLocal;
		}
		#endregion

		#region ShouldShow Methods

		/// <summary/>
		[UsedImplicitly]
		[ThrowsNothing]
		protected bool ShouldShowHasTimestamp()
		{
			// The HasTimestamp flag is shown only when there is no timestamp. When one exists, the
			// Timestamp properties are shown instead.
			return !HasTimestamp;
		}

		/// <summary/>
		[UsedImplicitly]
		[ThrowsNothing]
		private bool ShouldShowHasValue()
		{
			return !HasValue;
		}

		/// <summary/>
		[UsedImplicitly]
		[ThrowsNothing]
		protected bool ShouldShowTimestamp()
		{
			// The timestamp is hidden while it still equals DefaultTimestamp.
			return HasTimestamp;
		}

		/// <summary/>
		[UsedImplicitly]
		[ThrowsNothing]
		protected bool ShouldShowTimestampLocal()
		{
			return HasTimestamp;
		}

		#endregion

		#endregion
	}
}
