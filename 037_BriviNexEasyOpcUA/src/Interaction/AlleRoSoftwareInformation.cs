using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Interaction
{
    /// <summary>
    /// Software information for this assembly that also lists BriviNex.Pcap among the referenced
    /// assembly names.
    /// </summary>
    [CLSCompliant(false), ComVisible(false)]
    public class AlleRoSoftwareInformation : BaseLib.Internal.SoftwareInformation
    {
        /// <summary>
        /// A null assembly is rejected before the base constructor runs.
        /// </summary>
        public AlleRoSoftwareInformation(
            [NotNull] Assembly assembly)
            : base(Always.PassThroughNonNull(assembly, nameof(assembly)))
        {
        }

        // method
        protected override IEnumerable<string> GetReferencedAssemblyNames()
        {
            return base.GetReferencedAssemblyNames().AppendOne("BriviNex.Pcap");
        }
    } // class AlleRoSoftwareInformation
}
