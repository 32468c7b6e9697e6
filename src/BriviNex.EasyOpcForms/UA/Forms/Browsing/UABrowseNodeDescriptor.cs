using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// Contains descriptor (an object specifying a node) for OPC-UA user browsing.
    /// </summary>
    /// <seealso cref="UABrowser.ShowDialog(System.Windows.Forms.IWin32Window)"/>
    [GeneratedTestCategory("OpcUA")]
    [Designable]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DisplayName("OPC-UA Browse Node Descriptor")]
    [Description("Contains descriptor (an object specifying a node) for OPC-UA user browsing.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseNodeDescriptor))]
    [Guid("258653C1-0EBA-4F2E-8BA2-94D34BD5A74B")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Instances(typeof(UABrowseNodeDescriptor))]
    [Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UABrowseNodeDescriptor : Info, _UABrowseNodeDescriptor, INotifyPropertyChanged
    {
        #region Public constants

        /// <summary>
        /// The default value of the <see cref="AttributeId"/> property.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = default(UAAttributeId);

        #endregion

        #region Public static properties

        /// <summary>
        /// A <c>UABrowseNodeDescriptor</c> that is initialized to its default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseNodeDescriptor Default
        {
            // Each call builds a new instance, so a caller that changes the returned object cannot
            // alter the default that other callers get.
            get { return new UABrowseNodeDescriptor(); }
        }


        /// <summary>
        /// Gets the default value of the <see cref="EndpointDescriptor"/> property.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            // This is also a new instance on every call. The ShouldSerialize, Reset and XML
            // members each fetch their own copy rather than sharing one.
            get { return new UAEndpointDescriptor(); }
        }


        /// <summary>
        /// Gets the default value of the <see cref="NodeDescriptor"/> property.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeDescriptor DefaultNodeDescriptor
        {
            get { return UANodeDescriptor.Null; }
        }

        #endregion

        /// <summary>
        /// Compares two instances of the <see cref="UABrowseNodeDescriptor"/> class for equality,
        /// using the <see cref="Equals(UABrowseNodeDescriptor)"/> method.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns><b>true</b> if the operands are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] UABrowseNodeDescriptor left, [CanBeNull] UABrowseNodeDescriptor right)
        {
            // This two-argument call goes to the static object.Equals. It returns true for the
            // same reference or two nulls, returns false when only one side is null, and otherwise
            // calls the virtual Equals(object). Writing left == right here would call this
            // operator again and recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances of the <see cref="UABrowseNodeDescriptor"/> class for inequality,
        /// using the <see cref="Equals(UABrowseNodeDescriptor)"/> method.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns><b>true</b> if the operands are not equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] UABrowseNodeDescriptor left, [CanBeNull] UABrowseNodeDescriptor right)
        {
            return !Equals(left, right);
        }

        #region Auto-generated overridables  // DataMembers, properties, custom serialization

        #region XML namespace

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace<UABrowseNodeDescriptor>(this); }
        }

        #endregion

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        /// <value>The attribute id.</value>
        [DefaultValue(DefaultAttributeId)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DisplayName("Attribute ID")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId
        {
            get { return _attributeId; }
            set
            {
                // Assigning the current value raises no PropertyChanged event.
                if ((value == _attributeId))
                    return;

                _attributeId = value;
                OnPropertyChanged();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAAttributeId _attributeId;


        /// <summary>
        /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
        /// </summary>
        /// <value>The endpoint descriptor.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DisplayName("Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAEndpointDescriptor))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get { return _endpointDescriptor; }
            set
            {
                // Null is rejected before anything else, so once construction finishes the field
                // is never null.
                Always.RequiresNotNull(value, "value");

                // A value that compares equal to the current one is not stored. No handler is
                // moved and no event is raised.
                if ((value == _endpointDescriptor))
                    return;

                // The field is null only on the first assignment, which comes from a constructor.
                // On later assignments the handler is detached first, so changes to the replaced
                // descriptor no longer reach this object's listeners, and the replaced descriptor
                // no longer holds a reference to this object.
                if (_endpointDescriptor != null)
                    ((ResourceDescriptor)_endpointDescriptor).PropertyChanged -= EndpointDescriptorOnPropertyChanged;

                _endpointDescriptor = value;
                ((ResourceDescriptor)_endpointDescriptor).PropertyChanged += EndpointDescriptorOnPropertyChanged;
                OnPropertyChanged();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _endpointDescriptor;


        private void EndpointDescriptorOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Forwarded names are given a path prefix: a change to "X" on the endpoint descriptor
            // is raised here as "EndpointDescriptor.X". Listeners can then tell a nested change
            // from a replacement of the whole property.
            OnPropertyChanged(FormattableString.Invariant($"EndpointDescriptor.{propertyChangedEventArgs.PropertyName}"));
        }


        /// <summary>
        /// Resets the value of the <see cref="EndpointDescriptor"/> property.
        /// </summary>
        private void ResetEndpointDescriptor()
        {
            // This goes through the setter, so the event handler is moved and PropertyChanged is
            // raised just as for any other assignment.
            EndpointDescriptor = DefaultEndpointDescriptor;
        }


        /// <summary>
        /// Determines whether the value of the <see cref="EndpointDescriptor"/> property should be serialized.
        /// </summary>
        /// <returns><b>true</b> if the value differs from its default; otherwise, <b>false</b>.</returns>
        private bool ShouldSerializeEndpointDescriptor()
        {
            // The property is left out of the saved form when it compares equal to a freshly built
            // default.
            return (EndpointDescriptor != DefaultEndpointDescriptor);
        }


        /// <summary>
        /// Contains information necessary to identify an OPC-UA node, such as its Node Id.
        /// </summary>
        /// <value>The node descriptor.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
        [DisplayName("Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UANodeDescriptor))]
        public UANodeDescriptor NodeDescriptor
        {
            get { return _nodeDescriptor; }
            set
            {
                Always.RequiresNotNull(value, "value");

                if ((value == _nodeDescriptor))
                    return;

                // Same order as for EndpointDescriptor: detach from the old descriptor, store the
                // new one, attach to it, then notify.
                if (_nodeDescriptor != null)
                    _nodeDescriptor.PropertyChanged -= NodeDescriptorOnPropertyChanged;

                _nodeDescriptor = value;
                _nodeDescriptor.PropertyChanged += NodeDescriptorOnPropertyChanged;
                OnPropertyChanged();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeDescriptor _nodeDescriptor;


        private void NodeDescriptorOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A change to "X" on the node descriptor is raised here as "NodeDescriptor.X".
            OnPropertyChanged(FormattableString.Invariant($"NodeDescriptor.{propertyChangedEventArgs.PropertyName}"));
        }


        /// <summary>
        /// Resets the value of the <see cref="NodeDescriptor"/> property.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }


        /// <summary>
        /// Determines whether the value of the <see cref="NodeDescriptor"/> property should be serialized.
        /// </summary>
        /// <returns><b>true</b> if the value differs from its default; otherwise, <b>false</b>.</returns>
        private bool ShouldSerializeNodeDescriptor()
        {
            return (NodeDescriptor != DefaultNodeDescriptor);
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable and serialization constructor

        // The keys written here must match the ones read by the serialization constructor.
        // Renaming a key breaks loading of data saved earlier.
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("EndpointDescriptor", EndpointDescriptor);
            info.AddValue("NodeDescriptor", NodeDescriptor);
            info.AddValue("AttributeId", AttributeId);
        }

        #endregion
        #region ICloneable Members

        /// <summary>
        /// Returns a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // This returns a deep copy built by the copy constructor, so the clone has its own
            // endpoint and node descriptor instances.
            return DeepClone();
        }

        #endregion

        #region Object Model members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABrowseNodeDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        Type _UABrowseNodeDescriptor.GetType()
        {
            // For COM clients this returns the runtime type of the object.
            return base.GetType();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseNodeDescriptor"/> class.
        /// </summary>
        public UABrowseNodeDescriptor()
            : this(DefaultEndpointDescriptor, DefaultNodeDescriptor, DefaultAttributeId)
        {
            // Nothing else here.
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseNodeDescriptor"/> class as a deep copy of another instance.
        /// </summary>
        /// <param name="browseNodeDescriptor">The other instance.</param>
        public UABrowseNodeDescriptor([NotNull] UABrowseNodeDescriptor browseNodeDescriptor)
            : this(new UAEndpointDescriptor(Always.PassThroughNonNull(browseNodeDescriptor, "browseNodeDescriptor").EndpointDescriptor), new UANodeDescriptor(browseNodeDescriptor.NodeDescriptor), browseNodeDescriptor.AttributeId)
        {
            // Nothing else here.
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseNodeDescriptor" /> class,
        /// using the specified values.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="attributeId">The attribute id.</param>
        public UABrowseNodeDescriptor
        (
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId
        )
        {
            // The parameters are checked here so that a null is reported under the parameter's own
            // name rather than as "value" from the setter.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Assigning through the setters, not the fields, is what attaches the change handlers
            // to the child descriptors.
            EndpointDescriptor = endpointDescriptor;
            NodeDescriptor = nodeDescriptor;
            AttributeId = attributeId;
        }

        #region Serialization constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseNodeDescriptor"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        private UABrowseNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // The setters are used here as well. PropertyChanged is not serialized, so after
            // loading the handlers exist only because these assignments attach them again.
            EndpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>("EndpointDescriptor");
            NodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>("NodeDescriptor");
            AttributeId = info.GetObject<UAAttributeId>("AttributeId");
        }

        #endregion

        #endregion

        #region Equality members

        /// <summary>
        /// Determines whether the specified <c>System.Object</c> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <c>System.Object</c> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <c>System.Object</c> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null is rejected before GetType is called on obj, which would otherwise throw.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only an object of exactly this type can be equal, so the check stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowseNodeDescriptor)obj);
        }


        /// <summary>
        /// Determines whether this instance is equal to another instance of the <see cref="UABrowseNodeDescriptor"/> class.
        /// </summary>
        /// <param name="other">An instance of the <see cref="UABrowseNodeDescriptor"/> class to compare with this instance.</param>
        /// <returns><b>true</b> if this instance is equal to the parameter; otherwise, <b>false</b>.</returns>
        public bool Equals([CanBeNull] UABrowseNodeDescriptor other)
        {
            // The cast to object makes this a reference comparison. Using the overloaded == here
            // would call Equals again and never return.
            if ((object)other == null)
                return false;

            // The cheap enum comparison runs first, so the descriptor comparisons are skipped when
            // the attribute ids differ.
            return
                (AttributeId == other.AttributeId) &&
                (EndpointDescriptor.Equals(other.EndpointDescriptor)) &&
                (NodeDescriptor.Equals(other.NodeDescriptor))
            ;
        }


        /// <summary>
        /// Computes a value designed to uniquely identify this instance within a hashtable.
        /// </summary>
        /// <returns>A nearly unique value to represent this instance.</returns>
        public override int GetHashCode()
        {
            // This combines the same three values that Equals compares, so instances that are
            // equal always hash the same. For example, with hashes 1, 2 and 3 for the endpoint,
            // the node and the attribute: ((0 * 397 ^ 1) * 397 ^ 2) * 397 ^ 3 = (397 ^ 2) * 397 ^
            // 3 = 399 * 397 ^ 3 = 158403 ^ 3 = 158400. Every property can be set, so the hash
            // changes when they do. An instance must not be changed while it is a key in a hashed
            // collection.
            return (unchecked ((0 * 397) ^ EndpointDescriptor.GetHashCode()) * 397 ^ NodeDescriptor.GetHashCode()) * 397 ^ AttributeId.GetHashCode();
        }

        #endregion


        #region Custom Xml Serialization

        /// <summary>
        /// Reads specific elements of the XML object representation.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the order they are written (AttributeId, then
            // EndpointDescriptor, then NodeDescriptor), and the base class's elements come first.
            // The two methods must change together.
            base.ReadXmlElement(reader);
            // An element that is absent yields its default, which matches the writer leaving
            // defaults out.
            AttributeId = reader.ReadElementContentAsEnumWithDefault("AttributeId", XmlNs, DefaultAttributeId);
            EndpointDescriptor = reader.DeserializeWithDefault("EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
            NodeDescriptor = reader.DeserializeWithDefault("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
        }


        /// <summary>
        /// Writes specific elements of the XML object representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // An element whose value equals its default is not written.
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, DefaultAttributeId);
            writer.SerializeWithDefault("EndpointDescriptor", XmlNs, EndpointDescriptor, DefaultEndpointDescriptor);
            writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
        }

        #endregion

        #region Helper methods

        [NotNull]
        private UABrowseNodeDescriptor DeepClone()
        {
            // The copy constructor creates new endpoint and node descriptor objects, so changes to
            // the copy's sub-descriptors do not reach the source.
            return new UABrowseNodeDescriptor(this);
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nothing to do here.
        }


        #region INotifyPropertyChanged helpers

        // CallerMemberName fills in the calling property's name when no name is passed, as in the
        // setters.
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The null-conditional operator reads the delegate once, so a handler removed between
            // the check and the call does not cause a NullReferenceException.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #endregion
    }
}
