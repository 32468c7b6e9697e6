using System;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Parameters of the user interaction that views a value by dumping its members.
/// </summary>
public class DumpViewValueInteractionParameters
{
    private string _format = "";
    private int _maximumLevel = 2;

    /// <summary>
    /// Creates a new instance with default parameters.
    /// </summary>
    public DumpViewValueInteractionParameters()
    {
    }

    /// <summary>
    /// Creates a new instance, duplicating parameters set in another instance.
    /// </summary>
    public DumpViewValueInteractionParameters(DumpViewValueInteractionParameters parameters)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));

        _format = parameters._format;
        _maximumLevel = parameters._maximumLevel;
        OnlyPropertiesWithSetter = parameters.OnlyPropertiesWithSetter;
    }

    /// <summary>
    /// The format string the value itself is formatted with; empty for the default formatting.
    /// </summary>
    public string Format
    {
        get => _format;
        set => _format = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// The deepest level of nested objects whose members are dumped.
    /// </summary>
    public int MaximumLevel
    {
        get => _maximumLevel;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumLevel = value;
        }
    }

    /// <summary>
    /// Whether only the properties that have a setter are dumped.
    /// </summary>
    public bool OnlyPropertiesWithSetter { get; set; }
}
