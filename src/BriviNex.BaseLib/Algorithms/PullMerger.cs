using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.BaseLib.Algorithms
{
	/// <summary>
	/// A <see cref="IDisposable">disposable</see> wrapper allowing to merge results from multiple pull-mode clients.
	/// </summary>
	/// <typeparam name="TClient">
	/// The type of pull-mode clients to use.
	/// </typeparam>
	/// <typeparam name="TEntry">
	/// The type of entries from the pull-mode clients.
	/// </typeparam>

	[Designable(false)]
	[ComVisible(false)]

	public class PullMerger<TClient, TEntry> : IDisposable
		where TEntry: class
	{

		//
		// Construction etc.
		//

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="clients">
		/// A collection of clients to be used.
		/// </param>
		/// <param name="clientPullMultipleFunction">
		/// A function that does a pull-mode reading from a client.
		/// </param>

		public PullMerger([NotNull] IEnumerable<TClient> clients,
			[NotNull] Func<TClient, int, TEntry[]> clientPullMultipleFunction)
		{
			// Both arguments must be non-null, which the invariant on the matching fields also
			// requires.
			ContractUtils.RequiresNotNull(clients, nameof(clients));
			ContractUtils.RequiresNotNull(clientPullMultipleFunction, nameof(clientPullMultipleFunction));

			// The collection is kept as given, so clients added to it later are pulled as well.
			_clients = clients;
			_clientPullMultipleFunction = clientPullMultipleFunction;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="clients">
		/// A collection of clients to be used.
		/// </param>
		/// <param name="clientPullMultipleFunction">
		/// A function that does a pull-mode reading from a client, given the maximum number of entries and the timeout.
		/// </param>

		public PullMerger([NotNull] IEnumerable<TClient> clients,
			[NotNull] Func<TClient, int, int, TEntry[]> clientPullMultipleFunction)
			: this(clients, (client, millisecondsTimeout) =>
				// The merger buffers what a client returns, so each client is asked for all it has;
				// the caller's maximum count applies when the buffer is consumed.
				clientPullMultipleFunction(client, int.MaxValue, millisecondsTimeout))
		{
			ContractUtils.RequiresNotNull(clients, nameof(clients));
			ContractUtils.RequiresNotNull(clientPullMultipleFunction, nameof(clientPullMultipleFunction));
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="clients">
		/// A collection of clients to be used.
		/// </param>
		/// <param name="clientPullFunction">
		/// A function that does a pull-mode reading from a client.
		/// </param>

		[Obsolete("For efficiency, pass the PullMultiple function to the constructor whenever possible.")]
		public PullMerger([NotNull] IEnumerable<TClient> clients,
			[NotNull] Func<TClient, int, TEntry> clientPullFunction)
			: this(clients, (client, millisecondsTimeout) =>
			{
				// Each single pulled entry is wrapped in a one-element array so that it fits the
				// PullMultiple delegate shape; a null entry becomes an array holding one null.
				return new TEntry[] {clientPullFunction(client, millisecondsTimeout)};
			})
		{
			// These checks run only after the chained constructor has already received the
			// wrapping lambda; clientPullFunction itself is captured and is not invoked until a
			// pull happens.
			ContractUtils.RequiresNotNull(clients, nameof(clients));
			ContractUtils.RequiresNotNull(clientPullFunction, nameof(clientPullFunction));
		}

		//
		// Destructor
		//

		/// <summary>
		/// Destructor.
		/// </summary>

		~PullMerger()
		{
			// The finalizer passes false, so Dispose(bool) can tell it is not running from an
			// explicit Dispose call.
			Dispose(false);
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets the partner function for the PullMultiple operation.
		/// </summary>

		[NotNull]
		public Func<TClient, int, TEntry[]> ClientPullMultipleFunction
		{
			get
			{
				// The contract promises a non-null result to callers and to static analysis.
				ContractUtils.EnsuresNotNullResult<Func<TClient, int, TEntry[]>>();
				return _clientPullMultipleFunction;
			}
		}

		/// <summary>
		/// Gets a collection of clients that the PullMerger listens to for incoming data.
		/// </summary>

		[NotNull]
		public IEnumerable<TClient> Clients
		{
			get
			{
				// The contract promises callers a non-null collection.
				ContractUtils.EnsuresNotNullResult<IEnumerable<TClient>>();
				return _clients;
			}
		}

		//
		// Methods
		//

		/// <summary>
		/// Reads any available entry from the item queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// If no entry is available in the item queue, this parameter specifies how long to wait until any entry arrives.
		/// </param>
		/// <returns>
		/// An entry.
		/// </returns>

		[CanBeNull]
		public TEntry Pull(int millisecondsTimeout)
		{
			// The timeout must satisfy TimeoutUtilities.IsValidTimeout; the contract throws
			// ArgumentException otherwise.
			Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
			return ConsumeBuffer(millisecondsTimeout, 1)?[0];
		}

		/// <summary>
		/// Reads all available entries from the item queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// If no entry is available in the item queue, this parameter specifies how long to wait until any entry arrives.
		/// </param>
		/// <returns>
		/// An array of entries; empty if none arrived within the timeout.
		/// </returns>

		[NotNull]
		public TEntry[] PullMultiple(int millisecondsTimeout)
		{
			Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
			return PullMultiple(int.MaxValue, millisecondsTimeout);
		}

		/// <summary>
		/// Reads available entries from the item queue, up to a maximum count.
		/// </summary>
		/// <param name="maximumCount">
		/// The maximum number of entries to return.
		/// </param>
		/// <param name="millisecondsTimeout">
		/// If no entry is available in the item queue, this parameter specifies how long to wait until any entry arrives.
		/// </param>
		/// <returns>
		/// An array of entries; empty if none arrived within the timeout.
		/// </returns>

		[NotNull]
		public TEntry[] PullMultiple(int maximumCount, int millisecondsTimeout)
		{
			Contract.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
			return ConsumeBuffer(millisecondsTimeout, maximumCount) ?? new TEntry[0];
		}

		/// <summary>
		/// Method removing a client from the PullMerger.
		/// </summary>
		/// <param name="client">
		/// A client to remove from the PullMerger.
		/// </param>

		public void RemoveClient([NotNull] TClient client)
		{
			// A null client is refused with the usual argument check.
			ContractUtils.RequiresNotNull(client, nameof(client));

			// A pull still running for the client is forgotten; what it brings is still delivered.
			lock (_asyncResultDictionary)
				_asyncResultDictionary.Remove(client);
		}

		//
		// IDisposable members
		//

		/// <summary>
		/// From <see cref="IDisposable"/>.
		/// </summary>

		public void Dispose()
		{
			// Disposing with true and then suppressing finalization keeps the finalizer from
			// running Dispose(false) again afterwards.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Method of <see cref="IDisposable"/>.
		/// </summary>
		/// <param name="disposing">
		/// True when the method is called as the result of calling the <see cref="Dispose()"/> method
		/// (as opposed to being called from a finalizer).
		/// </param>

		protected virtual void Dispose(bool disposing)
		{
			// When it returns, _disposed must be set; the flag lets repeated calls be recognised.
			Contract.Ensures(_disposed);

			Task[] running;
			lock (_asyncResultDictionary)
			{
				if (_disposed)
					return;
				_disposed = true;
				running = _asyncResultDictionary.Values.Cast<Task>().ToArray();
				_asyncResultDictionary.Clear();
			}
			// Client pulls still running (each waits one short slice at most) end before Dispose returns;
			// they find the merger disposed and drop their entries.
			if (disposing)
			{
				Task.WaitAll(running);
				_buffer.Dispose();
			}
		}

		//
		// Private methods
		//

		/// <summary>
		/// Method that does the pull-mode reading from a client.
		/// </summary>
		/// <param name="client">
		/// The client to do pull-mode reading from.
		/// </param>
		/// <param name="millisecondsTimeout">
		/// A value indicating the number of milliseconds to wait for data, if there is no data available right now.
		/// Use <see cref="Timeout.Infinite"/> to wait indefinitely.
		/// </param>

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void ClientPull([NotNull] TClient client, int millisecondsTimeout)
		{
			ContractUtils.RequiresNotNull(client, nameof(client));
			// An invalid timeout throws ArgumentOutOfRangeException here, whereas the public Pull
			// throws ArgumentException.
			Contract.Requires<ArgumentOutOfRangeException>(condition: TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

			// A failing client delivers its exception in place of entries.
			IEnumerable<ValueResult<TEntry>> results;
			try
			{
				TEntry[] entries = _clientPullMultipleFunction(client, millisecondsTimeout);
				results = (entries ?? new TEntry[0]).Where(entry => entry != null)
					.Select(entry => new ValueResult<TEntry>(null, entry)).ToList();
			}
			catch (Exception exception)
			{
				results = new[] { new ValueResult<TEntry>(null, exception) };
			}

			lock (_asyncResultDictionary)
			{
				// The client is free for the next pull.
				_asyncResultDictionary.Remove(client);
				if (_disposed)
					return;
				foreach (ValueResult<TEntry> result in results)
					_buffer.Add(result);
			}
		}

		/// <summary>
		/// Starts a pull-mode reading on each client that has none running.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// The timeout passed to the clients.
		/// </param>
		/// <returns>
		/// The readings started.
		/// </returns>

		[NotNull]
		private List<Task> StartClientPulls(int millisecondsTimeout)
		{
			var tasks = new List<Task>();
			lock (_asyncResultDictionary)
			{
				if (_disposed)
					throw new ObjectDisposedException(GetType().FullName);
				foreach (TClient client in _clients.ToList())
				{
					if (client == null || _asyncResultDictionary.ContainsKey(client))
						continue;
					var task = new Task(() => ClientPull(client, millisecondsTimeout));
					_asyncResultDictionary.Add(client, task);
					tasks.Add(task);
				}
			}
			foreach (Task task in tasks)
				task.Start();
			return tasks;
		}

		/// <summary>
		/// Consumes data from the buffer.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// A value indicating the number of milliseconds to wait for data, if the internal buffer is empty.
		/// Use <see cref="Timeout.Infinite"/> to wait indefinitely.
		/// </param>
		/// <param name="maxEntries">
		/// A maximum number of pulled entries.
		/// </param>
		/// <returns>
		/// An array of data entries.
		/// </returns>

		[CanBeNull]
		private TEntry[] ConsumeBuffer(int millisecondsTimeout, int maxEntries)
		{
			Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
			// At least one entry must be requested; zero or a negative count is rejected.
			Contract.Requires<ArgumentOutOfRangeException>(maxEntries >= 1);

			ValueResult<TEntry> first = TakeIf(result => true, millisecondsTimeout);
			if (first == null)
				return null;
			if (!first.Succeeded)
				ExceptionDispatchInfo.Capture(first.Exception).Throw();

			// Entries that are already there join the first one; a failure among them stops the
			// batch and is delivered by the next call, after the entries that came before it.
			var entries = new List<TEntry> { first.Value };
			while (entries.Count < maxEntries)
			{
				ValueResult<TEntry> next = TakeIf(result => result.Succeeded, 0);
				if (next == null)
					break;
				entries.Add(next.Value);
			}
			return entries.ToArray();
		}

		//
		// Invariants
		//

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Clients are keyed by reference identity through ReferenceEqualityComparer, so two
			// clients that compare equal by value still get separate entries.
			Contract.Invariant(_asyncResultDictionary != null);
			Contract.Invariant(_buffer != null);
			Contract.Invariant(_clientPullMultipleFunction != null);
			Contract.Invariant(_clients != null);
		}


		/// <summary>
		/// Method that will try to take an entry that matches a predicate from the buffer.
		/// </summary>
		/// <param name="predicate">
		/// A predicate to be applied to entries from the buffer.
		/// </param>
		/// <param name="millisecondsTimeout">
		/// A value indicating the number of milliseconds to wait for data, if the internal buffer is empty.
		/// Use <see cref="Timeout.Infinite"/> to wait indefinitely.
		/// </param>
		/// <returns>
		/// An entry that matches the predicate and was already removed from the internal buffer.
		/// </returns>

		[CanBeNull]
		private ValueResult<TEntry> TakeIf([NotNull] Predicate<ValueResult<TEntry>> predicate, int millisecondsTimeout)
		{
			ContractUtils.RequiresNotNull(predicate, nameof(predicate));
			// The predicate is applied to ValueResult wrappers rather than to raw entries.
			Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

			ValueResult<TEntry> result = Interlocked.Exchange(ref _prefetchedResult, null);
			if (result == null && !_buffer.TryTake(out result))
			{
				// While waiting, the clients are kept pulled in short slices, so that no reading
				// outlives the wait by much and clients added meanwhile are pulled too.
				Stopwatch stopwatch = Stopwatch.StartNew();
				for (;;)
				{
					int remaining = (millisecondsTimeout == Timeout.Infinite)
						? PullSliceMilliseconds
						: Math.Max(0, millisecondsTimeout - (int)stopwatch.ElapsedMilliseconds);
					int slice = Math.Min(remaining, PullSliceMilliseconds);
					List<Task> started = StartClientPulls(slice);
					if (_buffer.TryTake(out result, slice))
						break;
					if (remaining <= slice && millisecondsTimeout != Timeout.Infinite)
					{
						// Last chance: the readings just started give what the clients hold now.
						Task.WaitAll(started.ToArray());
						if (_buffer.TryTake(out result))
							break;
						return null;
					}
				}
			}

			if (predicate(result))
				return result;
			// Not taken: it stays first in line for the next take.
			_prefetchedResult = result;
			return null;
		}

		/// <summary>
		/// The longest time a single pull-mode reading from a client waits.
		/// </summary>

		private const int PullSliceMilliseconds = 100;

		/// <summary>
		/// A dictionary to dynamically associate clients with <see cref="IAsyncResult"/> objects.
		/// </summary>

		[NotNull]
		private readonly Dictionary<TClient, IAsyncResult> _asyncResultDictionary
			= new Dictionary<TClient, IAsyncResult>(ReferenceEqualityComparer<TClient>.Default);
			// ReSharper disable once UseObjectOrCollectionInitializer

		/// <summary>
		/// A collection (buffer) for entries.
		/// </summary>

		[NotNull]
		private readonly BlockingCollection<ValueResult<TEntry>> _buffer
			= new BlockingCollection<ValueResult<TEntry>>();
			// ReSharper disable once UseObjectOrCollectionInitializer

		/// <summary>
		/// A partner function for the PullMultiple operation.
		/// </summary>

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<TClient, int, TEntry[]> _clientPullMultipleFunction;

		/// <summary>
		/// A collection of clients that the PullMerger listens to for incoming data.
		/// </summary>

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IEnumerable<TClient> _clients;

		/// <summary>
		/// A field flagging actual disposing, to recognize repeated calls.
		/// </summary>

		private bool _disposed;

		/// <summary>
		/// A value for a pre-fetched result.
		/// </summary>

		[CanBeNull]
		private ValueResult<TEntry> _prefetchedResult;
	}

}
