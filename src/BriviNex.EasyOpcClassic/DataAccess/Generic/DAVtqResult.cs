using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.DataAccess.Generic
{

/// <summary>
/// Encapsulates the result containing one optional VTQ (value-timestamp-quality), or an exception.
/// </summary>
/// <seealso cref="ValueResult{T}"/>
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName("OPC-DA VTQ Result")]
public sealed class DAVtqResult<TValue>
	: BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult
{
	/// <summary>
	/// Default constructor, needed for serialization.
	/// </summary>
	public DAVtqResult()
	{
	}


	/// <summary>
	/// Initializing copy constructor.
	/// </summary>
	/// <param name="vtqResult">The result.</param>
	public DAVtqResult([NotNull] DAVtqResult<TValue> vtqResult)
			:
				base(Always.PassThroughNonNull(vtqResult, nameof(vtqResult)))
	{
	}


	/// <summary>
	/// Initializing constructor.
	/// </summary>
	/// <param name="state">The state.</param>
	/// <param name="vtq">The VTQ.</param>
	public DAVtqResult([CanBeNull] object state, [NotNull] DAVtq<TValue> vtq)
			:
				base(state, Always.PassThroughNonNull(vtq, nameof(vtq)))
	{
	}


	/// <summary>
	/// Initializing constructor.
	/// </summary>
	/// <param name="state">The state.</param>
	/// <param name="exception">The exception.</param>
	public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception)
			: base(state, exception)
	{
	}


	/// <summary>
	/// Initializing constructor, allows possibly conflicting exception and vtq (for example, both non-null).
	/// </summary>
	/// <param name="state">The state.</param>
	/// <param name="exception">The exception.</param>
	/// <param name="vtq">The VTQ.</param>
	public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception,
		[CanBeNull] DAVtq<TValue> vtq)
			: base(state, exception, vtq)
	{
	}


	/// <summary>
	/// Copy constructor from the non-generic DAVtqResult.
	/// </summary>
	/// <param name="vtqResult">The DAVtqResult.</param>
	internal DAVtqResult([NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult vtqResult)
			: this(Check.PassThroughNonNull(vtqResult, nameof(vtqResult)).State,
				Check.PassThroughNonNull(vtqResult, nameof(vtqResult)).Exception,
				DAVtq<TValue>.FromDAVtq(Check.PassThroughNonNull(vtqResult, nameof(vtqResult)).Vtq)
		)
	{
	}


	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info">The serialization info.</param>
	/// <param name="context">The streaming context.</param>
	private DAVtqResult([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}


	/// <summary>
	/// Converts a DAVtqResult{T} to a ValueResult{T}.
	/// </summary>
	/// <param name="vtqResult">The DAVtqResult{T}.</param>
	/// <returns>The ValueResult{T}.</returns>
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	[ThrowsNothing]
	public static explicit operator ValueResult<TValue>([CanBeNull] DAVtqResult<TValue> vtqResult)
	{
		return ToValueResult(vtqResult);
	}


	/// <summary>
	/// Converts a DAVtqResult{T} to a ValueResult{T}.
	/// </summary>
	/// <param name="vtqResult">The DAVtqResult{T}.</param>
	/// <returns>The ValueResult{T}.</returns>
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	[ThrowsNothing]
	public static ValueResult<TValue> ToValueResult([CanBeNull] DAVtqResult<TValue> vtqResult)
	{
		// Null input gives null output, as the contract annotation states; no exception is raised
		// for it.
		if (vtqResult == null)
			return null;
		// An exception takes priority over any VTQ that is also present, because the constructor
		// taking both allows them to disagree.
		if (vtqResult.Exception != null)
			return new ValueResult<TValue>(vtqResult.State, vtqResult.Exception);
		// When there is no exception, a missing VTQ, or one without a usable value, becomes a
		// failed result whose message includes the quality, instead of a success carrying
		// default(TValue).
		var vtq = vtqResult.TypedVtq;
		if (vtq == null || !vtq.HasValue)
		{
			return new ValueResult<TValue>(vtqResult.State,
				new BaseLib.Portable.CustomException(string.Format("The OPC-DA typed VTQ value does not contain valid data (quality was: {0}).", vtq?.Quality)));
		}
		return new ValueResult<TValue>(vtqResult.State, vtq.TypedValue);
	}


	/// <summary>
	/// Gets or sets the DAVtq{T} (value, timestamp and quality) that is a successful result of the operation.
	/// </summary>
	/// <value>
	/// A <see cref="DAVtq{T}" />, can be <see langword="null" />.
	/// </value>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("Gets or sets a DAVtq<TValue> (value, timestamp and quality) that is a successful result of the operation.")]
	[DisplayName("Typed VTQ")]
	[PropertyBehavior(true)]
	public DAVtq<TValue> TypedVtq
	{
		// The cast holds because CheckVtq admits only null or a DAVtq<TValue>.
		get { return (DAVtq<TValue>)Vtq; }
		set { Vtq = value; }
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
	/// The VTQ does not fit the generic type <typeparamref name="TValue" />.
	/// </exception>
	protected override void ValidateVtq(DAVtq vtq)
	{
		// Base
		base.ValidateVtq(vtq);

		// Special check
		if (vtq != null && !(vtq is DAVtq<TValue>))
		{
			// Null passes this check, because a failed result carries no VTQ.
			throw new ArgumentException(Resource1.DAVtqResult_CheckVtq_IncompatibleType,
				nameof(vtq));
		}
	}


	// ------------------------------------------------------------------
	// Private instance methods and properties
	// ------------------------------------------------------------------


	/// <summary>
	/// Deep-clones this object.
	/// </summary>
	/// <returns>
	/// The deep clone.
	/// </returns>
	[NotNull]
	private DAVtqResult<TValue> DeepClone()
	{
		// The copy constructor copies through the base class, so the clone stays a
		// DAVtqResult<TValue>.
		return new DAVtqResult<TValue>(this);
	}
} // class DAVtqResult
} // namespace BriviNex.EasyOpc.DataAccess.Generic
