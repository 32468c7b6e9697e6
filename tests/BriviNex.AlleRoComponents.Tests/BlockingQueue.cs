using System;
using System.Collections.Concurrent;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>Notifications received on the client's threads, taken by a test with a time limit.</summary>
	internal sealed class BlockingQueue<T>
	{
		private BlockingCollection<T> _items = new BlockingCollection<T>();

		public void Add(T item) => _items.Add(item);

		public void Clear() => _items = new BlockingCollection<T>();

		public bool TryTake(TimeSpan timeout, out T item) => _items.TryTake(out item, timeout);

		/// <summary>Takes the first item (within 60 seconds).</summary>
		public T Take() => Take(_ => true);

		/// <summary>Takes items until one matches (within 60 seconds); fails if none does.</summary>
		public T Take(Func<T, bool> predicate)
		{
			DateTime deadline = DateTime.UtcNow + TimeSpan.FromSeconds(60);
			while (DateTime.UtcNow < deadline)
			{
				if (_items.TryTake(out T item, TimeSpan.FromMilliseconds(100)) && predicate(item))
					return item;
			}
			throw new TimeoutException("No matching notification arrived within 60 seconds.");
		}
	}
}
