/*
 * Implements the AES counter-mode PubSub policies: HMAC-SHA256 signing with 32-byte signatures, a
 * 4-byte key nonce and 8-byte message nonces. Encryption and decryption share one function that
 * wraps the input stream in a read-mode CryptoStream. That stream's counter is built from the key
 * nonce and the message nonce. Keys are sized by the base class's factory and then filled with
 * random bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.SecurityPolicies
{
    internal class AesCtrSecurityPolicy : SecurityPolicy
    {
        public AesCtrSecurityPolicy([NotNull] string uriString, int signingKeySize, int encryptingKeySize)
        {
            EncryptingKeySize = encryptingKeySize;
            SigningKeySize = signingKeySize;
            UriString = uriString;
        }

        public override int EncryptingKeySize { get; }
        public override int KeyNonceSize => 4;
        public override int MessageNonceSize => 8;
        public override int SignatureSize => 32; // (bytes) 256 bits / 8 == 32 bytes
        public override int SigningKeySize { get; }
        public override string UriString { get; }

        public override Func<byte[]?> CreateCreateMessageNonceFunction()
        {
            var random = RandomNumberGenerator.Create();
            // Each returned function keeps its own counter, so two functions from separate calls
            // produce independent sequences.
            uint sequenceNumber = 0;
            return () =>
            {
                var randomPart = new byte[4];
                random.GetBytes(randomPart);

                // Layout is 4 random bytes followed by 4 counter bytes; e.g. the third call of a
                // function puts counter value 2 in the last 4 bytes.
                var result = new byte[8];
                Array.Copy(randomPart, result, 4);
                Array.Copy(BitConverterUtilities.GetBytes(sequenceNumber, true), 0, result, 4, 4);
                sequenceNumber++;
                return result;
            };
        }

        public override Func<byte[], Stream, Stream?> CreateDecryptingFunction(byte[] encryptingKey, byte[] keyNonce)
        {
            // Counter mode combines data with a keystream, so decrypting is the same transform as
            // encrypting.
            return CreateEncryptingFunction(encryptingKey, keyNonce);
        }

        public override Func<byte[], Stream, Stream?> CreateEncryptingFunction(byte[] encryptingKey, byte[] keyNonce)
        {
            return (messageNonce, stream) =>
            {
                var cipherMode = new AesCounterMode(keyNonce, messageNonce, 0);
                var encryptor = cipherMode.CreateDecryptor(encryptingKey, cipherMode.InitialCounter);
                // In read mode the data is transformed as the caller reads from the returned
                // stream, so callers read the result rather than write into it.
                return new CryptoStream(stream, encryptor, CryptoStreamMode.Read);
            };
        }

        public override Func<byte[]> CreateGenerateKeyFunction()
        {
            var generate = base.CreateGenerateKeyFunction();
            var random = RandomNumberGenerator.Create();
            return () =>
            {
                // The base function supplies an array of KeySize bytes, and all of it (signing
                // key, encrypting key and key nonce) is then overwritten with random bytes, e.g.
                // 32 + 16 + 4 = 52 bytes for the 128-bit policy.
                var key = generate();
                random.GetBytes(key);
                return key;
            };
        }

        public override Func<Stream, byte[]> CreateSigningFunction(byte[] signingKey)
        {
            // One HMACSHA256 instance is created per signing key and reused by every call of the
            // returned function.
            var hmacSha256 = new HMACSHA256(signingKey);
            return stream => hmacSha256.ComputeHash(stream);
        }
    }
}
