// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantUsingDirective

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable ArrangeStaticMemberQualifier
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable UnusedMember.Local
// ReSharper disable UnusedAutoPropertyAccessor.Local

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds all arguments needed to specify a node in an OPC-DA server.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DANodeArguments))]
    [ComVisible(true)]
    [System.Runtime.InteropServices.Guid("EB46B36C-A762-41ae-BF73-D3EF305C6F3F")]
    [global::BriviNex.BaseLib.Annotations.Designable]
    [Description("Holds all arguments needed to specify a node in an OPC-DA server.")]
    [DisplayName("OPC-DA Node Arguments")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // Class DANodeArguments
    public class DANodeArguments : global::BriviNex.BaseLib.OperationModel.OperationArguments, BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._DANodeArguments
    {
        /// <summary>
        /// The field is never null after construction. The constructors, the setter and the
        /// deserialization constructor all enforce this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;
        /// <summary>
        /// The field is never null after construction. The constructors, the setter and the
        /// deserialization constructor all enforce this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DANodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Gets the default <see cref="_serverDescriptor"/> value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            // A new ServerDescriptor is created on every access. Code that stores the default and
            // later changes it never alters what the next caller receives.
            [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return new ServerDescriptor(); }
        }

        /// <summary>
        /// Gets the default <see cref="_nodeDescriptor"/> value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DANodeDescriptor DefaultNodeDescriptor
        {
            // Used as the fallback when NodeDescriptor is missing from XML, and by Reset and
            // ShouldSerialize.
            [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return DANodeDescriptor.Null; }
        }

        /// <summary>
        /// Determines whether two <see cref="DANodeArguments"/> objects are equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// true if objects are equal, false otherwise.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static bool operator == ([CanBeNull] DANodeArguments left, [CanBeNull] DANodeArguments right)
        {
            // Both operands are cast to object so that the static object.Equals is called, not
            // this operator again. That call returns true when both are null and false when only
            // one is null. Otherwise it defers to the overridden Equals(object) below, so ==
            // compares structure, not references.
            return Equals((object) left, (object) right);
        }

        /// <summary>
        /// Determines whether two <see cref="DANodeArguments"/> objects are not equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// true if objects are not equal, false otherwise.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static bool operator != ([CanBeNull] DANodeArguments left, [CanBeNull] DANodeArguments right)
        {
            // Defined as the negation of == so that the two operators can never disagree,
            // including when either side is null.
            return !(left == right);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class.
        /// </summary>
        /// <remarks>
        /// Creates an instance with all fields set to their default values.
        /// </remarks>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public DANodeArguments()
        {
            // Initialize deferred properties
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class,
        /// with provided state object, values for <paramref name="serverDescriptor"/>,
        /// <paramref name="nodeDescriptor"/>.
        /// </summary>
        /// <param name="state">A state object to be associated with this instance.</param>
        /// <param name="serverDescriptor">The authoritative source of the value for the <see cref="ServerDescriptor"/> property.</param>
        /// <param name="nodeDescriptor">The authoritative source of the value for the <see cref="NodeDescriptor"/> property.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="serverDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="nodeDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor) :
            base(state)
        {
            // Both arguments are checked before any field is assigned, so a failing call never
            // leaves one descriptor set and the other unset.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The given descriptor instances are stored by reference. Later changes to them
            // through the caller's references show up in this object.
            _serverDescriptor = serverDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class,
        /// with additional fields copied from another instance.
        /// </summary>
        /// <param name="operationArguments">
        /// An instance of <see cref="global::BriviNex.BaseLib.OperationModel.OperationArguments"/>
        /// from which other field values are copied.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="operationArguments"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeArguments([NotNull] global::BriviNex.BaseLib.OperationModel.OperationArguments operationArguments) :
            base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
        {
            // Initialize deferred properties
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class,
        /// with all fields set to specified values.
        /// </summary>
        /// <param name="operationArguments">
        /// An instance of <see cref="global::BriviNex.BaseLib.OperationModel.OperationArguments"/>
        /// from which other field values are copied.</param>
        /// <param name="serverDescriptor">The authoritative source of the value for the <see cref="ServerDescriptor"/> property.</param>
        /// <param name="nodeDescriptor">The authoritative source of the value for the <see cref="NodeDescriptor"/> property.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="operationArguments"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="serverDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="nodeDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeArguments([NotNull] global::BriviNex.BaseLib.OperationModel.OperationArguments operationArguments, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor) :
            base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
        {
            // The arguments are validated before assignment, as in the other descriptor
            // constructors.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            _serverDescriptor = serverDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class.
        /// with provided values for <paramref name="serverDescriptor"/>,
        /// <paramref name="nodeDescriptor"/>.
        /// </summary>
        /// <param name="serverDescriptor">The authoritative source of the value for the <see cref="ServerDescriptor"/> property.</param>
        /// <param name="nodeDescriptor">The authoritative source of the value for the <see cref="NodeDescriptor"/> property.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="serverDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="nodeDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The arguments are validated before assignment, as in the other descriptor
            // constructors.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            _serverDescriptor = serverDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class
        /// that is a deep copy of other instance.
        /// </summary>
        /// <param name="nodeArguments">
        /// A <see cref="DANodeArguments"/> instance
        /// from which all field values are copied.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="nodeArguments"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeArguments([NotNull]  DANodeArguments nodeArguments) :
            base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
        {
            // Unlike the other constructors, this one builds new descriptor instances from the
            // source's descriptors. Clone relies on it for a deep copy.
            _serverDescriptor = new ServerDescriptor(nodeArguments.ServerDescriptor);
            _nodeDescriptor = new DANodeDescriptor(nodeArguments.NodeDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="info"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// Thrown when the <paramref name="info"/> parameter does not contain a serialized value, or the value cannot be deserialized for another reasons.
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(SerializationException))]
#pragma warning disable CS8618
        protected DANodeArguments([NotNull] SerializationInfo info, StreamingContext context) :
            base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys read here must be exactly the names written in GetObjectData. Renaming the
            // property changes nameof and makes previously stored binary data unreadable.
            _serverDescriptor = global::BriviNex.BaseLib.Runtime.Serialization.Extensions.SerializationInfoExtension.GetObjectNotNull<ServerDescriptor>(info, nameof(ServerDescriptor));
            // The key is nameof(NodeDescriptor), the property name, not the field name. It must
            // match GetObjectData.
            _nodeDescriptor = global::BriviNex.BaseLib.Runtime.Serialization.Extensions.SerializationInfoExtension.GetObjectNotNull<DANodeDescriptor>(info, nameof(NodeDescriptor));
        }
#pragma warning restore CS8618

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeArguments"/> class,
        /// initializing the <see cref="ServerDescriptor"/> and <see cref="NodeDescriptor"/>
        /// properties from a <see cref="global::BriviNex.EasyOpc.DataAccess.InformationModel.DAModelNodeDescriptor"/> instance.
        /// </summary>
        /// <param name="modelNodeDescriptor">The model node descriptor.</param>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        internal DANodeArguments([NotNull] global::BriviNex.EasyOpc.DataAccess.InformationModel.DAModelNodeDescriptor modelNodeDescriptor) :
            this(global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).ServerDescriptor,
                 global::BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor)
        {
        }

        /// <summary>
        /// Gets or sets the server descriptor, i.e. the data defining a connection to the OPC-DA Server.
        /// </summary>
        /// <value>
        /// The server URL, in the form described in <see cref="ServerDescriptor"/> class documentation.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// Thrown when an attempt is made to set the <paramref name="value"/> to a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Category("Object")]
        [Description("Contains the server descriptor, i.e. the data defining a connection to the OPC-DA Server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Server Descriptor")]
        [global::BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [global::BriviNex.BaseLib.Testing.ValidValues(typeof(ServerDescriptor))]
        
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            [Pure]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
            get
            {
                // The getter never returns null, because every path that sets the field has
                // checked it.
                return _serverDescriptor;
            }

            [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set
            {
                // The setter rejects null, which keeps the non-null rule for the backing field.
                // ReadXmlElement and the Reset methods depend on this check.
                global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

                // The value is stored by reference, not copied.
                _serverDescriptor = value;
            }

        }

        /// <summary>
        /// Gets or sets the node descriptor.
        /// </summary>
        /// <value>
        /// The node descriptor.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// Thrown when an attempt is made to set the <paramref name="value"/> to a null reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Category("Object")]
        [Description("A descriptor of a node in a server's address space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Node Descriptor")]
        [global::BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [global::BriviNex.BaseLib.Testing.ValidValues(typeof(DANodeDescriptor))]
        
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public DANodeDescriptor NodeDescriptor
        {
            [Pure]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
            get
            {
                // The getter never returns null, because every path that sets the field has
                // checked it.
                return _nodeDescriptor;
            }

            [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set
            {
                // Same non-null rule as the ServerDescriptor setter.
                global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

                // The value is stored by reference, not copied.
                _nodeDescriptor = value;
            }

        }

        /// <summary>
        /// Tests whether <paramref name="obj"/> is structurally equal to this instance.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>
        /// <see langword="true" /> if parameter <paramref name="obj"/> is structurally equal to this instance;
        /// <see langword="false" /> otherwise.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            // Check for null, using reference equality
            if (ReferenceEquals(obj, null))
            {
                // A null argument is never equal to an existing instance.
                return false;
            }

            // Check for trivial case, using cheaper reference equality operation
            if (ReferenceEquals(this, obj))
            {
                // Reference identity makes the object equal to itself without any field
                // comparisons.
                return true;
            }

            // An exact runtime type match is required. A derived instance therefore never equals a
            // base instance, and a.Equals(b) stays symmetric with b.Equals(a).
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast is safe because the type check has passed. It selects the protected typed
            // overload, which compares the fields.
            return Equals((DANodeArguments) obj);
        }

        /// <summary>
        /// Returns hashcode for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override int GetHashCode()
        {
            // Unchecked lets the multiplications wrap on overflow instead of throwing, even in a
            // checked build context.
            unchecked
            {
                // The base hash is folded in first, so the fields compared by base.Equals also
                // affect the hash. This keeps GetHashCode consistent with Equals.
                var result = base.GetHashCode();
                // Each step multiplies the running value by the odd constant 397 and XORs in the
                // next field's hash. For example, a base hash of 1 and a server hash of 2 give
                // 1*397 ^ 2 = 399. Any field added to Equals must also be added here.
                result = (result*397) ^ ServerDescriptor.GetHashCode();
                result = (result*397) ^ NodeDescriptor.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Converts this instance to its string representation.
        /// </summary>
        /// <returns>
        /// The string representation.
        /// </returns>
        [NotNull]
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override string ToString()
        {
            // The invariant culture keeps the output independent of the thread's culture. Each
            // descriptor is wrapped in double quotes and separated by a comma, in the form
            // "server", "node".
            return string.Format(CultureInfo.InvariantCulture, "\"{0}\", \"{1}\"", ServerDescriptor, NodeDescriptor);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A new object that is a deep copy of this instance.</returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override object Clone()
        {
            // The result is always a new DANodeArguments, even when called on a derived instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="info"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// Thrown when the <paramref name="info"/> parameter does not contain a serialized value, or the value cannot be deserialized for another reasons.
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(SerializationException))]
        
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The check runs before base.GetObjectData, so a null info fails here with this
            // parameter name.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The base data is added before these values, and the same property names serve as
            // keys. The deserialization constructor reads them back by these names.
            info.AddValue(nameof(ServerDescriptor), ServerDescriptor);
            info.AddValue(nameof(NodeDescriptor), NodeDescriptor);
        }

        #region _DANodeArguments

        /// <summary>
        /// Gets the string representation (for debugging).
        /// </summary>
        /// <value>
        /// The string representation.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        string _DANodeArguments.DisplayString
        {
            // COM clients see the same text as ToString, in the invariant culture.
            get { return ToString(); }
        }

        /// <summary>
        /// Sets the state object to be associated with this object.
        /// </summary>
        /// <param name="state">The state object.</param>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        void _DANodeArguments.SetState(object state)
        {
            // This explicit interface member gives COM clients access to base.SetState, which the
            // interface cannot reach otherwise.
            base.SetState(state);
        }

        #endregion

        #region Equality

        /// <summary>
        /// Tests whether <paramref name="other" /> is structurally equal to this one.
        /// </summary>
        /// <param name="other">An instance to compare with this object.</param>
        /// <returns>
        ///   <see langword="true" /> if the <paramref name="other"/> parameter is structurally equal to this instance;
        ///   <see langword="false" /> otherwise.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] DANodeArguments other)
        {
            // Equals(object) passes only non-null values of the exact same type. The check matters
            // only for direct calls from derived classes.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

            // The base fields are compared first, so instances that differ in base state are
            // unequal whatever their descriptors.
            if (!base.Equals(other))
            {
                return false;
            }

            // Casting to object makes this the virtual Equals of the descriptor type, not an
            // operator or an overload chosen at compile time.
            if (!((object) ServerDescriptor).Equals((object) other.ServerDescriptor))
            {
                return false;
            }
            // Same comparison as for the server descriptor. All three checks must pass for the
            // method to return true.
            if (!((object) NodeDescriptor).Equals((object) other.NodeDescriptor))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Converts the element at the reader to its Object representation.
        /// </summary>
        /// <param name="reader">An XML reader positioned at the element that represents the Object.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="reader"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when an invalid element (not conforming to the schema)
        /// is found while processing the XML element.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Thrown when there is error in deserializing a value into an enum type.
        /// </exception>
        /// <exception cref="XmlException">
        /// Thrown when an error was encountered during processing the XML element.
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The reader is validated before the base reads its elements, so the position never
            // moves on failure.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(reader, nameof(reader));

            // Preconditions checked, just go

            base.ReadXmlElement(reader);
            // The elements are read in the same order WriteXmlElement writes them, after the base
            // elements, because the reader moves forward only. The assignment goes through the
            // property setter, so a null result is rejected.
            ServerDescriptor = global::BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension.DeserializeWithDefault(reader, nameof(ServerDescriptor), XmlNs, DefaultServerDescriptor);
            // The default passed here must be the same one WriteXmlElement uses. Otherwise a value
            // written as default would load as something else.
            NodeDescriptor = global::BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension.DeserializeWithDefault(reader, nameof(NodeDescriptor), XmlNs, DefaultNodeDescriptor);
        }

        /// <summary>
        /// Serialize this instance to its XML representation.
        /// </summary>
        /// <param name="writer">An XML writer into which this object is serialized.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="writer"/> parameter is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Thrown when there is error in deserializing a value into an enum type.
        /// </exception>
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The writer is validated before anything is written, so no partial element is
            // produced.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(writer, nameof(writer));

            // Preconditions checked, just go

            base.WriteXmlElement(writer);
            // The writer gets the current value together with its default, and the reader gets the
            // same default. Keep the default pairs in both methods identical.
            global::BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension.SerializeWithDefault(writer, nameof(ServerDescriptor), XmlNs, ServerDescriptor, DefaultServerDescriptor);
            global::BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension.SerializeWithDefault(writer, nameof(NodeDescriptor), XmlNs, NodeDescriptor, DefaultNodeDescriptor);
        }
        /// <summary>
        /// Gets the XML namespace for static parts of this object
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return global::BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace<DANodeArguments>(this); }
        }
        #endregion

        #region Cloning functionality

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>
        /// A new instance that represents a deep copy of this instance.
        /// </returns>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        [NotNull]
        private DANodeArguments DeepClone()
        {
            // The copy constructor does the actual copying, so Clone inherits its behavior.
            return new DANodeArguments(this);
        }

        #endregion

        #region Construction functionality

        /// <summary>
        /// Constructs this instance. Performs initialization from default values, overriding any deserialized values.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        private void Construct()
        {
            // This runs after the base constructor has finished. It assigns defaults through the
            // setters, which keeps both fields non-null for the constructors that take no
            // descriptors.
            ResetServerDescriptor();
            ResetNodeDescriptor();
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Checks consistency of the internal object state.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region ShouldSerialize and Reset functionality for properties

        /// <summary>
        /// Resets the <see cref="ServerDescriptor"/> property to its default value.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        private void ResetServerDescriptor()
        {
            // The value is assigned through the property, so the setter's null check also covers
            // the default.
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        private bool ShouldSerializeServerDescriptor()
        {
            // DefaultServerDescriptor is a fresh instance on each call, so this result depends on
            // how ServerDescriptor defines !=.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        /// <summary>
        /// Resets the <see cref="NodeDescriptor"/> property to its default value.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        private void ResetNodeDescriptor()
        {
            // Assigned through the property, like ResetServerDescriptor.
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Determines whether to serialize the value of the <see cref="NodeDescriptor"/> property.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsNothing]
        private bool ShouldSerializeNodeDescriptor()
        {
            // The comparison goes through DANodeDescriptor's != against DANodeDescriptor.Null.
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        #endregion

        #region Explicitly implemented methods

        /// <summary>
        /// Explicitly implemented so that COM clients, which reach the object only through the
        /// interface, can get the runtime type.
        /// </summary>
        Type _DANodeArguments.GetType()
        {
            return this.GetType();
        }

        #endregion

    }
}
