using System.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Plugins.Optimizer.Implementation;

/// <summary>
/// <see cref="IEasyUAClient"/> that merges read and browse requests made at the same time (from several threads)
/// into fewer requests to the inner client.
/// </summary>
/// <remarks>
/// A request that arrives while no merged request is in progress is sent at once; requests that arrive while one is
/// in progress are collected, and sent together as one request when it has finished. Each caller gets the results
/// of its own arguments, in order.
/// </remarks>
internal sealed class RequestMergingEasyUAClient : ForwardingEasyUAClient
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	/// <param name="innerClient">The client that the merged requests are sent to.</param>
	public RequestMergingEasyUAClient([NotNull] IEasyUAClient innerClient)
		: base(innerClient)
	{
		_readMerger = new RequestMerger<UAReadArguments, UAAttributeDataResult>(arguments => InnerClient.ReadMultiple(arguments));
		_browseMerger = new RequestMerger<UABrowseArguments, UANodeElementCollectionResult>(arguments => InnerClient.BrowseMultiple(arguments));
	}

	/// <inheritdoc/>
	public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray) =>
		_browseMerger.Perform(browseArgumentsArray.PassThroughNonNull(nameof(browseArgumentsArray)));

	/// <inheritdoc/>
	public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray) =>
		_readMerger.Perform(readArgumentsArray.PassThroughNonNull(nameof(readArgumentsArray)));

	[NotNull]
	private readonly RequestMerger<UAReadArguments, UAAttributeDataResult> _readMerger;

	[NotNull]
	private readonly RequestMerger<UABrowseArguments, UANodeElementCollectionResult> _browseMerger;

	/// <summary>
	/// Merges the requests of one kind.
	/// </summary>
	private sealed class RequestMerger<TArguments, TResult>
	{
		public RequestMerger([NotNull] Func<TArguments[], TResult[]> performFunction)
		{
			_performFunction = performFunction;
		}

		[NotNull]
		public TResult[] Perform([NotNull] TArguments[] argumentsArray)
		{
			Batch batch;
			int offset;
			bool sender;
			lock (_lock)
			{
				_pendingBatch ??= new Batch();
				batch = _pendingBatch;
				offset = batch.Arguments.Count;
				batch.Arguments.AddRange(argumentsArray);
				// The caller that finds no request in progress sends the batches, the others wait for theirs.
				sender = !_sending;
				if (sender)
				{
					_sending = true;
					_pendingBatch = null;
				}
			}

			if (sender)
			{
				for (var sendBatch = batch; sendBatch is not null; )
				{
					sendBatch.Send(_performFunction);
					lock (_lock)
					{
						sendBatch = _pendingBatch;
						_pendingBatch = null;
						if (sendBatch is null)
							_sending = false;
					}
				}
			}

			batch.Completed.Wait();
			if (batch.Exception is not null)
				throw batch.Exception;
			var results = new TResult[argumentsArray.Length];
			Array.Copy(batch.Results!, offset, results, 0, results.Length);
			return results;
		}

		[NotNull]
		private readonly Func<TArguments[], TResult[]> _performFunction;

		[NotNull]
		private readonly object _lock = new();

		[CanBeNull]
		private Batch _pendingBatch;

		private bool _sending;

		/// <summary>
		/// The arguments of requests merged into one, and the outcome.
		/// </summary>
		private sealed class Batch
		{
			[NotNull, ItemNotNull]
			public List<TArguments> Arguments { get; } = new();

			[NotNull]
			public ManualResetEventSlim Completed { get; } = new();

			[CanBeNull]
			public TResult[] Results { get; private set; }

			[CanBeNull]
			public Exception Exception { get; private set; }

			public void Send([NotNull] Func<TArguments[], TResult[]> performFunction)
			{
				try
				{
					Results = performFunction(Arguments.ToArray());
				}
				catch (Exception exception)
				{
					Exception = exception;
				}
				finally
				{
					Completed.Set();
				}
			}
		}
	}
}
