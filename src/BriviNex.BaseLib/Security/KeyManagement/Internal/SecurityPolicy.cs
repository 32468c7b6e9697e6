/*
 * Provides an abstract base for security policies that pack key material into one byte array, laid
 * out as signing key, then encrypting key, then key nonce. Each part's length comes from a virtual
 * size property that is zero unless a derived policy overrides it. ConstructKey builds the
 * combined array and DeconstructKey splits it back using the same offsets. The crypto factory
 * methods return null in this base class, so a derived policy must supply real signing and
 * encryption.
 */
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// A generic security policy.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public abstract class SecurityPolicy :
    Object2,
    ISecurityPolicy
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityPolicy"/> class.
    /// </summary>
    protected SecurityPolicy() { }

    /// <summary>
    /// The URI string of the security policy.
    /// </summary>
    public abstract string UriString
    {
        get;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        return UriString;
    }

    /// <inheritdoc/>
    public virtual int EncryptingKeySize => 0;

    /// <inheritdoc/>
    public virtual int KeyNonceSize => 0;

    /// <inheritdoc/>
    public virtual int MessageNonceSize => 0;

    /// <inheritdoc/>
    public virtual int SignatureSize { [Pure] get => 0; }

    /// <inheritdoc/>
    public virtual int SigningKeySize => 0;

    /// <inheritdoc/>
    public virtual Func<long, long> ComputeEncryptedSizeFunction()
    {
        return null;
    }

    /// <inheritdoc/>
    public virtual byte[] ConstructKey(byte[] signingKey, byte[] encryptingKey, byte[] keyNonce)
    {
        Always.RequiresNotNull(signingKey);
        Always.RequiresNotNull(encryptingKey);
        Always.RequiresNotNull(keyNonce);
        // Each part must match its policy size exactly, so a 31-byte signing key is rejected when
        // SigningKeySize is 32.
        Always.Requires(signingKey.Length == SigningKeySize);
        Always.Requires(encryptingKey.Length == EncryptingKeySize);
        Always.Requires(keyNonce.Length == KeyNonceSize);

        // With sizes 32, 32 and 16, the encrypting key starts at offset 32 and the nonce at offset
        // 64.
        int encryptingIndex = SigningKeySize;
        int keyNonceIndex = encryptingIndex + EncryptingKeySize;
        // The array length comes from the GetKeySize extension, and the copies below fill its
        // first SigningKeySize + EncryptingKeySize + KeyNonceSize bytes.
        byte[] key = new byte[this.GetKeySize()];
        Array.Copy(signingKey, 0, key, 0, SigningKeySize);
        Array.Copy(encryptingKey, 0, key, encryptingIndex, EncryptingKeySize);
        Array.Copy(keyNonce, 0, key, keyNonceIndex, KeyNonceSize);
        return key;
    }

    /// <inheritdoc/>
    public virtual Func<byte[], Stream, Stream> CreateDecryptingFunction(byte[] encryptingKey, byte[] keyNonce)
    {
        Always.RequiresNotNull(encryptingKey);
        Always.RequiresNotNull(keyNonce);

        // Null arguments are rejected here even though the base class provides no decrypting
        // function.
        return null;
    }

    /// <inheritdoc/>
    public virtual Func<byte[], Stream, Stream> CreateEncryptingFunction(byte[] encryptingKey, byte[] keyNonce)
    {
        Always.RequiresNotNull(encryptingKey);
        Always.RequiresNotNull(keyNonce);

        return null;
    }

    /// <inheritdoc/>
    public virtual Func<byte[]> CreateGenerateKeyFunction()
    {
        int keySize = this.GetKeySize();
        // The size is captured when this factory is created, and each call returns a fresh array
        // of that length with no random content.
        return () => new byte[keySize];
    }

    /// <inheritdoc/>
    public virtual IEnumerable<byte[]> CreateMessageNonceSequence()
    {
        // One MessageNonceSize-byte array is created here and handed to RepeatForever.
        return Collections.Generic.Utilities.EnumerableUtilities.RepeatForever(new byte[MessageNonceSize]);
    }

    /// <inheritdoc/>
    public virtual Func<Stream, byte[]> CreateSigningFunction(byte[] signingKey)
    {
        Always.RequiresNotNull(signingKey);

        return null;
    }

    /// <inheritdoc/>
    public virtual Exception DeconstructKey(byte[] key, out byte[] signingKey, out byte[] encryptingKey, out byte[] keyNonce)
    {
        Always.RequiresNotNull(key);

        // The out parameters are cleared first so they hold defined values when an error is
        // returned.
        signingKey = null;
        encryptingKey = null;
        keyNonce = null;

        int encryptingIndex = SigningKeySize;
        int keyNonceIndex = encryptingIndex + EncryptingKeySize;
        int keyEndIndex = keyNonceIndex + KeyNonceSize;
        // Only keys that are too short fail this check. With sizes 32+32+16, a 70-byte key fails,
        // while a longer key passes and its trailing bytes are ignored.
        if (keyEndIndex > key.Length)
        {
            // The error is returned to the caller rather than thrown.
            return new CustomException($"Cannot deconstruct security key. The key size is {key.Length} bytes, which is shorter than {keyEndIndex} ({SigningKeySize} + {EncryptingKeySize} + {KeyNonceSize}) bytes required by the security policy \"{UriString}\".")
                .SetErrorId("BriviNex.{924D55D1}");
        }

        signingKey = new byte[SigningKeySize];
        encryptingKey = new byte[EncryptingKeySize];
        keyNonce = new byte[KeyNonceSize];
        Array.Copy(key, 0, signingKey, 0, SigningKeySize);
        Array.Copy(key, encryptingIndex, encryptingKey, 0, EncryptingKeySize);
        Array.Copy(key, keyNonceIndex, keyNonce, 0, KeyNonceSize);
        // A null return signals that all three parts were filled.
        return null;
    }
}
