using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Licensing
{
/// --------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Abstract class for licensing components having most of the common properties for subsequent
/// derivation (inheritance). This abstract class class contains the data and methods that apply to any
/// licensing scheme.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// <seealso cref="CryptographyLicensor"/>
/// <seealso cref="LicensedEntityInformation"/>
// #Requirement - Base string is used to infer internal secret base
// #Requirement - Hash computation is always needed
// #Requirement - Key encryption is always needed
// #Requirement - this base class performs the common protocol of the derivative classes.
[ComVisible(false)]
[Designable(false)]
public abstract class CommonLicensor : AbstractLicensor
{
    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Size of the content hash in bytes.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public int HashSize { get { return _hashSize; } }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Size of the parameters required for licensing in bytes.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    public int ParamSize { get { return _paramSize; } }

    #region Methods

    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Makes a license, i.e, "fills" this object with license data, based on the provided parameters.
    /// </summary>
    /// <param name="parameters">Array of bytes designating license parameters.</param>
    /// <param name="license">Object on which to operate.</param>
    /// <returns>True if license is succesfully made; false if the process is unsuccessful.</returns>
    /// <seealso cref="VerifyLicense"/>
    /// ----------------------------------------------------------------------------------------------------------------
    [Throws(typeof(ObjectDisposedException))]
    public override bool MakeLicense(byte[] parameters, ILicense license)
    {
        // Arguments are checked before the dispose guard runs.
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(license, nameof(license));

        return DisposeGuard(() => InternalMakeLicense(parameters, license));
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Verifies the specified license.
    /// </summary>
    /// <param name="license">License to check.</param>
    /// <param name="parameters">Parameters array (filled on exit).</param>
    /// <returns>True if the license verification process is successful; false if the process is unsuccessful.</returns>
    /// <seealso cref="MakeLicense"/>
    /// ----------------------------------------------------------------------------------------------------------------
    [Throws(typeof(ObjectDisposedException))]
    public override bool VerifyLicense(ILicense license, out byte[] parameters)
    {
        Always.RequiresNotNull(license, nameof(license));

        // An out parameter cannot be captured by a lambda in C#, so the guarded call writes into
        // this local, which is copied out afterwards.
        byte[] tempParameters = null;
        bool result = DisposeGuard(() => InternalVerifyLicense(license, out tempParameters));
        parameters = tempParameters;
        return result;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Decrypts secret key to retrieve content hash & license parameters
    /// </summary>
    /// <param name="activationKey">"activationKey" provided with license data.</param>
    /// <param name="decrypted">Buffer to decrypt into.</param>
    /// <return>True if successful, false otherwise</return>
    /// <remarks>decrypted should be allocated with size of at least the encrypted size</remarks>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    protected abstract bool DecryptKey([NotNull] byte[] activationKey, [CanBeNull] out byte[] decrypted);


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Encrypts content hash + license parameters to get the secret key.
    /// </summary>
    /// <param name="decrypted">Concatenated content hash + license parameters.</param>
    /// <param name="activationKey">Encrypted "activationKey"</param>
    /// <return>True if successful, false otherwise</return>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    protected abstract bool EncryptKey([NotNull] byte[] decrypted, [CanBeNull] out byte[] activationKey);


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Hashes license activation data into the content hash.
    /// </summary>
    /// <param name="licenseActivationData">Activation data used in hashing</param>
    /// <param name="hashVal">Buffer to hashing value</param>
    /// <return>True if successful, false otherwise</return>
    /// ----------------------------------------------------------------------------------------------------------------
// #Abstract
    protected abstract bool HashActivationData([NotNull] byte[] licenseActivationData, [CanBeNull] out byte[] hashVal);


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Export byte string encoding of <see cref="AbstractLicensor.SecretBase"/>.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    [NotNull]
    protected byte[] SecretBaseByteArray
    {
        get
        {
            // Keeps one byte per UTF-16 char: bytes[0] of the char's two bytes, which is the low
            // byte on little-endian machines. The array is one longer than the string, so the last
            // byte stays 0. Example: "Ab" gives {0x41, 0x62, 0x00}. U+0141 and U+0041 give the
            // same byte. Any change here changes the key CryptographyLicensor derives, so keys
            // made before no longer verify.
            byte[] result = new byte[SecretBase.Length + 1];
            for (int i = 0; i < SecretBase.Length; i++)
            {
                byte[] bytes = BitConverter.GetBytes(SecretBase[i]);
                result[i] = bytes[0];
            }
            return result;
        }
    }

    #endregion

    #region Private methods


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Makes a license, i.e, "fills" this object with license data, based on the provided parameters.
    /// </summary>
    /// <param name="parameters">Array of bytes designating license parameters.</param>
    /// <param name="license">Object on which to operate.</param>
    /// <returns>True if the license is succesfully made; false if the process is unsuccessful.</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    private bool InternalMakeLicense([NotNull] byte[] parameters, [NotNull] ILicense license)
    {
        bool result = false;

        // The whole make is bracketed by Request and the Release below. This early return is the
        // only exit that skips Release, and it is taken only when Request failed, so nothing is
        // owed.
        if (! Request())
        {
            TraceSources.Licensing.Make.SafeTraceInformation("Common licensor request failed");
            return false;
        }

        // Compute hash of activation data
        byte[] activationData = license.ActivationData;
        byte[] hash;
        if (! HashActivationData(activationData, out hash))
        {
            TraceSources.Licensing.Make.SafeTraceInformation("Common licensor failed hashing activation data (length = {0})",
                activationData.Length);
        }
        else
        {
            // Construct key data
            uint hashLength = (uint)hash.Length;
            // Key data layout: the hash bytes first, then exactly ParamSize bytes of parameters.
            // Example: a 16-byte hash and ParamSize 4 give 20 bytes, with parameters at offsets 16
            // to 19. Bytes past ParamSize are ignored, and a parameters array shorter than
            // ParamSize makes Array.Copy throw.
            byte[] resultData = new byte[(int)hashLength + ParamSize];
            Array.Copy(hash, resultData, hashLength);
            Array.Copy(parameters, 0, resultData, (int)(hashLength), ParamSize);

            // Encrypt key from key data
            byte[] activationKey;
            if (! EncryptKey(resultData, out activationKey))
            {
                TraceSources.Licensing.Make.SafeTraceInformation("Common licensor failed key encryption (length = {0})",
                    resultData.Length);
            }
            else
            {
                // The license is changed only on success; on any failure its ActivationKey is left
                // as it was.
                license.ActivationKey = activationKey;
                result = true;
            }
        }

        // Balances the successful Request on every path that reaches here, whatever the result.
        Release();
        if (result)
            TraceSources.Licensing.Make.SafeTraceInformation("Common licensor made license {0}", license);
        return result;
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Verifies the specified license.
    /// </summary>
    /// <param name="license">License object to check.</param>
    /// <param name="parameters">License parameter array filled on exit if successful</param>
    /// <returns>True if successful, false otherwise</returns>
    /// ----------------------------------------------------------------------------------------------------------------
    private bool InternalVerifyLicense([NotNull] ILicense license, [CanBeNull] out byte[] parameters)
    {
        byte[] activationData = license.ActivationData;

        // Missing activation data throws instead of returning false. The check comes before
        // Request, so no Release is owed.
        if (activationData == null)
            throw new InvalidOperationException().SetErrorId("BriviNex.{6D872784}");

        TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor verifying license {0}, activation data \"{1}\"",
            license, BitConverter.ToString(activationData));

        // parameters stays null on every false return; only a full hash match assigns it.
        parameters = null;
        bool result = false;

        if (! Request())
        {
            TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor request failed");
            return false;
        }

        // Compute hash of activation data
        byte[] hash;
        if (! HashActivationData(activationData, out hash))
        {
            TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor failed hashing activation data (length = {0})",
                activationData.Length);
        }
        else
        {
            // Decrypt key into tempData
            uint hashLength = (uint)hash.Length;
            byte[] activationKey = license.ActivationKey;
            byte[] decryptedData = null;
            // An empty activation key skips decryption, leaving decryptedData null. The checks
            // below then see a decrypted length of 0.
            if (activationKey.Length != 0 && ! DecryptKey(activationKey, out decryptedData))
            {
                TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor failed key decryption (length = {0})",
                    activationKey.Length);
            }
            else
            {
                // Check that the data sizes are as expected
                int decryptedLength = (decryptedData != null) ? decryptedData.Length : 0;
                // The decrypted length must equal the size the license declares for its key.
                if ((uint)decryptedLength != license.KeySize)
                {
                    TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor decrypted length mismatch ({0}, {1})",
                        decryptedLength, license.KeySize);
                }
                else
                {
                    // int minus uint is computed as long in C#, so a decrypted block shorter than
                    // the hash gives a negative value instead of wrapping. Example: 10 - 16 = -6.
                    long parameterLength = decryptedLength - hashLength;
                    // The bytes after the hash must be exactly ParamSize. Example: 20 decrypted
                    // bytes and a 16-byte hash leave 4.
                    if (parameterLength != ParamSize)
                    {
                        TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor parameter length mismatch ({0})",
                            parameterLength);
                    }
                    else
                    {
                        // Compare hash contained in key with the computed hash
                        bool hashMatches = true;
                        // Only the leading hash-length bytes are compared with the freshly
                        // computed hash. The loop stops at the first differing byte and traces its
                        // position.
                        for (int i = 0; i < (uint)hashLength; i++)
                        {
                            if (decryptedData[i] != hash[i])
                            {
                                TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor parameter decrypted data mismatch at {0} ({1}, {2})",
                                    i, decryptedData[i], hash[i]);
                                hashMatches = false;
                                break;
                            }
                        }

                        if (hashMatches)
                        {
                            // Return parameters
                            parameters = new byte[ParamSize];
                            // Parameters are the bytes that follow the hash, mirroring the layout
                            // built in InternalMakeLicense.
                            for (int i = 0; i < ParamSize; i++)
                                parameters[i] = decryptedData[hashLength + i];

                            result = true;
                        }
                    }
                }
            }
        }

        // Balances the successful Request whether or not verification passed.
        Release();
        if (result)
            TraceSources.Licensing.Verify.SafeTraceInformation("Common licensor verified license {0}", license);
        return result;
    }

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
// ReSharper disable InvocationIsSkipped
        Contract.Invariant(ParamSize >= 0);
        // HashSize > 0 and ParamSize >= 0 are enforced by the constructors. Make and verify use
        // the actual length of the computed hash, not HashSize.
        Contract.Invariant(HashSize > 0);
