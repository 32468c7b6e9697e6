using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// An OPC UA server data variable node. Its value is given by its read data, or by the handlers of the Read event;
/// writes go to the handlers of the Write event, and (with write loopback) become the value read.
/// </summary>
[Serializable]
[ComVisible(false)]
[DefaultEvent("Read")]
[DisplayName("OPC-UA Data Variable")]
[TypeConverter(typeof(UADataVariableConverter))]
[ToolboxItem(false)]
[ExceptionContractAnnotation(true)]
public class UADataVariable : UAServerNode
{
    #region Construction

    /// <summary>
    /// Default value for the <see cref="MinimumSamplingInterval"/> property (no minimum of its own).
    /// </summary>
    public const int DefaultMinimumSamplingInterval = 0;

    /// <summary>
    /// Initializes a new instance of the <see cref="UADataVariable"/> class, with an empty name.
    /// </summary>
    [ThrowsNothing]
    public UADataVariable()
        : this("")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UADataVariable"/> class with the specified name.
    /// </summary>
    /// <param name="name">The name of the data variable.</param>
    [Throws(typeof(ArgumentNullException))]
    public UADataVariable([NotNull] string name)
        : base(Always.PassThroughNonNull(name, nameof(name)))
    {
    }

    /// <summary>
    /// Copy constructor. The event handlers are not copied.
    /// </summary>
    /// <param name="dataVariable">The data variable to copy.</param>
    [Throws(typeof(ArgumentNullException))]
    public UADataVariable([NotNull] UADataVariable dataVariable)
        : base(Always.PassThroughNonNull(dataVariable, nameof(dataVariable)))
    {
        ArrayDimensions.AddRange(dataVariable.ArrayDimensions);
        DataTypeId = dataVariable.DataTypeId;
        IsReadable = dataVariable.IsReadable;
        IsWritable = dataVariable.IsWritable;
        MinimumSamplingInterval = dataVariable.MinimumSamplingInterval;
        ReadAttributeData = dataVariable.ReadAttributeData.TypedClone();
        UseDataPolling = dataVariable.UseDataPolling;
        WritableSourceTimestamp = dataVariable.WritableSourceTimestamp;
        WritableStatusCode = dataVariable.WritableStatusCode;
        WriteAttributeData = dataVariable.WriteAttributeData.TypedClone();
        WriteLoopback = dataVariable.WriteLoopback;
    }

    /// <summary>
    /// Creates a new data variable with the specified name, and adds it to the specified parent node.
    /// </summary>
    /// <param name="parentNode">The node that will contain the new data variable.</param>
    /// <param name="name">The name of the new data variable.</param>
    /// <returns>The data variable created.</returns>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static UADataVariable CreateIn([NotNull] UAServerNode parentNode, [NotNull] string name)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));
        Always.RequiresNotNull(name, nameof(name));

        var dataVariable = new UADataVariable(name);
        parentNode.Add(dataVariable);
        return dataVariable;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The access levels given to clients, made from the readable and writable settings.
    /// </summary>
    [Browsable(false)]
    [DisplayName("Access Levels")]
    [ThrowsNothing]
    public UAAccessLevels AccessLevels =>
        (IsReadable ? UAAccessLevels.CurrentRead : UAAccessLevels.None) |
        (IsWritable ? UAAccessLevels.CurrentWrite : UAAccessLevels.None) |
        (WritableStatusCode ? UAAccessLevels.StatusWrite : UAAccessLevels.None) |
        (WritableSourceTimestamp ? UAAccessLevels.TimestampWrite : UAAccessLevels.None);

