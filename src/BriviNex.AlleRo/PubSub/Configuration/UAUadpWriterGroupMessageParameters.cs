using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Represents the UADP network message mapping specific writer group parameters.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[Designable]
	[TypeConverter(typeof(ThisTypeConverter))]
	[DisplayName("OPC UA UADP Writer Group Message Parameters")]
	[Description("Represents the UADP network message mapping specific writer group parameters.")]
	[Guid("0ECBC727-F520-4A4C-B4DC-02CC47814DE8")]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAUadpWriterGroupMessageParameters))]
	[ComVisible(true)]
	public class UAUadpWriterGroupMessageParameters : UAWriterGroupMessageParameters,
			// Interface that this class implements
			_UAUadpWriterGroupMessageParameters
	{
		#region Constructors, Factory methods

		#region Public (de)constructors, factory methods

		/// <summary>
		/// Default constructor. Creates an instance of this type with property values as defaults.
		/// </summary>
		public UAUadpWriterGroupMessageParameters()
		{
		}

		/// <summary>
		/// Copying constructor. Creates an instance from the specified instance.
		/// </summary>
		/// <param name="uadpWriterGroupMessageParameters"></param>
		public UAUadpWriterGroupMessageParameters([NotNull] UAUadpWriterGroupMessageParameters uadpWriterGroupMessageParameters)
				: base(uadpWriterGroupMessageParameters.PassThroughNonNull(nameof(uadpWriterGroupMessageParameters)))
		{
			// Primitive or value types
			this.DataSetOrdering = uadpWriterGroupMessageParameters.DataSetOrdering;
			// Assigning through the property re-runs the version range check; the source value
			// already passed it, so this does not throw.
			this.GroupVersion = uadpWriterGroupMessageParameters.GroupVersion;
			this.NetworkMessageContentMask = uadpWriterGroupMessageParameters.NetworkMessageContentMask;
			// Immutable types
			this._publishingOffsets = uadpWriterGroupMessageParameters.PublishingOffsets.TypedClone();
			this.SamplingOffset = uadpWriterGroupMessageParameters.SamplingOffset;
		}

		/// <summary>
		/// A constructor that creates an instance from a base instance.
		/// </summary>
		/// <param name="writerGroupMessageParameters"></param>
		public UAUadpWriterGroupMessageParameters([NotNull] UAWriterGroupMessageParameters writerGroupMessageParameters)
				: base(writerGroupMessageParameters.PassThroughNonNull(nameof(writerGroupMessageParameters)))
		{
		}

		#endregion

		#endregion

		#region Default instance and related methods

		/// <summary>
		/// Default value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAUadpWriterGroupMessageParameters Default
		{
			get
			{
				return new UAUadpWriterGroupMessageParameters();
			}
		}

		#endregion

		#region Operator implementations

		/// <summary>
		/// Equality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator ==([CanBeNull] UAUadpWriterGroupMessageParameters left, [CanBeNull] UAUadpWriterGroupMessageParameters right)
		{
			// Object.Equals treats two nulls as equal and a single null as unequal without calling
			// an instance method.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Inequality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator !=([CanBeNull] UAUadpWriterGroupMessageParameters left, [CanBeNull] UAUadpWriterGroupMessageParameters right)
		{
			return !Object.Equals(left, right);
		}

		#endregion

		#region Private properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static DateTime DefaultGroupVersionDateTime
		{
			get
			{
				// The date/time equivalent of a zero group version;
				// ShouldSerializeGroupVersionDateTime compares against it to skip writing the
				// default.
				return UAVersionTimeUtilities.NullDateTime;
			}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Defines the ordering of the dataset messages in the network messages.
		/// </summary>
		[DefaultValue(UADataSetOrdering.Undefined)]
		[DisplayName("Dataset Ordering")]
		[Description("Defines the ordering of the dataset messages in the network messages.")]
		[PropertyBehavior(true)]
		public UADataSetOrdering DataSetOrdering { get; set; }


		/// <summary>
		/// The time of the last layout change of the content of the network messages published by the writer group.
		/// </summary>
		[DefaultValue(0)]
		[DisplayName("Group Version")]
		[Description("The time of the last layout change of the content of the network messages published by the writer group.")]
		[PropertyBehavior(true)]
		[ValueLimits(0L, 4294967295L)]
		public long GroupVersion
		{
			get
			{
				return this._groupVersion;
			}

			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// Valid values run from 0 through 4294967295, the range of an unsigned 32-bit
				// number, held in a long.
				Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(value), nameof(value));
				this._groupVersion = value;
			}
		}


		/// <summary>
		/// The time of the last layout change of the content of the network messages published by the writer group, expressed as date/time.
		/// </summary>
		[DisplayName("Group Version Date/Time")]
		[Description("The time of the last layout change of the content of the network messages published by the writer group, expressed as date/time.")]
		[PropertyBehavior(true)]
		public DateTime GroupVersionDateTime
		{
			get
			{
				// Group version and its date/time form share one field, so setting either changes
				// the other.
				return UAVersionTimeUtilities.ToDateTime(this._groupVersion);
			}

			set
			{
				Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(value), nameof(value));
				this._groupVersion = UAVersionTimeUtilities.FromDateTime(value);
			}
		}


		/// <summary>
		/// The time of the last layout change of the content of the network messages published by the writer group, as 32-bit signed integer.
		/// </summary>
		[Browsable(false)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Group Version Int32")]
		[Description("The time of the last layout change of the content of the network messages published by the writer group, as 32-bit signed integer.")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[PropertyBehavior(true)]
		[ValueLimits(0, 2147483647)]
		[XmlIgnore]
		public int GroupVersionInt32
		{
			get
			{
				// A version above int.MaxValue, for example 3000000000, cannot be returned as
				// Int32 and throws instead of wrapping to a negative number.
				if (this._groupVersion > int.MaxValue)
					throw new OverflowException().SetErrorId("BriviNex.{716C6FB7}");
				return (int)this._groupVersion;
			}

			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// Negative values are rejected here; any non-negative Int32 is within the long
				// range that GroupVersion accepts.
				Always.Requires<ArgumentOutOfRangeException>(0 <= value, nameof(value));
				this.GroupVersion = value;
			}
		}


		/// <summary>
		/// Defines the optional header fields to be included in the network messages produced by the writer group.
		/// </summary>
		[DefaultValue(UAUadpNetworkMessageContentMask.None)]
		[DisplayName("Network Message Content Mask")]
		[Description("Defines the optional header fields to be included in the network messages produced by the writer group.")]
		[PropertyBehavior(true)]
		public UAUadpNetworkMessageContentMask NetworkMessageContentMask { get; set; }


		/// <summary>
		/// Defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.
		/// </summary>
		[DefaultValue(-1d)]
		[DisplayName("Publishing Offset")]
		[Description("Defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.")]
		[PropertyBehavior(true)]
		[UnitOfMeasure("ms")]
		public double PublishingOffset
		{
			get
			{
				// The single-value view only holds when there is exactly one offset; no offsets or
				// several of them read as -1.
				if (this._publishingOffsets.Length != 1)
				{
					return -1;
				}
				return this._publishingOffsets[0];
			}

			set
			{
				// -1 stands for no offset, and any other negative value is rejected. For example,
				// 2.5 gives the array [2.5], and -1 gives an empty array.
				Always.Requires(value == -1 || value >= 0.0, nameof(value));

				// Setting the value it already reports leaves the array alone, so a list of
				// several offsets is not replaced when -1 is written back to it.
				if (value == this.PublishingOffset)
				{
					return;
				}

				if (value == -1)
				{
					this._publishingOffsets = Array.Empty<double>();
				}
				else
				{
					this._publishingOffsets = new[] { value };
				}
			}
		}

		/// <summary>
		/// An array that defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.
		/// </summary>
		[DisplayName("Publishing Offsets")]
		[Description("An array that defines the time in milliseconds for the offset in the publishing interval cycle of sending the network message to the network.")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[UnitOfMeasure("ms")]
		public double[] PublishingOffsets
		{
			get { return this._publishingOffsets; }

			set
			{
				Always.RequiresNotNull(value, nameof(value));
				// The caller's array is stored by reference, so later changes to its elements show
				// through this instance.
				this._publishingOffsets = value;
			}
		}


		/// <summary>
		/// Defines the time in milliseconds for the offset of creating the network message in the publishing interval cycle.
		/// </summary>
		[DefaultValue(-1d)]
		[DisplayName("Sampling Offset")]
		[Description("Defines the time in milliseconds for the offset of creating the network message in the publishing interval cycle.")]
		[PropertyBehavior(true)]
		[UnitOfMeasure("ms")]
		public double SamplingOffset
		{
			get { return this._samplingOffset; }

			set
			{
				// The same rule as PublishingOffset: -1 means unset, and otherwise the value must
				// be zero or more.
				Always.Requires(value == -1 || value >= 0.0, nameof(value));
				this._samplingOffset = value;
			}
		}

		#endregion

		#region Equality implementation

		/// <summary>
		/// Determines whether the object is equal to the current instance.
		/// </summary>
		/// <param name="obj">The object to compare with the current instance.</param>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match keeps the comparison symmetric between this class and any
			// derived class.
			if (obj.GetType() != GetType()) return false;
			// Same type
			return this.Equals((UAUadpWriterGroupMessageParameters)obj);
		}

		/// <summary>
		/// Serves as a hash function for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				// The offsets array is not hashed, which is consistent because instances that are
				// equal also have equal hashes.
				hashCode = (hashCode * 397) ^ this._groupVersion.GetHashCode();
				hashCode = (hashCode * 397) ^ this._samplingOffset.GetHashCode();
				hashCode = (hashCode * 397) ^ (int)this.NetworkMessageContentMask;
				return hashCode;
			}
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			return this.DeepClone();
		}

		#endregion

		#region COM-specific implementation

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAUadpWriterGroupMessageParameters.DisplayString
		{
			get
			{
				return this.ToString();
			}
		}

		[IgnoreDataMember]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAUadpWriterGroupMessageParameters.StandardName
		{
			get
			{
				return ((_Parameters)this).StandardName;
			}
			set
			{
				((_Parameters)this).StandardName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		object[] _UAUadpWriterGroupMessageParameters.PublishingOffsets
		{
			get
			{
				// Each double is boxed into an object array for COM clients that pass variant
				// arrays.
				return this.PublishingOffsets.Cast<object>().ToArray();
			}

			set
			{
				this.PublishingOffsets = value.PassThroughAllNonNull(nameof(value)).Select(Convert.ToDouble).ToArray();
			}
		}

		/// <summary>
		/// A by-reference double array for COM clients that pass typed arrays; the array is stored
		/// as given.
		/// </summary>
		void _UAUadpWriterGroupMessageParameters.SetPublishingOffsets(ref double[] value)
		{
			this.PublishingOffsets = value.PassThroughNonNull(nameof(value));
		}

		Type _UAUadpWriterGroupMessageParameters.GetType()
		{
			return base.GetType();
		}

		#endregion

		#region Internal and private methods and properties

		/// <summary>
		/// Checks whether this instance equals the other value of the same type.
		/// </summary>
		/// <param name="other"></param>
		protected bool Equals([NotNull] UAUadpWriterGroupMessageParameters other)
		{
			other.RequiresNotNull(nameof(other));

			return base.Equals(other)
					&& this._groupVersion == other._groupVersion
					&& this._publishingOffsets.SequenceEqual(other._publishingOffsets)
					&& this._samplingOffset.Equals(other._samplingOffset)
					&& this.DataSetOrdering == other.DataSetOrdering
					&& this.NetworkMessageContentMask == other.NetworkMessageContentMask;
		}

		[NotNull]
		private UAUadpWriterGroupMessageParameters DeepClone()
		{
			return new UAUadpWriterGroupMessageParameters(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Found by name through the component model, which calls it when a designer resets
		/// GroupVersionDateTime.
		/// </summary>
		private void ResetGroupVersionDateTime()
		{
			this.GroupVersion = 0;
		}

		/// <summary>
		/// The date/time is written only when it differs from the zero-version date/time.
		/// </summary>
		private bool ShouldSerializeGroupVersionDateTime()
		{
			return this.GroupVersionDateTime != DefaultGroupVersionDateTime;
		}

		private void ResetPublishingOffsets()
		{
			this.PublishingOffsets = [];
		}

		private bool ShouldSerializePublishingOffsets()
		{
			// An empty offsets array is the default, so only a non-empty one is serialized.
			return this.PublishingOffsets.Length != 0;
		}

		#region Private members

		// IMPORTANT: Member names starting with "Default" are reserved for the default value of their properties.

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _groupVersion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private double[] _publishingOffsets = [];

		/// <summary>
		/// Starts at -1, the unset marker, matching DefaultValue(-1d).
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _samplingOffset = -1;

		#endregion

		#region Type Converter

		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
					: base(new ExpandableObjectConverter(), typeof(UAUadpWriterGroupMessageParameters))
			{
			}
		}

		#endregion

		#endregion
	}
}
