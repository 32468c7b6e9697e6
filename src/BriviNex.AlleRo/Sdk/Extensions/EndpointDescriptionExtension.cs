/*
 * Maps SDK EndpointDescription objects to this library's communication profile, endpoint
 * descriptor and endpoint selection policy types. Protocol and data encoding names are both
 * derived from the transport profile URI, and null strings are replaced by empty ones. The
 * overload taking namespaces and custom properties starts from the plain descriptor conversion. It
 * then fills in user name credentials from tokens stored in the custom properties.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class EndpointDescriptionExtension
    {
        #region Public extension methods

        [NotNull]
        public static UACommunicationProfile ToUACommunicationProfile([NotNull] this EndpointDescription endpointDescription)
        {
            Always.RequiresNotNull(endpointDescription);
            var transportProfileUriString = endpointDescription.TransportProfileUri ?? "";
            // Arguments follow the constructor's order: protocol name, transport URI, security
            // modes, security policy URI, then encoding name.
            return new UACommunicationProfile(
                UATransportProfileUriStrings.GetSingleProtocolName(transportProfileUriString),
                transportProfileUriString,
    #pragma warning disable 612
                UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(endpointDescription.SecurityMode),
                endpointDescription.SecurityPolicyUri ?? "",
    #pragma warning restore 612
                UATransportProfileUriStrings.GetSingleDataEncodingName(transportProfileUriString)
            );
        }

        [NotNull]
        public static UAEndpointDescriptor ToUAEndpointDescriptor([NotNull] this EndpointDescription endpointDescription)
        {
            Always.RequiresNotNull(endpointDescription);

            return new UAEndpointDescriptor
            {
    #pragma warning disable 612
                EndpointSelectionPolicy = endpointDescription.SecurityMode == MessageSecurityMode.Invalid ? null : endpointDescription.ToUAEndpointSelectionPolicy(),
    #pragma warning restore 612
                UrlString = endpointDescription.EndpointUrl ?? ""
            };
        }

        [NotNull]
        public static UAEndpointDescriptor ToUAEndpointDescriptor([NotNull] this EndpointDescription endpointDescription,
            [ItemCanBeNull, NotNull] StringCollection namespaces, [ItemCanBeNull, NotNull] KeyValuePairCollection customProperties, [NotNull] string namePrefix)
        {
            Always.RequiresNotNull(endpointDescription);
            Always.RequiresNotNull(namespaces);
            Always.RequiresNotNull(customProperties);
            Always.RequiresNotNull(namePrefix);

            var uaEndpointDescriptor = endpointDescription.ToUAEndpointDescriptor();
            // Tokens are read under the fixed namespace URI with the key namePrefix plus
            // "UserIdentityTokens"; for example, prefix "Server" gives "ServerUserIdentityTokens".
            // An empty array is passed as the fallback value, and with it the loop below does
            // nothing.
            var propertyMap = new PropertyMap(customProperties, namespaces);
            var userIdentityTokens = propertyMap.GetValue("http://brivinex.com/OpcUA",
                namePrefix+"UserIdentityTokens", Array.Empty<UserIdentityToken>());
            foreach (var userIdentityToken in userIdentityTokens)
            {
                byte[] passwordBytes;
                // Only user name tokens are used, and other token types are ignored. Each one
                // overwrites the user name and password, so with several tokens the last one wins.
                if (userIdentityToken is UserNameIdentityToken userNameIdentityToken)
                {
                    uaEndpointDescriptor.UserIdentityInfo.UserNameTokenInfo.UserName = userNameIdentityToken.UserName ?? "";
                    passwordBytes = userNameIdentityToken.DecryptedPassword;
                    // A null decrypted password becomes an empty string. Otherwise the bytes are
                    // decoded as UTF-8, and a null result from SafeGetString is also mapped to "".
                    uaEndpointDescriptor.UserIdentityInfo.UserNameTokenInfo.Password = passwordBytes == null
                        ? ""
                        : global::System.Text.Encoding.UTF8.SafeGetString(passwordBytes) ?? "";
                }
            }
            return uaEndpointDescriptor;
        }

        [NotNull]
        public static UAEndpointSelectionPolicy ToUAEndpointSelectionPolicy([NotNull] this EndpointDescription endpointDescription)
        {
            Always.RequiresNotNull(endpointDescription);

            var transportProfileUriString = endpointDescription.TransportProfileUri ?? String.Empty;
            var dataEncodingName = UATransportProfileUriStrings.GetSingleDataEncodingName(transportProfileUriString);
            // The nested CommunicationProfile initializer sets properties on the object the
            // property already holds, rather than assigning a new object.
            return new UAEndpointSelectionPolicy
                {
                    CommunicationProfile =
                        {
                            ProtocolName = UATransportProfileUriStrings.GetSingleProtocolName(transportProfileUriString),
                            TransportProfileUriString = transportProfileUriString,
                            MessageSecurityModes = UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(endpointDescription.SecurityMode),
                            SecurityPolicyUriString = endpointDescription.SecurityPolicyUri ?? string.Empty,
                            DataEncodingName = dataEncodingName,
                        }
                };
        }
        #endregion
    }
#pragma warning restore 1591
}
