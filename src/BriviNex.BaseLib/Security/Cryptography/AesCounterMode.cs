using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Security.Cryptography
{
	/// <summary>
	/// An algorithm encapsulating the Advanced Encryption Standard Counter mode.
	/// </summary>
	[ComVisible(false)]
	public class AesCounterMode: SymmetricAlgorithm
	{
	#region Private Fields

		/// <summary>
		/// The <see cref="SymmetricAlgorithm.Mode"/> should be <see cref="CipherMode.ECB"/>,
		/// others are not supported by the algorithm.
		/// (Message patterns section in _Core specification.)
		/// The <see cref="SymmetricAlgorithm.Padding"/> should be <see cref="PaddingMode.None"/>,
		/// others are not supported by the algorithm.
		/// (Message Security Protocols section in Part 4 specification.)
		/// </summary>
		[CanBeNull]
		private Aes _aes;

	#endregion

	#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="AesCounterMode"/> class.
		/// </summary>
		/// <param name="nonce">The 4-byte nonce; it must not be <c>null</c>.</param>
		/// <param name="iv">The 8-byte IV; it must not be <c>null</c>.</param>
		public AesCounterMode([NotNull] byte[] nonce, [NotNull] byte[] iv)
			: this(Always.PassThroughNonNull(nonce, nameof(nonce)), Always.PassThroughNonNull(iv, nameof(iv)), 1u)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AesCounterMode"/> class.
		/// </summary>
		/// <param name="nonce">The 4-byte nonce; it must not be <c>null</c>.</param>
		/// <param name="iv">The 8-byte IV; it must not be <c>null</c>.</param>
		/// <param name="value">The integer value of the counter.</param>
		public AesCounterMode([NotNull] byte[] nonce, [NotNull] byte[] iv, uint value)
			: this(Always.PassThroughNonNull(nonce, nameof(nonce))
				.Concat(Always.PassThroughNonNull(iv, nameof(iv)).Concat(BitConverterUtilities.GetBytes(value, false))).ToArray())
		{
			// Checked after the chained constructor has run, so a wrong length still produces a
			// 16-byte array there only when the sum happens to be 16; these checks reject the
			// split nonce and IV sizes directly.
			Always.Requires(nonce.Length == 4, "nonce.Length");
			// Counter block layout is 4-byte nonce, 8-byte IV, 4-byte counter: 4 + 8 + 4 = 16, one
			// AES block.
			Always.Requires(iv.Length == 8, "iv.Length");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AesCounterMode"/> class.
		/// </summary>
		/// ----------------------------------------------------------------------
		/// <param name="initialCounter">The initial value of counter; must not be null. Must have the size of 16 bytes.</param>
		public AesCounterMode([NotNull] byte[] initialCounter)
		{
			// The counter block must be exactly one AES block of 16 bytes.
			Always.RequiresNotNull(initialCounter, nameof(initialCounter));
			Always.Requires(initialCounter.Length == 16, "initialCounter.Length");
			// ECB with no padding turns AES into a raw block function; the counter transform
			// encrypts each counter block with it to build the keystream.
			_aes = Aes.Create("AesManaged");
			_aes.Mode = CipherMode.ECB;
			_aes.Padding = PaddingMode.None;
			// The array is kept by reference, so a caller who changes it afterwards changes the
			// counter later transforms start from.
			InitialCounter = initialCounter;
		}

	#endregion

	#region Public Properties

		/// <summary>
		/// Gets the initial value of the counter.
		/// </summary>
		/// ===========================================================================
		/// <value>The initial value of the counter.</value>
		[NotNull]
		public byte[] InitialCounter
		{
			// Read-only after construction; every encryptor and decryptor starts from this same
			// value.
			get;
		}

	#endregion

	#region Overridden Members of SymmetricAlgorithm

		/// <summary>
		/// Creates a symmetric encryptor object using the current <b>Key</b> property
		/// and initialization vector (<paramref name="rgbIV"/>).
		/// </summary>
		/// ============================================================================
		/// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
		/// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
		/// <returns>A symmetric encryptor object.</returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="rgbKey"/> is <see langword="null"/> or
		/// <paramref name="rgbIV"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ObjectDisposedException">The current algorithm is disposed.</exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(ObjectDisposedException))]
		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			// rgbIV must be non-null but is not used; the counter comes from InitialCounter.
			Always.RequiresNotNull(rgbKey, nameof(rgbKey));
			Always.RequiresNotNull(rgbIV, nameof(rgbIV));

			// Read once into a local so a concurrent Dispose cannot null the field between the
			// check and its use.
			var aes = _aes;
			if (aes is null)
				throw new ObjectDisposedException(GetType().FullName);
			// Encryption and decryption build the same transform, because counter mode XORs a
			// keystream in both directions.
			return new CounterModeTransform(aes, rgbKey, InitialCounter);
		}

		/// <summary>
		/// Creates a symmetric decryptor object using the current <b>Key</b> property
		/// and initialization vector (<paramref name="rgbIV"/>).
		/// </summary>
		/// ============================================================================
		/// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
		/// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
		/// <returns>A symmetric decryptor object.</returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="rgbKey"/> is <see langword="null"/> or
		/// <paramref name="rgbIV"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ObjectDisposedException">The current algorithm is disposed.</exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(ObjectDisposedException))]
		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			Always.RequiresNotNull(rgbKey, nameof(rgbKey));
			Always.RequiresNotNull(rgbIV, nameof(rgbIV));

			// Same local-copy pattern as in CreateEncryptor.
			var aes = _aes;
			if (aes is null)
				throw new ObjectDisposedException(GetType().FullName);
			// Identical to the encryptor: XOR with the keystream undoes itself.
			return new CounterModeTransform(aes, rgbKey, InitialCounter);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="SymmetricAlgorithm"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The inner Aes is disposed after the base, and the field is cleared so later calls
			// report ObjectDisposedException.
			base.Dispose(disposing);

			var aes = _aes;
			// A second Dispose finds null and returns, so disposing twice is harmless.
			if (aes is null)
				return;
			aes.Dispose();
			_aes = null;
		}

		/// <summary>
		/// Generates a random key to be used for the algorithm.
		/// </summary>
		/// ===============================================================
		/// <exception cref="ObjectDisposedException">The current algorithm is disposed.</exception>
		[Throws(typeof(ObjectDisposedException))]
		public override void GenerateKey()
		{
			var aes = _aes;
			if (aes is null)
				throw new ObjectDisposedException(GetType().FullName);
			// The key is generated on the inner Aes instance and copied to the base key field.
			aes.GenerateKey();
			KeyValue = aes.Key;
		}

		/// <summary>
		/// Generates a random initialization vector to be used for the algorithm.
		/// </summary>
		/// ====================================================================
		/// <exception cref="ObjectDisposedException">The current algorithm is disposed.</exception>
		[Throws(typeof(ObjectDisposedException))]
		public override void GenerateIV()
		{
			var aes = _aes;
			if (aes is null)
				throw new ObjectDisposedException(GetType().FullName);
			// The IV is not used by the transforms; it is generated on the inner Aes instance and copied
			// to the base IV field, so the base IV getter does not dereference null.
			aes.GenerateIV();
			IVValue = aes.IV;
		}

	#endregion
	}
}
