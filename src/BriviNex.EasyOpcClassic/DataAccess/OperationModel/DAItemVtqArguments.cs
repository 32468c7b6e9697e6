using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments
    /// to some operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAItemVtqArguments))]
    [CLSCompliant(true), ComVisible(true)]
    [Description("Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments  to some operation.")]
    [Designable]
    [DisplayName("OPC-DA Item VTQ Arguments")]
    [KnownType(typeof(DAVtq))]
    [MembersFrom(typeof(_DAItemArguments))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemVtqArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Guid("D31DCB89-EF2E-4E3C-85A3-0B813A5DCB10")]
    public class DAItemVtqArguments : DAItemArguments, _DAItemVtqArguments
    {
        /// <summary>
        /// Instance constructor.
        /// </summary>
        [ThrowsNothing]
        public DAItemVtqArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultVtq, null)
        {
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">Parameter <paramref name="serverDescriptor"/>.</param>
        /// <param name="itemDescriptor">Parameter <paramref name="itemDescriptor"/>.</param>
        /// <param name="vtq">Parameter <paramref name="vtq"/>.</param>
        /// <param name="state">Parameter <paramref name="state"/>.</param>
        /// <exception cref="ArgumentException">A validation of value of a parameter, or some combination of parameter values, has failed.</exception>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="serverDescriptor"/> or <paramref name="itemDescriptor"/>
        /// or <paramref name="vtq"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq vtq, [CanBeNull] object state)
            : base(serverDescriptor.PassThroughNonNull("serverDescriptor"),
                itemDescriptor.PassThroughNonNull("itemDescriptor"), state)
        {
            // Null is checked before the virtual ValidateVtq call, so an override always receives
            // a non-null DAVtq.
            Always.RequiresNotNull(vtq, "vtq");

            // This virtual call runs in a constructor, so a derived override executes before the
            // derived constructor body. It must not rely on state that the derived constructor
            // sets.
            ValidateVtq(vtq);

            // The field is assigned directly rather than through the Vtq setter, because the value
            // was validated just above.
            _vtq = vtq;
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="itemDescriptor">The item descriptor.</param>
        /// <param name="vtq">The vtq.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAVtq vtq)
            : this(serverDescriptor.PassThroughNonNull("serverDescriptor"),
                itemDescriptor.PassThroughNonNull("itemDescriptor"),
                vtq.PassThroughNonNull("vtq"), null)
        {
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="machineName">Parameter <paramref name="machineName"/>.</param>
        /// <param name="serverClass">Parameter <paramref name="serverClass"/>.</param>
        /// <param name="itemId">Parameter <paramref name="itemId"/>.</param>
        /// <param name="dataType">Parameter <paramref name="dataType"/>.</param>
        /// <param name="value">Parameter <paramref name="value"/>.</param>
        /// <param name="timestamp">Parameter <paramref name="timestamp"/>.</param>
        /// <param name="quality">Parameter <paramref name="quality"/>.</param>
        /// <param name="state">Parameter <paramref name="state"/>.</param>
        /// <exception cref="ArgumentException">A validation of value of a parameter, or some combination of parameter values, has failed.</exception>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="machineName"/> or <paramref name="serverClass"/>
        /// or <paramref name="itemId"/> or <paramref name="quality"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName.PassThroughNonNull("machineName"), serverClass.PassThroughNonNull("serverClass")),
                new DAItemDescriptor(itemId.PassThroughNonNull("itemId"), dataType.PassThroughNonNull("dataType")),
                new DAVtq(value, timestamp, quality.PassThroughNonNull("quality")), state)
        {
            // These checks run only after the chained constructor has finished, so the descriptor
            // and DAVtq objects are already built before a bad data type or timestamp is rejected.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateTime(timestamp, "timestamp");
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="machineName">The machine name.</param>
        /// <param name="serverClass">The server class.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="value">The value.</param>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="quality">The quality.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
            : this(machineName.PassThroughNonNull("machineName"), serverClass.PassThroughNonNull("serverClass"),
                itemId.PassThroughNonNull("itemId"), (VarType)VarTypes.Empty,
                value, timestamp, quality.PassThroughNonNull("quality"), null)
        {
            // The data type is fixed to VarTypes.Empty here, and the timestamp is checked after
            // the chained constructor returns.
            DAUtilities.ValidateTime(timestamp, "timestamp");
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="args"><b>DAItemArguments</b> object to be cloned.</param>
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] DAItemArguments args)
            : this(new ServerDescriptor(args.PassThroughNonNull("args").ServerDescriptor),
                new DAItemDescriptor(args.PassThroughNonNull("args").ItemDescriptor), DAVtq.Null, args.PassThroughNonNull("args").State)
        {
        }

        /// <summary>
        /// Instance constructor, cloning constructor.
        /// </summary>
        /// <param name="args"><b>DAItemVtqArguments</b> object to be cloned.</param>
        [Throws(typeof(ArgumentNullException))]
        public DAItemVtqArguments([NotNull] DAItemVtqArguments args)
            : base(args.PassThroughNonNull("args"))
        {
            // The setter validates the value, and a new DAVtq is built from the source, so the
            // clone and the source hold separate DAVtq instances.
            Vtq = new DAVtq(args.Vtq);
        }


        /// <summary>
        /// Instance constructor for deserialization.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to be used.</param>
        /// <param name="context"><see cref="StreamingContext"/> to be used.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="info"/> is a <see langword="null"/>
        /// reference (<see langword="Nothing"/> in Visual Basic).</exception>
        /// <exception cref="SerializationException">Derived classes only:
        /// The class name is an empty string ("") or a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic) or <see cref="SerializationInfo.GetValue"/>
        /// failed to retrieve a class member.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected DAItemVtqArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull("info"), context)
        {
            // The key "Vtq" must match the name written in GetObjectData. The setter then rejects
            // a null or invalid value, as it does for any other assignment.
            Vtq = info.GetObjectNotNull<DAVtq>("Vtq");
        }

        [NotNull]
        [ThrowsNothing]
        private DAItemVtqArguments DeepClone()
        {
            // This uses the copy constructor of this class, so the result is always exactly a
            // DAItemVtqArguments, even when called on a derived instance.
            return new DAItemVtqArguments(this);
        }

        /// <summary>
        /// Gets a default value for the <see cref="Vtq"/> property.
        /// </summary>
        /// <remarks>
        /// The default is a <see langword="null"/> DAVtq, which has the value of <see langword="null"/>, <see cref="DAFileTime.Null"/> timestamp
        /// and <see cref="DAQualities.Bad"/> quality.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAVtq DefaultVtq
        {
            [ThrowsNothing]
            get { return DAVtq.Null; }
        }

        /// <summary>
        /// Equality comparison operator.
        /// </summary>
        /// <param name="args1"><b>DAItemVtqArguments</b> object on the left-hand side of the operator.</param>
        /// <param name="args2"><b>DAItemVtqArguments</b> object on the right-hand side of the operator.</param>
        /// <returns>
        /// This operator returns <b>true</b> if the two objects are equal, <b>false</b> otherwise.
        /// <para><b>Notes for Callers</b></para>
        /// Since <b>DAItemVtqArguments</b> is a class, and not a structure, it can be <see langword="null"/>.
        /// Therefore the the test for <see langword="null"/> must be done carefully, as in not writing "args.Equals(null)"
        /// but rather "(args != null) &amp;&amp; args.Equals(other)".
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAItemVtqArguments? args1, [CanBeNull] DAItemVtqArguments? args2)
        {
            // return true: when both are null, or same object?
            if (object.ReferenceEquals(args1, args2))
                return true;

            // return false: when only one is null?
            if ((args1 is null) || (args2 is null))
                return false;

            // return true/false: make object-specific comparison
            return args1.Equals(args2);
        }

        /// <summary>
        /// Inequality comparison operator.
        /// </summary>
        /// <param name="args1"><b>DAItemVtqArguments</b> object on the left-hand side of the operator.</param>
        /// <param name="args2"><b>DAItemVtqArguments</b> object on the right-hand side of the operator.</param>
        /// <returns>
        /// This operator returns <b>true</b> if the two objects are unequal, <b>false</b> otherwise.
        /// <para><b>Notes for Callers</b></para>
        /// Since <b>DAItemVtqArguments</b> is a class, and not a structure, it can be <see langword="null"/>.
        /// Therefore the the test for <see langword="null"/> must be done carefully, as in not writing "args.Equals(null)"
        /// but rather "(args != null) &amp;&amp; args.Equals(other)".
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAItemVtqArguments? args1, [CanBeNull] DAItemVtqArguments? args2)
        {
            // This is defined through == so the two operators can never disagree.
            return !(args1 == args2);
        }


        /// <summary>
        /// Gets or sets a <see cref="DAVtq"/> (value, timestamp and quality) that is an argument to the operation.
        /// </summary>
        [DataMember]
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is an argument to the operation.")]
        [DisplayName("VTQ")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public DAVtq Vtq
        {
            [ThrowsNothing]
            get { return _vtq; }
            [Throws(typeof(ArgumentException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here before the virtual ValidateVtq sees the value.
                Always.RequiresNotNull(value, "value");

                ValidateVtq(value);
                _vtq = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAVtq _vtq;

        #region ComTypes._DAItemVtqArguments Interface

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAItemVtqArguments.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        [ThrowsNothing]
        void _DAItemVtqArguments.SetState(object state)
        {
            // This exposes the base SetState through the COM interface.
            base.SetState(state);
        }

        /// <summary>
        /// This is the explicit COM interface member, forwarding to the runtime type of the object.
        /// </summary>
        System.Type _DAItemVtqArguments.GetType()
        {
            return base.GetType();
        }

        #endregion

        /// <summary>
        /// Validates the <see cref="Vtq"/> property.
        /// </summary>
        /// <param name="vtq">The value.</param>
        [Throws(typeof(ArgumentException))]
        protected virtual void ValidateVtq([NotNull] DAVtq vtq)
        {
            // The base rule is only non-null. Derived classes override this to add checks, and the
            // constructors and the Vtq setter all pass their value through it.
            Always.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="other"><b>DAItemVtqArguments</b> to compare to.</param>
        /// <returns>
        /// Returns <b>true</b> if this object is the same as <paramref name="other"/>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] DAItemVtqArguments other)
        {
            // A null argument throws here. The public Equals(object) screens out null before
            // reaching this.
            Always.RequiresNotNull(other, "other");

            // The base part and the Vtq must both match for the objects to be equal.
            return base.Equals(other) && other.Vtq == Vtq;
        }


        /// <summary>
        /// Reads XML element.
        /// </summary>
        /// <param name="reader">XML reader to read from.</param>
        /// <exception cref="ArgumentException">A validation of value of a parameter, or some combination of parameter values, has failed.</exception>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="reader"/> is a <see langword="null"/>
        /// reference (<see langword="Nothing"/> in Visual Basic).</exception>
        /// <exception cref="InvalidOperationException">Some part of the particular data structures has been violated.</exception>
        /// <exception cref="XmlException">An XML parsing error was detected.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The reader is checked before the base class consumes its elements.
            Always.RequiresNotNull(reader, "reader");

            // The base elements come first, so the Vtq element must follow them in the same order
            // that WriteXmlElement produces.
            base.ReadXmlElement(reader);
            // The element name and namespace must match WriteXmlElement. The same DefaultVtq is
            // supplied on both sides, so a missing element reads back as the default.
            Vtq = reader.DeserializeWithDefault<DAVtq>("Vtq", XmlNs, DefaultVtq);
        }

        /// <summary>
        /// Writes XML element(s).
        /// </summary>
        /// <param name="writer">XML writer to write to.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="writer"/> is a <see langword="null"/>
        /// reference (<see langword="Nothing"/> in Visual Basic).</exception>
        /// <exception cref="InvalidOperationException">Some part of the particular data structures has been violated.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The writer is checked before any base output is produced.
            Always.RequiresNotNull(writer, "writer");

            // The base elements are written first, matching the read order in ReadXmlElement.
            base.WriteXmlElement(writer);
            // DefaultVtq here must stay the same as the default used by ReadXmlElement, or a round
            // trip may change the value.
            writer.SerializeWithDefault("Vtq", XmlNs, Vtq, DefaultVtq);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace is taken from the data contract of this object, so reading and writing
            // always use the same namespace.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        /// <summary>
        /// This is found by name rather than called directly, which is why it is marked as
        /// implicitly used.
        /// </summary>
        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Reset and ShouldSerialize methods named after a property are found by name by the
        /// component model designer. Renaming the property requires renaming both methods.
        /// </summary>
        [ThrowsNothing]
        private void ResetVtq()
        {
            // This goes through the setter, so the default is also validated.
            Vtq = DefaultVtq;
        }

        /// <summary>
        /// The designer persists Vtq only when it differs from the default.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeVtq()
        {
            return Vtq != DefaultVtq;
        }
#pragma warning restore IDE1006 // Naming Styles

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The info is checked before the base class writes its members.
            Always.RequiresNotNull(info, "info");

            // The base members are added first, and the deserialization constructor reads them
            // back in its own base call.
            base.GetObjectData(info, context);
            // The key must match the name read in the deserialization constructor.
            info.AddValue("Vtq", Vtq);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns>
        /// A clone of the object.
        /// <para><b>Notes to Inheritors</b></para>
        /// Note that many implementations start with <c>result = base.Clone()</c>, which invokes potentially several
        /// constructors in the chain, and dynamically new object of the inheritor's class is created for the result.
        /// This is OK in most case. However, if you would like the <see cref="ICloneable.Clone">Clone</see> override
        /// to always return an object of particular type, implement the method as e.g. <c>result = </c>(see example below).
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Prefer invariant, non-virtual method so that clone works even if called from Inherited.
            return DeepClone();
        }
        #endregion

        #region Object Member Overrides

        /// <summary>
        /// Determines whether the specified object is the same type as, and has the same value as, this object.
        /// </summary>
        /// <param name="obj">The object to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the objects are the same; otherwise, <b>false</b>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // This is an exact type check, so a derived instance never equals a base instance, and
            // comparison stays symmetric.
            if (obj is null || GetType() != obj.GetType())
                return false;
            // The cast cannot fail, because the runtime types were just compared.
            var other = (DAItemVtqArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type; suitable for use in hashing algorithms
        /// and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The base hash is combined with the Vtq hash by XOR. Equal objects give equal hashes
            // as long as the base hash and the DAVtq hash agree with their own equality.
            return base.GetHashCode()
                ^ Vtq.GetHashCode();
        }

        #endregion
    }
}
