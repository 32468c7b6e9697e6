/*
 * Describes a node in an OPC address space by a node path, a node ID and/or a browse path, which
 * may be relative to another starting descriptor, or by an alias name that replaces all of these.
 * Setting a non-empty alias clears the identifying fields, so every deserializing path assigns the
 * alias first and the other fields after it. Equality, hashing, relaxed matching and the
 * argument-string form are all derived from the same fields. Binary, XML and string-list
 * serialization each write and read those fields. Derived classes supply how a nested starting
 * descriptor is written to and read from XML, and can rename the node ID key in argument strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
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
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;

#pragma warning disable SA1649 // File name must match first type name ("version1.1")

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// A base class for all node descriptors.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(BrowsePath))]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_NodeDescriptor))]
    [Guid("D27B50BB-8E87-42D0-84B8-B764F0927CD9")]
    [CLSCompliant(true)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public abstract class NodeDescriptor : Info, _NodeDescriptor,
        // aliasing is supported on all
        _Aliasable,
        IAliasable,
        INotifyPropertyChanged,
        IStringListSerializable
    {
        /// <summary>
        /// Description for <see cref="ToString"/> method when this object IsNull.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// Default value for the <see cref="BrowsePath"/> property.
        /// </summary>
        public const BrowsePath DefaultBrowsePath = null;

        /// <summary>
        /// Default value for the <see cref="NodePath"/> property.
        /// </summary>
        public const string DefaultNodePath = null;

        /// <summary>
        /// Default value for the NodeId property.
        /// </summary>
        protected const string DefaultNodeId = null;

        /// <summary>
        /// Root node ID
        /// </summary>
        protected const string RootNodeId = "";

        /// <summary>
        /// Browse path, <c>null</c> for none (default).
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowsePath _browsePath;

        // Reads the nested starting descriptor during ReadXmlElement; returns null when the
        // element is absent, and the concrete type decides what kind of descriptor to create.
        [CanBeNull]
        protected abstract NodeDescriptor DeserializeNodeDescriptorIfPresent(
            [NotNull] XmlReader xmlReader, [NotNull] string elementName, [NotNull] string defaultNamespace);

        // Writes the nested starting descriptor during WriteXmlElement, writing nothing for null,
        // so that it mirrors DeserializeNodeDescriptorIfPresent.
        protected abstract void SerializeNodeDescriptorIfNotNull([NotNull] XmlWriter xmlWriter,
            [NotNull] string elementName, [NotNull] string defaultNamespace, [CanBeNull] NodeDescriptor nodeDescriptor);

        #region Construction and Destruction

        /// <summary>
        /// Creates a node descriptor.
        /// </summary>
        protected NodeDescriptor()
            : this(DefaultNodePath, DefaultNodeId, DefaultBrowsePath)
        {
        }

        /// <summary>
        /// Creates a copy of an existing node descriptor.
        /// </summary>
        /// <param name="nodeDescriptor">The <see cref="NodeDescriptor"/> to be copied.</param>
        protected NodeDescriptor([NotNull] NodeDescriptor nodeDescriptor)
            : this(Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).NodePath,
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).NodeId,
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).BrowsePath == null
                    ? null
                    : new BrowsePath(nodeDescriptor.BrowsePath))
        {
            // Assigns the field rather than the property, so OnAlias does not run and the node
            // path, node ID and browse path copied by the chained constructor are kept.
            _aliasName = nodeDescriptor.AliasName;
            // Deep-copies the starting descriptor, or keeps null, so the copy shares no mutable
            // descriptor chain with the source; the browse path is likewise copied in the
            // constructor chain above.
            BrowsePathStartingNodeDescriptor = ObjectUtilities.NullOrClone(nodeDescriptor.BrowsePathStartingNodeDescriptor);
        }

        /// <summary>
        /// Alias name or empty string, when the value should not be aliased (default).
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _aliasName = string.Empty;

        /// <summary>
        /// Creates a copy from serialization.
        /// </summary>
        protected NodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Must run before the lines below: a non-empty alias triggers OnAlias, which nulls the
            // path, ID and browse fields, and the values read next then restore whatever was
            // stored.
            AliasName = info.GetStringNotNull(nameof(AliasName));
            BrowsePath = info.GetObject<BrowsePath>(nameof(BrowsePath));
            BrowsePathStartingNodeDescriptor =
                info.GetObject<NodeDescriptor>(nameof(BrowsePathStartingNodeDescriptor));
            NodeId = info.GetString(nameof(NodeId));
            NodePath = info.GetString(nameof(NodePath));
        }

        /// <summary>
        /// Creates a node descriptor specifying a node by its ID.
        /// </summary>
        protected NodeDescriptor([NotNull] string nodeId)
            : this(null, Always.PassThroughNonNull(nodeId, nameof(nodeId)), null)
        {
        }

        /// <summary>
        /// Creates a node descriptor specifying a node by its ID.
        /// </summary>
        protected NodeDescriptor([CanBeNull] string nodeId, [CanBeNull] BrowsePath browsePath)
            : this(null, nodeId, browsePath)
        {
        }

        /// <summary>
        /// Creates a  node descriptor.
        /// Specifies a node by its path and/or id and/or browse path.
        /// </summary>
        protected NodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string nodeId,
            [CanBeNull] BrowsePath browsePath)
        {
            // The properties are assigned, not the fields, so the BrowsePath setter's change
            // notification runs; no handlers can be attached yet at construction time.
            NodePath = nodePath;
            NodeId = nodeId;
            BrowsePath = browsePath;
        }

        #endregion

        #region "==" and "!=" Operators

        // Value equality: identical references or two nulls give true, exactly one null gives
        // false, and otherwise the virtual Equals decides, which also requires the same runtime
        // type.
        public static bool operator ==([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Casting to object avoids calling this operator recursively while testing for null.
            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }

            return left.Equals((object)right);
        }

        public static bool operator !=([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
        {
            // Defined through == so that the two operators always stay consistent.
            return !(left == right);
        }

        #endregion

        // Walks the chain of starting descriptors until it reaches one that has a node ID, and
        // joins the browse paths met on the way into one path. Example: A has node ID "n1"; B
        // starts at A with path x; C starts at B with path y. Flattening C's (B, y) recurses to
        // (A, x), which stops at A, then copies it to (A', x) and appends y, giving (A', x+y).
        [Pure]
        private (NodeDescriptor, BrowsePath) FlattenBrowsePath([CanBeNull] NodeDescriptor startingNodeDescriptor,
            [CanBeNull] BrowsePath browsePath)
        {
            // No starting descriptor: the browse path is already absolute, so the inputs are
            // returned unchanged as the same references.
            if (startingNodeDescriptor == null)
            {
                return (null, browsePath);
            }

            // A starting descriptor with a node ID is a fixed anchor, so nothing is merged and the
            // same references are returned.
            if (startingNodeDescriptor.HasNodeId)
            {
                return (startingNodeDescriptor, browsePath);
            }

            // Clones the anchor and copies the browse path before appending, so no descriptor or
            // path in the input chain is mutated, which keeps the method pure.
            var result = FlattenBrowsePath(startingNodeDescriptor.BrowsePathStartingNodeDescriptor,
                startingNodeDescriptor.BrowsePath);
            (NodeDescriptor, BrowsePath) result2 = (result.Item1?.TypedClone(), new BrowsePath(result.Item2));
            // A null tail adds nothing; the copied prefix is still returned as a new object, so
            // Flatten sees a change and builds a new descriptor.
            if (browsePath != null)
            {
                result2.Item2.AppendRelative(browsePath.BrowseNames);
            }

            return result2;
        }

        /// <summary>
        /// The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(NodeDescriptor.DefaultAsString)]
        [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
        [XmlIgnore]
        public string ArgumentString => MakeArgumentString(false);

        // Mutable

        /// <summary>
        /// Specifies the browse path for the OPC node.
        /// </summary>
        [DataMember]
        [DefaultValue(NodeDescriptor.DefaultBrowsePath)]
        [DisplayName("Browse Path")]
        [Description("Specifies the browse path for the OPC node.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(NodeDescriptor.DefaultBrowsePath)]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(BrowsePath))]
        public BrowsePath BrowsePath
        {
            get { return _browsePath; }
            // Of the properties in this class, only this setter raises PropertyChanged, and only
            // when the new value differs from the old one under BrowsePath's != operator.
            set
            {
                var oldValue = _browsePath;
                _browsePath = value;
                if (_browsePath != oldValue)
                {
                    OnPropertyChanged(nameof(BrowsePath));
                }
            }
        }

        /// <summary>
        /// The starting node descriptor of the browse path.
        /// </summary>
        [Category("General")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        [DisplayName("Browse Path Starting Node Descriptor")]
        [Description("The starting node descriptor of the browse path.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyFactory.NodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(NodeDescriptor))]
        public NodeDescriptor BrowsePathStartingNodeDescriptor { get; set; }

        // True whenever any browse path is set, including an empty one.
        [Category("Classification")]
        [DefaultValue(false)]
        [DisplayName("Has Browse Path")]
        [Description("Determines whether there is a non-null browse path in the descriptor.")]
        [XmlIgnore]
        [IsValueEvident(true)]
        public bool HasBrowsePath
        {
            [Pure]
            get { return BrowsePath != null; }
        }

        // An empty node ID, which marks the root, still counts as having a node ID.
        [Category("Classification")]
        [DefaultValue(false)]
        [DisplayName("Has Node ID")]
        [Description("Determines whether there is a non-null node ID in the descriptor.")]
        [XmlIgnore]
        [IsValueEvident(true)]
        public bool HasNodeId
        {
            [Pure]
            get { return NodeId != null; }
        }

        // The starting descriptor is not consulted, so a descriptor with only a starting
        // descriptor set still reports as null.
        [Category("Classification")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        [XmlIgnore]
        public bool IsNull
        {
            // An aliased descriptor is never null, even though setting the alias cleared all the
            // other fields.
            get { return (NodePath == null) && (NodeId == null) && (BrowsePath == null) && (!IsAliased); }
        }

        // Empty strings count as absent here. Examples: NodeId "" with no browse path gives true;
        // an empty browse path with no starting descriptor gives true; the same empty path
        // relative to a starting descriptor gives false.
        [Category("Classification")]
        [DefaultValue(true)]
        [DisplayName("Is Root")]
        [Description("Determines whether this object describes a root of the address space.")]
        [XmlIgnore]
        public bool IsRoot
        {
            get
            {
                if (!string.IsNullOrEmpty(NodePath))
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(NodeId))
                {
                    return false;
                }

                var browsePath = BrowsePath;
                return (browsePath == null) ||
                       (browsePath.IsEmpty && (BrowsePathStartingNodeDescriptor == null));
            }
        }

        // The setter is protected, so outside callers change the ID only through constructors,
        // deserialization, ReadStringList or Flatten.
        [DataMember]
        [DefaultValue(DefaultNodeId)]
        [DisplayName("Node ID")]
        [Description("Contains node identifier (empty string for the root, null reference if unknown).")]
        [XmlIgnore]
        public string NodeId { get; protected set; }

        [DataMember]
        [DefaultValue(DefaultNodePath)]
        [DisplayName("Node Path")]
        [Description("Contains node path (empty string for the root, null reference if unknown). " +
                     "Only used with OPC XML.")]
        [PropertyBehavior(true)]
        [ValidValue(DefaultNodePath)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string NodePath { get; set; }

        /// <summary>
        /// Determines whether the specified object is logically equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so two different derived descriptor types are
            // never equal even when their fields agree.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((NodeDescriptor)obj);
        }

        /// <summary>
        /// Computes a hash code for an object.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the hashes of path, ID, browse path and alias. These are a subset of what
            // Equals compares, so equal descriptors hash the same. The alias is never null, which
            // is why it needs no null guard.
            return (NodePath?.GetHashCode() ?? 0)
                   ^ (NodeId?.GetHashCode() ?? 0)
                   ^ (BrowsePath?.GetHashCode() ?? 0)
                   ^ _aliasName.GetHashCode()
                   ^ 0;
        }

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor, i.e. adheres to relaxed matching rules.
        /// </summary>
        /// <remarks>
        /// The other node descriptor typically comes from the storage that contains disambiguated values,
        /// e.g. a server and a project saved into a file.
        /// The rules are then as follows: Path must be equal or unknown.
        /// ID must be equal or unknown. Browse path must match or unknown.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Aliasing.Internal.AliasingUtilities.#IsAlias(System.String)")]
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        [SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes", Justification = "Authors recommend to use this approach for attribute inheritance.")]
        public bool Match([NotNull] NodeDescriptor other)
        {
            // Relaxed matching: each field is compared only when both sides know it, so null acts
            // as a wildcard. Example: this NodeId "n1" against another with NodeId null passes the
            // ID check.
            Always.RequiresNotNull(other, nameof(other));

            // Unlike IsRoot, an empty path is a known value here and must equal the other side's
            // path.
            if ((other.NodePath != null) && (NodePath != null))
            {
                if (other.NodePath != NodePath)
                {
                    return false;
                }
            }

            if ((other.NodeId != null) && (NodeId != null))
            {
                if (other.NodeId != NodeId)
                {
                    return false;
                }
            }

            var otherBrowsePath = other.BrowsePath;
            // Starting descriptors are checked only when both sides have a browse path, since
            // without one they do not affect which node is meant.
            if ((otherBrowsePath != null) && (BrowsePath != null))
            {
                var otherBrowsePathStartingNodeDescriptor = other.BrowsePathStartingNodeDescriptor;
                // Either both starting descriptors are absent, or both are present and match
                // recursively under the same relaxed rules; one present and one absent is a
                // mismatch.
                if (BrowsePathStartingNodeDescriptor == null)
                {
                    if (otherBrowsePathStartingNodeDescriptor != null)
                    {
                        return false;
                    }
                }
                else
                {
                    if (otherBrowsePathStartingNodeDescriptor == null)
                    {
                        return false;
                    }

                    if (!BrowsePathStartingNodeDescriptor.Match(otherBrowsePathStartingNodeDescriptor))
                    {
                        return false;
                    }
                }

                // The browse paths themselves are compared with BrowsePath's != operator, not with
                // relaxed rules.
                if (otherBrowsePath != BrowsePath)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Converts this <see cref="NodeDescriptor"/> to its string form.
        /// </summary>
        /// <returns>String representation of this instance.</returns>
        [NotNull]
        public override string ToString()
        {
            // Empty rather than null, so callers that display or concatenate the result never
            // receive null.
            if (IsNull)
            {
                return string.Empty; // [FXCop Fix] It's not safe to return null here. The System.Web UI!!!
            }

            if (IsAliased)
            {
                return AliasingUtilities.FormatAlias(AliasName);
            }

            // Uses the informative form, which drops empty values and leaves out the browse path
            // when a path or ID is already shown.
            return string.Format(CultureInfo.InvariantCulture, "{0}", MakeArgumentString(true));
        }

        /// <summary>
        /// When non-empty, specifies the name of the alias that will be used in place of this object
        /// </summary>
        [Category("General")]
        [DefaultValue("")]
        [DisplayName("Alias Name")]
        [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        // ReSharper disable once IdentifierTypo
        public string AliasName
        {
            get { return _aliasName; }
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
            set
            {
                // Null is rejected; use an empty string to mean not aliased. The explicit COM
                // members map null to "" for this reason.
                Always.RequiresNotNull(value, nameof(value));

                var oldAliasName = _aliasName;
                _aliasName = value;
                // Both branches react only to a real transition, so assigning the same alias again
                // does not clear fields a second time.
                if (string.IsNullOrEmpty(value))
                {
                    if (!string.IsNullOrEmpty(oldAliasName))
                    {
                        OnUnalias();
                    }
                }
                else
                {
                    // Changing from one alias to another also calls OnAlias, so any fields set in
                    // between are cleared again.
                    if (value != oldAliasName)
                    {
                        OnAlias(value);
                    }
                }
            }
        }

        // Derived from the alias field alone; an empty string means not aliased.
        [Category("Classification")]
        [DefaultValue(false)]
        [DisplayName("Is Aliased")]
        [Description("Determines whether this object is aliased.")]
        public bool IsAliased => !string.IsNullOrEmpty(_aliasName);

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized] // Must not serialize the list of event handlers.
        public event PropertyChangedEventHandler PropertyChanged;

        // Writes exactly the keys the serialization constructor reads; the keys must stay in step
        // between the two, while order does not matter for SerializationInfo.
        [SuppressMessage("Microsoft.Security", "CA2241:ProvideDeserializationMethodsForSerializableTypes")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(AliasName), AliasName);
            info.AddValue(nameof(BrowsePath), BrowsePath);
            info.AddValue(nameof(BrowsePathStartingNodeDescriptor), BrowsePathStartingNodeDescriptor);
            info.AddValue(nameof(NodeId), NodeId);
            info.AddValue(nameof(NodePath), NodePath);
        }

        // Restores either an alias or just the node ID from the string list; an empty list leaves
        // the descriptor unchanged.
        [ComVisible(false)]
        public void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            if (stringList.Count == 0)
            {
                return;
            }

            // A first entry that parses as an alias wins, and the rest of the descriptor is then
            // left untouched.
            var item = stringList.SafeFirst();
            if (item != null)
            {
                if (AliasingUtilities.IsAlias(item))
                {
                    AliasName = AliasingUtilities.ParseAlias(stringList.DeserializeNotNull<string>());
                    return;
                }
            }

            // Otherwise only the node ID is read, because WriteStringList writes nothing else.
            NodeId = stringList.DeserializeNotNull<string>("NodeId");
        }

        // Writes at most one entry: the formatted alias, or the node ID. Any other identification
        // cannot be represented and throws NotSupportedSerializationException.
        [ComVisible(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // Prefer alias
            if (IsAliased)
            {
                stringList.Add(AliasingUtilities.FormatAlias(AliasName));
                return;
            }

            // "Unsupported" part
            if ((NodePath != null) || ((BrowsePath != null) && (NodeId == null)))
            {
                throw new NotSupportedSerializationException();
            }

            // Suppress for last component if not specifying the ID
            if (!isLast || HasNodeId)
            {
                // We do not want to serialize aliased stuff this way
                if (NodeId != null)
                {
                    // A node ID that looks like an alias would be read back by ReadStringList as
                    // an alias, so it is rejected.
                    if (AliasingUtilities.IsAlias(NodeId))
                    {
                        throw new NotSupportedSerializationException();
                    }
                }

                // Only node ID
                stringList.Add(NodeId);
            }
        }

        // COM callers may pass null; it is turned into "" because the public setter throws on
        // null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Aliasable.AliasName
        {
            get { return AliasName; }
            set { AliasName = value ?? ""; }
        }

        // COM callers get the same text as ToString, including "" for a null descriptor.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        string _NodeDescriptor.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _NodeDescriptor.AliasName
        {
            get { return AliasName; }
            set { AliasName = value ?? ""; }
        }

        // The argument is cast directly, so a COM caller passing anything other than a
        // NodeDescriptor gets an InvalidCastException.
        bool _NodeDescriptor.Match(object other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return Match((NodeDescriptor)other);
        }

        #region Comparison Implementation

        // Strict equality: base fields, alias, path, ID, browse path and starting descriptor must
        // all be equal. The starting descriptor is compared with the == operator, so its whole
        // chain is compared recursively.
        protected bool Equals([NotNull] NodeDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return base.Equals(other) && (_aliasName == other.AliasName) && (other.NodePath == NodePath) && (other.NodeId == NodeId) &&
                   (other.BrowsePath == BrowsePath) &&
                   (other.BrowsePathStartingNodeDescriptor == BrowsePathStartingNodeDescriptor);
        }

        #endregion

        /// <summary>
        /// Computes an equivalent node descriptor that is flattened.
        /// </summary>
        [Description("Computes an equivalent node descriptor that is flattened.")]
        [NotNull]
        [Pure]
        protected TNodeDescriptor Flatten<TNodeDescriptor>()
            where TNodeDescriptor : NodeDescriptor, new()
        {
            var flattenResult = FlattenBrowsePath(BrowsePathStartingNodeDescriptor, BrowsePath);
            // Reference comparison detects whether FlattenBrowsePath built anything new. It
            // returns the same references only when there is no starting descriptor or when the
            // starting descriptor already has a node ID.
            if (!ReferenceEquals(flattenResult.Item1, BrowsePathStartingNodeDescriptor) || !ReferenceEquals(flattenResult.Item2, BrowsePath))
            {
                // AliasName is assigned first in the initializer, so the fields set after it
                // survive OnAlias when the alias is non-empty.
                return new TNodeDescriptor
                {
                    AliasName = AliasName,
                    BrowsePath = flattenResult.Item2,
                    BrowsePathStartingNodeDescriptor = flattenResult.Item1,
                    NodeId = NodeId,
                    NodePath = NodePath,
                };
            }

            return (TNodeDescriptor)this;
        }

        // Key used for the node ID in argument strings; derived classes can override it to use
        // another key.
        [NotNull]
        protected virtual string GetNodeIdArgumentName()
        {
            return nameof(NodeId);
        }

        // Builds comma-separated key="value" pairs. With informativeOnly true, empty values are
        // dropped and the browse path is added only when neither path nor ID was shown. Example:
        // NodeId "n1" plus a browse path gives NodeId="n1" in the informative form, and both pairs
        // otherwise.
        [NotNull]
        protected virtual string MakeArgumentString(bool informativeOnly)
        {
            // Prefer alias
            if (IsAliased)
            {
                // An alias replaces all other content in both forms.
                return AliasingUtilities.FormatAlias(AliasName);
            }

            var list = new List<string>();

            if (NodePath != null)
            {
                // The full form keeps an empty value, since an empty path or ID marks the root and
                // must not be confused with an absent one.
                if (!informativeOnly || !string.IsNullOrEmpty(NodePath))
                {
                    // ReSharper disable once UseStringInterpolation
                    list.Add(string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", nameof(NodePath), NodePath));
                }
            }

            if (NodeId != null)
            {
                if (!informativeOnly || !string.IsNullOrEmpty(NodeId))
                {
                    // ReSharper disable once UseStringInterpolation
                    list.Add(string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", GetNodeIdArgumentName(), NodeId));
                }
            }

            // The informative form falls back to the browse path only when it would otherwise be
            // empty.
            if ((list.Count == 0) || !informativeOnly)
            {
                var browsePath = BrowsePath;
                if (browsePath != null)
                {
                    // A starting descriptor is rendered recursively, in the same mode, inside
                    // square brackets ahead of the relative path.
                    var browsePathString =
                        BrowsePathStartingNodeDescriptor == null
                            ? ""
                            : FormattableString.Invariant($"[{BrowsePathStartingNodeDescriptor.MakeArgumentString(informativeOnly)}]");
                    browsePathString += browsePath;
                    // ReSharper disable once UseStringInterpolation
                    list.Add(string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", nameof(BrowsePath), browsePathString));
                }
            }

            // Values are not escaped, so quotes or commas inside them are copied as they are.
            return string.Join(",", list);
        }

        /// <summary>
        /// Provides notification that a property value changed.
        /// </summary>
        /// <param name="propertyName"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            Always.RequiresNotNull(propertyName, nameof(propertyName));
            // The handler list is not serialized, so a deserialized instance starts with no
            // subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Reads the elements in the order WriteXmlElement writes them; optional elements that are
        // absent yield the default, "" for the alias and null otherwise.
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // Read before the other fields so that the clearing done by OnAlias cannot wipe values
            // that are read afterwards.
            AliasName = reader.ReadElementContentAsStringWithDefault(nameof(AliasName), XmlNs, "");
            NodePath = reader.ReadElementContentAsStringIfPresent(nameof(NodePath), XmlNs);
            NodeId = reader.ReadElementContentAsStringIfPresent(nameof(NodeId), XmlNs);
            BrowsePath = reader.DeserializeIfPresent<BrowsePath>(nameof(BrowsePath), XmlNs);
            BrowsePathStartingNodeDescriptor = DeserializeNodeDescriptorIfPresent(reader,
                nameof(BrowsePathStartingNodeDescriptor), XmlNs);
        }

        // Leaves out defaults: the alias when it is empty and the other fields when they are null,
        // which is the same set that ReadXmlElement treats as absent.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault(nameof(AliasName), XmlNs, AliasName, "");
            writer.WriteElementStringIfNotNull(nameof(NodePath), XmlNs, NodePath);
            writer.WriteElementStringIfNotNull(nameof(NodeId), XmlNs, NodeId);
            writer.SerializeIfNotNull(nameof(BrowsePath), XmlNs, BrowsePath);
            SerializeNodeDescriptorIfNotNull(writer, nameof(BrowsePathStartingNodeDescriptor), XmlNs,
                BrowsePathStartingNodeDescriptor);
        }

        // Namespace used for every element this class reads and writes, so reading and writing
        // agree.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<NodeDescriptor>(this);

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "object")]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3#")]
        private void ObjectInvariant()
        {
        }

        // Aliasing makes the alias the only identification, so the node path, ID, browse path and
        // starting descriptor are all cleared.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void OnAlias([NotNull] string aliasName)
        {
            NodePath = null;
            NodeId = null;
            BrowsePath = null;
            BrowsePathStartingNodeDescriptor = null;
        }

        private void OnUnalias()
        {
        }

        #region ComTypes explicit implementations

        // Gives COM clients the runtime type through the interface.
        Type _NodeDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
