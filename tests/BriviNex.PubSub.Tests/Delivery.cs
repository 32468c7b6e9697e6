using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriviNex.PubSub.Tests
{
	// Collects what a dataset subscription delivers; Callback goes into the subscribe call.
	internal sealed class Delivery
	{
		private readonly BlockingCollection<EasyUADataSetMessageEventArgs> _received = new();

		public EasyUADataSetMessageEventHandler Callback => (sender, e) => _received.Add(e);

		// The next notification that carries data or a failure (the subscriber first notifies a plain success when
		// the subscription becomes active); while waiting, the message is sent again, as a datagram can come before
		// the channel listens.
		public EasyUADataSetMessageEventArgs Next(Action send, int millisecondsTimeout = 60000)
		{
			var stopwatch = Stopwatch.StartNew();
			while (stopwatch.ElapsedMilliseconds < millisecondsTimeout)
			{
				send?.Invoke();
				while (_received.TryTake(out var e, 300))
				{
					if (e.DataSetData != null || e.Exception != null)
						return e;
				}
			}
			throw new TimeoutException("Nothing was delivered.");
		}

		// Whatever arrives within the given time, or null.
		public EasyUADataSetMessageEventArgs Any(int millisecondsTimeout)
			=> _received.TryTake(out var e, millisecondsTimeout) ? e : null;

		public void Clear()
		{
			while (_received.TryTake(out _)) { }
		}
	}
}
