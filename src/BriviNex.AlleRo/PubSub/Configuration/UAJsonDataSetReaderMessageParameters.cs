using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BaseLib = BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Configuration data object for the JSON message mapping of a dataset reader; it adds the dataset message and
	/// network message content masks to the inherited settings.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAJsonDataSetReaderMessageParameters))]
	[ComVisible(true)]
	[Description("Represents JSON message mapping specific dataset reader parameters.")]
	[BaseLib.Annotations.Designable]
	[DisplayName("OPC UA JSON DataSet Reader Message Parameters")]
	[Guid("DFECBE75-FFCA-4143-B989-2EFB80FFCE82")]
	[TypeConverter(typeof(ThisTypeConverter))]
	public class UAJsonDataSetReaderMessageParameters :
		UADataSetReaderMessageParameters, _UAJsonDataSetReaderMessageParameters
	{
		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UAJsonDataSetReaderMessageParameters))
			{
			}
		}

		#region Constructor(s)

		public UAJsonDataSetReaderMessageParameters()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public UAJsonDataSetReaderMessageParameters([NotNull] UAJsonDataSetReaderMessageParameters
			jsonDataSetReaderMessageParameters)
			: base(Always.PassThroughNonNull(jsonDataSetReaderMessageParameters,
				nameof (jsonDataSetReaderMessageParameters)))
		{
			DataSetMessageContentMask = jsonDataSetReaderMessageParameters.DataSetMessageContentMask;
			NetworkMessageContentMask = jsonDataSetReaderMessageParameters.NetworkMessageContentMask;
		}

		#endregion

		#region Public static properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public new static UAJsonDataSetReaderMessageParameters Default => new UAJsonDataSetReaderMessageParameters();

		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAJsonDataSetReaderMessageParameters left,
			[CanBeNull] UAJsonDataSetReaderMessageParameters right) => Equals(left, right);

		public static bool operator !=([CanBeNull] UAJsonDataSetReaderMessageParameters left,
			[CanBeNull] UAJsonDataSetReaderMessageParameters right) => !Equals(left, right);

		#endregion

		#region Public properties

		/// <summary>
		/// Indicates the optional header fields included in the dataset messages.
		/// </summary>
		[DefaultValue(UAJsonDataSetMessageContentMask.None)]
		[Description("Indicates the optional header fields included in the dataset messages.")]
		[DisplayName("DataSet Message Content Mask")]
		[PropertyBehavior(true)]
		public UAJsonDataSetMessageContentMask DataSetMessageContentMask { get; set; }

		/// <summary>
		/// Indicates the optional header fields included in the received network messages.
		/// </summary>
		[DefaultValue(UAJsonNetworkMessageContentMask.None)]
		[Description("Indicates the optional header fields included in the received network messages.")]
		[DisplayName("Network Message Content Mask")]
		[PropertyBehavior(true)]
		public UAJsonNetworkMessageContentMask NetworkMessageContentMask { get; set; }

		#endregion

		#region Overrides from object

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((UAJsonDataSetReaderMessageParameters) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (((base.GetHashCode()*397) ^ (int) DataSetMessageContentMask)*397) ^ (int) NetworkMessageContentMask;
			}
		}

		#endregion

		#region Public interface - ICloneable implementation

		public override object Clone() => new UAJsonDataSetReaderMessageParameters(this);

		#endregion

		#region Explicitly implemented interfaces - _UAJsonDataSetReaderMessageParameters

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAJsonDataSetReaderMessageParameters.DisplayString => ToString();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAJsonDataSetReaderMessageParameters.StandardName
		{
			get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
			set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		Type _UAJsonDataSetReaderMessageParameters.GetType() => base.GetType();

		#endregion

		#region Equality members

		protected bool Equals([NotNull] UAJsonDataSetReaderMessageParameters other)
		{
			Always.RequiresNotNull(other, nameof (other));
			return base.Equals(other) && (DataSetMessageContentMask == other.DataSetMessageContentMask) &&
				(NetworkMessageContentMask == other.NetworkMessageContentMask);
		}

		#endregion
	}
}
