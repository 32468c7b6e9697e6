/*
 * Represents one event attribute as an ID, a data type and a text description, and checks each
 * value when it is set. Objects can be built by constructors, binary deserialization, XML element
 * reading or cloning, and are also exposed through a COM interface. Every construction path sets
 * the ID through the AttributeId setter, so its range check always runs; the description and data
 * type are checked before they are stored. Equality, hashing and the copy constructor all work on
 * the same three members. The COM interface wraps the .NET properties, narrowing the 64-bit ID to
 * a 32-bit int and replacing a null description with the default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
#region ComVisibleAttribute
// The class interface is suppressed and _AEAttributeElement is named as the default interface, so
// COM clients reach the object only through the explicitly implemented interface members further
// down.
[ComVisible(true)]
#endregion
#region ClassInterfaceAttribute
[ClassInterface(ClassInterfaceType.None)]
#endregion
#region ComDefaultInterfaceAttribute
[ComDefaultInterface(typeof(ComTypes._AEAttributeElement))]
#endregion
#region SerializableAttribute
[Serializable]
#endregion
#region TypeConverterAttribute
[TypeConverter(typeof(ExpandableObjectConverter))]
#endregion
#region DesignerAttribute
[Designable]
#endregion
#region CLSCompliantAttribute
[CLSCompliant(true)]
#endregion
#region KnownTypeAttribute
[KnownType(typeof(VarType))]
#endregion
#region InstancesAttribute
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
#region TestersAttribute
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
#region DisplayNameAttribute
[DisplayName("OPC-A&E Attribute Element")]
#endregion
#region DescriptionAttribute
[Description("Contains information gathered about an OPC event attribute.")]
#endregion
#region GuidAttribute
[Guid("AFADB476-2FB2-42D5-9493-D56F8C9B8AEF")]
#endregion
public sealed class AEAttributeElement : Info, ComTypes._AEAttributeElement
{

    #region Construction

        #region Default Constructor

        // Chains to the parameterized constructor with the public defaults, so a default instance
        // passes the same validation as any other.
        public AEAttributeElement()
            : this(DefaultAttributeId, DefaultDataType, DefaultDescription)
        {
        }

        #endregion

        #region Copy Constructor

        // The source is checked for null before each of the three member reads, because each
        // argument is evaluated separately before the chained constructor runs; that constructor
        // then validates the copied values again.
        public AEAttributeElement([NotNull] AEAttributeElement attributeElement)
            : this(Always.PassThroughNonNull(attributeElement, nameof(attributeElement)).AttributeId,
                Always.PassThroughNonNull(attributeElement, nameof(attributeElement)).DataType,
                Always.PassThroughNonNull(attributeElement, nameof(attributeElement)).Description)
        {
        }

        #endregion

        #region Parameterized Constructor

        // The ID goes through the property setter and is range-checked there, while the
        // description and data type are checked here and then written straight to their fields.
        public AEAttributeElement(long attributeId,
            [NotNull] VarType dataType, [NotNull] string description)
        {
            Always.RequiresNotNull(dataType, "dataType");
            // The constructor uses ValidateDataType, while the DataType setter uses
            // IsValidDataType with Always.Requires<ArgumentException>; a change to the accepted
            // types must keep both paths in step.
            AEUtilities.ValidateDataType(dataType, "dataType");

            Always.RequiresNotNull(description, "description");

            this.AttributeId = attributeId;
            this._description = description;
            this._dataType = dataType;
        }

        #endregion

        #region Serialization Support

        // Deserialization constructor: the base part is restored first, then the three keys that
        // GetObjectData writes; the key strings in both places must stay identical.
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "info",
            Justification = "The name \"info\" is standardized for constructors used in deserialization.")]
        private AEAttributeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Assigned through the setter, so a serialized ID outside the accepted range fails
            // here rather than producing an invalid object.
            this.AttributeId = info.GetInt64("AttributeId");
            this._description = info.GetStringNotNull("Description");
            this._dataType = info.GetObjectNotNull<VarType>("DataType");
        }

        #endregion

    #endregion

    #region Private Readonly Fields

        #region Serialization Support

        // Computed on each access, not cached, and used as the namespace for every element read
        // and written in the XML methods.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<AEAttributeElement>(this);

        #endregion

    #endregion

    #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _attributeId;

        // Never null once any constructor finishes; ObjectInvariant asserts this.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VarType _dataType;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

    #endregion

    #region Public Constants

        public const long DefaultAttributeId = 0;
        public const string DefaultDescription = "";

    #endregion

    #region Public Readonly Fields

        // A property, not a field, so VarTypes.Empty is read on each access; because it is not a
        // compile-time constant, DataType has no DefaultValue attribute and uses ResetDataType and
        // ShouldSerializeDataType instead.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static VarType DefaultDataType => VarTypes.Empty;

    #endregion

    #region Operators

        #region Equality and Inequality Operators

        // ReferenceEquals covers the case where both sides are null and gives true; if exactly one
        // side is null the result is false, otherwise member comparison decides.
        public static bool operator ==([CanBeNull] AEAttributeElement left, [CanBeNull] AEAttributeElement right)
        {
            if (ReferenceEquals(left, right)) return true;
            if (left is null || right is null) return false;
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] AEAttributeElement left, [CanBeNull] AEAttributeElement right)
        {
            return !(left == right);
        }

        #endregion

        #region Cast Operators

        // A null element converts to a null string rather than throwing; otherwise the text is the
        // ToString form, such as 1000 (0x000003E8), "Temp".
        [CanBeNull]
        public static implicit operator string([CanBeNull] AEAttributeElement attributeElement)
        {
            if (attributeElement is null) return null;
            return attributeElement.ToString();
        }

        #endregion

    #endregion

    #region Public Instance Methods

        #region Object Override

        public override bool Equals(object obj)
        {
            // The exact-type check keeps an object of any other type from comparing equal before
            // the cast to the private overload.
            if (obj is null) return false;
            if (GetType() != obj.GetType()) return false;
            return Equals((AEAttributeElement)obj);
        }

        public override int GetHashCode()
        {
            const int Xor0 = 0;
            // Combines the same three members that Equals compares; XOR with Xor0, which is zero,
            // leaves the result unchanged.
            return AttributeId.GetHashCode() ^ Description.GetHashCode() ^ DataType.GetHashCode() ^ Xor0;
        }

        [NotNull]
        public override string ToString()
        {
            // The ID appears twice, in decimal and as at least eight hex digits; for example
            // 4294967295 with description "Level" gives 4294967295 (0xFFFFFFFF), "Level". The data
            // type is not part of the text.
            return string.Format(CultureInfo.CurrentCulture,
                "{0} (0x{0:X8}), \"{1}\"", AttributeId, Description);
        }

        #endregion

        #region ICloneable implementation

        // Returns a new instance built by the copy constructor, so the clone is validated just
        // like any other construction.
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable implementation

        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            // Base data is written first, followed by the three keys that the deserialization
            // constructor reads back by name.
            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("Description", Description);
            info.AddValue("DataType", DataType);
        }

        #endregion

    #endregion

    #region Public Instance Properties

        #region Properties not participating in data binding

        // COM clients get the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEAttributeElement.DisplayString => ToString();

        #endregion

        #region Data Members

            #region AttributeId

            // The ValidValue and InvalidValue attributes list values from 0 through 4294967295 as
            // accepted and values such as -1 and 4294967296 as rejected with
            // ArgumentOutOfRangeException.
            [DefaultValue(DefaultAttributeId)]
            [Description("Attribute ID.")]
            [DisplayName("Attribute ID")]
            [PropertyBehavior(true)]
            [RefreshProperties(RefreshProperties.All)]
            [ValidValue(DefaultAttributeId)]
            [ValidValue(1L)]
            [ValidValue(1000L)]
            [ValidValue(99999999L)]
            [ValidValue(4294967294)]
            [ValidValue(4294967295L)]
            [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
            [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
            [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
            [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
            [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
            [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
            public long AttributeId
            {
                get
                {
                    return this._attributeId;
                }
                set
                {
                    // Validation happens before the assignment, so a rejected value leaves the
                    // previous ID in place.
                    AEUtilities.ValidateAttributeId(value, "value");
                    this._attributeId = value;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [Description("Attribute ID.")]
            int ComTypes._AEAttributeElement.AttributeId
            {
                get
                {
                    // Unchecked narrowing under C#'s default rules: an ID of 4294967295 reaches
                    // COM as -1, and IDs up to 2147483647 keep their value.
                    return (int)AttributeId;
                }
                set
                {
                    // Reinterpreting through uint turns a negative COM int back into the upper
                    // unsigned range, for example -1 becomes 4294967295, so a COM round trip keeps
                    // any ID in the 32-bit unsigned range.
                    AttributeId = (uint)value;
                }
            }

            #endregion

            #region Description

            [DefaultValue(DefaultDescription)]
            [Description("Text name or description for the event attribute.")]
            [DisplayName("Description")]
            [PropertyBehavior(true)]
            [RefreshProperties(RefreshProperties.All)]
            [ValidValues(typeof(string))]
            [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
            [InvalidValue((string)null, typeof(ArgumentNullException))]
            [NotNull]
            public string Description
            {
                get
                {
                    return this._description;
                }
                set
                {
                    // Null is rejected with ArgumentNullException; the COM setter below maps null
                    // to the default before it reaches this check.
                    Always.RequiresNotNull(value, "value");

                    this._description = value;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string ComTypes._AEAttributeElement.Description
            {
                get
                {
                    return Description;
                }
                set
                {
                    // Unlike the .NET setter, a null coming from COM does not throw but stores
                    // DefaultDescription.
                    Description = value ?? DefaultDescription;
                }
            }

            #endregion

            #region DataType

            [Description("Data type of the event attribute (a VARTYPE).")]
            [DisplayName("Data Type")]
            [PropertyBehavior(true)]
            [RefreshProperties(RefreshProperties.All)]
            [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
            [InvalidValue((string)null, typeof(ArgumentNullException))]
            public VarType DataType
            {
                get
                {
                    return this._dataType;
                }
                set
                {
                    Always.RequiresNotNull(value, "value");
                    // A null value fails the first check; a non-null type that AEUtilities rejects
                    // throws ArgumentException.
                    Always.Requires<ArgumentException>(AEUtilities.IsValidDataType(value));

                    this._dataType = value;
                }
            }

            #endregion

        #endregion

    #endregion

    #region Other XML private members

    // Elements are read in the same order WriteXmlElement writes them (AttributeId, Description,
    // DataType), and each read supplies the same Default constant that the writer uses for that
    // element.
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Debug.Assert(reader != null);

        base.ReadXmlElement(reader);
        // Values are assigned through the public setters, so XML input gets the same range, null
        // and data type checks as code that sets the properties.
        AttributeId = reader.ReadElementContentAsLongWithDefault("AttributeId", XmlNs, DefaultAttributeId);
        Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
        DataType = reader.DeserializeWithDefault<VarType>("DataType", XmlNs, DefaultDataType);
    }

    // The base elements come first so that the element order matches ReadXmlElement; changing the
    // order on one side requires the same change on the other.
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Debug.Assert(writer != null);

        base.WriteXmlElement(writer);
        writer.WriteElementStringAsLongWithDefault("AttributeId", XmlNs, AttributeId, DefaultAttributeId);
        writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
        writer.SerializeWithDefault("DataType", XmlNs, DataType, DefaultDataType);
    }

    #endregion

    #region Private Methods

        [NotNull]
        private AEAttributeElement DeepClone()
        {
            // Protect against exceptions thrown by a derived class undergoing construction
            Debug.Assert(GetType() == typeof(AEAttributeElement));

            return new AEAttributeElement(this);
        }

        // Does the member comparison for Equals(object), which has already excluded null and other
        // types; DataType is compared with its == operator.
        private bool Equals([NotNull] AEAttributeElement other)
        {
            Debug.Assert(other != null);

            return other.AttributeId == AttributeId
                && other.Description == Description
                && other.DataType == DataType;
        }

        // Not called from this class; it states the non-null rules that the constructors and
        // setters keep for the two reference fields.
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Usage", "CA1812:AvoidUninstantiatedInternalClasses")]
        private void ObjectInvariant()
        {
            // Basic invariants
            Debug.Assert(this._dataType != null);
            Debug.Assert(this._description != null);
        }

    #endregion

    #region Private ShouldSerialize and Reset Methods

        #region DataType

        // Restores DefaultDataType through the setter, so the reset value must itself pass the
        // data type check.
        private void ResetDataType()
        {
            DataType = DefaultDataType;
        }

        // Lets designers and serializers treat DataType as unchanged whenever it equals
        // DefaultDataType, which stands in for a DefaultValue attribute.
        private bool ShouldSerializeDataType()
        {
            return DataType != DefaultDataType;
        }

        #endregion

    #endregion

    #region COM Support

        // The explicit COM member returns the runtime type of the object through base.GetType.
        Type ComTypes._AEAttributeElement.GetType()
        {
            return base.GetType();
        }

    #endregion

}
}
