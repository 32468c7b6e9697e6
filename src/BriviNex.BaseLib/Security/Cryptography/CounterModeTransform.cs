/*
 * Builds a counter-mode transform in which the algorithm's encryptor turns successive counter
 * blocks into a keystream. That keystream is XORed byte by byte with the input, so encryption and
 * decryption are the same operation.
 */
#nullable enable

using System.Security.Cryptography;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography;

[Designable(false)]
internal class CounterModeTransform : ByteSequenceTransform
{
	public CounterModeTransform([NotNull] SymmetricAlgorithm symmetricAlgorithm, [NotNull] byte[] key, [NotNull] byte[] initialCounter)
		: base(
			new CounterModeSequence(
				Check.PassThroughNonNull(symmetricAlgorithm, nameof(SymmetricAlgorithm)).CreateEncryptor(
					Check.PassThroughNonNull(key, nameof(key)), new byte[symmetricAlgorithm.BlockSize / 8]),
				Check.PassThroughNonNull(initialCounter, nameof(initialCounter))
				),
			(a, b) => (byte)(a ^ b),
			symmetricAlgorithm.BlockSize / 8)
	{
	}
}
