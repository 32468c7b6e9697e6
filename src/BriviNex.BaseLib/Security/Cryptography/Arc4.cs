using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography
{
	/// <summary>
	/// A symmetric algorithm compatible with the one found in RSA RC4.
	/// </summary>
	/// ================================================================================
	/// <seealso cref="SymmetricAlgorithm"/>
	/// <seealso href="http://www.netsw.org/crypto/encrypt/rc4above.html"/>
	/// <seealso href="http://en.wikipedia.org/wiki/RC4"/>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class Arc4: SymmetricAlgorithm
	{
	#region Overrides of SymmetricAlgorithm

		/// <summary>
		/// Cannot be implemented in this algorithm.
		/// </summary>
		/// ========================================
		/// <returns>Cannot be implemented in this algorithm.</returns>
		/// <exception cref="InvalidOperationException">The algorithm cannot be used to create an encryptor.</exception>
		public override ICryptoTransform CreateEncryptor()
		{
			// The parameterless overloads would need Key and IV state that this class does not
			// keep, so they always throw.
			throw new InvalidOperationException("The encryptor must be given an initialization vector and a key.")
				.SetErrorId("BriviNex.{71F39D77}");
		}

		/// <summary>
		/// Cannot be implemented in this algorithm.
		/// </summary>
		/// ========================================
		/// <returns>Cannot be implemented in this algorithm.</returns>
		/// <exception cref="InvalidOperationException">The algorithm cannot be used to create a decryptor.</exception>
		public override ICryptoTransform CreateDecryptor()
		{
			// Same reason as CreateEncryptor: only the overload taking an explicit key and IV
			// works.
			throw new InvalidOperationException("The decryptor must be given an initialization vector and a key.")
				.SetErrorId("BriviNex.{0EE9CE9F}");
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
			// Both key and IV are handed to the transform; there is no length check at this point.
			Always.RequiresNotNull(rgbKey, nameof(rgbKey));
			Always.RequiresNotNull(rgbIV, nameof(rgbIV));

			// A fresh transform per call, so each one starts its own keystream from the key and
			// IV.
			return new Arc4Transform(rgbKey, rgbIV);
		}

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
			Always.RequiresNotNull(rgbKey, nameof(rgbKey));
			Always.RequiresNotNull(rgbIV, nameof(rgbIV));

			// Stream cipher: encryptor and decryptor are the same transform, since XOR with the
			// keystream is its own inverse.
			return new Arc4Transform(rgbKey, rgbIV);
		}

		/// <summary>
		/// Cannot be implemented deterministically.
		/// </summary>
		/// =======================================
		/// <exception cref="InvalidOperationException">The algorithm cannot be used to create an initialization vector.</exception>
		public override void GenerateIV()
		{
			// No IV is ever generated; the caller must supply one to the overload that takes it.
			throw new InvalidOperationException("The cryptor must be given an initialization vector.").SetErrorId("BriviNex.{8359F995}");
		}

		/// <summary>
		/// Cannot be implemented deterministically.
		/// </summary>
		/// =======================================
		/// <exception cref="InvalidOperationException">The algorithm cannot be used to create a key.</exception>
		public override void GenerateKey()
		{
			// No key is ever generated; the caller must supply one to the overload that takes it.
			throw new InvalidOperationException("The cryptor must be given a key.").SetErrorId("BriviNex.{899DF151}");
		}
	#endregion
	}
}
