using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>
/// Reports any issue related to an <see cref="EndpointDescriptor"/>.
/// </summary>
/// <remarks>
/// <para>The analyzer works solely on the value of the descriptor and does not have (should not have) any side-effect,
/// especially not change the descriptor while doing so. The endpoint is analyzed as a resource descriptor (its URL and
/// host).
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EndpointDescriptorValueAnalyzer : ValueAnalyzer<EndpointDescriptor>
{
    /// <summary>
    /// Singleton instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly EndpointDescriptorValueAnalyzer Instance = new();

    /// <summary>
    /// Supported diagnostics.
    /// </summary>
    /// <value>The list of supported diagnostics.</value>
    public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
        Array.Empty<GenericDiagnosticDescriptor>().Concat(ResourceDescriptorValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    /// <summary>
    /// Analyzes the endpoint descriptor, rejecting UNC computer names. Use the two-argument overload to allow them.
    /// </summary>
    public override IEnumerable<GenericDiagnostic> Analyze(EndpointDescriptor endpointDescriptor)
    {
        return Analyze(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), false);
    }

    /// <summary>
    /// Analyzes the endpoint descriptor.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="allowUncComputerNames">Whether UNC computer names are valid hosts.</param>
    [ItemNotNull]
    [NotNull]
    public IEnumerable<GenericDiagnostic> Analyze([NotNull] EndpointDescriptor endpointDescriptor, bool allowUncComputerNames)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        return ResourceDescriptorValueAnalyzer.Instance.Analyze(endpointDescriptor, allowUncComputerNames);
    }
}

}
