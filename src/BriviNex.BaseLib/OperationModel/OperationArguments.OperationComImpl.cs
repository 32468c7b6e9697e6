/*
 * Explicitly implements the OperationArguments COM interface, so these members are reachable only
 * through an interface reference.
 */
using System;
using System.Diagnostics;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.BaseLib.OperationModel;
partial class OperationArguments : ComTypes._OperationArguments
{
	#region _OperationArguments Members
	Type ComTypes._OperationArguments.GetType()
	{
		// Binds to Object.GetType, not this member, so it returns the runtime type and a subclass
		// reports itself.
		return GetType();
	}

	/// <summary>
	/// A human-readable displayable representation of the arguments.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string ComTypes._OperationArguments.DisplayString => ToString();
	#endregion
}
