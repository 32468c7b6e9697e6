/*
 * Combines each input byte with the next byte of a byte sequence, using a supplied two-byte
 * function, and exposes this as an ICryptoTransform. TransformBlock and TransformFinalBlock both
 * call InternalTransformBlock, which advances one enumerator that lives as long as the object.
 * Output therefore depends on how many bytes came before, and calls must follow stream order.
 * Output length always equals the input count, and the block size only sets the reported
 * block-size properties.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.Cryptography;

[Designable(false)]
internal class ByteSequenceTransform : DisposableObject, ICryptoTransform
{
	#region Private Fields

	private readonly int _blockSizeInBytes;

	[NotNull]
	private readonly Func<byte, byte, byte> _byteTransformFunction;

	[NotNull]
	private readonly IEnumerator<byte> _enumerator;

	#endregion

	public ByteSequenceTransform([NotNull] IEnumerable<byte> byteSequence, [NotNull] Func<byte, byte, byte> byteTransformFunction, int blockSizeInBytes)
	{
		_blockSizeInBytes = blockSizeInBytes;
		_byteTransformFunction = byteTransformFunction;
		_enumerator = byteSequence.GetEnumerator();
	}

	#region ICryptoTransform Interface

	public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, [NotNull] byte[] outputBuffer, int outputOffset)
	{
		return InternalTransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
	}

	public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
	{
		var outputBuffer = new byte[inputCount];

		InternalTransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, 0);

		return outputBuffer;
	}

	public int InputBlockSize => _blockSizeInBytes;
	public int OutputBlockSize => _blockSizeInBytes;
	public bool CanTransformMultipleBlocks => true;
	/// <summary>
	/// Reuse is refused because the enumerator's position carries over between calls and is never
	/// reset.
	/// </summary>
	public bool CanReuseTransform => false;

	#endregion

	#region Private Methods

	private int InternalTransformBlock([NotNull] byte[] inputBuffer, int inputOffset, int inputCount, [NotNull] byte[] outputBuffer, int outputOffset)
	{
		for (var i = 0; i < inputCount; i++)
		{
			_enumerator.MoveNext();

			var inputByte = inputBuffer[inputOffset + i];
			var otherByte = _enumerator.Current;
			var outputByte = _byteTransformFunction(inputByte, otherByte);
			outputBuffer[outputOffset + i] = outputByte;
		}

		return inputCount;
	}

	#endregion
}
