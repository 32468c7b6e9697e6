using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("7235EA30-9362-42BC-913A-E1BB1AD850DC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(ComTypes._VarType))]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [System.ComponentModel.DescriptionAttribute("Data type specifications used in COM. " +
        "Contains .NET equivalents of COM VARTYPE.")]
    [System.ComponentModel.EditorAttribute("BriviNex.BaseLib.Forms.Design.VarTypeEditor, " +
         "BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Instances("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, " +
         "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ComInterop.Internal.VarTypeConverter))]
    public sealed partial class VarType : Info, ComTypes._VarType, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanging, IStandardNamed
    {
        /// <summary>
        /// The textual representation of the default value.
        /// </summary>
        public const string DefaultAsString = "Empty";

        /// <summary>
        /// The default internal value.
        /// </summary>
        public const VarTypes DefaultInternalValue = VarTypes.Empty;

        /// <summary>
        /// The default numerical value.
        /// </summary>
        public const int DefaultNumericalValue = (int) DefaultInternalValue;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VarType"/> class with no data.
        /// </summary>
        public VarType()
            : this(VarTypes.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VarType"/> class by copying data from another
        /// object.
        /// </summary>
        /// <param name="varType">The object to copy data from.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public VarType([NotNull] VarType varType)
            : this(Always.PassThroughNonNull(varType, nameof(varType)).InternalValue)
        {
            ContractUtils.RequiresNotNull(varType, "varType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VarType"/> class with specified enumerated data.
        /// </summary>
        /// <param name="internalValue">The enumerated data.</param>
        public VarType(VarTypes internalValue)
        {
            // The accepted range is 0 through 0xFFFF, the full 16-bit span of a VARTYPE, so values
            // with flag bits set, such as 8195, pass as well as plain codes.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int) internalValue));
            _internalValue = internalValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VarType"/> class with specified numerical data.
        /// </summary>
        /// <param name="numericalValue">The numerical data.</param>
        [ContractVerification(false)]
        public VarType(int numericalValue)
            : this((VarTypes) numericalValue)
        {
            // The chained constructor has already cast and validated the same value; this repeats
            // the range rule for callers that pass an int.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VarType"/> class from serialized data.
        /// </summary>
        private VarType([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            _internalValue = (VarTypes) info.GetInt32("NumericalValue");
        }

        #endregion

        // The reference check comes first so that two nulls compare equal; after it, a single null
        // side always gives false.
        public static bool operator ==([CanBeNull] VarType left, [CanBeNull] VarType right)
        {
            // This also covers comparing an instance with itself without calling Equals.
            if (ReferenceEquals(left, right))
                return true;
            if (((object) left == null) || ((object) right == null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] VarType left, [CanBeNull] VarType right)
        {
            // Defined through == so that both operators always agree, including for nulls.
            return !(left == right);
        }

        /// <summary>
        /// Returns a new <see cref="VarType"/> object having the specified numerical value.
        /// </summary>
        /// <returns>The result of the conversion.</returns>
        [NotNull]
        public static implicit operator VarType(int numericalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
            ContractUtils.EnsuresNotNullResult<VarType>();

            // Every conversion returns a new instance, so callers never share a mutable VarType
            // through this operator.
            return FromInt32(numericalValue);
        }

        /// <summary>
        /// Returns a new <see cref="VarType"/> object having the specified internal value.
        /// </summary>
        /// <returns>The result of the conversion.</returns>
        [NotNull]
        public static implicit operator VarType(VarTypes internalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int) internalValue));
            ContractUtils.EnsuresNotNullResult<VarType>();

            return FromVarTypes(internalValue);
        }


        /// <summary>
        /// Returns a new <see cref="VarType"/> object having the specified numerical value.
        /// </summary>
        /// <param name="numericalValue">The numerical value.</param>
        /// <returns>Newly created <see cref="VarType"/> object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static VarType FromInt32(int numericalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
            ContractUtils.EnsuresNotNullResult<VarType>();

            return new VarType((VarTypes) numericalValue);
        }

        /// <summary>
        /// Returns a new <see cref="VarType"/> object representing the .NET type passed as a parameter.
        /// </summary>
        /// <param name="type">The type to create a <see cref="VarType"/> for.</param>
        /// <returns>The result of the conversion.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static VarType FromType([CanBeNull] Type type)
        {
            // Null gives null here rather than an exception; any other type goes to
            // VarTypeFromType, which throws NotSupportedException for type codes it does not map.
            return type == null ? null : VarTypeUtilities.VarTypeFromType(type);
        }

        /// <summary>
        /// Returns a new <see cref="VarType"/> object having the specified value.
        /// </summary>
        /// <param name="internalValue">The value.</param>
        /// <returns>Newly created <see cref="VarType"/> object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
        public static VarType FromVarTypes(VarTypes internalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int) internalValue));
            ContractUtils.EnsuresNotNullResult<VarType>();

            return new VarType(internalValue);
        }

        /// <summary>
        /// Determines if the supplied type value is valid.
        /// </summary>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static bool IsValidTypeValue(int numericalValue)
        {
            // Only the range is checked, not whether the value names a member of VarTypes, so
            // unnamed combinations are valid too.
            return (numericalValue >= 0) && (numericalValue <= 0xFFFF);
        }


        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();

                // The name table is built on first use and then shared by all instances.
                return LazyStandardNamedValues.Value;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(LazyStandardNamedValues != null);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode")]
        private static string TypeValueToString(int typeValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(typeValue));
            ContractUtils.EnsuresNotNullResult<string>();

            // Values without a standard name, for example arbitrary flag combinations, fall back
            // to their decimal digits.
            StandardNamedValues.FindName((VarTypes) typeValue, out string standardName);
            if (standardName == null)
                return typeValue.ToString(CultureInfo.InvariantCulture);
            return standardName;
        }


#region Properties

        /// <summary>
        /// The enumerated value of the data type.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The enumerated value of the data type.")]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.DefaultValueAttribute(VarTypes.Empty)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public VarTypes InternalValue { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get { return _internalValue; } set {
// The setter returns early when nothing changes, so no events fire. Otherwise PropertyChanging is
// raised before the field is stored and PropertyChanged after it. The range rule is held only by
// the contract invariant.
if (value == _internalValue) return; if (this.PropertyChanging != null) this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs("InternalValue")); _internalValue = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("InternalValue")); } }

        /// <summary>
        /// Gets a value indicating whether the VarType is an array.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Gets a value indicating whether the VarType is an array.")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ComponentModel.CategoryAttribute("Classification")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        public bool IsArray { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get { return (NumericalValue & (int) VarTypes.Array) != 0; } }

        /// <summary>
        /// Gets a value indicating whether the VarType can be an array element type.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Gets a value indicating whether the VarType can be an array element type.")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ComponentModel.CategoryAttribute("Classification")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        public bool IsElementType { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get { return OleAutomation.IsValidInSafeArray(NumericalValue); } }

        /// <summary>
        /// The numerical (integer) value of the data type.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The numerical (integer) value of the data type.")]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        [DataMember]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x10000, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(2)]
        [ValidValue(8195)]
        [PropertyBehavior(true)]
        [ContractVerification(false)]
        public int NumericalValue { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get { return (int) _internalValue; } set {
// This property shares its field with InternalValue, but only the "NumericalValue" name is
// announced here, so listeners bound to InternalValue get no notice of this change.
Always.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(value), nameof(value)); if (value == NumericalValue) return; if (this.PropertyChanging != null) this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs("NumericalValue")); _internalValue = (VarTypes) value; if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NumericalValue")); } }

