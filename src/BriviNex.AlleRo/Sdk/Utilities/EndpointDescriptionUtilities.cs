using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.BaseLib.IdentityModel.Subject;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class EndpointDescriptionUtilities
    {
        [NotNull]
        public static Opc.Ua.EndpointDescription Clone([NotNull] Opc.Ua.EndpointDescription description)
        {
            return (Opc.Ua.EndpointDescription)description.MemberwiseClone();
        }

        [NotNull]
        public static Opc.Ua.EndpointDescription FromUAEndpointDescriptor([NotNull] UAEndpointDescriptor uaEndpointDescriptor,
            [CanBeNull] UAEndpointSelectionPolicy? uaEffectiveEndpointSelectionPolicy,
            [CanBeNull] UserIdentityInfo? effectiveUserIdentityInfo)
        {
            // Without a selection policy or profile, the security mode stays at its default and
            // both URIs are empty strings.
            UACommunicationProfile? communicationProfile = uaEffectiveEndpointSelectionPolicy?.CommunicationProfile;

            // Only a valid endpoint description or none can be returned, so a previous possibly invalid value is ignored.
            Opc.Ua.MessageSecurityMode messageSecurityMode = default;
            // Single() throws unless the profile's modes convert to exactly one message security
            // mode, so callers must narrow them first.
            if (communicationProfile != null)
            {
                // NOTE: Some conversion functions are not allowed to fail (e.g. with arguments out of range exception),
                // but to return something. That's why the parent function where this function is called does all the
                // constraint checks in advance.
                messageSecurityMode =
                    MessageSecurityModeUtilities.FromUAMessageSecurityModes(communicationProfile.MessageSecurityModes).Single();
            }

            var endpointDescription = new Opc.Ua.EndpointDescription
            {
                EndpointUrl = uaEndpointDescriptor.UrlString,
                SecurityMode = messageSecurityMode,
                SecurityPolicyUri = communicationProfile?.SecurityPolicyUriString ?? "",
                TransportProfileUri = communicationProfile?.TransportProfileUriString ?? "",
                // Use the server certificate specified in the endpoint descriptor, if any.
                ServerCertificate = uaEndpointDescriptor.ServerCertificateByteArray,
            };

            // Without identity info, UserIdentityTokens is left as constructed.
            if (effectiveUserIdentityInfo != null)
            {
                var userTokenPolicy = new Opc.Ua.UserTokenPolicy
                {
                    // If an endpoint selection is in effect, this value MUST be used.
                    PolicyId = uaEndpointDescriptor.UserTokenPolicyId,
                };
                // Only the first configured token info supplies the token security policy. With
                // none, SecurityPolicyUri is left unset.
                if (effectiveUserIdentityInfo.ConfiguredTokenInfoCount > 0)
                {
                    var userTokenInfo = effectiveUserIdentityInfo.TokenInfos[0];
                    userTokenPolicy.SecurityPolicyUri = userTokenInfo.TokenProfileUriString;
                }
                endpointDescription.UserIdentityTokens.Add(userTokenPolicy);
            }

            return endpointDescription;
        }
    }
}
