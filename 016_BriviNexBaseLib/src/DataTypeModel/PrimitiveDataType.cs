using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A basic or built-in type of the data type system.
    /// </summary>
    [Description("A basic or built-in type of the data type system.")]
    [DisplayName("Primitive Data Type")]
    [Guid("702F1E76-32AC-470E-A2A5-AE01609C51FD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._PrimitiveDataType))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.PrimitiveDataTypeInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PrimitiveDataType : DataType, ComTypes._PrimitiveDataType
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PrimitiveDataType()
            : this(typeof(object))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from specified Name (short) name, Name (fullName) FullName and
        /// .NET ValueType of the data type.
        /// </summary>
        /// <param name="name">
        /// The Name of the data type.
        /// </param>
        /// <param name="fullName">
        /// The FullName of the data type.
        /// </param>
        /// <param name="valueType">
        /// The .NET type of values represented by the data type.
        /// </param>
        public PrimitiveDataType([NotNull] string name, [NotNull] string fullName, [NotNull] Type valueType)
            : base(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)))
        {
            // ValueType is never null once construction ends, and ObjectInvariant checks this.
            Always.RequiresNotNull(valueType, nameof(valueType));
            _valueType = valueType;
        }

        /// <summary>
        /// Initializes a new instance of this class from specified Name (short and full name) and
        /// .NET ValueType of the data type.
        /// </summary>
        /// <param name="name">
        /// The (short) Name of the data type.
        /// </param>
        /// <param name="valueType">
        /// The .NET type of values represented by the data type.
        /// </param>
        /// <remarks>
        /// Both the short and the full name are set to the same value.
        /// </remarks>
        public PrimitiveDataType([NotNull] string name, [NotNull] Type valueType)
            : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(name, nameof(name)),
                Always.PassThroughNonNull(valueType, nameof(valueType)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from specified ValueType of the data type.
        /// </summary>
        /// <param name="valueType">
        /// The .NET type of values represented by the data type.
        /// </param>
        /// <remarks>
        /// The Name (short and full name) is set to empty string. If this is not desirable, consider using the overload
        /// with the "name" parameter.
        /// </remarks>
        public PrimitiveDataType([NotNull] Type valueType)
            : this(
                "", Always.PassThroughNonNull(valueType, nameof(valueType)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class that is an exact copy of the specified object.
        /// </summary>
        /// <param name="primitiveDataType">
        /// The object to copy.
        /// </param>
        public PrimitiveDataType([NotNull] PrimitiveDataType primitiveDataType)
            : base(Always.PassThroughNonNull(primitiveDataType, nameof(primitiveDataType)))
        {
            // The copy shares the same Type instance; Type objects are not duplicated.
            _valueType = primitiveDataType.ValueType;
        }

        /// <summary>
        /// Initializes a new instance of this class from serialization info.
        /// </summary>
        /// <param name="info">
        /// Serialization info.
        /// </param>
        /// <param name="context">
        /// Serialization context.
        /// </param>
        private PrimitiveDataType([NotNull] SerializationInfo info, StreamingContext context) : base(
            Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The stored name is the FullName without an assembly, so Type.GetType resolves it
            // only from the executing assembly or the core library. The throwOnError flag turns an
            // unresolved name into an exception rather than a null ValueType.
            _valueType = Type.GetType(info.GetStringNotNull("ValueTypeFullName"), true);
        }

        #endregion

        #region Operators

        /// <summary>
        /// Returns a value that indicates whether two PrimitiveDataType objects are equal.
        /// </summary>
        /// <param name="left">
        /// The first PrimitiveDataType object to compare.
        /// </param>
        /// <param name="right">
        /// The second PrimitiveDataType object to compare.
        /// </param>
        /// <returns>
        /// True if the two objects are equal; otherwise false.
        /// </returns>
        public static bool operator ==([CanBeNull] PrimitiveDataType left, [CanBeNull] PrimitiveDataType right)
        {
            // This routes to object.Equals(object, object), which handles null on either side
            // before calling the override. Two nulls compare equal.
            return Equals(left, right);
        }


        /// <summary>
        /// Returns a value that indicates whether two PrimitiveDataType objects are different.
        /// </summary>
        /// <param name="left">
        /// The first PrimitiveDataType object to compare.
        /// </param>
        /// <param name="right">
        /// The second PrimitiveDataType object to compare.
        /// </param>
        /// <returns>
        /// True if the two objects are different; otherwise false.
        /// </returns>
        public static bool operator !=([CanBeNull] PrimitiveDataType left, [CanBeNull] PrimitiveDataType right)
        {
            // This is kept as the exact negation of the == operator.
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The .NET type of values represented by this data type.
        /// </summary>
        /// <remarks>
        /// The type can represent null, if it is a reference type (class).
        /// </remarks>
        [DataMember]
        [Description("The .NET type of values represented by this data type.")]
        [DisplayName("Value Type")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public Type ValueType
        {
            get { return _valueType; }
            set
            {
                // The setter keeps the same non-null rule as the constructors. The InvalidValue
                // attribute on this property declares the ArgumentNullException that null
                // produces.
                Always.RequiresNotNull(value, nameof(value));
                _valueType = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object? obj)
        {
            // The null and reference checks come before the cast. Any object that is not a
            // PrimitiveDataType, including other DataType kinds with the same names, is never
            // equal.
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            PrimitiveDataType? other = obj as PrimitiveDataType;
            return other is not null && Equals(other);
        }


        /// <summary>
        /// Returns the hash code for the current instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so the base hash is scaled before mixing. For
            // example, a base hash of 2 and a type hash of 5 give 2 * 397 = 794, and 794 ^ 5 =
            // 799. Any change here must stay consistent with Equals, which compares the base state
            // and then ValueType.
            return base.GetHashCode() * 397 ^ _valueType.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///  A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is a new PrimitiveDataType
            // with equal base state and the same ValueType.
            return DeepClone();
        }

        /// <summary>
        /// Converts the value of the current Object to its equivalent string representation using the specified format and culture.
        /// </summary>
        /// <returns>
        /// A string containing the equivalent string representation of the value of the current Object, formatted as required by the format and formatProvider parameters.
        /// </returns>
        /// <param name="format">
        /// A numeric format string.
        /// </param>
        /// <param name="formatProvider">
        /// An object that supplies culture-specific formatting information about the current Object.
        /// </param>
        public override string ToString(string format, IFormatProvider? formatProvider)
        {
            // The value type's FullName is appended in parentheses after the base text.
            string result = base.ToString(format, formatProvider) + "(" + ValueType.FullName + ")";
            // The "V" format adds a line break after the usual "name(FullName)" text, so entries
            // in a listing each end on their own line. Every other format, including null, returns
            // the text without it.
            if (format == "V")
                return result + Environment.NewLine;
            else
                return result;
        }

        /// <summary>
        /// Populates a SerializationInfo object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo object to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization (must be passed to the caller).
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key must match the one the serialization constructor reads. Only the FullName is
            // stored, not the assembly-qualified name.
            info.AddValue("ValueTypeFullName", ValueType.FullName);
        }

        #endregion

        #region ComTypes._PrimitiveDataType members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._PrimitiveDataType.DisplayString
        {
            // COM clients get the same text as ToString().
            get { return ToString(); }
        }

        EnumerationDataType ComTypes._PrimitiveDataType.AsEnumerationDataType()
        {
            // COM clients cannot call extension methods, so each As… member forwards to the
            // matching extension.
            return this.AsEnumerationDataType();
        }

        OpaqueDataType ComTypes._PrimitiveDataType.AsOpaqueDataType()
        {
            return this.AsOpaqueDataType();
        }

        PrimitiveDataType ComTypes._PrimitiveDataType.AsPrimitiveDataType()
        {
            return this.AsPrimitiveDataType();
        }

        SequenceDataType ComTypes._PrimitiveDataType.AsSequenceDataType()
        {
            return this.AsSequenceDataType();
        }

        StructuredDataType ComTypes._PrimitiveDataType.AsStructuredDataType()
        {
            return this.AsStructuredDataType();
        }

        UnionDataType ComTypes._PrimitiveDataType.AsUnionDataType()
        {
            return this.AsUnionDataType();
        }

        // This exposes the runtime type to COM through the interface member, which would otherwise
        // hide object.GetType.
        Type ComTypes._PrimitiveDataType.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Implements DeepCopyXmlSerializable copyability when XMLSerializable use is requested.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <remarks>
        /// NOTE: Do not use XmlSerializer or otherwise refer to the System.Xml.Serialization namespace here,
        /// since it would impose dependency on System.Xml.Serialization.dll that doesn't exist in some runtimes
        /// (e.g. Client Profile Framework). Instead, use ReadXml/WriteXml methods.
        /// </remarks>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Type.GetType without throwOnError yields null for a name it cannot resolve, and the
            // ValueType setter then throws ArgumentNullException. Reading the base element first
            // keeps the element order that WriteXmlElement produces.
            ValueType = Type.GetType(reader.ReadElementStringNonNull("ValueType", XmlNs));
        }

        /// <summary>
        /// Implements DeepCopyXmlSerializable copyability when XMLSerializable use is requested.
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <remarks>
        /// NOTE: Do not use XmlSerializer or otherwise refer to the System.Xml.Serialization namespace here,
        /// since it would impose dependency on System.Xml.Serialization.dll that doesn't exist in some runtimes
        /// (e.g. Client Profile Framework). Instead, use ReadXml/WriteXml methods.
        /// </remarks>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // An empty string stands in when FullName is null, as for a generic parameter type.
            // Reading such an element back goes through the null check in the ValueType setter.
            writer.WriteElementString("ValueType", XmlNs, ValueType.FullName ?? "");
        }

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from the data contract of PrimitiveDataType, so reading and
            // writing use the same XML namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<PrimitiveDataType>(this); }
        }

        #endregion

        #region Private Methods

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private PrimitiveDataType DeepClone()
        {
            // The copy constructor passes this instance to the base class before taking ValueType.
            return new PrimitiveDataType(this);
        }

        private bool Equals([NotNull] PrimitiveDataType other)
        {
            // The base comparison runs first, and a base mismatch returns false before ValueType
            // is looked at.
            if (!base.Equals(other))
            {
                return false;
            }
            bool result;
            // This compares Type objects by reference, so it relies on the runtime keeping one
            // Type instance per loaded type.
            if (_valueType != other._valueType)
                result = this.AnnotateWithMemberName(false, Object2.EqualsAnnotationList, nameof(ValueType));
            else
                result = true;
            return result;
        }

        // A primitive type nests no other data types, so this answer does not depend on the list,
        // including an empty list.
        internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
        {
            return false;
        }

        // This is false for any list, for the same reason.
        internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
        {
            return false;
        }

        // This returns true for any list, including an empty one.
        internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
        {
            return true;
        }

        #endregion

        #region Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This is the same non-null rule the constructors, the setter and the deserialization
            // path enforce.
            Contract.Invariant(_valueType != null);
        }
        #endregion

        #region Non-public Data

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private Type _valueType;

        #endregion
    }
}
