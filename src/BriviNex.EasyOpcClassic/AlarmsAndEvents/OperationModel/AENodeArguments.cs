using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

/// <summary>
/// Holds all arguments needed to specify a node in an OPC-A&amp;E server.
/// </summary>
/// <seealso cref="AlarmsAndEventsUtilities"/>
/// <threadsafety static="true" instance="false"/>
/// <preliminary/>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(_AENodeArguments))]
[Guid("B4405268-0CF8-4453-BA30-3AC979EF481F")]
[Description("Holds all arguments needed to specify a node in an OPC-A&E server.")]
[DisplayName("OPC-A&E Node Arguments")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable]
public class AENodeArguments : BriviNex.BaseLib.OperationModel.OperationArguments, _AENodeArguments
{
    #region Default values
    /// <summary>
    /// A new ServerDescriptor is built on every read, so each caller gets its own instance and
    /// mutating one never changes the default seen by others.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] public static ServerDescriptor DefaultServerDescriptor => new();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] public static AENodeDescriptor DefaultNodeDescriptor => AENodeDescriptor.Null;
    #endregion

    #region Private fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private ServerDescriptor _serverDescriptor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private AENodeDescriptor _nodeDescriptor;
    #endregion

    #region Public static operators

    /// <summary>
    /// Returns a value indicating whether the two specified objects are equal, i.e. their properties are equal.
    /// Uses static <c>Equals</c> method.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    public static bool operator ==([CanBeNull] AENodeArguments left, [CanBeNull] AENodeArguments right)
    {
        // Static object.Equals handles nulls and identical references and otherwise calls the
        // overridden Equals(object), so two nulls are equal and one null is not.
        return Equals(left, right);
    }

    /// <summary>
    /// Returns a value indicating whether the two specified objects are not equal, i.e. their properties are not equal.
    /// Uses static <c>Equals</c> method.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    public static bool operator !=([CanBeNull] AENodeArguments left, [CanBeNull] AENodeArguments right)
    {
        return !Equals(left, right);
    }
    #endregion

    #region Constructors and destructor

    /// <summary>
    /// Default constructor.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class.
    /// </summary>
    public AENodeArguments()
    {
        // Sets both descriptors to their defaults through the setters, so the fields are never
        // null after construction.
        Construct();
    }

    /// <summary>
    /// Value constructor.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class.
    /// </summary>
    /// <param name="state">A state object (such as an user-defined context).</param>
    /// <param name="serverDescriptor">The value to assign to the <c>ServerDescriptor</c> property. </param>
    /// <param name="nodeDescriptor">The value to assign to the <c>NodeDescriptor</c> property. </param>
    public AENodeArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
        : base(state)
    {
        // Checked before assignment so a failed argument leaves no half-built instance with null
        // fields.
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        _serverDescriptor = serverDescriptor;
        _nodeDescriptor = nodeDescriptor;
    }

