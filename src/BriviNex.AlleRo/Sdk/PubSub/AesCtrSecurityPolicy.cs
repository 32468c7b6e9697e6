using System;
using System.IO;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// AES/CTR security policy.
    /// </summary>
    /// <remarks>
    /// Note that this is not yet a complete security policy implementation. It is currently primarily used to obtain
    /// parameters such as the URI of the security policy or key sizes.
    /// </remarks>
    internal class AesCtrSecurityPolicy : BaseLib.Security.KeyManagement.Internal.SecurityPolicy
    {
        /// <summary>
        /// Creates and initializes the instance.
        /// </summary>
        /// <param name="uriString"></param>
        /// <param name="signingKeySize"></param>
        /// <param name="encryptingKeySize"></param>
        /// <param name="blockCounterInitialValue"></param>
        public AesCtrSecurityPolicy([NotNull] string uriString, int signingKeySize, int encryptingKeySize,
            long blockCounterInitialValue = 1L)
        {
            BlockCounterInitialValue = blockCounterInitialValue;
            EncryptingKeySize = encryptingKeySize;
            SigningKeySize = signingKeySize;
            UriString = uriString;
        }

        /// <summary>
        /// Gets block counter initial value configured for CTR operations.
        /// </summary>
        public long BlockCounterInitialValue { get; }

        /// <summary>
        /// Gets encrypting key size (in bytes).
        /// </summary>
        public override int EncryptingKeySize { get; }

        /// <summary>
        /// Gets size (in bytes) of the nonce to be passed to encryption operations.
        /// </summary>
        /// <remarks>
        /// This is also the size of the nonce to which the nonces returned from
        /// <see cref="CreateMessageNonceSequence"/> correspond.
        /// </remarks>
        public override int KeyNonceSize => 4;

        /// <summary>
        /// Gets size (in bytes) of the nonce passed to encryption operations.
        /// </summary>
        public override int MessageNonceSize => 8;

        /// <summary>
        /// Gets a value specifying the size (in bytes) of a signature.
        /// </summary>
        public override int SignatureSize => 32;

        /// <summary>
        /// Gets signing key size.
        /// </summary>
        public override int SigningKeySize { get; }

        /// <summary>
        /// Gets a value specifying the URI of the security policy.
        /// </summary>
        /// <returns>
        /// A value specifying the URI of the security policy.
        /// </returns>
        public override string UriString { get; }

        /// <summary>
        /// Obtains the function used to decrypt provided message nonce, key nonce, and input stream for an
        /// encryption.
        /// </summary>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        /// <returns>A function that performs the deciphering for given message nonce and input stream.</returns>
        /// <exception cref="OperationFailedException">The function is not available or there was a failure.</exception>
        /// <seealso cref="CreateMessageNonceSequence" />
        public override System.Func<byte[], Stream, Stream> CreateDecryptingFunction(
            byte[] encryptingKey, byte[] keyNonce)
        {
            // For AES/CTR, encryption and decryption are the same thing
            return CreateEncryptingFunction(encryptingKey, keyNonce);
        }

        /// <summary>
        /// Obtains the function used to encrypt provided message nonce, key nonce, and input stream for an
        /// encryption.
        /// </summary>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        /// <returns>A function that performs the ciphering for given message nonce and input stream.</returns>
        /// <exception cref="OperationFailedException">The function is not available or there was a failure.</exception>
        /// <seealso cref="CreateMessageNonceSequence" />
        public override System.Func<byte[], Stream, Stream> CreateEncryptingFunction(
            byte[] encryptingKey, byte[] keyNonce)
        {
            return (messageNonce, stream) =>
            {
                var aesCounterMode = new AesCounterMode(keyNonce, messageNonce, (uint)BlockCounterInitialValue);
                var cryptoTransform = aesCounterMode.CreateEncryptor(encryptingKey, aesCounterMode.InitialCounter);
                return new CryptoStream(stream, cryptoTransform, CryptoStreamMode.Read);
            };
        }

        /// <summary>
        /// Obtains the function used to generate a new signing and encrypting keys.
        /// </summary>
        /// <returns>
        /// A function that returns newly-generated encrypting key, keynonce, and signing key.
        /// </returns>
        /// <exception cref="OperationFailedException">The function is not available or there was a failure.</exception>
        public override System.Func<byte[]> CreateGenerateKeyFunction()
        {
            var generate = base.CreateGenerateKeyFunction();
            var random = RandomNumberGenerator.Create();
            return () =>
            {
                var key = generate();
                random.GetBytes(key);
                return key;
            };
        }

        /// <summary>
        /// Creates a sequence of message nonces for encryptions.
        /// </summary>
        /// <returns>A (potentially infinite) enumerable that returns message nonces for encryptions.</returns>
        /// <exception cref="OperationFailedException">The function is not available or there was a failure.</exception>
        public override System.Collections.Generic.IEnumerable<byte[]> CreateMessageNonceSequence()
        {
            var random = RandomNumberGenerator.Create();

            // Sequence number always starts with 1
            var sequenceNumber = 1u;

            while (true)
            {
                // Note, the logic has to follow the ref. implementation, else things don't work
                var keyNonce = new byte[KeyNonceSize];
                random.GetBytes(keyNonce);
                var messageNonce = new byte[MessageNonceSize];
                // The remaining 4 bytes are a sequence number for this Key
                Array.Copy(keyNonce, messageNonce, KeyNonceSize);
                Array.Copy(BaseLib.Utilities.Internal.BitConverterUtilities.GetBytes(sequenceNumber, true), 0,
                    messageNonce, KeyNonceSize, KeyNonceSize);
                sequenceNumber++;
                yield return messageNonce;
            }

            // ReSharper disable once IteratorNeverReturns
        }

        /// <summary>
        /// Obtains the function used to sign provided message signing key and and input stream.
        /// </summary>
        /// <param name="signingKey">Signing key.</param>
        /// <returns>A function that performs the signing for a stream.</returns>
        /// <exception cref="OperationFailedException">The function is not available or there was a failure.</exception>
        public override System.Func<Stream, byte[]> CreateSigningFunction(byte[] signingKey)
        {
            return stream =>
            {
                var hmac = new HMACSHA256(signingKey);
                return hmac.ComputeHash(stream);
            };
        }

        /// <summary>
        /// PubSub-Aes128-CTR security policy.
        /// </summary>
        [NotNull]
        public static readonly AesCtrSecurityPolicy Aes128Ctr = new AesCtrSecurityPolicy(
            "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes128-CTR",
            signingKeySize: 32,
            encryptingKeySize: 16
        );

        /// <summary>
        /// PubSub-Aes256-CTR security policy.
        /// </summary>
        [NotNull]
        public static readonly AesCtrSecurityPolicy Aes256Ctr = new AesCtrSecurityPolicy(
            "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes256-CTR",
            signingKeySize: 32,
            encryptingKeySize: 32
        );

        /// <summary>
        /// PubSub-Aes128-CTR-0 security policy, using 0 as initial value for the AES/CTR counter.
        /// </summary>
        /// <remarks>
        /// This is security policy is not in the UA specification. Use only when you need to interoperate with
        /// existing legacy implementations that do not meet the specification in this regard.
        /// </remarks>
        [NotNull]
        internal static readonly AesCtrSecurityPolicy Aes128Ctr0 = new AesCtrSecurityPolicy(
            "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes128-CTR-0",
            signingKeySize: 32,
            encryptingKeySize: 16,
            blockCounterInitialValue: 0
        );

        /// <summary>
        /// PubSub-Aes256-CTR-0 security policy, using 0 as initial value for the AES/CTR counter.
        /// </summary>
        /// <remarks>
        /// This is security policy is not in the UA specification. Use only when you need to interoperate with
        /// existing legacy implementations that do not meet the specification in this regard.
        /// </remarks>
        [NotNull]
        internal static readonly AesCtrSecurityPolicy Aes256Ctr0 = new AesCtrSecurityPolicy(
            "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes256-CTR-0",
            signingKeySize: 32,
            encryptingKeySize: 32,
            blockCounterInitialValue: 0
        );

    }
}
