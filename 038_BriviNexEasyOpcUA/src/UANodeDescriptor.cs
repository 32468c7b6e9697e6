using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Parsing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC address space.
    /// </summary>
    /// <remarks>
    /// <note type="caution">
    /// This type is serializable. When serializing instances of this class,
    /// be sure to use this type, or a type derived from this type, as serialization root.
    /// Having this type as a member in another serializable type can cause problems with the serialization engine.
    /// </note>
    /// <para>
    /// By setting the <see cref="NodeId"/> and <see cref="BrowsePath"/> properties, respectively, you can
    /// designate the initial node to place the node search to, and the path of the node within the subtree.
    /// Either or both can be relied upon.
    /// If node ID is relied upon, it needs to be supported by the server anyway.
    /// If both are relied upon, the browse path is measured from the node identified by the node ID.
    /// A null browse path is used to refer just to the node itself.
    /// </para>
    /// <para>
    /// If neither node ID nor browse path is specified (using the <see cref="Null"/> descriptor),
    /// then there is no target node.
    /// Nevertheless, such "null" descriptor still may need to be specified in some cases,
    /// where a specific element of a structure needs to be designated by its index.
    /// </para>
    /// <para>
    /// The descriptor can be constructed from a text; the expected format is the
    /// format returned by the <see cref="ArgumentString"/> property.
    /// </para>
    /// </remarks>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UANodeDescriptor))]
    [Guid("90BFBFFE-2E2A-4B09-818F-2994AFBEBA63")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(UANodeDescriptorConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UANodeDescriptor))]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Editor("BriviNex.EasyOpc.UA.Design.UANodeDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class UANodeDescriptor : Info, _UANodeDescriptor, INotifyPropertyChanged, IStringListSerializable
    {
        /// <summary>
        /// Named constant for "".
        /// </summary>
        public const string DefaultAsString = "";
        /// <summary>
        /// Named constant for <c>false</c>.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public const bool DefaultHasBrowsePath = false;
        /// <summary>
        /// Named constant for <c>false</c>.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public const bool DefaultHasNodeId = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private UABrowsePath _browsePath;
        // This flag stays false for every constructor path and becomes true only in
        // OnDeserializedMethod. The NodeId setter therefore moves the immutability handler only on
        // deserialized instances. XML reading also goes through that setter, and that can happen
        // before the flag is set, so the flag is what keeps those assignments from touching a
        // handler that was never attached.
        private bool _constructed; // Needed to support deserialization sequence (the event handler is called before Constructed).
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private UANodeId _nodeId;

        /// <summary>
        /// Creates a default node descriptor (all properties are set to their default values; an all-nulls instance).
        /// </summary>
        /// <remarks>
        /// The customization does not apply here.
        /// In informative circumstances, use <see cref="Null"/> instead.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor()
            : this(DefaultNodeId, DefaultBrowsePath)
        {
        }

        /// <summary>
        /// Creates a descriptor from a text.
        /// </summary>
        /// <remarks>
        /// Since this constructor does not specify customization, the customization does not apply.
        /// </remarks>
        /// <param name="expandedNodeIdText">Textual representation of expanded node ID.</param>
        // ReSharper disable once CodeAnnotationAnalyzer
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] string expandedNodeIdText)
            : this(new UANodeId(expandedNodeIdText))
        {
            ContractUtils.RequiresNotNull(expandedNodeIdText, nameof(expandedNodeIdText));
        }

        /// <summary>
        /// Creates a descriptor custom-designated by browse path.
        /// </summary>
        /// <param name="browsePath">A browse path designating the OPC-UA node.</param>
        // ReSharper disable once CodeAnnotationAnalyzer
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] UABrowsePath browsePath)
            : this(DefaultNodeId, browsePath)
        {
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
        }

        /// <summary>
        /// Creates a copy of another node descriptor.
        /// </summary>
        /// <param name="nodeDescriptor">Another <see cref="UANodeDescriptor"/> from which the copy is to be created.</param>
        /// <remarks>
        /// The copy semantics is not guaranteed to create copies of arguments that are null,
        /// considered as immutable, or special in any specific way.
        /// As a consequence, the copy is not guaranteed to be <see cref="Equivalence.IsEquivalent"/>
        /// to the original object. See <see cref="ICloneable.Clone"/> for more info.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor)
            : this(new UANodeId(nodeDescriptor.NodeId), new UABrowsePath(nodeDescriptor.BrowsePath))
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Creates a copy of a node element.
        /// </summary>
        /// <param name="nodeElement">
        /// An instance of a class
        /// implementing the <see cref="IUANodeElement"/> interface
        /// from which the copy is to be created.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] IUANodeElement nodeElement)
            : this(new UANodeId(nodeElement.NodeId), new UABrowsePath(nodeElement.BrowsePath))
        {
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
        }

        /// <summary>
        /// Creates a descriptor custom-designated by node ID.
        /// </summary>
        /// <param name="nodeId">Node ID designating the OPC-UA node.</param>
        // ReSharper disable once CodeAnnotationAnalyzer
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] UANodeId nodeId)
            : this(nodeId, DefaultBrowsePath)
        {
            ContractUtils.RequiresNotNull(nodeId, nameof(nodeId));
        }

        /// <summary>
        /// Creates a descriptor fully  custom-designated by both node ID and browse path.
        /// </summary>
        /// <param name="nodeId">Node ID designating the OPC-UA node.</param>
        /// <param name="browsePath">A browse path designating the OPC-UA node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeDescriptor([JetBrains.Annotations.NotNull] UANodeId nodeId, [JetBrains.Annotations.NotNull] UABrowsePath browsePath)
        {
            // These checks are the single gate that upholds the non-null invariant on both fields.
            // Every public constructor except the deserialization one funnels through here.
            ContractUtils.RequiresNotNull(nodeId, nameof(nodeId));
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            // The arguments are stored as given, not copied. The caller and this descriptor share
            // the same instances afterwards.
            _nodeId = nodeId;
            _browsePath = browsePath;
        }

        #region Serialization support

        /// <summary>
        /// Constructor for deserialization purposes. Do not use.
        /// </summary>
        /// <param name="info"/>
        /// <param name="context"/>
        /// <exclude/>
        // Serialization constructor.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UANodeDescriptor([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The base class restores its own state, and the own members are read below. The node
            // ID handler is not attached here but in OnDeserializedMethod, which runs after the
            // whole object graph is complete.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _nodeId = (UANodeId)info.GetValue("NodeId", typeof(UANodeId));
            _browsePath = (UABrowsePath)info.GetValue("BrowsePath", typeof(UABrowsePath));
        }

        #endregion

        /// <summary>
        /// Returns the default expanded node ID.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId DefaultNodeId
        {
            // A new instance is returned on every call, so callers can hold or change the result
            // without affecting other users. Comparisons against it must use == rather than
            // reference identity.
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return new UANodeId();
            }
        }

        /// <summary>
        /// Returns the default browse path.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UABrowsePath DefaultBrowsePath
        {
            // As with DefaultNodeId, each call returns a fresh instance.
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return new UABrowsePath();
            }
        }

        /// <summary>
        /// Returns a null (empty) instance of this class.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeDescriptor Null
        {
            // A fresh descriptor is returned on every read. Test for emptiness with IsNull, not by
            // reference comparison with this property.
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return new UANodeDescriptor();
            }
        }

        #region Operators

        /// <summary>
        /// Determines whether two <see cref="UANodeDescriptor"/> instances are equal.
        /// </summary>
        /// <param name="left">The object to the left of the equality operator.</param>
        /// <param name="right">The object to the right of the equality operator.</param>
        /// <returns>
        /// <b>true</b> if the two <see cref="UANodeDescriptor"/> instances are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UANodeDescriptor left, [JetBrains.Annotations.CanBeNull] UANodeDescriptor right)
        {
            // This also covers both operands being null, which compare equal.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one operand being null gives false, so Equals is never called on a null
            // receiver.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two <see cref="UANodeDescriptor"/> instances are different.
        /// </summary>
        /// <param name="left">The object to the left of the inequality operator.</param>
        /// <param name="right">The object to the right of the inequality operator.</param>
        /// <returns>
        /// <b>true</b> if the two <see cref="UANodeDescriptor"/> instances are different; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UANodeDescriptor left, [JetBrains.Annotations.CanBeNull] UANodeDescriptor right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Implicitly converts a node ID to a <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <param name="expandedNodeIdText">The text to be converted.</param>
        /// <returns>A <see cref="UANodeDescriptor"/> instance.</returns>
        [return: JetBrains.Annotations.CanBeNull]
        public static implicit operator UANodeDescriptor([JetBrains.Annotations.CanBeNull] string expandedNodeIdText)
        {
            return FromString(expandedNodeIdText);
        }

        /// <summary>
        /// Implicitly converts a node ID to a <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <param name="browsePath">The object to be converted.</param>
        /// <returns>A <see cref="UANodeDescriptor"/> instance.</returns>
        [return: JetBrains.Annotations.CanBeNull]
        public static implicit operator UANodeDescriptor([JetBrains.Annotations.CanBeNull] UABrowsePath browsePath)
        {
            return FromUABrowsePath(browsePath);
        }

        /// <summary>
        /// Implicitly converts a node ID to a <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeElement">The object to be converted.</param>
        /// <returns>A <see cref="UANodeDescriptor"/> instance.</returns>
        [return: JetBrains.Annotations.CanBeNull]
        public static implicit operator UANodeDescriptor([JetBrains.Annotations.CanBeNull] UANodeElement nodeElement)
        {
            return FromUANodeElement(nodeElement);
        }

        /// <summary>
        /// Implicitly converts a node ID to a <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeId">The object to be converted.</param>
        /// <returns>A <see cref="UANodeDescriptor"/> instance.</returns>
        [return: JetBrains.Annotations.CanBeNull]
        public static implicit operator UANodeDescriptor([JetBrains.Annotations.CanBeNull] UANodeId nodeId)
        {
            return FromUANodeId(nodeId);
        }

        #endregion // Operators

        #region Public ComVisible members

        #region Static methods

        /// <summary>
        /// Creates a descriptor from a text representation.
        /// </summary>
        /// <param name="expandedNodeIdText">Textual representation of expanded node ID.</param>
        [return: JetBrains.Annotations.CanBeNull]
        // This code is just to allow the same property in Basic, where constructors cannot be used.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UANodeDescriptor FromString([JetBrains.Annotations.CanBeNull] string expandedNodeIdText)
        {
            // A null text yields a null descriptor instead of an exception. The implicit
            // conversion from string inherits this, so assigning a null string produces a null
            // reference, not the Null descriptor.
            if (expandedNodeIdText == null)
                return null;
            return new UANodeDescriptor(expandedNodeIdText);
        }

        /// <summary>
        /// Creates a descriptor custom-designated by browse path.
        /// </summary>
        /// <param name="browsePath">A browse path designating the OPC-UA node.</param>
        [return: JetBrains.Annotations.CanBeNull]
        // This code is just to allow the same property in Basic, where constructors cannot be used.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UANodeDescriptor FromUABrowsePath([JetBrains.Annotations.CanBeNull] UABrowsePath browsePath)
        {
            // Same null-in, null-out rule as FromString, and inherited by the implicit conversion
            // from UABrowsePath.
            if (browsePath == null)
                return null;
            return new UANodeDescriptor(browsePath);
        }

        /// <summary>
        /// Creates a copy of a node element.
        /// </summary>
        /// <param name="nodeElement">
        /// An instance of a class
        /// implementing the <see cref="IUANodeElement"/> interface
        /// from which the copy is to be created.
        /// </param>
        [return: JetBrains.Annotations.CanBeNull]
        // This code is just to allow the same property in Basic, where constructors cannot be used.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UANodeDescriptor FromUANodeElement([JetBrains.Annotations.CanBeNull] IUANodeElement nodeElement)
        {
            // Same null-in, null-out rule, and inherited by the implicit conversion from
            // UANodeElement.
            if (nodeElement == null)
                return null;
            return new UANodeDescriptor(nodeElement);
        }

        /// <summary>
        /// Creates a descriptor custom-designated by node ID.
        /// </summary>
        /// <param name="nodeId">Node ID designating the OPC-UA node.</param>
        [return: JetBrains.Annotations.CanBeNull]
        // This code is just to allow the same property in Basic, where constructors cannot be used.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UANodeDescriptor FromUANodeId([JetBrains.Annotations.CanBeNull] UANodeId nodeId)
        {
            // Same null-in, null-out rule, and inherited by the implicit conversion from UANodeId.
            if (nodeId == null)
                return null;
            return new UANodeDescriptor(nodeId);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes path descriptors.
        /// </summary>
        /// <param name="browsePath">A browse path containing the elements from which the descriptors are constructed.</param>
        [return: JetBrains.Annotations.NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static IEnumerable<UANodeDescriptor> MakePathDescriptors([JetBrains.Annotations.NotNull] UABrowsePath browsePath)
        {
            // This is an iterator method, so this check and everything below run only when
            // enumeration starts, not when the method is called. A null browse path surfaces at
            // the first MoveNext.
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            ContractUtils.EnsuresNotNullResult<IEnumerable<UANodeDescriptor>>();

            // The accumulating path keeps the original starting node but begins with no elements.
            var path = new UABrowsePath(browsePath.StartingNodeId);
            foreach (var element in browsePath.Elements)
            {
                // Element lists of a browse path are expected to contain no null entries, and
                // AppendElement relies on that.
                Contract.Assert(element != null);
                path.AppendElement(element);
                // Each step yields a copy of the accumulated path, so later appends do not alter
                // descriptors already yielded. For elements a, b, c this yields three descriptors
                // with the paths [a], [a, b] and [a, b, c]. A browse path with no elements yields
                // an empty sequence.
                yield return new UANodeDescriptor(new UABrowsePath(path));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The node descriptor in form of an argument string.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(DefaultAsString)]
        [Description("The node descriptor in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                // The machine-readable form. Only the node ID is rendered, so two descriptors
                // differing only in browse path give the same argument string.
                return MakeArgumentString(false);
            }
        }

        /// <summary>
        /// Specifies the browse path for the OPC-UA node.
        /// </summary>
        [RefreshProperties(RefreshProperties.All), Description("Specifies the browse path for the OPC-UA node.")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UABrowsePath))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UABrowsePath BrowsePath
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                return _browsePath;
            }
            set
            {
                var oldBrowsePath = _browsePath;
                _browsePath = value;
                // The change notification is raised only when the new path differs by the ==
                // operator, so assigning an equal path is silent.
                if (_browsePath != oldBrowsePath)
                {
                    OnPropertyChanged(nameof(BrowsePath));
                }
            }
        }

        /// <summary>
        /// Determines whether there is a non-null browse path in the descriptor.
        /// </summary>
        [Category("Classification"), Description("Determines whether there is a non-null browse path in the descriptor.")]
        [DefaultValue(DefaultHasBrowsePath)]
        [XmlIgnore]
        public bool HasBrowsePath
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                // A descriptor holds a browse path only when that path reports itself non-null,
                // not merely when the field is set.
                return (!BrowsePath.IsNull);
            }
        }

        /// <summary>
        /// Determines whether there is a non-null node ID in the descriptor.
        /// </summary>
        [Category("Classification"), Description("Determines whether there is a non-null node ID in the descriptor.")]
        [DefaultValue(DefaultHasNodeId)]
        [XmlIgnore]
        public bool HasNodeId
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                return (!NodeId.IsNull);
            }
        }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
        /// </summary>
        [Category("Classification"), Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        [DefaultValue(true)]
        [XmlIgnore]
        public bool IsNull
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                // A descriptor is null only when both members report null. A browse path with only
                // a starting node or a non-null node ID is enough to make it non-null.
                return (!HasBrowsePath && !HasNodeId);
            }
        }

        /// <summary>
        /// A node Id. Stores an identifier for a node in a server's address space,
        /// together with a complete namespace URI.
        /// </summary>
        [Description("A node Id. Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UANodeId))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        public UANodeId NodeId
        {
            [PureAttribute]
            [JetBrains.Annotations.Pure]
            get
            {
                return _nodeId;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                var oldNodeId = _nodeId;
                // The handler attached in OnDeserializedMethod sits on the current node ID
                // instance. It has to be detached from the outgoing instance before the field is
                // replaced. Otherwise that instance would keep throwing
                // IllegalMemberModificationException on behalf of a descriptor that no longer
                // holds it.
                if (_constructed)
                {
                    // We need to unhook the immutability event handler, because it would
                    // continue to throw objects after the node ID could already be left "unprotected",
                    // leading to errors. This happens when the object is deserialized
                    // from XML stored in client-side files, instead of from server calls.
                    _nodeId.PropertyChanged -= NodeIdOnPropertyChanged;
                }
                _nodeId = value;
                if (_constructed)
                {
                    // The handler is re-attached to the incoming instance, so the freeze applied
                    // after deserialization follows whichever node ID is current. Without this, a
                    // node ID assigned after deserialization could be mutated freely.
                    _nodeId.PropertyChanged += NodeIdOnPropertyChanged;
                }
                // The comparison goes through the getter after assignment, so it compares the new
                // value against the old by the == operator. Equal replacements raise no
                // notification.
                if (NodeId != oldNodeId)
                {
                    OnPropertyChanged(nameof(NodeId));
                }
            }
        }

        #endregion

        #endregion

        #region Overridden methods: Equals, GetHashCode

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The class is sealed, so this rejects any object that is not a UANodeDescriptor
            // before the cast below.
            if (GetType() != obj.GetType())
                return false;
            return Equals((UANodeDescriptor)obj);
        }
        #endregion

        #region Typed equality

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([JetBrains.Annotations.CanBeNull] UANodeDescriptor other)
        {
            if (other == null)
                return false;
            // Equality is member-wise via the == operators of UANodeId and UABrowsePath, not by
            // reference, and is symmetric in both members.
            var result =
                other.NodeId == NodeId &&
                other.BrowsePath == BrowsePath;
            return result;
        }

        #endregion

        /// <summary>Serves as a hash function for this type.</summary>
        public override int GetHashCode()
        {
            // The hash combines exactly the two members that Equals compares, so equal descriptors
            // hash alike. The trailing zero does not change the value. Because both members are
            // mutable through setters, a descriptor's hash can change while it is stored in a
            // hash-based collection.
            var result =
                NodeId.GetHashCode() ^
                BrowsePath.GetHashCode() ^
                0;
            return result;
        }

        #region Public methods

        /// <summary>
        /// Retrieves a string representation of the current node descriptor.
        /// The string can be passed to the <see cref="UANodeDescriptor"/> constructor
        /// to re-create the descriptor.
        /// </summary>
        /// <param name="informativeOnly">
        /// If <b>false</b>, returns the text suitable for machine consumption;
        /// otherwise, may return the text also having a purely informative nature.
        /// </param>
        [return: JetBrains.Annotations.NotNull]
        public string MakeArgumentString(bool informativeOnly)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // The informative form passes the same node ID text through the display conversion.
            // Neither branch includes the browse path.
            return informativeOnly ?
                StringSerializationUtility.RawToDisplayString(NodeId.ToString()) :
                NodeId.ToString();
        }

        /// <summary>
        /// Determines whether the node descriptor matches another node descriptor.
        /// </summary>
        /// <param name="other">Node descriptor to match with.</param>
        /// <returns>True if the node descriptors match; otherwise false.</returns>
        /// <remarks>It plays the same role as Equals, but having different semantics.
        /// In particular, this method does not compare browse paths which are null on the respective
        /// parts, because those are considered to "match anything".
        /// </remarks>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Match([JetBrains.Annotations.NotNull] UANodeDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Unlike Equals, a null browse path on either side acts as a wildcard, while the node
            // ID must always be equal. For example, node ID N with path P matches node ID N with a
            // null path, but not node ID N with a different path Q, and never a descriptor with a
            // different node ID.
            var result =
                other.NodeId == NodeId &&
                (this.BrowsePath == UABrowsePath.Null || other.BrowsePath == UABrowsePath.Null || other.BrowsePath == BrowsePath);
            return result;
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Retrieves a string representation of the current node descriptor.
        /// The string can be passed to the <see cref="UANodeDescriptor"/> constructor
        /// to re-create the descriptor.
        /// </summary>
        /// <returns>A string containing the textual representation of the current node descriptor.</returns>
        /// <remarks>
        /// Override of the standard ToString method.
        /// Calls the same method on the inner serializable object, passing false as the
        /// <i>informativeOnly</i> parameter.
        /// </remarks>
        /// <seealso cref="UANodeDescriptor.MakeArgumentString"/>
        [JetBrains.Annotations.NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return MakeArgumentString(false);
        }

        /// <summary>
        /// Creates a copy of the current <see cref="UANodeDescriptor"/> instance.
        /// </summary>
        /// <returns>
        /// A copy of this <see cref="UANodeDescriptor"/> instance.
        /// </returns>
        /// <remarks>
        /// The copy semantics is guaranteed to be such that the copy does not reference
        /// any instances of mutable objects in the original instance,
        /// and the copy is <see cref="Equivalence.IsEquivalent"/> to the original.
        /// Note that you cannot cast the result of this method directly to an outer interface.
        /// In Visual Basic .NET, the class might already inherit from <b>ICloneable</b> interface,
        /// so you cannot reimplement it.
        /// In Basic you can only call the methods and properties in the interface.
        /// </remarks>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs (notifies) when a property value changes.
        /// </summary>
        /// <remarks>
        /// Implementation of the <b>PropertyChanged</b> event in the <see cref="INotifyPropertyChanged"/> interface.
        /// </remarks>
        [field: NonSerialized]
        [Browsable(false)] // May not be browsable, otherwise design-time problems arise.
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IStringListSerializable Members

        /// <summary>
        /// Populates a serialization info with the data needed to serialize the current object.
        /// </summary>
        /// <param name="info">The serialization info to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical] // Virtual method with implementation access criticality
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base state is written first and the own members after it. The deserialization
            // path reads in base-first order as well.
            base.GetObjectData(info, context);

            // Add own properties
            info.AddValue("NodeId", NodeId);
            // The keys "NodeId" and "BrowsePath" form part of the persisted binary format.
            // Renaming them breaks reading data that was already stored.
            info.AddValue("BrowsePath", BrowsePath);
        }

        /// <summary>
        /// Returns the list elements with which the object would like to be serialized.
        /// </summary>
        /// <param name="stringList">
        /// A list to which the object may append its serialized data.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadStringList(IList<string> stringList)
        {
            // An empty list means no data to read into. Returning early leaves the node ID
            // untouched instead of handing it an empty list.
            if (stringList.Count == 0)
                return;

            // Only the node ID takes part in the string-list form, and the browse path is not read
            // here. This matches WriteStringList, which refuses descriptors that depend on the
            // browse path alone.
            NodeId.ReadStringList(stringList);
        }

        /// <summary>
        /// Sets the state of the object from a set of list elements.
        /// </summary>
        /// <param name="stringList">
        /// The string list containing the state data to initialize
        /// the object with.
        /// </param>
        /// <param name="isLast">
        /// True if this is the last string list written,
        /// i.e. the list is terminated.
        /// Certain actions may be taken in this case, and the object may be in a
        /// stand-alone mode of operations.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // To support the "deep serialization",
            // we need to eliminate the branches that do not match those on write.

            if (HasBrowsePath && !HasNodeId)
                throw new NotSupportedSerializationException();

            // On the final list, a node ID equal to the default contributes nothing. A default
            // descriptor therefore terminates the list without extra elements, while intermediate
            // lists always delegate so their structure stays aligned with what ReadStringList
            // produced.
            if (!isLast || NodeId != DefaultNodeId)
                NodeId.WriteStringList(stringList, isLast);
        }
        
        #endregion

        #region _UANodeDescriptor Members

        string _UANodeDescriptor.DisplayString
        {
            // The COM display string is the machine-readable argument string, not the informative
            // one.
            get { return ToString(); }
        }

        bool _UANodeDescriptor.Match(object other)
        {
            // A COM argument that is not a UANodeDescriptor fails at this cast with
            // InvalidCastException. A null argument passes the cast and is then rejected by
            // Match's own precondition.
            return Match((UANodeDescriptor)other);
        }

        Type _UANodeDescriptor.GetType()
        {
            // This exposes the runtime type to COM clients, which cannot reach the System.Object
            // member through the default interface.
            return GetType();
        }

        #endregion

        #region Xml Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base element content is read before the own members, mirroring the order in
            // WriteXmlElement.
            base.ReadXmlElement(reader);

            // Assigning through the setters raises PropertyChanged and applies the handler logic.
            // Missing elements fall back to fresh default instances, so the fields never become
            // null.
            NodeId = reader.DeserializeWithDefault<UANodeId>("NodeId", XmlNs, DefaultNodeId);
            BrowsePath = reader.DeserializeWithDefault<UABrowsePath>("BrowsePath", XmlNs, DefaultBrowsePath);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // An element equal to the default is left out of the output, and ReadXmlElement
            // restores it from the same default. Writing and reading must use the same element
            // names and defaults.
            writer.SerializeWithDefault("NodeId", XmlNs, NodeId, DefaultNodeId);
            writer.SerializeWithDefault("BrowsePath", XmlNs, BrowsePath, DefaultBrowsePath);
        }

        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return "";
            }
        }

        #endregion

        #region Private methods

        [JetBrains.Annotations.NotNull]
        private UANodeDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

            // The default constructor gives the clone non-null fields, which are then replaced.
            // Its _constructed flag stays false, so the clone carries no immutability handler even
            // when the original does.
            var result = new UANodeDescriptor();
            // The node ID is cloned, so changes to the clone's node ID do not reach the original.
            result._nodeId = (UANodeId)_nodeId.Clone();
            result._browsePath = new UABrowsePath(_browsePath);
            return result;
        }

        [ContractInvariantMethod, JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants correspond to the NotNull annotations on both fields. Constructors
            // and the XML defaults maintain them, while the public setters do not check for null
            // themselves.
            Contract.Invariant(_browsePath != null);
            Contract.Invariant(_nodeId != null);
        }

        private void NodeIdOnPropertyChanged([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // All Basis instances are immutable. After deserialization, it needs to be "frozen".
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));

            // Any property change on the held node ID ends here with an exception. Once the
            // handler is attached, the node ID can only be replaced as a whole through the NodeId
            // setter, never modified in place.
            throw new IllegalMemberModificationException(nameof(UANodeDescriptor), "NodeId");
        }

        [OnDeserialized]
        // ReSharper disable once UnusedParameter.Local
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Binary deserialization bypasses the public constructors and the NodeId setter, so
            // this is the only point where the handler can be attached. The handler is attached
            // first and the flag is set afterwards, so the setter's detach step only ever runs
            // against an instance that actually carries the handler.
            _nodeId.PropertyChanged += NodeIdOnPropertyChanged;
            _constructed = true;
        }

        private void OnPropertyChanged([JetBrains.Annotations.NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));

            // The event is not serialized, so it has no subscribers after deserialization until
            // they are attached again. The null-conditional call makes raising it with no
            // subscribers a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ResetBrowsePath()
        {
            // Found by name by the component model designer. The Reset and ShouldSerialize methods
            // must stay named after their properties.
            BrowsePath = DefaultBrowsePath;
        }

        private void ResetNodeId()
        {
            NodeId = DefaultNodeId;
        }

        private bool ShouldSerializeBrowsePath()
        {
            // The designer persists the browse path only when it differs by == from a fresh
            // default, consistent with the XML writer's omission rule.
            return BrowsePath != DefaultBrowsePath;
        }

        private bool ShouldSerializeNodeId()
        {
            // The node ID is persisted only when it differs from the default, consistent with
            // WriteXmlElement and WriteStringList.
            return NodeId != DefaultNodeId;
        }

        #endregion
    }
}
