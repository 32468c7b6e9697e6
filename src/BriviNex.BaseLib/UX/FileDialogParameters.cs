/*
 * Holds the default extension and the filter string for a file dialog as two properties that
 * refuse null. Both start as empty strings, so readers get a non-null value even before anything
 * is set.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.UX
{

/// <include file='CodeDoc/Documentation.xml' path="Documentation/ExampleFor[@name='FileDialogParameters']/*" />
[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib," +
    " Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=" + BuildInfo.PublicKeyToken)]
public class FileDialogParameters
{
	#region Properties

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string DefaultExt
	{
		get { return _defaultExt; }
		// The InvalidValue attribute records that null is rejected with ArgumentNullException
		// rather than stored, which keeps the getter's non-null contract.
		set { _defaultExt = Always.PassThroughNonNull(value, nameof(value)); }
	}

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string Filter
	{
		get { return _filter; }
		set { _filter = Always.PassThroughNonNull(value, nameof(value)); }
	}

	#endregion

	#region Object Invariant

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion

	#region Private Fields

	/// <summary>
	/// Empty is the starting value, and the setters also accept an empty extension or filter.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _defaultExt = ""; // Do NOT set it to null.

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _filter = ""; // Do NOT set it to null.

	#endregion
}

}
