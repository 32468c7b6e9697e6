/*
 * Pairs a node descriptor with the browse parameters to use for it, fixed at construction and
 * exposed through get-only properties.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client;

#region Using directives

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using BriviNex.EasyOpc.UA.Engine;

#endregion

internal class UABrowseEntry
{
    #region Constructors

    /// <summary>
    /// Uses UABrowseParameters.Default; the descriptor passes through PassThroughNonNull before
    /// going on to the two-argument constructor.
    /// </summary>
    public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor)
        : this(nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), UABrowseParameters.Default)
    {
    }

    /// <summary>
    /// Stores both arguments exactly as given, with no null check of its own.
    /// </summary>
    public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        NodeDescriptor = nodeDescriptor;
        BrowseParameters = browseParameters;
    }

    #endregion

    #region Public properties

    [NotNull]
    public UANodeDescriptor NodeDescriptor { get; }

    [NotNull]
    public UABrowseParameters BrowseParameters { get; }

    #endregion

    #region Mandatory invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
