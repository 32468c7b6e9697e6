#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography;

/// <summary>
/// Implements a 32-bit CRC hash algorithm for computing Cyclic Redundancy Checksum (CRC).
/// </summary>
/// <threadsafety static="true" instance="false" />
/// <remarks>
/// IEEE 802.3 CRC polynomial is used by default.
/// </remarks>
[Tester(
	"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"
)]
[ComVisible(false)]
public sealed class Crc32 : HashAlgorithm
{
	/// <summary>
	/// Reflected form of the IEEE 802.3 polynomial 0x04C11DB7, which matches the right-shifting
	/// table built below.
	/// </summary>
	public const uint DefaultPolynomial = 0xEDB88320;
	public const uint DefaultSeed = 0xffffffff;

	// The table is lazily calculated
	[CanBeNull]
	private static uint[]? _defaultTable;

	/// <summary>
	/// Running register carried between HashCore calls and reset to _seed by Initialize.
	/// </summary>
	private uint _crc;
	private readonly uint _seed;
	[NotNull]
	private readonly uint[] _table;

	/// <summary>
	/// Constructor.
	/// </summary>
	public Crc32()
		: this(InitializeTable(DefaultPolynomial), DefaultSeed)
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public Crc32(uint polynomial, uint seed)
		: this(InitializeTable(polynomial), seed)
	{
	}

	private Crc32([NotNull] uint[] table, uint seed)
	{
		_table = table;
		_seed = seed;
		// Sets _crc so a new instance can hash without an explicit Initialize call.
		Initialize();
	}

	/// <summary>
	/// Computes Cyclic Redundancy Checksum (CRC).
	/// </summary>
	/// <param name="buffer">Input byte buffer.</param>
	/// <returns>CRC</returns>
	public static uint Compute([NotNull] byte[] buffer)
	{
		Always.RequiresNotNull(buffer);
		Always.Requires(buffer.Length != 0, $"{nameof(buffer)}.{nameof(buffer.Length)}");

		// The final complement gives the standard CRC-32, e.g. 0xCBF43926 for ASCII "123456789".
		// Empty buffers are rejected.
		return ~CalculateCrc(InitializeTable(DefaultPolynomial), DefaultSeed, buffer, 0, buffer.Length);
	}

	/// <summary>
	/// Static Computation.
	/// </summary>
	/// <param name="buffer">buffer</param>
	/// <returns>Computed CRC</returns>
	public static uint Compute(uint seed, [NotNull] byte[] buffer)
	{
		Always.RequiresNotNull(buffer);
		Always.Requires(buffer.Length != 0, $"{nameof(buffer)}.{nameof(buffer.Length)}");

		return ~CalculateCrc(InitializeTable(DefaultPolynomial), seed, buffer, 0, buffer.Length);
	}

	/// <summary>
	/// Static Computation.
	/// </summary>
	/// <param name="buffer">buffer</param>
	/// <returns>Computed CRC</returns>
	public static uint Compute(uint polynomial, uint seed, [NotNull] byte[] buffer)
	{
		Always.RequiresNotNull(buffer);
		Always.Requires(buffer.Length != 0, $"{nameof(buffer)}.{nameof(buffer.Length)}");

		return ~CalculateCrc(InitializeTable(polynomial), seed, buffer, 0, buffer.Length);
	}

	/// <summary>
	/// Hash to CRC.
	/// </summary>
	/// <param name="hash">Hash byte array.</param>
	/// <returns>CRC</returns>
	public static uint HashToCrc([NotNull] byte[] hash)
	{
		Always.RequiresNotNull(hash);
		Always.Requires(hash.Length == 4, $"Hash code size must be {4} bytes long.");

		return ((uint)hash[0] << 24) | ((uint)hash[1] << 16) | ((uint)hash[2] << 8) | hash[3];
	}

	#region Private Methods

	[NotNull]
	private static uint[] InitializeTable(uint polynomial)
	{
		// Only the default table is cached. Concurrent first calls may each build one; the tables
		// are equal, so whichever is stored serves.
		if ((polynomial == DefaultPolynomial) && (_defaultTable is not null))
			return _defaultTable;

		var crc32Table = new uint[256];
		for (var i = 0; i < 256; i++)
		{
			var item = (uint)i;
			// Eight shifts handle one byte bit by bit; e.g. i = 128 shifts down to 1 after seven
			// steps and becomes 0xEDB88320 on the eighth.
			for (var j = 0; j < 8; j++)
			{
				if ((item & 1) == 1)
					item = (item >> 1) ^ polynomial;
				else
					item >>= 1;
			}
			crc32Table[i] = item;
		}

		if (polynomial == DefaultPolynomial)
			_defaultTable = crc32Table;

		return crc32Table;
	}

	private static uint CalculateCrc([NotNull] IList<uint> table, uint seed, [NotNull] IList<byte> buffer, int start,
		int size)
	{
		var crc = seed;

		for (var i = start; i < start + size; i++)
			unchecked
			{
				// The register's low byte XOR the input byte picks the table entry, and the
				// register moves right by one byte.
				crc = (crc >> 8) ^ table[(int)((buffer[i] ^ crc) & 0xff)];
			}

		return crc;
	}

	[NotNull]
	private static byte[] UInt32ToBigEndianBytes(uint x)
	{
		return
		[
			(byte)((x >> 24) & 0xff),
			(byte)((x >> 16) & 0xff),
			(byte)((x >> 8) & 0xff),
			(byte)(x & 0xff)
		];
	}

	#endregion

	/// <summary>
	/// Compute the CRC.
	/// </summary>
	/// <param name="buffer">Input byte buffer.</param>
	/// <returns>CRC</returns>
	public uint ComputeCrc([NotNull] byte[] buffer)
	{
		Always.RequiresNotNull(buffer);
		return HashToCrc(ComputeHash(buffer));
	}

	/// <summary>
	/// Compute the CRC.
	/// </summary>
	/// <param name="buffer">Input byte buffer.</param>
	/// <param name="offset">Start position inside the buffer.</param>
	/// <param name="count">Number of bytes to CRC.</param>
	/// <returns>CRC</returns>
	public uint ComputeCrc([NotNull] byte[] buffer, int offset, int count)
	{
		Always.RequiresNotNull(buffer);
		Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
		// Written as a subtraction so that offset + count cannot overflow int.
		Always.Requires(buffer.Length - count >= offset);
		Always.Requires(count <= buffer.Length);

		return HashToCrc(ComputeHash(buffer, offset, count));
	}

	/// <summary>
	/// Compute the CRC.
	/// </summary>
	/// <param name="inputStream">Input stream.</param>
	/// <returns>CRC</returns>
	public uint ComputeCrc([NotNull] Stream inputStream)
	{
		Always.RequiresNotNull(inputStream);
		return HashToCrc(ComputeHash(inputStream));
	}

	#region Implementation of HashAlgorithm

	public override int HashSize => 32;

	public override void Initialize()
	{
		_crc = _seed;
	}

	protected override void HashCore(byte[] array, int ibStart, int cbSize)
	{
		_crc = CalculateCrc(_table, _crc, array, ibStart, cbSize);
	}

	[NotNull]
	protected override byte[] HashFinal()
	{
		// Complemented like the static Compute result, then stored most significant byte first.
		var hashBuffer = UInt32ToBigEndianBytes(~_crc);
		HashValue = hashBuffer;
		return hashBuffer;
	}

	#endregion

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
