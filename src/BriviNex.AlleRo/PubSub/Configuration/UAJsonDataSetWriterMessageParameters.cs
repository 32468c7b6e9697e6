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
	/// Configuration data object for the JSON message mapping of a dataset writer; it adds the dataset message content
	/// mask to the inherited settings.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAJsonDataSetWriterMessageParameters))]
	[ComVisible(true)]
	[Description("Represents JSON dataset message mapping specific dataset writer parameters.")]
	[BaseLib.Annotations.Designable]
	[DisplayName("OPC UA JSON DataSet Writer Message Parameters")]
	[Guid("CD4F4AD6-3D63-4462-A7AC-E0BCB204B024")]
	[TypeConverter(typeof(ThisTypeConverter))]
	public class UAJsonDataSetWriterMessageParameters :
		UADataSetWriterMessageParameters, _UAJsonDataSetWriterMessageParameters
	{
		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UAJsonDataSetWriterMessageParameters))
			{
			}
		}

		#region Constructor(s)

		public UAJsonDataSetWriterMessageParameters()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public UAJsonDataSetWriterMessageParameters([NotNull] UAJsonDataSetWriterMessageParameters
			jsonDataSetWriterMessageParameters)
			: base(Always.PassThroughNonNull(jsonDataSetWriterMessageParameters,
				nameof (jsonDataSetWriterMessageParameters)))
		{
			DataSetMessageContentMask = jsonDataSetWriterMessageParameters.DataSetMessageContentMask;
		}

		/// <summary>
		/// Builds JSON parameters from plain dataset writer parameters; the mask stays at its default of None.
		/// </summary>
		public UAJsonDataSetWriterMessageParameters([NotNull] UADataSetWriterMessageParameters
			dataSetWriterMessageParameters)
			: base(Always.PassThroughNonNull(dataSetWriterMessageParameters, nameof (dataSetWriterMessageParameters)))
		{
		}

		#endregion

		#region Public static properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public new static UAJsonDataSetWriterMessageParameters Default => new UAJsonDataSetWriterMessageParameters();

		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAJsonDataSetWriterMessageParameters left,
			[CanBeNull] UAJsonDataSetWriterMessageParameters right) => Equals(left, right);

		public static bool operator !=([CanBeNull] UAJsonDataSetWriterMessageParameters left,
			[CanBeNull] UAJsonDataSetWriterMessageParameters right) => !Equals(left, right);

		#endregion

		#region Public properties

		/// <summary>
		/// Defines the flags for the content of the dataset message header.
		/// </summary>
		[DefaultValue(UAJsonDataSetMessageContentMask.None)]
		[Description("Defines the flags for the content of the dataset message header.")]
		[DisplayName("DataSet Message Content Mask")]
		[PropertyBehavior(true)]
		public UAJsonDataSetMessageContentMask DataSetMessageContentMask { get; set; }

		#endregion

		#region Overrides from object

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((UAJsonDataSetWriterMessageParameters) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (base.GetHashCode()*397) ^ (int) DataSetMessageContentMask;
			}
		}

		#endregion

		#region Public interface - ICloneable implementation

		public override object Clone() => new UAJsonDataSetWriterMessageParameters(this);

		#endregion

		#region Explicitly implemented interfaces - _UAJsonDataSetWriterMessageParameters

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAJsonDataSetWriterMessageParameters.DisplayString => ToString();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAJsonDataSetWriterMessageParameters.StandardName
		{
			get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
			set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		Type _UAJsonDataSetWriterMessageParameters.GetType() => base.GetType();

		#endregion

		#region Equality members

		protected bool Equals([NotNull] UAJsonDataSetWriterMessageParameters other)
		{
			Always.RequiresNotNull(other, nameof (other));
			return base.Equals(other) && (DataSetMessageContentMask == other.DataSetMessageContentMask);
		}

		#endregion
	}
}
