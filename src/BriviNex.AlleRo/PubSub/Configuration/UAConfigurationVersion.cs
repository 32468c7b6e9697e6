using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Implementation;
using BriviNex.EasyOpc.UA.Utilities.Internal;


namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// a configuration version datatype for a dataset.
	/// </summary>
	[System.CLSCompliant(true)]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._UAConfigurationVersion))]
	[Serializable, Designable]
	[Description("Indicates configuration changes in the information published for a dataset.")]
	[DisplayName("OPC UA Configuration Version")]
	[Guid("949BE0B2-0E2D-4F01-8B09-34B0127093FA")]
	[TypeConverter(typeof(UAConfigurationVersionConverter))]
	public sealed class UAConfigurationVersion : Info, ComTypes._UAConfigurationVersion
	{
		#region Private fields
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _majorVersionTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _minorVersionTime;

		#endregion

		#region Constructor(s) and destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UAConfigurationVersion"/> class.
		/// </summary>
		public UAConfigurationVersion()
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="UAConfigurationVersion"/> class.
		/// from date/time values.
		/// </summary>
		public UAConfigurationVersion(DateTime majorVersionDateTime, DateTime minorVersionDateTime)
		{
			// Both dates are checked before either is stored, so a failing minor date never leaves
			// a half-set instance.
			Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(majorVersionDateTime), "majorVersionDateTime");
			Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(minorVersionDateTime), "minorVersionDateTime");

			MajorVersionDateTime = majorVersionDateTime;
			MinorVersionDateTime = minorVersionDateTime;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAConfigurationVersion"/> class.
		/// from UTC timestamp values.
		/// </summary>
		[Throws(typeof(ArgumentOutOfRangeException))]
		public UAConfigurationVersion(
			[ValueLimits(0L, 4294967295L)] long majorVersionTime,
			[ValueLimits(0L, 4294967295L)] long minorVersionTime
			)
		{
			// Both timestamps must pass IsValid, declared here as the range 0 to 4294967295,
			// before either field is set.
			Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(majorVersionTime), "majorVersionTime");
			Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(minorVersionTime), "minorVersionTime");

			_majorVersionTime = majorVersionTime;
			_minorVersionTime = minorVersionTime;
		}

		/// <summary>
		/// copy constructor from this configuration version
		/// </summary>
		public UAConfigurationVersion([NotNull] UAConfigurationVersion configurationVersion)
			: this(
				Always.PassThroughNonNull(configurationVersion, "configurationVersion").MajorVersionTime,
				Always.PassThroughNonNull(configurationVersion, "configurationVersion").MinorVersionTime
				)
		{
		}

		#endregion

		#region Properties

		// ReSharper disable once UnusedMember.Global

		/// <summary>
		/// A null configuration version instance (all fields unspecified).
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAConfigurationVersion Null
		{
			// Each call returns a new instance, so callers may change it without affecting later
			// uses. Both times are 0, which is what IsNull tests.
			get { return new UAConfigurationVersion(); }
		}

		/// <summary>
		/// Determines whether this configuration version is a null configuration version.
		/// </summary>
		[Category("Classification")]
		[Description("Determines whether this configuration version is a null configuration version.")]
		[DisplayName("Is Null")]
		[DefaultValue(true)]
		[IsValueEvident(true)]
		public bool IsNull => _majorVersionTime == 0 && _minorVersionTime == 0;

		/// <summary>
		/// Reflects the time of the last major change of the dataset content, expressed as <see cref="DateTime"/>. In UTC.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Major Version Date&Time")]
		[Description("Reflects the time of the last major change of the dataset content, expressed as date/time. In UTC.")]
		[PropertyBehavior(true)]
		public DateTime MajorVersionDateTime
		{
			// The stored value is a numeric timestamp; the DateTime is computed on every read and
			// is never cached.
			get { return UAVersionTimeUtilities.ToDateTime(_majorVersionTime); }
			set
			{
				Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(value), "value");

				// The check above makes sure this conversion stays within the range that IsValid
				// accepts.
				_majorVersionTime = UAVersionTimeUtilities.FromDateTime(value);
			}
		}

		/// <summary>
		/// Reflects the time of the last major change of the dataset content, expressed as <see cref="DateTime"/>. In local time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Major Version Date&Time Local")]
		[Description("Reflects the time of the last major change of the dataset content, expressed as date/time. In local time.")]
		[PropertyBehavior(true)]
		public DateTime MajorVersionDateTimeLocal
		{
			get { return MajorVersionDateTime.ToLocalTime(); }
			set
			{
				// The local value is checked before it is converted, so a local time whose UTC
				// form is out of range is rejected here.
				Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTimeLocal(value), "value");

				// Stores through the UTC property, which checks the range again and converts to
				// the numeric timestamp.
				MajorVersionDateTime = value.ToUniversalTime();
			}
		}

		/// <summary>
		/// Reflects the time of the last major change of the dataset content.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Major Version Time")]
		[Description("Reflects the time of the last major change of the dataset content.")]
		[DefaultValue(0L)]
		[PropertyBehavior(true)]
		// ReSharper disable once UnusedMember.Global
		[ValueLimits(0L, 4294967295L)]
		public long MajorVersionTime
		{
			get { return _majorVersionTime; }
			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// A value outside 0 to 4294967295 throws and leaves the field unchanged.
				Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(value), "value");

				_majorVersionTime = value;
			}
		}

		/// <summary>
		/// Reflects the time of the last change, expressed as <see cref="DateTime"/>. In UTC.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Minor Version Date&Time")]
		[Description("Reflects the time of the last change, expressed as date/time. In UTC.")]
		[PropertyBehavior(true)]
		public DateTime MinorVersionDateTime
		{
			get { return UAVersionTimeUtilities.ToDateTime(_minorVersionTime); }
			set
			{
				// The check above makes sure this conversion stays within the range that IsValid
				// accepts.
				Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(value), "value");

				_minorVersionTime = UAVersionTimeUtilities.FromDateTime(value);
			}
		}

		/// <summary>
		/// Reflects the time of the last change, expressed as <see cref="DateTime"/>. In local time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Minor Version Date&Time Local")]
		[Description("Reflects the time of the last change, expressed as date/time. In local time.")]
		[PropertyBehavior(true)]
		public DateTime MinorVersionDateTimeLocal
		{
			get { return MinorVersionDateTime.ToLocalTime(); }
			set
			{
				// The local value is checked before it is converted, so a local time whose UTC
				// form is out of range is rejected here.
				Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTimeLocal(value), "value");

				MinorVersionDateTime = value.ToUniversalTime();
			}
		}

		/// <summary>
		/// Reflects the time of the last change.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Minor Version Time")]
		[Description("Reflects the time of the last change.")]
		[DefaultValue(0L)]
		[PropertyBehavior(true)]
		// ReSharper disable once UnusedMember.Global
		[ValueLimits(0L, 4294967295L)]
		public long MinorVersionTime
		{
			get { return _minorVersionTime; }
			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// A value outside 0 to 4294967295 throws and leaves the field unchanged.
				Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(value), "value");

				_minorVersionTime = value;
			}
		}

		#endregion

		#region "Operators"

		// ReSharper disable once UnusedMember.Global
		public static bool operator ==([CanBeNull] UAConfigurationVersion left, [CanBeNull] UAConfigurationVersion right)
		{
			// ReSharper disable once PossibleNullReferenceException
			return Equals(left, right);
		}

		// ReSharper disable once UnusedMember.Global
		public static bool operator !=([CanBeNull] UAConfigurationVersion left, [CanBeNull] UAConfigurationVersion right)
		{
			// ReSharper disable once PossibleNullReferenceException
			return (!Equals(left, right));
		}

		#endregion "Operators"

		#region "Object class support"

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is null) return false;

			// Passing the same reference returns true without comparing fields.
			if (ReferenceEquals(this, obj)) return true;

			return obj is UAConfigurationVersion version && Equals(version);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// Mixes the base hash with both timestamps, each step multiplied by 397, so swapping
			// major and minor gives a different hash. The unchecked block lets the multiplication
			// wrap instead of throwing when overflow checking is on.
			int result = base.GetHashCode() * 397;
			unchecked
			{
				result ^= _majorVersionTime.GetHashCode();
				result *= 397;
				result ^= _minorVersionTime.GetHashCode();
			}
			return result;
		}

		/// <summary>
		/// Returns a displayable string.
		/// </summary>
		public override string ToString()
		{
			// No version time, no version
			if (IsNull)
				return "";

			// Initialize
			string result = "";

			// Major version - date representation
			result += UAVersionTimeUtilities.FormatAsDateTime(MajorVersionTime);

			// Add the minor version only if it differs
			if (MinorVersionTime != MajorVersionTime)
			{
				// Add space, minor version - date representation
				result += "; " + UAVersionTimeUtilities.FormatAsDateTime(MinorVersionTime);
			}
			// Trim only affects the date text; the numeric part is appended after it with a
			// leading space. With both times at 100 the result is the formatted date followed by "
			// (100)"; with 100 and 200 it is both dates joined by "; " followed by " (100; 200)".
			result = result.Trim();

			// Major version
			result += string.Format(" ({0}",
				MajorVersionTime
				);

			// Add the minor version only if it differs
			if (MinorVersionTime != MajorVersionTime)
			{
				result += string.Format("; {0}",
					MinorVersionTime
					);
			}
			// Closes the parenthesis opened above; this runs whether or not the minor part was
			// added.
			result += ")";

			// Return the result
			return result;
		}

		/// <summary>
		/// Creates a clone.
		/// </summary>
		public override object Clone()
		{
			// Clone goes through the copy constructor, so the clone is a separate instance holding
			// the same timestamps.
			return DeepClone();
		}
		#endregion // "Object class support"

		///////////////////////////////////////////////////
		// Explicit interface implementations

		#region "_UAConfigurationVersion Members"
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UAConfigurationVersion.DisplayString
		{
			get
			{
				return ToString();
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime ComTypes._UAConfigurationVersion.MajorVersionDateTime
		{
			get
			{
				// Dates crossing the COM boundary pass through OADateRoundtrip in both directions,
				// so getters and setters stay consistent for COM clients.
				return OADateRoundtrip.Give(MajorVersionDateTime);
			}
			set
			{
				// Incoming COM values are tagged as UTC before they are converted, because this
				// property stores UTC.
				MajorVersionDateTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime ComTypes._UAConfigurationVersion.MajorVersionDateTimeLocal
		{
			get
			{
				return OADateRoundtrip.Give(MajorVersionDateTimeLocal);
			}
			set
			{
				// Incoming COM values are tagged as local here, so the local-time setter converts
				// them to UTC.
				MajorVersionDateTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime ComTypes._UAConfigurationVersion.MinorVersionDateTime
		{
			get
			{
				return OADateRoundtrip.Give(MinorVersionDateTime);
			}
			set
			{
				MinorVersionDateTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		DateTime ComTypes._UAConfigurationVersion.MinorVersionDateTimeLocal
		{
			get
			{
				return OADateRoundtrip.Give(MinorVersionDateTimeLocal);
			}
			set
			{
				MinorVersionDateTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
			}
		}

		/// <summary>
		/// The COM interface declares its own GetType, which hides object.GetType from COM callers;
		/// this forwards to the runtime type.
		/// </summary>
		Type ComTypes._UAConfigurationVersion.GetType()
		{
			return base.GetType();
		}
		#endregion // "_UAConfigurationVersion Members"

		///////////////////////////////////////////////////
		// Xml serialization implementation

		#region "IXmlSerializable Members"

		/// <inheritdoc/>
		protected override void ReadXmlElement([NotNull] XmlReader reader)
		{
			// Forward to base
			base.ReadXmlElement(reader);

			// Each element is read in the order it was written; an absent element yields 0, which
			// matches WriteXmlElement skipping 0 values. Assigning through the properties keeps
			// the range check, so an out-of-range value in the XML throws
			// ArgumentOutOfRangeException.
			MajorVersionTime = reader.ReadElementContentAsLongWithDefault("MajorVersionTime", XmlNs, 0);
			MinorVersionTime = reader.ReadElementContentAsLongWithDefault("MinorVersionTime", XmlNs, 0);
		}

		/// <inheritdoc/>
		protected override void WriteXmlElement([NotNull] XmlWriter writer)
		{
			// Forward to base
			base.WriteXmlElement(writer);

			// Write the element contents
			writer.WriteElementStringAsLongWithDefault("MajorVersionTime", XmlNs, MajorVersionTime, 0);
			// A value of 0 is the default, so its element is left out of the XML; ReadXmlElement
			// reads an absent element back as 0.
			writer.WriteElementStringAsLongWithDefault("MinorVersionTime", XmlNs, MinorVersionTime, 0);
		}

		#endregion // "IXmlSerializable Members"

		#region Private properties

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAConfigurationVersion>(this);

		#endregion

		#region Private methods

		[NotNull]
		private UAConfigurationVersion DeepClone()
		{
			return new UAConfigurationVersion(this);
		}

		private bool Equals([NotNull] UAConfigurationVersion other)
		{
			// Two versions are equal only when the base part and both timestamps match; a major
			// and minor of 5 and 7 differs from 7 and 5.
			return base.Equals(other)
				&& _majorVersionTime == other._majorVersionTime
				&& _minorVersionTime == other._minorVersionTime;
		}

		/// <summary>
		/// Designer reset and should-serialize hooks for the date properties work on the numeric
		/// field behind them, so 0 means unset for both the UTC and the local view.
		/// </summary>
		private void ResetMajorVersionDateTime()
		{
			MajorVersionTime = 0;
		}

		/// <summary>
		/// A date property is serialized only when its timestamp is not 0, consistent with the XML
		/// default.
		/// </summary>
		private bool ShouldSerializeMajorVersionDateTime()
		{
			return MajorVersionTime != 0;
		}

		private void ResetMajorVersionDateTimeLocal()
		{
			MajorVersionTime = 0;
		}

		private bool ShouldSerializeMajorVersionDateTimeLocal()
		{
			return MajorVersionTime != 0;
		}

		private void ResetMinorVersionDateTime()
		{
			MinorVersionTime = 0;
		}

		private bool ShouldSerializeMinorVersionDateTime()
		{
			return MinorVersionTime != 0;
		}

		private void ResetMinorVersionDateTimeLocal()
		{
			MinorVersionTime = 0;
		}

		private bool ShouldSerializeMinorVersionDateTimeLocal()
		{
			return MinorVersionTime != 0;
		}

		#endregion

	} // UAConfigurationVersion
} // BriviNex.EasyOpc.UA.PubSub.Configuration
