using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [CLSCompliant(true)]
    [Guid("9942854B-9730-4367-85F8-FA53300A4216")]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
    [DisplayName("OPC-DA Item Group Arguments")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemGroupArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAItemGroupArguments))]
    [KnownType(typeof(DAGroupParameters))]
    [MembersFrom(typeof(_DAItemArguments))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class DAItemGroupArguments : DAItemArguments, _DAItemGroupArguments
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAGroupParameters _groupParameters;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        [ThrowsNothing]
        public DAItemGroupArguments() :
            this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with the specified server and item descriptors,
        /// OPC group parameters, and user data.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="itemDescriptor">The item descriptor.</param>
        /// <param name="groupParameters">The OPC group parameters.</param>
        /// <param name="state">The user data object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="serverDescriptor"/> or <paramref name="itemDescriptor"/> or <paramref name="groupParameters"/> argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public DAItemGroupArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] object state) :
            base(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), state)
        {
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            // The null check above runs after the base constructor has already checked the server
            // and item descriptors, so a null groupParameters is reported only when both
            // descriptors are non-null.
            GroupParameters = groupParameters;
        }

        /// <summary>
        /// Initializes a new instance of the class, with
        /// the machine name and server class as parameters of the OPC server object,
        /// and the specified item ID, data type, requested update rate, percent deadband,
        /// and user data.
        /// </summary>
        /// <param name="machineName">Network name of the OPC server machine. Use <c>""</c> for local machine.</param>
        /// <param name="serverClass">Server class of the OPC server.</param>
        /// <param name="itemId">The item ID in the associated OPC server.</param>
        /// <param name="dataType">
        /// The required .NET data type of the data value encapsulated by this OPC item, using COM representation compatible with .NET;
        /// <see cref="VarEnum.VT_EMPTY"/> in case
        /// no specific data type is requested, and the data value should be encapsulated in the object with data type
        /// native to the server.
        /// </param>
        /// <param name="requestedUpdateRate">The requested shortest update rate, in milliseconds. Zero means "as fast as possible".</param>
        /// <param name="percentDeadband">The percent deadband, on a scale from 0.0 to 100.0.</param>
        /// <param name="state">The user data object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="machineName"/> or <paramref name="serverClass"/> or <paramref name="itemId"/> or <paramref name="dataType"/> argument is <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The <paramref name="requestedUpdateRate"/> argument is less than <c>0</c>,
        /// or the <paramref name="percentDeadband"/> argument is is less than <c>0.0</c> or greater than <c>100.0</c>.
        /// </exception>
        /// <exception cref="ArgumentException">The <paramref name="dataType"/> is not ready to be transported over COM.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentException))]
        public DAItemGroupArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
            [ValueLimits(0f, 100f)] float percentDeadband,
            [CanBeNull] object state) :
            this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
                    Always.PassThroughNonNull(serverClass, nameof(serverClass))),
                new DAItemDescriptor(Always.PassThroughNonNull(itemId, nameof(itemId)),
                    Always.PassThroughNonNull(dataType, nameof(dataType))),
                new DAGroupParameters(requestedUpdateRate, percentDeadband),
                state)
        {
            // Validation runs only after the chained constructor has built the descriptors and
            // DAGroupParameters from these same values, so any exception those constructors throw
            // surfaces before these checks.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
        }

        /// <summary>
        /// Initializes a new instance of the class, with
        /// the machine name and server class as parameters of the OPC server object,
        /// and the specified item ID, data type, requested update rate,
        /// and user data.
        /// </summary>
        /// <param name="machineName">Network name of the OPC server machine. Use <c>""</c> for local machine.</param>
        /// <param name="serverClass">Server class of the OPC server.</param>
        /// <param name="itemId">The item ID in the associated OPC server.</param>
        /// <param name="dataType">
        /// The required .NET data type of the data value encapsulated by this OPC item, using COM representation compatible with .NET;
        /// <see cref="VarEnum.VT_EMPTY"/> in case
        /// no specific data type is requested, and the data value should be encapsulated in the object with data type
        /// native to the server.
        /// </param>
        /// <param name="requestedUpdateRate">The requested shortest update rate, in milliseconds. Zero means "as fast as possible".</param>
        /// <param name="state">The user data object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="machineName"/> or <paramref name="serverClass"/> or <paramref name="itemId"/> or <paramref name="dataType"/> argument is <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="requestedUpdateRate"/> argument is less than <c>0</c>.</exception>
        /// <exception cref="ArgumentException">The <paramref name="dataType"/> is not ready to be transported over COM.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentException))]
        public DAItemGroupArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
            [CanBeNull] object state) :
            this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(dataType, nameof(dataType)),
                requestedUpdateRate, 0f, state)
        {
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        }

        /// <summary>
        /// Initializes a new instance of the class, with
        /// the machine name and server class as parameters of the OPC server object,
        /// and the specified item ID, requested update rate,
        /// and user data.
        /// </summary>
        /// <param name="machineName">Network name of the OPC server machine. Use <c>""</c> for local machine.</param>
        /// <param name="serverClass">Server class of the OPC server.</param>
        /// <param name="itemId">The item ID in the associated OPC server.</param>
        /// <param name="requestedUpdateRate">The requested shortest update rate, in milliseconds. Zero means "as fast as possible".</param>
        /// <param name="state">The user data object.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="machineName"/> or <paramref name="serverClass"/> or <paramref name="itemId"/> argument is <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The <paramref name="requestedUpdateRate"/> argument is less than <c>0</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAItemGroupArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int requestedUpdateRate,
            [CanBeNull] object state) :
            this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                VarTypes.Empty,
                requestedUpdateRate, state)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        }

        /// <summary>
        /// Initializes a new instance of the class from an instance of <see cref="DAItemArguments"/>.
        /// </summary>
        /// <param name="itemArguments">The item arguments.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="itemArguments"/> argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public DAItemGroupArguments([NotNull] DAItemArguments itemArguments) :
            this(new ServerDescriptor(Always.PassThroughNonNull(itemArguments, nameof(itemArguments)).ServerDescriptor),
                new DAItemDescriptor(Always.PassThroughNonNull(itemArguments, nameof(itemArguments)).ItemDescriptor),
                DAGroupParameters.Default, Always.PassThroughNonNull(itemArguments, nameof(itemArguments)).State)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class from an instance of <see cref="DAItemArguments"/>, with
        /// the specified group parameters.
        /// </summary>
        /// <param name="itemArguments">The item arguments.</param>
        /// <param name="groupParameters">The OPC group parameters.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="itemArguments"/> or <paramref name="groupParameters"/> argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public DAItemGroupArguments([NotNull] DAItemArguments itemArguments, [NotNull] DAGroupParameters groupParameters) :
            base(Always.PassThroughNonNull(itemArguments, nameof(itemArguments)))
        {
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            // Unlike the copy constructor, this overload keeps the caller's groupParameters
            // reference as is, so the new instance and the caller share that object.
            _groupParameters = groupParameters;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="itemGroupArguments">The instance of <see cref="DAItemGroupArguments"/> from which to create a copy.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="itemGroupArguments"/> argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public DAItemGroupArguments([NotNull] DAItemGroupArguments itemGroupArguments) :
            base(Always.PassThroughNonNull(itemGroupArguments, nameof(itemGroupArguments)))
        {
            // The copy constructor gives the copy its own DAGroupParameters instance, so changing
            // the copy's group settings leaves the source untouched; Clone relies on this for its
            // deep copy.
            GroupParameters = new DAGroupParameters(itemGroupArguments.GroupParameters);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> argument is <c>null</c>.</exception>
        /// <exception cref="SerializationException">There was a problem with deserialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected DAItemGroupArguments([NotNull] SerializationInfo info, StreamingContext context) :
            base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads back under the same key that GetObjectData writes; GetObjectNotNull keeps the
            // non-null rule of the field when the stream is deserialized.
            GroupParameters = info.GetObjectNotNull<DAGroupParameters>("GroupParameters");
        }

        /// <summary>
        /// Returns whether two instances of <see cref="DAItemGroupArguments"/> are equal.
        /// </summary>
        /// <param name="left">Left-hand side argument of the operator.</param>
        /// <param name="right">Right-hand side argument of the operator.</param>
        /// <returns>
        /// <para><c>true</c> if left-hand side argument is equal to right-hand side argument,</para>
        /// <para><c>false</c> otherwise.</para>
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // The casts to object make these plain reference comparisons; using == on the typed
            // operands here would call this operator again and recurse without end.
            if ((object)left == null || (object)right == null)
            {
                return false;
            }
            return left.Equals(right);
        }

        /// <summary>
        /// Returns whether two instances of <see cref="DAItemGroupArguments"/> are not equal.
        /// </summary>
        /// <param name="left">Left-hand side argument of the operator.</param>
        /// <param name="right">Right-hand side argument of the operator.</param>
        /// <returns>
        /// <para><c>true</c> if left-hand side argument is not equal to right-hand side argument,</para>
        /// <para><c>false</c> otherwise.</para>
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            // Defined through ==, so the null and reference rules of == also hold here and the two
            // operators never disagree.
            return !(left == right);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        public static DAGroupParameters DefaultGroupParameters
        {
            [ThrowsNothing]
            get { return DAGroupParameters.Default; }
        }

        /// <summary>
        /// OPC group parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">An assignment with a <c>null</c> reference is attempted.</exception>
        [DataMember]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [DisplayName("Group Parameters")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DAGroupParameters))]
        public DAGroupParameters GroupParameters
        {
            [ThrowsNothing]
            get { return _groupParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _groupParameters = value;
            }
        }

        /// <summary>
        /// Returns a value indicating whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// <para><c>true</c> if <paramref name="obj"/> equals the type and value of this instance,</para>
        /// <para><c>false</c> otherwise.</para>
        /// </returns>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            // Compares the exact runtime types, so a derived instance never equals a base instance
            // even when every field matches; this keeps Equals symmetric across the hierarchy.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            var other = (DAItemGroupArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // XOR of the base hash and the group parameters hash; equal instances get equal hashes
            // because Equals compares the same parts.
            return base.GetHashCode()
                ^ GroupParameters.GetHashCode()
                ;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="DAItemGroupArguments"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="DAItemGroupArguments"/>.</returns>
        [ThrowsNothing]
        public override string ToString()
        {
            return $"{base.ToString()}, {GroupParameters}";
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns>The clone.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone and the copy constructor share one path, so a clone also gets its own group
            // parameters object.
            return DeepClone();
        }

        /// <summary>
        /// Overrides <see cref="DAItemArguments.GetObjectData"/>,
        /// implementing the <see cref="ISerializable.GetObjectData"/> interface.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> argument is <c>null</c>.</exception>
        /// <exception cref="SerializationException">There was a problem with serialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key "GroupParameters" must match the one the deserialization constructor reads,
            // or deserialization fails.
            info.AddValue("GroupParameters", GroupParameters);
        }

        // _DAItemGroupArguments

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAItemGroupArguments.DisplayString
        {
            // COM clients see the same text as ToString.
            get { return ToString(); }
        }

        [ThrowsNothing]
        void _DAItemGroupArguments.SetState(object state)
        {
            // This only forwards to the base SetState so COM clients can reach it through the
            // default interface.
            base.SetState(state);
        }

        /// <summary>
        /// Returns whether the object is equal to another one of the same type.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>
        /// <para><c>true</c> if the two objects are equal,</para>
        /// <para><c>false</c> otherwise</para>
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] DAItemGroupArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Group parameters are compared with ==, so this equality depends on how
            // DAGroupParameters defines that operator.
            return base.Equals(other)
                && other.GroupParameters == GroupParameters
                ;
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The base elements are read first and this one after, in the same order
            // WriteXmlElement writes them; changing one order without the other breaks
            // round-tripping.
            base.ReadXmlElement(reader);
            // A missing GroupParameters element falls back to DefaultGroupParameters, matching
            // WriteXmlElement, which leaves out the default value.
            GroupParameters = reader.DeserializeWithDefault<DAGroupParameters>(
                "GroupParameters", XmlNs, DefaultGroupParameters);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // SerializeWithDefault is given the default value, so ReadXmlElement has to supply
            // that same default when the element is absent.
            writer.SerializeWithDefault(
                "GroupParameters", XmlNs, GroupParameters, DefaultGroupParameters);
        }

        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        private void ResetGroupParameters()
        {
            // The designer calls this to reset the property; it assigns the shared default
            // instance rather than a copy.
            GroupParameters = DefaultGroupParameters;
        }

        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        private bool ShouldSerializeGroupParameters()
        {
            // The designer uses this to decide whether GroupParameters differs from its default
            // and needs saving; it compares with ==, so the DAGroupParameters equality decides.
            return GroupParameters != DefaultGroupParameters;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The XML namespace comes from this instance's data contract, so reading and writing
            // use the same namespace.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        [ThrowsNothing]
        private DAItemGroupArguments DeepClone()
        {
            return new DAItemGroupArguments(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        Type _DAItemGroupArguments.GetType()
        {
            // Gives COM callers the runtime type through the interface, since the explicit
            // implementation hides object.GetType there.
            return base.GetType();
        }
    }
}
