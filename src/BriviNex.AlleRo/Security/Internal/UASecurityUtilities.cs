using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Security.Internal;

/// <summary>
/// Framework of utility methods for OPC UA security.
/// </summary>
/// <remarks>
/// <para>
/// The <b>OPC UA Client/Server</b> library needs to be installed on this computer
/// to use this class.
/// </para>
/// </remarks>
[ComVisible(false)]
public static class UASecurityUtilities
{
    #region Public methods
        /// <summary>
        /// Calculates communication security ranking for the the channel part (security modes + security policy).
        /// </summary>
        /// <param name="messageSecurityModes">Message security modes.</param>
        /// <param name="securityPolicyUriString">Security policy URI string.</param>
        public static CommunicationSecurityRanking CalculateChannelSecurityRanking(
            UAMessageSecurityModes messageSecurityModes, [NotNull] string securityPolicyUriString)
        {
            Always.RequiresNotNull(securityPolicyUriString);

            // Any None bit in the mode set makes this Negative, even when stronger modes are also
            // present. Otherwise it is Zero.
            var authentication3Way =
                ((messageSecurityModes & UAMessageSecurityModes.SecurityNone) == 0)
                    ? Sign.Zero
                    : Sign.Negative;
            // This becomes Positive when any bit of the Secure mask is present.
            var confidentiality3Way =
                ((messageSecurityModes & UAMessageSecurityModes.Secure) == 0)
                    ? Sign.Zero
                    : Sign.Positive;

            var auth3Way = SignUtilities.Combine(authentication3Way, confidentiality3Way);
            // This is an ordinal, case-sensitive match against the None policy URI. Any other
            // string, including an empty or unknown one, counts as Positive.
            var auth5Way = (securityPolicyUriString == "http://opcfoundation.org/UA/SecurityPolicy#None") ? Sign.Negative : Sign.Positive;
            // Taking the minimum lets the None policy cap this at Negative, whatever modes are
            // offered.
            var authentication = SignUtilities.Min(auth3Way, auth5Way);

            // This is Zero only when neither None nor SecuritySign is in the set. A set that
            // offers only SignAndEncrypt avoids the Negative.
            var integrity3Way =
                ((messageSecurityModes & (UAMessageSecurityModes.SecurityNone | UAMessageSecurityModes.SecuritySign)) == 0)
                    ? Sign.Zero
                    : Sign.Negative;
            var confidentiality20Way =
                ((messageSecurityModes & UAMessageSecurityModes.SecuritySignAndEncrypt) == 0)
                    ? Sign.Zero
                    : Sign.Positive;

            var integ3Way = SignUtilities.Combine(integrity3Way, confidentiality20Way);
            var integ5Way = (securityPolicyUriString == "http://opcfoundation.org/UA/SecurityPolicy#None") ? Sign.Negative : Sign.Positive;
            // As with authentication, the None policy caps this value regardless of the modes.
            var integrity = SignUtilities.Min(integ3Way, integ5Way);

            return new CommunicationSecurityRanking {Authentication = authentication, Confidentiality = integrity,
                Integrity = authentication};
        }

        /// <summary>
        /// Calculates organic security ranking for the whole transport channel (combination of transport and the channel part).
        /// </summary>
        /// <param name="protocolName">Protocol name string.</param>
        /// <param name="transportProfileUriString">Transport profile URI string.</param>
        /// <param name="messageSecurityModes">Message security modes.</param>
        /// <param name="securityPolicyUriString">Security policy URI string.</param>
        public static CommunicationSecurityRanking CalculateOrganicSecurityRanking([NotNull] string protocolName,
            [NotNull] string transportProfileUriString, UAMessageSecurityModes messageSecurityModes,
            [NotNull] string securityPolicyUriString)
        {
            Always.RequiresNotNull(protocolName);
            Always.RequiresNotNull(transportProfileUriString);
            Always.RequiresNotNull(securityPolicyUriString);

            var transportSecurityRanking = CalculateTransportSecurityRanking(protocolName, transportProfileUriString);
            var channelSecurityRanking = CalculateChannelSecurityRanking(messageSecurityModes, securityPolicyUriString);
            // The transport and channel rankings are merged with Max, so security from either
            // layer can lift the result.
            return CommunicationSecurityRanking.Max(transportSecurityRanking, channelSecurityRanking);
        }

        /// <summary>
        /// Calculates communication security ranking for the transport part (protocol name + transport profile URI).
        /// </summary>
        /// <param name="protocolName">Protocol name string.</param>
        /// <param name="transportProfileUriString">Transport profile URI string.</param>
        public static CommunicationSecurityRanking CalculateTransportSecurityRanking([NotNull] string protocolName,
            [NotNull] string transportProfileUriString)
        {
            Always.RequiresNotNull(protocolName);
            Always.RequiresNotNull(transportProfileUriString);

            // Only standard protocol names are judged; a non-standard name gives Zero. The HTTPS
            // test is exact and case-sensitive.
            var protocol = UAInternalUtilities.IsStandardProtocolName(protocolName) ? (protocolName == "HTTPS").ToSign() : Sign.Zero;
            // Only these three HTTPS transport profiles count in favour. Other standard profiles
            // count against, and non-standard ones give Zero.
            var profile = UAInternalUtilities.IsStandardTransportProfileUriString(transportProfileUriString)
                              ? (transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/https-uabinary"
                                     || transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml"
                                     || transportProfileUriString == "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary").ToSign()
                              : Sign.Zero;
            var confidentiality20Way = SignUtilities.Combine(protocol, profile);

            // The transport part never adds authentication, so Authentication is always Negative
            // here.
            return new CommunicationSecurityRanking {Authentication = Sign.Negative, Confidentiality = confidentiality20Way,
                Integrity = confidentiality20Way};
        }
    #endregion
}
