/*
 * Maps the boolean switches of a UAEndpointDescriptionChecks object onto the combined
 * OpcEndpointDescriptionChecks flags, as an extension method on the switch object.
 */
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Engine;
using OpcEndpointDescriptionChecks = BriviNex.EasyOpc.UA.Toolkit.ClientServer.EndpointDescriptionChecks;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class EndpointDescriptionChecksUtilities
{
    public static OpcEndpointDescriptionChecks FromUAToolkitEndpointDescriptionChecks(
        [NotNull] this UAEndpointDescriptionChecks endpointDescriptionChecks)
    {
        // Starting from None means an input with every switch false yields None. Each true switch
        // ORs in its own flag independently, so the order of the tests does not matter. For
        // example, CheckEndpointUrl and UseStrictUrlMatch both true give EndpointUrl |
        // StrictUrlMatch.
        var result = OpcEndpointDescriptionChecks.None;
        if (endpointDescriptionChecks.CheckEndpointUrl)
            result |= OpcEndpointDescriptionChecks.EndpointUrl;
        if (endpointDescriptionChecks.CheckServerApplication)
            result |= OpcEndpointDescriptionChecks.ServerApplication;
        if (endpointDescriptionChecks.CheckServerCertificate)
            result |= OpcEndpointDescriptionChecks.ServerCertificate;
        if (endpointDescriptionChecks.CheckSecurityMode)
            result |= OpcEndpointDescriptionChecks.SecurityMode;
        if (endpointDescriptionChecks.CheckSecurityPolicyUri)
            result |= OpcEndpointDescriptionChecks.SecurityPolicyUri;
        if (endpointDescriptionChecks.CheckUserIdentityTokens)
            result |= OpcEndpointDescriptionChecks.UserIdentityTokens;
        if (endpointDescriptionChecks.CheckTransportProfileUri)
            result |= OpcEndpointDescriptionChecks.TransportProfileUri;
        // Every flag is named after its switch minus the Check, Require or Use prefix, and the
        // last three switches map the same way as the Check ones.
        if (endpointDescriptionChecks.RequireHostMatchCertificate)
            result |= OpcEndpointDescriptionChecks.HostMatchCertificate;
        if (endpointDescriptionChecks.RequireValidDiscoveryUrls)
            result |= OpcEndpointDescriptionChecks.ValidDiscoveryUrls;
        if (endpointDescriptionChecks.UseStrictUrlMatch)
            result |= OpcEndpointDescriptionChecks.StrictUrlMatch;
        return result;
    }
}

}
