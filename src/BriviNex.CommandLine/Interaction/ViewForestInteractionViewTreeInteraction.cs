using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Views a tree through a forest view, as the forest of the children of its root.
/// </summary>
public class ViewForestInteractionViewTreeInteraction : IViewTreeInteraction, IStringFormat
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="viewForestInteraction">The forest view to show the trees with.</param>
    public ViewForestInteractionViewTreeInteraction([NotNull] IViewForestInteraction viewForestInteraction)
    {
        Always.RequiresNotNull(viewForestInteraction, nameof(viewForestInteraction));

        ViewForestInteraction = viewForestInteraction;
    }

    /// <summary>
    /// Gets the forest view the trees are shown with.
    /// </summary>
    [NotNull]
    public IViewForestInteraction ViewForestInteraction { get; }

    /// <summary>
    /// Gets or sets the format of the forest view, if it has one.
    /// </summary>
    public string Format
    {
        get => (ViewForestInteraction as IStringFormat)?.Format ?? "";
        set
        {
            if (ViewForestInteraction is IStringFormat stringFormat)
                stringFormat.Format = value;
        }
    }

    /// <summary>
    /// Creates a copy of this instance, with a copy of the forest view.
    /// </summary>
    public object Clone() => new ViewForestInteractionViewTreeInteraction((IViewForestInteraction)ViewForestInteraction.Clone());

    /// <summary>
    /// Tests the format with the forest view, if it has one.
    /// </summary>
    public Exception? TestFormat(string format) => (ViewForestInteraction as IStringFormat)?.TestFormat(format);

    /// <summary>
    /// Views the tree as a forest.
    /// </summary>
    public void ViewTree(IServiceProvider serviceProvider, Type nodeType, ITreeTraversable treeTraversable, string title)
    {
        Always.RequiresNotNull(treeTraversable, nameof(treeTraversable));

        ViewForestInteraction.ViewForest(serviceProvider, nodeType,
            treeTraversable.Cast<object>().ToForestTraversable(), title);
    }
}
