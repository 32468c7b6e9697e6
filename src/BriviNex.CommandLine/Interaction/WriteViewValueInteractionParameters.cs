using System;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Parameters of the user interaction that writes a value as a plain text dump.
/// </summary>
public class WriteViewValueInteractionParameters
{
    private int _maximumDepth = 2;

    /// <summary>
    /// Creates a new instance with default parameters.
    /// </summary>
    public WriteViewValueInteractionParameters()
    {
    }

    /// <summary>
    /// Creates a new instance, duplicating parameters set in another instance.
    /// </summary>
    public WriteViewValueInteractionParameters(WriteViewValueInteractionParameters parameters)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));

        _maximumDepth = parameters._maximumDepth;
    }

    /// <summary>
    /// The depth of nested objects that is written.
    /// </summary>
    public int MaximumDepth
    {
        get => _maximumDepth;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumDepth = value;
        }
    }
}
