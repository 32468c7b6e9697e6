using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BriviNex.BaseLib.Algorithms;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class PullMergerTests
	{
		[Fact]
		public void Entries_of_all_clients_arrive_once_each_client_in_its_order_at_most_the_count_per_pull()
		{
			var a = new QueueClient("a1", "a2", "a3");
			var b = new QueueClient("b1");
			using (var merger = new PullMerger<QueueClient, string>(new[] { a, b },
				(client, count, timeout) => client.PullMultiple(count, timeout)))
			{
				var first = merger.PullMultiple(2, 60000);
				Assert.InRange(first.Length, 1, 2);

				var all = new List<string>(first);
				while (all.Count < 4)
				{
					var next = merger.PullMultiple(10, 60000);
					Assert.NotEmpty(next);
					all.AddRange(next);
				}

				Assert.Equal(new[] { "a1", "a2", "a3", "b1" }, all.OrderBy(entry => entry));
				Assert.Equal(new[] { "a1", "a2", "a3" }, all.Where(entry => entry.StartsWith("a")));
				Assert.Empty(merger.PullMultiple(10, 0));
			}
		}

		[Fact]
		public void Failure_of_a_client_comes_out_of_the_pull()
		{
			using (var merger = new PullMerger<QueueClient, string>(new[] { new QueueClient() },
				(client, count, timeout) => throw new InvalidOperationException("no pull mode")))
			{
				var exception = Assert.Throws<InvalidOperationException>(() => merger.PullMultiple(10, 60000));
				Assert.Equal("no pull mode", exception.Message);
			}
		}

		[Fact]
		public void Dispose_waits_for_the_client_pulls_still_running()
		{
			var empty = new QueueClient();
			using (var merger = new PullMerger<QueueClient, string>(new[] { new QueueClient("a1"), empty },
				(client, count, timeout) => client.PullMultiple(count, timeout)))
				Assert.Equal(new[] { "a1" }, merger.PullMultiple(10, 60000));

			Assert.Equal(0, empty.Pulling);
		}

		public sealed class QueueClient
		{
			public QueueClient(params string[] entries) => _entries = new Queue<string>(entries);

			public int Pulling;

			public string[] PullMultiple(int maximumCount, int millisecondsTimeout)
			{
				Interlocked.Increment(ref Pulling);
				lock (_entries)
				{
					if (_entries.Count == 0 && millisecondsTimeout != 0)
						Monitor.Wait(_entries, Math.Min(millisecondsTimeout < 0 ? 20 : millisecondsTimeout, 20));
					var result = new List<string>();
					while (result.Count < maximumCount && _entries.Count > 0)
						result.Add(_entries.Dequeue());
					Interlocked.Decrement(ref Pulling);
					return result.ToArray();
				}
			}

			private readonly Queue<string> _entries;
		}
	}
}
