/*
 * Decides once, at construction, which OPC technologies supported by the inner client are licensed
 * for the given instance, and builds the composite from that. Each unlicensed technology gets its
 * own member client that reports the licensing exception captured for it. The licensed
 * technologies are served by one last member: the inner client itself, or a restricting wrapper
 * when some technology failed.
 */
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
/// <summary>
/// A client wrapper that checks licensing to restricts the
/// operations to certain technologies.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
public class TechnologyLicensingEasyDAClient : CompositeEasyDAClient
{

/// <summary>
/// Initializes a new instance of the <see cref="TechnologyLicensingEasyDAClient"/> class.
/// </summary>
/// <param name="innerClient">The inner client.</param>
/// <param name="instance">The client instance.</param>
public TechnologyLicensingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] IEasyDAClient instance)
{
    Always.RequiresNotNull(innerClient, nameof(innerClient));
    Always.RequiresNotNull(instance, nameof(instance));
    this.Instance = instance;

    // Holds the inner client's full supported set; it is compared with the licensed subset below
    // to decide whether restriction is needed.
    OpcTechnologies unlicensedTechnologies = innerClient.SupportedTechnologies;
    OpcTechnologies licensedTechnologies = 0;
    OpcTechnologies[] technologiesToCheck = new OpcTechnologies[]
    {
        OpcTechnologies.OpcUnknown, OpcTechnologies.OpcCom, OpcTechnologies.OpcXml
    };
    foreach (OpcTechnologies opcTechnology in technologiesToCheck)
    {
        // Technologies the inner client does not support are skipped, so they get neither a
        // license check nor a member client.
        if ((opcTechnology & unlicensedTechnologies) != 0)
        {
            var opcTechnologyException = this.TryCheckLicense(opcTechnology);
            if (opcTechnologyException == null)
            {
                licensedTechnologies |= opcTechnology;
            }
            else
            {
                // The exception variable is declared inside the loop body, so each lambda keeps
                // the exception of its own technology.
                this.Add(new TechnologyUnlicensedEasyDAClient(opcTechnology, () => opcTechnologyException)); // closure
            } // if
        } // if
    } // foreach opcTechnology

    IEasyDAClient restrictingClient;
    // Example: inner client supports OpcCom|OpcXml and only OpcCom passes, so licensed is OpcCom,
    // the sets differ, and the inner client is limited to OpcCom. If every check passes, it is
    // added unwrapped.
    if (licensedTechnologies != unlicensedTechnologies)
    {
        restrictingClient = new TechnologyRestrictingEasyDAClient(licensedTechnologies, innerClient);
    }
    else
    {
        restrictingClient = innerClient;
    }
    // Added after all unlicensed member clients.
    this.Add(restrictingClient);
} // Initializer

/// <summary>
/// Gets the client instance.
/// </summary>
[NotNull]
public IEasyDAClient Instance { get; }

[UsedImplicitly]
private void ObjectInvariant()
{
    Debug.Assert(this.Instance != null);
} // ObjectInvariant

[CanBeNull]
private LicensingException TryCheckLicense(OpcTechnologies opcTechnology)
{
    // Any other value, including a combination of flags, maps to the "OpcInvalid" feature.
    var featureName = default(string);
    switch (opcTechnology)
    {
    case OpcTechnologies.OpcUnknown:
        featureName = "OpcUnknown";
        break;
    case OpcTechnologies.OpcCom:
        featureName = "OpcCom";
        break;
    case OpcTechnologies.OpcXml:
        featureName = "OpcXml";
        break;
    default:
        featureName = "OpcInvalid";
        break;
    }

    // Validates against the type of Instance, not the inner client; the caller treats a null
    // result as licensed.
    var exception = EasyOpcCapabilities.Current.TryValidateLicenseOption(
        this.Instance.GetType(), this.Instance, featureName,
        string.Format(CultureInfo.CurrentCulture, "The requested OPC Data Access technology '{0}' is not licensed. Check the scheme in server URL string.", opcTechnology),
        "{54DB70AE}");

    return exception;
} // TryCheckLicense

} // TechnologyLicensingEasyDAClient

} // BriviNex.EasyOpc.DataAccess.Internal
