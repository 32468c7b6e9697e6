/*
 * Identifies a node in an OPC address space by a node path, a node ID, a browse path (optionally
 * relative to a starting descriptor), or only by an alias name. Setting a non-empty AliasName
 * clears the other identifying fields through OnAlias, so constructors and readers assign the
 * alias before those fields. Equality compares every field plus the base state, while Match treats
 * a null field on either side as a wildcard. The descriptor round-trips through binary
 * SerializationInfo, XML elements (subclasses supply the nested starting-descriptor XML) and a
 * compact string list that holds only an alias or a node ID. Flatten collapses a chain of starting
 * descriptors without node IDs into one browse path anchored at the nearest descriptor that has a
 * node ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC address space.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_NodeDescriptor))]
    [Guid("D27B50BB-8E87-42D0-84B8-B764F0927CD9")]
    [ComVisible(true)]
    [KnownType(typeof(BrowsePath))]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public abstract class NodeDescriptor :
        Info, _NodeDescriptor, _Aliasable, IAliasable, INotifyPropertyChanged, IStringListSerializable
    {
        public const string DefaultAsString = "";
        /// <summary>
        /// Defaults for the parameterless constructor; with all three null and no alias, IsNull
        /// reports true.
        /// </summary>
        public const BrowsePath? DefaultBrowsePath = null;
        public const string? DefaultNodePath = null;

        protected const string? DefaultNodeId = null;
        /// <summary>
        /// An empty node ID denotes the root, which is distinct from null meaning unknown; IsRoot
        /// accepts either null or empty.
        /// </summary>
        protected const string RootNodeId = "";

        /// <summary>
        /// Backing field so the BrowsePath setter can compare the old and new values before raising
        /// PropertyChanged.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowsePath? _browsePath;

        /// <summary>
        /// Marked non-serialized so subscribed handlers are not carried into binary serialization;
        /// within this class the event is raised only by the BrowsePath setter and is therefore not
        /// raised for the other properties.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Namespace passed to every element in ReadXmlElement and WriteXmlElement, so both sides
        /// use the same qualified names.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace(this);
        }

        /// <summary>
        /// Determines whether there is a non-null node ID in the descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether there is a non-null node ID in the descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Has Node ID")]
        [IsValueEvident(true)]
        [ThrowsNothing]
        [XmlIgnore]
        public bool HasNodeId
        {
            [Pure]
            get
            {
                // An empty node ID still counts, so a root descriptor with NodeId "" reports true
                // here.
                return NodeId != null;
            }
        }

        /// <summary>
        /// Determines whether there is a non-null browse path in the descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether there is a non-null browse path in the descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Has Browse Path")]
        [IsValueEvident(true)]
        [ThrowsNothing]
        [XmlIgnore]
        public bool HasBrowsePath
        {
            [Pure]
            get
            {
                // An empty browse path counts as present; only a null reference gives false.
                return BrowsePath is not null;
            }
        }

        // Read-write Data Properties

        // Note: NodeDescriptor with both NodeId and BrowsePath specified is allowed.

        /// <summary>
        /// Specifies the browse path for the OPC node.
        /// </summary>
        [Description("Specifies the browse path for the OPC node.")]
        [DefaultValue(null)]
        [DisplayName("Browse Path")]
        [DataMember]
        [PropertyBehavior(true)]
        [ValidValues(typeof(BrowsePath))]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue((string?)null)]
        [ThrowsNothing]
        [RefreshProperties(RefreshProperties.All)]
        public BrowsePath? BrowsePath
        {
            get => _browsePath;
            set
            {
                // The old value is captured first so the comparison after assignment can decide
                // whether to notify; the comparison uses the BrowsePath inequality operator, not
                // reference identity.
                var oldValue = _browsePath;
                _browsePath = value;
                if (_browsePath != oldValue)
                    OnPropertyChanged(nameof(BrowsePath));
            }
        }

        /// <summary>
        /// The starting node descriptor of the browse path.
        /// </summary>
        [Category("General")]
        [Description("The starting node descriptor of the browse path.")]
        [DefaultValue(null)]
        [DisplayName("Browse Path Starting Node Descriptor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(NodeDescriptor))]
        [ValidValues("BriviNex.EasyFactory.NodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ThrowsNothing]
        [RefreshProperties(RefreshProperties.All)]
        public NodeDescriptor? BrowsePathStartingNodeDescriptor { get; set; }

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
        /// </summary>
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [DefaultValue(null)]
        [DisplayName("Node Path")]
        [DataMember]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue(DefaultNodePath)]
        [ThrowsNothing]
        public string? NodePath { get; set; }

        /// <summary>
        /// Contains node identifier (empty string for the root, null reference if unknown).
        /// </summary>
        [Description("Contains node identifier (empty string for the root, null reference if unknown).")]
        [DefaultValue(null)]
        [DisplayName("Node ID")]
        [DataMember]
        [ThrowsNothing]
        [XmlIgnore]
        public string? NodeId { get; protected set; }

        /// <summary>
        /// The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
        [XmlIgnore]
        public string ArgumentString
        {
            // Uses the full form: empty NodePath or NodeId values are kept, and the browse path is
            // written even when a node ID is present, unlike ToString, which uses the informative
            // form.
            [ThrowsNothing]
            get => MakeArgumentString(false);
        }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        [DisplayName("Is Null")]
        [ThrowsNothing]
        [XmlIgnore]
        public bool IsNull =>
            NodePath == null &&
            NodeId == null &&
            BrowsePath is null &&
            !IsAliased;

        /// <summary>
        /// Determines whether this object describes a root of the address space.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this object describes a root of the address space.")]
        [DisplayName("Is Root")]
        [ThrowsNothing]
        [XmlIgnore]
        public bool IsRoot
        {
            get
            {
                // A non-empty node path or node ID names a specific node, so either one rules out
                // the root.
                if (!String.IsNullOrEmpty(NodePath))
                    return false;
                if (!String.IsNullOrEmpty(NodeId))
                    return false;
                BrowsePath? browsePath = BrowsePath;
                // A null browse path means root here, as does an empty path with no starting
                // descriptor; an empty path after a starting descriptor refers to that
                // descriptor's node, not to the root.
                return browsePath is null || (browsePath.IsEmpty && BrowsePathStartingNodeDescriptor is null);
            }
        }

        /// <summary>
        /// All identifying fields start out null and the alias stays empty, so a fresh descriptor
        /// is null.
        /// </summary>
        [ThrowsNothing]
        protected NodeDescriptor()
            : this(
                DefaultNodePath,
                DefaultNodeId,
                DefaultBrowsePath)
        {
        }

        /// <summary>
        /// Each argument expression re-checks the source for null, because they run before the
        /// constructor body; the browse path is rebuilt through a new BrowsePath instead of being
        /// assigned by reference.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected NodeDescriptor([NotNull] NodeDescriptor nodeDescriptor)
            : this(
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).NodePath,
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).NodeId,
                (Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).BrowsePath is null
                    ? (BrowsePath?)null
                    : new BrowsePath(nodeDescriptor.BrowsePath))
                )
        {
            // Assigned to the field, not the property, so OnAlias does not run and clear the
            // fields that were just copied; the copy keeps whatever combination of fields the
            // source had.
            _aliasName = nodeDescriptor.AliasName;
            BrowsePathStartingNodeDescriptor = ObjectUtilities.NullOrClone(nodeDescriptor.BrowsePathStartingNodeDescriptor);
        }

        /// <summary>The alias name for this object, or string.Empty if the object is not an alias.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _aliasName = string.Empty;

        /// <summary>
        /// Reads the alias before the other values, because a non-empty alias triggers OnAlias,
        /// which nulls the fields; reading them afterwards lets the stored values stand.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected NodeDescriptor(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(
                Always.PassThroughNonNull(info, nameof(info)), context)
        {
            AliasName = info.GetStringNotNull("AliasName");
            BrowsePath = info.GetObject<BrowsePath>("BrowsePath");
            BrowsePathStartingNodeDescriptor = info.GetObject<NodeDescriptor>("BrowsePathStartingNodeDescriptor");
            NodeId = info.GetString("NodeId");
            NodePath = info.GetString("NodePath");
        }

        /// <summary>
        /// Rejects a null node ID, but an empty string is accepted and describes the root.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected NodeDescriptor([NotNull] string nodeId)
            : this(
                DefaultNodePath,
                Always.PassThroughNonNull(nodeId, nameof(nodeId)),
                DefaultBrowsePath)
        {
        }

        [ThrowsNothing]
        protected NodeDescriptor([CanBeNull] string? nodeId, [CanBeNull] BrowsePath? browsePath)
            : this(
                DefaultNodePath,
                nodeId,
                browsePath)
        {
        }

        /// <summary>
        /// All constructors end here; the alias is still empty, so these assignments are never
        /// cleared by OnAlias.
        /// </summary>
        [ThrowsNothing]
        protected NodeDescriptor([CanBeNull] string? nodePath, [CanBeNull] string? nodeId, [CanBeNull] BrowsePath? browsePath)
        {
            NodePath = nodePath;
            NodeId = nodeId;
            BrowsePath = browsePath;
        }

        /// <summary>
        /// Reference equality covers two nulls and the same instance; otherwise Equals(object)
        /// decides, and it also requires matching runtime types.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] NodeDescriptor? left, [CanBeNull] NodeDescriptor? right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals((object)right);
        }

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] NodeDescriptor? left, [CanBeNull] NodeDescriptor? right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Walks the chain of starting descriptors until it reaches either none or one that has a
        /// node ID, then concatenates each browse path along the way, outermost last.
        /// </summary>
        [ThrowsNothing]
        [MustUseReturnValue]
        [Pure]
        private (NodeDescriptor?, BrowsePath?) FlattenBrowsePath([CanBeNull] NodeDescriptor? startingNodeDescriptor, [CanBeNull] BrowsePath? browsePath)
        {
            // With no starting descriptor the path is returned as given, so Flatten sees the same
            // references and returns the original object.
            if (startingNodeDescriptor is null)
                return (null, browsePath);
            // A starting descriptor with a node ID is an anchor, so recursion stops and both
            // references are returned unchanged.
            if (startingNodeDescriptor.HasNodeId)
                return (startingNodeDescriptor, browsePath);
            // Example: this has path [y] and a starting descriptor A with no node ID, path [x] and
            // starting descriptor S with NodeId "n"; the recursion returns (S, [x]), and the
            // result becomes (a clone of S, [x, y]).
            var nodeDescriptorBrowsePathPair = FlattenBrowsePath(
                startingNodeDescriptor.BrowsePathStartingNodeDescriptor,
                startingNodeDescriptor.BrowsePath);
            // The anchor is cloned and the path rebuilt, so appending browse names below does not
            // modify the nested descriptor's own BrowsePath.
            var resultPair = (nodeDescriptorBrowsePathPair.Item1?.TypedClone(), new BrowsePath(nodeDescriptorBrowsePathPair.Item2));
            if (browsePath is not null)
            {
                foreach (string browseName in browsePath.BrowseNames)
                    resultPair.Item2.AppendBrowseName(browseName);
            }
            return resultPair;
        }

        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // The runtime types must match exactly, so two different subclasses with identical
            // fields are never equal.
            if (obj is null || GetType() != obj.GetType())
                return false;
            return Equals((NodeDescriptor)obj);
        }

        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Equal descriptors agree on these four values, so they hash alike; the starting
            // descriptor and the base state are not mixed in and only affect collisions.
            return
                (NodePath?.GetHashCode() ?? 0) ^
                (NodeId?.GetHashCode() ?? 0) ^
                (BrowsePath?.GetHashCode() ?? 0) ^
                _aliasName.GetHashCode() ^
                0;
        }

        /// <summary>
        /// A looser test than Equals: any field that is null on either side is ignored, and the
        /// alias name is not compared.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        public bool Match([NotNull] NodeDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Example: this has NodeId "a" and other has NodeId null; this check passes because
            // null acts as a wildcard.
            if ((other.NodePath is not null) && (NodePath is not null) && (other.NodePath != NodePath))
                return false;
            if ((other.NodeId is not null) && (NodeId is not null) && (other.NodeId != NodeId))
                return false;
            BrowsePath? otherBrowsePath = other.BrowsePath;
            // Browse paths are checked only when both sides have one; then the starting
            // descriptors must both be absent or must match recursively, and the paths must be
            // equal.
            if ((otherBrowsePath is not null) && (BrowsePath is not null))
            {
                NodeDescriptor? otherBrowsePathStartingNodeDescriptor = other.BrowsePathStartingNodeDescriptor;
                if (BrowsePathStartingNodeDescriptor is null)
                {
                    if (otherBrowsePathStartingNodeDescriptor is not null)
                        return false;
                }
                else
                {
                    if (otherBrowsePathStartingNodeDescriptor is null)
                        return false;
                    if (!BrowsePathStartingNodeDescriptor.Match(otherBrowsePathStartingNodeDescriptor))
                        return false;
                }
                if (otherBrowsePath != BrowsePath)
                    return false;
            }
            return true;
        }

        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Null descriptors render as an empty string and aliased ones only as their alias
            // form; otherwise the informative argument string is used, which omits empty values.
            if (IsNull)
                return string.Empty;
            if (IsAliased)
                return AliasingUtilities.FormatAlias(AliasName);
            return String.Format(CultureInfo.InvariantCulture, "{0}", MakeArgumentString(true));
        }

        /// <summary>
        /// When non-empty, specifies the name of the alias that will be used in place of this object.
        /// </summary>
        [Category("General")]
        [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
        [DefaultValue("")]
        [DisplayName("Alias Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string AliasName
        {
            [ThrowsNothing]
            get => _aliasName;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected; the COM accessors below map null to an empty string before
                // reaching this setter.
                Always.RequiresNotNull(value, nameof(value));

                // The field is updated before OnAlias or OnUnalias run; clearing to empty calls
                // OnUnalias only if an alias was set, and setting the same non-empty name again
                // does nothing.
                string oldAliasName = _aliasName;
                _aliasName = value;
                if (string.IsNullOrEmpty(value))
                {
                    if (!string.IsNullOrEmpty(oldAliasName))
                        OnUnalias();
                    return;
                }
                if (value != oldAliasName)
                {
                    // A new non-empty alias replaces the node's identity, so OnAlias nulls the
                    // path, ID, browse path and starting descriptor.
                    OnAlias(value);
                }
            }
        }

        /// <summary>
        /// Determines whether this object is aliased.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this object is aliased.")]
        [DisplayName("Is Aliased")]
        [ThrowsNothing]
        public bool IsAliased
        {
            // Any non-empty alias makes the descriptor aliased; IsNull is then false even though
            // every identifying field is null.
            get => !string.IsNullOrEmpty(_aliasName);
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Validate the parameter
            Always.RequiresNotNull(info, nameof(info));

            // The keys written here must match those read by the serialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("AliasName", AliasName);
            info.AddValue("BrowsePath", BrowsePath);
            info.AddValue("BrowsePathStartingNodeDescriptor", BrowsePathStartingNodeDescriptor);
            info.AddValue("NodeId", NodeId);
            info.AddValue("NodePath", NodePath);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(SerializationException))]
        [ComVisible(false)]
        public void ReadStringList(IList<string?> stringList)
        {
            // Validate the parameter
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // An empty list leaves the descriptor unchanged.
            int count = stringList.Count;

            // When empty, do nothing
            if (count == 0)
                return;

            string? first = stringList.SafeFirst();
            // The first entry decides the form: an alias-formatted string sets AliasName; anything
            // else is read as the node ID, which mirrors WriteStringList.
            if ((first is not null) && (AliasingUtilities.IsAlias(first)))
            {
                AliasName = (AliasingUtilities.ParseAlias(stringList.DeserializeNotNull()));
            }
            else
            {
                NodeId = (stringList.DeserializeNotNull("NodeId"));
            }
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [ComVisible(false)]
        public void WriteStringList(IList<string?> stringList, bool isLast)
        {
            // Validate the parameter
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // An aliased descriptor is written as a single alias entry and nothing else.
            if (IsAliased)
            {
                stringList.Add(AliasingUtilities.FormatAlias(AliasName));
                return;
            }

            // The list form holds only a node ID, so a node path, or a browse path with no node ID
            // to stand in for it, cannot be written; a browse path alongside a node ID is dropped.
            if ((NodePath is not null) || ((BrowsePath is not null) && (NodeId is null)))
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{68083ED0}");
            }

            // When this is the last item and the node ID is null, the entry is omitted; otherwise
            // the node ID is added even if it is null, to keep positions in the list aligned.
            if (!isLast || NodeId is not null)
            {
                // A node ID that looks like an alias would be read back by ReadStringList as an
                // alias, so it is refused.
                if ((NodeId is not null) && (AliasingUtilities.IsAlias(NodeId)))
                    throw new NotSupportedSerializationException().SetErrorId("BriviNex.{00165B6F}");

                stringList.Add(NodeId);
            }
        }

        /// <summary>
        /// COM clients may pass null, which is turned into an empty string, meaning unaliased,
        /// instead of raising ArgumentNullException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _Aliasable.AliasName
        {
            get => AliasName;
            set => AliasName = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _NodeDescriptor.DisplayString
        {
            // COM display text is the same as ToString: empty for a null descriptor, the alias
            // form when aliased, otherwise the informative argument string.
            [ThrowsNothing]
            get => ToString();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _NodeDescriptor.AliasName
        {
            get => AliasName;
            set => AliasName = value ?? "";
        }

        [Throws(typeof(ArgumentNullException))]
        bool _NodeDescriptor.Match(object other)
        {
            // After the null check, the cast throws InvalidCastException if a COM caller passes an
            // object that is not a NodeDescriptor.
            Always.RequiresNotNull(other, nameof(other));

            return Match((NodeDescriptor)other);
        }

        [ThrowsNothing]
        protected bool Equals([NotNull] NodeDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Compares the base state first, then every field; the starting descriptors are
            // compared with the == operator, so nested descriptors are compared recursively.
            return base.Equals(other) &&
                _aliasName == other.AliasName &&
                other.NodePath == NodePath &&
                other.NodeId == NodeId &&
                other.BrowsePath == BrowsePath &&
                other.BrowsePathStartingNodeDescriptor == BrowsePathStartingNodeDescriptor;
        }

        [Description("Computes an equivalent node descriptor that is flattened.")]
        [ThrowsNothing]
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        protected TNodeDescriptor Flatten<TNodeDescriptor>() where TNodeDescriptor : NodeDescriptor, new()
        {
            // If flattening changed neither the anchor nor the path reference, this object is
            // returned as is; the cast requires TNodeDescriptor to match the runtime type,
            // otherwise InvalidCastException is thrown.
            var nodeDescriptorBrowsePathPair = FlattenBrowsePath(
                BrowsePathStartingNodeDescriptor,
                BrowsePath);
            if (!ReferenceEquals(nodeDescriptorBrowsePathPair.Item1, BrowsePathStartingNodeDescriptor) ||
                !ReferenceEquals(nodeDescriptorBrowsePathPair.Item2, BrowsePath))
            {
                // The initializer sets AliasName first, so a non-empty alias runs OnAlias before
                // the remaining fields are assigned, and those fields keep the values given here.
                return new TNodeDescriptor
                {
                    AliasName = AliasName,
                    BrowsePath = nodeDescriptorBrowsePathPair.Item2,
                    BrowsePathStartingNodeDescriptor = nodeDescriptorBrowsePathPair.Item1,
                    NodeId = NodeId,
                    NodePath = NodePath,
                };
            }
            return (TNodeDescriptor)this;
        }

        /// <summary>
        /// Subclasses can rename the node ID key in argument strings; the other keys are fixed.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        protected virtual string GetNodeIdArgumentName()
        {
            return "NodeId";
        }

        [ThrowsNothing]
        [NotNull]
        protected virtual string MakeArgumentString(bool informativeOnly)
        {
            // An aliased descriptor is rendered as its alias form only, in both the full and the
            // informative output.
            if (IsAliased)
                return AliasingUtilities.FormatAlias(AliasName);

            List<string> stringList = new List<string>();
            if (NodePath is not null)
            {
                // The informative form skips empty values; the full form keeps them, so NodePath
                // "" appears as NodePath="".
                if (!informativeOnly || !String.IsNullOrEmpty(NodePath))
                {
                    stringList.Add(String.Format(CultureInfo.InvariantCulture,
                        @"{0}=""{1}""", "NodePath", NodePath));
                }
            }
            if (NodeId is not null)
            {
                if (!informativeOnly || !String.IsNullOrEmpty(NodeId))
                {
                    stringList.Add(String.Format(CultureInfo.InvariantCulture,
                        @"{0}=""{1}""", GetNodeIdArgumentName(), NodeId));
                }
            }
            // The informative form includes the browse path only when no node path or node ID was
            // written. Example: NodeId "" plus a browse path gives only BrowsePath=... when
            // informative, but NodeId="",BrowsePath=... in full.
            if (stringList.Count == 0 || !informativeOnly)
            {
                BrowsePath? browsePath = BrowsePath;
                if (browsePath is not null)
                {
                    // A starting descriptor is rendered recursively in square brackets, with the
                    // same informativeOnly flag, immediately before the browse path text.
                    string value = BrowsePathStartingNodeDescriptor is null
                        ? String.Empty
                        : FormattableString.Invariant($"[{BrowsePathStartingNodeDescriptor.MakeArgumentString(informativeOnly)}]");
                    value += browsePath.ToString();
                    stringList.Add(String.Format(CultureInfo.InvariantCulture,
                        @"{0}=""{1}""", "BrowsePath", value));
                }
            }
            // Entries are joined with commas, in the order NodePath, NodeId, BrowsePath.
            return String.Join(",", stringList);
        }

        [ThrowsNothing]
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            Always.RequiresNotNull(propertyName, nameof(propertyName));

            // The handler is read once, so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Validate the parameter
            Always.RequiresNotNull(reader, nameof(reader));

            // The reader is forward-only, so elements must be read in the same order
            // WriteXmlElement writes them; AliasName comes first so that OnAlias cannot wipe the
            // values read afterwards.
            base.ReadXmlElement(reader);
            AliasName = (reader.ReadElementContentAsStringWithDefault(
                "AliasName", XmlNs, ""));
            NodePath = (reader.ReadElementContentAsStringIfPresent(
                "NodePath", XmlNs));
            NodeId = (reader.ReadElementContentAsStringIfPresent(
                "NodeId", XmlNs));
            BrowsePath = (reader.DeserializeIfPresent<BrowsePath>(
                "BrowsePath", XmlNs));
            // The nested descriptor is read by the subclass, which chooses the concrete type to
            // create.
            BrowsePathStartingNodeDescriptor = DeserializeNodeDescriptorIfPresent(reader,
                "BrowsePathStartingNodeDescriptor", XmlNs);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Validate the parameter
            Always.RequiresNotNull(writer, nameof(writer));

            // The base content is written first, then the fields in the order ReadXmlElement
            // expects; values equal to the default or null are written conditionally.
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault(
                "AliasName", XmlNs, AliasName, "");
            writer.WriteElementStringIfNotNull(
                "NodePath", XmlNs, NodePath);
            writer.WriteElementStringIfNotNull(
                "NodeId", XmlNs, NodeId);
            writer.SerializeIfNotNull<BrowsePath>(
                "BrowsePath", XmlNs, BrowsePath);
            SerializeNodeDescriptorIfNotNull(writer,
                "BrowsePathStartingNodeDescriptor", XmlNs, BrowsePathStartingNodeDescriptor);
        }

        /// <summary>
        /// Implemented by subclasses to read and write the nested starting descriptor; the XML
        /// methods call them with the element name and the XmlNs namespace.
        /// </summary>
        [CanBeNull]
        protected abstract NodeDescriptor? DeserializeNodeDescriptorIfPresent([NotNull] XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace);
        protected abstract void SerializeNodeDescriptorIfNotNull([NotNull] XmlWriter xmlWriter,
            [NotNull] string elementName, [NotNull] string defaultNamespace, [CanBeNull] NodeDescriptor? nodeDescriptor);

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called when we are aliased.
        /// </summary>
        [ThrowsNothing]
        private void OnAlias([NotNull] string aliasName)
        {
            // Clears every identifying field so an aliased descriptor is identified only by its
            // alias; nulling BrowsePath raises PropertyChanged if it was set.
            NodePath = null;
            NodeId = null;
            BrowsePath = null;
            BrowsePathStartingNodeDescriptor = null;
        }

        /// <summary>
        /// Called when we are unaliased.
        /// </summary>
        [ThrowsNothing]
        private void OnUnalias()
        {
        }

        /// <summary>
        /// Gives COM clients the runtime type through object.GetType, because the COM interface
        /// declares its own GetType member.
        /// </summary>
        System.Type _NodeDescriptor.GetType()
        {
            return base.GetType();
        }
    }
}
