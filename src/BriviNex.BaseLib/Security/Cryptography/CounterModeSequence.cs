/*
 * Produces an endless keystream by encrypting a private copy of a counter block with the given
 * encryptor. It yields every output byte, then increments the counter.
 */
#nullable enable

using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.Security.Cryptography;

internal class CounterModeSequence : INonNullEnumerable<byte>
{
	[NotNull]
	private readonly byte[] _counter;

	[NotNull]
	private readonly ICryptoTransform _encryptor;

	public CounterModeSequence([NotNull] ICryptoTransform encryptor, [NotNull] byte[] initialCounter)
	{
		_encryptor = encryptor;
		// Cloning keeps the increments from changing the caller's array.
		_counter = (byte[])initialCounter.Clone();
	}

	/// <summary>
	/// Big-endian increment with carry: {0x00, 0xFF} becomes {0x01, 0x00}, and an all-0xFF counter
	/// wraps to all zeros.
	/// </summary>
	private static void Increment([NotNull] byte[] counter)
	{
		for (var i = counter.Length - 1; i >= 0; i--)
		{
			counter[i]++;

			if (counter[i] != 0)
				break;
		}
	}

	#region Implementation of IEnumerable<byte>

	/// <summary>
	/// Every enumerator shares the counter field, so a later enumeration continues from the current
	/// counter instead of restarting.
	/// </summary>
	public IEnumerator<byte> GetEnumerator()
	{
		var outputBuffer = new byte[_encryptor.OutputBlockSize];

		while (true)
		{
			var bytesWritten = _encryptor.TransformBlock(_counter, 0, _counter.Length, outputBuffer, 0);
			for (var i = 0; i < bytesWritten; i++)
				yield return outputBuffer[i];

			Increment(_counter);
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	#endregion
}
