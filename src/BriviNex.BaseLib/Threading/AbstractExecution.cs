using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a methodology to execute work items.
/// </summary>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
public abstract class AbstractExecution
{
	/// <summary>
	/// Occurs when an exception escapes uncaught from the execution environment.
	/// </summary>
	/// ------------------------------------------------------------------------
	[field: NonSerialized]
	public event FailureEventHandler ExecutionFailure;

	/// <summary>
	/// Raises the <see cref="ExecutionFailure"/> event.
	/// </summary>
	/// <param name="e">An <see cref="FailureEventArgs"/> instance containing event data.</param>
	/// ------------------------------------------------------------------------
	protected void OnExecutionFailure([NotNull] FailureEventArgs e)
	{
		// A null argument is rejected here, before any handler is invoked.
		Always.RequiresNotNull(e, nameof(e));

		// The delegate is read once, so a handler removed concurrently cannot cause a null call.
		// With no subscribers, nothing is raised.
		ExecutionFailure?.Invoke(this, e);
	}
}
