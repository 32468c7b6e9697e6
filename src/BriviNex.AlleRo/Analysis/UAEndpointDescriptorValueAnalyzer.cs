#nullable enable

using System;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// Provides diagnostics on an <see cref="UAEndpointDescriptor"/> value on the level of UA client/server endpoint.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
#if !EASYOPC_NOTESTERS
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
#endif
public class UAEndpointDescriptorValueAnalyzer
:
    BaseLib.Analysis.ValueAnalyzer<UAEndpointDescriptor>
{
    /// <summary>
    /// The singleton instance.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UAEndpointDescriptorValueAnalyzer Instance = new UAEndpointDescriptorValueAnalyzer();

    #region Public Properties

    #region SupportedDiagnostics

    /// <inheritdoc/>
    public override System.Collections.Generic.IReadOnlyList<BaseLib.Analysis.GenericDiagnosticDescriptor> SupportedDiagnostics
        =>
        Array.Empty<BaseLib.Analysis.GenericDiagnosticDescriptor>().
        Concat(BaseLib.Analysis.EndpointDescriptorValueAnalyzer.Instance.SupportedDiagnostics).
        Concat(UAEndpointSchemeValueAnalyzer.Instance.SupportedDiagnostics).
        Concat(UASecurityPolicyUriStringValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    #endregion

    #endregion

    #region Public Methods

    #region Analyze() Method

    /// <summary>
    /// Returns the diagnostics on an <see cref="UAEndpointDescriptor"/> value on the level of UA client/server endpoint.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// The value to analyze.
    /// </param>
    /// <returns>
    /// <see cref="BaseLib.Analysis.GenericDiagnostic"/> instances that contain the analysis results.
    /// </returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    [JetBrains.Annotations.MustUseReturnValue]
    public override System.Collections.Generic.IEnumerable<BaseLib.Analysis.GenericDiagnostic> Analyze(UAEndpointDescriptor endpointDescriptor)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(endpointDescriptor);

        return AnalyzeIterator(endpointDescriptor);
    }

    #endregion

    #endregion

    #region Private Methods

    private static System.Collections.Generic.IEnumerable<BaseLib.Analysis.GenericDiagnostic> AnalyzeIterator(UAEndpointDescriptor endpointDescriptor)
    {
        #region EndpointDescriptor Base Class

        foreach (var diagnostic in BaseLib.Analysis.EndpointDescriptorValueAnalyzer.Instance.Analyze(endpointDescriptor))
            yield return diagnostic;

        #endregion

        #region Scheme

        var scheme = endpointDescriptor.Scheme;
        if (scheme is not null)
        {
            foreach (var diagnostic in UAEndpointSchemeValueAnalyzer.Instance.Analyze(scheme))
                yield return diagnostic;
        }

        #endregion

        #region EndpointSelectionPolicy

        var endpointSelectionPolicy = endpointDescriptor.EndpointSelectionPolicy;
        if (endpointSelectionPolicy is not null)
        {
            foreach (var diagnostic in UASecurityPolicyUriStringValueAnalyzer.Instance.Analyze(endpointSelectionPolicy.CommunicationProfile.SecurityPolicyUriString))
                yield return diagnostic;
        }
        #endregion
    }

    #endregion
}
