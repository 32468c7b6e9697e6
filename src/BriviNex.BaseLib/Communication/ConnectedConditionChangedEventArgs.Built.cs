/*
 * Carries the state of a connected condition at the moment it changed: its connection state, the
 * delay before the next reconnection attempt, and a statistics object, on top of the operation
 * result kept by the OperationEventArgs base. Instances are built from a ConnectedCondition plus
 * statistics, or copied through the copy constructor, which Clone uses. Binary serialization
 * rebuilds them through GetObjectData and the protected constructor, and XML through
 * WriteXmlElement and ReadXmlElement; each pair must agree on keys and order. Equality combines
 * the base result with all three members, hashing with only the first two, and IsConnected and
 * StatusInfo are derived rather than stored.
 */
using System;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;

#nullable enable
#pragma warning disable 1591

namespace BriviNex.BaseLib.Communication
{
/// <summary>
/// Exposed to COM through the _ConnectedConditionChangedEventArgs interface, whose members are
/// implemented explicitly further down. The Serializable attribute relies on the GetObjectData
/// override and the protected serialization constructor to carry the three fields added here.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Provides data for events that describe a change in a connected condition.")]
[BriviNex.BaseLib.Annotations.Designable]
[System.ComponentModel.DisplayName("Connected Condition Changed Event Arguments")]
[System.Runtime.InteropServices.Guid("FE69399E-DE27-4616-9E10-54ED7A169E93")]
[BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.OperationModel.ConnectedConditionChangedEventArgsInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class ConnectedConditionChangedEventArgs : BriviNex.BaseLib.OperationModel.OperationEventArgs, BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs
{
    #region Construction

    /// <summary>
    /// Default constructor. Initializes new instance to default values.
    /// </summary>
    public ConnectedConditionChangedEventArgs()
    {
        // Assigned here so the statistics field is non-null even for a default-built instance,
        // which ToString, Equals and the XML writer all dereference.
        _statistics = new ConnectedConditionStatistics();
    }

    /// <summary>
    /// Initializes new instance based on  connected condition.
    /// </summary>
    /// <param name="connectedCondition">The connected condition.</param>
    /// <param name="statistics">Statistics of the connected condition.</param>
    public ConnectedConditionChangedEventArgs([JetBrains.Annotations.NotNull] ConnectedCondition connectedCondition, [JetBrains.Annotations.NotNull] ConnectedConditionStatistics statistics)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(connectedCondition, nameof(connectedCondition)))
    {
        // The statistics object is stored by reference, not copied, so the caller and this
        // instance share it afterwards.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(statistics, nameof(statistics));
        {
            ConnectionState = connectedCondition.ConnectionState;
            // Goes through the RetrialDelay setter, so a delay the setter rejects makes the
            // constructor fail rather than produce a half-built instance.
            RetrialDelay = connectedCondition.RetrialDelay;
            _statistics = statistics;
        }
    }

    /// <summary>
    /// Initializes new instance as copy of <paramref name="eventArgs"/>.
    /// </summary>
    /// <param name="eventArgs">An existing instance of this record to copy the values from.</param>
    public ConnectedConditionChangedEventArgs([JetBrains.Annotations.NotNull] ConnectedConditionChangedEventArgs eventArgs)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        {
            ConnectionState = eventArgs.ConnectionState;
            RetrialDelay = eventArgs.RetrialDelay;
            // A new statistics instance is built from the source's, so the copy and the original
            // hold different statistics objects.
            _statistics = new ConnectedConditionStatistics(eventArgs.Statistics);
        }
    }

