/*
 * Base for PubSub security policies: it gives the sizes of the key components and produces the
 * functions used to sign, encrypt, decrypt and create nonces and keys. By default every size is 0,
 * and the signing, encrypting, decrypting and encrypted-size functions are null, so a subclass
 * overrides only what it supports. A full key is the signing key, the encrypting key and the key
 * nonce, one after another; ConstructKey builds it and DeconstructKey splits it using the same
 * offsets.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Portable;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.SecurityPolicies
{
    internal abstract class SecurityPolicy
    {
        [NotNull]
        public abstract string UriString { get; }

        public virtual int EncryptingKeySize => 0;
        public virtual int KeyNonceSize => 0;

        /// <summary>
        /// E.g. a policy with sizes 32, 16 and 4 has a 52-byte key.
        /// </summary>
        public int KeySize => SigningKeySize + EncryptingKeySize + KeyNonceSize;

        public virtual int MessageNonceSize => 0;
        public virtual int SignatureSize { [Pure] get => 0; }
        public virtual int SigningKeySize => 0;

        [NotNull]
        public virtual byte[] ConstructKey([NotNull] byte[] signingKey, [NotNull] byte[] encryptingKey,
            [NotNull] byte[] keyNonce)
        {
            // The signing key sits at 0, the encrypting key after it and the key nonce last; e.g.
            // with sizes 32, 16 and 4, the encrypting key starts at 32 and the nonce at 48.
            var signingKeyOffset = SigningKeySize;
            var encryptingKeyOffset = signingKeyOffset + EncryptingKeySize;

            var key = new byte[KeySize];
            // Each source array must hold at least its configured size or Array.Copy throws;
            // longer arrays contribute only their first bytes.
            Array.Copy(signingKey, 0, key, 0, SigningKeySize);
            Array.Copy(encryptingKey, 0, key, signingKeyOffset, EncryptingKeySize);
            Array.Copy(keyNonce, 0, key, encryptingKeyOffset, KeyNonceSize);
            return key;
        }

        [CanBeNull]
        public virtual Func<byte[], Stream, Stream?>? CreateDecryptingFunction([NotNull] byte[] encryptingKey,
            [NotNull] byte[] keyNonce)
        {
            return null;
        }

        [CanBeNull]
        public virtual Func<long, long>? ComputeEncryptedSizeFunction()
        {
            return null;
        }

        [NotNull]
        public virtual Func<byte[]?> CreateCreateMessageNonceFunction()
        {
            // Creates a new array of MessageNonceSize bytes on each call, which is empty when that
            // size is 0.
            return () => new byte[MessageNonceSize];
        }

        [NotNull]
        public virtual Func<byte[]> CreateGenerateKeyFunction()
        {
            // This array only fixes the length; the AES-CTR policy fills it with random bytes.
            return () => new byte[KeySize];
        }

        [CanBeNull]
        public virtual Func<byte[], Stream, Stream?>? CreateEncryptingFunction([NotNull] byte[] encryptingKey,
            [NotNull] byte[] keyNonce)
        {
            return null;
        }

        [CanBeNull]
        public virtual Func<Stream, byte[]?>? CreateSigningFunction([NotNull] byte[] signingKey)
        {
            return null;
        }

        [CanBeNull]
        public virtual Exception? DeconstructKey([NotNull] byte[] key, [CanBeNull] out byte[]? signingKey,
            [CanBeNull] out byte[]? encryptingKey, [CanBeNull] out byte[]? keyNonce)
        {
            // The outputs stay null whenever an exception is returned.
            signingKey = null;
            encryptingKey = null;
            keyNonce = null;

            var signingKeyOffset = SigningKeySize;
            var encryptingKeyOffset = signingKeyOffset + EncryptingKeySize;
            var keyNonceOffset = encryptingKeyOffset + KeyNonceSize;

            // Only a key that is too short is rejected, and trailing extra bytes are ignored; e.g.
            // with sizes 32, 16 and 4, a 50-byte key fails because it needs 52.
            if (keyNonceOffset > key.Length)
                return new CustomException(
                    $"The key size is {key.Length} bytes, which is shorter than {keyNonceOffset} bytes required by the security policy \"{UriString}\".");

            signingKey = new byte[SigningKeySize];
            encryptingKey = new byte[EncryptingKeySize];
            keyNonce = new byte[KeyNonceSize];

            Array.Copy(key, 0, signingKey, 0, SigningKeySize);
            Array.Copy(key, signingKeyOffset, encryptingKey, 0, EncryptingKeySize);
            Array.Copy(key, encryptingKeyOffset, keyNonce, 0, KeyNonceSize);
            // A null result means the split succeeded.
            return null;
        }
    }
}
