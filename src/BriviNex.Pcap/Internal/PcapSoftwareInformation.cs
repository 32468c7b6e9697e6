/*
 * Supplies this assembly's software notices: the inherited notices first, then the SharpPcap and
 * PacketDotNet legal notice texts read from embedded resources. GetNotices is an iterator, so
 * nothing runs until a caller enumerates it.
 */
using System.Reflection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.Pcap.Internal;

/// <summary>Implementation of <see cref="BriviNex.BaseLib.Internal.SoftwareInformation"/>
/// for BriviNex.Pcap.</summary>
public class PcapSoftwareInformation : SoftwareInformation
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="assembly">Assembly.</param>
    public PcapSoftwareInformation(Assembly assembly) : base(Always.PassThroughNonNull(assembly,
        nameof(assembly)))
    {
    }

    /// <summary>
    /// Returns software notices.
    /// </summary>
    /// <param name="artifactsScanned">Contains artifacts that were already scanned.</param>
    public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
    {
        // Because this is an iterator body, this argument check runs only on the first MoveNext,
        // not when GetNotices is called.
        Always.RequiresAllNotNull(artifactsScanned, nameof(artifactsScanned));

        foreach (var notice in base.GetNotices(artifactsScanned))
        {
            yield return notice;
        }
        // The type overload scopes the resource name by that type's namespace, so each text must
        // be embedded under BriviNex.Pcap.Internal.
        yield return Assembly.GetManifestResourceStream(typeof(PcapSoftwareInformation), "LegalNotice-SharpPcap.txt").ReadToString();
        yield return Assembly.GetManifestResourceStream(typeof(PcapSoftwareInformation), "LegalNotice-PacketDotNet.txt").ReadToString();
    }
}
