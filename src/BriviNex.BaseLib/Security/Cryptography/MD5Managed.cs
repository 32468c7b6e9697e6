using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography
{
	/// <summary>
	/// The MD5 hash algorithm, computed by the MD5 implementation of the platform.
	/// </summary>
	[ComVisible(false)]
	public sealed class MD5Managed : MD5
	{
		/// <summary>
		/// Initializes the hash algorithm.
		/// </summary>
		public override void Initialize()
		{
			_md5.Initialize();
		}

		/// <summary>
		/// Routes data written to the object into the hash algorithm.
		/// </summary>
		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			_md5.TransformBlock(array, ibStart, cbSize, null, 0);
		}

		/// <summary>
		/// Finalizes the hash computation, and returns the hash value.
		/// </summary>
		protected override byte[] HashFinal()
		{
			_md5.TransformFinalBlock(EmptyArray, 0, 0);
			byte[] hash = _md5.Hash;
			_md5.Initialize();
			return hash;
		}

		/// <summary>
		/// Releases the platform hash algorithm.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_md5.Dispose();
			base.Dispose(disposing);
		}

		[NotNull]
		private static readonly byte[] EmptyArray = new byte[0];

		[NotNull]
		private readonly MD5 _md5 = MD5.Create();
	}
}
