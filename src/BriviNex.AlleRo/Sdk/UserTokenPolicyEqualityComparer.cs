/*
 * Compares OPC UA user token policies by policy id, token type, issued token type, issuer endpoint
 * URL and security policy URI, and exposes a shared Default instance.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class UserTokenPolicyEqualityComparer : IEqualityComparer<Opc.Ua.UserTokenPolicy>
    {
        public bool Equals(Opc.Ua.UserTokenPolicy x, Opc.Ua.UserTokenPolicy y)
        {
            if (x == null || y == null)
                return x == y;
            return
                x.PolicyId == y.PolicyId &&
                x.TokenType == y.TokenType &&
                x.IssuedTokenType == y.IssuedTokenType &&
                x.IssuerEndpointUrl == y.IssuerEndpointUrl &&
                x.SecurityPolicyUri == y.SecurityPolicyUri;
        }

        public int GetHashCode(Opc.Ua.UserTokenPolicy obj)
        {
            // Hashes the policy id alone, so policies with the same id but other differences share
            // a hash; a null id gives 0.
            return obj.PolicyId?.GetHashCode() ?? 0;
        }

        [NotNull]
        public static readonly UserTokenPolicyEqualityComparer Default = new UserTokenPolicyEqualityComparer();
    }
}
