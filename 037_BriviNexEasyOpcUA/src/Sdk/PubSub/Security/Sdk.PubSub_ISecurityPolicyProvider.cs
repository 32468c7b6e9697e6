/*
 * Finds a security policy from a non-null URI string; the result may be null.
 */
using BriviNex.EasyOpc.UA.Sdk.PubSub.SecurityPolicies;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Security
{
interface ISecurityPolicyProvider
{
    [return: Annotations.CanBeNull]
    SecurityPolicy FindSecurityPolicy([Annotations.NotNull] string securityPolicyUriString);
}

}
