/*
 * Describes an abstract identifier for a node in an OPC address space using three optional parts:
 * a node path, a node ID and a browse path. All constructors funnel into the three-argument
 * constructor, and the browse path setter raises PropertyChanged when the value changes. Equality,
 * hashing and both null checks (IsNull, IsRoot) combine all three parts, while Match looks only at
 * browse paths. The same three values round-trip through binary serialization (GetObjectData plus
 * the serialization constructor) and through XML (WriteXmlElement plus ReadXmlElement). A
 * string-list form carries only the node ID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ComponentModel;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc
{
// Abstract base for concrete descriptors; equality requires the exact same runtime type, so two
// different subclasses never compare equal even with identical paths and IDs.
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[KnownType(typeof(BrowsePath))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Contains information necessary to identify a node in OPC address space.")]
[BriviNex.BaseLib.Annotations.Designable]
public abstract class NodeDescriptor : Info, _NodeDescriptor, INotifyPropertyChanged, IStringListSerializable
{
    #region Public constants

    // Produces a descriptor with all three parts null, so IsNull and IsRoot are both true.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor()
        : this(null, null, null)
    {
    }

    // The nodeId is stored by the chained constructor before the contract check runs.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor([NotNull] string nodeId)
        : this(null, nodeId, null)
    {
        ContractUtils.RequiresNotNull(nodeId, nameof(nodeId));
    }

    // Copies all three parts by reference through the chained constructor; the BrowsePath instance
    // is shared with the source, not cloned here.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor([NotNull] NodeDescriptor nodeDescriptor)
        : this(nodeDescriptor.NodePath, nodeDescriptor.NodeId, nodeDescriptor.BrowsePath)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    }


    // Reads back the three entries under the same names GetObjectData writes. The browse path goes
    // straight into the field, bypassing the setter, so no PropertyChanged is raised during
    // deserialization.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        _browsePath = (BrowsePath)info.GetValue(nameof(BrowsePath), typeof(BrowsePath));
        NodeId = info.GetString(nameof(NodeId));
        NodePath = info.GetString(nameof(NodePath));
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor(
        [CanBeNull] string nodeId, [CanBeNull] BrowsePath browsePath)
        : this(null, nodeId, browsePath)
    {
    }

    // Every other non-serialization constructor ends here. Assigning BrowsePath through its setter
    // may raise PropertyChanged, but no handler can be attached yet.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected NodeDescriptor(
        [CanBeNull] string nodePath, [CanBeNull] string nodeId, [CanBeNull] BrowsePath browsePath)
    {
        this.NodePath = nodePath;
        this.NodeId = nodeId;
        this.BrowsePath = browsePath;
    }

    // Matches the DefaultValue attribute on ArgumentString.
    public const string DefaultAsString = "";

    public const BrowsePath DefaultBrowsePath = null;
    public const string DefaultNodePath = null;
    protected const string DefaultNodeId = null;

    protected const string RootNodeId = "";

    #endregion

    #region Public operators

    // ReferenceEquals covers the case where both sides are null. The casts to object stop this
    // operator from calling itself. Type and field comparison is left to Equals(object).
    public static bool operator ==([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
    {
        if (ReferenceEquals(left, right))
            return true;
        // Here it makes no sense to check whether argument types are equal
        if ((object)left == null || (object)right == null)
            return false;

        return left.Equals((object)right);
    }

    // Defined through == so the two operators cannot disagree.
    public static bool operator !=([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
    {
        return !(left == right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.
    /// </summary>
    /// <value>
    /// The primary node descriptor as a text string.
    /// </value>
    /// <seealso cref="MakeArgumentString"/>
    [Browsable(false)]
    [DefaultValue(DefaultAsString)]
    [XmlIgnore]
    [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
    public string ArgumentString
    {
        // Uses the informative form (true). Derived classes can change the result by overriding
        // MakeArgumentString.
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();


            return MakeArgumentString(true);
        }
    }

    // Changing the reference stored here is the only change in this class that raises
    // PropertyChanged; NodePath and NodeId assignments do not.
    [ValidValue((string)null)]
    [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(BrowsePath))]
    [PropertyBehavior(true)]
    [DataMember]
    [DefaultValue(DefaultBrowsePath)]
    [Description("Specifies the browse path for the OPC node.")]
    [RefreshProperties(RefreshProperties.All)]
    public BrowsePath BrowsePath
    {
        get { return _browsePath; }
        set
        {
            // The old value is kept so the event fires only when the new value differs, as judged
            // by BrowsePath's inequality operator.
            BrowsePath oldValue = _browsePath;
            _browsePath = value;
            if (_browsePath != oldValue)
            {
                OnPropertyChanged(nameof(BrowsePath));
            }
        }
    }

    /// <summary>
    /// Gets a Boolean value indicating whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
    /// </summary>
    /// <value>
    /// True if the node descriptor is null, false otherwise.
    /// </value>
    [Category("Classification")]
    [DefaultValue(true)]
    [XmlIgnore]
    [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
    public bool IsNull
    {
        // Strict form of emptiness: an empty-string NodeId or NodePath, or an empty but non-null
        // BrowsePath, makes this false.
        get
        {
            return
                (NodePath == null) &&
                (NodeId == null) &&
                (BrowsePath == null);
        }
    }

    /// <summary>
    /// Gets a Boolean value indicating whether this descriptor describes a root of the address space.
    /// </summary>
    /// <value>
    /// True if the descriptor is root, otherwise false.
    /// </value>
    [Category("Classification")]
    [DefaultValue(true)]
    [XmlIgnore]
    [Description("Determines whether this object describes a root of the address space.")]
    public bool IsRoot
    {
        // Looser than IsNull: null and empty strings are treated alike, and an empty BrowsePath
        // counts as absent. For example, NodeId "" with nothing else set gives IsNull false but
        // IsRoot true.
        get
        {
            // Check agains NodePath (if not null)
            if (!string.IsNullOrEmpty(NodePath))
                return false;
            // Check agains NodeId (if not null)
            if (!string.IsNullOrEmpty(NodeId))
                return false;

            // Check again BrowsePath
            BrowsePath browsePath = BrowsePath;
            return
                (browsePath == null) ||
                browsePath.IsEmpty;
        }
    }

    /// <summary>
    /// Gets the node ID.
    /// </summary>
    /// <value>
    /// Node ID as a string, including an empty string, or a null reference if unknown.
    /// </value>
    [DataMember]
    [DefaultValue(DefaultNodeId)]
    [XmlIgnore]
    [Description("Contains node identifier (empty string for the root, null reference if unknown).")]
    public string NodeId { get; protected set; }

    /// <summary>
    /// Gets the node path.
    /// </summary>
    /// <value>
    /// Node path as a string, including an empty string, or a null reference if unknown.
    /// </value>
    [ValidValue(DefaultNodePath)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [PropertyBehavior(true)]
    [DataMember]
    [DefaultValue(DefaultNodePath)]
    [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
    public string NodePath { get; set; }

    #endregion

    #region _NodeDescriptor Members

    // COM-facing alias for ToString, so it returns the same text as the AsHtml of the base class.
    string _NodeDescriptor.DisplayString
    {
        get { return ToString(); }
    }

    Type _NodeDescriptor.GetType()
    {
        // Note: The only sensible way to implement this.
        return this.GetType();
    }

    // An argument that is not a NodeDescriptor throws InvalidCastException. A null argument passes
    // the cast and is then rejected by the contract check in Match.
    bool _NodeDescriptor.Match(object other)
    {
        return Match((NodeDescriptor)other);
    }

    #endregion

    #region Public Methods

    // Exact runtime type match is required before the three parts are compared by the protected
    // overload.
    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
            return false;

        return Equals((NodeDescriptor)obj);
    }

    // XOR of the three part hashes, with null contributing 0; the trailing "^ 0" changes nothing.
    // Equal values in NodePath and NodeId cancel out, e.g. both "a" with no browse path hash to 0.
    // Any change here must stay consistent with the fields compared in Equals.
    public override int GetHashCode()
    {
        int result =
            ((NodePath?.GetHashCode() ?? 0)) ^
            ((NodeId?.GetHashCode() ?? 0)) ^
            ((BrowsePath?.GetHashCode() ?? 0)) ^
            0;
        return result;
    }

    /// <summary>
    /// Makes any contectual information for a node as an argument string
    /// </summary>
    /// <param name="informativeOnly">if set to <c>true</c>, the string is to be informative
    /// only and cannot be reconstructed into address space (for example by a OPC server).</param>
    /// <returns>The complete context as a string</returns>
    [NotNull]
    public virtual string MakeArgumentString(bool informativeOnly)
    {
        // The content comes entirely from MakeArgumentStringElements; the flag is there for
        // overrides.
        ContractUtils.EnsuresNotNullResult<string>();

        var arguments = this.MakeArgumentStringElements();
        return arguments.ToString();
    }

    /// <summary>
    /// Determines whether the node descriptor matches another node descriptor.
    /// </summary>
    /// <param name="other">The other node descriptor.</param>
    /// <returns>True if matches, otherwise false.</returns>
    [Description("Determines whether the node descriptor matches another node descriptor.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Match([NotNull] NodeDescriptor other)
    {
        // Only browse paths take part; NodePath and NodeId are ignored, so descriptors that differ
        // in ID can still match.
        ContractUtils.RequiresNotNull(other, nameof(other));

        return BrowsePath.MatchNotNull(this.BrowsePath, other.BrowsePath);
    }

    // Display text comes from the AsHtml member of the base class, not from the fields of this
    // class.
    [NotNull]
    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return AsHtml;
    }

    #endregion

    #region Protected Methods

    // Marked NonSerialized on its backing field so subscribers are not serialized; after
    // deserialization the event starts with no handlers.
    [Browsable(false)]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    // Overrides can supply a different argument name; the base returns a shared constant.
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    protected virtual string GetNodeIdArgumentName()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return Constants.NodeIdArgument;
    }

    /// <summary>
    /// Determines whether the specified NodeDescriptor is equal to the current NodeDescriptor.
    /// With this function, it is possible to determine if the items point to the same
    /// OPC node.
    /// </summary>
    /// <param name="nodeDescriptor">The other item.</param>
    /// <returns>
    /// True if the specified NodeDescriptor is equal to the current NodeDescriptor; otherwise, false.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] NodeDescriptor nodeDescriptor)
    {
        // NodePath and NodeId use string equality (ordinal, case-sensitive), and BrowsePath uses
        // its own == operator. Callers reach this only after the type check in Equals(object).
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        return
            (NodePath == nodeDescriptor.NodePath) &&
            (NodeId == nodeDescriptor.NodeId) &&
            (BrowsePath == nodeDescriptor.BrowsePath);
    }

    protected void OnPropertyChanged([NotNull] string propertyName)
    {
        ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));

        // Copying the delegate to a local keeps a handler that unsubscribes between the null test
        // and the call from causing a NullReferenceException.
        var propertyChanged = this.PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    // Base data is written first, then the three parts, under the same keys the serialization
    // constructor reads.
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        info.AddValue(nameof(BrowsePath), BrowsePath);
        info.AddValue(nameof(NodeId), NodeId);
        info.AddValue(nameof(NodePath), NodePath);
    }

    // An empty list leaves NodeId as it was, which pairs with WriteStringList writing nothing for
    // a null last ID. Only NodeId is restored.
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public void ReadStringList(IList<string> stringList)
    {
        if (stringList.Count == 0)
            return;

        NodeId = stringList.DeserializeNotNull<string>("NodeId");
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public void WriteStringList(IList<string> stringList, bool isLast)
    {
        // The list form can hold only a node ID, so any NodePath, or a BrowsePath with no ID to
        // stand in for it, cannot be represented and is refused. A BrowsePath alongside a non-null
        // NodeId is not written.
        if ((NodePath != null)
            || ((BrowsePath != null) && (NodeId == null)))
        {
            throw new NotSupportedSerializationException();
        }

        // A null ID is left out only in the last position. Earlier positions still get an entry,
        // possibly null, so later items keep their places.
        if (isLast && (NodeId == null))
            return;

        stringList.Add(NodeId);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Elements are read in the same order WriteXmlElement writes them (path, ID, browse path);
        // the order of the two methods must change together.
        base.ReadXmlElement(reader);

        NodePath = reader.ReadElementContentAsStringIfPresent(nameof(NodePath), XmlNs);
        NodeId = reader.ReadElementContentAsStringIfPresent(nameof(NodeId), XmlNs);
        // Goes through the setter, so reading XML can raise PropertyChanged for BrowsePath.
        BrowsePath = reader.DeserializeIfPresent<BrowsePath>(nameof(BrowsePath), XmlNs);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // Null parts are not written as elements, which is why the reader has to treat each one as
        // optional.
        writer.WriteElementStringIfNotNull(nameof(NodePath), XmlNs, NodePath);
        writer.WriteElementStringIfNotNull(nameof(NodeId), XmlNs, NodeId);
        writer.SerializeIfNotNull(nameof(BrowsePath), XmlNs, BrowsePath);
    }

    #endregion

    #region Private methods

    // The one namespace used for both reading and writing these elements; changing it would stop
    // earlier XML from being read back.
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "http://vendor.example/BriviNex.EasyOpc";
        }
    }

    #region Invariants
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
    #endregion // Private methods

    #region fields
    // Backing store for BrowsePath, hidden from the debugger so only the property shows.
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNullAttribute]
    private BrowsePath _browsePath;
    #endregion // fields
}
} // namespace BriviNex.EasyOpc
