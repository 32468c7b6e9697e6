using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

/// <summary>
/// An object to which <see cref="ReaderGroup" /> can be attached.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class UAPubSubSmartGroup : UAPubSubSmartObject
{
    #region Private Fields

    /// <summary>
    /// This is null until a reader group is attached.
    /// </summary>
    private ReaderGroup? _readerGroup;
    private int _usageCount;

    #endregion

    /// <summary>
    /// SDK reader group.
    /// </summary>
    [CanBeNull]
    public ReaderGroup? ReaderGroup
    {
        [Pure] get => _readerGroup;
        internal set => _readerGroup = value;
    }

    #region Public Properties

    /// <summary>
    /// The <see cref="UAPubSubSmartConnection" /> on which a reader group is created and configured.
    /// </summary>
    [CanBeNull]
    public UAPubSubSmartConnection? SmartConnection
    {
        [Pure] get => _smartConnection;
        internal set
        {
            // The change handler runs only when the reference actually changes, and it receives
            // the previous value.
            var oldValue = _smartConnection;
            _smartConnection = value;
            if (_smartConnection != oldValue)
                OnSmartConnectionChange(oldValue);
        }
    }

    #endregion

    /// <summary>
    /// On smart connection change.
    /// </summary>
    /// <param name="oldValue">The original (old) value.</param>
    protected virtual void OnSmartConnectionChange([CanBeNull] UAPubSubSmartConnection? oldValue)
    {
    }

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAPubSubSmartConnection? _smartConnection;

    /// <summary>
    /// Usage count.
    /// </summary>
    public int UsageCount
    {
        // Both read and write are plain and not atomic. Callers that change the count at the same
        // time must serialize their access themselves.
        [Pure] get => _usageCount;
        set => _usageCount = value;
    }
}

/// <summary>
/// An object attachable to a <see cref="UAPubSubSmartEngine" />.
/// </summary>
[ComVisible(false)]
public abstract class UAPubSubSmartObject
{
    /// <summary>
    /// A method responsible for updating the object result.
    /// </summary>
    protected abstract void UpdateObjectResult();

    #region Protected Methods

    /// <summary>
    /// On internal result change.
    /// </summary>
    /// <param name="oldValue">The original (old) value.</param>
    protected virtual void OnInternalResultChange([NotNull] OperationResult oldValue)
    {
        Always.RequiresNotNull(oldValue);

        // A change to the object's own result leads to recomputing the combined object result.
        UpdateObjectResult();
    }

    /// <summary>
    /// On parent result change.
    /// </summary>
    /// <param name="oldValue">The original (old) value.</param>
    protected virtual void OnParentResultChange([NotNull] OperationResult oldValue)
    {
        Always.RequiresNotNull(oldValue);

        // A change to the parent's result also leads to recomputing the combined object result.
        UpdateObjectResult();
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// A value of the result.
    /// </summary>
    /// <remarks>
    /// Must be set by derived classes when appropriate.
    /// </remarks>
    [NotNull]
    protected internal OperationResult InternalResult
    {
        get => _internalResult;
        set
        {
            Always.RequiresNotNull(value);

            // Setting an equal value is ignored, so reporting the same error again does not
            // trigger another recomputation.
            if (value == _internalResult)
                return;

            OperationResult oldValue = _internalResult;
            _internalResult = value;

            if (_internalResult != oldValue)
                OnInternalResultChange(oldValue);
        }
    }

    /// <summary>
    /// A value of the parent result.
    /// </summary>
    /// <remarks>
    /// Must be set by derived classes when appropriate.
    /// </remarks>
    [NotNull]
    protected internal OperationResult ParentResult
    {
        get => _parentResult;
        set
        {
            Always.RequiresNotNull(value);

            // Setting an equal value is ignored, so a cascade that repeats the same parent result
            // stops at this point.
            if (value == _parentResult)
                return;

            OperationResult oldValue = _parentResult;
            _parentResult = value;

            if (_parentResult != oldValue)
                OnParentResultChange(oldValue);
        }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Starts as Success, so an object with no errors reported adds nothing to its combined result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OperationResult _internalResult = OperationResult.Success;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OperationResult _parentResult = OperationResult.Success;

    #endregion

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