    /// <summary>
    /// "Copy-constructor" constructor.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class as a copy of the
    /// specified <see cref="BriviNex.BaseLib.OperationModel.OperationArguments"/> value.
    /// </summary>
    /// <param name="operationArguments">The operation arguments instance to copy the parameters from.</param>
    public AENodeArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
        : base(Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
    {
        // These other arguments are not specified, i.e. use default values.
        Construct();
    }

    /// <summary>
    /// "Copy-constructor" constructor with additional arguments for specifying the server and the node.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class.
    /// </summary>
    /// <param name="operationArguments">The operation arguments to use instead of default ones.</param>
    /// <param name="serverDescriptor">The value to assign to the <c>ServerDescriptor</c> property. </param>
    /// <param name="nodeDescriptor">The value to assign to the <c>NodeDescriptor</c> property. </param>
    public AENodeArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
        : base(Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        _serverDescriptor = serverDescriptor;
        _nodeDescriptor = nodeDescriptor;
    }

    /// <summary>
    /// Additional arguments for specifying the server and the node.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class.
    /// </summary>
    /// <param name="serverDescriptor">The value to assign to the <c>ServerDescriptor</c> property. </param>
    /// <param name="nodeDescriptor">The value to assign to the <c>NodeDescriptor</c> property. </param>
    public AENodeArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
    {
        // This overload passes no state and takes the base's default state.
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        _serverDescriptor = serverDescriptor;
        _nodeDescriptor = nodeDescriptor;
    }

    /// <summary>
    /// "Copy-constructor" constructor for interop (e.g. COM/Automation).
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class as a copy of the
    /// specified <see cref="AENodeArguments"/> value.
    /// </summary>
    /// <param name="nodeArguments">The value to copy.</param>
    public AENodeArguments([NotNull] AENodeArguments nodeArguments)
        : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
    {
        // Copies both descriptors into new instances so the clone shares no mutable descriptor
        // with the source; the other constructors store the caller's instances as given.
        _serverDescriptor = new ServerDescriptor(nodeArguments.ServerDescriptor);
        _nodeDescriptor = new AENodeDescriptor(nodeArguments.NodeDescriptor);
    }

    /// <summary>
    /// Deserialization constructor.
    /// Initializes a new instance of the <see cref="AENodeArguments"/> class.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this deserialization.</param>
    protected AENodeArguments([NotNull] SerializationInfo info, StreamingContext context) :
        base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Already checked when passed to base; repeated so this body never runs on a null info.
        Always.RequiresNotNull(info, nameof(info));
        // Keys are nameof the properties, which must stay equal to the literal keys written in
        // GetObjectData or deserialization fails.
        _serverDescriptor = info.GetObjectNotNull<ServerDescriptor>(nameof(ServerDescriptor));
        _nodeDescriptor = info.GetObjectNotNull<AENodeDescriptor>(nameof(NodeDescriptor));
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Contains the server descriptor, i.e. the data defining a connection to the OPC-A&amp;E Server.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Attempt to set the property's value to a null reference.
    /// </exception>
    [Description("Contains the server descriptor, i.e. the data defining a connection to the OPC-A&E Server.")]
    [DisplayName("Server Descriptor")]
    [Category("Object")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues(typeof(ServerDescriptor))]
    public ServerDescriptor ServerDescriptor
    {
        [Pure]
        get { return _serverDescriptor; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            _serverDescriptor = value;
        }
    }

    /// <summary>
    /// A descriptor of a node in a server's address space.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Attempt to set the property's value to a null reference.
    /// </exception>
    [Description("A descriptor of a node in a server's address space.")]
    [DisplayName("Node Descriptor")]
    [Category("Object")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues(typeof(AENodeDescriptor))]
    public AENodeDescriptor NodeDescriptor
    {
        [Pure]
        get { return _nodeDescriptor; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            _nodeDescriptor = value;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Determines whether the current instance is equal to a specified object, i.e. their properties are equal.
    /// </summary>
    /// <param name="obj">An object to compare to this instance.</param>
    /// <returns>true if <paramref name="obj"/> has the same value; otherwise false.</returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Exact type match, not 'is', so a derived instance never equals a base instance and
        // equality stays symmetric.
        if (obj.GetType() != GetType())
            return false;

        // The cast cannot fail because the types were just checked to be identical.
        return Equals((AENodeArguments)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer that is the hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Folds in the base hash first, so two instances that differ only in base state
            // usually hash differently, in line with Equals also comparing base state.
            int hashCode = base.GetHashCode();
            // Multiplying by the odd prime 397 before XOR keeps the result order-sensitive, so
            // swapping which descriptor holds which hash changes the result; unchecked lets the
            // product wrap instead of throwing.
            hashCode = (hashCode * 397) ^ ServerDescriptor.GetHashCode();
            hashCode = (hashCode * 397) ^ NodeDescriptor.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a <see cref="string"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents this instance.
    /// </returns>
    [NotNull]
    public override string ToString()
    {
        // Invariant culture keeps the text the same on every machine; each descriptor is shown in
        // quotes, separated by a comma.
        return string.Format(CultureInfo.InvariantCulture, "\"{0}\", \"{1}\"", ServerDescriptor, NodeDescriptor);
    }

    /// <summary>
    /// Returns a new object which is a deep copy of this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    public override object Clone()
    {
        // Clone always goes through the copy constructor, so the result is a deep copy of the
        // descriptors, not a memberwise copy.
        return DeepClone();
    }

    /// <summary>
    /// Returns data contained in this class, formatted for <see cref="SerializationInfo"/>.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        // Base data goes in first so the base deserialization constructor finds its own entries.
        base.GetObjectData(info, context);
        // Keys here must match those read in the deserialization constructor.
        info.AddValue("ServerDescriptor", ServerDescriptor);
        info.AddValue("NodeDescriptor", NodeDescriptor);
    }
    #endregion

    #region Explicit interface implementation for ComTypes._AENodeArguments
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _AENodeArguments.DisplayString => ToString();

    void _AENodeArguments.SetState(object state)
    {
        // Exposes the base SetState to COM clients, who can set state only through this interface.
        base.SetState(state);
    }

    /// <summary>
    /// COM clients cannot reach object.GetType directly, so this hands back the runtime type
    /// through the interface.
    /// </summary>
    Type _AENodeArguments.GetType()
    {
        return GetType();
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// Determines whether the current instance is equal to a specified <see cref="AENodeArguments"/>,
    /// i.e. their properties are equal.
    /// </summary>
    /// <param name="other">An object to compare to this instance.</param>
    /// <returns><c>true</c> if <paramref name="other"/> has the same value; otherwise false.</returns>
    protected bool Equals([NotNull] AENodeArguments other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Base equality is checked first and short-circuits the descriptor comparisons when base
        // state differs.
        return base.Equals(other) && ServerDescriptor.Equals(other.ServerDescriptor) && NodeDescriptor.Equals(other.NodeDescriptor);
    }
    #endregion

    #region XML serialization
    /// <summary>
    /// Deserializes the XML representation of this object from the XML reader.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/> to deserialize from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // Base elements are read first, matching the order WriteXmlElement writes them, so the
        // reader stays positioned on this class's elements.
        base.ReadXmlElement(reader);
        // Goes through the property setters, so a null read from XML throws; an absent element
        // yields a fresh default instead.
        ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs, DefaultServerDescriptor);
        NodeDescriptor = reader.DeserializeWithDefault<AENodeDescriptor>("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
    }

    /// <summary>
    /// Serializes the content of this object into the XML writer.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write the XML representation to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        // Base content is written before the two descriptors; ReadXmlElement expects this same
        // order.
        base.WriteXmlElement(writer);
        // An element equal to the default may be left out, and reading falls back to the same
        // default, so a round trip yields equal descriptors.
        writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
        writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
    }
    #endregion

    #region XML serialization-only properties
    /// <summary>
    /// The namespace is worked out from the runtime type, so a derived class writes and reads its
    /// descriptors under its own namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
    #endregion

    #region Internal utilities
    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    /// <returns>The copy.</returns>
    [NotNull]
    private AENodeArguments DeepClone()
    {
        return new AENodeArguments(this);
    }
    #endregion

    #region Private instance methods
    private void Construct()
    {
        // Uses the setters, so a default that came back null would throw here instead of leaving a
        // null field.
        ResetServerDescriptor();
        ResetNodeDescriptor();
    }

    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
        // These hold as long as every assignment goes through the setters or the null-checking
        // constructors.
        Debug.Assert(ServerDescriptor != null);
        Debug.Assert(NodeDescriptor != null);
    }
    #endregion

    #region Private methods
    private void ResetServerDescriptor()
    {
        ServerDescriptor = DefaultServerDescriptor;
    }

    private bool ShouldSerializeServerDescriptor()
    {
        // Compares with a freshly built default, so this relies on ServerDescriptor's != comparing
        // by value; with reference comparison it would always be true and the property would
        // always be serialized.
        return ServerDescriptor != DefaultServerDescriptor;
    }

    private void ResetNodeDescriptor()
    {
        NodeDescriptor = DefaultNodeDescriptor;
    }

    private bool ShouldSerializeNodeDescriptor()
    {
        // Same value-comparison rule as ShouldSerializeServerDescriptor; a designer resets and
        // serializes only when the descriptor differs from AENodeDescriptor.Null.
        return NodeDescriptor != DefaultNodeDescriptor;
    }
    #endregion
}
