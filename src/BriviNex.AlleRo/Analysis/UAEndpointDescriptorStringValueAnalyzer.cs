#nullable enable

using System;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Analysis;

/// <summary>
/// Provides diagnostics on a <see cref="string"/> value that should be conforming to the syntax accepted by <see cref="UAEndpointDescriptor(System.String)"/> constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
#if !EASYOPC_NOTESTERS
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
#endif
public class UAEndpointDescriptorStringValueAnalyzer
:
    BaseLib.Analysis.ValueAnalyzer<string>
{
    /// <summary>
    /// The singleton instance.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly UAEndpointDescriptorStringValueAnalyzer Instance = new UAEndpointDescriptorStringValueAnalyzer();

    #region Public Properties

    #region SupportedDiagnostics

    /// <inheritdoc/>
    public override System.Collections.Generic.IReadOnlyList<BaseLib.Analysis.GenericDiagnosticDescriptor> SupportedDiagnostics
        =>
        Array.Empty<BaseLib.Analysis.GenericDiagnosticDescriptor>().Concat(UAEndpointDescriptorValueAnalyzer.Instance.SupportedDiagnostics).AsIReadOnlyList();

    #endregion

    #endregion

    #region Public Methods

    #region Analyze() Method

    /// <summary>
    /// Returns the diagnostics on a <see cref="string"/> value that should be conforming to the syntax accepted by <see cref="UAEndpointDescriptor(System.String)"/> constructor.
    /// </summary>
    /// <param name="value">
    /// Value that should be conforming to the syntax accepted by <see cref="UAEndpointDescriptor(System.String)"/> constructor.
    /// </param>
    /// <returns>
    /// <see cref="BaseLib.Analysis.GenericDiagnostic"/> instances that contain the analysis results.
    /// </returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    [JetBrains.Annotations.MustUseReturnValue]
    public override System.Collections.Generic.IEnumerable<BaseLib.Analysis.GenericDiagnostic> Analyze(string value)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(value);

        return AnalyzeIterator(value);
    }

    #endregion

    #endregion

    #region Private Methods

    private static System.Collections.Generic.IEnumerable<BaseLib.Analysis.GenericDiagnostic> AnalyzeIterator(string value)
    {
        var uaEndpointDescriptor = new UAEndpointDescriptor(value);
        foreach (var diagnostic in UAEndpointDescriptorValueAnalyzer.Instance.Analyze(uaEndpointDescriptor))
            yield return diagnostic;
    }

    #endregion
}
