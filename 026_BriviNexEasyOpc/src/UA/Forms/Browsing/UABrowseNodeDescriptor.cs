using System;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using System.ComponentModel;
using JetBrains.Annotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
	/// <summary>
	/// Descriptor specifying a node for OPC-UA user browsing.
	/// </summary>
	/// <remarks>
	/// <para>
	/// An instance of this class defines an OPC-UA node to be browsed using the
	/// <see cref="UABrowserControl"/> or <see cref="FrmUABrowser"/>.
	/// </para>
	/// </remarks>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UABrowseNodeDescriptor))]
	[ComVisible(true)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Description("Contains descriptor (an object specifying a node) for OPC-UA user browsing.")]
	[Designable]
	[GeneratedTestCategory("OpcUA")]
	[Guid("258653C1-0EBA-4F2E-8BA2-94D34BD5A74B")]
	[Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(UABrowseNodeDescriptor))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed partial class UABrowseNodeDescriptor : Info, _UABrowseNodeDescriptor, INotifyPropertyChanged
	{
		/// <summary>
		/// Default value of the <see cref="AttributeId"/> property of the <see cref="UABrowseNodeDescriptor"/> class.
		/// </summary>
		public const UAAttributeId DefaultAttributeId = UAAttributeId.NoValue;

		/// <summary>
		/// A read-only value of the <see cref="UABrowseNodeDescriptor"/> class.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Because the value is read-only, it is ensured that the value will never be <c>null</c>.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UABrowseNodeDescriptor Default
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UABrowseNodeDescriptor>();
				// Each call returns a new instance, so a caller that changes the returned object
				// cannot alter the default seen by others.
				return new UABrowseNodeDescriptor();
			}
		}

		/// <summary>
		/// A read-only value of the <see cref="EndpointDescriptor"/> property of the <see cref="UABrowseNodeDescriptor"/>
		/// class.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Because this property is read-only, it is ensured that the value will never be <c>null</c>.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UAEndpointDescriptor DefaultEndpointDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
				return UAEndpointDescriptor.Default;
			}
		}

		/// <summary>
		/// A read-only value of the <see cref="NodeDescriptor"/> property of the <see cref="UABrowseNodeDescriptor"/>
		/// class.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Because this property is read-only, it is ensured that the value will never be <c>null</c>.
		/// </para>
		/// </remarks>
		[NotNull]
		public static UANodeDescriptor DefaultNodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
				return UANodeDescriptor.Default;
			}
		}

		// Actual value members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAAttributeId _attributeId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAEndpointDescriptor _endpointDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UANodeDescriptor _nodeDescriptor;

		// Delegates to the main constructor with the default endpoint, node and attribute, so a
		// new instance equals Default.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UABrowseNodeDescriptor()
			: this(DefaultEndpointDescriptor, DefaultNodeDescriptor, DefaultAttributeId)
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UABrowseNodeDescriptor([NotNull] UABrowseNodeDescriptor browseNodeDescriptor)
			: this(new UAEndpointDescriptor(browseNodeDescriptor.EndpointDescriptor),
			new UANodeDescriptor(browseNodeDescriptor.NodeDescriptor),
			browseNodeDescriptor.AttributeId)
		{
			// The other constructors also require both descriptors to be non-null.
			ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UABrowseNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor,
			UAAttributeId attributeId)
		{
			// A null descriptor is rejected here before the setters run, because the setters
			// subscribe to the descriptor's event.
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

			// These go through the property setters rather than the fields, so the handlers on the
			// nested descriptors are hooked up from the start. PropertyChanged is raised here too,
			// but nothing can be subscribed yet during construction.
			EndpointDescriptor = endpointDescriptor;
			NodeDescriptor = nodeDescriptor;
			AttributeId = attributeId;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Defined by ISerializable interface, see MSDN Library documentation.</param>
		/// <param name="context">Defined by ISerializable interface, see MSDN Library documentation.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private UABrowseNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, nameof(info));

			EndpointDescriptor = (UAEndpointDescriptor)info.GetValue("EndpointDescriptor", typeof(UAEndpointDescriptor));
			NodeDescriptor = (UANodeDescriptor)info.GetValue("NodeDescriptor", typeof(UANodeDescriptor));
			AttributeId = (UAAttributeId)info.GetValue("AttributeId", typeof(UAAttributeId));
		}

		/// <summary>
		/// Determines whether two object specified are equal.
		/// </summary>
		/// <param name="left">Left compared <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <param name="right">Right compared <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <returns><c>true</c> if objects are equal; <c>false</c> otherwise.</returns>
		public static bool operator ==([CanBeNull] UABrowseNodeDescriptor left, [CanBeNull] UABrowseNodeDescriptor right)
		{
			// Static Equals(object, object) handles the null and same-reference cases before
			// calling the overridden Equals, so both operands may be null.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two objects specified are not equal.
		/// </summary>
		/// <param name="left">Left compared <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <param name="right">Right compared <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <returns><c>true</c> if objects are not equal; <c>false</c> otherwise.</returns>
		public static bool operator !=([CanBeNull] UABrowseNodeDescriptor left, [CanBeNull] UABrowseNodeDescriptor right)
		{
			// Defined as the exact negation of ==, so the two operators always agree.
			return !Equals(left, right);
		}

		/// <summary>
		/// Contains information necessary to identify an OPC-UA node, such as its Node Id.
		/// </summary>
		[Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UANodeDescriptor))]
		public UANodeDescriptor NodeDescriptor
		{
			get { return _nodeDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				// Assigning a value equal to the current one returns early, so no PropertyChanged
				// is raised and the handler subscriptions stay as they are.
				if (value == _nodeDescriptor)
					return;

				// Unregister event handler
				if (_nodeDescriptor != null)
					_nodeDescriptor.PropertyChanged -= NodeDescriptorOnPropertyChanged;

				// Unhook from the outgoing descriptor before replacing it, so the old descriptor
				// no longer holds a reference to this object and its changes are no longer routed
				// here. The null check matters only on first assignment from a constructor, while
				// the field is still null.
				_nodeDescriptor = value;

				// Register event handler
				_nodeDescriptor.PropertyChanged += NodeDescriptorOnPropertyChanged;

				OnPropertyChanged(nameof(NodeDescriptor));
			}
		}

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		[DefaultValue(UAAttributeId.NoValue)]
		[Description("Attribute Id. Identifies an attribute of a node.")]
		[PropertyBehavior(true)]
		[ValidValues(typeof(UAAttributeId))]
		public UAAttributeId AttributeId
		{
			get { return _attributeId; }
			set
			{
				if (value == _attributeId)
					return;

				_attributeId = value;
				OnPropertyChanged(nameof(AttributeId));
			}
		}

		/// <summary>
		/// The server to search; specified as a <see cref="UAEndpointDescriptor"/>.
		/// </summary>
		[Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(UAEndpointDescriptor))]
		public UAEndpointDescriptor EndpointDescriptor
		{
			get { return _endpointDescriptor; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				if (value == _endpointDescriptor)
					return;

				// Unregister event handler
				if (_endpointDescriptor != null)
					((ResourceDescriptor)_endpointDescriptor).PropertyChanged -= EndpointDescriptorOnPropertyChanged;

				// Both the unsubscription and the subscription go through the ResourceDescriptor
				// cast, so they always target the same event and the handler is removed exactly
				// once.
				_endpointDescriptor = value;

				// Register event handler
				((ResourceDescriptor)_endpointDescriptor).PropertyChanged += EndpointDescriptorOnPropertyChanged;

				OnPropertyChanged(nameof(EndpointDescriptor));
			}
		}

		/// <summary>
		/// Determines whether the specified object is equal to the <see cref="UABrowseNodeDescriptor"/> object.
		/// </summary>
		/// <param name="obj">The object to compare with this <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <returns><c>true</c> if objects are equal; otherwise, <c>false</c>.</returns>
		/// <remarks>
		/// Only instances of the same class can be considered equal.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Null and same-reference checks come first, so the type comparison and the cast below
			// only run on a non-null object.
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;

			// Only exactly the same runtime type counts as equal, so an instance never equals an
			// object of another class even when the data matches.
			if (obj.GetType() != GetType())
				return false;

			return Equals((UABrowseNodeDescriptor)obj);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the <see cref="UABrowseNodeDescriptor"/> object.
		/// </summary>
		/// <param name="other">The object to compare with this <see cref="UABrowseNodeDescriptor"/> object.</param>
		/// <returns><c>true</c> if objects are equal; otherwise, <c>false</c>.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] UABrowseNodeDescriptor other)
		{
			// The cast to object makes this a reference null check, so it does not recurse into
			// the overloaded == operator.
			if ((object)other == null)
				return false;

			// AttributeId is compared first because it is a simple enum comparison. The nested
			// descriptors are compared by value through their own Equals. This uses the same three
			// members as GetHashCode, so equal instances hash alike.
			return
				AttributeId == other.AttributeId &&
				EndpointDescriptor.Equals(other.EndpointDescriptor) &&
				NodeDescriptor.Equals(other.NodeDescriptor);
		}

		/// <summary>
		/// Provides a hash code for the <see cref="UABrowseNodeDescriptor"/> object, suitable for use in hashing
		/// algorithms and data structures, e.g. a hash table.
		/// </summary>
		/// <returns>Hash code for the object.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = 0;
				// The value is multiplied by 397 and XORed with each member hash in turn. Overflow
				// wraps because of unchecked. For example, with hashes 1, 2 and 3: 0*397^1 = 1,
				// then 1*397^2 = 399, then 399*397^3 = 158403^3 = 158400.
				result = (result * 397) ^ EndpointDescriptor.GetHashCode();
				result = (result * 397) ^ NodeDescriptor.GetHashCode();
				// Any member added to Equals must also be mixed in here, or equal objects could
				// get different hash codes.
				result = (result * 397) ^ AttributeId.GetHashCode();
				return result;
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize
		/// the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this
		/// serialization.</param>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, nameof(info));

			// The base data is written first, followed by this class's three members.
			base.GetObjectData(info, context);
			// These key names are what is stored in the binary form. Renaming one would stop data
			// saved under the old name from loading.
			info.AddValue("EndpointDescriptor", EndpointDescriptor);
			info.AddValue("NodeDescriptor", NodeDescriptor);
			info.AddValue("AttributeId", AttributeId);
		}

		// From interface
		string _UABrowseNodeDescriptor.DisplayString
		{
			// COM clients get the same text as ToString.
			get { return ToString(); }
		}

		/// <summary>
		/// When overridden in a derived class, reads the object data from the specified XML element in the derived class format.
		/// </summary>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// The base element content is read before this class's members, matching the order
			// used in WriteXmlElement.
			base.ReadXmlElement(reader);
			// The read order must match the write order in WriteXmlElement: AttributeId,
			// EndpointDescriptor, NodeDescriptor. Each missing element falls back to the same
			// default that the writer compares against.
			AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs, DefaultAttributeId);
			EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>("EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
			NodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
		}

		/// <summary>
		/// When overridden in a derived class, writes the object data to the specified XML element in the derived class format.
		/// </summary>
		/// <param name="writer">The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// The base element content is written before this class's members, matching the order
			// used in ReadXmlElement.
			base.WriteXmlElement(writer);
			// Each default passed here must be the same one passed to the reader in
			// ReadXmlElement, or a value would not survive the round trip.
			writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId,
				DefaultAttributeId);
			writer.SerializeWithDefault("EndpointDescriptor", XmlNs, EndpointDescriptor,
				DefaultEndpointDescriptor);
			writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// The namespace comes from the constants shared with the COM interface, so XML
				// written here and the COM-facing definitions use the same namespace.
				return BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseNodeDescriptorConstants.XmlNs;
			}
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private UABrowseNodeDescriptor DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UABrowseNodeDescriptor>();
			// Clone returns a deep copy, so the clone shares no nested descriptor with this
			// instance.
			return ObjectUtilities.DeepClone(this);
		}

		private void EndpointDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
		}

		private void NodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Both descriptors must always be non-null. The setters, Equals and GetHashCode
			// dereference them without checking.
			Contract.Invariant(_endpointDescriptor != null);
			Contract.Invariant(_nodeDescriptor != null);
		}

		/// <summary>
		/// Raises a <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="propertyName">Name of the property whose change to report. By default, uses information from the caller.</param>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
		{
			// The handler is copied to a local first, so a subscriber removed on another thread
			// between the null check and the call cannot cause a null invocation.
			var propertyChangedEventHandler = PropertyChanged;
			if (propertyChangedEventHandler != null)
				propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
		}

		private void ResetEndpointDescriptor()
		{
			// The designer calls this to restore the default. It goes through the setter, so the
			// handlers are moved and PropertyChanged is raised.
			EndpointDescriptor = DefaultEndpointDescriptor;
		}

		private bool ShouldSerializeEndpointDescriptor()
		{
			// The designer finds ShouldSerialize and Reset methods by naming convention. Because
			// != compares by value, a descriptor equal to the default is not written out, even
			// when it is a different instance.
			return EndpointDescriptor != DefaultEndpointDescriptor;
		}

		private void ResetNodeDescriptor()
		{
			// The designer calls this to restore the default. It goes through the setter, so the
			// handlers are moved and PropertyChanged is raised.
			NodeDescriptor = DefaultNodeDescriptor;
		}

		private bool ShouldSerializeNodeDescriptor()
		{
			return NodeDescriptor != DefaultNodeDescriptor;
		}

		// COM clients call GetType through the interface. This forwards it to the runtime type of
		// the object.
		Type _UABrowseNodeDescriptor.GetType()
		{
			return GetType();
		}
	}
}
