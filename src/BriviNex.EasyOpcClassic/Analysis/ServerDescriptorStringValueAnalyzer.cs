// Named by ServerDescriptorStringValueDomain (ValueDomains/NamespaceDoc.cs); written after
// UAEndpointDescriptorStringValueAnalyzer of the OPC UA client.
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.Analysis
{
    /// <summary>
    /// Provides diagnostics on a <see cref="string"/> value that should be conforming to the syntax accepted by the
    /// <see cref="ServerDescriptor(string)"/> constructor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(true)]
    public class ServerDescriptorStringValueAnalyzer : ValueAnalyzer<string>
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly ServerDescriptorStringValueAnalyzer Instance = new ServerDescriptorStringValueAnalyzer();

        /// <inheritdoc/>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
            Array.Empty<GenericDiagnosticDescriptor>().Concat(ServerDescriptorValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

        /// <summary>
        /// Returns the diagnostics of the server descriptor made from the string.
        /// </summary>
        [MustUseReturnValue]
        public override IEnumerable<GenericDiagnostic> Analyze(string value)
        {
            Always.RequiresNotNull(value, nameof(value));
            return AnalyzeIterator(value);
        }

        private static IEnumerable<GenericDiagnostic> AnalyzeIterator([NotNull] string value)
        {
            foreach (GenericDiagnostic diagnostic in ServerDescriptorValueAnalyzer.Instance.Analyze(new ServerDescriptor(value)))
                yield return diagnostic;
        }
    }
}
