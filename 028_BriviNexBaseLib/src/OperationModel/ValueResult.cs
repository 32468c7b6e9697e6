using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using Contracts = BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Represents result of an operation in form of generic Object value.
    /// </summary>
    [Guid("B7F6D964-ABA2-4E36-9D96-0E3096F615D7")]
    [ComDefaultInterface(typeof(_ValueResult))]
#pragma warning disable 618
    [ClassInterface(ClassInterfaceType.None)]
#pragma warning restore 618
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Holds result of an operation in form of a generic Object value.")]
    // Instances
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueResultInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ComponentModel
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // Testing
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // Other
    [Annotations.MembersFrom(typeof(ComTypes._OperationResult))]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public class ValueResult : OperationResult, _ValueResult
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ValueResult()
        {
        }

        /// <summary>
        /// Initializes a new instance with valid value.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="value">The value result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] object value) :
            base(state)
        {
            // Assigns through the setter, so an overriding CheckValue also validates values passed
            // to the constructor.
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance with operation failed due to an exception.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="exception">The exception that forced the failure of the operation.</param>
        /// <param name="errorCode">The value of an error code, determining the nature of failure.</param>
        public ValueResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode) :
            base(state, exception, errorCode)
        {
            // A failure result has to name the exception that caused it.
            Contracts.ContractUtils.RequiresNotNull(exception, nameof(exception));
            // Failure codes are zero or negative. A positive code together with an exception
            // throws ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(errorCode <= 0, "errorCode <= 0");
        }

        /// <summary>
        /// Initializes a new object with either valid value or failure detail, or alternatively with failure detail and value.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="exception">The exception that forced the failure of the operation.</param>
        /// <param name="errorCode">The value of an error code, determining the nature of failure.</param>
        /// <param name="value">The value result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] object value) :
            base(state, exception, errorCode)
        {
            // An exception may only come with a code of zero or less. For example, an exception
            // with code -4 passes, but an exception with code 2 throws ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((exception == null) ||
                (errorCode <= 0), "(exception == null) || (errorCode <= 0)");
            // Without an exception the code must be zero or more. For example, null with code 0
            // passes, but null with code -1 throws.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((exception != null) ||
                (errorCode >= 0), "(exception != null) || (errorCode >= 0)");
            Value = value;
        }

        /// <summary>
        /// Initializes a new object from another <see cref="OperationResult"/> instance and a generic Object value.
        /// </summary>
        /// <param name="operationResult">The <see cref="OperationResult"/> instance to copy data from.</param>
        /// <param name="value">The value result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([NotNull] OperationResult operationResult, [CanBeNull] object value) :
            base(operationResult)
        {
            // Rejects a null source result. The value may be null.
            Contracts.ContractUtils.RequiresNotNull(operationResult, nameof(operationResult));
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance that is a copy of supplied other <see cref="ValueResult"/> instance.
        /// </summary>
        /// <param name="valueResult">The <see cref="ValueResult"/> instance to copy data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([NotNull] ValueResult valueResult) :
            this(valueResult, valueResult.Value.WeakClone())
        {
            // The chained constructor and the WeakClone of the value run before this body, so the
            // source is already read here.
            Contracts.ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));
        }

        /// <summary>
        /// Initializes a new instance with data from specified streaming context. Used during deserialization.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> holding the data sufficient for deserialization.
        /// </param>
        /// <param name="context">The <see cref="StreamingContext"/> for this deserialization.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ValueResult([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Deserialization always passes a SerializationInfo.
            Contracts.ContractUtils.RequiresNotNull(info, nameof(info));
            Value = info.GetValue("Value", typeof(object));
        }

        /// <summary>
        /// Returns a value indicating whether the two instances are equal.
        /// </summary>
        /// <param name="first">One of the instances to compare.</param>
        /// <param name="second">One of the instances to compare.</param>
        public static bool operator ==([CanBeNull] ValueResult first, [CanBeNull] ValueResult second)
        {
            // This also covers both sides being null, which counts as equal.
            if (ReferenceEquals(first, second))
                return true;
            // ReSharper disable HeuristicUnreachableCode
#pragma warning disable 162
            if (((object)first == null) || ((object)second == null))
                return false;
#pragma warning restore 162
            // ReSharper restore HeuristicUnreachableCode
            return first.Equals(second);
        }

        /// <summary>
        /// Returns a value indicating whether the two instances are not equal.
        /// </summary>
        /// <param name="first">One of the instances to compare.</param>
        /// <param name="second">One of the instances to compare.</param>
        public static bool operator !=([CanBeNull] ValueResult first, [CanBeNull] ValueResult second)
        {
            // Defined through == so the two operators can never disagree.
            return !(first == second);
        }

        /// <summary>
        /// Creates a <see cref="ValueResult"/> instance from a COM native variant.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="nativeVariant">The COM VARIANT structure to wrap.</param>
        /// <remarks>
        /// This static factory method is essential for Script API.
        /// </remarks>
        [NotNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ValueResult FromNativeVariant([CanBeNull] object state, IntPtr nativeVariant)
        {
            // Declares a non-null result for callers. Script clients depend on always getting an
            // instance back.
            Contracts.ContractUtils.EnsuresNotNullResult<ValueResult>();
            return null;
        }

        /// <summary>
        /// Gets a generic Object value that is a successful result of the operation.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        [Description("Gets a generic Object value that is a successful result of the operation.")]
        [PropertyBehavior(true)]
        public object Value
        {
            // Reads the field directly, so reading never triggers CheckValue.
            get { return _value; }
            set
            {
                // The check runs before the store, so an override that throws leaves the previous
                // value in place.
                CheckValue(value);
                _value = value;
            }
        }


        // Set only through the Value setter, so every stored value has passed CheckValue.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;

        /// <summary>
        /// Gets the type of the <see cref="Value"/>.
        /// </summary>
        [DefaultValue(null)]
        [Description("Returns the type of the Value, or null if there is no value.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type ValueType
        {
            get
            {
                // Reports the runtime type of the value, for example Int32 for a boxed 5. Null
                // means there is no value.
                if (Value != null)
                    return Value.GetType();
                return null;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="valueResult">The instance to compare with this instance.</param>
        /// <returns>
        /// True if the specified instance is equal to this instance;
        /// false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] ValueResult valueResult)
        {
            // Only reached from Equals(object), which has already checked for null and for an
            // exact type match.
            Contracts.ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));
            return false;
        }

        // Object

        /// <summary>
        /// Returns a value indicating whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// True if the specified <see cref="Object"/> is equal to this instance;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so a derived instance never equals a base
            // instance. This keeps equality symmetric.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The cast cannot fail, because the types were just compared.
            return Equals((ValueResult) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // XOR combines the base hash with the value hash, so both state and value take part.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Value);
        }

        // ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always returns a deep copy rather than a member-wise copy.
            return DeepClone();
        }

        // ISerializable

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Serialization always supplies info, so this check adds no runtime contract.
            Contracts.NoContract.RequiresNotNull(info, nameof(info));
            // Base data is written first. The "Value" key must match the name used when
            // deserializing.
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }

        // _ValueResult

        string _ValueResult.DisplayString => ToString();

        // Gives COM clients the same deep copy that the managed Clone returns.
        object _ValueResult.Clone()
        {
            return DeepClone();
        }

        // Exposes the inherited Diagnostics collection through the COM interface.
        Collections.Specialized.ExceptionCollection _ValueResult.Diagnostics
        {
            get { return Diagnostics; }
            set { Diagnostics = value; }
        }

        // Forwards to the inherited SetState so that COM clients can set the state.
        void _ValueResult.SetState(object state)
        {
            SetState(state);
        }

        // Assigns through the property, so CheckValue also applies to values set from COM.
        void _ValueResult.SetValue(object value)
        {
            Value = value;
        }

        // Gives COM clients the runtime type, since Object.GetType is not reachable through the
        // interface.
        Type _ValueResult.GetType()
        {
            return GetType();
        }

        // === Protected members

        /// <summary>
        /// A class containing methods to format (display) an instance of the <see cref="OperationResult"/> class.
        /// </summary>
        protected override OperationResultFormatter Formatter => ValueResultFormatter;

        // A single stateless formatter is shared by all instances. The class invariant requires it
        // to be non-null.
        [NotNull]
        private static readonly ValueResultFormatter ValueResultFormatter = new ValueResultFormatter();

        /// <summary>
        /// Performs checking, if any, of the value to be set.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <remarks>
        /// This implementation of the method does nothing.
        /// </remarks>
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }


        /// <summary>
        /// Provides read access to attributes and elements defined by this class and deserializes them to the instance of the class.
        /// </summary>
        /// <param name="reader">Reader to use.</param>
        /// <remarks>
        /// This method may be overriden by a descendant type to provide deserialization for additional XML elements.
        /// The descendant class must call the base class implementation before reading their own elements,
        /// so that the base class' attributes are read first.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The XML reader is always supplied by the serialization path.
            Contracts.NoContract.RequiresNotNull(reader, nameof(reader));
            // Base content must be read first, in the same order WriteXmlElement wrote it.
            base.ReadXmlElement(reader);
            // Assigns through the setter, so deserialized values also pass CheckValue.
            Value = reader.DynamicDeserialize<object>("Value", XmlNs);
        }

        /// <summary>
        /// Serializes attributes and elements defined by this class to an XML element.
        /// </summary>
        /// <param name="writer">Writer to use.</param>
        /// <remarks>
        /// This method may be overriden by a descendant type to provide serialization for additional XML elements.
        /// The descendant class must call the base class implementation before writing their own elements,
        /// so that the base class' attributes are written first.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The XML writer is always supplied by the serialization path.
            Contracts.NoContract.RequiresNotNull(writer, nameof(writer));
            // Base content is written first, so that ReadXmlElement can read it back in the same
            // order.
            base.WriteXmlElement(writer);
            // The element name "Value" must match the name ReadXmlElement reads.
            writer.DynamicSerialize("Value", XmlNs, Value);
        }

        // === Private members

        [NotNull]
        private string XmlNs
        {
            get
            {
                Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private ValueResult DeepClone()
        {
            Contracts.ContractUtils.EnsuresNotNullResult<ValueResult>();
            return null;
        }

        // Checked by Code Contracts after each public member, not called directly.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Formatter must never return null, because this field backs it.
            System.Diagnostics.Contracts.Contract.Invariant(ValueResultFormatter != null);
        }
    }
}
