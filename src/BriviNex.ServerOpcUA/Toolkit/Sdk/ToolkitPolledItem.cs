/*
 * Immutable record of what a polled read needs: the system context, the variable node, the
 * attribute id, the data encoding and the index range. Each value is fixed at construction and
 * exposed only through read-only getters.
 */
using JetBrains.Annotations;
using Opc.Ua;
// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

/// <summary>
/// An item that is polled. Internal used only.
/// </summary>
internal class ToolkitPolledItem
{
    private readonly uint _attributeId;
    private readonly QualifiedName _dataEncoding;
    private readonly NumericRange _indexRange;

    [NotNull]
    private readonly ISystemContext _systemContext;

    [NotNull]
    private readonly BaseVariableState _variableState;

    #region Constructor

    /// <summary>
    /// No null checks are made here; the annotations require context, variable and encoding to be
    /// non-null, while indexRange is a NumericRange value and carries no such requirement.
    /// </summary>
    public ToolkitPolledItem([NotNull] ISystemContext systemContext, [NotNull] BaseVariableState variableState,
        uint attributeId, [NotNull] QualifiedName dataEncoding, NumericRange indexRange)
    {
        _attributeId = attributeId;
        _dataEncoding = dataEncoding;
        _indexRange = indexRange;
        _systemContext = systemContext;
        _variableState = variableState;
    } // ToolkitPolledItem

    #endregion

    /// <summary>
    /// The OPC UA attribute to read from the variable, kept as the raw numeric attribute id rather
    /// than a typed value.
    /// </summary>
    public uint AttributeId
    {
        [Pure]
        get
        {
            return _attributeId;
        } // get
    } // AttributeId

    [NotNull]
    public QualifiedName DataEncoding
    {
        [Pure]
        get
        {
            return _dataEncoding;
        } // get
    } // DataEncoding

    public NumericRange IndexRange
    {
        [Pure]
        get
        {
            return _indexRange;
        } // get
    } // IndexRange

    [NotNull]
    public ISystemContext SystemContext
    {
        [Pure]
        get
        {
            return _systemContext;
        } // get
    } // SystemContext

    [NotNull]
    public BaseVariableState VariableState
    {
        [Pure]
        get
        {
            return _variableState;
        } // get
    } // VariableState
} // ToolkitPolledItem

} // namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
