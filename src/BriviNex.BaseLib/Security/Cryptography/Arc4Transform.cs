using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography
{
	/// <summary>
	/// The transform of the <see cref="Arc4"/> stream cipher (compatible with RSA RC4): each byte is combined by XOR with
	/// the next byte of the key stream, so the same transform encrypts and decrypts.
	/// </summary>
	/// <remarks>
	/// The key stream is made from the key followed by the initialization vector (which is usually empty).
	/// </remarks>
	[ComVisible(false)]
	public sealed class Arc4Transform : ICryptoTransform
	{
		/// <summary>
		/// Creates the transform with the given key and initialization vector.
		/// </summary>
		/// <param name="rgbKey">The secret key; must not be empty (unless the initialization vector is not empty).</param>
		/// <param name="rgbIV">The initialization vector.</param>
		public Arc4Transform([NotNull] byte[] rgbKey, [NotNull] byte[] rgbIV)
		{
			Always.RequiresNotNull(rgbKey, nameof(rgbKey));
			Always.RequiresNotNull(rgbIV, nameof(rgbIV));
			Always.Requires(rgbKey.Length + rgbIV.Length != 0, nameof(rgbKey));

			var keyBytes = new byte[rgbKey.Length + rgbIV.Length];
			Buffer.BlockCopy(rgbKey, 0, keyBytes, 0, rgbKey.Length);
			Buffer.BlockCopy(rgbIV, 0, keyBytes, rgbKey.Length, rgbIV.Length);

			// Key-scheduling algorithm.
			for (int i = 0; i < 256; i++)
				_state[i] = (byte)i;
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + _state[i] + keyBytes[i % keyBytes.Length]) & 0xFF;
				(_state[i], _state[j]) = (_state[j], _state[i]);
			}
		}

		/// <summary>
		/// The transform works on single bytes.
		/// </summary>
		public int InputBlockSize => 1;

		/// <summary>
		/// The transform works on single bytes.
		/// </summary>
		public int OutputBlockSize => 1;

		/// <summary>
		/// Any number of bytes can be transformed at once.
		/// </summary>
		public bool CanTransformMultipleBlocks => true;

		/// <summary>
		/// The key stream continues from one call to the next, so the transform cannot be reused for other data.
		/// </summary>
		public bool CanReuseTransform => false;

		/// <summary>
		/// Transforms a region of the input into the output.
		/// </summary>
		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			Always.RequiresNotNull(inputBuffer, nameof(inputBuffer));
			Always.RequiresNotNull(outputBuffer, nameof(outputBuffer));
			Always.Requires<ArgumentOutOfRangeException>(inputOffset >= 0 && inputCount >= 0 &&
				inputOffset + inputCount <= inputBuffer.Length, nameof(inputCount));
			Always.Requires<ArgumentOutOfRangeException>(outputOffset >= 0 &&
				outputOffset + inputCount <= outputBuffer.Length, nameof(outputOffset));

			for (int k = 0; k < inputCount; k++)
			{
				// Pseudo-random generation algorithm.
				_i = (_i + 1) & 0xFF;
				_j = (_j + _state[_i]) & 0xFF;
				(_state[_i], _state[_j]) = (_state[_j], _state[_i]);
				byte keyStreamByte = _state[(_state[_i] + _state[_j]) & 0xFF];
				outputBuffer[outputOffset + k] = (byte)(inputBuffer[inputOffset + k] ^ keyStreamByte);
			}
			return inputCount;
		}

		/// <summary>
		/// Transforms the last region of the input into a new array.
		/// </summary>
		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			var outputBuffer = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, 0);
			return outputBuffer;
		}

		/// <summary>
		/// Clears the key stream state.
		/// </summary>
		public void Dispose()
		{
			Array.Clear(_state, 0, _state.Length);
			_i = 0;
			_j = 0;
		}

		[NotNull]
		private readonly byte[] _state = new byte[256];

		private int _i;

		private int _j;
	}
}
