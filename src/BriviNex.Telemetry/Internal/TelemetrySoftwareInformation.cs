using System.Collections.Generic;
using System.Reflection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.Telemetry.Internal
{
    /// <summary>
    /// Represents the software information.
    /// </summary>
    public class TelemetrySoftwareInformation : SoftwareInformation
    {
        /// <summary>
        /// Constructs the instance.
        /// </summary>
        /// <param name="assembly">The assembly the software installation is based on.</param>
        public TelemetrySoftwareInformation(Assembly assembly)
            : base(Always.PassThroughNonNull(assembly, nameof(assembly)))
        {
        }

        /// <inheritdoc/>
        // ncrunch: no coverage start
        public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
        {
            // The base notices come first, then this library's own licence block.
            foreach (string notice in base.GetNotices(artifactsScanned))
                yield return notice;

            // The Apache licence text is read from an embedded resource in the assembly this
            // instance was built from. It is resolved against this type's namespace, so the
            // resource name must match that.
            yield return
                "OpenTelemetry (Apache License 2.0)\n" +
                "OpenTelemetry.Api (Apache License 2.0)\n" +
                "OpenTelemetry.Exporter.Console (Apache License 2.0)\n" +
                "\n" +
                base.Assembly.GetManifestResourceStream(typeof(TelemetrySoftwareInformation), "LICENSE-2.0.txt").ReadToString();
        }

        // ncrunch: no coverage end
    }
}
