/*
 * Presents a Lazy2 instance to the debugger by forwarding each property to it, so that inspecting
 * it never forces the value to be created.
 */
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

internal sealed class Lazy2DebuggerTypeProxy<T>
{
	[NotNull]
	private readonly Lazy2<T> _lazy2;

	public Lazy2DebuggerTypeProxy([NotNull] Lazy2<T> lazy2)
	{
		_lazy2 = Check.PassThroughNonNull(lazy2, nameof(lazy2));
	}

	public bool IsValueCreated
	{
		get { return _lazy2.IsValueCreated; }
	}

	[CanBeNull]
	public T Value
	{
		// Reads ValueForDebugDisplay rather than Value, which yields default until the value
		// exists.
		get { return _lazy2.ValueForDebugDisplay; }
	}

	public LazyThreadSafetyMode ThreadSafetyMode
	{
		get { return _lazy2.ThreadSafetyMode; }
	}
}
