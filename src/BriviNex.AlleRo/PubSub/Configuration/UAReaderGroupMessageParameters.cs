/*
 * Base settings object for the message-mapping part of a reader group. It adds no state of its
 * own, so equality and hashing defer to the inherited Parameters logic, with equality also
 * requiring an exact runtime type match. The constructors are internal, which leaves Default as
 * the way for code outside the assembly to get an instance. A few members are forwarded to the
 * _UAReaderGroupMessageParameters COM interface.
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
	[ComDefaultInterface(typeof(_UAReaderGroupMessageParameters))]
	[ComVisible(false)]
	[Description("An abstract base type for message mapping specific reader group parameters.")]
	[BaseLib.Annotations.Designable]
	[DisplayName("OPC UA Reader Group Message Parameters")]
	[Guid("3EAFCFE7-B403-43F3-853F-9DB75AD20F3E")]
	[TypeConverter(typeof(ThisTypeConverter))]
	public class UAReaderGroupMessageParameters :
		Parameters, _UAReaderGroupMessageParameters
	{
		private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
		{
			public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UAReaderGroupMessageParameters))
			{
			}
		}

		#region Constructor(s)

		internal UAReaderGroupMessageParameters()
		{
		}

		/// <summary>
		/// Accepts any Parameters object, not just reader-group ones. The argument passes through
		/// Check.PassThroughNonNull before it reaches the base constructor.
		/// </summary>
		internal UAReaderGroupMessageParameters([NotNull] Parameters parameters)
			: base(Check.PassThroughNonNull(parameters, nameof (parameters)))
		{
		}

		#endregion

		#region Public static properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAReaderGroupMessageParameters Default
		{
			// Returns a new instance on every read, so callers never share or change a common
			// default.
			get { return new UAReaderGroupMessageParameters(); }
		}

		#endregion

		#region Operators

		public static bool operator ==([CanBeNull] UAReaderGroupMessageParameters left,
			[CanBeNull] UAReaderGroupMessageParameters right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UAReaderGroupMessageParameters left,
			[CanBeNull] UAReaderGroupMessageParameters right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Overrides from object

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requiring the exact runtime type keeps a derived-class instance from equalling a
			// plain one that has the same inherited settings.
			if (obj.GetType() != GetType()) return false;
			return Equals((UAReaderGroupMessageParameters) obj);
		}

		public override int GetHashCode()
		{
			// Equals compares only inherited state, so the inherited hash is enough to give equal
			// objects equal hashes.
			return base.GetHashCode();
		}

		#endregion

		#region Explicitly implemented interfaces - _UAReaderGroupMessageParameters

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAReaderGroupMessageParameters.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAReaderGroupMessageParameters.StandardName
		{
			// Forwards to the inherited explicit _Parameters implementation through the cast.
			get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
			set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		#endregion

		#region Equality members

		protected bool Equals([NotNull] UAReaderGroupMessageParameters other)
		{
			Always.RequiresNotNull(other, nameof (other));

			// Always.RequiresNotNull runs before the comparison. Equals(object) never reaches this
			// point with null, because it returns false first.
			return base.Equals(other);
		}

		#endregion

		#region Explicitly implemented members - _UAReaderGroupMessageParameters

		Type _UAReaderGroupMessageParameters.GetType()
		{
			return base.GetType();
		}

		#endregion
	}
}
