using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Holds an OPC server, OPC node and OPC property descriptors (OPC DA version), as arguments to some operation.
/// </summary>
[ComVisible(true)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DAPropertyArguments))]
[ClassInterface(ClassInterfaceType.None)]
[Serializable]
[CLSCompliant(true)]
[Guid("D310A9B5-12AB-4B1C-9D65-801E1336EB8F")]
[Description("Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.")]
[DisplayName("OPC-DA Property Arguments")]
[Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAPropertyArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
[KnownType(typeof(DANodeDescriptor))]
[KnownType(typeof(ServerDescriptor))]
[KnownType(typeof(DAPropertyDescriptor))]
[Designable]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class DAPropertyArguments : OperationArguments, BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DAPropertyArguments
{
	#region Constructors

	/// <summary>
	/// Creates a new instance of this class with default arguments.
	/// </summary>
	[ThrowsNothing]
	public DAPropertyArguments()
		: this(DefaultServerDescriptor, DefaultNodeDescriptor, DefaultPropertyDescriptor, null)
	{
	}

	/// <summary>
	/// Creates a new instance of this class with arguments specified by an OPC server, an OPC node, and an OPC property.
	/// </summary>
	/// <param name="serverDescriptor">OPC server specified as argument.</param>
	/// <param name="nodeDescriptor">OPC node specified as argument.</param>
	/// <param name="propertyDescriptor">OPC property specified as argument.</param>
	/// <param name="state">
	/// Arbitrary state information object specified as argument. (Can be <c>null</c>.)
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor, [CanBeNull] object state)
		: base(state)
	{
		// Checking here, before the setters run, makes a null argument report the constructor's
		// parameter name rather than the setter's "value".
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

		ServerDescriptor = serverDescriptor;
		NodeDescriptor = nodeDescriptor;
		PropertyDescriptor = propertyDescriptor;
	}

	/// <summary>
	/// Creates a new instance of this class with arguments specified by an OPC server, an OPC node, and an OPC property.
	/// </summary>
	/// <param name="serverDescriptor">OPC server specified as argument.</param>
	/// <param name="nodeDescriptor">OPC node specified as argument.</param>
	/// <param name="propertyDescriptor">OPC property specified as argument.</param>
	[Throws(typeof(ArgumentNullException))]
	public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor)
		: this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), Always.PassThroughNonNull(propertyDescriptor, nameof(propertyDescriptor)), null)
	{
	}

	/// <summary>
	/// Creates a new instance of this class with arguments specified by machine name, server class, item ID, and
	/// OPC property ID.
	/// </summary>
	/// <param name="machineName">Machine name of the OPC server specified as argument.</param>
	/// <param name="serverClass">OPC server class specified as argument.</param>
	/// <param name="itemId">OPC item ID that specifies a node specified as argument.</param>
	/// <param name="propertyId">OPC property ID specified as argument.</param>
	/// <param name="state">
	/// Arbitrary state information object specified as argument. (Can be <c>null</c>.)
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public DAPropertyArguments([NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId, [CanBeNull] object state)
		: this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(serverClass, nameof(serverClass))), new DANodeDescriptor(Always.PassThroughNonNull(itemId, nameof(itemId))), new DAPropertyDescriptor(Always.PassThroughNonNull(propertyId, nameof(propertyId))), state)
	{
	}

	/// <summary>
	/// Creates a new instance of this class with arguments specified by machine name, server class, item ID, and
	/// OPC property ID.
	/// </summary>
	/// <param name="machineName">Machine name of the OPC server specified as argument.</param>
	/// <param name="serverClass">OPC server class specified as argument.</param>
	/// <param name="itemId">OPC item ID that specifies a node specified as argument.</param>
	/// <param name="propertyId">OPC property ID specified as argument.</param>
	[Throws(typeof(ArgumentNullException))]
	public DAPropertyArguments([NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
		: this(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(serverClass, nameof(serverClass)), Always.PassThroughNonNull(itemId, nameof(itemId)), Always.PassThroughNonNull(propertyId, nameof(propertyId)), null)
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="args">Object of the same type to take the data from.</param>
	[Throws(typeof(ArgumentNullException))]
	public DAPropertyArguments([NotNull] DAPropertyArguments args)
		: base(Always.PassThroughNonNull(args, nameof(args)))
	{
		// Each descriptor is rebuilt with its own constructor, so the copy holds new descriptor
		// objects and later changes to one instance's descriptors do not show in the other. Base
		// state is copied by the base copy constructor.
		NodeDescriptor = new DANodeDescriptor(args.NodeDescriptor);
		PropertyDescriptor = new DAPropertyDescriptor(args.PropertyDescriptor);
		ServerDescriptor = new ServerDescriptor(args.ServerDescriptor);
	}

	/// <summary>
	/// Deserializes an object.
	/// </summary>
	/// <param name="info">Object to populate with data.</param>
	/// <param name="context">Destination for this serialization.</param>
	[Throws(typeof(ArgumentNullException), typeof(SerializationException))]
	private DAPropertyArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		// These keys must stay identical to the ones written in GetObjectData; a renamed key
		// breaks reading of data already persisted.
		ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>(@"ServerDescriptor");
		NodeDescriptor = info.GetObjectNotNull<DANodeDescriptor>(@"NodeDescriptor");
		PropertyDescriptor = info.GetObjectNotNull<DAPropertyDescriptor>(@"PropertyDescriptor");
	}

	#endregion

	#region Object model - Properties

	/// <summary>
	/// Default value for property <see cref="NodeDescriptor"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static DANodeDescriptor DefaultNodeDescriptor
	{
		[ThrowsNothing]
		get
		{
			// The defaults feed the parameterless constructor, the Reset and ShouldSerialize
			// methods and the XML defaults, so changing one changes what is omitted when
			// persisting.
			return DANodeDescriptor.Null;
		}
	}

	/// <summary>
	/// Default value for property <see cref="PropertyDescriptor"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static DAPropertyDescriptor DefaultPropertyDescriptor
	{
		[ThrowsNothing]
		get
		{
			return DAPropertyDescriptor.Null;
		}
	}

	/// <summary>
	/// Default value for property <see cref="ServerDescriptor"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static ServerDescriptor DefaultServerDescriptor
	{
		[ThrowsNothing]
		get
		{
			return ServerDescriptor.Null;
		}
	}

	#endregion

	#region Operators

	/// <summary>
	/// Returns a value that specifies whether two objects represent the same values.
	/// </summary>
	/// <param name="propertyArguments1">First object.</param>
	/// <param name="propertyArguments2">Second object.</param>
	/// <returns>true if the two objects represent the same values; otherwise, false.</returns>
	/// <remarks>
	/// Returns <c>true</c> for two null references.
	/// </remarks>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
	{
		// Covers both the same instance and two null references, which compare equal.
		if (ReferenceEquals(propertyArguments1, propertyArguments2))
			return true;
		// Only one side can be null here, and a null never equals an instance.
		if (propertyArguments1 is null || propertyArguments2 is null)
			return false;
		return propertyArguments1.Equals(propertyArguments2);
	}

	/// <summary>
	/// Returns a value that specifies whether two objects represent different values.
	/// </summary>
	/// <param name="propertyArguments1">First object.</param>
	/// <param name="propertyArguments2">Second object.</param>
	/// <returns>true if the two objects do not represent the same values; otherwise, false.</returns>
	/// <remarks>
	/// Returns <c>false</c> for two null references.
	/// </remarks>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
	{
		// Defined through == so that the null rules stay exactly mirrored.
		return !(propertyArguments1 == propertyArguments2);
	}

	#endregion

	#region Overrides

	/// <summary>
	/// Determines whether the specified object is equal to this instance.
	/// </summary>
	/// <param name="obj">An object to test for equality with this instance.</param>
	/// <returns>
	/// true if the specified object is equal to this instance; otherwise, false.
	/// </returns>
	[ThrowsNothing]
	public override bool Equals([CanBeNull] object obj)
	{
		// Requires the exact runtime type, so an object of any other type is never equal even if
		// it carries equal descriptors.
		if ((obj is null) || (GetType() != obj.GetType()))
			return false;

		// Equality covers only the three descriptors; the state object is not compared, which
		// keeps it consistent with GetHashCode.
		var other = (DAPropertyArguments)obj;
		return Equals(other);
	}

	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// ReSharper disable NonReadonlyMemberInGetHashCode
		// ReSharper disable NonReadonlyFieldInGetHashCode
		return (ServerDescriptor.GetHashCode() ^ NodeDescriptor.GetHashCode() ^ PropertyDescriptor.GetHashCode());
		// ReSharper restore NonReadonlyFieldInGetHashCode
		// ReSharper restore NonReadonlyMemberInGetHashCode
	}

	#endregion

	#region Interface _DAPropertyArguments

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DAPropertyArguments.DisplayString
	{
		// COM clients get the same text as ToString.
		get { return ToString(); }
	}

	[ThrowsNothing]
	void BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DAPropertyArguments.SetState(object state)
	{
		// Exposes the base SetState to COM clients through the interface.
		base.SetState(state);
	}

	#endregion

	#region Object model

	/// <summary>
	/// OPC node descriptor that is an argument to the operation.
	/// </summary>
	[DataMember]
	[Description("Gets or sets the OPC node descriptor that is an argument to the operation.")]
	[DisplayName("Node Descriptor")]
	[Testing.InvalidValue((string)null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(true)]
	[Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.ValidValues(typeof(DANodeDescriptor))]
	public DANodeDescriptor NodeDescriptor
	{
		[ThrowsNothing]
		get { return _nodeDescriptor; }
		[Throws(typeof(ArgumentNullException))]
		set
		{
			// Every write to the backing field goes through this check, so the getter never
			// returns null.
			Always.RequiresNotNull(value, nameof(value));
			_nodeDescriptor = value;
		}
	}

	/// <summary>
	/// OPC property descriptor that is an argument to the operation.
	/// </summary>
	[DataMember]
	[Description("Gets or sets the OPC property descriptor that is an argument to the operation.")]
	[DisplayName("Property Descriptor")]
	[Testing.InvalidValue((string)null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(true)]
	[Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.ValidValues(typeof(DAPropertyDescriptor))]
	public DAPropertyDescriptor PropertyDescriptor
	{
		[ThrowsNothing]
		get { return _propertyDescriptor; }
		[Throws(typeof(ArgumentNullException))]
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			_propertyDescriptor = value;
		}
	}

	/// <summary>
	/// OPC server descriptor that is an argument to the operation.
	/// </summary>
	[DataMember]
	[Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
	[DisplayName("Server Descriptor")]
	[Testing.InvalidValue((string)null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(true)]
	[Testing.ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Testing.ValidValues(typeof(ServerDescriptor))]
	public ServerDescriptor ServerDescriptor
	{
		[ThrowsNothing]
		get { return _serverDescriptor; }
		[Throws(typeof(ArgumentNullException))]
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			_serverDescriptor = value;
		}
	}

	#endregion

	#region Object lifecycle

	/// <summary>
	/// Clone always returns a deep copy made by the copy constructor, never this instance.
	/// </summary>
	[ThrowsNothing]
	public override object Clone()
	{
		return DeepClone();
	}

	[Throws(typeof(ArgumentNullException), typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		// Base data is stored first; the deserialization constructor reads it back through the
		// base constructor before the descriptors.
		base.GetObjectData(info, context);
		// Key names must match those read in the deserialization constructor.
		info.AddValue(@"ServerDescriptor", ServerDescriptor);
		info.AddValue(@"NodeDescriptor", NodeDescriptor);
		info.AddValue(@"PropertyDescriptor", PropertyDescriptor);
	}

	#endregion

	#region Xml

	[Throws(typeof(ArgumentException), typeof(ArgumentNullException), typeof(InvalidOperationException), typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// The base elements come first in the stream, and the reader moves forward only, so this
		// order must match WriteXmlElement.
		base.ReadXmlElement(reader);

		// The default passed here should stay equal to the one given to SerializeWithDefault
		// below, so a value equal to the default round-trips unchanged. Assigning through the
		// property makes a null result throw.
		ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(@"ServerDescriptor", XmlNs, DefaultServerDescriptor);
		NodeDescriptor = reader.DeserializeWithDefault<DANodeDescriptor>(@"NodeDescriptor", XmlNs, DefaultNodeDescriptor);
		PropertyDescriptor = reader.DeserializeWithDefault<DAPropertyDescriptor>(@"PropertyDescriptor", XmlNs, DefaultPropertyDescriptor);
	}

	[Throws(typeof(ArgumentNullException), typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// Elements are written in the same order ReadXmlElement expects them.
		base.WriteXmlElement(writer);

		writer.SerializeWithDefault<ServerDescriptor>(@"ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
		writer.SerializeWithDefault<DANodeDescriptor>(@"NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
		writer.SerializeWithDefault<DAPropertyDescriptor>(@"PropertyDescriptor", XmlNs, PropertyDescriptor, DefaultPropertyDescriptor);
	}

	#endregion

	#region Implementation

	/// <summary>
	/// The private ResetX and ShouldSerializeX pairs follow the component model naming pattern and
	/// are found by reflection from designers and property grids, not called directly.
	/// </summary>
	[ThrowsNothing]
	private void ResetNodeDescriptor()
	{
		NodeDescriptor = DefaultNodeDescriptor;
	}

	[ThrowsNothing]
	private bool ShouldSerializeNodeDescriptor()
	{
		// A descriptor equal to its default is omitted, and Reset restores it.
		return (NodeDescriptor != DefaultNodeDescriptor);
	}

	[ThrowsNothing]
	private void ResetPropertyDescriptor()
	{
		PropertyDescriptor = DefaultPropertyDescriptor;
	}

	[ThrowsNothing]
	private bool ShouldSerializePropertyDescriptor()
	{
		return (PropertyDescriptor != DefaultPropertyDescriptor);
	}

	[ThrowsNothing]
	private void ResetServerDescriptor()
	{
		ServerDescriptor = DefaultServerDescriptor;
	}

	[ThrowsNothing]
	private bool ShouldSerializeServerDescriptor()
	{
		return (ServerDescriptor != DefaultServerDescriptor);
	}

	/// <summary>
	/// The same data contract namespace is used for reading and writing, so both sides find the
	/// elements.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		[ThrowsNothing]
		get { return this.DataContractStaticNamespace(); }
	}

	[NotNull]
	[ThrowsNothing]
	private DAPropertyArguments DeepClone()
	{
		// The copy constructor builds new descriptor objects, so this is a deep copy of the
		// descriptors.
		return new DAPropertyArguments(this);
	}

	[ThrowsNothing]
	private bool Equals([NotNull] DAPropertyArguments other)
	{
		// Caller has already excluded null and a differing type.
		return ((other.ServerDescriptor == ServerDescriptor) && (other.NodeDescriptor == NodeDescriptor) && (other.PropertyDescriptor == PropertyDescriptor));
	}

	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion

	#region Private fields

	/// <summary>
	/// None of the three fields is ever assigned except through its property setter, which rejects
	/// null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private DANodeDescriptor _nodeDescriptor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private ServerDescriptor _serverDescriptor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private DAPropertyDescriptor _propertyDescriptor;

	#endregion

	#region Explicit interface implementation

	/// <summary>
	/// Explicit implementation for COM clients; reachable only through the interface.
	/// </summary>
	Type BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DAPropertyArguments.GetType()
	{
		// Calls object.GetType, not this member, because the explicit implementation is not
		// visible on the class itself; there is no recursion.
		return GetType();
	}

	#endregion
}
