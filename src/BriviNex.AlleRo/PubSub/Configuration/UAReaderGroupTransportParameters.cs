/*
 * Base settings object for the transport-mapping part of a reader group, with no state of its own
 * beyond Parameters. Equality requires an exact runtime type match and then defers to the
 * inherited comparison, and the hash defers the same way. Construction is internal, so code
 * outside the assembly gets an instance through Default. The COM-facing members forward to
 * ToString, the _Parameters interface and the runtime type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using ComDataObjects = BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAReaderGroupTransportParameters))]
	[ComVisible(false)]
	[Description("An abstract base type for transport mapping specific reader group parameters.")]
	[BaseLib.Annotations.Designable]
	[DisplayName("OPC UA Reader Group Transport Parameters")]
	[Guid("655A7B30-9762-43A8-9BC2-1F912E4F9049")]
	[TypeConverter(typeof(ThisTypeConverter))]
	public class UAReaderGroupTransportParameters :
		Parameters, _UAReaderGroupTransportParameters
	{
		/// <summary>
		/// Wraps an ExpandableObjectConverter so property grids show the properties as an
		/// expandable node.
		/// </summary>
		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UAReaderGroupTransportParameters))
			{
			}
		}

		#region Constructor(s)

		internal UAReaderGroupTransportParameters()
		{
		}

		/// <summary>
		/// Unlike the message-parameters counterpart, this copy constructor accepts only transport
		/// parameters. The argument passes through Check.PassThroughNonNull to the base
		/// constructor.
		/// </summary>
		internal UAReaderGroupTransportParameters([NotNull] UAReaderGroupTransportParameters parameters)
			: base(Check.PassThroughNonNull(parameters, nameof (parameters)))
		{
		}

		#endregion

		#region Public static properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAReaderGroupTransportParameters Default
		{
			// Creates a new instance on every read, so no caller can change a shared default.
			get { return new UAReaderGroupTransportParameters(); }
		}

		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAReaderGroupTransportParameters left,
			[CanBeNull] UAReaderGroupTransportParameters right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UAReaderGroupTransportParameters left,
			[CanBeNull] UAReaderGroupTransportParameters right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Overrides from object

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requiring an exact type match means a derived instance never equals a plain one,
			// even when the inherited settings are identical.
			if (obj.GetType() != GetType()) return false;
			return Equals((UAReaderGroupTransportParameters) obj);
		}

		public override int GetHashCode()
		{
			// Equals compares only inherited state, so the inherited hash keeps equal objects
			// hashing alike.
			return base.GetHashCode();
		}

		#endregion

		#region Explicitly implemented interfaces - _UAReaderGroupTransportParameters

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAReaderGroupTransportParameters.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAReaderGroupTransportParameters.StandardName
		{
			get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
			set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		#endregion

		#region Equality members

		protected bool Equals([NotNull] UAReaderGroupTransportParameters other)
		{
			Always.RequiresNotNull(other, nameof (other));

			return base.Equals(other);
		}

		#endregion

		#region Explicitly implemented members - _UAReaderGroupTransportParameters

		Type _UAReaderGroupTransportParameters.GetType()
		{
			// object.GetType is not virtual, so this returns the runtime type, including any
			// derived class.
			return base.GetType();
		}

		#endregion
	}
}
