namespace BriviNex.EasyOpc.UA.Browsing.Internal;

/// <summary>
/// The root node holds the three parameter sets of the client component, and none of the three may
/// be set to null.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUARootBrowseNode
{
    /// <summary>
    /// Instance parameters of the OPC-UA client component.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.Engine.EasyUAClientInstanceParameters ClientInstanceParameters { get; set; }

    /// <summary>
    /// Isolated parameters of the OPC-UA client component.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.Engine.EasyUAClientAdaptableParameters ClientIsolatedParameters { get; set; }

    /// <summary>
    /// Shared parameters of the OPC-UA client component.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.Engine.EasyUAClientSharedParameters ClientSharedParameters { get; set; }
}
