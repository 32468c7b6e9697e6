using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.BaseLib.OperationModel;
partial class ValueArguments
{
	#region ICloneable Members
	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	[ThrowsNothing]
	public override object Clone()
	{
		// Returns a ValueArguments via the copy constructor, so a subclass needs its own Clone to
		// keep its type.
		return DeepClone();
	}

	/// <summary>
	/// Creates a new deep copy of this object.
	/// </summary>
	/// <returns>
	/// A deep copy of this instance.
	/// </returns>
	[NotNull]
	[ThrowsNothing]
	private ValueArguments DeepClone()
	{
		// Copies State and Value references; the Value object itself is shared and is re-validated
		// by the setter.
		return new ValueArguments(this);
	}
	#endregion
}
