using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using BriviNex.BaseLib.Security.Cryptography;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Licensing
{

/// --------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Class representing basic licensing component using Cryptography classes.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// <seealso cref="LicensedEntityInformation"/>
[ComVisible(false)]
[Designable(false)]
public sealed class CryptographyLicensor : CommonLicensor
{
    #region Constructors

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [Throws(typeof(InvalidOperationException))]
    public CryptographyLicensor()
    { }

    #endregion

    #region Interface CommonLicensor

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Decrypts secret key to retrieve content hash & license parameters.
    /// </summary>
    /// <param name="activationKey">"activationKey" provided with license data</param>
    /// <param name="decrypted">buffer to decrypt into</param>
    /// <return>true if successful, false otherwise</return>
    /// <remarks>decrypted should be allocated with size of at least the encrypted size</remarks>
    /// ----------------------------------------------------------------------------------------------------------------
    protected override bool DecryptKey(byte[] activationKey, out byte[] decrypted)
    {
        // decrypted stays null when no key can be derived.
        decrypted = null;

        byte[] key;
        // The key is derived again from SecretBase on every call, so licenses made under a
        // different base no longer decrypt to a matching hash.
        if (! DeriveSecretKey(SecretBaseByteArray, out key))
            return false;

        // Uses an empty IV, as EncryptKey does; the same key and IV on both sides are what let
        // verify reverse make.
        ICryptoTransform decryptor = _symmetricAlgorithm.CreateDecryptor(key, Array.Empty<byte>());
        decrypted = decryptor.TransformFinalBlock(activationKey, 0, activationKey.Length);
        return true;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Encrypts content hash + license parameters to get the secret key.
    /// </summary>
    /// <param name="decrypted">concatenated content hash + license parameters</param>
    /// <param name="activationKey">encrypted "activationKey"</param>
    /// <return>true if successful, false otherwise</return>
    /// ----------------------------------------------------------------------------------------------------------------
    protected override bool EncryptKey(byte[] decrypted, out byte[] activationKey)
    {
        activationKey = null;

        byte[] key;
        if (! DeriveSecretKey(SecretBaseByteArray, out key))
            return false;

        // Mirrors DecryptKey: the same derived key and an empty IV.
        ICryptoTransform encryptor = _symmetricAlgorithm.CreateEncryptor(key, Array.Empty<byte>());
        activationKey = encryptor.TransformFinalBlock(decrypted, 0, decrypted.Length);
        return true;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Hashes license activation data into the content hash.
    /// </summary>
    /// <param name="licenseActivationData">Activation data used in hashing.</param>
    /// <param name="hashVal">Buffer to hashing value.</param>
    /// <return>True if successful, false otherwise.</return>
    /// ----------------------------------------------------------------------------------------------------------------
    protected override bool HashActivationData(byte[] licenseActivationData, out byte[] hashVal)
    {
        // Never fails. An MD5 digest is 16 bytes, which matches CommonLicensor's default HashSize.
        hashVal = _hashAlgorithm.ComputeHash(licenseActivationData);
        return true;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Prepares the licensing component for making/verifying licenses.
    /// This method gets called before the first request is made.
    /// </summary>
    /// <returns>True for success; false if unsuccessful.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    protected override bool Prepare()
    {
        // There is nothing to acquire, because both algorithms are created with the object, so
        // Request always succeeds for this licensor.
        return true;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Prepares the component for shutdown (disposal). This method gets called after the last
    /// request has been released.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    protected override void Unprepare()
    { }

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
// ReSharper disable InvocationIsSkipped
        Contract.Invariant(_symmetricAlgorithm != null);
        Contract.Invariant(_hashAlgorithm != null);
// ReSharper restore InvocationIsSkipped
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Helper method to retrieve secret key from the base.
    /// </summary>
    /// <param name="data">bytes of the secret base</param>
    /// <param name="key">secret key buffer</param>
    /// ----------------------------------------------------------------------------------------------------------------
    private bool DeriveSecretKey([NotNull] byte[] data, [CanBeNull] out byte[] key)
    {
        // Compute hash
        byte[] hashBuf = _hashAlgorithm.ComputeHash(data);

        // Alter to match key length
        Array.Resize(ref hashBuf, 5);

        // The key is the first 5 bytes of the digest of SecretBaseByteArray. Changing the hash or
        // that length invalidates every key already issued. Always returns true.
        key = hashBuf;
        return true;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// One instance serves both activation data hashing and key derivation; instances are not
    /// thread safe.
    /// </summary>
    [NotNull]
    private readonly HashAlgorithm _hashAlgorithm = new MD5Managed();

    [NotNull]
    private readonly SymmetricAlgorithm _symmetricAlgorithm = new Arc4();

    #endregion

}

}
