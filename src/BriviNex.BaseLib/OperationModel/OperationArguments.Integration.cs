using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.BaseLib.OperationModel;
partial class OperationArguments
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
		// Clone goes through the copy constructor, so a derived type that does not override Clone
		// would get a plain OperationArguments back.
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
	private OperationArguments DeepClone()
	{
		// Copies only the State reference; the State object itself is shared between the original
		// and the copy.
		return new OperationArguments(this);
	}
	#endregion
}
