using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography
{

#region Public Types

/// <summary>
/// Implements the CRC32 checksumming algorithm.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
 + " PublicKeyToken=6faddca41dacb409")]
public sealed partial class Crc32 : HashAlgorithm
{

#region Private Fields

    /// <summary>
    /// Reflected form of the CRC-32 polynomial, used with the right-shifting table loop in
    /// CalculateCrc.
    /// </summary>
    public const uint DefaultPolynomial = 0xedb88320;
    /// <summary>
    /// Starting register value; Initialize copies it into _crc before each new hash.
    /// </summary>
    public const uint DefaultSeed = 0xffffffff;

    // An array of static uint's that make up a pre-calculated table
    // for the default polynomial.
    // We use lazy initialization, so that this table is only calculated on
    // demand. Note that the access to the _defaultTable is not thread-safe.
    [CanBeNull]
    private static uint[] _defaultTable;

    // Computed result of the last CRC calculation performed by this instance.
    private uint _crc;

    // The seed the CRC calculations are based upon.
    private readonly uint _seed;

    // Working table for the CRC calculations.
    [NotNull]
    private readonly uint[] _table;

#endregion

#region Initialization

    /// <summary>
    /// Initializes an instance of the <see cref="Crc32"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public Crc32()
    :
        this(InitializeTable(DefaultPolynomial), DefaultSeed)
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="Crc32"/> class.
    /// </summary>
    /// <param name="polynomial">
    /// The polynomial for the CRC calculations.
    /// </param>
    /// <param name="seed">The seed for creating Cyclic Redundancy Check's.</param>
    /// <remarks>
    /// The specific polynomial 0x04c11db7 identifies the standard Ethernet, IEEE 802.3, polynomial.
    /// The constructor creates an array of 256 seed values that aid in the computation in a
    /// reasonably quick manner.
    /// </remarks>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public Crc32(uint polynomial, uint seed)
    :
        this(InitializeTable(polynomial), seed)
    {
    }

    /// <summary>
    /// All public constructors build or fetch the table first and pass it in, so _table is never
    /// null once construction ends.
    /// </summary>
    private Crc32([NotNull] uint[] table, uint seed)
    {
        ContractUtils.RequiresNotNull(table, nameof(table));

        _table = table;
        _seed = seed;

        // Resets the running value to the seed, so a fresh instance and a reused one both start
        // from the same state.
        Initialize();
    }

#endregion

#region Public Methods

    /// <summary>
    /// Computes the Cyclic Redundancy Check (CRC) value of the specified buffer, using the default polynomial and seed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute([NotNull] byte[] buffer)
    {
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));
        // Both sides of the condition cover every length, so this check never fails.
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>) buffer).Count);
        // An empty buffer is rejected, so a zero-length input never reaches the hash.
        Contract.Requires<ArgumentException>(0 < ((ICollection<byte>) buffer).Count);

        // The default overloads only forward, so all three static Compute methods share one code
        // path.
        return Compute(DefaultPolynomial, DefaultSeed, buffer);
    }

    /// <summary>
    /// Computes the Cyclic Redundancy Check (CRC) value of the specified buffer, using the default polynomial and the specified seed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute(uint seed, [NotNull] byte[] buffer)
    {
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>) buffer).Count);
        Contract.Requires<ArgumentException>(0 < ((ICollection<byte>) buffer).Count);

        return Compute(DefaultPolynomial, seed, buffer);
    }

    /// <summary>
    /// Computes the Cyclic Redundancy Check (CRC) value of the specified buffer, using the specified polynomial and seed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute(uint polynomial, uint seed, [NotNull] byte[] buffer)
    {
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>) buffer).Count);
        Contract.Requires<ArgumentException>(0 < ((ICollection<byte>) buffer).Count);

        // Each call builds its own instance, so the static helpers share no running state between
        // calls.
        Crc32 algorithm = new Crc32(polynomial, seed);
        // ComputeCrc returns the register as a number, so no byte order is involved.
        return algorithm.ComputeCrc(buffer);
    }

    /// <summary>
    /// Converts a 32-bit binary array hash code to an <see cref="System.UInt32"/>.
    /// </summary>
    /// <param name="hash">A 4-byte little-endian encoded hash code.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public static uint HashToCrc([NotNull] byte[] hash)
    {
        ContractUtils.RequiresNotNull(hash, nameof(hash));
        Contract.Requires<ArgumentException>(hash.Length == 4, "Hash code size must be 4 bytes long.");

        return BitConverter.ToUInt32(hash, 0);
    }

#endregion

