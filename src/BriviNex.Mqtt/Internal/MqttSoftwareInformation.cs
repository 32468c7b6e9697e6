/*
 * Extends the base software information for an assembly by yielding every notice the base class
 * gives and then one more, read as text from a resource embedded in that same assembly.
 */
namespace BriviNex.Mqtt.Internal;

using System.Reflection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;

public class MqttSoftwareInformation : SoftwareInformation
{
    public MqttSoftwareInformation(Assembly assembly)
        : base(Always.PassThroughNonNull(assembly, nameof(assembly)))
    {
    }

    public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
    {
        // Because this is an iterator, the check runs only when enumeration starts, not when the
        // method is called.
        Always.RequiresAllNotNull(artifactsScanned, nameof(artifactsScanned));
        foreach (string notice in base.GetNotices(artifactsScanned))
        {
            yield return notice;
        }

        // The resource name is resolved within the namespace of MqttSoftwareInformation, and its
        // whole text becomes a single notice.
        yield return
            this.Assembly.GetManifestResourceStream(typeof(MqttSoftwareInformation), "LegalNotice-System.Net.Mqtt.txt")
                .ReadToString();
    }
}
