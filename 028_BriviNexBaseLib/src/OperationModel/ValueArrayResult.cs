using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using Contracts = BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Represents result of an operation in form of an array of generic Object values.
    /// </summary>
    [Guid("C5599E14-8118-48A3-966C-B373FBFADD07")]
    [ComDefaultInterface(typeof(_ValueArrayResult))]
#pragma warning disable 618
    [ClassInterface(ClassInterfaceType.None)]
#pragma warning restore 618
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Holds result of an operation in form of an array of generic Object values.")]
    // Instances
    [Instances("BriviNex.BaseLibFactory.OperationModel.ValueArrayResultInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
    [KnownType(typeof(object[]))]
    [Annotations.MembersFrom(typeof(ComTypes._OperationResult))]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public class ValueArrayResult : OperationResult, _ValueArrayResult
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ValueArrayResult()
        {
        }

        /// <summary>
        /// Initializes a new instance with valid value.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="valueArray">The generic array of Object values result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult([CanBeNull] object state, [NotNull] object[] valueArray) :
            base(state)
        {
            // A successful result needs an actual array, so a null array is rejected here even
            // though the property itself accepts null.
            Contracts.ContractUtils.RequiresNotNull(valueArray, nameof(valueArray));
            ValueArray = valueArray;
        }

        /// <summary>
        /// Initializes a new instance with operation failed due to an exception.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="exception">The exception that forced the failure of the operation.</param>
        /// <param name="errorCode">The value of an error code, determining the nature of failure.</param>
        public ValueArrayResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode) :
            base(state, exception, errorCode)
        {
            // A failure result has to name the exception that caused it.
            Contracts.ContractUtils.RequiresNotNull(exception, nameof(exception));
            // Failure codes are zero or negative. A positive code together with an exception
            // throws ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(errorCode <= 0, "errorCode <= 0");
        }

        /// <summary>
        /// Initializes a new object with either valid value or failure detail, or alternatively with failure detail and value array.
        /// </summary>
        /// <param name="state">The state associated with the operation, if any.</param>
        /// <param name="exception">The exception that forced the failure of the operation.</param>
        /// <param name="errorCode">The value of an error code, determining the nature of failure.</param>
        /// <param name="valueArray">The generic array of Object values result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult(
            [CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] object[] valueArray) :
            base(state, exception, errorCode)
        {
            // An exception may only come with a code of zero or less. For example, an exception
            // with code -2 passes, but an exception with code 5 throws ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((exception == null) ||
                (errorCode <= 0), "(exception == null) || (errorCode <= 0)");
            // Without an exception the code must be zero or more. For example, null with code 3
            // passes, but null with code -1 throws. Together the two checks mean only code 0 fits
            // both success and failure.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((exception != null) ||
                (errorCode >= 0), "(exception != null) || (errorCode >= 0)");
            ValueArray = valueArray;
        }

        /// <summary>
        /// Initializes a new object from another <see cref="OperationResult"/> instance and
        /// an array of generic Object values.
        /// </summary>
        /// <param name="operationResult">The <see cref="OperationResult"/> instance to copy data from.</param>
        /// <param name="valueArray">The generic array of Object values result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult([NotNull] OperationResult operationResult, [CanBeNull] object[] valueArray) :
            base(operationResult)
        {
            // Rejects a null source result. The value array itself may be null.
            Contracts.ContractUtils.RequiresNotNull(operationResult, nameof(operationResult));
            ValueArray = valueArray;
        }

        /// <summary>
        /// Initializes a new instance that is a copy of supplied other <see cref="ValueArrayResult"/> instance.
        /// </summary>
        /// <param name="valueArrayResult">The <see cref="ValueArrayResult"/> instance to copy data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueArrayResult([NotNull] ValueArrayResult valueArrayResult) :
            this(valueArrayResult, valueArrayResult.ValueArray.WeakClone())
        {
            // The chained constructor and its WeakClone argument run before this body. So the
            // source is already read by the time this check is reached.
            Contracts.ContractUtils.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));
        }

        /// <summary>
        /// Initializes a new instance with data from specified streaming context. Used during deserialization.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> holding the data sufficient for deserialization.
        /// </param>
        /// <param name="context">The <see cref="StreamingContext"/> for this deserialization.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ValueArrayResult([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Deserialization always passes a SerializationInfo. The base constructor has already
            // consumed it when this line runs.
            Contracts.ContractUtils.RequiresNotNull(info, nameof(info));
            ValueArray = (object[])info.GetValue("ValueArray", typeof(object[]));
        }

        /// <summary>
        /// Returns a value indicating whether the two instances are equal.
        /// </summary>
        /// <param name="first">One of the instances to compare.</param>
        /// <param name="second">One of the instances to compare.</param>
        public static bool operator ==([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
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
        public static bool operator !=([CanBeNull] ValueArrayResult first, [CanBeNull] ValueArrayResult second)
        {
            // Defined through == so the two operators can never disagree.
            return !(first == second);
        }

        /// <summary>
        /// Gets a generic array of Object values that is a successful result of the operation.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        [Description("Gets a generic array of Object values that is a successful result of the operation.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [PropertyBehavior(true)]
        public object[] ValueArray { get; set; }

        /// <summary>
        /// Returns a value indicating whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="valueArrayResult">The instance to compare with this instance.</param>
        /// <returns>
        /// True if the specified instance is equal to this instance;
        /// false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] ValueArrayResult valueArrayResult)
        {
            // Only reached from Equals(object), which has already checked for null and for an
            // exact type match.
            Contracts.ContractUtils.RequiresNotNull(valueArrayResult, nameof(valueArrayResult));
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
            // instance. This keeps equality symmetric across the hierarchy.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The cast cannot fail, because the types were just compared.
            return Equals((ValueArrayResult) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Combines the base hash so that state and error details take part in the hash.
            int baseValue = base.GetHashCode();
            // The hash is built from the elements, not the array reference, so two arrays holding
            // equal elements hash the same. A null array contributes 0, which leaves the base hash
            // unchanged.
            int ValueArrayValue = ValueArray == null ? 0 : ValueArray.HashCodeOfElements();
            // XOR keeps the combination cheap. An element hash of 0 gives back exactly the base
            // hash.
            return baseValue ^ ValueArrayValue;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A failed result shows only the base text, because its value array is not meaningful.
            string baseString = base.ToString();
            if (!Succeeded)
                return baseString;
            // Only the length is shown, never the elements, for example "...; Array (length = 3)".
            // The long length also reports arrays with more than int.MaxValue elements. The number
            // is formatted with the current culture.
            string arrayString = (ValueArray == null ? "(none)" :
                String.Format(CultureInfo.CurrentCulture, "Array (length = {0})", ValueArray.GetLongLength()));
            return baseString + "; " + arrayString;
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
            // Base data is written first. The "ValueArray" key added next must match the name used
            // when deserializing.
            base.GetObjectData(info, context);
            info.AddValue("ValueArray", ValueArray);
        }

        // _ValueArrayResult

        string _ValueArrayResult.DisplayString => ToString();

        // Exposes the inherited Diagnostics collection through the COM interface, where base
        // members are not visible.
        Collections.Specialized.ExceptionCollection _ValueArrayResult.Diagnostics
        {
            // Reads the inherited Diagnostics collection unchanged.
            get => Diagnostics;
            // Writes straight to the inherited Diagnostics collection.
            set => Diagnostics = value;
        }

        // Forwards to the inherited SetState so that COM clients can set the state.
        void _ValueArrayResult.SetState(object state)
        {
            // Uses the same state handling as managed callers.
            SetState(state);
        }

        // COM passes arrays by reference. The array received is stored as given, not copied.
        void _ValueArrayResult.SetValueArray(ref object[] valueArray)
        {
            // Assigns through the property, the same as managed callers do.
            ValueArray = valueArray;
        }

        // Gives COM clients the runtime type, since Object.GetType is not reachable through the
        // interface.
        Type _ValueArrayResult.GetType()
        {
            // Returns the actual runtime type, so a derived class reports its own type.
            return GetType();
        }


        // === Protected members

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
            // Base attributes and elements must be read first, in the same order WriteXmlElement
            // wrote them.
            base.ReadXmlElement(reader);
            // The element name "ValueArray" must match the name WriteXmlElement uses.
            ValueArray = reader.DynamicDeserialize<object[]>("ValueArray", XmlNs);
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
            // The element name "ValueArray" must match the name ReadXmlElement reads.
            writer.DynamicSerialize("ValueArray", XmlNs, ValueArray);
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
        private ValueArrayResult DeepClone()
        {
            Contracts.ContractUtils.EnsuresNotNullResult<ValueArrayResult>();
            return null;
        }

    }
}
