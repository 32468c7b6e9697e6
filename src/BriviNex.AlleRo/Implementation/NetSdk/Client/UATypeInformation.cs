using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// A collection of information about OPC UA type.
/// </summary>
internal class UATypeInformation
{
    /// <summary>
    /// The fields are hidden from the debugger because the public read-only properties expose the
    /// same values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly UANodeId _dataTypeId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _valueRank;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Type _elementType;

    /// <summary>
    /// Initializes a new instance of the <see cref="UATypeInformation" /> class.
    /// </summary>
    /// <param name="dataTypeId">The data type identifier.</param>
    /// <param name="valueRank">The value rank (scalar or array).</param>
    /// <param name="elementType">The .NET type of variable or of element of array.</param>
    public UATypeInformation([NotNull] UANodeId dataTypeId, int valueRank, [NotNull] Type elementType)
    {
        _dataTypeId = dataTypeId;
        // The value rank is stored exactly as given, without range checks, so any integer the
        // caller passes is reported back unchanged.
        _valueRank = valueRank;
        _elementType = elementType;
    }

    /// <summary>
    /// Gets the data type identifier.
    /// </summary>
    /// <value>The data type identifier.</value>
    [NotNull]
    public UANodeId DataTypeId
    {
        get { return _dataTypeId; }
    }

    /// <summary>
    /// Gets the value rank (scalar or array).
    /// </summary>
    /// <value>The value rank.</value>
    public int ValueRank
    {
        get { return _valueRank; }
    }

    /// <summary>
    /// Gets the .NET type of the variable or of the element of the array.
    /// </summary>
    /// <value>The element type.</value>
    [NotNull]
    public Type ElementType
    {
        get { return _elementType; }
    }

    /// <summary>
    /// Returns a string that represents the current <see cref="UATypeInformation" />.
    /// </summary>
    /// <returns>
    /// A string that represents the current object, providing data type, value rank, and element type information.
    /// </returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Example output shape: the element type first, then the data type node, then the rank, as
        // in "System.Int32 <- i=6, valueRank:-1"; this is for diagnostics and is not meant to be
        // parsed.
        return $"{ElementType} <- {DataTypeId}, valueRank:{ValueRank}";
    }

    /// <summary>
    /// Defines the object invariant.
    /// </summary>
    // ReSharper disable once UnusedMember.Local
    [UsedImplicitlyAttribute]
    private void ObjectInvariant()
    {
    }
}
