/*
 * Tracks timing statistics for each connection state: one AutomatonStateStatistics object each for
 * Connected, Connecting, Disconnected and Disconnecting, plus an Unconnected object that stays
 * active across any run of non-Connected states, and a count of Connecting entries since Connected
 * was last left. The internal StateEnter and StateLeave methods run on each transition, and each
 * first brings every active state up to the given tick and time. A dictionary built by
 * CreateStateDictionary maps the five state names to those same objects. The copy constructor,
 * binary serialization and XML reading and writing all carry the same six members under the same
 * names.
 */
namespace BriviNex.BaseLib.Communication;

#region

using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using ComponentModel = System.ComponentModel;
using Contract = System.Diagnostics.Contracts.Contract;
using Runtime = System.Runtime;

#endregion

/// <summary>
/// Contains statistics for a connected condition.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._ConnectedConditionStatistics))]
[Serializable]
[ComVisible(true)]
[CLSCompliant(true)]
[ComponentModel.TypeConverter(typeof(ComponentModel.ExpandableObjectConverter))]
[Guid("124CB59F-4614-4A2C-8FAE-8B8C7056B6F8")]
[ComponentModel.Description("Contains statistics for a connected condition.")]
[ComponentModel.DisplayName("Connected Condition Statistics")]
public sealed class ConnectedConditionStatistics : Info, ComTypes._ConnectedConditionStatistics
{
    /// <summary>
    /// Backing field for the <see cref="CurrentConnectionAttemptCount"/> property.
    /// </summary>
    private int _currentConnectionAttemptCount;


    // Property backing fields - Initialize construct.
    [NotNull][ElementsNotNull]
    private global::BriviNex.BaseLib.Internal.Initialize<global::System.Collections.Generic.Dictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>> _initializeStateDictionary;


    // Property backing fields - Default initializer.
    [NotNull]
    private global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics _connectedState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    /// <summary>
    /// Like the other state fields, this starts as a fresh default object. The matching
    /// ShouldSerialize method compares the current object with such a default to decide whether
    /// there is anything to persist.
    /// </summary>
    [NotNull]
    private
        global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics _connectingState =
            new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    [NotNull]
    private
        global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics _disconnectedState =
            new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    [NotNull]
    private
        global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics _disconnectingState =
            new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    /// <summary>
    /// Unconnected has no CommunicationConnectionState value of its own. StateEnter enters and
    /// leaves it alongside the four real states.
    /// </summary>
    [NotNull]
    private
        global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics _unconnectedState =
            new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();


    /// <summary>
    /// The state objects already exist from the field initializers. In every constructor
    /// ConstructInitialize comes last, so the dictionary factory sees the final state objects.
    /// </summary>
    public ConnectedConditionStatistics()
    {
        // Initialize construct.
        ConstructInitialize();
    }


