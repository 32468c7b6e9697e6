using System;
using System.ComponentModel;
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
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5" +
	", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName("OPC-DA Item Value Arguments")]
public sealed class DAItemValueArguments<TValue>
	: BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments
{
	/// <summary>
	/// Standard constructor.
	/// </summary>
	public DAItemValueArguments()
	{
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
	/// <param name="value">
	/// The data value.
	/// </param>
	/// <param name="state">
	/// User-defined state information.
	/// </param>
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
		[CanBeNull] TValue value, [CanBeNull] object state)
			: base(
				Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
				Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
				value,
				state
			)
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
	/// <param name="value">
	/// The data value.
	/// </param>
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
		[CanBeNull] TValue value)
			: base(
				Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
				Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
				value
			)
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
	/// <param name="state">
	/// User-defined state information.
	/// </param>
	public DAItemValueArguments([NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
		[NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
		[CanBeNull] TValue value, [CanBeNull] object state)
			: base(
				Always.PassThroughNonNull(machineName, nameof(machineName)),
				Always.PassThroughNonNull(serverClass, nameof(serverClass)),
				Always.PassThroughNonNull(itemId, nameof(itemId)),
				Always.PassThroughNonNull(dataType, nameof(dataType)),
				value,
				state
			)
	{
		// The data type is checked only after the base constructor has already stored it, so an
		// invalid type is rejected with an ArgumentException after construction has begun.
		Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(dataType));
	}


	/// <summary>
	/// Constructor that allows setting all relevant properties except the state.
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
	public DAItemValueArguments([NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
		[NotNull] string serverClass, [NotNull] string itemId, [CanBeNull] TValue value)
		: base(
			Always.PassThroughNonNull(machineName, nameof(machineName)),
			Always.PassThroughNonNull(serverClass, nameof(serverClass)),
			Always.PassThroughNonNull(itemId, nameof(itemId)),
			value
		)
	{
	}


	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="args">
	/// An <see cref="DAItemValueArguments{TValue}" /> structure to copy.
	/// </param>
	public DAItemValueArguments([NotNull] DAItemValueArguments<TValue> args)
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
	private DAItemValueArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(
			Check.PassThroughNonNull(info, nameof(info)),
			context
		)
	{
	}


	/// <summary>
	/// Gets or sets the data value that is an argument to the operation.
	/// </summary>
	/// <value>
	/// The data value, can be <see langword="null"/>.
	/// </value>
	/// <seealso cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments.Value" />
	[CanBeNull]
	[Description("Gets or sets the data value that is an argument to the operation.")]
	[DisplayName("Typed Value")]
	[PropertyBehavior(true)]
	public TValue TypedValue
	{
		get
		{
			// A null untyped value maps to default(TValue). For a value type such as int, this
			// makes a null value read back as 0.
			if (this.Value != null)
				return (TValue)this.Value;
			return default(TValue);
		}
		set
		{
			// The untyped setter is used so that the CheckValue override runs and rejects values
			// that are not TValue.
			Value = (object)value;
		}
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
		// The copy constructor does the copying, so the clone keeps this generic type rather than
		// the base type.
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
	/// Checks the value for setting the Value property and throws an exception if something is wrong.
	/// It checks for type compatiblity with the generic type parameter.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <exception cref="ArgumentException">
	/// Incompatible type (the Write operation will thrown an error anyway; this is just an early check).
	/// </exception>
	protected override void CheckValue(object value)
	{
		// Base
		base.CheckValue(value);

		// Special check
		if (value != null && !(value is TValue))
		{
			// Null passes this check, so any TValue, including a nullable or reference type, can
			// be cleared.
			throw new ArgumentException(Resource1.DAItemValueArguments_CheckValue_IncompatibleType,
				nameof(value));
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
	private DAItemValueArguments<TValue> DeepClone()
	{
		return new DAItemValueArguments<TValue>(this);
	}


	// This method is usually public, here it's private as there is the ResetValue method inherited.
	private void ResetTypedValue()
	{
		// Because the value is set through TypedValue, the reset goes through the same CheckValue
		// path as any other assignment.
		this.TypedValue = default;
	}


	private bool ShouldSerializeTypedValue()
	{
		// Designer serialization skips the value when it equals default(TValue). For example, 0
		// for int is not persisted.
		return !object.Equals(this.TypedValue, default(TValue));
	}
} // class DAItemValueArguments
} // namespace BriviNex.EasyOpc.DataAccess.Generic
