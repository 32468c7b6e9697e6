namespace BriviNex.CommandLine;

/// <summary>
/// Determines the view of a browse element sequence.
/// </summary>
public enum ViewSequenceType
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
    /// Show a simple list of element names.
    /// </summary>
    Simple,

    /// <summary>
    /// Show a table of element properties.
    /// </summary>
    Table,

    /// <summary>
    /// Browse the entire sequence.
    /// </summary>
    Browse,
}
