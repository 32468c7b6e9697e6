/*
 * Holds the outcome of a subscription to one PubSub dataset field point. That outcome is a
 * UADataSetFieldData object carrying value, status code and timestamps, plus a StatusInfo and
 * whatever ResultArguments keeps, such as an exception. The Value, timestamp and StatusCode
 * properties store nothing themselves; they read and write members of the single _dataSetFieldData
 * field, so replacing DataSetFieldData replaces them all at once. Data enters through the Assign
 * overloads: message event args lead on to the data-value overload, which converts the raw value
 * through the field point in AssignInput, and a conversion exception goes to Assign(Exception),
 * which resets the field data. Cloning, equality and binary serialization cover the base state
 * together with DataSetFieldData and StatusInfo.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity;

/// <summary>Arguments used when subscribing to OPC-UA PubSub dataset field points.</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Serializable]
[Description("Arguments used when subscribing to OPC-UA PubSub dataset field points.")]
[DisplayName("OPC-UA PubSub DataSet Field Point Subscribe Arguments")]
[DefaultProperty("Value")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UAPubSubDataSetFieldPointSubscribeArguments : ResultArguments
{
    /// <summary>Creates the arguments.</summary>
    public UAPubSubDataSetFieldPointSubscribeArguments()
    {
    }

    /// <summary>
    /// Creates the arguments, filling them from
    /// other arguments.
    /// </summary>
    public UAPubSubDataSetFieldPointSubscribeArguments([NotNull] UAPubSubDataSetFieldPointSubscribeArguments pubSubDataSetFieldPointSubscribeArguments)
        : base(pubSubDataSetFieldPointSubscribeArguments.PassThroughNonNull("pubSubDataSetFieldPointSubscribeArguments"))
    {
        // The base state is copied through the base constructor, which receives the argument via
        // PassThroughNonNull. DataSetFieldData is taken from TypedClone instead of assigning the
        // source's reference, so that, as long as TypedClone returns a separate object, setters on
        // the copy leave the source's value, status and timestamps untouched.
        DataSetFieldData = pubSubDataSetFieldPointSubscribeArguments.DataSetFieldData.TypedClone();
    }

    /// <summary>Creates the arguments, de-serializing it from the specified serialization info.</summary>
    private UAPubSubDataSetFieldPointSubscribeArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
    {
        // Keys must match those written by GetObjectData. The field data is read with
        // GetObjectNotNull, matching the DataSetFieldData setter that refuses null.
        DataSetFieldData = info.GetObjectNotNull<UADataSetFieldData>("DataSetFieldData");
        // StatusInfo is read with plain GetObject, as nothing in this class constrains its value.
        StatusInfo = info.GetObject<StatusInfo>("StatusInfo");
    }

    /// <summary>
    /// The default value of the <see cref="DataSetFieldData" /> 
    /// property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UADataSetFieldData DefaultDataSetFieldData => UADataSetFieldData.Null;

    /// <summary>
    /// The default value of the <see cref="ServerTimestamp" /> 
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultServerTimestamp => UADataValue.DefaultServerTimestamp;

    /// <summary>
    /// The default value of the <see cref="ServerTimestampLocal" /> 
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultServerTimestampLocal => UADataValue.DefaultServerTimestampLocal;

    /// <summary>
    /// The default value of the <see cref="SourceTimestamp" /> 
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultSourceTimestamp => UADataValue.DefaultSourceTimestamp;

    /// <summary>
    /// The default value of the <see cref="SourceTimestampLocal" /> 
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultSourceTimestampLocal => UADataValue.DefaultSourceTimestampLocal;

    /// <summary>
    /// The default value of the <see cref="StatusCode" /> 
    /// property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UAStatusCode DefaultStatusCode => UADataValue.DefaultStatusCode;

    /// <summary>
    /// Test two values for equality.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns><b>true</b> if the values are equal, <b>false</b> otherwise.</returns>
    public static bool operator ==([CanBeNull] UAPubSubDataSetFieldPointSubscribeArguments left, [CanBeNull] UAPubSubDataSetFieldPointSubscribeArguments right)
    {
        // Static object.Equals returns true for the same reference and false when exactly one side
        // is null, and otherwise calls the Equals override below, so == compares contents rather
        // than references.
        return Equals(left, right);
    }

    /// <summary>
    /// Test two values for non-equality.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns><b>true</b> if the values are not equal, <b>false</b> otherwise.</returns>
    public static bool operator !=([CanBeNull] UAPubSubDataSetFieldPointSubscribeArguments left, [CanBeNull] UAPubSubDataSetFieldPointSubscribeArguments right)
    {
        // Negation of the same content comparison, so != stays consistent with == for null
        // operands too.
        return !Equals(left, right);
    }

    /// <summary>The value of dataset field data.</summary>
    [Display(AutoGenerateField = false, ShortName = "Dataset field data", Order = 2906)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [DisplayName("Dataset Field Data")]
    [Description("The value of a dataset field, together with status code and timestamps.")]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UADataSetFieldDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(UADataSetFieldData))]
    public UADataSetFieldData DataSetFieldData
    {
        // This is the backing object that every value, status and timestamp property reads and
        // writes; setting a new object swaps all of them at once.
        get => _dataSetFieldData;
        set
        {
            // Null is refused because the other properties dereference _dataSetFieldData without a
            // check; the attributes above list null as invalid with ArgumentNullException.
            value.RequiresNotNull("value");
            _dataSetFieldData = value;
        }
    }

    /// <summary>
    /// The server timestamp associated with the value.
    /// </summary>
    [Display(AutoGenerateField = false, ShortName = "Server Timestamp (UTC)", Order = 2903)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DisplayName("Server Timestamp")]
    [Description("The server timestamp associated with the value. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DateTime ServerTimestamp
    {
        get => _dataSetFieldData.ServerTimestamp;
        set
        {
            // Validation comes first, then SpecifyKind only relabels the value as UTC without
            // shifting its clock reading, so an Unspecified 10:00 is stored as 10:00 UTC rather
            // than converted from local time.
            UAUtilities.ValidateTimeWeak(value, "value");
            _dataSetFieldData.ServerTimestamp = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// The server timestamp associated with the value, in local time.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Server Timestamp (Local)", Order = 2904)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Server Timestamp Local")]
    [Description("The server timestamp associated with the value. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [XmlIgnore]
    public DateTime ServerTimestampLocal
    {
        // Both local-time properties are XmlIgnore and hidden from designer serialization, so
        // persisted output carries only the UTC timestamps; reading goes straight to the field
        // data's local member.
        get => _dataSetFieldData.ServerTimestampLocal;
        set
        {
            // Same pattern for local time: after the local-time check the value is marked Local,
            // so an Unspecified 10:00 is stored as 10:00 Local.
            UAUtilities.ValidateTimeWeakLocal(value, "value");
            _dataSetFieldData.ServerTimestampLocal = DateTime.SpecifyKind(value, DateTimeKind.Local);
        }
    }

    /// <summary>
    /// The source timestamp associated with the value.
    /// </summary>
    [Display(AutoGenerateField = false, ShortName = "Source Timestamp (UTC)", Order = 2901)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DisplayName("Source Timestamp")]
    [Description("The source timestamp associated with the value. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DateTime SourceTimestamp
    {
        get => _dataSetFieldData.SourceTimestamp;
        set
        {
            // Same validate-then-mark-UTC step as ServerTimestamp; the stored clock reading is
            // unchanged.
            UAUtilities.ValidateTimeWeak(value, "value");
            _dataSetFieldData.SourceTimestamp = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// The source timestamp associated with the value, in local time.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Source Timestamp (Local)", Order = 2902)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Source Timestamp Local")]
    [Description("The source timestamp associated with the value. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [XmlIgnore]
    public DateTime SourceTimestampLocal
    {
        get => _dataSetFieldData.SourceTimestampLocal;
        set
        {
            // Same as ServerTimestampLocal: validated, then marked Local without conversion.
            UAUtilities.ValidateTimeWeakLocal(value, "value");
            _dataSetFieldData.SourceTimestampLocal = DateTime.SpecifyKind(value, DateTimeKind.Local);
        }
    }

    /// <summary>
    /// The status code associated with the value.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Status Code", Order = 2905)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [Category("Input/Output")]
    [DisplayName("Status Code")]
    [Description("The status code associated with the value.")]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(UAStatusCode))]
    public UAStatusCode StatusCode
    {
        get => _dataSetFieldData.StatusCode;
        set
        {
            // Null is refused here too, so the field data only receives non-null status codes
            // through this property.
            value.RequiresNotNull("value");
            _dataSetFieldData.StatusCode = value;
        }
    }

    /// <summary>
    /// Status information.
    /// </summary>
    [Display(AutoGenerateField = false, ShortName = "Status Info", Order = 2907)]
    [ArgumentDirections(ArgumentDirections.Result)]
    [Category("Result")]
    [DefaultValue(default(StatusInfo))]
    [Description("Status information.")]
    [DisplayName("Status Info")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(StatusInfo))]
    public StatusInfo StatusInfo { get; set; }

    /// <summary>
    /// The value of dataset field data.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Value", Order = 2900)]
    [ArgumentDirections(ArgumentDirections.Out)]
    [CanBeNull]
    [Category("Input/Output")]
    [ColumnDisplay(MinimumWidth = -120)]
    [DefaultValue(null)]
    [DisplayName("Value")]
    [Description("The value of dataset field data.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ValidValue(null)]
    [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public object Value
    {
        // Passes straight through with no check, so null is accepted (the attributes list it as
        // valid) and is what the null-filling branch of Assign writes.
        get => _dataSetFieldData.Value;
        set => _dataSetFieldData.Value = value;
    }

    /// <summary>
    /// Assigns values from a <see cref="Exception" />.
    /// </summary>
    /// <param name="exception">The exception.</param>
    public override void Assign(Exception exception)
    {
        exception.RequiresNotNull("exception");

        // The base records the exception; StatusInfo is then cleared and the field data replaced
        // with DefaultDataSetFieldData, so no value, status or timestamp from an earlier
        // assignment is left next to the exception.
        base.Assign(exception);
        StatusInfo = default;
        ResetDataSetFieldData();
    }

    /// <summary>
    /// Assigns values from a <see cref="EasyUADataSetFieldMessageEventArgs" />, corresponding to a <see cref="UAPubSubDataSetFieldPoint" />.
    /// </summary>
    /// <param name="easyUADataSetFieldMessageEventArgs">The event arguments object.</param>
    /// <param name="pubSubDataSetFieldPoint">The <see cref="UAPubSubDataSetFieldPoint" />.</param>
    public void Assign([NotNull] EasyUADataSetFieldMessageEventArgs easyUADataSetFieldMessageEventArgs, [NotNull] UAPubSubDataSetFieldPoint pubSubDataSetFieldPoint)
    {
        easyUADataSetFieldMessageEventArgs.RequiresNotNull("easyUADataSetFieldMessageEventArgs");
        pubSubDataSetFieldPoint.RequiresNotNull("pubSubDataSetFieldPoint");

        // Base state comes from the event args first, then their StatusInfo is copied.
        base.Assign(easyUADataSetFieldMessageEventArgs);
        StatusInfo = easyUADataSetFieldMessageEventArgs.StatusInfo;

        // Field data is taken only when the message succeeded, so a failed message is handed on as
        // null rather than with whatever field data it carries.
        UADataSetFieldData fieldData = null;
        if (easyUADataSetFieldMessageEventArgs.Succeeded)
            fieldData = easyUADataSetFieldMessageEventArgs.FieldData;
        Assign(fieldData, pubSubDataSetFieldPoint);
    }

    /// <summary>
    /// Assigns values from a <see cref="UADataValue" />, corresponding to a <see cref="UAPubSubDataSetFieldPoint" />.
    /// </summary>
    /// <param name="dataValue">The data value. If <b>null</b>, null filling occurs.</param>
    /// <param name="pubSubDataSetFieldPoint">The <see cref="UAPubSubDataSetFieldPoint" />.</param>
    public void Assign([CanBeNull] UADataValue dataValue, [NotNull] UAPubSubDataSetFieldPoint pubSubDataSetFieldPoint)
    {
        pubSubDataSetFieldPoint.RequiresNotNull("pubSubDataSetFieldPoint");

        // A non-null data value goes through the field point's conversion before its timestamps
        // and status are copied.
        if (dataValue is not null)
        {
            // AssignInput runs first; if conversion fails it calls Assign(Exception), which resets
            // the field data, and the three assignments below still run afterwards, writing into
            // the field data left by that reset.
            AssignInput(dataValue.Value, pubSubDataSetFieldPoint);
            // These go through the property setters, so each timestamp is validated and marked
            // UTC, and a null status code is refused.
            ServerTimestamp = dataValue.ServerTimestamp;
            SourceTimestamp = dataValue.SourceTimestamp;
            StatusCode = dataValue.StatusCode;
        }
        else
        {
            // Null filling: the value is cleared and the timestamps and status set to the defaults
            // exposed above, which come from UADataValue.
            Value = null;
            ServerTimestamp = DefaultServerTimestamp;
            SourceTimestamp = DefaultSourceTimestamp;
            StatusCode = DefaultStatusCode;
        }
    }

    /// <summary>
    /// Assigns an input value, converted using a <see cref="UAPubSubDataSetFieldPoint" />.
    /// </summary>
    /// <param name="input">The input value.</param>
    /// <param name="pubSubDataSetFieldPoint">The <see cref="UAPubSubDataSetFieldPoint" />.</param>
    public void AssignInput([CanBeNull] object input, [NotNull] UAPubSubDataSetFieldPoint pubSubDataSetFieldPoint)
    {
        pubSubDataSetFieldPoint.RequiresNotNull("pubSubDataSetFieldPoint");

        // GetValue reports failure by returning an exception rather than throwing; on success the
        // converted value arrives in dataPointValue.
        var exception = pubSubDataSetFieldPoint.GetValue(input, out var dataPointValue);
        if (exception is not null) {
            // On failure the exception is recorded and the field data reset, so Value keeps no
            // stale reading; the converted value is written only on success.
            Assign(exception);
        }
        else
            Value = dataPointValue;
    }

    /// <summary>
    /// Clones the instance, creating a deep copy.
    /// </summary>
    /// <returns>The cloned object.</returns>
    public override object Clone()
    {
        // Clone goes through DeepClone to the copy constructor, so the deep part of the copy is
        // the TypedClone of DataSetFieldData.
        return DeepClone();
    }

    /// <summary>
    /// Determines whether the specified Object is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    /// <b>true</b> if the specified Object is equal to this instance; otherwise, <b>false</b>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact runtime type check; with the class sealed this only rejects objects of other
        // types, after which the private overload compares contents.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAPubSubDataSetFieldPointSubscribeArguments)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Only the base hash is used. Objects equal under Equals are also equal under base.Equals,
        // so they still get the same hash as long as the base pair is consistent; differing field
        // data merely shares a hash.
        return base.GetHashCode();
    }

    /// <summary>
    /// Returns the string representation of the object.
    /// </summary>
    public override string ToString()
    {
        // When an exception is recorded the base text is shown; otherwise the field data's own
        // text.
        if (Exception is not null)
            return base.ToString();
        return DataSetFieldData.ToString();
    }

    /// <summary>
    /// Gets the data that is needed to serialize the target object.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull("info");

        // The base writes its members first; the two keys added here are the ones the private
        // deserializing constructor reads back. Value and the timestamps need no keys of their own
        // because they live inside DataSetFieldData.
        base.GetObjectData(info, context);
        info.AddValue("DataSetFieldData", DataSetFieldData);
        info.AddValue("StatusInfo", StatusInfo);
    }

    /// <summary>
    /// Typed form of Clone, built by the copy constructor.
    /// </summary>
    [NotNull]
    private UAPubSubDataSetFieldPointSubscribeArguments DeepClone()
    {
        return new(this);
    }

    private bool Equals([NotNull] UAPubSubDataSetFieldPointSubscribeArguments other)
    {
        // Content comparison: base state, then field data through its own Equals, then StatusInfo
        // by ==. DataSetFieldData is never null here because its setter refuses null, and other is
        // non-null because the public Equals checked it.
        return base.Equals(other) && DataSetFieldData.Equals(other.DataSetFieldData) && StatusInfo == other.StatusInfo;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// The ResetX and ShouldSerializeX pairs follow the System.ComponentModel naming convention
    /// that designers and property grids find by reflection, to offer a reset and to decide which
    /// properties to persist.
    /// </summary>
    private void ResetDataSetFieldData()
    {
        // Goes through the public setter, which accepts the default because
        // UADataSetFieldData.Null is declared NotNull.
        DataSetFieldData = DefaultDataSetFieldData;
    }

    private bool ShouldSerializeDataSetFieldData()
    {
        // Persists the field data only when it differs from the default under the type's !=
        // operator.
        return DataSetFieldData != DefaultDataSetFieldData;
    }

    private void ResetServerTimestamp()
    {
        // Resetting uses the public setter, so the default timestamp is validated and marked UTC
        // like any other value.
        ServerTimestamp = DefaultServerTimestamp;
    }

    private bool ShouldSerializeServerTimestamp()
    {
        // A server timestamp equal to the default is left out of designer output.
        return ServerTimestamp != DefaultServerTimestamp;
    }

    private void ResetServerTimestampLocal()
    {
        // Goes through the local setter, so DefaultServerTimestampLocal is validated and marked
        // Local.
        ServerTimestampLocal = DefaultServerTimestampLocal;
    }

    private bool ShouldSerializeServerTimestampLocal()
    {
        return ServerTimestampLocal != DefaultServerTimestampLocal;
    }

    private void ResetSourceTimestamp()
    {
        // Same reset through the UTC setter as ResetServerTimestamp.
        SourceTimestamp = DefaultSourceTimestamp;
    }

    private bool ShouldSerializeSourceTimestamp()
    {
        return SourceTimestamp != DefaultSourceTimestamp;
    }

    private void ResetSourceTimestampLocal()
    {
        // Same reset through the local setter as ResetServerTimestampLocal.
        SourceTimestampLocal = DefaultSourceTimestampLocal;
    }

    private bool ShouldSerializeSourceTimestampLocal()
    {
        return SourceTimestampLocal != DefaultSourceTimestampLocal;
    }

    private void ResetStatusCode()
    {
        // The default status code passes the setter's null check, as DefaultStatusCode is declared
        // NotNull.
        StatusCode = DefaultStatusCode;
    }

    private bool ShouldSerializeStatusCode()
    {
        // A status code equal to the default, under UAStatusCode's != operator, is not persisted.
        return StatusCode != DefaultStatusCode;
    }

    /// <summary>
    /// Starts as a fresh UADataSetFieldData rather than DefaultDataSetFieldData, so a new instance
    /// can have its timestamps and status set before any Assign call; every property above except
    /// StatusInfo reads or writes through this field.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UADataSetFieldData _dataSetFieldData = new();
}
