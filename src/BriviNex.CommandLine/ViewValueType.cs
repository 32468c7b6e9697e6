namespace BriviNex.CommandLine;

/// <summary>
/// Determines the view of a browse path value dictionary.
/// </summary>
public enum ViewValueType
{
    /// <summary>
    /// Default view.
    /// </summary>
    Default,

    /// <summary>
    /// Do not show anything.
    /// </summary>
    None,

    /// <summary>
    /// Show a dictionary of element names.
    /// </summary>
    Simple,

    /// <summary>
    /// Show individual element values as properties of a list.
    /// </summary>
    Properties,

    /// <summary>
    /// Show a table.
    /// </summary>
    Table,

    /// <summary>
    /// Write, then show a dictionary of element names.
    /// </summary>
    Write,

    /// <summary>
    /// Show an ObjectDump of dictionary of element names to values.
    /// </summary>
    Dump,

    /// <summary>
    /// Save a JSON to a file.
    /// </summary>
    Save,
}
