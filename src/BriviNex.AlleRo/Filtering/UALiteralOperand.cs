using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Dynamic;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Filtering
{
#region Description
/// <summary>An operand consisting of a literal value.</summary>
#endregion
#region Attributes
[Serializable]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_UALiteralOperand))]
[Guid("00162DEF-2CDA-407D-86A9-95BC397CC99A")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Description("An operand consisting of a literal value.")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances("BriviNex.EasyOpcFactory.UA.Filtering.UALiteralOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
#endregion
    public sealed class UALiteralOperand : UAFilterOperand, _UALiteralOperand
    {

    #region Constants

    public const TypeCode DefaultValueTypeCode = TypeCode.Object;

    #endregion

    #region Constructors

        #region Description
        /// <summary>Default constructor</summary>
        #endregion
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UALiteralOperand()
            : this(null, DefaultValueType)
        {
        }
        #region Description
        /// <summary>Constructor with value</summary>
        #endregion
        public UALiteralOperand(
            #region Description
            /// <summary>Value</summary>
            #endregion
            [CanBeNull] object value)
            : this(value, DefaultValueType)
        {
        }

        #region Description
        /// <summary>Constructor with value and value type</summary>
        #endregion
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UALiteralOperand(
            #region Description
            /// <summary>Value</summary>
            #endregion
            [CanBeNull] object value,
            #region Description
            /// <summary>Value type</summary>
            #endregion
            [NotNull] Type valueType)
        {
            ContractUtils.RequiresNotNull(valueType, "valueType");
            Value = value;
            ValueType = valueType;
        }

        #region Description
        /// <summary>Copy constructor</summary>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
// ReSharper disable once EventExceptionNotDocumented
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UALiteralOperand([NotNull] UALiteralOperand literalOperand)
            : this(literalOperand.Value)
        {
            ContractUtils.RequiresNotNull(literalOperand, "literalOperand");
            ValueTypeFullName = literalOperand.ValueTypeFullName;
        }
        #region Description
        /// <summary>Private SerializationInfo-based constructor for deserialization.</summary>
        #endregion
        // This constructor may be used by BinaryFormatter, SoapFormatter, and probably by other formatter classes.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UALiteralOperand(
            #region Description
            /// <summary>The SerializationInfo from which the current instance is to be deserialized.</summary>
            #endregion
            [NotNull] SerializationInfo info,
            #region Description
            /// <summary>The StreamingContext from which the current instance is to be deserialized.</summary>
            #endregion
            StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            ValueTypeFullName = info.GetString("ValueTypeFullName");
            Value = info.GetValue("Value", typeof(object));
        }

        #endregion

    #region Other Instance Members

        #region Description
        /// <summary><see cref="Type"/> object representing the default value type.</summary>
        #endregion
        [NotNull]
        public static Type DefaultValueType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
#pragma warning disable 162 // Unreachable code
                return typeof(object);
#pragma warning restore 162 // Unreachable code
            }
        }

        #endregion

    #region Operators

        #region Description
        /// <summary>Determines whether two specified <see cref="UALiteralOperand" /> have the same value.</summary>
        #endregion
        public static bool operator ==(
            #region Description
            /// <summary>The first <see cref="UALiteralOperand" />.</summary>
            #endregion
            [CanBeNull] UALiteralOperand left,
            #region Description
            /// <summary>The second <see cref="UALiteralOperand" />.</summary>
            #endregion
            [CanBeNull] UALiteralOperand right)
        {
            return Equals(left, right);
        }
        #region Description
        /// <summary>Determines whether two specified <see cref="UALiteralOperand" /> have different values.</summary>
        #endregion
        public static bool operator !=(
            #region Description
            /// <summary>The first <see cref="UALiteralOperand" />.</summary>
            #endregion
            [CanBeNull] UALiteralOperand left,
            #region Description
            /// <summary>The second <see cref="UALiteralOperand" />.</summary>
            #endregion
            [CanBeNull] UALiteralOperand right)
        {
            return !Equals(left, right);
        }

        #endregion

    #region Instance Members

        #region Description
        /// <summary>A literal value.</summary>
        #endregion
        #region Attributes
        [DataMember]
        [DefaultValue(null)] // specifies default value for the PropertyGrid control
        [Description("A literal value.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValue(1)]
        [ValidValue("AString")]
        #endregion
        public object Value { get; set; }

        #region Description
        /// <summary>Specifies the type that should be used with the value.</summary>
        #endregion
        #region Attributes
        [Description("Specifies the type that should be used with the value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] // overridden by ShouldSerializeValueType
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [XmlIgnore] // overridden by ValueTypeFullName
        [ValidValues("BriviNex.BaseLibFactory.TypeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        #endregion
        public Type ValueType
        {
            get
            {
                // Try to resolve the full name in the current context
                return TypeUtilities.SafeGetType(ValueTypeFullName) ?? typeof(object) ;
            }
            set
            {
                ValueTypeFullName = (value.FullName != null ? value.FullName : "");
            }
        }

    #region COM/VB-Only Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _valueTypeFullName = "";

        #region Description
        /// <summary>The fully qualified name of the value type. Empty for automatic determination.</summary>
        #endregion
        #region Attributes
        [Browsable(false)]
        [DataMember]
        [DefaultValue("System.Object")]
        [Description("The fully qualified name of the value type. Empty for automatic determination.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValues("BriviNex.BaseLibFactory.TypeFullNameInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        #endregion
        public string ValueTypeFullName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _valueTypeFullName;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _valueTypeFullName = value;
            }
        }

    #endregion

        #region Equality members

        #region Description
        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// A parameter value of type <see cref="UALiteralOperand" /> is internally passed to
        /// <see cref="Equals(UALiteralOperand)" />.
        /// </remarks>
        #endregion
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true; // both references point to same exact instance
            if (obj.GetType() != GetType())
                return false; // The exact type match is required by .Equals contract
            return Equals((UALiteralOperand)obj);
        }

        #region Description
        /// <summary>
        /// Determines whether the specified <see cref="UALiteralOperand" /> is equal to this instance.<para/>
        /// If you need a run-time type-safety, use the <see cref="object.Equals(Object)" />.
        /// </summary>
        /// <remarks>
        /// Standard derived types are checked by this method.
        /// In case the actual class type is not among these, only the .Equals(Object) will return
        /// the correct result. If in doubt, use that method.
        /// </remarks>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UALiteralOperand other)
        {
            if (other == null)
                return false;
            if (! base.Equals(other))
                return false;
            if (ValueType != other.ValueType)
                return false;
            if (! Equals(Value, other.Value))
                return false;
            return true;
        }

        #region Description
        /// <summary>Default <see cref="object.GetHashCode" />, usually overridden in derived classes.</summary>
        #endregion
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                result = (result*397) ^ ValueType.GetHashCode();
                result = result ^ (Value != null ? Value.GetHashCode() : 0);
                result = result ^ 0;
                return result;
            }
        }

        #endregion

        #region Description
        /// <summary>Converts the instance to a string representation.</summary>
        #endregion
        public override string ToString()
        {
            if (!ValueTypeFullName.IsEmpty())
                return String.Format(CultureInfo.InvariantCulture, "{0} ({1})", Value, ValueTypeFullName);
            return String.Format(CultureInfo.InvariantCulture, "{0}", Value);
        }
        #endregion

    #region _UALiteralOperand Interface Implementation

#if true

        string _UALiteralOperand.DisplayString
        {
            get { return ToString(); }
        }

        #region Description
        /// <summary>Return a clone of the instance.</summary>
        #endregion
        object _UALiteralOperand.Clone()
        {
            return DeepClone() ;
        }

        void _UALiteralOperand.SetValue(object value)
        {
            Value = value;
        }

        string _UALiteralOperand.ValueTypeFullName
        {
            get { return ValueTypeFullName; }
            set { ValueTypeFullName = value ?? ""; }
        }

        TypeCode _UALiteralOperand.ValueTypeCode
        {
            get { return TypeCodeUtilities.FromType(ValueType); }
            set { ValueType = TypeCodeUtilities.GetType(value) ?? DefaultValueType; }
        }

        Type _UALiteralOperand.GetType()
        {
            return base.GetType();
        }

#endif

#if true
    #region Interface-Only Members

        #region Description
        /// <summary>Return clone</summary>
        #endregion
        #region Attributes
        [NotNull]
        #endregion
        private UALiteralOperand DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UALiteralOperand>();
            return (UALiteralOperand)MemberwiseClone();
        }


    #endregion
#endif

    #endregion

        #region Description
        /// <summary>Deep copy</summary>
        #endregion
        public override object Clone()
        {
            return this.DeepClone();
        }

        #region Description
        /// <summary>
        ///  Sets the <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The source (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        #endregion
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("ValueTypeFullName", ValueTypeFullName);
            info.AddValue("Value", Value);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace<UALiteralOperand>(this);
            }
        }

        #region Description
        /// <summary>
        ///  Reads the serialized data from an <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> from which the object is deserialized.</param>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            ValueTypeFullName = reader.ReadElementContentAsStringWithDefault("ValueTypeFullName", XmlNs, "");
            Value = reader.PolymorphicDeserialize<object>("Value", XmlNs);
        }

        #region Description
        /// <summary>
        ///  Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault("ValueTypeFullName", XmlNs, ValueTypeFullName, "");
            writer.PolymorphicSerialize("Value", XmlNs, Value);
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_valueTypeFullName != null);
        }

        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            _valueTypeFullName = "";
        }

        private void ResetValueType()
        {
            ValueType = DefaultValueType;
        }

        private bool ShouldSerializeValueType()
        {
            return (ValueType != DefaultValueType);
        }

    } // class UALiteralOperand

} // namespace BriviNex.EasyOpc.UA.Filtering
