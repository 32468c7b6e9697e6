#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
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
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Navigation;

#endregion


namespace BriviNex.EasyOpc.UA
{
    #region Interface

    /// <summary>
    /// Node descriptor.
    /// </summary>
    /// <remarks>
    /// Contains information necessary to identify a node in OPC address space.
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Designable]
    [DisplayName("OPC-UA Node Descriptor")]
    [Editor("BriviNex.EasyOpc.UA.Forms.Design.UANodeDescriptorEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [TypeConverter(typeof(UANodeDescriptorConverter))]
    [Guid("90BFBFFE-2E2A-4B09-818F-2994AFBEBA63")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UANodeDescriptor))]
    [Instances("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UANodeDescriptor))]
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
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UANodeDescriptor : Info,
        #region Implemented interfaces
        ComTypes._UANodeDescriptor,
        _Aliasable,
        IAliasable,
        INotifyPropertyChanged,
        IStringListSerializable
        #endregion
    {
        #region Defaults

        /// <summary>Default value of the <see cref="AsString"/> property.</summary>
        public const string DefaultAsString = "";

        /// <summary>Default value of the <see cref="HasBrowsePath"/> property.</summary>
        public const bool DefaultHasBrowsePath = false;

        /// <summary>Default value of the <see cref="HasNodeId"/> property.</summary>
        public const bool DefaultHasNodeId = false;

        #endregion

        #region 

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowsePath _browsePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _constructed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _nodeId;
        #endregion

        //
        // Constructors and factories
        //

        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public UANodeDescriptor()
            : this(DefaultNodeId, DefaultBrowsePath)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeIdExpandedText">
        /// Expanded node ID text representation.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor(
            [NotNull, ValueDomain(typeof(ValueDomains.UANodeIdExpandedTextValueDomain))] string nodeIdExpandedText)
            : this(new UANodeId(Always.PassThroughNonNull(nodeIdExpandedText, "nodeIdExpandedText")))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browsePath">
        /// Browse path.
        /// </param>
        /// <seealso cref="UANodeDescriptor(UANodeId)"/>
        /// <seealso cref="UANodeDescriptor(UABrowsePath)"/>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor([NotNull] UABrowsePath browsePath)
            : this(DefaultNodeId, Always.PassThroughNonNull(browsePath, "browsePath"))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// Node descriptor to create copy from.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor([NotNull] UANodeDescriptor nodeDescriptor)
            : this(
            new UANodeId(Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor").NodeId),
            new UABrowsePath(Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor").BrowsePath))
        {
            // Copied to the field directly, not through the setter, so the fresh copies of node ID
            // and browse path made above are not reset by alias handling.
            _aliasName = nodeDescriptor.AliasName;
        }

        /// <summary>
        /// Constructor from a node element.
        /// </summary>
        /// <param name="nodeElement">Node element to construct from.</param>
        /// <seealso cref="UANodeDescriptor(UANodeId)"/>
        /// <seealso cref="UANodeDescriptor(UABrowsePath)"/>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor([NotNull] IUANodeElement nodeElement)
            : this(
            new UANodeId(Always.PassThroughNonNull(nodeElement, "nodeElement").NodeId),
            new UABrowsePath(Always.PassThroughNonNull(nodeElement, "nodeElement").BrowsePath))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeId">
        /// Node identifier.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor([NotNull] UANodeId nodeId)
            : this(Always.PassThroughNonNull(nodeId, "nodeId"), DefaultBrowsePath)
        {
        }
        #endregion

        /// <summary>
        /// When non-empty, identifies an alias that will be used in place of this object.
        /// </summary>
        /// <remarks>
        /// Any textual property specified for this object will be evaluated according to
        /// the Alias Markup Language rules, allowing the use of any aliases already existing
        /// in the program at the moment of evaluation.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _aliasName = String.Empty;

        #region Public constructors (primary)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeId">
        /// Node identifier.
        /// </param>
        /// <param name="browsePath">
        /// Browse path.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeDescriptor([NotNull] UANodeId nodeId, [NotNull] UABrowsePath browsePath)
        {
            // Validation
            Always.RequiresNotNull(nodeId, "nodeId");
            Always.RequiresNotNull(browsePath, "browsePath");

            NodeId = nodeId;
            _browsePath = browsePath;
            // The flag is set only after NodeId is assigned, so the setter skips unsubscribing
            // from a field that is still null and skips subscribing during construction; nested
            // node ID changes are therefore not forwarded for instances built by these
            // constructors.
            _constructed = true;
        }
        #endregion

        #region Protected and private constructors

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UANodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // AliasName is set before NodeId and BrowsePath on purpose: setting a non-empty alias
            // resets both to their defaults, so reading them afterwards keeps the serialized
            // values.
            AliasName = info.GetStringNotNull("AliasName");
            NodeId = info.GetObjectNotNull<UANodeId>("NodeId");
            // Assigned to the field directly; no change notification is raised while the object is
            // being rebuilt.
            _browsePath = info.GetObjectNotNull<UABrowsePath>("BrowsePath");
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Default value for the <see cref="BrowsePath"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowsePath DefaultBrowsePath
        {
            [ThrowsNothing]
            get { return UABrowsePath.Null; }
        }

        /// <summary>
        /// Default value for the <see cref="NodeId"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeId DefaultNodeId
        {
            [ThrowsNothing]
            get { return UANodeId.Null; }
        }

        /// <summary>
        /// Determines whether two node descriptors specify the same node.
        /// </summary>
        /// <param name="first">First node descriptor to compare.</param>
        /// <param name="second">Second node descriptor to compare.</param>
        /// <returns>
        /// True if they specify the same node.
        /// False if they do not specify the same node.
        /// </returns>
        /// <remarks>
        /// If one or both node descriptors are aliased (see <see cref="AliasName"/>), the
        /// comparison is just reduced to comparing the alias names.
        /// If the node descriptors have  have different alias names, the result is always
        /// <c>False</c> even if the other properties are identical.
        /// Empty alias names are considered equal.
        /// </remarks>
        /// <exclude/>
        [Throws(typeof(ArgumentNullException))]
        public static bool NodesEqual([NotNull] UANodeDescriptor first, [NotNull] UANodeDescriptor second)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            // Aliasing takes precedence: when either side has an alias, only alias names decide,
            // so an aliased descriptor never equals an unaliased one here, even with the same node
            // ID.
            if (first.IsAliased || second.IsAliased)
                return first.AliasName == second.AliasName;
            // Node IDs decide only when both sides have one; otherwise the browse paths are
            // compared, so a descriptor with just a node ID and one with just a browse path
            // compare as their browse paths.
            if (first.HasNodeId && second.HasNodeId)
                return first.NodeId == second.NodeId;

            // Fallback: Compare the browse paths
            return first.BrowsePath == second.BrowsePath;
        }

        /// <summary>
        /// Null node descriptor.
        /// </summary>
        /// <returns>
        /// Node descriptor with all properties set to their default values.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeDescriptor Null
        {
            [ThrowsNothing]
            get { return new UANodeDescriptor(); }
        }
        #endregion

        #region Public operators

        /// <summary>
        /// Determines whether two node descriptors are equal.
        /// </summary>
        /// <param name="left">First node descriptor to compare (may be null reference).</param>
        /// <param name="right">Second node descriptor to compare (may be null reference).</param>
        /// <returns>
        /// True if they are equal.
        /// False if they are not equal.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeDescriptor left, [CanBeNull] UANodeDescriptor right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two node descriptors are different.
        /// </summary>
        /// <param name="left">First node descriptor to compare (may be null reference).</param>
        /// <param name="right">Second node descriptor to compare (may be null reference).</param>
        /// <returns>
        /// True if they are different.
        /// False if they are same.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeDescriptor left, [CanBeNull] UANodeDescriptor right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Addition operator.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// The node descriptor to add to. May not be <c>null</c>.
        /// </param>
        /// <param name="browsePathElement">
        /// The browse path element to add. May not be <c>null</c>.
        /// </param>
        /// <returns>
        /// A new node descriptor with element added to a browse path. Never a null reference.
        /// If the node descriptor does not have a node ID specified, but has a browse path specified,
        /// then a new browse path is created by adding the element to the node descriptor's browse path.
        /// Otherwise, a new node descriptor's node identifier is created by adding the element to
        /// the node descriptor's node identifier. In any case, the node descriptor on which the
        /// operation is performed is not modified. A new node descriptor is created.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UANodeDescriptor operator +(
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowsePathElement browsePathElement)
        {
            // Validation
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(browsePathElement, "browsePathElement");

            // The null test never succeeds after the validation above; the effective rule is to
            // extend the browse path only when there is a browse path and no node ID, and
            // otherwise to extend the node ID, including when both are null.
            if ((nodeDescriptor == null) || nodeDescriptor.HasNodeId || !nodeDescriptor.HasBrowsePath)
                return new UANodeDescriptor(nodeDescriptor.NodeId + browsePathElement);
            else
                return new UANodeDescriptor(nodeDescriptor.BrowsePath + browsePathElement);
        }

        /// <summary>
        /// Implicit conversion from a string.
        /// </summary>
        /// <param name="nodeIdExpandedText">String expanded node ID text representation.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator UANodeDescriptor([CanBeNull, ValueDomain(typeof(ValueDomains.UANodeIdExpandedTextValueDomain))] string nodeIdExpandedText)
        {
            // Implementation
            return FromString(nodeIdExpandedText);
        }

        /// <summary>
        /// Implicit conversion from a UA browse path.
        /// </summary>
        /// <param name="browsePath">Browse path, or <c>null</c>.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator UANodeDescriptor([CanBeNull] UABrowsePath browsePath)
        {
            // Implementation
            return FromUABrowsePath(browsePath);
        }

        /// <summary>
        /// Implicit conversion from a node element.
        /// </summary>
        /// <param name="nodeElement">
        /// Node element, or <c>null</c>.
        /// </param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator UANodeDescriptor([CanBeNull] UANodeElement nodeElement)
        {
            // Implementation
            return FromUANodeElement(nodeElement);
        }

        /// <summary>
        /// Implicit conversion from a node ID.
        /// </summary>
        /// <param name="nodeId">Node ID, or <c>null</c>.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static implicit operator UANodeDescriptor([CanBeNull] UANodeId nodeId)
        {
            // Implementation
            return FromUANodeId(nodeId);
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// Adds a browse path element to a node descriptor returning a result as a new node descriptor.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// The node descriptor to add to. May not be <c>null</c>.
        /// </param>
        /// <param name="browsePathElement">
        /// The browse path element to add. May not be <c>null</c>.
        /// </param>
        /// <returns>
        /// A new node descriptor with element added to a browse path. Never a null reference.
        /// If the node descriptor does not have a node ID specified, but has a browse path specified,
        /// then a new browse path is created by adding the element to the node descriptor's browse path.
        /// Otherwise, a new node descriptor's node identifier is created by adding the element to
        /// the node descriptor's node identifier. In any case, the node descriptor on which the
        /// operation is performed is not modified. A new node descriptor is created.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UANodeDescriptor Add(
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowsePathElement browsePathElement)
        {
            // Validation
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(browsePathElement, "browsePathElement");

            // Delegates to the + operator so both entry points follow the same node ID versus
            // browse path rule.
            return nodeDescriptor + browsePathElement;
        }

        /// <summary>
        /// Creates a node descriptor from its string representation.
        /// </summary>
        /// <param name="nodeIdExpandedText">Expanded node ID text representation.</param>
        /// <returns>
        /// Newly created node descriptor, or <c>null</c> if <paramref name="nodeIdExpandedText"/> is <c>null</c>.
        /// </returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeDescriptor FromString([CanBeNull, ValueDomain(typeof(ValueDomains.UANodeIdExpandedTextValueDomain))] string nodeIdExpandedText)
        {
            // Implementation
            if (nodeIdExpandedText != null)
                return new UANodeDescriptor(nodeIdExpandedText);
            return null;
        }

        /// <summary>
        /// Creates a node descriptor from a UA browse path.
        /// </summary>
        /// <param name="browsePath">
        /// Browse path, or <c>null</c>.
        /// </param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeDescriptor FromUABrowsePath([CanBeNull] UABrowsePath browsePath)
        {
            // Implementation
            if (browsePath != null)
                return new UANodeDescriptor(browsePath);
            return null;
        }

        /// <summary>
        /// Creates a node descriptor from a UA node element.
        /// </summary>
        /// <param name="nodeElement">
        /// Node element, or <c>null</c>.
        /// </param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeDescriptor FromUANodeElement([CanBeNull] IUANodeElement nodeElement)
        {
            // Implementation
            if (nodeElement != null)
                return new UANodeDescriptor(nodeElement);
            return null;
        }

        /// <summary>
        /// Creates a node descriptor from a UA node ID.
        /// </summary>
        /// <param name="nodeId">Node ID, or <c>null</c>.</param>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeDescriptor FromUANodeId([CanBeNull] UANodeId nodeId)
        {
            // Implementation
            if (nodeId != null)
                return new UANodeDescriptor(new UANodeId(nodeId));
            return null;
        }

        /// <summary>
        /// Makes an enumerable sequence of node descriptors from a browse path.
        /// </summary>
        /// <param name="browsePath">
        /// Browse path to use as a source.
        /// </param>
        /// <returns>
        /// An enumerable sequence of node descriptors that can be used to navigate to nodes
        /// designated by the browse path, one by one.
        /// </returns>
        /// <exclude/>
        /// <seealso cref="BrowsePath"/>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IEnumerable<UANodeDescriptor> MakePathDescriptors([NotNull] UABrowsePath browsePath)
        {
            // Validation
            Always.RequiresNotNull(browsePath, "browsePath");

            // Implementation
            UABrowsePath partialPath = new UABrowsePath(browsePath.StartingNodeDescriptor);
            // Each yielded descriptor receives its own copy of the growing partial path, so later
            // appends never change descriptors already yielded. For a path with elements A, B, C
            // the sequence is start+A, start+A+B, start+A+B+C; an empty path yields nothing.
            foreach (UABrowsePathElement browsePathElement in browsePath.Elements)
            {
                // Add a path element.
                partialPath.AppendElement(browsePathElement);

                // Make descriptor
                UANodeDescriptor result = new UANodeDescriptor(new UABrowsePath(partialPath));

                // Lazy iterator: the argument check above runs only when enumeration starts, not
                // when this method is called.
                yield return result;
            }
        }

        #endregion
        #region 

        /// <summary>
        /// The node descriptor in form of an argument string.
        /// </summary>
        /// <remarks>
        /// This is an convenience property that facilitates better interoperability with certain Windows technologies.
        /// In most cases, your application should not use this property, unless there is a specific need to do so.
        /// </remarks>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue("")]
        [Description("The node descriptor in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString
        {
            [Pure]
            [ThrowsNothing]
            get { return MakeArgumentString(false); }
        }

        /// <summary>
        /// Specifies the browse path for the OPC-UA node.
        /// </summary>
        [Description("Specifies the browse path for the OPC-UA node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Browse Path")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UABrowsePath))]
        public UABrowsePath BrowsePath
        {
            [Pure]
            [ThrowsNothing]
            get { return _browsePath; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Validation
                Always.RequiresNotNull(value, "value");

                // A change notification is raised only when the new path compares unequal to the
                // old one; assigning an equal path stays silent.
                UABrowsePath oldBrowsePath = _browsePath;
                _browsePath = value;
                if (_browsePath != oldBrowsePath)
                    OnPropertyChanged("BrowsePath");
            }
        }

        /// <summary>
        /// Determines whether there is a non-null browse path in the descriptor.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(DefaultHasBrowsePath)]
        [Description("Determines whether there is a non-null browse path in the descriptor.")]
        [DisplayName("Has Browse Path")]
        [IsValueEvident(true)]
        [ThrowsNothing]
        [XmlIgnore]
        public bool HasBrowsePath
        {
            [Pure]
            get { return !BrowsePath.IsNull; }
        }

        /// <summary>
        /// Determines whether there is a non-null node ID in the descriptor.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(DefaultHasNodeId)]
        [Description("Determines whether there is a non-null node ID in the descriptor.")]
        [DisplayName("Has Node ID")]
        [IsValueEvident(true)]
        [ThrowsNothing]
        [XmlIgnore]
        public bool HasNodeId
        {
            [Pure]
            get { return !NodeId.IsNull; }
        }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        [DisplayName("Is Null")]
        [ThrowsNothing]
        [IsValueEvident(true)]
        [XmlIgnore]
        public bool IsNull
        {
            // An aliased descriptor is never null, even though aliasing resets both the node ID
            // and the browse path to their defaults.
            [Pure]
            get { return !HasBrowsePath && !HasNodeId && !IsAliased; }
        }

        /// <summary>
        /// A node Id. Stores an identifier for a node in a server's address space, together with a complete namespace URI.
        /// </summary>
        [Description("A node Id. Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Node ID")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UANodeId))]
        public UANodeId NodeId
        {
            [Pure]
            [ThrowsNothing]
            get { return _nodeId; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Validation
                Always.RequiresNotNull(value, "value");

                UANodeId oldNodeId = _nodeId;
                // Before construction completes, _nodeId is still null, so unsubscribing here
                // would throw; the guard keeps the first assignment in the constructor safe.
                if (_constructed)
                    _nodeId.PropertyChanged -= NodeIdOnPropertyChanged;
                _nodeId = value;
                if (_constructed)
                    _nodeId.PropertyChanged += NodeIdOnPropertyChanged;
                // The comparison uses the shown equality operator on node IDs, so replacing a node
                // ID with an equal instance raises no notification, though the subscription still
                // moves to the new instance.
                if (NodeId != oldNodeId)
                    OnPropertyChanged("NodeId");
            }
        }
        #endregion

        #region Methods, equality stuff

        /// <summary>
        /// Determines whether two instances of <see cref="UANodeDescriptor"/> are equal.
        /// </summary>
        /// <remarks>
        /// Two node descriptors are equal when they encapsulate equal pairs of node ID and browse path.
        /// </remarks>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals((UANodeDescriptor) obj);
        }

        /// <exclude />
        [ThrowsNothing]
        public bool Equals([CanBeNull] UANodeDescriptor other)
        {
            if (other == null)
                return false;
            // Equality includes all three fields, while GetHashCode uses only one of them; equal
            // descriptors still hash alike because equal fields produce equal hashes.
            return
                _aliasName == other.AliasName &&
                other.NodeId == NodeId &&
                other.BrowsePath == BrowsePath;
        }

        /// <summary>
        /// Computes an equivalent node descriptor that is flattened.
        /// </summary>
        /// <returns>
        /// Flattened node descriptor.
        /// </returns>
        /// <remarks>
        /// Flattening means that if the node descriptor itself has no node ID specified, but
        /// has a browse path specified, and this browse path has a node ID specified as its
        /// starting node, then a new browse path that has an empty starting node descriptor,
        /// and contains all the path element of the original browse path is created and assigned
        /// to the resulting node descriptor. The node ID of the original starting node descriptor
        /// is then assigned to the resulting node descriptor as its node ID.
        /// </remarks>
        [Description("Computes an equivalent node descriptor that is flattened.")]
        [MustUseReturnValue]
        [Pure]
        [ThrowsNothing]
        public UANodeDescriptor Flatten()
        {
            // Implementation
            UABrowsePath newBrowsePath = BrowsePath.Flatten();
            // BrowsePath.Flatten returning the same instance means nothing changed, so this
            // descriptor itself is returned instead of a copy; callers must not assume a new
            // object.
            if (!ReferenceEquals(newBrowsePath, BrowsePath))
                return new UANodeDescriptor(NodeId, newBrowsePath) {AliasName = AliasName};
            else
                return this;
        }

        /// <exclude />
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Implementation
            if (IsAliased)
                return _aliasName.GetHashCode();
            else
            if (HasNodeId)
                return NodeId.GetHashCode();
            else
                return BrowsePath.GetHashCode();
        }

        /// <summary>
        /// Makes an argument string equivalent to this object.
        /// </summary>
        /// <param name="informativeOnly">
        /// <c>true</c> if the method should not add any elements that would cause the argument string
        /// to be non-informative, <c>false</c> otherwise.
        /// </param>
        /// <returns>
        /// Equivalent argument string.
        /// </returns>
        /// <remarks>
        /// This is used to convert an object to an argument string, mainly to facilitate better
        /// interoperability with certain Windows technologies.
        /// In most cases, your application should not need any of the methods named MakeArgumentString, unless there is a specific need to do so.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        public string MakeArgumentString(bool informativeOnly)
        {
            // An alias replaces all other content, so the argument string is the formatted alias
            // alone.
            if (IsAliased)
                return AliasingUtilities.FormatAlias(AliasName);

            string result = "";
            if (HasNodeId)
            {
                // In informative-only mode a lone node ID is left out and only accompanies a
                // browse path; with informativeOnly true and only a node ID, the result is empty.
                if (HasBrowsePath || !informativeOnly)
                    result = string.Format(CultureInfo.InvariantCulture, "{0}={{{1}}}", "NodeId", NodeId);
            }
            if (HasBrowsePath)
            {
                UABrowsePath browsePath = BrowsePath;
                // Comma separation applies only when a node ID part precedes, for example
                // NodeId={x},BrowsePath={y}.
                if (!result.IsEmpty())
                    result += ",";
                result += string.Format(CultureInfo.InvariantCulture, "{0}={{{1}}}", "BrowsePath", browsePath);
            }
            return result;
        }

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor.
        /// </summary>
        /// <param name="other">Node descriptor to be tested.</param>
        /// <returns>
        /// True if the node descriptor matches the other node descriptor, i.e. if it does not contradict it.
        /// False if the node descriptor does not match the other object.
        /// </returns>
        /// <remarks>
        /// Node descriptor <c>A</c> (this object) matches node descriptor <c>B</c> (the <paramref name="other"/>) if for each
        /// property where both node descriptors have non-empty values, the properties are equal.
        /// For example, node descriptor with only <see cref="NodeId"/> set matches node descriptor
        /// with both <see cref="NodeId"/> and <see cref="BrowsePath"/>, if the node IDs are equal.
        /// </remarks>
        /// <example>
        ///  [C#]
        ///  UANodeDescriptor nodeDescriptorA = new UANodeDescriptor("nsu=http://yourdomain.com/MyServer;i=1234");
        ///  UANodeDescriptor nodeDescriptorB = new UANodeDescriptor(new UANodeId("nsu=http://yourdomain.com/MyServer;i=1234"));
        ///  bool matchResult = nodeDescriptorA.Match(nodeDescriptorB);
        /// </example>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        [Throws(typeof(ArgumentNullException))]
        public bool Match([NotNull] UANodeDescriptor other)
        {
            // Validation
            Always.RequiresNotNull(other, "other");

            // Implementation
            if (!(other.NodeId.IsNull || NodeId.IsNull))
            {
                // Node IDs are compared only when both are non-null; a null side never contradicts
                // the other.
                if (!other.NodeId.Match(NodeId))
                    return false;
            }
            UABrowsePath otherBrowsePath = other.BrowsePath;
            // Browse paths use strict inequality rather than a match, and only when both are
            // non-null; a descriptor with neither part matches anything.
            if (!(otherBrowsePath.IsNull || BrowsePath.IsNull))
            {
                if (otherBrowsePath != BrowsePath)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a string representation for the current <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <returns>
        /// A string representation for the current <see cref="UANodeDescriptor"/>.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Textual representation of the object.
        /// </summary>
        /// <param name="full">
        /// <c>True</c> when full representation is required; otherwise, <c>False</c>.
        /// </param>
        /// <returns>
        /// Textual representation of the object.
        /// If <paramref name="full"/> is <c>False</c>, only the properties with non-empty values are used
        /// for conversion.
        /// If <paramref name="full"/> is <c>True</c>, all meaningful properties are used for conversion.
        /// </returns>
        [NotNull]
        public string ToString(bool full)
        {
            // Implementation
            if (IsNull)
                return String.Empty;
            // IsNull is false for an aliased descriptor, so this check is reached and the alias
            // text replaces the other properties.
            if (IsAliased)
                return AliasingUtilities.FormatAlias(AliasName);
            string result = "";
            if (HasBrowsePath)
            {
                // Uses the current culture, unlike MakeArgumentString, so this text is for display
                // and may vary by locale.
                result = string.Format(CultureInfo.CurrentCulture, "BrowsePath=\"{0}\"", BrowsePath);
                // In the short form, a browse path hides the node ID; the node ID appears alone
                // only when there is no browse path, or next to it when full is true.
                if (!full)
                    return result;
            }
            if (HasNodeId)
            {
                if (!string.IsNullOrEmpty(result))
                    result += @", ";
                result += string.Format(CultureInfo.CurrentCulture, "NodeId=\"{0}\"", NodeId);
            }
            return result;
        }
        #endregion

        #region IAliasable Members

        /// <summary>
        /// When non-empty, specifies the name of the alias that will be used in place of this object.
        /// </summary>
        /// <remarks>
        /// Any textual property specified for this object will be evaluated according to
        /// the Alias Markup Language rules, allowing the use of any aliases already existing
        /// in the program at the moment of evaluation.
        /// </remarks>
        [Category("General")]
        [DefaultValue("")]
        [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
        [DisplayName("Alias Name")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string AliasName
        {
            [ThrowsNothing]
            get { return _aliasName; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Validation
                Always.RequiresNotNull(value, "value");

                string oldAliasName = _aliasName;
                _aliasName = value;
                // Empty text means no alias; unaliasing is signalled only when an alias was
                // present before.
                if (String.IsNullOrEmpty(value))
                {
                    if (!String.IsNullOrEmpty(oldAliasName))
                        OnUnalias();
                }
                else
                {
                    // Setting the same non-empty alias again does nothing; a new alias resets the
                    // node ID and browse path to their defaults through OnAlias.
                    if (value != oldAliasName)
                        OnAlias(value);
                }
            }
        }

        #endregion

        #region IAliasableState Members

        /// <summary>
        /// Determines whether this object is aliased.
        /// </summary>
        /// <returns>
        /// <c>true</c> if <see cref="AliasName"/> is not an empty string; otherwise <c>false</c>.
        /// </returns>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this object is aliased.")]
        [DisplayName("Is Aliased")]
        [ThrowsNothing]
        public bool IsAliased
        {
            get { return !String.IsNullOrEmpty(_aliasName); }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        /// <returns>
        /// Copy of the object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Property changed event. Subscribe to this event to get change notifications.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        #region Explicit interface implementations

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Validation
            Always.RequiresNotNull(info, "info");

            // Implementation
            base.GetObjectData(info, context);
            // The field names written here must match those read by the deserialization
            // constructor.
            info.AddValue("AliasName", AliasName);
            info.AddValue("NodeId", NodeId);
            info.AddValue("BrowsePath", BrowsePath);
        }

        #endregion

        //
        // Serialization
        //

        #region Serialization support

        /// <exclude />
        [ComVisible(false)]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(SerializationException))]
        public void ReadStringList([NotNull] IList<string> stringList)
        {
            // Validation
            Always.RequiresAllNotNull(stringList, "stringList");

            // An empty list leaves the descriptor untouched.
            if (stringList.Count == 0)
                return;

            // All aliased information strings must start with the at-sign
            string firstString = stringList.SafeFirst();
            // A leading alias-formatted string selects alias reading; otherwise the strings are
            // handed to the existing node ID, which is changed in place rather than replaced.
            if (firstString != null && AliasingUtilities.IsAlias(firstString))
            {
                // The alias string is consumed from the list, and setting it resets the node ID
                // and browse path.
                AliasName = AliasingUtilities.ParseAlias(stringList.DeserializeNotNull<string>());
            }
            else
            {
                NodeId.ReadStringList(stringList);
            }
        }

        /// <exclude />
        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public void WriteStringList([NotNull] IList<string> stringList, bool isLast)
        {
            // Validation
            Always.RequiresAllNotNull(stringList, "stringList");

            // Implementation
            if (IsAliased)
            {
                stringList.Add(AliasingUtilities.FormatAlias(AliasName));
                return;
            }

            // The string list form carries only a node ID or an alias, so a descriptor identified
            // only by a browse path cannot be written and throws.
            if (HasBrowsePath && !HasNodeId)
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{9EBB28C9}");

            // When this is the last item and the node ID equals the default, nothing is written,
            // keeping trailing defaults out of the list; non-last items always write so positions
            // stay aligned.
            if (!isLast || NodeId != DefaultNodeId)
                NodeId.WriteStringList(stringList, isLast);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _Aliasable.AliasName
        {
            get { return AliasName; }
            // COM and alias clients may pass null; it is treated as no alias instead of letting
            // the setter throw.
            set { AliasName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UANodeDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UANodeDescriptor.AliasName
        {
            get { return AliasName; }
            // Null from COM clients is mapped to an empty alias, the same as the _Aliasable form
            // above.
            set { AliasName = value ?? ""; }
        }

        [Throws(typeof(ArgumentNullException))]
        bool ComTypes._UANodeDescriptor.Match(object other)
        {
            Always.RequiresNotNull(other, "other");
            // A COM argument that is not a UANodeDescriptor fails this cast with an exception.
            return Match((UANodeDescriptor) other);
        }

        /// <summary>
        /// Reads the component data from XML element.
        /// </summary>
        /// <param name="reader">XmlReader to read the component data from.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base class
            base.ReadXmlElement(reader);

            // Implementation
#pragma warning disable 612
            AliasName = reader.ReadElementContentAsStringWithDefault("AliasName", XmlNs, "");
            // Runs after AliasName is read; if this order were reversed, a non-empty alias would
            // wipe the node ID and browse path just read.
            NodeId = reader.DeserializeWithDefault("NodeId", XmlNs, DefaultNodeId);
            BrowsePath = reader.DeserializeWithDefault("BrowsePath", XmlNs, DefaultBrowsePath);
#pragma warning restore 612
        }

        /// <summary>
        /// Writes the component data to XML, provided that it is different from the default value.
        /// </summary>
        /// <param name="writer">XmlWriter to write the component data to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base class
            base.WriteXmlElement(writer);

            // Implementation
#pragma warning disable 612
            writer.WriteElementStringWithDefault("AliasName", XmlNs, AliasName, "");
            // Values equal to the default are omitted from the XML, and ReadXmlElement restores
            // the same defaults when elements are absent.
            writer.SerializeWithDefault("NodeId", XmlNs, NodeId, DefaultNodeId);
            writer.SerializeWithDefault("BrowsePath", XmlNs, BrowsePath, DefaultBrowsePath);
#pragma warning restore 612
        }
        #endregion

        #region 

        /// <exclude/>
        [ThrowsNothing]
        internal bool ShouldShow()
        {
            // Visibility in designers follows only the browse path; the node ID and alias do not
            // affect it.
            return ShouldShowBrowsePath();
        }

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        /// <exclude />
        [NotNull]
        [ThrowsNothing]
        private UANodeDescriptor DeepClone()
        {
            // Implementation
            return new UANodeDescriptor(this);
        }

        /// <exclude />
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <exclude/>
        [ThrowsNothing]
        private void NodeIdOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Nested node ID changes are reported as a change of the NodeId property of this
            // descriptor.
            OnPropertyChanged("NodeId");
        }
        #endregion

        #region Methods, private

        // Any alias replaces the other identity; both parts go back to their null defaults, each
        // raising its own change notification when it actually changes.
        [ThrowsNothing]
        private void OnAlias([NotNull] string aliasName)
        {
            // Implementation
            ResetBrowsePath();
            ResetNodeId();
        }

        [OnDeserialized]
        [ThrowsNothing]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The deserialization constructor sets NodeId while _constructed is false, so no
            // handler was attached; this reattaches forwarding of nested node ID changes and marks
            // the instance as constructed.
            _nodeId.PropertyChanged += NodeIdOnPropertyChanged;
            // Must follow the subscription above: once true, every later NodeId assignment
            // unsubscribes from the old node ID and subscribes to the new one.
            _constructed = true;
        }

        /// <exclude/>
        [ThrowsNothing]
        private void OnPropertyChanged([NotNull] string propertyName)
        {
            // Reads the event field twice; a handler removed between the test and the call on
            // another thread could cause a null invocation.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        [ThrowsNothing]
        private void OnUnalias()
        {
        }

        [ThrowsNothing]
        private void ResetBrowsePath()
        {
            BrowsePath = DefaultBrowsePath;
        }

        [ThrowsNothing]
        private void ResetNodeId()
        {
            NodeId = DefaultNodeId;
        }

        // Designer convention: the property is persisted only when it differs from the default
        // null browse path.
        [ThrowsNothing]
        private bool ShouldSerializeBrowsePath()
        {
            return BrowsePath != DefaultBrowsePath;
        }

        // Designer convention: the node ID is persisted only when it differs from the default null
        // node ID.
        [ThrowsNothing]
        private bool ShouldSerializeNodeId()
        {
            return NodeId != DefaultNodeId;
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowBrowsePath()
        {
            // Implementation
            return BrowsePath.ShouldShow();
        }

        // Gives COM clients the runtime type through the interface without clashing with object's
        // own GetType.
        Type ComTypes._UANodeDescriptor.GetType()
        {
            return base.GetType();
        }
        #endregion
    }

    #endregion
}
