using BriviNex.BaseLib.Testing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Defines instances of <see cref="IParallelism"/> for various situations.
/// </summary>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
public static class Parallelism
{
	/// <summary>
	/// Class invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <remarks>
	/// <para>
	/// Only meant for Code Contracts static checking.
	/// </para>
	/// </remarks>
	[UsedImplicitly]
	private static void ClassInvariant()
	{
	}

	/// <summary>
	/// The default parallelism.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static readonly IParallelism Default = TaskParallelism.Instance;

	/// <summary>
	/// The maximum parallelism.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static readonly IParallelism Maximum = TaskParallelism.Instance;

	/// <summary>
	/// No parallelism.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static readonly IParallelism None = NoParallelism.Instance;
}
