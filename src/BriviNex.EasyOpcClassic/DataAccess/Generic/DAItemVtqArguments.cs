using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.DataAccess.Generic
{

/// <summary>
/// Contains the arguments of a read or write operation against an OPC-DA item.
/// </summary>
/// <remarks>
/// The timestamp and quality of the item are included.
/// </remarks>
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName("OPC-DA Item VTQ Arguments")]
public sealed class DAItemVtqArguments<T>
	: BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments
{
	/// <summary>
	/// Standard constructor.
	/// </summary>
	public DAItemVtqArguments()
	{
		// Every instance starts with a DAVtq<T> in place, so the cast in the TypedVtq getter does
		// not fail on a freshly built object.
		ResetTypedVtq();
	}


	/// <summary>
	/// Constructor that allows setting all relevant properties.
	/// </summary>
	/// <param name="serverDescriptor">
	/// The server descriptor.
	/// </param>
	/// <param name="itemDescriptor">
	/// The item descriptor.
	/// </param>
	/// <param name="vtq">
	/// The vtq (value, timestamp, quality).
	/// </param>
	/// <param name="state">
	/// User-defined state information.
	/// </param>
	public DAItemVtqArguments(
		[NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DAItemDescriptor itemDescriptor,
		[NotNull] DAVtq<T> vtq,
		[CanBeNull] object state)
		: base(
			Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
			Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
			Always.PassThroughNonNull(vtq, nameof(vtq)),
			state)
	{
	}


	/// <summary>
	/// Constructor that allows setting all relevant properties except the state.
	/// </summary>
	/// <param name="serverDescriptor">
	/// The server descriptor.
	/// </param>
	/// <param name="itemDescriptor">
	/// The item descriptor.
	/// </param>
	/// <param name="vtq">
	/// The vtq (value, timestamp, quality).
	/// </param>
	public DAItemVtqArguments(
		[NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DAItemDescriptor itemDescriptor,
		[NotNull] DAVtq<T> vtq)
		: base(
			Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
			Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
			Always.PassThroughNonNull(vtq, nameof(vtq)))
	{
	}


	/// <summary>
	/// Constructor that allows setting all relevant properties.
	/// </summary>
	/// <param name="machineName">
	/// The machine name.
	/// </param>
	/// <param name="serverClass">
	/// The server class.
	/// </param>
	/// <param name="itemId">
	/// The OPC-DA item's ID.
	/// </param>
	/// <param name="dataType">
	/// Requested OPC-DA data type. As the name implies, you need the corresponding data type to be set here only
	/// when you request a different data type than the OPC-DA server exposes for the item.
	/// Must be a valid data type (see <see cref="DAUtilities.IsValidDataType" />).
	/// </param>
	/// <param name="value">
	/// The data value.
	/// </param>
	/// <param name="timestamp">
	/// Time as UTC.
	/// </param>
	/// <param name="quality">
	/// The quality of the data value.
	/// </param>
	/// <param name="state">
	/// User-defined state information.
	/// </param>
	public DAItemVtqArguments(
		[NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
		[NotNull] string serverClass,
		[NotNull] string itemId,
		[NotNull] VarType dataType,
		[CanBeNull] T value,
		DateTime timestamp,
		[NotNull] DAQuality quality,
		[CanBeNull] object state)
		: base(
			Always.PassThroughNonNull(machineName, nameof(machineName)),
			Always.PassThroughNonNull(serverClass, nameof(serverClass)),
			Always.PassThroughNonNull(itemId, nameof(itemId)),
			Always.PassThroughNonNull(dataType, nameof(dataType)),
			value,
			timestamp,
			Always.PassThroughNonNull(quality, nameof(quality)),
			state)
	{
		// The data type is validated after the base constructor has stored it; an invalid type
		// throws an ArgumentException.
		Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
	}


	/// <summary>
	/// Constructor that allows setting all relevant properties except the data type and the state.
	/// </summary>
	/// <param name="machineName">
	/// The machine name.
	/// </param>
	/// <param name="serverClass">
	/// The server class.
	/// </param>
	/// <param name="itemId">
	/// The OPC-DA item's ID.
	/// </param>
	/// <param name="value">
	/// The data value.
	/// </param>
	/// <param name="timestamp">
	/// Time as UTC.
	/// </param>
	/// <param name="quality">
	/// The quality of the data value.
	/// </param>
	public DAItemVtqArguments(
		[NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
		[NotNull] string serverClass,
		[NotNull] string itemId,
		[CanBeNull] T value,
		DateTime timestamp,
		[NotNull] DAQuality quality)
		: base(
			Always.PassThroughNonNull(machineName, nameof(machineName)),
			Always.PassThroughNonNull(serverClass, nameof(serverClass)),
			Always.PassThroughNonNull(itemId, nameof(itemId)),
			value,
			timestamp,
			Always.PassThroughNonNull(quality, nameof(quality))
		)
	{
		// The timestamp is validated only in this overload; the overload above that also takes a
		// data type passes the timestamp on without this call.
		DAUtilities.ValidateTime(timestamp, nameof(timestamp));
	}


	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="args">
	/// An <see cref="DAItemVtqArguments{T}" /> structure to copy.
	/// </param>
	public DAItemVtqArguments([NotNull] DAItemVtqArguments<T> args)
		: base(
			Always.PassThroughNonNull(args, nameof(args))
		)
	{
	}


	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info">
	/// The serialization info.
	/// </param>
	/// <param name="context">
	/// The streaming context.
	/// </param>
	private DAItemVtqArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(
			Check.PassThroughNonNull(info, nameof(info)),
			context
		)
	{
	}


	/// <summary>
	/// Gets or sets a value indicating the DAVtq{T} (value, timestamp and quality) that is an argument to the operation.
	/// </summary>
	/// <value>
	/// A <see cref="DAVtq{T}" /> (value, timestamp and quality), must not be <see langword="null" />.
	/// </value>
	/// <seealso cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments.Vtq" />
	[Description("Gets or sets a DAVtq{T} (value, timestamp and quality) that is an argument to the operation.")]
	[DisplayName("Typed VTQ")]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public DAVtq<T> TypedVtq
	{
		// The cast relies on CheckVtq, which only admits a DAVtq<T>, so Vtq always has this
		// generic type.
		get { return (DAVtq<T>)Vtq; }
		set
		{
			// Null is rejected here with an ArgumentNullException before the base Vtq setter is
			// reached.
			Always.RequiresNotNull(value, nameof(value));
			Vtq = value;
		}
	}


	/// <summary>
	/// Gets a default <see cref="DAVtq{T}" />, suitable for getting its non-value fields.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static DAVtq<T> DefaultTypedVtq
	{
		// A new instance is returned on each call, so callers may change it without affecting the
		// shared default.
		get { return new DAVtq<T>(); }
	}


	/// <summary>
	/// Clones this object.
	/// </summary>
	/// <returns>
	/// The clone.
	/// </returns>
	/// <seealso cref="ICloneable.Clone()" />
	public override object Clone()
	{
		return DeepClone();
	}


	/// <summary>
	/// Sets a SerializationInfo with all the data needed to serialize this instance.
	/// </summary>
	/// <param name="info">
	/// Serialization info.
	/// </param>
	/// <param name="context">
	/// Streaming context.
	/// </param>
	/// <seealso cref="ISerializable.GetObjectData(SerializationInfo, StreamingContext)" />
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// Base class
		base.GetObjectData(info, context);
	}


	// ------------------------------------------------------------------
	// Protected overriden methods 
	// ------------------------------------------------------------------


	/// <summary>
	/// Checks the VTQ for setting the Vtq property and throws an exception if something is wrong.
	/// </summary>
	/// <param name="vtq">The VTQ to check.</param>
	/// <exception cref="System.ArgumentException">
	/// The VTQ does not fit the generic type <typeparamref name="T" />.
	/// </exception>
	protected override void ValidateVtq(DAVtq vtq)
	{
		// Base
		base.ValidateVtq(vtq);

		// Special check
		if (!(vtq is DAVtq<T>))
		{
			// Unlike the result class, this check also rejects a null VTQ, because the arguments
			// always need one.
			throw new ArgumentException(Resource1.DAItemVtqArguments_CheckVtq_IncompatibleType,
				nameof(vtq));
		}
	}


	// ------------------------------------------------------------------
	// Private instance methods and properties
	// ------------------------------------------------------------------


	/// <summary>
	/// Clones this object.
	/// </summary>
	/// <returns>
	/// The clone.
	/// </returns>
	[NotNull]
	private DAItemVtqArguments<T> DeepClone()
	{
		return new DAItemVtqArguments<T>(this);
	}


	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}


	// This method is usually public, here it's private as there is the ResetVtq method inherited.
	private void ResetTypedVtq()
	{
		// Reset assigns a new default VTQ rather than null, which keeps the non-null rule of
		// TypedVtq.
		this.TypedVtq = DefaultTypedVtq;
	}


	private bool ShouldSerializeTypedVtq()
	{
		// This relies on the != operator of the non-generic DAVtq, applied to two separate
		// instances. The cast selects that operator instead of a comparison of references on
		// DAVtq<T>.
		return (DAVtq)this.TypedVtq != DefaultTypedVtq;
	}
} // class DAItemVtqArguments
} // namespace BriviNex.EasyOpc.DataAccess.Generic
