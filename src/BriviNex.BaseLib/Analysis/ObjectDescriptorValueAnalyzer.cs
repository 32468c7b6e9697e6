using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>
/// Reports any issue related to an <see cref="ObjectDescriptor"/>.
/// </summary>
/// <remarks>
/// <para>The analyzer works solely on the value of the descriptor and does not have (should not have) any side-effect,
/// especially not change the descriptor while doing so.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ObjectDescriptorValueAnalyzer : ValueAnalyzer<ObjectDescriptor>
{
    // Static fields

    /// <summary>
    /// Singleton instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly ObjectDescriptorValueAnalyzer Instance = new();

    /// <summary>
    /// Supported diagnostics.
    /// </summary>
    /// <value>The list of supported diagnostics.</value>
    /// <remarks>
    /// See <see cref="Microsoft.CodeAnalysis.Diagnostics.DiagnosticAnalyzer.SupportedDiagnostics"/>.
    /// </remarks>
    /// <threadsafety static="true" instance="true"/>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
        Array.Empty<GenericDiagnosticDescriptor>().Concat(EndpointDescriptorValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    /// <summary>
    /// The argument is checked at once. The diagnostics themselves are produced lazily by the local
    /// iterator, so a null argument throws at the call and not at the first enumeration.
    /// </summary>
    public override IEnumerable<GenericDiagnostic> Analyze(ObjectDescriptor objectDescriptor)
    {
        Always.RequiresNotNull(objectDescriptor, nameof(objectDescriptor));

        return AnalyzeIterator();

        IEnumerable<GenericDiagnostic> AnalyzeIterator()
        {
            // The cast to EndpointDescriptor throws InvalidCastException when the descriptor is
            // not of that type. Passing true lets UNC computer names through as valid hosts.
            foreach (var genericDiagnostic in EndpointDescriptorValueAnalyzer.Instance.Analyze((EndpointDescriptor)objectDescriptor, true))
                yield return genericDiagnostic;
        }
    }
}

}
