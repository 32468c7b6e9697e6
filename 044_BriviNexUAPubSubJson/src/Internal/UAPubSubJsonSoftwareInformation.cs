using System.Collections.Generic;
using System.Reflection;

using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;

using static BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.UAPubSubJson.Internal
{
    /// <summary>
    /// Software information registered for BriviNex.UAPubSubJson.dll.
    /// </summary>
    public class UAPubSubJsonSoftwareInformation : SoftwareInformation
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAPubSubJsonSoftwareInformation([NotNull] Assembly assembly)
            : base(PassThroughNonNull(assembly, nameof(assembly)))
        {
        }

        /// <summary>
        /// Returns the notices associated with the package. They may contain license texts, copyright notices, acknowledgements.
        /// </summary>
        public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
        {
            // The base notices are yielded first, followed by the notice text that is embedded in
            // this assembly.
            RequiresAllNotNull(artifactsScanned, nameof(artifactsScanned));

            foreach (string notice in base.GetNotices(artifactsScanned))
                yield return notice;

            // The resource name is resolved relative to the namespace of this type, so moving the
            // class or renaming the resource makes the stream null.
            yield return base.Assembly.GetManifestResourceStream(typeof(UAPubSubJsonSoftwareInformation), "LegalNotice-NewtonsoftJson.txt").ReadToString();
        }
    }
}
