using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Enumerables = BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension;

namespace BriviNex.Tests.BaseLib
{
	public class EnumerableTests
	{
		[Fact]
		public void A_memoized_sequence_can_be_enumerated_from_another_thread_while_an_enumerator_is_open()
		{
			IEnumerable<int> memoized = Enumerables.MemoizeAll(Enumerable.Range(1, 3));
			Task<List<int>> other;
			bool finished;
			using (IEnumerator<int> held = memoized.GetEnumerator())
			{
				Assert.True(held.MoveNext());
				other = Task.Run(() => memoized.ToList());
				finished = other.Wait(TimeSpan.FromSeconds(5));
			}
			Assert.True(other.Wait(TimeSpan.FromSeconds(5)));
			Assert.True(finished);
			Assert.Equal(new[] { 1, 2, 3 }, other.Result);
		}

		[Fact]
		public void Group_chunks_keep_the_elements_of_a_key_with_no_size_limit()
		{
			var source = new[] { "a1", "b1", "a2", "b2" };

			IEnumerable<IEnumerable<string>> chunks = Enumerables.GroupChunk(source, s => s[0], 0,
				key => key == 'a' ? 1 : 0, EqualityComparer<char>.Default);

			Assert.Equal(source.OrderBy(s => s), chunks.SelectMany(chunk => chunk).OrderBy(s => s));
		}
	}
}
