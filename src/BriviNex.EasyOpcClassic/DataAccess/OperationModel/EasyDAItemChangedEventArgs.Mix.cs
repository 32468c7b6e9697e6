/*
 * Adds equality operators and a conversion to DAVtqResult. The explicit cast and ToDAVtqResult use
 * one path: null gives null, an exception gives an exception result, and otherwise the Vtq becomes
 * the value. In each case the state comes from Arguments.State. The == operator settles reference
 * identity and nulls itself, then compares base content, Arguments and Vtq through the protected
 * Equals.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
partial class EasyDAItemChangedEventArgs
{
	#region Conversion Operators

	[ThrowsNothing]
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	public static explicit operator DAVtqResult([CanBeNull] EasyDAItemChangedEventArgs eventArgs)
	{
		// The cast adds no logic of its own; a null input gives null.
		return EasyDAItemChangedEventArgs.ToDAVtqResult(eventArgs);
	}

	#endregion // Conversion Operators

	#region Equality Operators / Object.Equals

	[ThrowsNothing]
	public static bool operator ==([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
	{
		// The same reference, including both null, is equal. The casts to object stop null checks
		// from calling this operator again.
		if (ReferenceEquals(eventArgs1, eventArgs2))
			return true;

		if ((object)eventArgs1 == null || (object)eventArgs2 == null)
			return false;

		return eventArgs1.Equals(eventArgs2);
	}

	[ThrowsNothing]
	public static bool operator !=([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
	{
		return !(eventArgs1 == eventArgs2);
	}

	/// <summary>
	/// Checks this instance for equality of its contents with another instance.</summary>
	/// <param name = "other">
	/// The other instance.</param>
	/// <returns>
	/// True if equal.</returns>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] EasyDAItemChangedEventArgs other)
	{
		// Arguments and Vtq are compared with their own == operators after the base content.
		global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

		return base.Equals(other)

			   && other.Arguments == this.Arguments

					&& other.Vtq == this.Vtq
		;
	}

	#endregion // Equality Operators / Object.Equals

	#region Conversions

	[ThrowsNothing]
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	public static DAVtqResult ToDAVtqResult([CanBeNull] EasyDAItemChangedEventArgs eventArgs)
	{
		// A null input gives null, so the explicit cast can take null.
		if (eventArgs == null)
			return null;

		// An exception takes precedence over any Vtq that is also set. Without an exception, the
		// Vtq is passed as is and may be null.
		if (eventArgs.Exception != null)
			return new DAVtqResult(eventArgs.Arguments.State, eventArgs.Exception);

		return new DAVtqResult(eventArgs.Arguments.State, eventArgs.Vtq);
	}

	#endregion // Conversions
} // class EasyDAItemChangedEventArgs

} // namespace BriviNex.EasyOpc.DataAccess.OperationModel
