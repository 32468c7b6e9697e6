using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// A semi-abstract base type for message mapping specific writer group parameters.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[Designable]
	[TypeConverter(typeof(ThisTypeConverter))]
	[DisplayName("OPC UA Writer Group Message Parameters")]
	[Description("A semi-abstract base type for message mapping specific writer group parameters.")]
	[Guid("E9A54E20-527D-4890-81CD-62366BE45605")]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAWriterGroupMessageParameters))]
	[ComVisible(false)]
	public class UAWriterGroupMessageParameters : Parameters,
			// Interface that this class implements
			_UAWriterGroupMessageParameters
	{
		#region Constructors, Factory methods

		#region Public (de)constructors, factory methods

		/// <summary>
		/// Default constructor. Creates an instance of this type with property values as defaults.
		/// </summary>
		public UAWriterGroupMessageParameters()
		{
		}

		/// <summary>
		/// Copying constructor. Creates an instance from the specified instance.
		/// </summary>
		/// <param name="parameters"></param>
		public UAWriterGroupMessageParameters([NotNull] UAWriterGroupMessageParameters parameters)
				: base(parameters.PassThroughNonNull(nameof(parameters)))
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
		public static UAWriterGroupMessageParameters Default
		{
			get
			{
				// A new instance on every read, so changes to the returned object do not spread to
				// other callers.
				return new UAWriterGroupMessageParameters();
			}
		}

		#endregion

		#region Operator implementations

		/// <summary>
		/// Equality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator ==([CanBeNull] UAWriterGroupMessageParameters left, [CanBeNull] UAWriterGroupMessageParameters right)
		{
			// Object.Equals handles null operands before it calls the virtual Equals.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Inequality operator that compares two instances and returns a Boolean value.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		public static bool operator !=([CanBeNull] UAWriterGroupMessageParameters left, [CanBeNull] UAWriterGroupMessageParameters right)
		{
			return !Object.Equals(left, right);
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
			// An exact runtime type match, so a derived instance never equals an instance of this
			// base class.
			if (obj.GetType() != GetType()) return false;
			// Same type
			return this.Equals((UAWriterGroupMessageParameters)obj);
		}

		/// <summary>
		/// Serves as a hash function for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// This class adds no state, so its hash is the base hash and stays consistent with
			// Equals, which also defers to the base.
			return base.GetHashCode();
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			// Copies through the copying constructor, so the clone has exactly this type. Derived
			// classes override Clone to keep their own type.
			return this.DeepClone();
		}

		#endregion

		#region COM-specific implementation

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAWriterGroupMessageParameters.DisplayString
		{
			get
			{
				return this.ToString();
			}
		}

		[IgnoreDataMember]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAWriterGroupMessageParameters.StandardName
		{
			get
			{
				// Forwards to the base interface, so COM clients see the same name through either
				// interface.
				return ((_Parameters)this).StandardName;
			}
			set
			{
				((_Parameters)this).StandardName = value;
			}
		}

		Type _UAWriterGroupMessageParameters.GetType()
		{
			// Exposes the runtime type to COM clients, which cannot call Object.GetType.
			return base.GetType();
		}

		#endregion

		#region Internal and private methods

		/// <summary>
		/// Checks whether this instance equals the other value of the same type.
		/// </summary>
		/// <param name="other"></param>
		protected bool Equals([NotNull] UAWriterGroupMessageParameters other)
		{
			other.RequiresNotNull(nameof(other));

			// There are no fields of its own to compare, so equality is the base comparison.
			return base.Equals(other);
		}

		[NotNull]
		private UAWriterGroupMessageParameters DeepClone()
		{
			// Uses the copying constructor, which rejects a null source.
			return new UAWriterGroupMessageParameters(this);
		}

		#region Type Converter

		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
					: base(new ExpandableObjectConverter(), typeof(UAWriterGroupMessageParameters))
			{
			}
		}

		#endregion

		#endregion
	}
}
