/*
 * Holds the JSON-mapping writer-group settings: the inherited writer-group settings plus one
 * header-field mask. Copies go through the copy constructors, which Clone uses. Equality and
 * hashing both combine the inherited comparison with the mask, and the == and != operators use
 * that equality. The COM interface members forward to ToString, the inherited _Parameters
 * interface and the runtime type.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BaseLib = BriviNex.BaseLib;
using ComDataObjects = BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAJsonWriterGroupMessageParameters))]
	[ComVisible(true)]
	[Description("Represents the JSON network message mapping specific writer group parameters.")]
	[BaseLib.Annotations.Designable]
	[DisplayName("OPC UA JSON Writer Group Message Parameters")]
	[Guid("A0F46848-F1F2-4052-BDB7-A58A81AA95FC")]
	[TypeConverter(typeof(ThisTypeConverter))]
	public class UAJsonWriterGroupMessageParameters :
		UAWriterGroupMessageParameters, _UAJsonWriterGroupMessageParameters
	{
		/// <summary>
		/// Wraps an ExpandableObjectConverter so property grids show this type's properties as an
		/// expandable node.
		/// </summary>
		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UAJsonWriterGroupMessageParameters))
			{
			}
		}

		#region Constructor(s)

		public UAJsonWriterGroupMessageParameters()
		{
		}

		/// <summary>
		/// DeepClone uses this copy constructor. The inherited part goes to the base constructor,
		/// and the body copies the mask, the only state this class adds.
		/// </summary>
		public UAJsonWriterGroupMessageParameters([NotNull] UAJsonWriterGroupMessageParameters
			jsonWriterGroupMessageParameters)
			: base(Always.PassThroughNonNull(jsonWriterGroupMessageParameters,
				nameof (jsonWriterGroupMessageParameters)))
		{
			NetworkMessageContentMask = jsonWriterGroupMessageParameters.NetworkMessageContentMask;
		}

		/// <summary>
		/// No mask is read here. When a JSON instance is passed through a reference typed as the
		/// base class, this overload runs and NetworkMessageContentMask keeps the enum's zero
		/// value.
		/// </summary>
		public UAJsonWriterGroupMessageParameters([NotNull] UAWriterGroupMessageParameters
			writerGroupMessageParameters)
			: base(Always.PassThroughNonNull(writerGroupMessageParameters, nameof (writerGroupMessageParameters)))
		{
		}

		#endregion

		#region Public static properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAJsonWriterGroupMessageParameters Default
		{
			// Returns a new instance on every read, so a caller that changes it cannot affect what
			// later callers get.
			get { return new UAJsonWriterGroupMessageParameters(); }
		}

		#endregion

		#region Operators

		/// <summary>
		/// Uses the static object.Equals: two nulls compare equal, one null compares unequal, and
		/// otherwise the left operand's Equals override decides.
		/// </summary>
		public static bool operator ==([CanBeNull] UAJsonWriterGroupMessageParameters left,
			[CanBeNull] UAJsonWriterGroupMessageParameters right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UAJsonWriterGroupMessageParameters left,
			[CanBeNull] UAJsonWriterGroupMessageParameters right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public properties

		/// <summary>
		///    Defines the optional header fields to be included in the network messages produced by the writer group.
		/// </summary>

		[DefaultValue(UAJsonNetworkMessageContentMask.None)]
		[Description(
			"Defines the optional header fields to be included in the network messages produced by the writer group."
			)]
		[DisplayName("Network Message Content Mask")]
		[PropertyBehavior(true)]
		public UAJsonNetworkMessageContentMask NetworkMessageContentMask { get; set; }

		#endregion

		#region Overrides from object

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires an exact runtime type match, so an instance never equals an object of a
			// derived or base class, even when the shared settings match. This also keeps Equals
			// symmetric.
			if (obj.GetType() != GetType()) return false;
			return Equals((UAJsonWriterGroupMessageParameters) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// unchecked lets the multiplication wrap instead of throwing on overflow. Example:
				// an inherited hash of 1 and a mask whose integer value is 5 give 397 ^ 5 = 392.
				return (base.GetHashCode()*397) ^ (int) NetworkMessageContentMask;
			}
		}

		#endregion

		#region Public interface - ICloneable implementation

		public override object Clone()
		{
			// Builds a separate instance through the copy constructor, so changing the clone's
			// mask leaves the original alone.
			return DeepClone();
		}

		#endregion

		#region Explicitly implemented interfaces - _UAJsonWriterGroupMessageParameters

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAJsonWriterGroupMessageParameters.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAJsonWriterGroupMessageParameters.StandardName
		{
			// The cast is needed to reach the inherited explicit _Parameters implementation, which
			// cannot be called by name from here.
			get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
			set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		#endregion

		#region Equality members

		protected bool Equals([NotNull] UAJsonWriterGroupMessageParameters other)
		{
			Always.RequiresNotNull(other, nameof (other));

			// The mask is compared only when the inherited comparison has already succeeded.
			return base.Equals(other) && (NetworkMessageContentMask == other.NetworkMessageContentMask);
		}

		[NotNull]
		private UAJsonWriterGroupMessageParameters DeepClone()
		{
			return new UAJsonWriterGroupMessageParameters(this);
		}

		#endregion

		#region Explicitly implemented members - _UAJsonWriterGroupMessageParameters

		Type _UAJsonWriterGroupMessageParameters.GetType()
		{
			// object.GetType is not virtual, so base.GetType still returns the runtime type,
			// including any derived class.
			return base.GetType();
		}

		#endregion
	}
}
