using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Represents UADP dataset message mapping specific dataset writer parameters.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[Designable]
	[TypeConverter(typeof(ThisTypeConverter))]
	[DisplayName("OPC-UA UADP DataSet Writer Message Parameters")]
	[Description("Represents UADP dataset message mapping specific dataset writer parameters.")]
	[Guid("A4901D38-2639-48D3-BF2C-C3ADDF7C766A")]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAUadpDataSetWriterMessageParameters))]
	[ComVisible(true)]
	public class UAUadpDataSetWriterMessageParameters : UADataSetWriterMessageParameters,
			// Interface that this class implements
			_UAUadpDataSetWriterMessageParameters
	{
		#region Constructors, Factory methods

		#region Public (de)constructors, factory methods

		/// <summary>
		/// Default constructor. Creates an instance of this type with property values as defaults.
		/// </summary>
		public UAUadpDataSetWriterMessageParameters()
		{
		}

		/// <summary>
		/// A constructor that creates an instance from a base instance.
		/// </summary>
		/// <param name="dataSetWriterMessageParameters"></param>
		public UAUadpDataSetWriterMessageParameters([NotNull] UADataSetWriterMessageParameters dataSetWriterMessageParameters)
				: base(dataSetWriterMessageParameters.PassThroughNonNull(nameof(dataSetWriterMessageParameters)))
		{
		}

		/// <summary>
		/// Copying constructor. Creates an instance from the specified instance.
		/// </summary>
		/// <param name="uadpDataSetWriterMessageParameters"></param>
		public UAUadpDataSetWriterMessageParameters([NotNull] UAUadpDataSetWriterMessageParameters uadpDataSetWriterMessageParameters)
				: base(uadpDataSetWriterMessageParameters.PassThroughNonNull(nameof(uadpDataSetWriterMessageParameters)))
		{
			// Primitive or value types
			this._configuredSize = uadpDataSetWriterMessageParameters.ConfiguredSize;
			// The content mask has no backing field, so it is copied through its public setter,
			// which does no range check.
			this.DataSetMessageContentMask = uadpDataSetWriterMessageParameters.DataSetMessageContentMask;
			// Copying straight into the fields skips the setter checks; the source values already
			// passed them when they were set.
			this._dataSetOffset = uadpDataSetWriterMessageParameters.DataSetOffset;
			this._networkMessageNumber = uadpDataSetWriterMessageParameters.NetworkMessageNumber;
		}

		#endregion

		#endregion

		#region Default instance and related methods

		/// <summary>
		/// Default value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAUadpDataSetWriterMessageParameters Default
		{
			get
			{
				// A fresh instance on every read, so a caller that changes the returned object
				// does not change the default seen by others.
				return new UAUadpDataSetWriterMessageParameters();
			}
		}

		#endregion

		#region Operator implementations

		/// <summary>
		/// Equality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator ==([CanBeNull] UAUadpDataSetWriterMessageParameters left, [CanBeNull] UAUadpDataSetWriterMessageParameters right)
		{
			// Object.Equals handles null on either side, so two nulls compare equal and one null
			// compares unequal without calling Equals on a null reference.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Inequality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator !=([CanBeNull] UAUadpDataSetWriterMessageParameters left, [CanBeNull] UAUadpDataSetWriterMessageParameters right)
		{
			return !Object.Equals(left, right);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Defines the fixed size in bytes a dataset message uses inside a network message.
		/// </summary>
		[DefaultValue(0)]
		[DisplayName("Configured Size")]
		[Description("Defines the fixed size in bytes a dataset message uses inside a network message.")]
		[PropertyBehavior(true)]
		[ValueLimits(0, 65535)]
		public int ConfiguredSize
		{
			get
			{
				return this._configuredSize;
			}

			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// The range 0 to 65535 matches ValueLimits; a value outside it throws and leaves
				// the previous size unchanged.
				Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= 65535, nameof(value));
				this._configuredSize = value;
			}
		}

		/// <summary>
		/// Defines the flags for the content of the dataset message header.
		/// </summary>
		[DefaultValue(UAUadpDataSetMessageContentMask.None)]
		[DisplayName("Dataset Message Content Mask")]
		[Description("Defines the flags for the content of the dataset message header.")]
		[PropertyBehavior(true)]
		public UAUadpDataSetMessageContentMask DataSetMessageContentMask { get; set; }


		/// <summary>
		/// Specifies the offset in bytes inside a network message at which the dataset message is located, relative to the beginning of the network message.
		/// </summary>
		[DefaultValue(0)]
		[DisplayName("DataSet Offset")]
		[Description("Specifies the offset in bytes inside a network message at which the dataset message is located, relative to the beginning of the network message.")]
		[PropertyBehavior(true)]
		[ValueLimits(0, 65535)]
		public int DataSetOffset
		{
			get
			{
				return this._dataSetOffset;
			}

			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= 65535, nameof(value));
				this._dataSetOffset = value;
			}
		}


		/// <summary>
		/// The network message number in the case of a fixed network message layout.
		/// </summary>
		[DefaultValue(0)]
		[DisplayName("Network Message Number")]
		[Description("The network message number in the case of a fixed network message layout.")]
		[PropertyBehavior(true)]
		[ValueLimits(0, 65535)]
		public int NetworkMessageNumber
		{
			get
			{
				return this._networkMessageNumber;
			}

			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= 65535, nameof(value));
				this._networkMessageNumber = value;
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
			// An exact type check, not "is", so a derived instance with the same field values
			// never equals an instance of this class, which keeps Equals symmetric.
			if (obj.GetType() != GetType()) return false;
			// Same type
			return this.Equals((UAUadpDataSetWriterMessageParameters)obj);
		}

		/// <summary>
		/// Serves as a hash function for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				// The configured size is not mixed into the hash; two instances that differ only
				// in size still hash alike, which is allowed because equal instances still hash
				// alike.
				hashCode = (hashCode * 397) ^ this._dataSetOffset;
				hashCode = (hashCode * 397) ^ this._networkMessageNumber;
				hashCode = (hashCode * 397) ^ (int)this.DataSetMessageContentMask;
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
			// Clone goes through the copying constructor, so the copy is of this exact type and
			// holds the same four values.
			return this.DeepClone();
		}

		#endregion

		#region COM-specific implementation

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAUadpDataSetWriterMessageParameters.DisplayString
		{
			get
			{
				return this.ToString();
			}
		}

		[IgnoreDataMember]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAUadpDataSetWriterMessageParameters.StandardName
		{
			get
			{
				// The explicit COM member forwards to the base interface so both interfaces read
				// and write the same name.
				return ((_Parameters)this).StandardName;
			}
			set
			{
				((_Parameters)this).StandardName = value;
			}
		}

		Type _UAUadpDataSetWriterMessageParameters.GetType()
		{
			// base.GetType is the ordinary runtime type; COM clients reach it through the
			// interface because Object.GetType is not exposed to them.
			return base.GetType();
		}

		#endregion

		#region Internal and private methods and properties

		/// <summary>
		/// Checks whether this instance equals the other value of the same type.
		/// </summary>
		/// <param name="other"></param>
		protected bool Equals([NotNull] UAUadpDataSetWriterMessageParameters other)
		{
			// Only the public Equals(object) calls this after its own null check, so a null here
			// means a direct call from a derived class.
			other.RequiresNotNull(nameof(other));

			return base.Equals(other)
					&& this._configuredSize == other._configuredSize
					&& this._dataSetOffset == other._dataSetOffset
					&& this._networkMessageNumber == other._networkMessageNumber
					&& this.DataSetMessageContentMask == other.DataSetMessageContentMask;
		}

		[NotNull]
		private UAUadpDataSetWriterMessageParameters DeepClone()
		{
			return new UAUadpDataSetWriterMessageParameters(this);
		}

		#region Private members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _configuredSize;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _dataSetOffset;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _networkMessageNumber;

		#endregion

		#region Type Converter

		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
					: base(new ExpandableObjectConverter(), typeof(UAUadpDataSetWriterMessageParameters))
			{
			}
		}

		#endregion

		#endregion
	}
}
