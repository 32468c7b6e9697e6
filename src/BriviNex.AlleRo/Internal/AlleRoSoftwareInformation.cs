using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;
using System.IO;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// Information about this software.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public sealed class AlleRoSoftwareInformation : SoftwareInformation
{
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    public AlleRoSoftwareInformation([NotNull] Assembly assembly)
        : base(Always.PassThroughNonNull(assembly, nameof(assembly)))
    {
    }

    /// <summary>
    /// Gets the notices.
    /// </summary>
    /// <param name="artifactsScanned">The artifacts scanned.</param>
    public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
    {
        // Validated before the first yield, but as an iterator this check runs only when
        // enumeration starts.
        artifactsScanned.RequiresAllNotNull();

        // Base class notice
        foreach (string notice in base.GetNotices(artifactsScanned))
            yield return notice;

        // Our own notice (legal notice)
        Stream legalNoticeStream = Assembly
            .GetManifestResourceStream(typeof(AlleRoSoftwareInformation), "LegalNotice-NewtonsoftJson.txt");
        // The legal notice is produced after every base notice, so callers see it last.
        yield return StreamExtension.ReadToString(legalNoticeStream);
    }

    /// <summary>
    /// Gets an array of referenced assembly names.
    /// </summary>
    /// <returns>An array of referenced assembly names.</returns>
    protected override IEnumerable<string> GetReferencedAssemblyNames()
    {
        // The three names are appended after the base list, keeping its order and adding these
        // assemblies to what is scanned.
        return base.GetReferencedAssemblyNames()
            .AppendOne("BriviNex.Mqtt")
            .AppendOne("BriviNex.MqttNet")
            .AppendOne("BriviNex.Pcap");
    }
}
