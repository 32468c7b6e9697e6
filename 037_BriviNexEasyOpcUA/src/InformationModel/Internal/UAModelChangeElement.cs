using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Information about a change in one particular node in the address space of a server.
/// </summary>
/// <remarks>
/// All OPC UA attributes obtained via <see cref="IUAReadOnlyModelProvider"/> are per node.
/// Therefore, <see cref="UANodeDescriptor"/> is the one to be used to identify the affected node.
/// </remarks>
[ComVisible(false)]
public class UAModelChangeElement
{
    #region Constructors and Destructors

    public UAModelChangeElement([NotNull] UANodeDescriptor affectedNodeDescriptor, UAModelChangeVerbs verbs)
    {
        // Argument checks
        Always.RequiresNotNull(affectedNodeDescriptor, "affectedNodeDescriptor");

        // Capture parameters
        _affectedNodeDescriptor = affectedNodeDescriptor;
        Verbs = verbs;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
#if INVARIANTS
        // Invariant(s)
        Invariant.Require(AffectedNodeDescriptor != null);
#endif
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Node or reference affected.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UANodeDescriptor AffectedNodeDescriptor
    {
        get => _affectedNodeDescriptor;
        set => _affectedNodeDescriptor = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// Type definition of the affected node.
    /// </summary>
    [CanBeNull]
    public UANodeDescriptor TypeDefinition { get; set; }

    /// <summary>
    /// Verbs describing the kind of change.
    /// </summary>
    public UAModelChangeVerbs Verbs { get; set; }

    #endregion

    #region Private fields

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UANodeDescriptor _affectedNodeDescriptor;
    #endregion
}
