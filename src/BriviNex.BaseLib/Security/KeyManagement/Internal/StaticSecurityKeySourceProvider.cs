/*
 * Turns a resource descriptor whose URL uses the "static" scheme into a StaticSecurityKeySource
 * holding one fixed key, and returns null for any other scheme. The key comes either from a hex
 * string in the "key" query value or from three files in the directory named by
 * "keyPartsDirectory"; naming both is a failure and naming neither leaves the key empty. The key's
 * length in bytes picks a default policy URI from the constructor's dictionary, a
 * "securityPolicyUri" query value overrides it, and the policy provider must then resolve the
 * chosen string.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;
using System;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using System.Collections.Specialized;
using System.Web;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    #region Declarations
    /// <summary>
    /// A static security key source provider.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    public class StaticSecurityKeySourceProvider : ISecurityKeySourceProvider
    {
        /// <summary>
        /// Resolves the chosen policy URI string; a miss makes creation fail.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISecurityPolicyProvider _securityPolicyProvider;


        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CircularCounterType _tokenIdType;

        public const string UriSchemeStatic = "static";

        #endregion
        #region Construction

        /// <summary>
        /// Initializes an instance of the object. This object will search for the default security policy by URI.
        /// </summary>
        /// <param name="securityPolicyProvider">Object that provides <see cref="ISecurityPolicy"/> implementations.</param>
        /// <param name="tokenIdType">Type of security token Identifier.</param>
        /// <param name="defaultSecurityPolicyUriStringDictionary">Dictionary that maps key sizes in bytes to security policy URIs.</param>
        /// <param name="defaultKeyLifetime">Default lifetime of keys, in seconds.</param>
        public StaticSecurityKeySourceProvider([NotNull] CircularCounterType tokenIdType, [NotNull] ISecurityPolicyProvider securityPolicyProvider,
            [ElementsNotNull] [NotNull] Dictionary<int, string> defaultSecurityPolicyUriStringDictionary, double defaultKeyLifetime)
        {
            Always.RequiresNotNull(tokenIdType, nameof(tokenIdType));
            Always.RequiresNotNull(securityPolicyProvider, nameof(securityPolicyProvider));
            Always.RequiresAllNotNull(defaultSecurityPolicyUriStringDictionary, nameof(defaultSecurityPolicyUriStringDictionary));
            Always.Requires(defaultKeyLifetime > 0, nameof(defaultKeyLifetime));

            DefaultKeyLifetime = defaultKeyLifetime;
            // Stored as given, not copied, so entries changed later through the caller's reference
            // affect later calls.
            DefaultSecurityPolicyUriStringDictionary = defaultSecurityPolicyUriStringDictionary;
            _securityPolicyProvider = securityPolicyProvider;
            _tokenIdType = tokenIdType;
        }
        #endregion
        #region Public properties

        public double DefaultKeyLifetime { get; }


        /// <summary>
        /// Maps key length in bytes to a policy URI string; with an entry for 32, a 64-digit hex
        /// key selects that URI unless the query names one.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        public Dictionary<int, string> DefaultSecurityPolicyUriStringDictionary { get; }

        #endregion
        #region Private methods

        [CanBeNull]
        private static Exception TryReadFromKeyParts([NotNull] string keyPartsDirectory, [CanBeNull] out byte[] key)
        {
            PhysicalFileProvider physicalFileProvider;

            // Cleared first so that every early return leaves the out value null.
            key = null;

            // If the directory cannot be opened as a physical file provider, its exception is
            // returned and no file is read.
            Exception e = PhysicalFileProviderUtilities.TryNew(keyPartsDirectory, out physicalFileProvider);
            if (e != null)
                return e;

            byte[] tempKey = null;
            // All three reads run inside one I/O action, so a missing or unreadable file comes
            // back as an exception and key stays null.
            e = IOUtilities.TryIOAction(() =>
            {
                IFileInfo signingKey = physicalFileProvider.GetFileInfo("signingKey.key");
                IFileInfo encryptionKey = physicalFileProvider.GetFileInfo("encryptKey.key");
                IFileInfo keyNonce = physicalFileProvider.GetFileInfo("keyNonce.key");

                byte[] signingKeyContents = signingKey.ReadAllBytes();
                byte[] encryptionKeyContents = encryptionKey.ReadAllBytes();
                byte[] keyNonceContents = keyNonce.ReadAllBytes();
                // Parts are joined as signing key, then encryption key, then nonce: with 32, 32
                // and 16 bytes the result has 80 bytes, the encryption key at offset 32 and the
                // nonce at offset 64.
                tempKey = new byte[signingKeyContents.Length + encryptionKeyContents.Length + keyNonceContents.Length];
                Array.Copy(signingKeyContents, 0, tempKey, 0, signingKeyContents.Length);
                Array.Copy(encryptionKeyContents, 0, tempKey, signingKeyContents.Length, encryptionKeyContents.Length);
                Array.Copy(keyNonceContents, 0, tempKey, signingKeyContents.Length + encryptionKeyContents.Length, keyNonceContents.Length);
            });

            if (e != null)
                return e;

            key = tempKey;
            return null;
        }
        #endregion
        #region Interface ISecurityKeySourceProvider implementation

        public ValueResult<ISecurityKeySource> CreateSecurityKeySource(ResourceDescriptor resourceDescriptor, string securityGroupId)
        {
            Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

            //
            // Parse and check the URI
            //
            string urlString = resourceDescriptor.UrlString;
            if (!UriUtilities.HasScheme(urlString, UriSchemeStatic))
                return null;


            Exception e;

            e = UriUtilities.TryNew(urlString, out Uri uri);
            if (e != null)
                return ValueResult.Failure<ISecurityKeySource>(e);

            // Query values come back URL-decoded, and a name that is absent reads as null from the
            // NameValueCollection.
            NameValueCollection queryDictionary = HttpUtility.ParseQueryString(uri.Query);

            //
            // Determine the default settings
            //
            double keyLifetime = DefaultKeyLifetime;

            // Starts empty so that, when neither query value is given, the key has length 0 and
            // the dictionary is consulted for that length.
            byte[] key = Array.Empty<byte>();

            string keyInQuery = queryDictionary["key"];
            string pathInQuery = queryDictionary["keyPartsDirectory"];

            // The two key origins exclude each other; naming both is rejected before either is
            // read.
            if (keyInQuery is not null && pathInQuery is not null)
                return ValueResult.Failure<ISecurityKeySource>(new CustomException("Only one of 'key' and 'keyPartsDirectory' named values can be specified in 'static' security key source URI.").SetErrorId("BriviNex.{C14DA1D2}"));

            if (keyInQuery is not null)
            {
                // The hex text is decoded into the key bytes; a decoding error is returned as a
                // failure.
                e = ConvertUtilities.TryFromHexString(keyInQuery, ref key);
                if (e != null)
                    return ValueResult.Failure<ISecurityKeySource>(e);
            }
            else if(pathInQuery is not null)
            {
                // On failure the out value is null, but the method returns before key is used.
                e = TryReadFromKeyParts(pathInQuery, out key);
                if (e != null)
                    return ValueResult.Failure<ISecurityKeySource>(e);
            }


            string securityPolicyUriString = "";

            // Looked up by key length, so an 80-byte key from the parts directory uses the entry
            // for 80; with no entry the string keeps its initial value.
            if (DefaultSecurityPolicyUriStringDictionary.TryGetValue(key.Length, out string uriStringFromDictionary))
            {
                securityPolicyUriString = uriStringFromDictionary;
            }

            string uriStringFromQuery = queryDictionary["securityPolicyUri"];
            // An explicit securityPolicyUri in the query wins over the length-based default.
            if (uriStringFromQuery is not null)
            {
                securityPolicyUriString = uriStringFromQuery;
            }

            ISecurityPolicy securityPolicy = _securityPolicyProvider.FindSecurityPolicy(securityPolicyUriString);
            // The error names the URI string actually looked up, whether it came from the
            // dictionary or the query.
            if (securityPolicy == null)
                return ValueResult.Failure<ISecurityKeySource>(new CustomException($"The static security key source provider could not find security policy \"{securityPolicyUriString}\".").SetErrorId("BriviNex.{C8373F42}"));

            // Create the security key source
            ISecurityKeySource securityKeySource = new StaticSecurityKeySource(_tokenIdType, securityPolicy, keyLifetime, key);
            // The source gets the token ID type, the resolved policy, the default lifetime and the
            // key bytes; no lifetime is read from the query.
            return ValueResult.Success(securityKeySource);
        }
        #endregion
    }
}