#endregion


        /// <summary>
        /// Determines whether the object specified is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type keeps Equals symmetric.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            VarType objAsVarType = (VarType) obj;
            // Calls the private typed overload, which compares only the stored code.
            return Equals(objAsVarType);
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // The hash is taken from the same field that equality compares, so equal objects
            // always hash equally.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="VarType"/> object representing an array of the current type.
        /// </summary>
        /// <returns>A <see cref="VarType"/> object representing the array of the current type.</returns>
        [System.ComponentModel.DescriptionAttribute("Returns a VarType object representing an array of the current type.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        public VarType MakeArrayType()
        {
            // The OR only sets the array bit. On a value that already has it, the result equals
            // the input; the contract for this method rejects that case.
            return (VarType) (NumericalValue | (int) VarTypes.Array);
        }

        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return TypeValueToString(NumericalValue);
        }

        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Populates the serialization data with the data of this object.
        /// </summary>
        /// <param name="info">Object data to be serialized, i.e. the output.</param>
        /// <param name="context">Stream context of the <see cref="SerializationInfo"/> object.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then this class's value, matching the order the
            // deserializing constructor expects from the base.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);

            // Only the numeric code is stored. The event fields are NonSerialized, so a
            // deserialized copy starts with no subscribers.
            info.AddValue("NumericalValue", NumericalValue);
        }

        #region Implementation

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // The clone is a new object with the same code and no event subscribers.
            return DeepClone();
        }

        string ComTypes._VarType.DisplayString
        {
            get { return ToString(); }
        }

        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [ValidValue("")]
        [ValidValue("Empty")]
        [ValidValue("I2")]
        [ValidValue("ArrayOfI4")]
        string ComTypes._VarType.StandardName
        {
            get
            {
                return StandardName;
            }
            set
            {
                // Null is stored as an empty string, which counts as a valid name.
                StandardName = value ?? "";
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);

            // Read after the base element to mirror the write order. A missing element yields
            // DefaultNumericalValue, that is Empty (0). Assigning through the property raises
            // change events.
            NumericalValue = reader.ReadElementContentAsIntWithDefault("NumericalValue", XmlNs, DefaultNumericalValue);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);

            // Must stay after the base element and in step with ReadXmlElement, because the reader
            // consumes elements in sequence.
            writer.WriteElementStringAsIntWithDefault("NumericalValue", XmlNs, NumericalValue, DefaultNumericalValue);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return this.DataContractStaticNamespace();
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private VarType DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<VarType>();

            // Copies only the code, so the clone shares no handlers with the source.
            return new VarType(_internalValue);
        }

        private bool Equals([NotNull] VarType varType)
        {
            ContractUtils.RequiresNotNull(varType, "varType");

            // Equality rests on the code alone; names and other state play no part.
            return _internalValue == varType._internalValue;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every instance must hold a code within 0..0xFFFF, the same rule the constructors and
            // setters require.
            Contract.Invariant(IsValidTypeValue((int) _internalValue));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VarTypes _internalValue;

        // Lazy<T> built from a delegate defaults to thread-safe one-time creation, so concurrent
        // first calls build a single table.
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues =
            new Lazy<INamedValues>(() => new EnumNamedValues(typeof(VarTypes)));

        Type ComTypes._VarType.GetType()
        {
            // The COM interface exposes GetType under its own name; this forwards to the runtime
            // type.
            return GetType();
        }
#endregion
    }
}
