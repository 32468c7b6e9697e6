/*
 * Explicitly implements the ValueArguments COM interface: GetType reports the runtime type, and
 * DisplayString returns ToString, which yields the Value's text or an empty string when Value is
 * null.
 */
using System;
using System.Diagnostics;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.BaseLib.OperationModel;
partial class ValueArguments : ComTypes._ValueArguments
{
	#region _ValueArguments Members
	Type ComTypes._ValueArguments.GetType()
	{
		return GetType();
	}

	/// <summary>
	/// A human-readable displayable representation of the arguments.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string ComTypes._ValueArguments.DisplayString => ToString();
	#endregion
}
