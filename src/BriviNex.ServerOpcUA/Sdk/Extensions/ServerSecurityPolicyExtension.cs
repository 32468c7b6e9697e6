/*
 * Builds a new ServerSecurityPolicy that copies only the security mode and the security policy URI
 * of the source.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class ServerSecurityPolicyExtension
    {
        [NotNull]
        public static ServerSecurityPolicy Clone([NotNull] this ServerSecurityPolicy serverSecurityPolicy)
        {
            return new ServerSecurityPolicy
            {
                SecurityMode = serverSecurityPolicy.SecurityMode,
                SecurityPolicyUri = serverSecurityPolicy.SecurityPolicyUri,
            };
        }
    }
}
