using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Testing;using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
	// ReSharper disable EventExceptionNotDocumented
	// ReSharper disable FormatStringProblem
	// ReSharper disable DoNotCallOverridableMethodsInConstructor

	/// <summary>
	/// Holds all arguments needed to specify a node in an OPC-A&E server.
	/// </summary>

	///
	/// <remarks>
	/// <para>Use the <see cref="ServerDescriptor"/> property to set a reference to a server (i.e. to which computer to connect and using what technology).</para>
	/// <para>Use the <see cref="NodeDescriptor"/> property to specify a particular predefined or custom path in the server.</para>
	/// </remarks>
	///
	/// <seealso cref="AENodeObject"/>
	/// <seealso cref="AENodeDescriptor"/>
	/// <seealso cref="T:BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient"/>
	/// 
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._AENodeArguments))]
	[ComVisible(true)]
	[Description("Holds all arguments needed to specify a node in an OPC-A&E server.")]
    [Designable]
    [DisplayName("OPC-A&E Node Arguments")]
    [Guid("B4405268-0CF8-4453-BA30-3AC979EF481F")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AENodeArguments : OperationArguments, ComTypes._AENodeArguments
	{
		/// <summary>
		/// Gets the default server descriptor.
		/// </summary>
		/// 
		/// <value>
		/// A <see cref="ServerDescriptor"/> object with implied and/or default property values.
		/// </value>
		///
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static ServerDescriptor DefaultServerDescriptor
		{
			// Each read returns a new instance, so callers may modify it without affecting other
			// defaults. Because of this, ShouldSerializeServerDescriptor can only give a
			// meaningful result through value comparison, never through reference identity.
			get { return new ServerDescriptor(); }
		}

		/// <summary>
		/// Gets the default node descriptor.
		/// </summary>
		/// 
		/// <value>
		/// A <see cref="AENodeDescriptor"/> object with implied and/or default property values.
		/// </value>
		///
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static AENodeDescriptor DefaultNodeDescriptor
		{
			// Unlike the server default, this returns the same shared AENodeDescriptor.Null every
			// time. Resetting therefore stores that shared object in the field.
			get { return AENodeDescriptor.Null; }
		}

		/// <summary>
		/// Equality.
		/// </summary>
		///
		/// <returns>
		/// True if both arguments are <b>null</b> or both are equal to one another, or false otherwise.
		/// </returns>
		///
		public static bool operator ==([CanBeNull] AENodeArguments left, [CanBeNull] AENodeArguments right)
		{
			// The static Equals handles null operands before the virtual Equals is called, so two
			// nulls compare equal.
			return Equals(left, right);
		}

		/// <summary>
		/// Inequality.
		/// </summary>
		///
		/// <returns>
		/// False if both arguments are <b>null</b> or both are equal to one another, or true otherwise.
		/// </returns>
		///
		public static bool operator !=([CanBeNull] AENodeArguments left, [CanBeNull] AENodeArguments right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// This constructor is here for the serialization infrastructure.
		/// </summary>
		///
		public AENodeArguments()
		{
			Construct();
		}

		/// <summary>
		/// Constructor that sets server descriptor, node descriptor and additional (interface) state.
		/// </summary>
		///
		/// <param name="state">
		/// A state to be associated. May be <b>null</b>.
		/// </param>
		/// <param name="serverDescriptor">
		/// A <see cref="ServerDescriptor"/> object.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A <see cref="AENodeDescriptor"/> object.
		/// </param>
		///
		public AENodeArguments([CanBeNull] object state,
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor) : base(state)
		{
			// Both arguments are checked before either field is assigned, so a failing call leaves
			// no half-initialized state behind.
			Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
			Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			_serverDescriptor = serverDescriptor;
			_nodeDescriptor = nodeDescriptor;
		}

		/// <summary>
		/// Constructor that sets the operation arguments from an object of <see cref="OperationArguments"/> class.
		/// </summary>
		///
		/// <param name="operationArguments">
		/// An <see cref="OperationArguments"/> object.
		/// This is an input-only argument. It cannot be <b>null</b>.
		/// </param>
		///
		public AENodeArguments([NotNull] OperationArguments operationArguments)
			: base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
		{
			Construct();
		}

		/// <summary>
		/// Constructor that sets the operation arguments from an object of <see cref="OperationArguments"/> class, and
		/// values for server descriptor and node descriptor.
		/// </summary>
		///
		/// <param name="operationArguments">
		/// An <see cref="OperationArguments"/> object.
		/// This is an input-only argument. It cannot be <b>null</b>.
		/// </param>
		///
		/// <param name="serverDescriptor">
		/// A <see cref="ServerDescriptor"/> object.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A <see cref="AENodeDescriptor"/> object.
		/// </param>
		///
		public AENodeArguments([NotNull] OperationArguments operationArguments,
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor) : base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
		{
			Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
			Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			_serverDescriptor = serverDescriptor;
			_nodeDescriptor = nodeDescriptor;
		}

		/// <summary>
		/// Constructor that sets the values of server descriptor and node descriptor.
		/// </summary>
		///
		/// <param name="serverDescriptor">
		/// A <see cref="ServerDescriptor"/> object.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A <see cref="AENodeDescriptor"/> object.
		/// </param>
		///
		public AENodeArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
		{
			Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
			Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
			_serverDescriptor = serverDescriptor;
			_nodeDescriptor = nodeDescriptor;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		///
		/// <param name="nodeArguments">
		/// A <see cref="AENodeArguments"/> object.
		/// This is an input-only argument. It cannot be <b>null</b>.
		/// </param>
		///
		public AENodeArguments([NotNull] AENodeArguments nodeArguments)
            : base(Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
		{
		    // The descriptors are copied rather than shared, so changing a descriptor on the clone
		    // never alters the source. DeepClone and Clone depend on this. Any new field must be
		    // copied here too.
		    _serverDescriptor = new ServerDescriptor(nodeArguments.ServerDescriptor);
		    _nodeDescriptor = new AENodeDescriptor(nodeArguments.NodeDescriptor);
		}

		/// <summary>
		/// Serialization constructor, e.g. for .NET Remoting (usually to a different machine).
		/// </summary>
		///
		/// <param name="info">
		/// Serialized data.
		/// </param>
		/// <param name="context">
		/// Context of this serialization.
		/// </param>
		///
		protected AENodeArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, "info"), context)
		{
		    Always.RequiresNotNull(info, "info");
		    // These keys must match the names written in GetObjectData. A missing entry fails
		    // deserialization instead of producing null.
		    _serverDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
		    _nodeDescriptor = info.GetObjectNotNull<AENodeDescriptor>("NodeDescriptor");
		}

        /// <summary>
        /// Gets or sets the server descriptor, i.e. the data defining a connection to the OPC-A&E Server.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This is a required value, i.e. it can never be <b>null</b>.
        /// </para>
        /// </remarks>
        /// 
        [Category("Object")]
        [Description("Contains the server descriptor, i.e. the data defining a connection to the OPC-A&E Server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Server Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(ServerDescriptor))]
        public ServerDescriptor ServerDescriptor
        {
			[Pure]
            get { return _serverDescriptor; }

            set
            {
                // Rejecting null keeps the invariant that Equals, GetHashCode, ToString and
                // serialization read without null checks.
                Always.RequiresNotNull(value, "value");
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets the descriptor of a node in a server's address space.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This is a required value, i.e. it can never be <b>null</b>.
        /// </para>
        /// </remarks>
        /// 
        [Category("Object")]
        [Description("A descriptor of a node in a server's address space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(AENodeDescriptor))]
        public AENodeDescriptor NodeDescriptor
        {
			[Pure]
            get { return _nodeDescriptor; }

            set
            {
                // Rejecting null keeps the invariant that Equals, GetHashCode, ToString and
                // serialization read without null checks.
                Always.RequiresNotNull(value, "value");
                _nodeDescriptor = value;
            }
        }

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		///
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		[SuppressMessage("ReSharper", "BaseObjectGetHashCodeCallInGetHashCode")]
		public override bool Equals([CanBeNull] object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Only an exact runtime type match can be equal, so a derived instance never equals a
			// base one. This keeps Equals symmetric and lets the cast below succeed.
			if (obj.GetType() != GetType())
				return false;
			return Equals((AENodeArguments) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="object.GetHashCode"/> is suitable for use in hashing algorithms and data structures
		/// like a hash table.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		///
		public override int GetHashCode()
		{
			unchecked
            {
				// unchecked lets the multiplication wrap on overflow instead of throwing. Mixing
				// order is base, then server, then node. For example, base 1 and server hash 2
				// give (1*397)^2 = 399. Equal objects must produce equal hashes, so this must
				// cover the same members that Equals compares.
				int result = base.GetHashCode();
				result = (result*397) ^ ServerDescriptor.GetHashCode();
				result = (result*397) ^ NodeDescriptor.GetHashCode();
				return result;
            }
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// 
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		///
		[NotNull]
		public override string ToString()
		{
			// Invariant culture makes the text independent of the machine's locale. The output
			// looks like "server", "node", with each descriptor quoted.
			return string.Format(CultureInfo.InvariantCulture, "\"{0}\", \"{1}\"", ServerDescriptor, NodeDescriptor);
		}

        /// <summary>
        /// Creates a complete copy of the current instance.
        /// </summary>
        ///
        /// <returns>
        /// A complete copy of the current instance.  
        /// </returns>
        /// 
        public override object Clone()
        {
            // Clone always returns a deep copy that owns its own descriptors.
            return DeepClone();
        }

		/// <summary>
		/// Required method for Serializable class.
		/// </summary>
		///
		/// <param name="info">
		/// Serialization info.
		/// </param>
		/// <param name="context">
		/// Context of this serialization.
		/// </param>
		///
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			// These key names are read back by the serialization constructor. Renaming one here
			// requires renaming it there.
			info.AddValue("ServerDescriptor", ServerDescriptor);
			info.AddValue("NodeDescriptor", NodeDescriptor);
		}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AENodeArguments.DisplayString
        {
            // COM clients cannot call the .NET ToString override, so it is exposed through this
            // property instead.
            get { return ToString(); }
        }

        [SuppressMessage("ReSharper", "BaseMethodCallWithDefaultParameter")]
        void ComTypes._AENodeArguments.SetState(object state)
        {
            // This explicit COM member forwards to the base, letting COM clients set state after
            // construction.
            base.SetState(state);
        }

		/// <summary>
		/// Compares with another <see cref="AENodeArguments"/>, using value equality.
		/// </summary>
		/// 
		/// <param name="other">
		/// A different <see cref="AENodeArguments"/> to compare with.
		/// </param>
		///
		/// <returns>
		/// True if both objects are value equal, or false otherwise.
		/// </returns>
		/// 
		protected bool Equals([NotNull] AENodeArguments other)
		{
			Always.RequiresNotNull(other, "other");
			// The base comparison comes first, so state held by OperationArguments also takes part
			// in equality. GetHashCode has to stay consistent with this.
			return base.Equals(other) && ServerDescriptor.Equals(other.ServerDescriptor) && NodeDescriptor.Equals(other.NodeDescriptor);
		}

		/// <summary>
		/// Reads serializable fields from an XML element.
		/// </summary>
		///
		/// <param name="reader">
		/// An <see cref="XmlReader"/> object to read from.
		/// </param>
		/// 
		protected override void ReadXmlElement(XmlReader reader)
		{
            Always.RequiresNotNull(reader, "reader");

			// Chain to the base
			base.ReadXmlElement(reader);

			// The base fields are read first, mirroring the order used in WriteXmlElement. The
			// defaults passed here must equal those used when writing, so that a default value
			// round-trips unchanged.
			ServerDescriptor = reader.DeserializeWithDefault("ServerDescriptor", XmlNs, DefaultServerDescriptor);
			NodeDescriptor = reader.DeserializeWithDefault("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
		}

		/// <summary>
		/// Writes serializable fields to an XML element.
		/// </summary>
		///
		/// <param name="writer">
		/// An <see cref="XmlWriter"/> object to write to.
		/// </param>
		/// 
		protected override void WriteXmlElement(XmlWriter writer)
		{
            Always.RequiresNotNull(writer, "writer");

			// Chain to the base
			base.WriteXmlElement(writer);

			// The write order and default values must mirror ReadXmlElement exactly.
			writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
			writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			// The namespace is derived from the AENodeArguments type and is shared by both reading
			// and writing, so both sides stay in agreement.
			get { return ObjectUtilities.DataContractStaticNamespace<AENodeArguments>(this); }
		}

		[NotNull]
		private AENodeArguments DeepClone()
		{
			// Uses the copy constructor. Needs to be updated when new fields added.
			return new AENodeArguments(this);
		}

		private void Construct()
		{
			// The defaults are assigned through the property setters, so the fields are non-null
			// by the time any constructor returns.
			ResetServerDescriptor();
			ResetNodeDescriptor();
		}

		[UsedImplicitly]
// ReSharper disable UnusedMember.Local
		private void ObjectInvariant()
// ReSharper restore UnusedMember.Local
		{
		}

		/// <summary>
		/// System.ComponentModel finds this method by its Reset name prefix when a user resets the
		/// property in a designer.
		/// </summary>
		private void ResetServerDescriptor()
		{
			ServerDescriptor = DefaultServerDescriptor;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private bool ShouldSerializeServerDescriptor()
		{
			// System.ComponentModel finds this method by its ShouldSerialize name prefix.
			// Designers and code generation use it to decide whether the property differs from its
			// default. Renaming the property without renaming this method breaks the pairing.
			return ServerDescriptor != DefaultServerDescriptor;
		}

		private void ResetNodeDescriptor()
		{
			NodeDescriptor = DefaultNodeDescriptor;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private bool ShouldSerializeNodeDescriptor()
		{
			return NodeDescriptor != DefaultNodeDescriptor;
		}

		/// <summary>
		/// COM clients receive the runtime type, which may be a derived class.
		/// </summary>
		Type ComTypes._AENodeArguments.GetType()
		{
			return GetType();
		}

#pragma warning disable 414
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private ServerDescriptor _serverDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AENodeDescriptor _nodeDescriptor;
#pragma warning restore 414
	}
}
