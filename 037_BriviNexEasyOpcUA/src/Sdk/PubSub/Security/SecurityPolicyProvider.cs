/*
 * Keeps a process-wide registry of security policies keyed by URI string, reached through the
 * single static Instance. The static constructor creates that instance and registers two AES-CTR
 * policies, each with a 32-byte signing key and an encrypting key of 16 or 32 bytes. Adding and
 * looking up both lock the same collection, so they can be called from several threads.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.PubSub.SecurityPolicies;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Security
{
    /// <summary>
    /// A provider of security policies.
    /// </summary>
    internal class SecurityPolicyProvider : ISecurityPolicyProvider
    {
        /// <summary>
        /// Returns the one and only instance of this class.
        /// </summary>
        [NotNull]
        [InvalidValue((string?)null, typeof(ArgumentNullException))]
        public static readonly SecurityPolicyProvider Instance;

        /// <summary>
        /// The key of each entry is the policy's UriString, so a lookup matches a policy by its
        /// URI.
        /// </summary>
        [NotNull]
        private readonly SelectorKeyedCollection<string, SecurityPolicy> _securityPolicyKeyedCollection =
            new SelectorKeyedCollection<string, SecurityPolicy>(policy => policy.UriString);

        static SecurityPolicyProvider()
        {
            // Runs on first use, only once.
            Instance = new SecurityPolicyProvider();
            // Arguments are the URI, the signing key size and the encrypting key size in bytes;
            // the two policies differ only in encrypting key length.
            Instance.AddSecurityPolicy(new AesCtrSecurityPolicy("http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes128-CTR", 32, 16));
            Instance.AddSecurityPolicy(new AesCtrSecurityPolicy("http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes256-CTR", 32, 32));
        }

        public void AddSecurityPolicy([NotNull] SecurityPolicy securityPolicy)
        {
            lock (_securityPolicyKeyedCollection)
            {
                _securityPolicyKeyedCollection.AddNew(securityPolicy);
            }
        }

        /// <summary>
        /// The nullable return type allows for a URI with no registered policy.
        /// </summary>
        public SecurityPolicy? FindSecurityPolicy(string securityPolicyUriString)
        {
            lock (_securityPolicyKeyedCollection)
            {
                return _securityPolicyKeyedCollection.Find(securityPolicyUriString);
            }
        }
    }
}
