/*
 * Extends the base software information with this library's legal notices and the names of the
 * referenced project assemblies. GetNotices is an iterator: it first yields the base notices, then
 * two third-party notices whose text is read from embedded resources looked up relative to this
 * type's namespace.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.EasySparkplug.Internal
{
    /// <summary>
    /// Provides information about the <i>EasySparkplug</i> library.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public sealed class EasySparkplugSoftwareInformation : SoftwareInformation
    {
        #region Constructors

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        public EasySparkplugSoftwareInformation([NotNull] Assembly assembly)
            : base(assembly.PassThroughNonNull(nameof(assembly)))
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns legal notices of the software package, which must be mentioned in the documentation.
        /// </summary>
        public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
        {
            // As this is an iterator, the argument check runs on the first MoveNext and not when
            // GetNotices is called.
            artifactsScanned.RequiresAllNotNull(nameof(artifactsScanned));

            // The same artifactsScanned set is passed on to the base, so both levels work against
            // one shared set.
            foreach (var notice in base.GetNotices(artifactsScanned))
                yield return notice;

            // -- Referenced assemblies --
            yield return
                "SparkplugNet (MIT License)\n\n" +
                base.Assembly.GetManifestResourceStream(
                        type: typeof(EasySparkplugSoftwareInformation),
                        name: "LegalNotice-SparkplugNet.txt"
                    )
                    .ReadToString();

            // Like the previous notice, the text is a fixed heading followed by the resource's
            // content, resolved in this type's namespace.
            yield return
                "protobuf-net\n\n" +
                base.Assembly.GetManifestResourceStream(
                        type: typeof(EasySparkplugSoftwareInformation),
                        name: "LegalNotice-protobuf-net.txt"
                    )
                    .ReadToString();
        }


        /// <summary>
        /// Gets the assembly names of other referenced projects (not third-party).
        /// </summary>
        protected override IEnumerable<string> GetReferencedAssemblyNames()
        {
            // Adds the MqttNet project assembly after those listed by the base.
            return base.GetReferencedAssemblyNames()
                .AppendOne("BriviNex.MqttNet");
        }
        #endregion
    }
}
