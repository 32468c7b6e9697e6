using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

#pragma warning disable 1591

/// <summary>
/// Represents a descriptor for a single node in a model address that changed.
/// </summary>
[ComVisible(false)]
public class UAModelChangeElement
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAModelChangeElement"/> class.
    /// </summary>
    /// <param name="affectedNodeDescriptor">Descriptor of affected node.</param>
    /// <param name="verbs">Verbs describing the change.</param>
    public UAModelChangeElement(
        [NotNull] UANodeDescriptor affectedNodeDescriptor,
        UAModelChangeVerbs verbs)
    {
        // AffectedNodeDescriptor is never null: both this constructor and the setter reject null.
        affectedNodeDescriptor.RequiresNotNull("affectedNodeDescriptor");

        _affectedNodeDescriptor = affectedNodeDescriptor;
        Verbs = verbs;
    }

    /// <summary>
    /// Gets or sets the descriptor of affected node.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UANodeDescriptor AffectedNodeDescriptor
    {
        get => _affectedNodeDescriptor;
        // Throws ArgumentNullException on null, matching the InvalidValue attribute above.
        set => _affectedNodeDescriptor = value.PassThroughNonNull("value");
    }

    /// <summary>
    /// Gets or sets the descriptor of type definition.
    /// </summary>
    [CanBeNull]
    public UANodeDescriptor? TypeDefinition { get; set; }

    /// <summary>
    /// Gets or sets the verb.
    /// </summary>
    public UAModelChangeVerbs Verbs { get; set; }

    #region Object Invariant Support

    /// <summary>
    /// Empty because the only invariant, a non-null affected node, is already enforced by the
    /// constructor and setter.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UANodeDescriptor _affectedNodeDescriptor;

    #endregion
}
