using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a pool of monitor locks for various objects.
/// </summary>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MonitorLockPool<T>
{
	/// <summary>
	/// Dictionary of objects currently locked, each mapped to the object used as its monitor; value
	/// types are boxed only once per key.
	/// </summary>
	/// ------------------------------------------------------------------------
	[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
	[NotNull, ElementsNotNull]
	private readonly Dictionary<T, object> _dictionary;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// ------------------------------------------------------------------------
	public MonitorLockPool()
		: this(EqualityComparer<T>.Default)
	{ }

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="equalityComparer">
	/// The equality comparer to use when hashing. Cannot be a null reference.
	/// </param>
	/// ------------------------------------------------------------------------
	public MonitorLockPool([NotNull] IEqualityComparer<T> equalityComparer)
	{
		Always.RequiresNotNull(equalityComparer, nameof(equalityComparer));

		_dictionary = new Dictionary<T, object>(equalityComparer);
	}

	/// <summary>
	/// Locks on a given object using a monitor lock, so that no other thread can do so locking the same object as well.
	/// </summary>
	/// <param name="obj">The object to lock.</param>
	/// <remarks>
	/// If this method is called for a given object reference, and monitor for the object is already owned by the current thread, the method returns immediately.
	/// </remarks>
	/// ------------------------------------------------------------------------
	[NotNull]
	public IDisposable RequestLockFor([NotNull] T obj)
	{
		// The cast to object allows the null check for an unconstrained T. For value types the
		// check never fails.
		Always.RequiresNotNull((object) obj, nameof(obj));

		object monitor;
		lock (_dictionary)
		{
			// The first object registered for a key becomes its representative. Later equal
			// objects lock on that same instance, which is what makes equal objects exclude each
			// other.
			if (!_dictionary.TryGetValue(obj, out monitor))
			{
				monitor = obj; // Defaults to itself
				_dictionary.AddNew(obj, monitor);
			}
		}

		// The monitor is taken outside the dictionary lock, so a thread blocked on one key does
		// not stop others from getting locks. Entries are never removed, so the dictionary grows
		// with each distinct key.
		return ThreadingUtilities.WithMonitorLock(monitor);
	}

	/// <summary>
	/// Object invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
