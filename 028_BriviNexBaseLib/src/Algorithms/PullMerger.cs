using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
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

		/// <summary>
		/// Constructor, with a client function that pulls at most a given number of entries (the form the OPC
		/// Classic client compositors pass).
		/// </summary>
		/// <param name="clients">
		/// A collection of clients to be used.
		/// </param>
		/// <param name="clientPullMultipleFunction">
		/// A function that does a pull-mode reading from a client: (client, maximumCount, millisecondsTimeout).
		/// </param>

		public PullMerger([NotNull] IEnumerable<TClient> clients,
			[NotNull] Func<TClient, int, int, TEntry[]> clientPullMultipleFunction)
			: this(clients, (client, millisecondsTimeout) => clientPullMultipleFunction(client, int.MaxValue, millisecondsTimeout))
		{
			ContractUtils.RequiresNotNull(clientPullMultipleFunction, nameof(clientPullMultipleFunction));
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
				return null;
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
				return null;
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
			return null;
		}

		/// <summary>
		/// Reads available entries from the item queue.
		/// </summary>
		/// <param name="maximumCount">
		/// The maximum number of entries to return.
		/// </param>
		/// <param name="millisecondsTimeout">
		/// If no entry is available in the item queue, this parameter specifies how long to wait until any entry arrives.
		/// </param>
		/// <returns>
		/// The entries (none if the timeout elapsed).
		/// </returns>

		[NotNull]
		public TEntry[] PullMultiple(int maximumCount, int millisecondsTimeout)
		{
			return ConsumeBuffer(millisecondsTimeout, maximumCount) ?? new TEntry[0];
		}

		/// <summary>
		/// Reads all available entries from the item queue.
		/// </summary>
		/// <param name="millisecondsTimeout">
		/// If no entry is available in the item queue, this parameter specifies how long to wait until any entry arrives.
		/// </param>
		/// <returns>
		/// The entries (none if the timeout elapsed).
		/// </returns>

		[NotNull]
		public TEntry[] PullMultiple(int millisecondsTimeout)
		{
			return PullMultiple(int.MaxValue, millisecondsTimeout);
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
			return null;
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
			return null;
		}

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
