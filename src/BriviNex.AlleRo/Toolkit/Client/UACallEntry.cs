/*
 * Holds one entry of a batch method call: the object node, the method node and the input
 * arguments, stored as given and read back through get-only properties.
 */
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

#region Using directives


using JetBrains.Annotations;

#endregion

/// <summary>
/// A batch call entry.
/// </summary>
internal class UACallEntry
{
    #region Constructor

    public UACallEntry(
        [NotNull] UANodeDescriptor objectNodeDescriptor,
        [NotNull] UANodeDescriptor methodNodeDescriptor,
        [NotNull] [ItemCanBeNull] object?[] inputArguments)
    {
        ObjectNodeDescriptor = objectNodeDescriptor;
        MethodNodeDescriptor = methodNodeDescriptor;
        // The array reference is stored, not copied, so later changes the caller makes to its
        // elements show through InputArguments.
        InputArguments = inputArguments;
    }

    #endregion

    #region Public properties

    [ItemCanBeNull]
    [NotNull]
    public object?[] InputArguments { get; }

    [NotNull]
    public UANodeDescriptor MethodNodeDescriptor { get; }

    [NotNull]
    public UANodeDescriptor ObjectNodeDescriptor { get; }

    #endregion

    #region Mandatory invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
