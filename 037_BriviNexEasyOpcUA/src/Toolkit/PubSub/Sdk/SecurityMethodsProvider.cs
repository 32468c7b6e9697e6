using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.EasyOpc.UA.Sdk.PubSub.SecurityPolicies;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;

#region Local namespace declarations
// ReSharper disable RedundantUsingDirective
#endregion

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// OPC UA security methods provider.
    /// </summary>
    /// <remarks>
    /// An instance is safe for use by multiple threads.
    /// </remarks>
    internal class SecurityMethodsProvider : ISecurityMethodsProvider
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="securityKeyProvider">
        /// Security key provider.
        /// </param>
        /// <param name="securityPolicyProvider">
        /// Security policy provider.
        /// </param>
        public SecurityMethodsProvider([NotNull] ISecurityKeyProvider securityKeyProvider, [NotNull] ISecurityPolicyProvider securityPolicyProvider)
        {
            // The constructor stores both providers as given and does no null check of its own;
            // the [NotNull] annotations state the contract but do not enforce it.
            SecurityKeyProvider = securityKeyProvider;
            // Both providers are consulted again on every request, so no key or policy is cached
            // here and each call sees the providers' current state.
            SecurityPolicyProvider = securityPolicyProvider;
        }

        /// <summary>
        /// Attempts to obtain security methods needed for decrypting incoming OPC UA Pub/Sub messages
        /// of a particular security group and with specific key security token.
        /// </summary>
        /// <param name="securityGroupId">
        /// Identifies the security group for purpose of the key acquisition.
        /// </param>
        /// <param name="securityTokenId">
        /// Identifies the security token for purpose of the key acquisition.
        /// </param>
        /// <returns>
        ///  A result containing security methods provider for receiving purposes.
        /// </returns>
        public ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(string securityGroupId, uint securityTokenId)
        {
            // Obtain security policy and matching security key material
            ValueResult<(SecurityPolicy securityPolicy, byte[] signingKey, byte[] encryptingKey, byte[] keyNonce)> obtainResult =
                GetSecurityPolicyAndDeconstructedKey(securityGroupId, securityTokenId);

            // If obtain result has failed, return it as result converted to different type.
            if (!obtainResult.Succeeded)
                return ValueResult.FromFailed<ReceiverSecurityMethods>(obtainResult);

            // Deconstruct the result
            var (securityPolicy, signingKey, encryptingKey, keyNonce) = obtainResult.Value;

            // Obtain signature size to use from security policy
            var signatureSize = securityPolicy.SignatureSize;

            // Create signing function for signing security key material
            var signingFunction = securityPolicy.CreateSigningFunction(signingKey);

            // create decrypting function for encrypting function and security key material
            var decryptingFunction = securityPolicy.CreateDecryptingFunction(encryptingKey, keyNonce);

            // Obtain message nonce size to use from security policy
            var messageNonceSize = securityPolicy.MessageNonceSize;

            // Attempt to make receiver security methods instance
            var result =
                ValueResult.Success(new ReceiverSecurityMethods(signatureSize, signingFunction,
                    messageNonceSize, decryptingFunction));

            // Return the result made
            return result;
        }

        /// <summary>
        /// Attempts to obtain security methods needed for encrypting outgoing OPC UA Pub/Sub messages
        /// of a particular security group and at particular time.
        /// </summary>
        /// <param name="securityGroupId">
        /// Identifies the security group for purpose of the key acquisition.
        /// </param>
        /// <param name="tick">
        /// Tick within encrypted message is being sent out.
        /// </param>
        /// <returns>
        ///  A result containing security methods provider for sending purposes.
        /// </returns>
        public ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(string securityGroupId, double tick)
        {
            // Obtain security token identifier based on tick derived from the time reference
            ValueResult<long> securityTokenIdResult = SecurityKeyProvider.GetSecurityTokenId(tick, securityGroupId);

            // If operation has failed, return as failed result made from a corresponding method
            if (!securityTokenIdResult.Succeeded)
                return ValueResult.FromFailed<SenderSecurityMethods>(securityTokenIdResult);

            // Obtain actual value of security token identifier
            var securityTokenId = (uint)securityTokenIdResult.Value;

            // Obtain security policy and matching security key material
            ValueResult<(SecurityPolicy securityPolicy, byte[] signingKey, byte[] encryptingKey, byte[] keyNonce)> obtainResult =
                GetSecurityPolicyAndDeconstructedKey(securityGroupId, securityTokenId);

            // If obtain result has failed, return it as result converted to different type.
            if (!obtainResult.Succeeded)
                return ValueResult.FromFailed<SenderSecurityMethods>(obtainResult);

            // Deconstruct the result
            var (securityPolicy, signingKey, encryptingKey, keyNonce) = obtainResult.Value;

            // Obtain signature size to use from security policy
            var signatureSize = securityPolicy.SignatureSize;

            // Create signing function for signing and security key material
            var signingFunction = securityPolicy.CreateSigningFunction(signingKey);

            // Obtain 4-byte stream of the security token identifier 
            var securityTokenIdBytes = BitConverterUtilities.GetBytes(securityTokenId, false);

            // Obtain message nonce size to use from security policy
            var messageNonceSize = securityPolicy.MessageNonceSize;

            // Create nonce creating function from the security policy
            var createMessageNonceFunction = securityPolicy.CreateCreateMessageNonceFunction();

            // Create encrypted size computing function from the security policy
            var computeEncryptedSizeFunction = securityPolicy.ComputeEncryptedSizeFunction();

            // Create encrypting function for encrypting function and security key material
            var encryptingFunction = securityPolicy.CreateEncryptingFunction(encryptingKey, keyNonce);

            // Attempt to make sender security methods instance
            var result =
                ValueResult.Success(new SenderSecurityMethods(signatureSize, signingFunction,
                    messageNonceSize, securityTokenIdBytes, createMessageNonceFunction, computeEncryptedSizeFunction,
                    encryptingFunction));

            // Return the result made
            return result;
        }

        /// <summary>
        /// Obtains security policy and deconstructs the key.
        /// </summary>
        /// <param name="securityGroupId">
        /// Identifies the security group for purpose of the key acquisition.
        /// </param>
        /// <param name="securityTokenId">
        /// Identifies the security token for purpose of the key acquisition.
        /// </param>
        /// <returns>
        /// A valid result on success, otherwise a failure result.
        /// </returns>
        [NotNull]
        private ValueResult<(SecurityPolicy securityPolicy, byte[] signingKey, byte[] encryptingKey, byte[] keyNonce)> GetSecurityPolicyAndDeconstructedKey([NotNull] string securityGroupId, uint securityTokenId)
        {
            // Attempt to obtain security key material from the provider
            ValueResult<(string securityPolicyUri, byte[] securityKeyMaterial)> obtainResult =
                SecurityKeyProvider.GetSecurityKey(securityGroupId, securityTokenId);

            // If operation has failed, return as failed result made from a corresponding method
            if (!obtainResult.Succeeded)
            {
                // The failure from the key provider is passed on unchanged, only retyped to the
                // tuple result, so callers see the provider's own exception and code.
                return ValueResult.FromFailed<(SecurityPolicy, byte[], byte[], byte[])>(
                    obtainResult);
            }

            // If operation has succeeded, deconstruct the value
            var (securityPolicyUri, securityKeyMaterial) = obtainResult.Value;

            // Attempt to find security policy by its URI identifier
            SecurityPolicy securityPolicy = SecurityPolicyProvider.FindSecurityPolicy(securityPolicyUri);

            // Check that the provider could find the policy
            if (securityPolicy == null)
            {
                // A URI that the policy provider does not know is reported as an error result with
                // code -1 rather than thrown, the same as every other failure in this class.
                return ValueResult.Failure<(SecurityPolicy, byte[], byte[], byte[])>(
                    new CustomException($"The security methods provider could not find security policy \"{securityPolicyUri}\"."), -1);
            }

            // Attempt to deconstruct the key
            Exception exception = securityPolicy.DeconstructKey(securityKeyMaterial, out byte[] signingKey, out byte[] encryptingKey, out byte[] keyNonce);

            // If deconstruction has failed, return failure result
            if (exception != null)
                return ValueResult.Failure<(SecurityPolicy, byte[], byte[], byte[])>(exception, -1);

            // Return success result with security policy instance and deconstructed key material
            return ValueResult.Success<(SecurityPolicy, byte[], byte[], byte[])>((securityPolicy, signingKey, encryptingKey, keyNonce));
        }

        /// <summary>
        /// Sender and receiver lookups both go through this provider: the receiver passes the token
        /// id taken from the message, the sender derives it from the tick first.
        /// </summary>
        [NotNull]
        public ISecurityKeyProvider SecurityKeyProvider { get; }

        /// <summary>
        /// Policies are looked up by the URI that the key provider returns together with the key
        /// material, so the key and its policy always come from the same lookup.
        /// </summary>
        [NotNull]
        public ISecurityPolicyProvider SecurityPolicyProvider { get; }
    }
}
