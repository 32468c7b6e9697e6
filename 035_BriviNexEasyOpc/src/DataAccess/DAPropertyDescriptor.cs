#define CONTRACTS_FULL
#define CODE_ANALYSIS

using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

#pragma warning disable 618

namespace BriviNex.EasyOpc.DataAccess
{
// ReSharper disable once PartialTypeWithSinglePart
// ReSharper disable PartialTypeWithSinglePart
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_DAPropertyDescriptor))]
[ComVisible(true)]
[Description("Contains information necessary to identify an OPC property, such as its Property Id.")]
[Designable]
[Editor("BriviNex.EasyOpc.Design.DataAccess.DAPropertyDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[Guid("7838BAB7-D2A5-4860-9B3F-87E4A8298823")]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(DAPropertyDescriptor))]
[KnownType(typeof(DAPropertyId))]
[KnownType(typeof(XmlQualifiedName))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(DAPropertyDescriptorConverter))]
public partial class DAPropertyDescriptor : Info, _DAPropertyDescriptor, ICloneable, INotifyPropertyChanged
// ReSharper restore PartialTypeWithSinglePart
{
    // Default values
    /// <summary>
    /// Specifies the default value for the <see cref="QualifiedName"/> property.
    /// </summary>
    public const string DefaultAsString = "";

    /// <summary>
    /// Specifies the default namespace URI for OPC XML-DA properties
    /// </summary>
    public const string DefaultNamespace = "http://opcfoundation.org/DataAccess/";

    /// <summary>
    /// Specifies the default value for the <see cref="PropertyId"/> property.
    /// </summary>
    public const DAPropertyIds DefaultPropertyId = DAPropertyIds.None;

    /// <summary>
    /// Specifies the default value for the <see cref="QualifiedNameString"/> property.
    /// </summary>
    public const string DefaultQualifiedNameString = "";


    /// <summary>
    /// The <see cref="DAPropertyId">property ID</see> which is the property descriptor set to refer to.
    /// </summary>
    [NotNull]
    private DAPropertyId _propertyId;

    /// <summary>
    /// The qualified name which the property descriptor is set to refer to (used with OPC XML-DA).
    /// </summary>
    [NotNull]
    private XmlQualifiedName _qualifiedName;

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    public DAPropertyDescriptor() : this(DAPropertyDescriptor.DefaultPropertyId, DefaultQualifiedName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    /// <param name="propertyId">Property ID.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyDescriptor([NotNull] DAPropertyId propertyId)
        : this(propertyId, DefaultQualifiedName)
    {
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString)
        : this(propertyId, ParseQualifiedName(qualifiedNameString))
    {
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.RequiresNotNull(qualifiedNameString, "qualifiedNameString");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName)
    {
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public DAPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
        : this(new DAPropertyId(propertyDescriptor.PropertyId), new XmlQualifiedName(propertyDescriptor.QualifiedName.Name, propertyDescriptor.QualifiedName.Namespace))
    {
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class from
    /// the specified <see cref="DAPropertyElement"/> instance.
    /// </summary>
    /// <param name="propertyElement">The property element containing the specifications
    /// for this new property descriptor instance.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public DAPropertyDescriptor([NotNull] BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElement propertyElement)
        : this(new DAPropertyId(propertyElement.PropertyId), new XmlQualifiedName(propertyElement.QualifiedName.Name, propertyElement.QualifiedName.Namespace))
    {
        // Contract
        ContractUtils.RequiresNotNull(propertyElement, "propertyElement");
        Contract.Requires(propertyElement.PropertyId != null);
        Contract.Requires(propertyElement.QualifiedName != null);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyDescriptor([NotNull] string propertyString)
    {
        ContractUtils.RequiresNotNull(propertyString, "propertyString");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyDescriptor([NotNull] XmlQualifiedName qualifiedName)
        : this(DAPropertyDescriptor.DefaultPropertyId, qualifiedName)
    {
        ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyDescriptor"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected DAPropertyDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    /// <summary>
    /// Specifies the default value for the <see cref="QualifiedName">qualified name</see>.
    /// </summary>
    [NotNull]
    public static XmlQualifiedName DefaultQualifiedName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
            // A new XmlQualifiedName is built on every read, so callers never share one default
            // instance.
            return new XmlQualifiedName(DefaultQualifiedNameString, XmlNsDefault);
        }
    }

    /// <summary>
    /// Gets the null (i.e. empty) property descriptor.
    /// </summary>
    /// <value>A <see cref="DAPropertyDescriptor"/> instance that represents a null
    /// property descriptor.</value>
    [NotNull]
    public static DAPropertyDescriptor Null
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            // A new instance is made on every access, so a caller that modifies the result cannot
            // change what later callers receive.
            return new DAPropertyDescriptor((DAPropertyId)DAPropertyIds.None);
        }
    }


    // Each well-known descriptor below turns a DAPropertyIds member into a descriptor through the
    // implicit conversion. Every access therefore returns a new instance, so compare these
    // descriptors with == and not by reference, and mutating one never affects later reads.
    [NotNull]
    public static DAPropertyDescriptor DataType
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.DataType;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Value
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Value;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Quality
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Quality;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Timestamp
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Timestamp;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor AccessRights
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.AccessRights;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ScanRate
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ScanRate;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor EUType
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.EUType;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor EUInfo
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.EUInfo;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor EUUnits
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.EUUnits;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Description
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Description;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor HighEU
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.HighEU;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor LowEU
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.LowEU;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor HighIR
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.HighIR;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor LowIR
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.LowIR;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor CloseLabel
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.CloseLabel;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor OpenLabel
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.OpenLabel;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor TimeZone
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.TimeZone;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor MinimumValue
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.MinimumValue;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor MaximumValue
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.MaximumValue;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ValuePrecision
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ValuePrecision;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ConditionStatus
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ConditionStatus;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor AlarmQuickHelp
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.AlarmQuickHelp;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor AlarmAreaList
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.AlarmAreaList;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor PrimaryAlarmArea
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.PrimaryAlarmArea;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ConditionLogic
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ConditionLogic;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor LimitExceeded
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.LimitExceeded;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Deadband
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Deadband;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor HighHighLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.HighHighLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor HighLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.HighLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor LowLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.LowLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor LowLowLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.LowLowLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ChangeRateLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ChangeRateLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor DeviationLimit
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.DeviationLimit;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor SoundFile
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.SoundFile;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor TypeSystemId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.TypeSystemId;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor DictionaryId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.DictionaryId;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor TypeId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.TypeId;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor Dictionary
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.Dictionary;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor TypeDescription
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.TypeDescription;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor ConsistencyWindow
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.ConsistencyWindow;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor WriteBehavior
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.WriteBehavior;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor UnconvertedItemId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.UnconvertedItemId;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor UnfilteredItemId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.UnfilteredItemId;
        }
    }

    [NotNull]
    public static DAPropertyDescriptor DataFilterValue
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return DAPropertyIds.DataFilterValue;
        }
    }

    // Object Identity

    /// <summary>
    ///Indicates whether the values of two specified <see cref="DAPropertyDescriptor"/> objects are equal.
    /// </summary>
    /// <param name="id1"></param>
    /// <param name="id2"></param>
    /// <returns><b>true</b> if <i>id1</i> and <i>id2</i> are equal; otherwise, <b>false</b>.</returns>
    public static bool operator ==([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
    {
        // The same reference, including both operands being null, counts as equal without calling
        // Equals.
        if (ReferenceEquals(id1, id2))
        {
            return true;
        }
        // The casts to object make the null tests use reference comparison instead of calling this
        // operator again, which would recurse without end.
        if ((((object) id1) == null) || (((object) id2) == null))
        {
            return false;
        }
        // This goes through Equals(object), which requires the exact same runtime type, so a
        // derived instance never equals a base instance with the same field values.
        return id1.Equals((object) id2);
    }

    /// <summary>
    /// Indicates whether the values of two specified <see cref="DAPropertyDescriptor"/> objects
    /// are not equal.
    /// </summary>
    /// <param name="id1"></param>
    /// <param name="id2"></param>
    /// <returns><b>true</b> if <i>id1</i> and <i>id2</i> are not equal; otherwise, <b>false</b>.</returns>
    public static bool operator !=([CanBeNull] DAPropertyDescriptor id1, [CanBeNull] DAPropertyDescriptor id2)
    {
        // Defining != as the negation of == keeps the two operators from ever disagreeing.
        return (!(id1 == id2));
    }

    // Conversions

    /// <summary>
    /// Converts the specified <see cref="DAPropertyIds"/> instance into a <see cref="DAPropertyDescriptor"/> instance.
    /// </summary>
    /// <param name="propertyIds">The input data.</param>
    /// <returns>
    /// <see cref="DAPropertyDescriptor"/> instance with settings corresponding to the
    /// other used instance.
    /// </returns>
    [NotNull]
    public static implicit operator DAPropertyDescriptor(DAPropertyIds propertyIds)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
        // Implicit conversion lets a DAPropertyIds member be written wherever a descriptor is
        // expected. The well-known getters above rely on this.
        return FromDAPropertyIds(propertyIds);
    }

    /// <summary>
    /// Converts the specified <see cref="long"/> instance into a <see cref="DAPropertyDescriptor"/> instance.
    /// </summary>
    /// <param name="value">The input data.</param>
    /// <returns>
    /// <see cref="DAPropertyDescriptor"/> instance with settings corresponding to the
    /// other used instance.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public static implicit operator DAPropertyDescriptor(long value)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
        // Implicit conversion from a bare number. It behaves the same as FromInt64.
        return FromInt64(value);
    }

    // Static methods

    /// <summary>
    /// Creates a new instance of <see cref="DAPropertyDescriptor"/> from a
    /// <see cref="DAPropertyIds"/> instance. (In a sense, this operates similar to a cast.)
    /// </summary>
    /// <param name="propertyIds"></param>
    /// <returns>New <see cref="DAPropertyDescriptor"/> instance.</returns>
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [NotNull]
    public static DAPropertyDescriptor FromDAPropertyIds(DAPropertyIds propertyIds)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
        // Every call allocates a new descriptor. Nothing is cached or shared between calls.
        return new DAPropertyDescriptor((DAPropertyId)propertyIds);
    }

    /// <summary>
    /// Creates a new instance of <see cref="DAPropertyDescriptor"/> from a
    /// <see cref="long"/> instance. (In a sense, this operates similar to a cast.)
    /// </summary>
    /// <param name="value"></param>
    /// <returns>New <see cref="DAPropertyDescriptor"/> instance.</returns>
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [NotNull]
    public static DAPropertyDescriptor FromInt64(long value)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
        // The value is first cast to the enum. A C# enum cast does not check that the number names
        // a defined member, so undefined numbers pass through.
        return new DAPropertyDescriptor((DAPropertyId)(DAPropertyIds)value);
    }

    /// <summary>
    /// Parses the <b>string</b> instance and returns a new <see cref="XmlQualifiedName"/>
    /// instance represented by it.
    /// </summary>
    /// <param name="s">The string to parse.</param>
    /// <returns>
    /// <see cref="XmlQualifiedName"/> instance represented by the input string.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
    public static XmlQualifiedName ParseQualifiedName([NotNull] string s)
    {
        ContractUtils.RequiresNotNull(s, "s");
        ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();

        // Internally, do the opposite to ToString()
        return XmlQualifiedNameExtension.Deserialize(s, "");
    }

    // Properties

    /// <summary>
    /// Determines whether the associated property descriptor is %null (i.e. specifies neither
    /// <see cref="PropertyId"/>).
    /// </summary>
    /// <returns><b>true</b> if the property descriptor is null; otherwise, <b>false</b>.</returns>
    [DefaultValue(true)]
    [Description("Determines whether the property descriptor is null, i.e. specifies neither property ID.")]
    [XmlIgnore]
    public bool IsNull
    {
        // Both parts must be at their defaults. A descriptor with PropertyId None but a non-empty
        // qualified name is not null. IsEmpty is true only when the name and the namespace are
        // both empty.
        get { return _propertyId == DAPropertyIds.None && _qualifiedName.IsEmpty; }
    }

    /// <summary>
    /// Gets or sets the value for the <see cref="PropertyId"/> property.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="value"/> is null.</exception>
    [DataMember]
    [DefaultValue(typeof (DAPropertyId), DefaultAsString)]
    [Description("The Property ID of the OPC property.")]
    [ValidValues(typeof (DAPropertyId))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof (ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    public DAPropertyId PropertyId
    {
        get { return _propertyId; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            Contract.Ensures(_propertyId != null);
        }
    }

    /// <summary>
    /// Gets or sets the value for the <see cref="QualifiedName"/> property.
    /// </summary>
    /// <value>The value for the <see cref="QualifiedName"/> property.</value>
    /// <exception cref="ArgumentNullException"> <paramref name="value"/> is null.</exception>
    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The qualified name for this property (used with OPC XML-DA).")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    public XmlQualifiedName QualifiedName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<XmlQualifiedName>();
            return _qualifiedName;
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            Contract.Ensures(_qualifiedName != null);
        }
    }

    /// <summary>
    /// Gets or sets the value for the <see cref="QualifiedNameString"/> property.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    ///   <paramref name="value"/> is null.</exception>
    [DefaultValue(DefaultQualifiedNameString)]
    [Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
    [XmlIgnore]
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    public string QualifiedNameString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return QualifiedName.ToString();
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            // Setting goes through the QualifiedName property, so any checks and notifications
            // made there also apply to the string form.
            QualifiedName = ParseQualifiedName(value);
        }
    }


    /// <summary>
    ///Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns><b>true</b> if the two objects are equal; otherwise, <b>false</b>.</returns>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(obj, null))
            return false;
        // The runtime types must match exactly. This keeps equality symmetric between this class
        // and any subclass.
        if (GetType() != obj.GetType())
            return false;
        return Equals((DAPropertyDescriptor) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
        // The hash combines the same two members that Equals compares, so equal descriptors hash
        // alike. Both members can be set, so an instance's hash changes if they change while it
        // sits in a hashed collection.
        return PropertyId.GetHashCode()
               ^ QualifiedName.GetHashCode();
    }

    /// <summary>
    /// Determines whether the <see cref="PropertyId"/> property is set (not null).
    /// </summary>
    /// <returns><b>true</b> if the <see cref="PropertyId"/> property is set; otherwise, <b>false</b>.</returns>
    [ContractVerification(false)]
    private bool HasPropertyId()
    {
        return _propertyId != null;
    }

    /// <summary>
    /// Makes a complete argument string, which appends an option specification with all the parameters
    /// which should be passed as arguments to <b>EasyOpcClientCmd</b>.
    /// </summary>
    /// <param name="informativeOnly">Determines whether to include options what just provide deeper information
    /// in the output.</param>
    /// <returns>The argument string.</returns>
    [NotNull]
    public string MakeArgumentString(bool informativeOnly)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        var stringBuilder = new CommandBuilderStringBuilder();

        // The PropertyId option is appended only when the member is set.
        if (PropertyId != null)
            stringBuilder.AppendOption("-PropertyId", PropertyId.ToString());
        // An empty qualified name adds no option, so a descriptor given only by number produces
        // just the -PropertyId option.
        if (!QualifiedName.IsEmpty)
            stringBuilder.AppendOption("-QualifiedName", QualifiedName.ToString());

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the string representation of this instance.
    /// </summary>
    /// <returns>String representation.</returns>
    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return QualifiedName.ToFormattedString(PropertyId);
    }

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance, containing the values taken from
    /// this instance.</returns>
    /// <filterpriority>2</filterpriority>
    object ICloneable.Clone()
    {
        // The ICloneable and COM Clone entry points both route to the one private Clone, so all
        // clones are shallow in the same way.
        return Clone();
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
    /// <exception cref="SecurityException">The caller does not have the required permission.</exception>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
        // These key names become part of the binary stream, and renaming either one stops older
        // streams from matching. Base data is added first.
        info.AddValue("PropertyId", PropertyId);
        info.AddValue("QualifiedName", QualifiedName);
    }

    #region Implementation of _DAPropertyDescriptor

    DAPropertyDescriptor _DAPropertyDescriptor.Clone()
    {
        return Clone();
    }

    string _DAPropertyDescriptor.DisplayString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ToString();
        }
    }

    string _DAPropertyDescriptor.QualifiedNameString
    {
        get { return QualifiedNameString; }
        // COM callers may pass null. It is mapped to the empty string because the managed setter
        // rejects null.
        set { QualifiedNameString = (value ?? DefaultAsString); }
    }

    // COM clients cannot reach System.Object.GetType, so it is exposed here. It returns the
    // runtime type, which may be a subclass.
    Type _DAPropertyDescriptor.GetType()
    {
        return GetType();
    }

    #endregion //Implementation of _DAPropertyDescriptor

    /// <summary>
    /// Determines whether this instance is equal to the specified <see cref="DAPropertyDescriptor"/>.
    /// </summary>
    /// <param name="propertyDescriptor">The <see cref="DAPropertyDescriptor"/> instance to check.</param>
    /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
    [ContractVerification(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] DAPropertyDescriptor propertyDescriptor)
    {
        ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

        // The static object.Equals overload handles null on either side and otherwise calls the
        // instance Equals of the first argument.
        return Equals(PropertyId, propertyDescriptor.PropertyId)
               && Equals(QualifiedName, propertyDescriptor.QualifiedName);
    }

    // The PropertyChanged backing field is marked NonSerialized, so a descriptor restored from a
    // binary stream starts with no subscribers.
    protected void OnPropertyChanged([NotNull] string propertyName)
    {
        ContractUtils.RequiresNotNull(propertyName, "propertyName");

        PropertyChanged.Raise(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Reads properties of this object from an <see cref="XmlReader"/> instance. The reader
    /// should position at, or before, the start element tag of this object.
    /// </summary>
    /// <param name="reader">The reader to read data from.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);

        // WriteXmlElement works the namespace out from the value being written, so it is taken from
        // the first element present; with no element, XmlNs is used. Elements are read in the same
        // order the writer emits them, after the base content.
        string xmlNs = (reader.IsStartElement("PropertyId") || reader.IsStartElement("QualifiedName")) ? reader.NamespaceURI : XmlNs;
        PropertyId = reader.DeserializeWithDefault<DAPropertyId>("PropertyId", xmlNs, DefaultPropertyId);
        // The default passed here must stay equal to the one given to SerializeWithDefault in
        // WriteXmlElement, so a value equal to the default reads back unchanged.
        QualifiedName = reader.DeserializeWithDefault<XmlQualifiedName>("QualifiedName", xmlNs, DefaultQualifiedName);
    }

    /// <summary>
    /// Writes properties of this object to an <see cref="XmlWriter"/> instance.
    /// </summary>
    /// <param name="writer">The writer to write data to.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);

        // Base content goes first, then PropertyId, then QualifiedName. ReadXmlElement consumes
        // them in that order.
        writer.SerializeWithDefault<DAPropertyId>("PropertyId", XmlNs, PropertyId, DefaultPropertyId);
        writer.SerializeWithDefault<XmlQualifiedName>("QualifiedName", XmlNs, QualifiedName, DefaultQualifiedName);
    }

    /// <summary>
    /// Indicates whether the <see cref="QualifiedName"/> property
    /// should be persisted.
    /// </summary>
    /// <returns><b>true</b> if the property should be persisted; otherwise, <b>false</b>.</returns>
    protected bool ShouldSerializeQualifiedName()
    {
        // DefaultQualifiedName returns a new object on every access. XmlQualifiedName's !=
        // compares name and namespace, not references, so a reference comparison would always
        // report a difference. The designer finds this method and ResetQualifiedName by their
        // names.
        return (QualifiedName != DefaultQualifiedName);
    }

    /// <summary>
    /// Resets the <see cref="QualifiedName"/> property to its preferred value.
    /// </summary>
    protected void ResetQualifiedName()
    {
        QualifiedName = DefaultQualifiedName;
    }

    #region Private methods

    /// <summary>
    /// Gets the XML namespace used for XML export and import.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return (QualifiedName.IsEmpty ? XmlNsDefault : QualifiedName.Namespace);
        }
    }

    [NotNull]
    private DAPropertyDescriptor Clone()
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
        // MemberwiseClone makes a shallow copy: the clone shares the same DAPropertyId and
        // XmlQualifiedName objects and also copies the PropertyChanged backing field, so existing
        // subscribers are notified by the clone too. The copy constructor instead builds a new
        // DAPropertyId and a new XmlQualifiedName.
        return (DAPropertyDescriptor) MemberwiseClone();
    }

    private void _propertyId_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");

        // Nested change names are prefixed with the field name. For example, an inner change to
        // "Value" is reported as "_propertyId.Value". The invariant culture keeps the string the
        // same on every locale.
        OnPropertyChanged(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", "_propertyId", propertyChangedEventArgs.PropertyName));
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both fields must never be null. The getters and ToString dereference them without
        // checking.
        Contract.Invariant(_propertyId != null);
        Contract.Invariant(_qualifiedName != null);
    }
    #endregion //Private methods
}
}
