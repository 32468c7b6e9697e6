namespace BriviNex.CommandLine;

/// <summary>
/// Determines the view type of a browse element tree.
/// </summary>
public enum ViewTreeType
{
    /// <summary>
    /// Default view.
    /// </summary>
    Default, // ReSharper disable once UnusedMember.Global

    /// <summary>
    /// Do not show anything.
    /// </summary>
    None,

    /// <summary>
    /// Show a simple tree of element names.
    /// </summary>
    Simple,

    /// <summary>
    /// Show a table of element properties.
    /// </summary>
    Table,
}
