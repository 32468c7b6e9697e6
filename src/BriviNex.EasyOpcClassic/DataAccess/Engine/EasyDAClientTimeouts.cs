/*
 * Holds seven millisecond timeouts for OPC-DA client operations: browsing access paths, nodes,
 * properties and servers, getting a property, and reading and writing an item. Each one starts at
 * 90000, and its setter refuses negative values. Values come in through the setters, the copy
 * constructor, the binary deserialization constructor and the XML reader, and go out through
 * GetObjectData and the XML writer, so all of these must list the same seven values under matching
 * keys. Equality and hashing look only at the seven timeouts; a default instance hashes to 90000
 * because XOR cancels the six other equal values in pairs. Clone builds a separate instance
 * through the copy constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine;

/// <summary>
/// Specifies the maximum amount of time the various operations are allowed to take.
/// </summary>
/// <seealso cref="T:BriviNex.BaseLib.Parameters"/>
/// <seealso href="938----Timeouts.md">Timeouts</seealso>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyDAClientTimeouts))]
[ComVisible(true)]
[Description("Specifies the maximum amount of time the various operations are allowed to take.")]
[DisplayName("Easy OPC-DA Client Timeouts")]
[Designable]
[Guid("C125C473-5CE0-42B1-BCA8-0DABB85D796E")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyDAClientTimeouts))]
[MembersFrom(typeof(_Parameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyDAClientTimeouts : Parameters, _EasyDAClientTimeouts, INotifyPropertyChanged
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.DataAccess.Engine.EasyDAClientTimeouts"/> class.
    /// </summary>
    public EasyDAClientTimeouts()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDAClientTimeouts" /> class.
    /// </summary>
    /// <param name="timeouts">The timeouts object to clone from.</param>
    public EasyDAClientTimeouts([NotNull] EasyDAClientTimeouts timeouts)
    {
        // The source is checked for null before any of its values is read.
        Always.RequiresNotNull(timeouts, nameof(timeouts));

        // Values go straight into the backing fields, so no range check runs and no
        // PropertyChanged is raised on the new instance. DeepClone and Clone depend on this list,
        // so any new timeout must be copied here as well.
        _browseAccessPaths = timeouts.BrowseAccessPaths;
        _browseNodes = timeouts.BrowseNodes;
        _browseProperties = timeouts.BrowseProperties;
        _browseServers = timeouts.BrowseServers;
        _getProperty = timeouts.GetProperty;
        _readItem = timeouts.ReadItem;
        _writeItem = timeouts.WriteItem;
    }

    #endregion

    #region Implementation

    /// <summary>
    /// Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.DataAccess.Engine.EasyDAClientTimeouts"/> class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The serialization context.</param>
    private EasyDAClientTimeouts([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Deserialize.
        BrowseAccessPaths = info.GetInt32("BrowseAccessPaths");
        // Like the line above, each value goes through its public setter, so a stream holding a
        // negative number throws ArgumentOutOfRangeException. The keys must match those in
        // GetObjectData, or GetInt32 throws for the missing entry. The setters do raise
        // PropertyChanged, but a freshly built instance has no handlers yet.
        BrowseNodes = info.GetInt32("BrowseNodes");
        BrowseProperties = info.GetInt32("BrowseProperties");
        BrowseServers = info.GetInt32("BrowseServers");
        GetProperty = info.GetInt32("GetProperty");
        ReadItem = info.GetInt32("ReadItem");
        WriteItem = info.GetInt32("WriteItem");
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the default value of the object instances.
    /// </summary>
    /// <value>
    /// The <see cref="T:BriviNex.EasyOpc.DataAccess.Engine.EasyDAClientTimeouts"/> object.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyDAClientTimeouts Default => new();

    #endregion

    #region Methods

    /// <summary>
    /// Determines whether specified instances of <see cref="T:BriviNex.EasyOpc.DataAccess.Engine.EasyDAClientTimeouts"/>
    /// are equal.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2)
    {
        // The same reference counts as equal without calling Equals, and that includes both sides
        // being null.
        if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
            return true;
        // Here at most one side can be null, so a null means the pair differs; this also keeps
        // Equals from being called on a null instance.
        if (clientTimeouts1 is null || clientTimeouts2 is null)
            return false;
        // Hands the comparison to the typed Equals, which compares the seven timeouts only.
        return clientTimeouts1.Equals(clientTimeouts2);
    }

    /// <summary>
    /// Determines whether specified instances of <see cref="T:BriviNex.EasyOpc.DataAccess.Engine.EasyDAClientTimeouts"/>
    /// are not equal.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2) => !(clientTimeouts1 == clientTimeouts2);

    /// <summary>
    /// Browse access paths timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultBrowseAccessPaths)]
    [Description("Browse access paths timeout. Number of milliseconds.")]
    [DisplayName("Browse Access Paths")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int BrowseAccessPaths
    {
        // All seven properties follow the same pattern: check the range, return early if nothing
        // changed, store the value, then notify.
        get => _browseAccessPaths;
        set
        {
            // Zero and int.MaxValue both pass. A negative value such as -1 fails here, before the
            // field is touched, so the old value stays in place.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            // Assigning the current value does nothing. On a fresh instance, setting 90000 raises
            // no PropertyChanged.
            if (value == _browseAccessPaths)
                return;
            _browseAccessPaths = value;
            // The event is raised after the store, so handlers that read the property see the new
            // value; CallerMemberName supplies "BrowseAccessPaths" as the name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts at DefaultBrowseAccessPaths, so a new instance reports 90000 until a setter changes
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseAccessPaths = DefaultBrowseAccessPaths;
    /// <summary>
    /// This constant also feeds the DefaultValue attribute and the XML read and write calls, and it
    /// equals DefaultOperation.
    /// </summary>
    public const int DefaultBrowseAccessPaths = DefaultOperation;

    /// <summary>
    /// Browse nodes timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultBrowseNodes)]
    [Description("Browse nodes timeout. Number of milliseconds.")]
    [DisplayName("Browse Nodes")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int BrowseNodes
    {
        get => _browseNodes;
        set
        {
            // Follows the same non-negative rule: BrowseNodes = -5 fails and keeps the previous
            // value.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _browseNodes)
                return;
            _browseNodes = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseNodes = DefaultBrowseNodes;
    public const int DefaultBrowseNodes = DefaultOperation;

    /// <summary>
    /// Browse properties timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultBrowseProperties)]
    [Description("Browse properties timeout. Number of milliseconds.")]
    [DisplayName("Browse Properties")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int BrowseProperties
    {
        get => _browseProperties;
        set
        {
            // Follows the same range rule; zero passes, any negative value fails before the field
            // changes.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _browseProperties)
                return;
            _browseProperties = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseProperties = DefaultBrowseProperties;
    public const int DefaultBrowseProperties = DefaultOperation;

    /// <summary>
    /// Browse servers timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultBrowseServers)]
    [Description("Browse servers timeout. Number of milliseconds.")]
    [DisplayName("Browse Servers")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int BrowseServers
    {
        get => _browseServers;
        set
        {
            // Follows the same range rule as the other timeouts.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _browseServers)
                return;
            _browseServers = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _browseServers = DefaultBrowseServers;
    public const int DefaultBrowseServers = DefaultOperation;

    /// <summary>
    /// Get property timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultGetProperty)]
    [Description("Get property timeout. Number of milliseconds.")]
    [DisplayName("Get Property")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int GetProperty
    {
        get => _getProperty;
        set
        {
            // Follows the same range rule; a rejected value leaves GetProperty unchanged and
            // raises no event.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _getProperty)
                return;
            _getProperty = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _getProperty = DefaultGetProperty;
    public const int DefaultGetProperty = DefaultOperation;

    /// <summary>
    /// Read item timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultReadItem)]
    [Description("Read item timeout. Number of milliseconds.")]
    [DisplayName("Read Item")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int ReadItem
    {
        get => _readItem;
        set
        {
            // Follows the same range rule; setting ReadItem to 0 passes and, if it differs from
            // the old value, raises PropertyChanged with "ReadItem".
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _readItem)
                return;
            _readItem = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _readItem = DefaultReadItem;
    public const int DefaultReadItem = DefaultOperation;

    /// <summary>
    /// Write item timeout. Number of milliseconds.
    /// </summary>
    [DefaultValue(DefaultWriteItem)]
    [Description("Write item timeout. Number of milliseconds.")]
    [DisplayName("Write Item")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [DataMember]
    public int WriteItem
    {
        get => _writeItem;
        set
        {
            // Follows the same range rule as the other timeouts.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);

            if (value == _writeItem)
                return;
            _writeItem = value;
            OnPropertyChanged();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _writeItem = DefaultWriteItem;
    public const int DefaultWriteItem = DefaultOperation;

    /// <summary>
    /// This shared 90000 ms (90 seconds) backs all seven default constants, so changing it moves
    /// every default, every DefaultValue attribute and every XML default together.
    /// </summary>
    private const int DefaultOperation = 90000;

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public bool Equals([CanBeNull] EasyDAClientTimeouts other)
    {
        // A null argument counts as unequal rather than causing a throw.
        if (other is null)
            return false;

        // Compare all properties
        return
            other.BrowseAccessPaths == BrowseAccessPaths &&
            other.BrowseNodes == BrowseNodes &&
            other.BrowseProperties == BrowseProperties &&
            other.BrowseServers == BrowseServers &&
            other.GetProperty == GetProperty &&
            other.ReadItem == ReadItem &&
            other.WriteItem == WriteItem;
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        // Requires an exact runtime-type match; since the class is sealed, only
        // EasyDAClientTimeouts instances can pass.
        if (obj is null || GetType() != obj.GetType())
            return false;

        // After the type check above, this cast cannot fail.
        return Equals((EasyDAClientTimeouts) obj);
    }

    /// <summary>
    /// Returns a hash code of this object.
    /// </summary>
    public override int GetHashCode() =>
        BrowseAccessPaths.GetHashCode() ^
        BrowseNodes.GetHashCode() ^
        BrowseProperties.GetHashCode() ^
        BrowseServers.GetHashCode() ^
        GetProperty.GetHashCode() ^
        ReadItem.GetHashCode() ^
        WriteItem.GetHashCode() ^
        0;

    /// <summary>
    /// Retrieves a deep copy of this object.
    /// </summary>
    public override object Clone() => DeepClone();

    #endregion

    #region Events

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [Description("Occurs when a property value changes.")]
    [DisplayName("Property Changed")]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Overridden protected methods

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The serialization context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checks info for null before the base adds anything to it.
        Always.RequiresNotNull(info, nameof(info));

        // Serialize
        base.GetObjectData(info, context);
        // These key names must match the GetInt32 calls in the deserialization constructor. The
        // event's backing field is NonSerialized, so subscribers are not written.
        info.AddValue("BrowseAccessPaths", BrowseAccessPaths);
        info.AddValue("BrowseNodes", BrowseNodes);
        info.AddValue("BrowseProperties", BrowseProperties);
        info.AddValue("BrowseServers", BrowseServers);
        info.AddValue("GetProperty", GetProperty);
        info.AddValue("ReadItem", ReadItem);
        info.AddValue("WriteItem", WriteItem);
    }

    #endregion

    #region Explicit interface implementation: _EasyDAClientTimeouts

    /// <summary>
    /// COM callers get the same text as ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyDAClientTimeouts.DisplayString => ToString();

    /// <summary>
    /// This COM-facing name keeps no state of its own in this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyDAClientTimeouts.StandardName
    {
        // Casting to _Parameters sends both get and set to the base class's implementation of that
        // interface, so both interfaces read and write the same StandardName.
        get => ((_Parameters)this).StandardName;
        set => ((_Parameters)this).StandardName = value;
    }

    /// <summary>
    /// Gives COM callers the runtime type through the interface; base.GetType reports the actual
    /// type of the object.
    /// </summary>
    Type _EasyDAClientTimeouts.GetType() => base.GetType();

    #endregion

    #region Overridden members

    /// <summary>
    /// Reads an element that raw XML contents.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // XmlReader moves forward only, so after the base content these reads must follow the
        // order in which WriteXmlElement emits the elements.
        base.ReadXmlElement(reader);
        // Each read goes through its setter, so a negative number in the XML throws
        // ArgumentOutOfRangeException; the matching default constant is passed with each element
        // name.
        BrowseAccessPaths = reader.ReadElementContentAsIntWithDefault("BrowseAccessPaths", XmlNs,
            DefaultBrowseAccessPaths);
        BrowseNodes = reader.ReadElementContentAsIntWithDefault("BrowseNodes", XmlNs, DefaultBrowseNodes);
        BrowseProperties = reader.ReadElementContentAsIntWithDefault("BrowseProperties", XmlNs, DefaultBrowseProperties);
        BrowseServers = reader.ReadElementContentAsIntWithDefault("BrowseServers", XmlNs, DefaultBrowseServers);
        GetProperty = reader.ReadElementContentAsIntWithDefault("GetProperty", XmlNs, DefaultGetProperty);
        ReadItem = reader.ReadElementContentAsIntWithDefault("ReadItem", XmlNs, DefaultReadItem);
        WriteItem = reader.ReadElementContentAsIntWithDefault("WriteItem", XmlNs, DefaultWriteItem);
    }

    /// <summary>
    /// Writes an element that raw XML contents.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Base content is written first, then the seven timeouts in the order ReadXmlElement reads
        // them back.
        base.WriteXmlElement(writer);
        // Each call gets the current value together with its default constant; keep this list in
        // step with the reads in ReadXmlElement.
        writer.WriteElementStringAsIntWithDefault("BrowseAccessPaths", XmlNs, BrowseAccessPaths,
            DefaultBrowseAccessPaths);
        writer.WriteElementStringAsIntWithDefault("BrowseNodes", XmlNs, BrowseNodes, DefaultBrowseNodes);
        writer.WriteElementStringAsIntWithDefault("BrowseProperties", XmlNs, BrowseProperties,
            DefaultBrowseProperties);
        writer.WriteElementStringAsIntWithDefault("BrowseServers", XmlNs, BrowseServers, DefaultBrowseServers);
        writer.WriteElementStringAsIntWithDefault("GetProperty", XmlNs, GetProperty, DefaultGetProperty);
        writer.WriteElementStringAsIntWithDefault("ReadItem", XmlNs, ReadItem, DefaultReadItem);
        writer.WriteElementStringAsIntWithDefault("WriteItem", XmlNs, WriteItem, DefaultWriteItem);
    }

    #endregion

    #region Internal properties

    /// <summary>
    /// Whether to set AbortIncompleteMethod property of the associated client object where possible.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool AbortIncomplete => false;

    /// <summary>
    /// Fixed at true for every instance; like AbortIncomplete, it has no setter and is neither
    /// serialized nor compared in Equals.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool GroupByServer => true;

    #endregion

    #region Private properties

    /// <summary>
    /// Worked out on each access from the type's data-contract namespace; reading and writing both
    /// use it, so elements are looked up under the same namespace they were written in.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyDAClientTimeouts>(this);

    #endregion

    #region Private methods

    /// <summary>
    /// Every copied field is an int, so the new instance shares no mutable timeout state with this
    /// one, and no PropertyChanged handlers carry over.
    /// </summary>
    [NotNull]
    private EasyDAClientTimeouts DeepClone() => new(this);

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #endregion

    #region Event raising

    /// <summary>
    /// The null-conditional call means raising the event with no subscribers does nothing; setters
    /// leave out the argument so the compiler passes the calling property's name.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    #endregion
}