// ReSharper restore InvocationIsSkipped
    }


    #endregion

    #region Constructors and destructors


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------------------------
    protected CommonLicensor()
        : this(0) { }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="paramSize">Size of license parameters in bytes.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    protected CommonLicensor(int paramSize)
        : this(paramSize, 16)
    {
        // The chained constructor runs first with a hash size of 16 bytes and applies the same
        // check before this body.
        Always.Requires<ArgumentOutOfRangeException>(paramSize >= 0,
            "Parameter size must not be negative.");
    }


    /// ----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="paramSize">Size of license parameters in bytes.</param>
    /// <param name="hashSize">Size of license hash value in bytes.</param>
    /// ----------------------------------------------------------------------------------------------------------------
    protected CommonLicensor(int paramSize, int hashSize)
    {
        // Zero parameters is allowed; the key then carries only the hash.
        Always.Requires<ArgumentOutOfRangeException>(paramSize >= 0,
            "Parameter size must not be negative.");
        // The hash size must be at least one byte.
        Always.Requires<ArgumentOutOfRangeException>(hashSize >= 1,
            "Hash size must be greater than zero.");

        _paramSize = paramSize;
        _hashSize = hashSize;
    }

    #endregion

    #region Private fields

    private readonly int _hashSize;
    private readonly int _paramSize;

    #endregion
}

}