    /// <summary>
    /// Initializing constructor.
    /// </summary>
    public ConnectedConditionStatistics([NotNull] ConnectedConditionStatistics connectedConditionStatistics)
    {
        // The source is checked before any of its members is read.
        connectedConditionStatistics.RequiresNotNull(nameof(connectedConditionStatistics));

        // Each state gets a new AutomatonStateStatistics built from the source's. The copy
        // therefore shares no state objects with the original, and later Enter or Leave calls on
        // one do not show in the other.
        ConnectedState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics(
            connectedConditionStatistics.ConnectedState);
        ConnectingState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics(
            connectedConditionStatistics.ConnectingState);
        // The count is copied into the backing field directly, which bypasses the setter's
        // non-negative check.
        _currentConnectionAttemptCount = connectedConditionStatistics.CurrentConnectionAttemptCount;
        DisconnectedState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics(
            connectedConditionStatistics.DisconnectedState);
        DisconnectingState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics(
            connectedConditionStatistics.DisconnectingState);
        UnconnectedState = new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics(
            connectedConditionStatistics.UnconnectedState);

        // Initialize construct.
        ConstructInitialize();
    }


#pragma warning disable IDE0051 // Remove unused private members
    /// <summary>
    /// This is the ISerializable deserialization constructor, reached through reflection by the
    /// formatter. It reads the keys that GetObjectData writes, so renaming a key on either side
    /// breaks round-tripping.
    /// </summary>
    private ConnectedConditionStatistics([NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        ConnectedState = info.GetObjectNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("ConnectedState");
        ConnectingState = info.GetObjectNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("ConnectingState");
        // The count goes through the public setter, so a negative stored count raises
        // ArgumentOutOfRangeException.
        CurrentConnectionAttemptCount = info.GetInt32("CurrentConnectionAttemptCount");
        DisconnectedState = info.GetObjectNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("DisconnectedState");
        DisconnectingState = info.GetObjectNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("DisconnectingState");
        UnconnectedState = info.GetObjectNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("UnconnectedState");

        // Initialize construct.
        ConstructInitialize();
    }
#pragma warning restore IDE0051 // Remove unused private members


    /// <summary>
    /// Object.Equals returns true when both are null and false when only one is; otherwise it calls
    /// the Equals override below.
    /// </summary>
    public static bool operator ==([CanBeNull] ConnectedConditionStatistics left, [CanBeNull] ConnectedConditionStatistics right)
    {
        return global::System.Object.Equals(left, right);
    }


    public static bool operator !=([CanBeNull] ConnectedConditionStatistics left, [CanBeNull] ConnectedConditionStatistics right)
    {
        return !global::System.Object.Equals(left, right);
    }


    /// <summary>
    /// Statistics for the Connected state.
    /// </summary>
    [ComponentModel.Description("Statistics for the Connected state.")]
    [ComponentModel.DisplayName("Connected State")]
    public global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics ConnectedState
    {
        get { return _connectedState; }
        // The private setters reject null through PassThroughNonNull. They are used only by the
        // constructors and ReadXmlElement.
        private set { _connectedState = value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// Statistics for the Connecting state.
    /// </summary>
    [ComponentModel.Description("Statistics for the Connecting state.")]
    [ComponentModel.DisplayName("Connecting State")]
    public global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics ConnectingState
    {
        get { return _connectingState; }
        private set { _connectingState = value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// Number of transitions into the Connecting state. Zeroed upon leaving the Connected state.
    /// </summary>
    [ComponentModel.Description("Number of transitions into the Connecting state, zeroed upon leaving the Connected state.")]
    [ComponentModel.DisplayName("Current Connection Attempt Count")]
    [ComponentModel.DefaultValue(0)]
    [PropertyBehavior(true)]
    [ValueLimits(0, int.MaxValue)]
    public int CurrentConnectionAttemptCount
    {
        get { return _currentConnectionAttemptCount; }
        [Throws(typeof(global::System.ArgumentOutOfRangeException))]
        set
        {
            // Zero and positive values are stored. A negative value throws, in line with the
            // ValueLimits range of 0 to int.MaxValue.
            Always.Requires<global::System.ArgumentOutOfRangeException>(value >= 0, nameof(value));

            _currentConnectionAttemptCount = value;
        }
    }


    /// <summary>
    /// Statistics for the Disconnected state.
    /// </summary>
    [ComponentModel.Description("Statistics for the Disconnected state.")]
    [ComponentModel.DisplayName("Disconnected State")]
    public global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics DisconnectedState
    {
        get { return _disconnectedState; }
        private set { _disconnectedState = value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// Statistics for the Disconnecting state.
    /// </summary>
    [ComponentModel.Description("Statistics for the Disconnecting state.")]
    [ComponentModel.DisplayName("Disconnecting State")]
    public global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics DisconnectingState
    {
        get { return _disconnectingState; }
        private set { _disconnectingState = value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// A dictionary of statistics objects for the various connected condition states, keyed by the state name.
    /// </summary>
    [ComponentModel.Description("A dictionary of statistics objects for the various connected condition states, keyed by the state name.")]
    [ComponentModel.DesignerSerializationVisibility(ComponentModel.DesignerSerializationVisibility.Hidden)]
    [ComponentModel.DisplayName("State Dictionary")]
    [ElementsNotNull]
    [NotNull]
    public global::System.Collections.Generic.IReadOnlyDictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics> StateDictionary
    {
        // This view is read-only, but it is the same dictionary instance that the COM
        // StateDictionary returns as a writable IDictionary.
        get { return InternalStateDictionary; }
    }


    /// <summary>
    /// Statistics for the Unconnected state (represents a state other than Connected).
    /// </summary>
    [ComponentModel.Description("Statistics for the Unconnected state (represents a state other than Connected).")]
    [ComponentModel.DisplayName("Unconnected State")]
    public global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics UnconnectedState
    {
        get { return _unconnectedState; }
        private set { _unconnectedState = value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// The exact runtime type must match before the member-wise private Equals runs.
    /// </summary>
    public override bool Equals(global::System.Object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != GetType())
            return false;

        return Equals((ConnectedConditionStatistics) obj);
    }


    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so this computes ((base*397) ^ Connected)*397 ^
        // Disconnected. With hashes 1, 2 and 3: 397 ^ 2 = 399, then 399 * 397 = 158403, then
        // 158403 ^ 3 = 158400. Only two of the compared members feed the hash, and that keeps
        // equal objects' hashes equal.
        return ((base.GetHashCode() * 397) ^ ConnectedState.GetHashCode()) * 397 ^ DisconnectedState.GetHashCode();
    }


    public override object Clone()
    {
        // Cloning goes through the copy constructor, so the clone's state objects are new
        // instances.
        return DeepClone();
    }


    public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first, followed by the six entries that the serialization
        // constructor reads back by the same names.
        base.GetObjectData(info, context);

        info.AddValue("ConnectedState", ConnectedState);
        info.AddValue("ConnectingState", ConnectingState);
        info.AddValue("CurrentConnectionAttemptCount", CurrentConnectionAttemptCount);
        info.AddValue("DisconnectedState", DisconnectedState);
        info.AddValue("DisconnectingState", DisconnectingState);
        info.AddValue("UnconnectedState", UnconnectedState);
    }


#region ComTypes._ConnectedConditionStatistics implementation.

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ConnectedConditionStatistics.DisplayString
    {
        // Forwards to this object's own ToString.
        get { return ToString(); }
    }


    global::System.Type ComTypes._ConnectedConditionStatistics.GetType()
    {
        // The COM interface's GetType member forwards to Object.GetType and returns the runtime
        // type.
        return GetType();
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    global::System.Collections.IDictionary ComTypes._ConnectedConditionStatistics.StateDictionary
    {
        // Dictionary implements the non-generic IDictionary. COM clients therefore get a writable
        // view of the same dictionary that StateDictionary exposes read-only.
        get { return InternalStateDictionary; }
    }


#endregion


    /// <summary>
    /// Elements are read in the order WriteXmlElement writes them. The count uses the XmlNs
    /// namespace and a default of 0 on both sides. The setters reject a null state object or a
    /// negative count.
    /// </summary>
    protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
    {
        ConnectedState = reader.DeserializeNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("ConnectedState");
        ConnectingState = reader.DeserializeNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("ConnectingState");
        CurrentConnectionAttemptCount = reader.ReadElementContentAsIntWithDefault("CurrentConnectionAttemptCount", XmlNs, 0);
        DisconnectedState = reader.DeserializeNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("DisconnectedState");
        DisconnectingState = reader.DeserializeNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("DisconnectingState");
        UnconnectedState = reader.DeserializeNotNull<global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>("UnconnectedState");
    }


    protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
    {
        writer.Serialize("ConnectedState", ConnectedState);
        writer.Serialize("ConnectingState", ConnectingState);
        writer.WriteElementStringAsIntWithDefault("CurrentConnectionAttemptCount", XmlNs, CurrentConnectionAttemptCount, 0);
        writer.Serialize("DisconnectedState", DisconnectedState);
        writer.Serialize("DisconnectingState", DisconnectingState);
        writer.Serialize("UnconnectedState", UnconnectedState);
    }


    /// <summary>
    /// SetCurrent is called with one shared tick and time on every statistics object whose IsActive
    /// is true. This includes Unconnected, because it is a dictionary entry.
    /// </summary>
    internal void ActiveStatesSetCurrent(long tick, global::System.DateTime dateTime)
    {
        foreach (global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics automatonStateStatistics in StateDictionary.Values
        .Where(s => s.IsActive))
        {
            automatonStateStatistics.SetCurrent(tick, dateTime);
        }
    }


    internal void StateEnter(CommunicationConnectionState connectionState, long tick, global::System.DateTime dateTime)
    {
        // Active states are brought up to this tick before the target state is entered, so all of
        // them are measured against the same moment.
        ActiveStatesSetCurrent(tick, dateTime);
        // GetAutomatonStateStatistics handles only the four real connection states, so only those
        // may be passed here.
        GetAutomatonStateStatistics(connectionState).Enter(tick, dateTime);

        // Unconnected covers any run of non-Connected states. Entering Disconnecting from
        // Connected enters it. A later Disconnected then Connecting sequence finds it already
        // active, so it keeps running.
        if ((!UnconnectedState.IsActive) && (connectionState != CommunicationConnectionState.Connected))
            UnconnectedState.Enter(tick, dateTime);

        // Only reaching Connected leaves Unconnected; StateLeave never touches it.
        if (UnconnectedState.IsActive && (connectionState == CommunicationConnectionState.Connected))
            UnconnectedState.Leave(tick, dateTime);

        // The increment acts on the backing field, so the setter's check is skipped. For
        // Disconnected, Connecting, Disconnected, Connecting the count goes 0, 1, 1, 2, and it
        // stays there until Connected is left.
        if (connectionState == CommunicationConnectionState.Connecting)
            _currentConnectionAttemptCount++;
    }


    internal void StateLeave(CommunicationConnectionState connectionState, long tick, global::System.DateTime dateTime)
    {
        ActiveStatesSetCurrent(tick, dateTime);
        // As in StateEnter, active states are updated first, so the leave time matches the moment
        // used for the following StateEnter.
        GetAutomatonStateStatistics(connectionState).Leave(tick, dateTime);

        // Only leaving Connected zeroes the count. It therefore counts Connecting entries since
        // the connection was last lost, or since construction.
        if (connectionState == CommunicationConnectionState.Connected)
            _currentConnectionAttemptCount = 0;
    }


    /// <summary>
    /// A dictionary of statistics objects for the various connected condition states, keyed by the state name.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private global::System.Collections.Generic.Dictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics> InternalStateDictionary
    {
        // The field is set by ConstructInitialize, which every constructor calls at its end.
        get { return _initializeStateDictionary.Value; }
    }


    /// <summary>
    /// <see cref="ObjectUtilities.DataContractStaticNamespace{T}"/>, for this object.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs
    {
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }


    private void ConstructInitialize()
    {
        // CreateStateDictionary is passed as the factory. The dictionary reads the state
        // properties at the time it is built.
        _initializeStateDictionary = new global::BriviNex.BaseLib.Internal.Initialize<global::System.Collections.Generic.Dictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>>(CreateStateDictionary);
    }


    [NotNull]
    [ElementsNotNull]
    private
        global::System.Collections.Generic.Dictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>
        CreateStateDictionary()
    {
        // A capacity of 5 fits the five entries. The values are the property objects themselves,
        // not copies, so Enter, Leave and SetCurrent change the same data through either path. An
        // object swapped in later through a private setter does not reach a dictionary that is
        // already built.
        return new global::System.Collections.Generic.Dictionary<global::System.String, global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics>(5)
        {
            ["Connected"] = ConnectedState,
            ["Connecting"] = ConnectingState,
            ["Disconnected"] = DisconnectedState,
            ["Disconnecting"] = DisconnectingState,
            ["Unconnected"] = UnconnectedState,
        };
    }


    [NotNull]
    private
        ConnectedConditionStatistics DeepClone()
    {
        return new ConnectedConditionStatistics(this);
    }


    private bool Equals([NotNull] ConnectedConditionStatistics other)
    {
        // This compares base.Equals plus all six members. The dictionary is not compared, because
        // its values are these same objects.
        return
            base.Equals(other) &&
            ConnectedState == other.ConnectedState &&
            ConnectingState == other.ConnectingState &&
            CurrentConnectionAttemptCount == other.CurrentConnectionAttemptCount &&
            DisconnectedState == other.DisconnectedState &&
            DisconnectingState == other.DisconnectingState &&
            UnconnectedState == other.UnconnectedState;
    }


    [NotNull]
    private global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics GetAutomatonStateStatistics(CommunicationConnectionState connectionState)
    {
        switch (connectionState)
        {
            // Unconnected has no enum value and is never returned here.
            case CommunicationConnectionState.Disconnected:
                return DisconnectedState;
            case CommunicationConnectionState.Connecting:
                return ConnectingState;
            case CommunicationConnectionState.Connected:
                return ConnectedState;
            case CommunicationConnectionState.Disconnecting:
                return DisconnectingState;
            default:
                // Any other value yields null. StateEnter and StateLeave call Enter or Leave on
                // the result directly.
                return null;
        }
    }


    [UsedImplicitly]
    [ObjectInvariantMethod]
    private void ObjectInvariant()
    {
    }


    // Code below concerns serialization properties.


    private bool ShouldSerializeConnectedState()
    {
        // This is a property-descriptor ShouldSerialize hook. It reports a value to persist only
        // when the object differs, by !=, from a fresh default one.
        return ConnectedState != new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    }


    private bool ShouldSerializeConnectingState()
    {
        return ConnectingState != new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    }


    private bool ShouldSerializeDisconnectedState()
    {
        return DisconnectedState != new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    }


    private bool ShouldSerializeDisconnectingState()
    {
        return DisconnectingState != new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    }


    /// <summary>
    /// The dictionary only repeats the five state properties, which are persisted individually.
    /// </summary>
    private bool ShouldSerializeStateDictionary()
    {
        // For ExpandableObjectConverter
        return false;
    }


    private bool ShouldSerializeUnconnectedState()
    {
        return UnconnectedState != new global::BriviNex.BaseLib.Algorithms.AutomatonStateStatistics();
    }
}
