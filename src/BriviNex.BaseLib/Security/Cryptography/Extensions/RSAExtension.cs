using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.Extensions
{
    /// <summary>
    ///   Provides extensions for <see cref="RSA">RSA</see>.
    /// </summary>
    [ComVisible(false)]
    public static class RSAExtension
    {
        /// <summary>
        ///   Imports the public/private keypair from a PKCS#1 RSAPrivateKey structure (ASN.1 DER encoding), replacing the
        ///   keys of the current instance.
        /// </summary>
        /// <param name="rsa">The RSA instance.</param>
        /// <param name="source">The bytes of the RSAPrivateKey structure.</param>
        /// <param name="bytesRead">The number of bytes the structure takes up; 0 on failure.</param>
        /// <returns><c>null</c> on success; otherwise the exception that tells why the import has failed.</returns>
        [CanBeNull]
        public static Exception TryImportRSAPrivateKey([NotNull] this RSA rsa, [NotNull] byte[] source, out int bytesRead)
        {
            Always.RequiresNotNull(rsa, nameof(rsa));
            Always.RequiresNotNull(source, nameof(source));

            bytesRead = 0;
            try
            {
                int position = 0;
                int end = ReadHeader(source, ref position, 0x30) + position;
                // version (0 for two-prime keys), then the eight integers of the key
                ReadInteger(source, ref position, end);
                byte[] modulus = ReadInteger(source, ref position, end);
                byte[] exponent = ReadInteger(source, ref position, end);
                byte[] d = ReadInteger(source, ref position, end);
                byte[] p = ReadInteger(source, ref position, end);
                byte[] q = ReadInteger(source, ref position, end);
                byte[] dp = ReadInteger(source, ref position, end);
                byte[] dq = ReadInteger(source, ref position, end);
                byte[] inverseQ = ReadInteger(source, ref position, end);

                // RSAParameters wants the private values at the full (or half) length of the modulus.
                int halfLength = (modulus.Length + 1) / 2;
                rsa.ImportParameters(new RSAParameters
                {
                    Modulus = modulus,
                    Exponent = exponent,
                    D = PadLeft(d, modulus.Length),
                    P = PadLeft(p, halfLength),
                    Q = PadLeft(q, halfLength),
                    DP = PadLeft(dp, halfLength),
                    DQ = PadLeft(dq, halfLength),
                    InverseQ = PadLeft(inverseQ, halfLength),
                });
                bytesRead = end;
                return null;
            }
            catch (CryptographicException exception)
            {
                return exception;
            }
        }

        private static int ReadHeader([NotNull] byte[] data, ref int position, byte tag)
        {
            if (position >= data.Length || data[position] != tag)
                throw new CryptographicException($"ASN.1 tag 0x{tag:X2} expected at position {position} of the RSAPrivateKey structure.");
            position++;
            if (position >= data.Length)
                throw new CryptographicException("The RSAPrivateKey structure is truncated.");
            int length = data[position++];
            if (length >= 0x80)
            {
                int count = length & 0x7F;
                if (count == 0 || count > 4 || position + count > data.Length)
                    throw new CryptographicException("Invalid ASN.1 length in the RSAPrivateKey structure.");
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[position++];
            }
            if (length < 0 || position + length > data.Length)
                throw new CryptographicException("The RSAPrivateKey structure is truncated.");
            return length;
        }

        [NotNull]
        private static byte[] ReadInteger([NotNull] byte[] data, ref int position, int end)
        {
            int length = ReadHeader(data, ref position, 0x02);
            if (position + length > end)
                throw new CryptographicException("An integer runs past the end of the RSAPrivateKey structure.");
            int start = position;
            position += length;
            // The sign byte of a positive integer is not part of the value.
            while (length > 1 && data[start] == 0)
            {
                start++;
                length--;
            }
            var value = new byte[length];
            Array.Copy(data, start, value, 0, length);
            return value;
        }

        [NotNull]
        private static byte[] PadLeft([NotNull] byte[] value, int length)
        {
            if (value.Length >= length)
                return value;
            var result = new byte[length];
            Array.Copy(value, 0, result, length - value.Length, value.Length);
            return result;
        }
    }
}
