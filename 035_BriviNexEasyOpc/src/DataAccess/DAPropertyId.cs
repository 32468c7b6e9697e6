namespace BriviNex.EasyOpc.DataAccess
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

/// <summary>
/// Represents an ItemProperties property identifier for an OPC Data Access server.
/// </summary>
/// <remarks>
/// <para>
/// The identifier can be either a standard numerical value, or a server vendor-specific code.
/// </para>
/// <para>
/// A null property Id instance has its <see cref="InternalValue"/> value
/// set to <see cref="DAPropertyIds.Null"/>, and its numerical value <see cref="NumericalValue"/> set to -1.
/// Also, its <see cref="IsNull"/> property is set to true.
/// </para>
/// <para>
/// Naturally, some property Ids may not be supported by the OPC server.
/// </para>
/// </remarks>
/// <seealso cref="DAPropertyIds"/>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAPropertyId))]
#pragma warning disable 612, 618
[Serializable]
#pragma warning restore 612, 618
[ComVisible(true)]
[BriviNex.BaseLib.Annotations.Designable]
[Description("The identifying number assigned by the OPC server to the property.")]
[Editor("BriviNex.EasyOpc.Design.DataAccess.DAPropertyIdEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[Guid("558D42E1-1548-4E77-B81C-D5D1B3B8E290")]
[InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(DAPropertyId))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(DAPropertyIdConverter))]
public sealed partial class DAPropertyId :
    Info,
    _DAPropertyId,
    ICloneable,
    INotifyPropertyChanged,
    IStandardNamed
{

    public const string DefaultAsString = "";
    public const DAPropertyIds DefaultInternalValue = DAPropertyIds.Null;
    public const bool DefaultIsNull = true;
    // Must equal (long)DefaultInternalValue. Both are used as defaults, one for InternalValue and
    // one for NumericalValue and the XML element.
    public const long DefaultNumericalValue = -1;

    // Built on first use of StandardNamedValues. Lazy's default mode runs the factory only once,
    // even when first accessed from several threads.
    [NotNull]
    static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(
        () =>
        {
            return new EnumNamedValues(typeof(DAPropertyIds));
        }
    );

    // Only the static constructor fills this. Afterwards it is only read, so lookups from several
    // threads do not need a lock.
    [NotNull]
    private static readonly Dictionary<DAPropertyIds, DAPropertyInfo> PropertyInfoDictionary;

    // The only instance state. Equality, hashing, names, types and both serializations all derive
    // from it.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DAPropertyIds m__internalValue;

    [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
    static DAPropertyId()
    {
        // Item properties
        PropertyInfoDictionary = new Dictionary<DAPropertyIds, DAPropertyInfo>();
        // Dictionary.Add throws on a duplicate key. A repeated entry here would fail the type
        // initializer and make every use of the class throw TypeInitializationException.
        PropertyInfoDictionary.Add(DAPropertyIds.DataType, new DAPropertyInfo() { Type = typeof(System.Int16), Name = "DataType" });
        PropertyInfoDictionary.Add(DAPropertyIds.Value, new DAPropertyInfo() { Type = typeof(object), Name = "Value" });
        PropertyInfoDictionary.Add(DAPropertyIds.Quality, new DAPropertyInfo() { Type = typeof(System.Int16), Name = "Quality" });
        PropertyInfoDictionary.Add(DAPropertyIds.Timestamp, new DAPropertyInfo() { Type = typeof(System.DateTime), Name = "Timestamp" });
        PropertyInfoDictionary.Add(DAPropertyIds.AccessRights, new DAPropertyInfo() { Type = typeof(System.Int32), Name = "AccessRights" });
        PropertyInfoDictionary.Add(DAPropertyIds.ScanRate, new DAPropertyInfo() { Type = typeof(System.Single), Name = "ScanRate" });
        PropertyInfoDictionary.Add(DAPropertyIds.EUType, new DAPropertyInfo() { Type = typeof(System.Int32), Name = "EUType" });
        PropertyInfoDictionary.Add(DAPropertyIds.EUInfo, new DAPropertyInfo() { Type = typeof(string[]), Name = "EUInfo" });
        PropertyInfoDictionary.Add(DAPropertyIds.EUUnits, new DAPropertyInfo() { Type = typeof(System.String), Name = "EUUnits" });
        PropertyInfoDictionary.Add(DAPropertyIds.Description, new DAPropertyInfo() { Type = typeof(System.String), Name = "Description" });
        PropertyInfoDictionary.Add(DAPropertyIds.HighEU, new DAPropertyInfo() { Type = typeof(System.Double), Name = "HighEU" });
        PropertyInfoDictionary.Add(DAPropertyIds.LowEU, new DAPropertyInfo() { Type = typeof(System.Double), Name = "LowEU" });
        PropertyInfoDictionary.Add(DAPropertyIds.HighIR, new DAPropertyInfo() { Type = typeof(System.Double), Name = "HighIR" });
        PropertyInfoDictionary.Add(DAPropertyIds.LowIR, new DAPropertyInfo() { Type = typeof(System.Double), Name = "LowIR" });
        PropertyInfoDictionary.Add(DAPropertyIds.CloseLabel, new DAPropertyInfo() { Type = typeof(System.String), Name = "CloseLabel" });
        PropertyInfoDictionary.Add(DAPropertyIds.OpenLabel, new DAPropertyInfo() { Type = typeof(System.String), Name = "OpenLabel" });
        PropertyInfoDictionary.Add(DAPropertyIds.TimeZone, new DAPropertyInfo() { Type = typeof(System.Int32), Name = "TimeZone" });
        PropertyInfoDictionary.Add(DAPropertyIds.ConditionStatus, new DAPropertyInfo() { Type = typeof(System.String), Name = "ConditionStatus" });
        PropertyInfoDictionary.Add(DAPropertyIds.AlarmQuickHelp, new DAPropertyInfo() { Type = typeof(System.String), Name = "AlarmQuickHelp" });
        PropertyInfoDictionary.Add(DAPropertyIds.AlarmAreaList, new DAPropertyInfo() { Type = typeof(string[]), Name = "AlarmAreaList" });
        PropertyInfoDictionary.Add(DAPropertyIds.PrimaryAlarmArea, new DAPropertyInfo() { Type = typeof(System.String), Name = "PrimaryAlarmArea" });
        PropertyInfoDictionary.Add(DAPropertyIds.ConditionLogic, new DAPropertyInfo() { Type = typeof(System.String), Name = "ConditionLogic" });
        PropertyInfoDictionary.Add(DAPropertyIds.LimitExceeded, new DAPropertyInfo() { Type = typeof(System.String), Name = "LimitExceeded" });
        PropertyInfoDictionary.Add(DAPropertyIds.Deadband, new DAPropertyInfo() { Type = typeof(System.Double), Name = "Deadband" });
        PropertyInfoDictionary.Add(DAPropertyIds.HighHighLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "HighHighLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.HighLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "HighLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.LowLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "LowLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.LowLowLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "LowLowLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.ChangeRateLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "ChangeRateLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.DeviationLimit, new DAPropertyInfo() { Type = typeof(System.Double), Name = "DeviationLimit" });
        PropertyInfoDictionary.Add(DAPropertyIds.SoundFile, new DAPropertyInfo() { Type = typeof(System.String), Name = "SoundFile" });
        // Entries from here on set only Name, so they get typeof(object) from the DAPropertyInfo
        // constructor.
        PropertyInfoDictionary.Add(DAPropertyIds.TypeSystemId, new DAPropertyInfo() { Name = "TypeSystemId" });
        PropertyInfoDictionary.Add(DAPropertyIds.DictionaryId, new DAPropertyInfo() { Name = "DictionaryId" });
        PropertyInfoDictionary.Add(DAPropertyIds.TypeId, new DAPropertyInfo() { Name = "TypeId" });
        PropertyInfoDictionary.Add(DAPropertyIds.Dictionary, new DAPropertyInfo() { Name = "Dictionary" });
        PropertyInfoDictionary.Add(DAPropertyIds.TypeDescription, new DAPropertyInfo() { Name = "TypeDescription" });
        PropertyInfoDictionary.Add(DAPropertyIds.ConsistencyWindow, new DAPropertyInfo() { Name = "ConsistencyWindow" });
        PropertyInfoDictionary.Add(DAPropertyIds.WriteBehavior, new DAPropertyInfo() { Name = "WriteBehavior" });
        PropertyInfoDictionary.Add(DAPropertyIds.UnconvertedItemId, new DAPropertyInfo() { Name = "UnconvertedItemId" });
        PropertyInfoDictionary.Add(DAPropertyIds.UnfilteredItemId, new DAPropertyInfo() { Name = "UnfilteredItemId" });
        PropertyInfoDictionary.Add(DAPropertyIds.DataFilterValue, new DAPropertyInfo() { Name = "DataFilterValue" });
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyId"/> class.
    /// </summary>
    public DAPropertyId()
        : this(DAPropertyIds.Null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyId"/> class
    /// with the same value as the specified instance.
    /// </summary>
    /// <param name="propertyId">The instance to copy the value from.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="propertyId"/> parameter is <see langword="null" />.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public DAPropertyId([NotNull] DAPropertyId propertyId)
        : this(propertyId.InternalValue)
    {
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyId"/> class.
    /// with the specified internal value.
    /// </summary>
    /// <param name="internalValue">The initial internal value.</param>
    public DAPropertyId(DAPropertyIds internalValue)
    {
        // Constructors assign the field directly and raise no PropertyChanged. A new instance has
        // no subscribers anyway.
        m__internalValue = internalValue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyId"/> class.
    /// with the specified numerical value.
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public DAPropertyId(long numericalValue)
        : this((DAPropertyIds)numericalValue)
    {
    }

#pragma warning disable 612, 618
    private DAPropertyId([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
        NumericalValue = info.GetInt64("NumericalValue");
    }
#pragma warning restore 612, 618

    /// <summary>
    /// Gets a new instance of the <see cref="DAPropertyId"/> class with the default value.
    /// </summary>
    /// <value>
    /// The new instance of the <see cref="DAPropertyId"/> class that has the default value.
    /// </value>
    [NotNull]
    public static DAPropertyId Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId>();
            // Each call returns a new instance, so changes to the returned object never affect
            // later callers.
            return new DAPropertyId(DefaultInternalValue);
        }
    }

    /// <summary>
    /// Tests whether two specified instances of the <see cref="DAPropertyId"/> class are equivalent.
    /// </summary>
    /// <param name="propertyId1">The first instance to test.</param>
    /// <returns><see langword="true"/> if both parameters are equal; otherwise <see langword="false"/>.</returns>
    /// <remarks>
    /// Two references are considered equal if they both are <see langword="null"/>,
    /// or if the <see cref="DAPropertyId.Equals(object)"/> returns <see langword="true"/>.
    /// </remarks>
    public static bool operator ==([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
    {
        // If both are null reference, or actually the same instance, return true.
        if (Object.ReferenceEquals(propertyId1, propertyId2))
        {
            return true;
        }

        // If either one is null reference, return false.
        if ((object)propertyId1 == null || (object)propertyId2 == null)
        {
            return false;
        }

        // Call the "Equals()" method
        return propertyId1.Equals(propertyId2);
    }

    /// <summary>
    /// Tests whether two specified instances of the <see cref="DAPropertyId"/> class are not equivalent.
    /// </summary>
    /// <param name="propertyId1">The first instance to test.</param>
    /// <returns><see langword="true"/> if both parameters are not equal; otherwise <see langword="false"/>.</returns>
    /// <remarks>
    /// Two references are considered equal if they both are <see langword="null"/>,
    /// or if the <see cref="DAPropertyId.Equals(object)"/> returns <see langword="true"/>.
    /// </remarks>
    public static bool operator !=([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
    {
        return (!(propertyId1 == propertyId2));
    }

    /// <summary>
    /// Returns the numerical value of the Data Access property Id.
    /// </summary>
    /// <param name="propertyId"> The instance to convert. </param>
    /// <returns>
    /// The numerical value of the Data Access property Id.
    /// </returns>
    public static implicit operator long([CanBeNull] DAPropertyId propertyId)
    {
        return ToInt64(propertyId);
    }

    /// <summary>
    /// Returns the instance of the <see cref="DAPropertyId"/> class represented by the specified numerical value.
    /// </summary>
    /// <param name="numericalValue">The numerical value.</param>
    /// <returns>
    /// The instance of the <see cref="DAPropertyId"/> class.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public static implicit operator DAPropertyId(long numericalValue)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyId>();
        // The long is cast to the enum with no range check, so any number, named or
        // vendor-specific, is accepted and kept exactly.
        return new DAPropertyId(numericalValue);
    }

    /// <summary>
    /// Returns the instance of the <see cref="DAPropertyId"/> class represented by the specified internal (enumerated) value.
    /// </summary>
    /// <param name="internalValue">The internal (enumerated) value.</param>
    /// <returns>
    /// The instance of the <see cref="DAPropertyId"/> class.
    /// </returns>
    [NotNull]
    public static implicit operator DAPropertyId(DAPropertyIds internalValue)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyId>();
        return new DAPropertyId(internalValue);
    }

    /// <summary>
    /// Returns the internal value of the Data Access property Id.
    /// </summary>
    /// <param name="propertyId"> The instance to convert. </param>
    /// <returns>
    /// The internal value of the Data Access property Id.
    /// </returns>
    public static implicit operator DAPropertyIds([CanBeNull] DAPropertyId propertyId)
    {
        return ToDAPropertyIds(propertyId);
    }

    /// <summary>
    /// Returns the instance of the <see cref="DAPropertyId"/> class represented by the specified internal (enumerated) value.
    /// </summary>
    /// <param name="internalValue">The internal (enumerated) value.</param>
    /// <returns>
    /// The instance of the <see cref="DAPropertyId"/> class.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAPropertyId FromDAPropertyIds(DAPropertyIds internalValue)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyId>();
        return new DAPropertyId(internalValue);
    }

    /// <summary>
    /// Returns the instance of the <see cref="DAPropertyId"/> class represented by the specified Int64 value.
    /// </summary>
    /// <param name="value">The numerical value to convert.</param>
    /// <returns>
    /// The instance of the <see cref="DAPropertyId"/> class that is equivalent to the specified Int64 value.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAPropertyId FromInt64(long value)
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyId>();
        return new DAPropertyId(value);
    }

    /// <summary>
    /// Returns the .NET type of the specified OPC Data Access property identifier, but without any specific correction for the OPC Server CLSID.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static Type GetPropertyType(DAPropertyIds propertyId)
    {
        ContractUtils.EnsuresNotNullResult<Type>();
        DAPropertyInfo info;
        // On a miss TryGetValue leaves info null, so unlisted identifiers, including
        // vendor-specific codes, fall back to typeof(object).
        PropertyInfoDictionary.TryGetValue(propertyId, out info);
        if (info != null)
            return info.Type;
        return typeof(object);
    }

    /// <summary>
    /// Returns the .NET type of the specified OPC Data Access property identifier, considering also the identity of the OPC Data Access server.
    /// </summary>
    /// <param name="propertyId">The property identifier.</param>
    /// <param name="serverClsid">The CLSID of the OPC server.</param>
    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static Type GetPropertyType(DAPropertyIds propertyId, Guid serverClsid)
    {
        ContractUtils.EnsuresNotNullResult<Type>();
        // serverClsid does not affect the result, which always equals GetPropertyType(propertyId).
        return GetPropertyType(propertyId);
    }

    /// <summary>
    /// Returns the name of the Data Access property Id, but without any specific correction for the OPC Server CLSID.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static string GetName(DAPropertyIds propertyId)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        DAPropertyInfo info;
        PropertyInfoDictionary.TryGetValue(propertyId, out info);
        if (info != null)
            return info.Name;
        // For an identifier not in the table this is the enum's own text: the member name if it
        // has one, otherwise the decimal number, e.g. "5001".
        return propertyId.ToString();
    }

    /// <summary>
    /// Returns the name of the Data Access property Id, considering also the identity of the OPC Data Access server.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static string GetName(DAPropertyIds propertyId, Guid serverClsid)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        // serverClsid does not affect the result, which always equals GetName(propertyId).
        return GetName(propertyId);
    }

    /// <summary>
    /// Returns the internal value of the Data Access property Id.
    /// </summary>
    /// <param name="propertyId"> The instance to convert. </param>
    /// <returns>
    /// The internal value of the Data Access property Id.
    /// If <paramref name="propertyId"/> is a null reference, returns <see cref="DAPropertyIds.Null"/>.
    /// </returns>
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAPropertyIds ToDAPropertyIds([CanBeNull] DAPropertyId propertyId)
    {
        // A null reference maps to DAPropertyIds.Null, so converting null to long or to the enum
        // gives the same value as a default instance instead of throwing.
        return (propertyId == null ? DAPropertyIds.Null : propertyId.InternalValue);
    }

    /// <summary>
    /// Returns the numerical value of the Data Access property Id.
    /// </summary>
    /// <param name="propertyId"> The instance to convert. </param>
    /// <returns>
    /// The numerical value of the Data Access property Id.
    /// If <paramref name="propertyId"/> is a null reference, returns the numerical value of <see cref="DAPropertyIds.Null"/>.
    /// </returns>
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static long ToInt64([CanBeNull] DAPropertyId propertyId)
    {
        // For a null reference or a default instance this is DefaultNumericalValue.
        return (long)ToDAPropertyIds(propertyId);
    }

    [NotNull]
    private static INamedValues StandardNamedValues
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<INamedValues>();
            return LazyStandardNamedValues.Value;
        }
    }

    /// <summary>
    /// Gets or sets the internal (enumerated) value of the Data Access property Id.
    /// </summary>
    /// <seealso cref="NumericalValue"/>
    [DefaultValue(DefaultInternalValue)]
    [Description("The internal (enumerated) value of the property Id.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public DAPropertyIds InternalValue
    {
        get
        {
            return m__internalValue;
        }
        set
        {
            // Raises the event even when the value is unchanged. Copying the handler to a local
            // means an unsubscribe between the check and the call cannot turn it into a null
            // invocation.
            m__internalValue = value;
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("InternalValue"));
        }
    }

    /// <summary>
    /// Determines whether the Data Access Property Id is null.
    /// </summary>
    [DefaultValue(DefaultIsNull)]
    [Description("Determines whether the property Id is null.")]
    [Category("Classification")]
    public bool IsNull
    {
        get
        {
            // Derived from the stored value, with no field or change event of its own.
            // RefreshProperties.All on the setters makes a property grid re-read it.
            return (m__internalValue == DAPropertyIds.Null);
        }
    }

    /// <summary>
    /// Gets or sets the property Id's numerical value.
    /// </summary>
    /// <seealso cref="InternalValue"/>
    [DefaultValue(DefaultNumericalValue)]
    [Description("The numerical (integer) value of the property Id.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public long NumericalValue
    {
        get
        {
            return (long)m__internalValue;
        }
        set
        {
            // Goes through the two implicit conversions, creating a temporary instance. The stored
            // result equals a direct cast of value to DAPropertyIds, and no range check is made.
            m__internalValue = (DAPropertyIds)(DAPropertyId)value;
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("NumericalValue"));
        }
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="DAPropertyId"/>.
    /// </summary>
    /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="DAPropertyId"/>.</param>
    /// <returns>
    /// <see langword="true"/> if the specified <see cref="Object"/> is equal to the current <see cref="DAPropertyId"/>;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The usual chain of tests
        if (obj == null || GetType() != obj.GetType())
            return false;
        DAPropertyId other = (DAPropertyId)obj;
        // The static type of other is DAPropertyId, so this binds to the private typed overload,
        // not back to Equals(object).
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="DAPropertyId" />.
    /// </returns>
    public override int GetHashCode()
    {
        // Equality and hashing both use only m__internalValue, so they stay consistent. The value
        // is mutable, so changing InternalValue or NumericalValue while the instance is a
        // dictionary key or set member makes it unreachable there.
        return m__internalValue.GetHashCode();
    }

    /// <summary>
    /// Returns the name of the Data Access property Id,
    /// but without any specific correction for the OPC Server CLSID.
    /// </summary>
    /// <returns>
    /// The name of the current instance of the property Id.
    /// </returns>
    [NotNull]
    public string GetName()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return GetName(m__internalValue);
    }

    /// <summary>
    /// Returns the name of the Data Access property Id,
    /// </summary>
    /// <returns>
    /// The name of the current instance of the property Id.
    /// </returns>
    [NotNull]
    public string GetName(Guid serverClsid)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        // The CLSID is not used, so this matches GetName().
        return GetName();
    }

    /// <summary>
    /// Returns the .NET type of the Data Access property Id, but without any specific correction for the OPC Server CLSID.
    /// </summary>
    /// <returns>
    /// The .NET type of the current instance of the property Id.
    /// </returns>
    [NotNull]
    public Type GetPropertyType()
    {
        ContractUtils.EnsuresNotNullResult<Type>();
        return GetPropertyType(m__internalValue);
    }

    /// <summary>
    /// Returns the .NET type of the Data Access property Id
    /// </summary>
    /// <returns>
    /// The .NET type of the current instance of the property Id.
    /// </returns>
    [NotNull]
    public Type GetPropertyType(Guid serverClsid)
    {
        ContractUtils.EnsuresNotNullResult<Type>();
        // The CLSID is not used, so this matches GetPropertyType().
        return GetPropertyType();
    }

    /// <summary> Returns a string that represents the current object. </summary>
    /// <returns> A string that represents the current object. </returns>
    [NotNull]
    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        // Gives the enum text, not the table name. For a member these are the same, and for an
        // unnamed number both are its decimal digits.
        return m__internalValue.ToString();
    }

    // Explicit implementation, so Clone shows only through ICloneable. The copy gets the value but
    // no PropertyChanged subscribers.
    object ICloneable.Clone()
    {
        return Clone();
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    /// <seealso cref="PropertyChangedEventHandler"/>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

#pragma warning disable 612, 618
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // The base data is added first, then the value under the key "NumericalValue".
        // SerializationInfo.AddValue throws if a key is added twice, so the base must not use this
        // name.
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
        info.AddValue("NumericalValue", NumericalValue);
    }
#pragma warning restore 612, 618

    // COM clients get the same text as ToString, i.e. the enum text of the stored value.
    string _DAPropertyId.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [InvalidValue("unk", typeof(ArgumentException))]
    [PropertyBehavior(false)]
    [ValidValue("")]
    [ValidValue("Null")]
    [ValidValue("None")]
    [ValidValue("Value")]
    string _DAPropertyId.StandardName
    {
        get
        {
            return StandardName;
        }
        set
        {
            // A null from COM becomes the empty string before it reaches StandardName.
            StandardName = (value ?? "");
        }
    }

    string _DAPropertyId.GetName(string serverClsidString)
    {
        // A null string means no server and uses the plain overload. A malformed string makes
        // Guid.Parse throw FormatException. A valid one gives the same result, because the CLSID
        // does not change the name.
        if (serverClsidString != null)
            return GetName(Guid.Parse(serverClsidString));
        return GetName();
    }

    Type _DAPropertyId.GetPropertyType(string serverClsidString)
    {
        // Same rule as GetName. A null string skips parsing, and a parsed CLSID gives the same
        // type as the plain overload.
        if (serverClsidString != null)
            return GetPropertyType(Guid.Parse(serverClsidString));
        return GetPropertyType();
    }

    int _DAPropertyId.NumericalValue
    {
        get
        {
            // Keeps only the low 32 bits of the stored long, so 4294967295 is returned as -1 in an
            // unchecked context.
            return (int)NumericalValue;
        }
        set
        {
            // The COM value is read as unsigned before widening, so -1 from a COM client is stored
            // as 4294967295 and 5001 stays 5001. In an unchecked context the getter's int cast
            // folds 4294967295 back to -1, so a value set and read through COM comes back
            // unchanged.
            NumericalValue = (uint)value;
        }
    }

    /// <summary>
    /// Processes the derived XML element contents.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");
        base.ReadXmlElement(reader);
        // The base content is read first and this element last, in the same order WriteXmlElement
        // writes them. XmlReader moves forward only, so the two orders must stay in step.
        // DefaultNumericalValue is passed to the helper as the default.
        NumericalValue = reader.ReadElementContentAsLongWithDefault("NumericalValue", XmlNs, DefaultNumericalValue);
    }

    /// <summary>
    /// Generates the derived XML element contents.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");
        base.WriteXmlElement(writer);
        // InternalValue is XmlIgnore, so this element alone carries the identifier in XML.
        writer.WriteElementStringAsLongWithDefault("NumericalValue", XmlNs, NumericalValue, DefaultNumericalValue);
    }

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Read and write both use this namespace. Changing it breaks reading of XML written
            // before the change.
            return _QualifiedName.XmlNamespace;
        }
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [NotNull]
    private DAPropertyId Clone()
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyId>();
        // The copy constructor copies only InternalValue.
        return new DAPropertyId(this);
    }

    private bool Equals([NotNull] DAPropertyId other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        // Compares the underlying numbers, so instances built from the same long are equal whether
        // or not that number has a member name.
        return (m__internalValue == other.m__internalValue);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Gives COM clients the runtime type through the base implementation, since the COM interface
    // declares its own GetType.
    Type _DAPropertyId.GetType()
    {
        return base.GetType();
    }

    // The per-identifier entry in the static table, pairing a display name with the .NET type of
    // the property's value.
    private class DAPropertyInfo
    {
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Type Type;

        /// <summary>
        /// Every entry in the table sets Name. GetName returns it unchecked, so an entry without a
        /// Name would break GetName's non-null result.
        /// </summary>
        [CanBeNull]
        public string Name;

        public DAPropertyInfo()
        {
            // Keeps Type non-null for entries that set only Name, which the invariant below
            // requires.
            Type = typeof(object);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Type != null);
        }
    }

}
}
