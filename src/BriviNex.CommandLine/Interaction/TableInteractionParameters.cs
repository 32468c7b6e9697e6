using System;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Parameters common to the tabular user interactions.
/// </summary>
public abstract class TableInteractionParameters : ICloneable
{
    private int _bufferWidth;
    private int _maximumElements = 100;
    private int _maximumKeyColumnWidth = 30;
    private int _maximumRefinementLevel;
    private int _maximumValueColumnWidth = 40;

    /// <summary>
    /// Creates a new instance with default parameters.
    /// </summary>
    protected TableInteractionParameters()
    {
    }

    /// <summary>
    /// Creates a new instance, duplicating parameters set in another instance.
    /// </summary>
    protected TableInteractionParameters(TableInteractionParameters parameters)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));

        _bufferWidth = parameters._bufferWidth;
        _maximumElements = parameters._maximumElements;
        _maximumKeyColumnWidth = parameters._maximumKeyColumnWidth;
        _maximumRefinementLevel = parameters._maximumRefinementLevel;
        _maximumValueColumnWidth = parameters._maximumValueColumnWidth;
    }

    /// <summary>
    /// The width of the text buffer the table is laid out in; zero means the width of the console buffer.
    /// </summary>
    public int BufferWidth
    {
        get => _bufferWidth;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _bufferWidth = value;
        }
    }

    /// <summary>
    /// The maximum number of sequence elements shown; the table is truncated after it.
    /// </summary>
    public int MaximumElements
    {
        get => _maximumElements;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumElements = value;
        }
    }

    /// <summary>
    /// The maximum width of the key column, in characters.
    /// </summary>
    public int MaximumKeyColumnWidth
    {
        get => _maximumKeyColumnWidth;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            _maximumKeyColumnWidth = value;
        }
    }

    /// <summary>
    /// How many ranks of less important members are shown as columns; zero shows the most important ones only.
    /// </summary>
    public int MaximumRefinementLevel
    {
        get => _maximumRefinementLevel;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumRefinementLevel = value;
        }
    }

    /// <summary>
    /// The maximum width of a value column, in characters.
    /// </summary>
    public int MaximumValueColumnWidth
    {
        get => _maximumValueColumnWidth;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
            _maximumValueColumnWidth = value;
        }
    }

    /// <summary>
    /// Creates a new copy of the object.
    /// </summary>
    public abstract object Clone();
}
