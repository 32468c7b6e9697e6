#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel.Formatting;

#endregion

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds result of a Read operation,
    ///  i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.
    /// </summary>
    [Serializable]
    [Description("Holds result of a Read operation,"
        + " i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UAAttributeDataResult))]
    [Guid("111C8C94-4928-4A45-8127-CC73667A2428")]
    [ComVisible(true)]
    [BriviNex.BaseLib.Annotations.Designable]
    [CLSCompliant(true)]
    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAAttributeDataResultInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class UAAttributeDataResult : OperationResult, _UAAttributeDataResult
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor, creating an empty UAAttributeDataResult object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult()
        {}

        /// <summary>
        /// Constructor, creating a UAAttributeDataResult object with an attribute data item
        ///  or an exception.
        /// </summary>
        /// <param name="state">State associated with the operation result.</param>
        /// <param name="exception">Exception associated with the operation.</param>
        /// <param name="errorCode">Error code associated with the operation.</param>
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // Specification asserts
            ContractUtils.RequiresNotNull(exception, "exception");

            // Contracts
            Contract.Requires(
                (exception == null) || (errorCode <= 0));
        }

        /// <summary>
        /// Constructor, creating a UAAttributeDataResult object with an attribute data item
        ///  or an exception.
        /// </summary>
        /// <param name="state">State associated with the operation result.</param>
        /// <param name="exception">Exception associated with the operation.</param>
        /// <param name="errorCode">Error code associated with the operation.</param>
        /// <param name="attributeData">Attribute data to be contained in the object.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult(
            [CanBeNull] object state, [CanBeNull] Exception exception, int errorCode,
            [CanBeNull] UAAttributeData attributeData)
            : base(state, exception, errorCode)
        {
            // Specification asserts
            Contract.Requires((exception == null) || (errorCode <= 0));
            // Together with the line above: an exception implies a non-positive code and no
            // exception implies a non-negative code, so only zero fits both cases.
            Contract.Requires((exception != null) || (errorCode >= 0));

            // Stored as given, not copied; the caller's object is shared with this result. Deep
            // copies are made only by the copy constructor.
            _attributeData = attributeData;
        }

        /// <summary>
        /// Constructor, creating a UAAttributeDataResult object with attribute data.
        /// </summary>
        /// <param name="state">State associated with the operation result.</param>
        /// <param name="attributeData">Attribute data to be contained in the object.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] UAAttributeData attributeData)
            : base(state)
        {
            // Specification asserts
            ContractUtils.RequiresNotNull(attributeData, "attributeData");

            // Null is rejected above, so results built this way always carry data; the
            // exception-only constructor leaves this field null.
            _attributeData = attributeData;
        }

        /// <remarks>
        /// This is a "copy constructor".
        /// </remarks>
        [ContractVerification(false)] // Contract analysis cannot cope with anything that calls ...Checked() methods
        internal UAAttributeDataResult([NotNull] UAAttributeDataResult attributeDataResult)
            : this(
                attributeDataResult.State, attributeDataResult.Exception, attributeDataResult.ErrorCode,
                (attributeDataResult.AttributeData == null)
                    ? null
                    : new UAAttributeData(attributeDataResult.AttributeData))
        {
            // Specification asserts
            ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
        }

        // Used where a read may fail or succeed; exactly one of exception and attribute data is
        // expected, but neither is enforced here.
        [NotNull]
        internal static UAAttributeDataResult Create(
            [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData, [CanBeNull] object state = null)
        {
            // Contract Ensures
            ContractUtils.EnsuresNotNullResult<UAAttributeDataResult>();

            // Always passes S_OK as error code; the constructor's contracts therefore require that
            // a non-null exception pairs with a code at or below zero, which holds only if S_OK is
            // zero.
            return new UAAttributeDataResult(state, exception, Constants.S_OK, attributeData);
        }

        /// Deserialization constructor
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeDataResult(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Specification asserts
            ContractUtils.RequiresNotNull(info, "info");

            // Key "AttributeData" must match the name written in GetObjectData; a null value is
            // stored and restored as null.
            _attributeData = (UAAttributeData)info.GetValue("AttributeData", typeof(UAAttributeData));
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Equality operator for the UAAttributeDataResult type.
        /// </summary>
        /// <param name="left">The first of the two values to compare.</param>
        /// <param name="right">The second of the two values to compare.</param>
        public static bool operator ==([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right)
        {
            // Static object.Equals handles null on either side and reference identity before
            // reaching the virtual Equals, so neither operand may be null-checked here.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator for the UAAttributeDataResult type.
        /// </summary>
        /// <param name="left">The first of the two values to compare.</param>
        /// <param name="right">The second of the two values to compare.</param>
        public static bool operator !=([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right)
        {
            // Defined as the exact negation of the equality operator so the two can never
            // disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Invariants

        // Runs under Code Contracts only; it guards the shared formatter that the Formatter
        // property returns.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The formatter is static and readonly, created once at type load, so this holds for
            // every instance.
            Contract.Invariant(AttributeDataResultFormatter != null);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Attribute data: the value of an attribute, together with status code and timestamps.
        /// </summary>
        [DefaultValue(null)]
        [ValidValues(typeof (UAAttributeData))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
        [PropertyBehavior(true)]
        public UAAttributeData AttributeData
        {
            // Marked pure so contract checks and analyzers may call the getter in conditions
            // without side effects.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _attributeData; }
            // Private setter exists for XML deserialization, which assigns the property after
            // construction.
            private set { _attributeData = value; }
        }

        /// <summary>
        /// Status information.
        /// </summary>
        [DefaultValue(StatusInfo.Normal)]
        [Description("Status information.")]
        [XmlIgnore]
        public StatusInfo StatusInfo
        {
            // Pure: the value is computed from Exception and AttributeData on every call and is
            // not stored, which is why it is excluded from XML.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // An exception takes precedence over attribute data, so a failed read reports
                // Error status regardless of any data it carries.
                if (Exception != null) return StatusInfo.Error;
                // A result with neither exception nor data (the default constructor) also reports
                // Normal rather than throwing.
                if (AttributeData == null)
                    return StatusInfo.Normal;
                // Only a successful read with data exposes the server-supplied status; changing
                // this order would make failed results report stale data status.
                return AttributeData.StatusCode.StatusInfo;
            }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Creates a deep copy of the UAAttributeDataResult object.
        /// </summary>
        /// <returns>Deep copy of the UAAttributeDataResult object.</returns>
        public override object Clone()
        {
            // Returns the private typed deep copy boxed as object to satisfy the base Clone
            // signature.
            return DeepClone();
        }

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface and returns the data needed to serialize the
        ///  <see cref="UAAttributeDataResult"/> object.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object that holds the serialized data associated with
        ///  the <see cref="UAAttributeDataResult"/> object.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Specification asserts
            NoContract.RequiresNotNull(info, "info");

            // Call base class
            base.GetObjectData(info, context);

            // Add all members
            info.AddValue("AttributeData", AttributeData);
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Indicates whether the current <see cref="UAAttributeDataResult"/> instance is equal to the specified
        ///  <see cref="System.Object"/> instance.
        /// </summary>
        /// <param name="obj">Another object to compare.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type match, not "is": a derived result never equals a base result even
            // with equal fields, which keeps Equals symmetric when a subclass adds members.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAAttributeDataResult) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data
        ///  structures like a hash table.
        /// </summary>
        public override int GetHashCode()
        {
            // Variant using result of base class:
            return (base.GetHashCode()*397) ^ (_attributeData?.GetHashCode() ?? 0) ^ 0;
        }

        #endregion

        #region Explicitly-Implemented Interface Members

        // _UAAttributeDataResult

        string _UAAttributeDataResult.DisplayString
        {
            // COM clients cannot call ToString directly, so the display text is exposed as a
            // property.
            get { return ToString(); }
        }

        // Lets COM clients attach state after construction, since COM cannot pass it through the
        // parameterized constructors.
        void _UAAttributeDataResult.SetState(object state)
        {
            // pass it to the base class
            base.SetState(state);
        }

        #endregion

        #region Internal and Protected Members

        // Display output (ToString and the COM DisplayString) is produced by the shared static
        // formatter, so formatting must stay stateless across instances.
        protected override OperationResultFormatter Formatter
        {
            get { return AttributeDataResultFormatter; }
        }

        /// <summary>
        /// Checks for value equality between two UAAttributeDataResult objects.
        /// </summary>
        /// <param name="other">The UAAttributeDataResult object to compare with the current object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributeDataResult other)
        {
            // Specification asserts
            ContractUtils.RequiresNotNull(other, "other");

            // Attribute data is compared by value through static Equals, so two null data fields
            // are equal and a null versus non-null pair is not.
            return base.Equals(other)
                && Equals(_attributeData, other._attributeData)
                && true;
        }

        /// <summary>
        /// Allows a derived class to add further verifications or processing of the attribute data.
        /// </summary>
        /// <remarks>
        /// You need to call the base method.
        /// </remarks>
        protected virtual void CheckAttributeData([CanBeNull] UAAttributeData attributeData)
        {
        }

        /// <summary>
        /// Reads the object contents from an XML element.
        /// </summary>
        /// <param name="reader">The XmlReader to read from.</param>
        /// <remarks>
        /// This method is not intended for the end users.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // call base
            base.ReadXmlElement(reader);

            // read all inner elements
            this.AttributeData = reader.DeserializeIfPresent<UAAttributeData>("AttributeData", XmlNs);
        }

        /// <summary>
        /// Writes the object contents to an XML element.
        /// </summary>
        /// <param name="writer">The XmlWriter to write to.</param>
        /// <remarks>
        /// This method is not intended for the end users.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // call base class
            base.WriteXmlElement(writer);

            // write all inner elements
            writer.SerializeIfNotNull("AttributeData", XmlNs, this.AttributeData);
        }

        #endregion

        #region Private Members

        // All inner XML elements of this type use the facility's default namespace, so reading and
        // writing must agree on it.
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Contract Ensures
                ContractUtils.EnsuresNotNullResult<string>();

                // Read and write both go through this property; changing it breaks reading XML
                // written earlier.
                return UAFacility.XmlNsDefault;
            }
        }

        // The new instance is returned to the caller, who owns it; nothing is left to dispose
        // here.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAAttributeDataResult DeepClone()
        {
            // Contract Ensures
            ContractUtils.EnsuresNotNullResult<UAAttributeDataResult>();

            // The copy constructor clones AttributeData but passes State and Exception by
            // reference, so the copy is deep only for the attribute data.
            return new UAAttributeDataResult(this);
        }

        #endregion

        // Shared by all instances; must be initialized before any instance formats itself, which
        // the static initializer guarantees.
        [NotNull]
        private static readonly UAAttributeDataResultFormatter AttributeDataResultFormatter =
            new UAAttributeDataResultFormatter();

        // Hidden in the debugger because AttributeData shows the same value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAAttributeData _attributeData;

        // Exposes the managed type through the COM interface; calls base.GetType so the runtime
        // type of derived classes is returned.
        System.Type _UAAttributeDataResult.GetType()
        {
            return base.GetType();
        }
    }
}