    /// <summary>
    /// The lengths of the array dimensions of the value; empty for a scalar, and 0 for a dimension of any length.
    /// </summary>
    [Category("Value")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Array Dimensions")]
    [NotNull]
    [ThrowsNothing]
    public List<int> ArrayDimensions { get; } = new List<int>();

    /// <summary>
    /// The node ID of the data type of the value.
    /// </summary>
    [Category("Value")]
    [DisplayName("Data Type ID")]
    [NotNull]
    [PropertyBehavior(true)]
    public UANodeId DataTypeId
    {
        [ThrowsNothing]
        get => _dataTypeId;
        [Throws(typeof(ArgumentNullException))]
        set => _dataTypeId = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Determines whether clients can read the value.
    /// </summary>
    [Category("Access")]
    [DefaultValue(true)]
    [DisplayName("Is Readable")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool IsReadable { get; set; } = true;

    /// <summary>
    /// Determines whether clients can write the value.
    /// </summary>
    [Category("Access")]
    [DefaultValue(false)]
    [DisplayName("Is Writable")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool IsWritable { get; set; }

    /// <summary>
    /// The fastest rate at which the server samples the value (in milliseconds); -1 lets the server choose.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(DefaultMinimumSamplingInterval)]
    [DisplayName("Minimum Sampling Interval")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public int MinimumSamplingInterval
    {
        [ThrowsNothing]
        get => _minimumSamplingInterval;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            UAUtilities.ValidateSamplingInterval(value, nameof(value));
            _minimumSamplingInterval = value;
        }
    }

    /// <summary>
    /// The data a read returns when no Read handler answers it.
    /// </summary>
    [Category("Value")]
    [DisplayName("Read Attribute Data")]
    [NotNull]
    [PropertyBehavior(true)]
    public UAAttributeData ReadAttributeData
    {
        [ThrowsNothing]
        get => _readAttributeData;
        [Throws(typeof(ArgumentNullException))]
        set => _readAttributeData = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Determines whether the server polls the value for subscribed clients (unless the data subscription is handled).
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(true)]
    [DisplayName("Use Data Polling")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool UseDataPolling { get; set; } = true;

    /// <summary>
    /// The value rank: scalar, or the number of array dimensions.
    /// </summary>
    [Browsable(false)]
    [DisplayName("Value Rank")]
    [ThrowsNothing]
    public int ValueRank => ArrayDimensions.Count == 0 ? Opc.Ua.ValueRanks.Scalar : ArrayDimensions.Count;

    /// <summary>
    /// Determines whether clients can write the source timestamp.
    /// </summary>
    [Category("Access")]
    [DefaultValue(false)]
    [DisplayName("Writable Source Timestamp")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool WritableSourceTimestamp { get; set; }

    /// <summary>
    /// Determines whether clients can write the status code.
    /// </summary>
    [Category("Access")]
    [DefaultValue(false)]
    [DisplayName("Writable Status Code")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool WritableStatusCode { get; set; }

    /// <summary>
    /// The data last written (or given as the value to write back).
    /// </summary>
    [Category("Value")]
    [DisplayName("Write Attribute Data")]
    [NotNull]
    [PropertyBehavior(true)]
    public UAAttributeData WriteAttributeData
    {
        [ThrowsNothing]
        get => _writeAttributeData;
        [Throws(typeof(ArgumentNullException))]
        set => _writeAttributeData = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Determines whether the data written becomes the data read.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(false)]
    [DisplayName("Write Loopback")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool WriteLoopback { get; set; }

    #endregion

    #region Server node related members

    /// <summary>
    /// Gets the node kind.
    /// </summary>
    [DefaultValue(UAServerNodeKind.DataVariable)]
    public override UAServerNodeKind NodeKind => UAServerNodeKind.DataVariable;

    /// <summary>
    /// A data variable contains only data variables, as its back-end does.
    /// </summary>
    protected override IReadOnlyList<Type> ValidBranchTypeList { get; } = new[] { typeof(UADataVariable) };

    #endregion

    #region Methods

    /// <summary>
    /// Polymorphic deep clone operation. Returns a deep copy of itself.
    /// </summary>
    public override object Clone()
    {
        return new UADataVariable(this);
    }

    /// <summary>
    /// Updates the write attribute data; with write loopback, it also becomes the data read.
    /// </summary>
    /// <param name="attributeData">The attribute data written.</param>
    [Throws(typeof(ArgumentNullException))]
    public void UpdateWriteAttributeData([NotNull] UAAttributeData attributeData)
    {
        Always.RequiresNotNull(attributeData, nameof(attributeData));

        WriteAttributeData = attributeData;
        if (WriteLoopback)
            ReadAttributeData = attributeData;
    }

    #endregion

    #region Operations (called by the server provider)

    /// <summary>
    /// Adds a data subscription: raises DataSubscriptionChanged; returns whether a handler took it over.
    /// </summary>
    internal bool PerformAddDataSubscription([NotNull] UAServerOperationContext serverOperationContext,
        [NotNull] IUADataSubscription dataSubscription)
    {
        return ((IUAGenericServerModel)this).RaiseDataSubscriptionChanged(new UADataSubscriptionChangedEventArgs(
            serverOperationContext, this, dataSubscription, OperationModel.UADataSubscriptionChangedAction.Add));
    }

    /// <summary>
    /// Raises ConversionError for a value of this data variable that could not be converted.
    /// </summary>
    internal void PerformConversionError([NotNull] UAServerOperationContext serverOperationContext,
        UADataVariableConversionAction action, [NotNull] UAServiceResult serviceResult)
    {
        ((IUAGenericServerModel)this).RaiseConversionError(new UADataVariableConversionErrorEventArgs(
            serverOperationContext, this, action, serviceResult));
    }

    /// <summary>
    /// A data subscription has got a new sampling interval: raises DataSubscriptionChanged and SamplingIntervalChanged.
    /// </summary>
    internal void PerformModifyDataSubscription([NotNull] UAServerOperationContext serverOperationContext,
        [NotNull] IUADataSubscription dataSubscription)
    {
        ((IUAGenericServerModel)this).RaiseDataSubscriptionChanged(new UADataSubscriptionChangedEventArgs(
            serverOperationContext, this, dataSubscription, OperationModel.UADataSubscriptionChangedAction.Modify));
        ((IUAGenericServerModel)this).RaiseSamplingIntervalChanged(new UADataVariableProcessedEventArgs(
            serverOperationContext, this));
    }

    /// <summary>
    /// Reads the data: the result of the Read handler that handles it, or else the read attribute data.
    /// </summary>
    internal void PerformRead([NotNull] UAServerOperationContext serverOperationContext,
        [NotNull] out UAAttributeData attributeData)
    {
        if (!IsReadable)
        {
            attributeData = new UAAttributeData { StatusCode = UACodeBits.BadNotReadable };
            return;
        }

        var eventArgs = new UADataVariableReadEventArgs(serverOperationContext, this);
        ((IUAGenericServerModel)this).RaiseRead(eventArgs);
        attributeData = eventArgs.Handled ? eventArgs.Result : ReadAttributeData;
    }

    /// <summary>
    /// Removes a data subscription: raises DataSubscriptionChanged.
    /// </summary>
    internal void PerformRemoveDataSubscription([NotNull] UAServerOperationContext serverOperationContext,
        [NotNull] IUADataSubscription dataSubscription)
    {
        ((IUAGenericServerModel)this).RaiseDataSubscriptionChanged(new UADataSubscriptionChangedEventArgs(
            serverOperationContext, this, dataSubscription, OperationModel.UADataSubscriptionChangedAction.Remove));
    }

    /// <summary>
    /// Writes the data: raises Write; unless a handler answers with a status that is not good, the data becomes the
    /// write attribute data.
    /// </summary>
    [NotNull]
    internal UAStatusCode PerformWrite([NotNull] UAServerOperationContext serverOperationContext,
        [NotNull] UAAttributeData attributeData)
    {
        if (!IsWritable)
            return UACodeBits.BadNotWritable;

        var eventArgs = new UADataVariableWriteEventArgs(serverOperationContext, this, attributeData);
        ((IUAGenericServerModel)this).RaiseWrite(eventArgs);
        UAStatusCode result = eventArgs.Result;
        if (result.IsGood)
            UpdateWriteAttributeData(eventArgs.AttributeData);
        return result;
    }

    #endregion

    #region Data

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UANodeId _dataTypeId = UADataTypeIds.BaseDataType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _minimumSamplingInterval = DefaultMinimumSamplingInterval;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAttributeData _readAttributeData = new UAAttributeData();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAttributeData _writeAttributeData = new UAAttributeData();

    #endregion
}
