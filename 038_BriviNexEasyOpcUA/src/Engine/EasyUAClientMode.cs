using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
	/// <summary>
	/// Specifies common parameters that influence the OPC-UA client mode of operation.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true), Guid("CD5BB489-4E9A-49D9-9F07-8AA0385E93D0")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._EasyUAClientMode))]
	[Description("Specifies common parameters that influence the OPC-UA client mode of operation.")]
	[Designable]
	[Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(EasyUAClientMode))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[TestOption("UnequalTest", false)]
	public sealed class EasyUAClientMode : Parameters, ComTypes._EasyUAClientMode
	{
		#region Constructors and destructor

		/// <summary>
		/// <b>Infrastructure.</b>
		/// Initializes a new instance of the <see cref="EasyUAClientMode"/> class.
		/// </summary>
		/// <param name="info">Standard .NET serialization constructor parameter.</param>
		/// <param name="context">Standard .NET serialization constructor parameter.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private EasyUAClientMode([NotNull] SerializationInfo info, StreamingContext context):
			base(info, context)
		{
			// The base constructor restores inherited state such as the standard name. This class
			// adds no serialized members of its own.
			ContractUtils.RequiresNotNull(info, "info");
		}

		#endregion

		#region Operator overloads

		/// <summary>
		/// Determines whether two specified instances are equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		/// A Boolean value indicating the result of the comparison - <see langword="true"/> if the two instances are equal,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right)
		{
			// Goes through Equals(object, object), so null == null is true and null == x is false.
			// Because all non-null instances compare equal, ShouldSerializeMode in
			// EasyUAInstanceParameters reports false for every non-null Mode, and that property is
			// then left out of designer serialization.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified instances are not equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		/// A Boolean value indicating not equal - <see langword="true"/> if the two instances are not equal,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyUAClientMode left, [CanBeNull] EasyUAClientMode right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Static properties

		/// <summary>
		/// Gets the <see cref="EasyUAClientMode"/> instance representing default parameter values.
		/// </summary>
		/// <remarks>
		/// Avoid changing any properties of this property; use <see cref="Clone()"/> instead if you need to change any properties.
		/// </remarks>
		[NotNull]
		public static EasyUAClientMode Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyUAClientMode>();
				// Returns the shared default held by InstanceStorage. Callers should clone it
				// before changing anything rather than mutate it.
				return InstanceStorage<EasyUAClientMode>.Default;
			}
		}

		#endregion

		#region Constructors and destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUAClientMode"/> class.
		/// </summary>
		public EasyUAClientMode()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUAClientMode"/> class.
		/// </summary>
		public EasyUAClientMode([NotNull] EasyUAClientMode clientMode)
		{
			// Only checks for null. There is no state to copy, so the result equals the source but
			// is a separate reference.
			ContractUtils.RequiresNotNull(clientMode, "clientMode");
		}

		#endregion

		#region Equals, GetHashCode

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type match, so a different Parameters type never counts as equal even if its
			// state matches.
			if (obj.GetType() != GetType()) return false;
			return Equals((EasyUAClientMode) obj);
		}

		/// <summary>
		/// Determines whether the specified method parameters are equal to the current method parameters.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
		/// </returns>
		/// <param name="other">The object to compare with the current object. </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public bool Equals(
			[CanBeNull] EasyUAClientMode other)
		{
			// Any non-null EasyUAClientMode equals any other, because the class holds no fields of
			// its own to compare. Adding a field means comparing it here and hashing it in
			// GetHashCode.
			if (ReferenceEquals(null, other))
				return false;
			// ReSharper disable PossibleNullReferenceException
			return
				true;
			// ReSharper restore PossibleNullReferenceException
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// Every instance hashes to 0, which keeps the hash consistent with Equals treating
				// all instances as equal.
				int result = 0;
				return result;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns the <see cref="String"/> that represents the current object.
		/// </summary>
		/// <returns>String that represents the current object.</returns>
		[NotNull]
		public override string ToString()
		{
			// No parameters, so we return an empty string
			return "";
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return this.DeepClone();
		}

		#endregion

		#region Private methods

		[NotNull]
		private EasyUAClientMode DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUAClientMode>();
			// Deep copy goes through the copy constructor. Any new field must be copied there, or
			// clones will lose it.
			var clone = new EasyUAClientMode(this);
			return clone;
		}

		#endregion

		#region Interface _EasyUAClientMode

		string ComTypes._EasyUAClientMode.DisplayString
		{
			get
			{
				// ToString always returns an empty string here, so COM clients get an empty
				// display string.
				return ToString();
			}
		}

		[NotNull]
		string ComTypes._EasyUAClientMode.StandardName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return this.StandardName; 
			}
			// Assigns through the base COM interface so the base class's own setter handles the
			// value.
			set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
		}

		#endregion

		#region Interface _Parameters

		// (Intentionally no member definitions here)

		#endregion

		Type _EasyUAClientMode.GetType()
		{
			// Exposes the runtime type through the COM default interface.
			return GetType();
		}
	}
}
