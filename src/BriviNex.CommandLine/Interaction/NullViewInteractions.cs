using System;
using System.Collections;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Views no value at all (the "None" value view).
/// </summary>
public class NullViewValueInteraction : IViewValueInteraction
{
    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    public object Clone() => new NullViewValueInteraction();

    /// <summary>
    /// Shows nothing, and reports the value as shown.
    /// </summary>
    public bool ViewValue(IServiceProvider serviceProvider, object value, Type showType, string title, bool allowCancel) => true;
}

/// <summary>
/// Views no sequence at all (the "None" sequence view).
/// </summary>
public class NullViewSequenceInteraction : IViewSequenceInteraction
{
    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    public object Clone() => new NullViewSequenceInteraction();

    /// <summary>
    /// Shows nothing.
    /// </summary>
    public void ViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title)
    {
    }
}

/// <summary>
/// Views no tree at all (the "None" tree view).
/// </summary>
public class NullViewTreeInteraction : IViewTreeInteraction
{
    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    public object Clone() => new NullViewTreeInteraction();

    /// <summary>
    /// Shows nothing.
    /// </summary>
    public void ViewTree(IServiceProvider serviceProvider, Type nodeType, ITreeTraversable treeTraversable, string title)
    {
    }
}
