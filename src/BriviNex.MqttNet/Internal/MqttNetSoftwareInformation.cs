/*
 * Extends the base software description with the MQTTnet legal notice, which is read from an
 * embedded resource.
 */
using System.Collections.Generic;
using System.Reflection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Internal;

namespace BriviNex.MqttNet.Internal;

/// <summary>
/// Describes software within AoM4.
/// </summary>
public class MqttNetSoftwareInformation : SoftwareInformation // internal
{
    public MqttNetSoftwareInformation(Assembly assembly)
        : base(Always.PassThroughNonNull(assembly, nameof(assembly)))
    {
    }

    /// <summary>
    /// Because this is an iterator, even the null check runs only once enumeration starts; the base
    /// notices are yielded first and the MQTTnet notice comes last.
    /// </summary>
    public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
    {
        // Validation
        Always.RequiresAllNotNull(artifactsScanned, nameof(artifactsScanned));

        foreach (var notice in base.GetNotices(artifactsScanned))
            yield return notice;
        yield return Assembly.GetManifestResourceStream(typeof(MqttNetSoftwareInformation), "LegalNotice-MQTTnet.txt").ReadToString();
    }
}
