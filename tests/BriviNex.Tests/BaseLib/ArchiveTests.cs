using System;
using System.IO;
using BriviNex.BaseLib.Runtime.ArchiveSerialization;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class ArchiveTests
	{
		[Fact]
		public void A_char_above_0x7FFF_round_trips()
		{
			var stream = new MemoryStream();
			new Archive(stream, ArchiveOp.Store).Write('\u9AD8');
			stream.Position = 0;

			new Archive(stream, ArchiveOp.Load).Read(out char ch);

			Assert.Equal('\u9AD8', ch);
		}

		[Fact]
		public void Values_read_from_a_stream_that_returns_one_byte_at_a_time_are_whole()
		{
			var stream = new MemoryStream();
			var store = new Archive(stream, ArchiveOp.Store);
			store.Write(0x01020304);
			store.Write(0x0102030405060708L);
			store.Write(2.5);

			var load = new Archive(new OneByteStream(stream.ToArray()), ArchiveOp.Load);
			load.Read(out int i);
			load.Read(out long l);
			load.Read(out double d);

			Assert.Equal(0x01020304, i);
			Assert.Equal(0x0102030405060708L, l);
			Assert.Equal(2.5, d);
		}

		/// <summary>A stream that, like a pipe or a socket, returns at most one byte per read.</summary>
		private sealed class OneByteStream : MemoryStream
		{
			public OneByteStream(byte[] buffer) : base(buffer)
			{
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				return base.Read(buffer, offset, Math.Min(count, 1));
			}
		}
	}
}
