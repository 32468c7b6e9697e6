using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.InformationModel.ComTypes;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    // ReSharper disable RedundantNameQualifier

    /// <summary>
    /// Identifies a node in OPC UA information model.
    /// Comprised of an <strong>endpoint descriptor</strong> and a <strong>node descriptor</strong>.
    /// </summary>
    [ComDefaultInterface(typeof(_UAModelNodeDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [Guid("A5D29221-DD3E-4557-B253-1F5FE49E5441")]
    [Description("Identifies a node in OPC UA information model.")]
    [Designable]
    [DisplayName("OPC-UA Model Node Descriptor")]
    [Instances(typeof(UAModelNodeDescriptor))]
    [Instances("BriviNex.EasyOpcFactory.UA.InformationModel.UAModelNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]  // Fully-qualified name to available instances
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]  // Cannot use typeof since we cannot reference the UnitTestLib assembly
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
    [ComVisible(true)]
    public class UAModelNodeDescriptor : Info, _UAModelNodeDescriptor
         // IEquatable<UAModelNodeDescriptor>: Intentionally not used, since the object is mutable
    {
        // Both fields are non-null at all times: every constructor and setter checks them, and
        // "null" is expressed by the descriptors' own Null objects.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEndpointDescriptor _endpointDescriptor;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeDescriptor _nodeDescriptor;

        #region Construction and destruction

        /// <summary>
        /// Default constructor, creates a null value.
        /// </summary>
        public UAModelNodeDescriptor()
            : this(UAEndpointDescriptor.Null, UANodeDescriptor.Null)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="modelNodeDescriptor">The object to copy from.</param>
        public UAModelNodeDescriptor([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
            : this(new UAEndpointDescriptor(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).EndpointDescriptor),
                new UANodeDescriptor(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor))
        {
        }

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        public UAModelNodeDescriptor(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            _endpointDescriptor = endpointDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        ///  Serialization constructor. Used by the .NET serializer.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected UAModelNodeDescriptor(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            _endpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>(nameof(EndpointDescriptor));
            _nodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>(nameof(NodeDescriptor));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Represents a null value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAModelNodeDescriptor Null
        {
            // A fresh instance is built on each call because the type is mutable; a shared
            // instance could be changed by one caller and seen by all.
            get { return new UAModelNodeDescriptor(); }
        }

        /// <summary>
        /// <para>The endpoint descriptor of the model node.</para>
        /// </summary>
        [Description("The endpoint descriptor of the model node.")]
        [DisplayName("Endpoint Descriptor")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get { return _endpointDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _endpointDescriptor = value;
            }
        }

        /// <summary>
        /// <para>The node descriptor of the model node.</para>
        /// </summary>
        [Description("The node descriptor of the model node.")]
        [DisplayName("Node Descriptor")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UANodeDescriptor NodeDescriptor
        {
            get { return _nodeDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _nodeDescriptor = value;
            }
        }

        #endregion

        #region Public operators

        /// <summary>Determines whether the specified values are equal.</summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns><strong>true</strong> if values are equal, otherwise <strong>false</strong>.</returns>
        public static bool operator ==([CanBeNull] UAModelNodeDescriptor first, [CanBeNull] UAModelNodeDescriptor second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (ReferenceEquals(first, null))
                return false;
            if (ReferenceEquals(second, null))
                return false;
            // Reached only when both are non-null and distinct, so Equals compares the descriptors
            // by value.
            return first.Equals(second);
        }

        /// <summary>Determines whether the specified values are not equal.</summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns><strong>true</strong> if values are not equal, otherwise <strong>false</strong>.</returns>
        public static bool operator !=([CanBeNull] UAModelNodeDescriptor first, [CanBeNull] UAModelNodeDescriptor second)
        {
            return !(first == second);
        }

        #endregion

        #region Public non-override methods

        /// <summary>
        /// Converts this instance to an absolute model node descriptor.
        /// </summary>
        /// <returns>An absolute model node descriptor.</returns>
        public UAModelNodeDescriptor ToAbsolute()
        {
            // The copy constructor copies both descriptors, so clearing the browse path here
            // leaves this instance unchanged.
            return new UAModelNodeDescriptor(this) {NodeDescriptor = {BrowsePath = UABrowsePath.Null}};
        }

        #endregion

        #region Public methods implementing _UAModelNodeDescriptor

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAModelNodeDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        // The explicit interface member hides object.GetType from COM clients, so it forwards to
        // the base to return the runtime type.
        System.Type _UAModelNodeDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Other properties

        /// <summary>
        /// Namespace URI for XML serialization.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace<UAModelNodeDescriptor>(this); }
        }

        /// <summary>
        /// <para>Determines whether the model node descriptor is null, i.e. specifies neither endpoint descriptor nor node descriptor.</para>
        /// </summary>
        /// <value><c>true</c> if the model node descriptor is null, otherwise <strong>false</strong>;</value>
        [Category("Classification")]
        [Description("Determines whether the model node descriptor is null, i.e. specifies neither endpoint descriptor nor node descriptor.")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        [IsValueEvident(true)]
        [XmlIgnore]
        public bool IsNull
        {
            // True only when both parts are null; a descriptor with only one part set is not null.
            get { return EndpointDescriptor.IsNull && NodeDescriptor.IsNull; }
        }

        #endregion

        #region Public overrides

        /// <summary>Determines whether the specified <strong>Object</strong> is equal to the current <strong>Object</strong>.</summary>
        /// <param name="obj">The <strong>Object</strong> to compare with the current <strong>Object</strong>.</param>
        /// <returns><strong>true</strong> if the specified <strong>Object</strong> is equal to the current <strong>Object</strong>; otherwise, <strong>false</strong>.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match keeps equality symmetric when derived types are compared.
            if (obj.GetType() != GetType())
                return false;
            return this.Equals((UAModelNodeDescriptor) obj);
        }

        /// <summary>Determines whether the specified <strong>UAModelNodeDescriptor</strong> is equivalent to the current <strong>UAModelNodeDescriptor</strong>.</summary>
        /// <param name="other">The <strong>UAModelNodeDescriptor</strong> to compare with the current <strong>UAModelNodeDescriptor</strong>.</param>
        /// <returns><strong>true</strong> if the specified <strong>UAModelNodeDescriptor</strong> is equal to the current <strong>UAModelNodeDescriptor</strong>; otherwise, <strong>false</strong>.</returns>
        public bool Equals([CanBeNull] UAModelNodeDescriptor other)
        {
            if (ReferenceEquals(null, other))
                return false;

            return
                (other.EndpointDescriptor == this.EndpointDescriptor) &&
                (other.NodeDescriptor == this.NodeDescriptor);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current <strong>Object</strong>.</returns>
        public override int GetHashCode()
        {
            // Only the node descriptor feeds the hash. Values that are equal also have equal node
            // descriptors, so the hash stays consistent with Equals. The object is mutable, so
            // changing it while it is stored in a hashed collection will lose it.
            return NodeDescriptor.GetHashCode();
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // A null descriptor renders as an empty string rather than as two empty parts.
            if (IsNull)
                return "";

            string spaceIfAny = EndpointDescriptor.IsNull ? "" : " ";
            // Example: endpoint "E" and node "N" render as "E ; N". With a null endpoint this
            // becomes "; N".
            return $"{EndpointDescriptor}{spaceIfAny}; {NodeDescriptor}";
        }

        #endregion

        #region Public and protected overrides

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required security permission.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first so the serialization constructor, which calls the
            // base first, reads it back in the same shape.
            base.GetObjectData(info, context);

            // These names must match the keys read in the serialization constructor.
            info.AddValue(nameof(EndpointDescriptor), EndpointDescriptor);
            info.AddValue(nameof(NodeDescriptor), NodeDescriptor);
        }

        /// <summary>
        /// Loads data from an <strong>XmlReader</strong> instance. Substitutes the default functionality provided by the <strong>IXmlSerializable</strong> interface.
        /// </summary>
        /// <param name="reader"><strong>XmlReader</strong> stream from which the object is deserialized.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);

            // A missing element falls back to the Null descriptor, which matches what
            // WriteXmlElement omits when the value equals Null.
            EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>(nameof(EndpointDescriptor), XmlNs, UAEndpointDescriptor.Null);
            NodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>(nameof(NodeDescriptor), XmlNs, UANodeDescriptor.Null);
        }

        /// <summary> 
        /// Converts a <strong>XmlRootElementObject</strong> into an <strong>XmlNode</strong> object. Substitutes the default functionality provided by the <strong>IXmlSerializable</strong> interface.
        /// </summary>
        /// <param name="writer"><strong>XmlWriter</strong> stream to which the object is serialized.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // A value equal to Null is not written; ReadXmlElement restores it from the same
            // default.
            writer.SerializeWithDefault(nameof(EndpointDescriptor), XmlNs, EndpointDescriptor, UAEndpointDescriptor.Null);
            writer.SerializeWithDefault(nameof(NodeDescriptor), XmlNs, NodeDescriptor, UANodeDescriptor.Null);
        }
        #endregion

        #region Non-public instance methods

        /// <summary>
        /// Performs a deep copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        private UAModelNodeDescriptor DeepClone()
        {
            return new UAModelNodeDescriptor(this);
        }

        /// <summary>
        /// Determines whether this instance matches the specified other node descriptor, ignoring attribute ID.
        /// </summary>
        /// <param name="other">The node descriptor to compare the current instance to.</param>
        /// <returns><strong>true</strong> if this instance matches the specified other node descriptor, otherwise <strong>false</strong>.</returns>
        internal bool Match([NotNull] UAModelNodeDescriptor other)
        {
            // Unlike Equals, the node part uses Match, so two descriptors can match without being
            // equal.
            return
                (EndpointDescriptor == other.EndpointDescriptor) &&
                (NodeDescriptor.Match(other.NodeDescriptor));
        }

        #region Methods related to [Designable]

        #region Methods to control IntelliSense

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Methods to control IntelliSense

        #region Methods to control Properties window and grid

        #region Property methods: Endpoint Descriptor

        // Set "Default Value" and suppress "Reset" context menu entry in Properties window
        private void ResetEndpointDescriptor()
        {
            EndpointDescriptor = UAEndpointDescriptor.Null;
        }

        // Set "Bold" in Properties windows if not default value, and provide default value (to Properties window)
        private bool ShouldSerializeEndpointDescriptor()
        {
            // Compares by value, so a fresh Null instance counts as the default.
            return EndpointDescriptor != UAEndpointDescriptor.Null;
        }

        #endregion

        #region Property methods: Node Descriptor

        // Set "Default Value" and suppress "Reset" context menu entry in Properties window
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = UANodeDescriptor.Null;
        }

        // Set "Bold" in Properties windows if not default value, and provide default value (to Properties window)
        private bool ShouldSerializeNodeDescriptor()
        {
            return NodeDescriptor != UANodeDescriptor.Null;
        }

        #endregion

        #endregion Methods to control Properties window and grid

        #region Methods to control Properties grid

        // Provide to the grid whether "Endpoint Descriptor" should be visible 
        [UsedImplicitly]
        private bool ShouldShowEndpointDescriptor()
        {
            return !EndpointDescriptor.IsNull;
        }

        // Provide to the grid whether "Node Descriptor" should be visible 
        [UsedImplicitly]
        private bool ShouldShowNodeDescriptor()
        {
            // Visibility of the node part is left to the node descriptor's own rule instead of a
            // plain null check.
            return NodeDescriptor.ShouldShow();
        }

        #endregion Methods to control Properties grid

        #endregion Methods related to [Designable]

        #endregion
    }

    // ReSharper restore RedundantNameQualifier
}
