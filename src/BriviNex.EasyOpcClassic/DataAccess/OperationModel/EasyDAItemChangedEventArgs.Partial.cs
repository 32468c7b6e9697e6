using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
partial class EasyDAItemChangedEventArgs
{
	#region Protected Initialization

	/// <summary>
	/// Validates the Vtq property value.</summary>
	/// <param name="vtq">
	/// The value to validate.</param>
	[Throws(typeof(ArgumentException))]
	protected virtual void ValidateVtq([CanBeNull] DAVtq vtq)
	{
	}

	#endregion // Protected Initialization

	#region Invariants

	/// <summary>
	/// Empty, so no class invariant is checked beyond the non-null rules kept by the constructors
	/// and setters.
	/// </summary>
	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion // Invariants
} // class EasyDAItemChangedEventArgs
} // namespace BriviNex.EasyOpc.DataAccess.OperationModel