#region Private Methods

    [ContractVerification(false)]
    [NotNull]
    private static uint[] InitializeTable(uint polynomial)
    {
        // The contract promises a non-null table for every polynomial.
        ContractUtils.EnsuresNotNullResult<uint[]>();

        // Only the default polynomial's table is cached; any other polynomial gets a fresh
        // 256-entry table on every call.
        if (polynomial == DefaultPolynomial)
        {
            // Two threads can both see null here and each compute the table; the last write wins,
            // and both tables hold the same values.
            if (_defaultTable == null)
            {
                _defaultTable = CalculateTable(polynomial);
            }

            return _defaultTable;
        }

        return CalculateTable(polynomial);
    }

    private static uint CalculateCrc([NotNull] IList<uint> table, uint seed, [NotNull] IList<byte> buffer, int start, int size)
    {
        ContractUtils.RequiresNotNull(table, nameof(table));
        // The index expression below is a byte, 0 to 255, so the table must hold exactly 256
        // entries.
        Contract.Requires<ArgumentException>(table.Count == 256);
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));
        // start must not be negative unless start is at least size.
        Contract.Requires<ArgumentException>(start >= size || 0 <= start);
        Contract.Requires<ArgumentException>(start < buffer.Count);
        Contract.Requires<ArgumentException>(size <= buffer.Count);

        uint crc = seed;
        // Processes bytes from start up to start + size, exclusive; with size 0 the seed comes
        // back unchanged.
        for (int i = start; i < start + size; i++)
        {
            // Low byte of the register XOR the input byte picks the entry; e.g. crc 0x...12 with
            // input 0x34 reads table[0x26], and the register shifts right 8 bits.
            crc = unchecked((crc >> 8) ^ table[((byte) crc) ^ buffer[i]]);
        }
        return crc;
    }

    [NotNull]
    private static byte[] UInt32ToBigEndianBytes(uint x)
    {
        ContractUtils.EnsuresNotNullResult<byte[]>();

        // Most significant byte first: 0x12345678 becomes 12 34 56 78.
        return new byte[]
        {
            (byte)((x >> 24) & 0xFF),
            (byte)((x >> 16) & 0xFF),
            (byte)((x >>  8) & 0xFF),
            (byte)(x & 0xFF)
        };
    }

#endregion

#region Public Methods

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public uint ComputeCrc([NotNull] byte[] buffer)
    {
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));

        // Subtracting from 0xffffffff equals a bitwise NOT, e.g. 0xffffffff - 0x0000000f =
        // 0xfffffff0. _crc is read but not updated, so repeated calls give the same result.
        return unchecked(0xffffffff - CalculateCrc(_table, _crc, buffer, 0, buffer.Length));
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public uint ComputeCrc([NotNull] byte[] buffer, int offset, int count)
    {
        ContractUtils.RequiresNotNull(buffer, nameof(buffer));
        Contract.Requires<ArgumentOutOfRangeException>(offset >= 0);
        Contract.Requires<ArgumentOutOfRangeException>(count >= 0);
        // Written as a subtraction, so offset + count cannot overflow int while checking that the
        // range fits the buffer.
        Contract.Requires<ArgumentException>(buffer.Length - count >= offset);
        Contract.Requires<ArgumentException>(count <= buffer.Length);

        return unchecked(0xffffffff - CalculateCrc(_table, _crc, buffer, offset, count));
    }

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public uint ComputeCrc([NotNull] Stream inputStream)
    {
        ContractUtils.RequiresNotNull(inputStream, nameof(inputStream));

        // Goes through HashAlgorithm, so _crc is updated; HashFinal's bytes are read high byte
        // first.
        byte[] byteArray = ComputeHash(inputStream);
        return unchecked((uint) ((byteArray[0] << 24) | (byteArray[1] << 16) | (byteArray[2] << 8) | byteArray[3]));
    }

#endregion

#region Overridden Properties

    public override int HashSize
    {
        // Four bytes, matching the array HashFinal returns and the length HashToCrc requires.
        get {return 32;}
    }

#endregion

#region Overridden Methods

    public override void Initialize()
    {
        _crc = _seed;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    protected override void HashCore(byte[] array, int ibStart, int cbSize)
    {
        NoContract.RequiresNotNull(array, nameof(array));

        // Carries the register across chunks, so feeding data in several blocks gives the same
        // value as one block.
        _crc = CalculateCrc(_table, _crc, array, ibStart, cbSize);
    }

    [NotNull]
    protected override byte[] HashFinal()
    {
        ContractUtils.EnsuresNotNullResult<byte[]>();

        // The register is inverted here, as in ComputeCrc.
        return UInt32ToBigEndianBytes(~_crc);
    }

#endregion

#region Contract Invariants

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_table != null);
    }

#endregion

}

#endregion

}
