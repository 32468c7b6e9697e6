using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security policy.
    /// </summary>
    [ComVisible(false)]
    public interface ISecurityPolicy
    {
        /// <summary>
        /// Gets the encrypting key size.
        /// </summary>
        int EncryptingKeySize { get; }

        /// <summary>
        /// Gets the key nonce size.
        /// </summary>
        int KeyNonceSize { get; }

        /// <summary>
        /// Gets the message nonce size.
        /// </summary>
        int MessageNonceSize { get; }

        /// <summary>
        /// Gets the signature size.
        /// </summary>
        int SignatureSize { get; }

        /// <summary>
        /// Gets the signing key size.
        /// </summary>
        int SigningKeySize { get; }

        /// <summary>
        /// Gets the security policy URI string.
        /// </summary>
        [NotNull]
        string UriString { get; }

        /// <summary>
        /// Returns a function to compute encrypted size given the original payload size.
        /// </summary>
        /// <returns>
        /// Function to compute encrypted size.
        /// </returns>
        [CanBeNull]
        Func<long, long> ComputeEncryptedSizeFunction();

        /// <summary>
        /// Constructs a key from its components and security policy.
        /// </summary>
        /// <param name="signingKey">Signing key.</param>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        [NotNull]
        byte[] ConstructKey([NotNull] byte[] signingKey, [NotNull] byte[] encryptingKey, [NotNull] byte[] keyNonce);

        /// <summary>
        /// Returns a function that decrypts a message.
        /// </summary>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        /// <returns>
        /// Function that decrypts a message.
        /// </returns>
        [CanBeNull]
        Func<byte[], Stream, Stream> CreateDecryptingFunction(
            [NotNull] byte[] encryptingKey, [NotNull] byte[] keyNonce);

        /// <summary>
        /// Returns a function that encrypts a message.
        /// </summary>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        /// <returns>
        /// Function that encrypts a message.
        /// </returns>
        [CanBeNull]
        Func<byte[], Stream, Stream> CreateEncryptingFunction(
            [NotNull] byte[] encryptingKey, [NotNull] byte[] keyNonce);

        /// <summary>
        /// Returns a function that generates a key.
        /// </summary>
        /// <returns>
        /// Function that generates a key.
        /// </returns>
        [NotNull]
        Func<byte[]> CreateGenerateKeyFunction();

        /// <summary>
        /// Returns a message nonce sequence.
        /// </summary>
        /// <returns>
        /// Message nonce sequence.
        /// </returns>
        [NotNull]
        IEnumerable<byte[]> CreateMessageNonceSequence();

        /// <summary>
        /// Returns a function that signs a message.
        /// </summary>
        /// <param name="signingKey">Signing key.</param>
        /// <returns>
        /// Function that signs a message.
        /// </returns>
        [CanBeNull]
        Func<Stream, byte[]> CreateSigningFunction([NotNull] byte[] signingKey);

        /// <summary>
        /// Deconstructs a key to its components, in compliance with security policy.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="signingKey">Signing key.</param>
        /// <param name="encryptingKey">Encrypting key.</param>
        /// <param name="keyNonce">Key nonce.</param>
        /// <returns>
        /// Exception describing the key deconstruction problem, or null if successful.
        /// </returns>
        [CanBeNull]
        Exception DeconstructKey([NotNull] byte[] key,
            [CanBeNull] out byte[] signingKey, [CanBeNull] out byte[] encryptingKey, [CanBeNull] out byte[] keyNonce);
    }
}