    /// <summary>
    /// Initializes new instance from serialized data.
    /// </summary>
    /// <param name="info">The runtime serialization information.</param>
    /// <param name="context">The streaming context.</param>
    protected ConnectedConditionChangedEventArgs([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
    {
        {
            // Keys must match those written in GetObjectData; a renamed key on one side breaks
            // deserialization of the other.
            ConnectionState = info.GetObject<CommunicationConnectionState>("ConnectionState");
            RetrialDelay = info.GetInt32("RetrialDelay");
            _statistics = info.GetObjectNotNull<ConnectedConditionStatistics>("Statistics");
        }
    }

    #endregion

    #region Operators

    public static bool operator ==([JetBrains.Annotations.CanBeNull] ConnectedConditionChangedEventArgs? left, [JetBrains.Annotations.CanBeNull] ConnectedConditionChangedEventArgs? right)
    {
        // object.Equals returns true when both are null and false when only one is; otherwise it
        // calls the virtual Equals, so the operator follows the exact-type rule below.
        return object.Equals(left, right);
    }

    public static bool operator !=([JetBrains.Annotations.CanBeNull] ConnectedConditionChangedEventArgs? left, [JetBrains.Annotations.CanBeNull] ConnectedConditionChangedEventArgs? right)
    {
        return !object.Equals(left, right);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Property. Indicates the state of the connection.
    /// </summary>
    [System.ComponentModel.Description("Indicates the state of the connection.")]
    [System.ComponentModel.DisplayName("Connection State")]
    [System.ComponentModel.DefaultValue(CommunicationConnectionState.Disconnected)]
    [BriviNex.BaseLib.Testing.ValidValues(typeof(CommunicationConnectionState))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public CommunicationConnectionState ConnectionState { get; set; }

    /// <summary>
    /// Property. Indicates whether the object is now connected.
    /// </summary>
    [System.ComponentModel.Description("Indicates whether the object is now connected.")]
    [System.ComponentModel.DisplayName("Is Connected")]
    [System.ComponentModel.DefaultValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(true)]
    public bool IsConnected => (this.ConnectionState == CommunicationConnectionState.Connected);

    /// <summary>
    /// Property. When disconnected, contains time to next reconnection attempt. In milliseconds.
    /// </summary>
    [System.ComponentModel.Description("When disconnected, contains time to next reconnection attempt. In milliseconds.")]
    [System.ComponentModel.DisplayName("Retrial Delay")]
    [System.ComponentModel.DefaultValue(0)]
    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(0)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(Int32.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(Int32.MinValue, typeof(System.ArgumentException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(System.ArgumentException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
    public int RetrialDelay
    {
        get
        {
            // Milliseconds, as the UnitOfMeasure attribute states.
            return _retrialDelay;
        }
        set
        {
            // Every write to the delay in this class, including deserialization and XML reading,
            // passes this check. The attributes above list -1, 0 and Int32.MaxValue among the
            // accepted values, and -4444 and Int32.MinValue as rejected with ArgumentException.
            BriviNex.BaseLib.Diagnostics.Always.Requires(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(value), "value");
            _retrialDelay = value;
        }
    }
    // Written only through the RetrialDelay setter, never directly.
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _retrialDelay;

    /// <summary>
    /// Gets or sets statistics for the connected condition at the moment the event was generated.
    /// </summary>
    [System.ComponentModel.Description("Gets or sets statistics for the connected condition at the moment the event was generated.")]
    [System.ComponentModel.DisplayName("Statistics")]
    [BriviNex.BaseLib.Testing.InvalidValue((string?)null, typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public ConnectedConditionStatistics Statistics
    {
        get
        {
            return _statistics;
        }
        set
        {
            // The tester attribute above declares null invalid for this setter, expecting
            // ArgumentNullException.
            _statistics = BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(value, "value");
        }
    }
    // Every constructor assigns this field, so it is never left at its default.
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ConnectedConditionStatistics _statistics;

    /// <summary>
    /// Property. Status information corresponding to the contents of the event arguments.
    /// </summary>
    [System.ComponentModel.Description("Status information corresponding to the contents of the event arguments.")]
    [System.ComponentModel.DisplayName("Status Info")]
    [System.ComponentModel.DefaultValue(BriviNex.BaseLib.Data.StatusInfo.Unknown)]
    [System.Xml.Serialization.XmlIgnore]
    public BriviNex.BaseLib.Data.StatusInfo StatusInfo => (this.Exception != null)
                    ? BriviNex.BaseLib.Data.StatusInfo.Error
                    : (this.IsConnected)
                    ? BriviNex.BaseLib.Data.StatusInfo.Normal
                    : BriviNex.BaseLib.Data.StatusInfo.Warning
                    ;

    #endregion

    #region Public Methods

    [JetBrains.Annotations.MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj is null) return false;
        if (object.ReferenceEquals(this, obj)) return true;
        // Requiring the exact runtime type means an instance of a derived class never equals an
        // instance of this class, even when all compared values agree.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ConnectedConditionChangedEventArgs) obj);
    }

    [JetBrains.Annotations.MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // Statistics is left out of the hash, and the hash draws only on values that Equals
            // also compares. For example, if the base hash were 1 and the state hashed to 2 with a
            // delay of 0, the result is ((1*397)^2)*397^0 = 399*397 = 158403. Unchecked lets the
            // multiplication wrap instead of throwing.
            var result = base.GetHashCode();
            result = (result * 397) ^ this.ConnectionState.GetHashCode();
            result = (result * 397) ^ this.RetrialDelay.GetHashCode();
            return result;
        }
    }

    [JetBrains.Annotations.MustUseReturnValue]
    public override string ToString()
    {
        // Example: Disconnected with a delay of 2222 gives the state, then "(RetrialDelay=" with
        // the TimeoutToString text and ")", then "; " and the result string. Connecting with a
        // successful result and an attempt count of 3 gives "Connecting; Attempt #3".
        string result = $"{this.ConnectionState}";
        if (this.ConnectionState == CommunicationConnectionState.Disconnected)
            result += $"({"RetrialDelay"}={BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.TimeoutToString(this.RetrialDelay)})";
        // The result string is appended for a failed operation, or for the Connected and
        // Disconnected states even when they succeeded.
        if (this.Succeeded == false || this.ConnectionState == CommunicationConnectionState.Connected || this.ConnectionState == CommunicationConnectionState.Disconnected)
            result += "; " + this.ToResultString(true);
        if (this.ConnectionState == CommunicationConnectionState.Connecting &&
                this.Statistics.CurrentConnectionAttemptCount != 0)
            result += $"; Attempt #{this.Statistics.CurrentConnectionAttemptCount}";
        return result;
    }

    #endregion

    #region Protected and Private Methods

    /// <summary>
    /// Creates "deep" clone of the object.
    /// </summary>
    /// <returns>Cloned value.</returns>
    [JetBrains.Annotations.NotNull]
    private ConnectedConditionChangedEventArgs DeepClone()
    {
        // Cloning reuses the copy constructor, so the clone gets its own statistics instance as
        // well as copied state and delay.
        return new ConnectedConditionChangedEventArgs(this);
    }

    /// <summary>
    /// Creates "deep" clone of the object.
    /// </summary>
    /// <returns>Cloned value.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs.DisplayString => ToString();

    object BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs.Clone()
    {
        return DeepClone();
    }

    // Implements the COM interface's GetType by returning the runtime type of the instance.
    System.Type BriviNex.BaseLib.Communication.ComTypes._ConnectedConditionChangedEventArgs.GetType()
    {
        return this.GetType();
    }

    protected bool Equals([JetBrains.Annotations.NotNull] ConnectedConditionChangedEventArgs other)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, "other");
        // Statistics is compared with the == operator of ConnectedConditionStatistics, whereas the
        // base part and the two plain values are compared by value.
        return base.Equals(other)
            && this.ConnectionState == other.ConnectionState
            && this.RetrialDelay == other.RetrialDelay
            && this.Statistics == other.Statistics
            ;
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private string XmlNs => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);

    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(reader, "reader");

        // The base elements come first, then ConnectionState, RetrialDelay and Statistics, the
        // same order WriteXmlElement uses. The defaults given here, Disconnected and 0, must stay
        // equal to those passed when writing.
        base.ReadXmlElement(reader);
        this.ConnectionState = reader.ReadElementContentAsEnumWithDefault<CommunicationConnectionState>("ConnectionState", XmlNs, CommunicationConnectionState.Disconnected);
        // Assigned through the setter, so a delay read from XML is checked like any other.
        this.RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, 0);
        this.Statistics = reader.DeserializeNotNull<ConnectedConditionStatistics>("Statistics");
    }

    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        writer.WriteElementStringAsEnumWithDefault("ConnectionState", XmlNs, this.ConnectionState, CommunicationConnectionState.Disconnected);
        writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, this.RetrialDelay, 0);
        // Statistics is always written here, whatever ShouldSerializeStatistics returns.
        writer.Serialize("Statistics", this.Statistics);
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // The three keys added below must stay identical to those read by the protected
        // serialization constructor.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

        // Call the base
        base.GetObjectData(info, context);

        // Add data
        info.AddValue("ConnectionState", this.ConnectionState);
        info.AddValue("RetrialDelay", this.RetrialDelay);
        info.AddValue("Statistics", this.Statistics);
    }
    
    // Follows the ShouldSerialize and Reset naming pattern that System.ComponentModel finds by
    // reflection. It compares against a freshly built default, so its result depends on how the !=
    // operator of ConnectedConditionStatistics compares two instances.
    private bool ShouldSerializeStatistics()
    {
        return (this.Statistics != new ConnectedConditionStatistics());
    }

    private void ResetStatistics()
    {
        // Puts a new default instance in place rather than clearing the existing one, so any other
        // holder of the old object keeps its data.
        this.Statistics = new ConnectedConditionStatistics();
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Communication
