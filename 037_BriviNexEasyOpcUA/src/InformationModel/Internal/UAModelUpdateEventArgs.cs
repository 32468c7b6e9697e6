using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Contains arguments for the model update event.
/// </summary>
[ComVisible(false)]
public class UAModelUpdateEventArgs : EventArgs
{
    #region Constructors and Destructors

    /// <summary>
    /// Simple constructor.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// An instance of the endpoint descriptor class.
    /// </param>
    /// <param name="kind">
    /// Kind.
    /// </param>
    public UAModelUpdateEventArgs([NotNull] UAEndpointDescriptor endpointDescriptor, UAModelUpdateKind kind) : this(Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), null)
    {
        Kind = kind;
    }

    /// <summary>
    /// Simple constructor.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// Endpoint descriptor whose model has changed, or the whole server. An instance of the endpoint descriptor class.
    /// </param>
    /// <param name="modelChangeElementList">
    /// Detailed information on which nodes changed, to facilitate processing of the event on the client side.
    /// </param>
    public UAModelUpdateEventArgs([NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull, ItemNotNull] IReadOnlyList<UAModelChangeElement> modelChangeElementList)
    {
        // Argument checks
        Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        Always.RequiresNullOrAllNotNull(modelChangeElementList, "modelChangeElementList");

        // Capture parameters
        _endpointDescriptor = endpointDescriptor;
        Kind = UAModelUpdateKind.ModelChange;
        ModelChangeElementList = modelChangeElementList;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
#if INVARIANTS
        Invariant.Require(EndpointDescriptor != null);
#endif
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Endpoint descriptor whose model has changed, or the whole server.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor
    {
        get => _endpointDescriptor;
        set => _endpointDescriptor = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// Kind of update.
    /// </summary>
    public UAModelUpdateKind Kind { get; set; }

    /// <summary>
    /// Detailed information on which nodes changed, to facilitate processing of the event on the client side.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    public IReadOnlyList<UAModelChangeElement> ModelChangeElementList
    {
        get => _modelChangeElementList;
        set => _modelChangeElementList = Always.PassThroughNullOrAllNonNull(value, "value");
    }
    #endregion

    #region Private Fields

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAEndpointDescriptor _endpointDescriptor;
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    private IReadOnlyList<UAModelChangeElement>? _modelChangeElementList;
    #endregion
}
