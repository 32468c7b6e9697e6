namespace BriviNex.EasyOpc.DataAccess.Engine
{

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;


/// <summary>
/// Specifies the maximum amount of time the various operations are allowed to take.
/// </summary>

[Serializable]
[BriviNex.BaseLib.Annotations.Designable]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._EasyDAClientTimeouts))]
[Guid("C125C473-5CE0-42B1-BCA8-0DABB85D796E")]
[ComVisible(true)]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[CLSCompliant(true)]
[TypeConverter(typeof(ExpandableObjectConverter))]

[Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyDAClientTimeouts))]
[Description("Specifies the maximum amount of time the various operations are allowed to take.")]



[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class EasyDAClientTimeouts : Parameters, ComTypes._EasyDAClientTimeouts, INotifyPropertyChanged
{
	///////////////////////////////////////////////////////////////////////////
	// constructors

    /// <summary>Constructor.</summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyDAClientTimeouts()
    {
    }

    /// <summary>Constructor.</summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAClientTimeouts([NotNull] EasyDAClientTimeouts timeouts)
    {
        ContractUtils.RequiresNotNull(timeouts, "timeouts");
        // The copy goes through the setters of a new instance. No handlers are attached yet, so
        // the change events raised here reach nobody.
        timeouts.CopyTo(this);
    }

	/// <summary>Constructor.</summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	private EasyDAClientTimeouts([NotNull] SerializationInfo info, StreamingContext context) : base (info, context)
	{
        ContractUtils.RequiresNotNull(info, "info");
        _browseAccessPaths = info.GetInt32("BrowseAccessPaths");
        _browseNodes = info.GetInt32("BrowseNodes");
        _browseProperties = info.GetInt32("BrowseProperties");
        _browseServers = info.GetInt32("BrowseServers");
        _getProperty = info.GetInt32("GetProperty");
        _readItem = info.GetInt32("ReadItem");
        _writeItem = info.GetInt32("WriteItem");
	}

    /// <summary>
    /// Default value of this class.
    /// </summary>
    /// <value>
    /// Specifies the default timeouts.
    /// </value>
    [NotNull]
    public static EasyDAClientTimeouts Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
            // A new instance is built on every call, so a caller that changes the result does not
            // alter the defaults seen by others.
            return new EasyDAClientTimeouts();
        }
    }


    /// <summary>
    /// Default value of the <b>BrowseAccessPaths</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultBrowseAccessPaths = (int)60000;

    /// <summary>
    /// Default value of the <b>BrowseNodes</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultBrowseNodes = (int)60000;

    /// <summary>
    /// Default value of the <b>BrowseProperties</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultBrowseProperties = (int)60000;

    /// <summary>
    /// Default value of the <b>BrowseServers</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultBrowseServers = (int)60000;

    /// <summary>
    /// Default value of the <b>GetProperty</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultGetProperty = (int)60000;

    /// <summary>
    /// Default value of the <b>ReadItem</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultReadItem = (int)60000;

    /// <summary>
    /// Default value of the <b>WriteItem</b> property.
    /// </summary>
    /// <value>
    /// Specifies the default number of milliseconds.
    /// </value>
    public const int DefaultWriteItem = (int)60000;


    /// <summary>
    /// Storage for the value of the <b>BrowseAccessPaths</b> property.
    /// </summary>
    /// <value>
    /// Specifies the browse access paths timeout. Number of milliseconds.
    /// </value>
    private int _browseAccessPaths = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>BrowseNodes</b> property.
    /// </summary>
    /// <value>
    /// Specifies the browse nodes timeout. Number of milliseconds.
    /// </value>
    private int _browseNodes = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>BrowseProperties</b> property.
    /// </summary>
    /// <value>
    /// Specifies the browse properties timeout. Number of milliseconds.
    /// </value>
    private int _browseProperties = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>BrowseServers</b> property.
    /// </summary>
    /// <value>
    /// Specifies the browse servers timeout. Number of milliseconds.
    /// </value>
    private int _browseServers = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>GetProperty</b> property.
    /// </summary>
    /// <value>
    /// Specifies the get property timeout. Number of milliseconds.
    /// </value>
    private int _getProperty = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>ReadItem</b> property.
    /// </summary>
    /// <value>
    /// Specifies the read item timeout. Number of milliseconds.
    /// </value>
    private int _readItem = (int)60000;

    /// <summary>
    /// Storage for the value of the <b>WriteItem</b> property.
    /// </summary>
    /// <value>
    /// Specifies the write item timeout. Number of milliseconds.
    /// </value>
    private int _writeItem = (int)60000;


    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Description("Occurs when a property value changes.")]
    public event PropertyChangedEventHandler PropertyChanged;


    /// <summary>
    /// Browse access paths timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Browse access paths timeout. Number of milliseconds.")]
    [DisplayName("Browse Access Paths")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int BrowseAccessPaths
    {
        get { return _browseAccessPaths; }
        set {
            // Assigning the current value is a no-op and raises no PropertyChanged. The other six
            // setters follow the same rule.
            if (value == _browseAccessPaths)
                return;
            _browseAccessPaths = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Browse nodes timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Browse nodes timeout. Number of milliseconds.")]
    [DisplayName("Browse Nodes")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int BrowseNodes
    {
        get { return _browseNodes; }
        set {
            if (value == _browseNodes)
                return;
            _browseNodes = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Browse properties timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Browse properties timeout. Number of milliseconds.")]
    [DisplayName("Browse Properties")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int BrowseProperties
    {
        get { return _browseProperties; }
        set {
            if (value == _browseProperties)
                return;
            _browseProperties = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Browse servers timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Browse servers timeout. Number of milliseconds.")]
    [DisplayName("Browse Servers")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int BrowseServers
    {
        get { return _browseServers; }
        set {
            if (value == _browseServers)
                return;
            _browseServers = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Get property timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Get property timeout. Number of milliseconds.")]
    [DisplayName("Get Property")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int GetProperty
    {
        get { return _getProperty; }
        set {
            if (value == _getProperty)
                return;
            _getProperty = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Read item timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Read item timeout. Number of milliseconds.")]
    [DisplayName("Read Item")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int ReadItem
    {
        get { return _readItem; }
        set {
            if (value == _readItem)
                return;
            _readItem = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Write item timeout. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue((int)60000)]
    [Description("Write item timeout. Number of milliseconds.")]
    [DisplayName("Write Item")]
    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue((int)0)]
    [ValidValue((int)1)]
    [ValidValue((int)2222)]
    [ValidValue((int)33333333)]
    [ValidValue(Int32.MaxValue)]
    [PropertyBehavior(true)]
    public int WriteItem
    {
        get { return _writeItem; }
        set {
            if (value == _writeItem)
                return;
            _writeItem = value;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Copies this instance to a target instance.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyDAClientTimeouts target)
    {
        // Only the seven timeouts are copied. Each target setter raises PropertyChanged only when
        // its value differs, so copying into an equal instance raises no event.
        ContractUtils.RequiresNotNull(target, "target");
        target.BrowseAccessPaths = BrowseAccessPaths;
        target.BrowseNodes = BrowseNodes;
        target.BrowseProperties = BrowseProperties;
        target.BrowseServers = BrowseServers;
        target.GetProperty = GetProperty;
        target.ReadItem = ReadItem;
        target.WriteItem = WriteItem;
    }


    /// <summary>
    /// Determines whether two objects contain equal values for all the properties.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] EasyDAClientTimeouts other)
    {
        // This test goes through operator ==, which returns false for a non-null other without
        // calling back into this method, so there is no recursion. A null argument is never equal.
        if (other == null)
            return false;
        return(other.BrowseAccessPaths == BrowseAccessPaths &&
            other.BrowseNodes == BrowseNodes &&
            other.BrowseProperties == BrowseProperties &&
            other.BrowseServers == BrowseServers &&
            other.GetProperty == GetProperty &&
            other.ReadItem == ReadItem &&
            other.WriteItem == WriteItem);
    }


    /// <summary>
    /// Operator == (equal).
    /// </summary>
    public static bool operator == ([CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2)
    {
        if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
            return true;

        // The casts to object make these plain reference tests. Without them this operator would
        // call itself and recurse without end.
        if ((object)clientTimeouts1 == null || (object)clientTimeouts2 == null)
            return false;

        return clientTimeouts1.Equals(clientTimeouts2);
    }

    /// <summary>
    /// Operator != (not equal).
    /// </summary>
    public static bool operator != ([CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2)
    {
        // Defined through == so the two operators never disagree.
        return !(clientTimeouts1 == clientTimeouts2);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        // Equal instances give equal hashes because Equals compares the same seven values. With
        // all seven at the default of 60000, the XOR of an odd count of equal values is 60000
        // itself. Swapping values between two properties leaves the hash unchanged, and the
        // trailing ^ 0 changes nothing.
        return(BrowseAccessPaths.GetHashCode() ^
            BrowseNodes.GetHashCode() ^
            BrowseProperties.GetHashCode() ^
            BrowseServers.GetHashCode() ^
            GetProperty.GetHashCode() ^
            ReadItem.GetHashCode() ^
            WriteItem.GetHashCode() ^
            0);
    }

    /// <summary>Determines whether the specified object is identical to the current object.</summary>
    public override bool Equals(object obj)
    {
        // STANDARD CODE (i.e. not specific to this class), account for null
        if (obj == null || GetType() != obj.GetType())
            return false;
        // The exact type check above means this cast always succeeds.
        var other = (EasyDAClientTimeouts) obj;
        return Equals(other);
    }

    /// <summary>
    /// Creates a deep copy of the object.
    /// </summary>
    [NotNull]
    private EasyDAClientTimeouts DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();

        // All seven timeout fields are ints, so the memberwise copy gives the clone its own
        // values. Changing a timeout on one instance does not affect the other.
        return (EasyDAClientTimeouts) MemberwiseClone();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }


    /// <summary>
    /// Populates the serialization information with the data needed to serialize this object.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        // Base values go in first, then this class adds its own seven entries.
        base.GetObjectData(info, context);
        // Keys are the property names, and values are looked up under the same keys when this form
        // is read back. Renaming a property must not change them.
        info.AddValue("BrowseAccessPaths", BrowseAccessPaths);
        info.AddValue("BrowseNodes", BrowseNodes);
        info.AddValue("BrowseProperties", BrowseProperties);
        info.AddValue("BrowseServers", BrowseServers);
        info.AddValue("GetProperty", GetProperty);
        info.AddValue("ReadItem", ReadItem);
        info.AddValue("WriteItem", WriteItem);
    }


	///////////////////////////////////////////////////////////////////////////
	// ComTypes._EasyDAClientTimeouts members

    Type ComTypes._EasyDAClientTimeouts.GetType()
    {
        // Unqualified GetType here binds to object.GetType, not to this explicit member, so it
        // does not recurse. COM clients get the runtime type.
        return GetType();
    }

    /// <summary>
    /// Text containing the information in the structure.
    /// </summary>
    /// <returns>
    /// A string containing the text representation of this structure.
    /// </returns>
    string ComTypes._EasyDAClientTimeouts.DisplayString
    {
        // The text comes from ToString of this instance.
        get { return ToString(); }
    }

    /// <summary>
    /// Name of either the current preset, or "Custom", if current parameters do not match any preset.
    /// </summary>
    ///
    /// <undocumented />
    [NotNull]
    string ComTypes._EasyDAClientTimeouts.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // This delegates to the _Parameters member, so both interfaces read and write the same
            // name.
            return ((_Parameters)this).StandardName;
        }
        set { ((_Parameters)this).StandardName = value; }
    }


	///////////////////////////////////////////////////////////////////////////
	// XML serialization support 

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        // Base elements are read first, matching WriteXmlElement, which writes them first. The
        // seven reads then follow the same element order as the writes, so keep both lists in step
        // when adding or moving a timeout.
        base.ReadXmlElement(reader);
        // 60000 ms is one minute. This literal repeats the Default constants, the field
        // initializers and the DefaultValue attributes. A change of default has to be made in all
        // of them and in WriteXmlElement.
        BrowseAccessPaths = reader.ReadElementContentAsIntWithDefault("BrowseAccessPaths", XmlNs, 60000);
        BrowseNodes = reader.ReadElementContentAsIntWithDefault("BrowseNodes", XmlNs, 60000);
        BrowseProperties = reader.ReadElementContentAsIntWithDefault("BrowseProperties", XmlNs, 60000);
        BrowseServers = reader.ReadElementContentAsIntWithDefault("BrowseServers", XmlNs, 60000);
        GetProperty = reader.ReadElementContentAsIntWithDefault("GetProperty", XmlNs, 60000);
        ReadItem = reader.ReadElementContentAsIntWithDefault("ReadItem", XmlNs, 60000);
        WriteItem = reader.ReadElementContentAsIntWithDefault("WriteItem", XmlNs, 60000);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        // The default passed here must equal the one given for the same element in ReadXmlElement.
        writer.WriteElementStringAsIntWithDefault("BrowseAccessPaths", XmlNs, BrowseAccessPaths, 60000);
        writer.WriteElementStringAsIntWithDefault("BrowseNodes", XmlNs, BrowseNodes, 60000);
        writer.WriteElementStringAsIntWithDefault("BrowseProperties", XmlNs, BrowseProperties, 60000);
        writer.WriteElementStringAsIntWithDefault("BrowseServers", XmlNs, BrowseServers, 60000);
        writer.WriteElementStringAsIntWithDefault("GetProperty", XmlNs, GetProperty, 60000);
        writer.WriteElementStringAsIntWithDefault("ReadItem", XmlNs, ReadItem, 60000);
        writer.WriteElementStringAsIntWithDefault("WriteItem", XmlNs, WriteItem, 60000);
    }

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Elements are qualified with the namespace of the EasyDAClient data, not one of their
            // own.
            return ComTypes.__EasyDAClient.Data.XmlNs;
        }
    }


	///////////////////////////////////////////////////////////////////////////
	// Contract members


    /// <summary>Checks object invariant conditions.</summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Every timeout is a non-negative count of milliseconds, with 0 allowed. The setters store
        // any value they get; this method states the rule for the Code Contracts checker.
        Contract.Invariant(_browseAccessPaths >= 0);
        Contract.Invariant(_browseNodes >= 0);
        Contract.Invariant(_browseProperties >= 0);
        Contract.Invariant(_browseServers >= 0);
        Contract.Invariant(_getProperty >= 0);
        Contract.Invariant(_readItem >= 0);
        Contract.Invariant(_writeItem >= 0);
    }


    /// <summary>
    /// CallerMemberName fills in the calling setter's name, for example "ReadItem", so the setters
    /// pass no argument.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
    {
        // Taking a local copy keeps the null test and the call on one delegate, even if a handler
        // is removed in between.
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
    }

} // class EasyDAClientTimeouts

} // namespace BriviNex.EasyOpc.DataAccess.Engine
