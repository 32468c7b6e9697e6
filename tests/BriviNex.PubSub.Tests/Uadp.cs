using System.IO;
using System.Text;

namespace BriviNex.PubSub.Tests
{
	// Builds UADP network messages (OPC UA Part 14, 7.2.2) byte by byte, independent of the encoders under test.
	internal static class Uadp
	{
		// Version 1, PublisherId (Byte), group header with writer group id, payload header with one writer;
		// one key-frame dataset message with Variant field encoding: an Int32 and a String.
		public static byte[] KeyFrame(int number, string text, byte publisherId = 7, ushort writerGroupId = 1, ushort dataSetWriterId = 1)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			writer.Write((byte)0x71);
			writer.Write(publisherId);
			writer.Write((byte)0x01);
			writer.Write(writerGroupId);
			writer.Write((byte)1);
			writer.Write(dataSetWriterId);
			writer.Write((byte)0x01);
			writer.Write((ushort)2);
			writer.Write((byte)6);
			writer.Write(number);
			writer.Write((byte)12);
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			writer.Write(bytes.Length);
			writer.Write(bytes);
			return stream.ToArray();
		}
	}
}
