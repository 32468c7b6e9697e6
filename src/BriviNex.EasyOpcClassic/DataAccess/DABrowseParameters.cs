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
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess;

/// <summary>
/// Contains filter string for OPC node tree browsing using the OPC DA Browse method.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._DABrowseParameters))]
[ComVisible(true)]
[Description(@"Contains filtering conditions for OPC Data Access node browsing.")]
[Designable]
[DisplayName(@"OPC-DA Browse Parameters")]
[Guid("662D7CC7-E83C-462E-90B4-6B4351466A5A")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(DABrowseParameters))]
[Instances("BriviNex.EasyOpcFactory.DataAccess.DABrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
[KnownType(typeof(DAAccessRight))]
[KnownType(typeof(DABrowseFilter))]
public sealed class DABrowseParameters : Parameters, ComTypes._DABrowseParameters
{
    /// <summary>
    /// Specifies the default value of the <see cref="BrowseFilter" /> property.
    /// </summary>
    public const DABrowseFilter DefaultBrowseFilter = DABrowseFilter.All;
    /// <summary>
    /// Specifies the default value of the <see cref="ElementNameFilter" /> property.
    /// </summary>
    public const string DefaultElementNameFilter = "";
    /// <summary>
    /// Specifies the default value of the <see cref="VendorFilter" /> property.
    /// </summary>
    public const string DefaultVendorFilter = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with all filters based on defaults.
    /// </summary>
    public DABrowseParameters()
        : this(DABrowseFilter.All, "", "", DefaultDataTypeFilter, DefaultAccessRightsFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with specific filters.
    /// </summary>
    /// <param name="browseFilter">A browse filter.</param>
    /// <param name="elementNameFilter">An element name filter.</param>
    /// <param name="vendorFilter">A vendor filter.</param>
    /// <param name="dataTypeFilter">A data type filter. Cannot include the VT_ARRAY flag.</param>
    /// <param name="accessRightsFilter">An access rights filter.</param>
    public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter,
        [NotNull] VarType dataTypeFilter, [NotNull] DAAccessRight accessRightsFilter)
    {
        Always.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
        Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        Always.RequiresNotNull(dataTypeFilter, nameof(dataTypeFilter));
        // The data type is validated before any field is assigned, so a rejected VarType never
        // leaves a half-built instance; the null check on the line above must come first because
        // validation reads the value.
        DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
        Always.RequiresNotNull(accessRightsFilter, nameof(accessRightsFilter));

        // BrowseFilter is set without a range check; only the ValidValue attributes on the
        // property list All, Branches, Leaves, Flat and None, so an out-of-range enum value is
        // stored as given.
        BrowseFilter = browseFilter;
        _elementNameFilter = elementNameFilter;
        _vendorFilter = vendorFilter;
        _dataTypeFilter = dataTypeFilter;
        _accessRightsFilter = accessRightsFilter;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with specific filters.
    /// </summary>
    /// <param name="browseFilter">A browse filter.</param>
    /// <param name="elementNameFilter">An element name filter.</param>
    /// <param name="vendorFilter">A vendor filter.</param>
    /// <param name="dataTypeFilter">A data type filter. Cannot include the VT_ARRAY flag.</param>
    public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter,
        [NotNull] VarType dataTypeFilter)
        : this(browseFilter,
            Always.PassThroughNonNull(elementNameFilter, nameof(elementNameFilter)),
            Always.PassThroughNonNull(vendorFilter, nameof(vendorFilter)),
            Always.PassThroughNonNull(dataTypeFilter, nameof(dataTypeFilter)),
            DefaultAccessRightsFilter)
    {
        // The data type is validated again after the chained constructor has already checked it.
        // Both checks run on the same argument, so a value containing the VT_ARRAY flag fails
        // before this body is reached.
        DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with the two filters specified, others at defaults.
    /// </summary>
    /// <param name="browseFilter">A browse filter.</param>
    /// <param name="elementNameFilter">An element name filter.</param>
    /// <param name="vendorFilter">A vendor filter.</param>
    public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter)
        : this(browseFilter,
            Always.PassThroughNonNull(elementNameFilter, nameof(elementNameFilter)),
            Always.PassThroughNonNull(vendorFilter, nameof(vendorFilter)),
            DefaultDataTypeFilter, DefaultAccessRightsFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with specific filter string and browse filter, others at defaults.
    /// </summary>
    /// <param name="browseFilter">A browse filter.</param>
    /// <param name="elementNameFilter">An element name filter.</param>
    public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter)
        : this(browseFilter, Always.PassThroughNonNull(elementNameFilter, nameof(elementNameFilter)), "",
            DefaultDataTypeFilter, DefaultAccessRightsFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// with specific filter string, others at defaults.
    /// </summary>
    /// <param name="browseFilter">A browse filter.</param>
    public DABrowseParameters(DABrowseFilter browseFilter)
        : this(browseFilter, "", "", DefaultDataTypeFilter, DefaultAccessRightsFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" /> class
    /// using an existing instance.
    /// </summary>
    /// <param name="browseParameters">The existing instance.</param>
    public DABrowseParameters([NotNull] DABrowseParameters browseParameters)
        : this(Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).BrowseFilter,
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).ElementNameFilter,
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).VendorFilter,
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).DataTypeFilter,
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).AccessRightsFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DABrowseParameters" />
    /// with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    private DABrowseParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // BrowseFilter
        BrowseFilter = info.GetObject<DABrowseFilter>("BrowseFilter");
        // ElementNameFilter
        _elementNameFilter = info.GetStringNotNull("ElementNameFilter");
        // VendorFilter
        _vendorFilter = info.GetStringNotNull("VendorFilter");
        // DataTypeFilter
        _dataTypeFilter = info.GetObjectNotNull<VarType>("DataTypeFilter");
        // AccessRightsFilter
        _accessRightsFilter = info.GetObjectNotNull<DAAccessRight>("AccessRightsFilter");
    }

    /// <summary>
    /// Gets the default value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DABrowseParameters Default => new();

    /// <summary>
    /// Gets the default value of the <see cref="AccessRightsFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAAccessRight DefaultAccessRightsFilter => DAAccessRights.None;

    /// <summary>
    /// Gets the default value of the <see cref="DataTypeFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static VarType DefaultDataTypeFilter => VarTypes.Empty;

    /// <summary>
    /// Gets an empty instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DABrowseParameters Empty => new();

    /// <summary>
    /// Determines whether two instances are equal.
    /// </summary>
    /// <param name="nodeFilter1">The first instance.</param>
    /// <param name="nodeFilter2">The second instance.</param>
    /// <returns>True if the instances are equal.</returns>
    public static bool operator ==([CanBeNull] DABrowseParameters nodeFilter1,
        [CanBeNull] DABrowseParameters nodeFilter2)
    {
        // The reference check comes first so that two nulls compare equal and the same instance is
        // answered without comparing its fields.
        if (ReferenceEquals(nodeFilter1, nodeFilter2))
            return true;
        // Exactly one side is null at this point, because both-null was handled above; this guards
        // the Equals call below from a null receiver.
        if (nodeFilter1 is null || nodeFilter2 is null)
            return false;
        return nodeFilter1.Equals(nodeFilter2);
    }

    /// <summary>
    /// Determines whether two instances are not equal.
    /// </summary>
    /// <param name="nodeFilter1">The first instance.</param>
    /// <param name="nodeFilter2">The second instance.</param>
    /// <returns>True if the instances are not equal.</returns>
    public static bool operator !=([CanBeNull] DABrowseParameters nodeFilter1,
        [CanBeNull] DABrowseParameters nodeFilter2)
    {
        // Defined through == so the two operators can never disagree, including in the null cases.
        return !(nodeFilter1 == nodeFilter2);
    }

    /// <summary>
    /// Gets or sets the browse filter.
    /// </summary>
    /// <value>
    /// A <see cref="DABrowseFilter" /> specifying the browse filter.
    /// </value>
    /// <remarks>
    /// <para>
    /// The default value can be represented as: DABrowseFilter.All
    /// </para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DABrowseFilter.All)]
    [Description(@"Specifies which subset of browse elements to return (branches, leaves, or both).")]
    [DisplayName(@"Browse Filter")]
    [ValidValue(DABrowseFilter.All)]
    [ValidValue(DABrowseFilter.Branches)]
    [ValidValue(DABrowseFilter.Leaves)]
    [ValidValue(DABrowseFilter.Flat)]
    [ValidValue(DABrowseFilter.None)]
    [PropertyBehavior(true)]
    public DABrowseFilter BrowseFilter { get; set; }

    /// <summary>
    /// Gets or sets the element name filter.
    /// </summary>
    /// <value>
    /// A <see cref="String" /> value with wildcards specifying the element name filter.
    /// Can be an empty string for no filtering.
    /// </value>
    /// <remarks>
    /// <para>
    /// The default value can be represented as: ""
    /// </para>
    /// </remarks>
    [DataMember]
    [DefaultValue("")]
    [Description(@"A wildcard string to filter the returned element names (empty string for no filtering).")]
    [DisplayName(@"Element Name Filter")]
    [ValidValues(typeof(String))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public string ElementNameFilter
    {
        get => _elementNameFilter;
        set
        {
            // The setter rejects null, so the property keeps its non-null annotation after
            // construction. An empty string is allowed and means no filtering.
            Always.RequiresNotNull(value);
            _elementNameFilter = value;
        }
    }

    /// <summary>
    /// Gets or sets the vendor filter.
    /// </summary>
    /// <value>
    /// A <see cref="String" /> value specifying a server specific filter string.
    /// Can be an empty string for no filtering.
    /// </value>
    /// <remarks>
    /// <para>
    /// The default value can be represented as: ""
    /// </para>
    /// </remarks>
    [DataMember]
    [DefaultValue("")]
    [Description(@"A server specific filter string (empty string for no filtering).")]
    [DisplayName(@"Vendor Filter")]
    [ValidValues(typeof(String))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public string VendorFilter
    {
        get => _vendorFilter;
        set
        {
            // The same non-null rule as ElementNameFilter applies; null is rejected rather than
            // mapped to empty, and only the COM path maps null to the empty string.
            Always.RequiresNotNull(value);
            _vendorFilter = value;
        }
    }

    /// <summary>
    /// Gets or sets the data type filter.
    /// </summary>
    /// <value>
    /// A <see cref="VarType" /> specifying filter for data type.
    /// </value>
    /// <remarks>
    /// <para>
    /// The default value can be represented as: VarTypes.Empty
    /// </para>
    /// </remarks>
    [DataMember]
    [Description(@"Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
    [DisplayName(@"Data Type Filter")]
    [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public VarType DataTypeFilter
    {
        get => _dataTypeFilter;
        set
        {
            Always.RequiresNotNull(value);
            // The setter applies the same validity rule as the constructor, so an instance can
            // never hold an invalid data type through either path. The null check comes first so
            // that IsValidDataType never sees null.
            Always.Requires<ArgumentException>(DAUtilities.IsValidDataType(value));
            _dataTypeFilter = value;
        }
    }

    /// <summary>
    /// Gets or sets the access rights filter.
    /// </summary>
    /// <value>
    /// A <see cref="DAAccessRight" /> specifying the access rights filter.
    /// </value>
    /// <remarks>
    /// <para>
    /// The default value can be represented as: DAAccessRights.None
    /// </para>
    /// </remarks>
    [Description(@"Specifies to only return nodes with certain access rights. Use None for no filtering.")]
    [DisplayName(@"Access Rights Filter")]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public DAAccessRight AccessRightsFilter
    {
        get => _accessRightsFilter;
        set
        {
            // Null is rejected here. No filtering is expressed by DAAccessRights.None, not by
            // null.
            Always.RequiresNotNull(value);
            _accessRightsFilter = value;
        }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to be compared to the current instance.</param>
    /// <returns>True if both objects are "equal".</returns>
    public override bool Equals(object? obj)
    {
        // Comparing the exact runtime types keeps Equals symmetric. Because the class is sealed
        // this amounts to the type check, and objects of any other type compare unequal rather
        // than throwing on the cast.
        if (obj is null || GetType() != obj.GetType())
            return false;
        // The cast cannot fail here because the type check above has already matched the runtime
        // types.
        var otherInstance = (DABrowseParameters) obj;
        // This resolves to the private typed overload, which compares all five filters field by
        // field.
        return Equals(otherInstance);
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>The unique hash code value for an object based on its equality members.</returns>
    public override int GetHashCode()
    {
        // The hash XORs exactly the five members that Equals compares, so equal instances always
        // hash alike. XOR is order-insensitive, so instances with swapped equal hashes may
        // collide; that is allowed but can cost lookup speed.
        return
            BrowseFilter.GetHashCode()
                ^ ElementNameFilter.GetHashCode()
                    ^ VendorFilter.GetHashCode()
                        ^ DataTypeFilter.GetHashCode()
                            ^ AccessRightsFilter.GetHashCode();
    }

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    public override object Clone()
    {
        // The clone goes through the validating constructor, so it satisfies the same non-null and
        // data-type rules as the source. The string and VarType references are passed along rather
        // than copied.
        return new DABrowseParameters(BrowseFilter, ElementNameFilter, VendorFilter, DataTypeFilter, AccessRightsFilter);
    }

    // Consider special handling if this class is derived (which should not occur, since it is sealed).

    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The parent data is added before this class's entries, mirroring the deserialization
        // constructor, which calls the base constructor first. The key names must match the ones
        // read there exactly.
        Always.RequiresNotNull(info, nameof(info));
        // add the info from the parent, first
        base.GetObjectData(info, context);

        // BrowseFilter
        info.AddValue("BrowseFilter", BrowseFilter);
        // ElementNameFilter
        info.AddValue("ElementNameFilter", ElementNameFilter);
        // VendorFilter
        info.AddValue("VendorFilter", VendorFilter);
        // DataTypeFilter
        info.AddValue("DataTypeFilter", DataTypeFilter);
        // AccessRightsFilter
        info.AddValue("AccessRightsFilter", AccessRightsFilter);
    }

    #region ComTypes._DABrowseParameters Members

    // The COM display text uses the same ToString as managed code, so both show identical text.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DABrowseParameters.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DABrowseParameters.StandardName
    {
        // The value is forwarded through the base COM interface so both COM views share one
        // StandardName store.
        get => ((BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DABrowseParameters.ElementNameFilter
    {
        get => ElementNameFilter;
        // COM clients can pass a null string; it is mapped to the empty string here so that the
        // non-null setter does not throw, and an empty filter means no filtering.
        set => ElementNameFilter = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DABrowseParameters.VendorFilter
    {
        get => VendorFilter;
        // Null from COM becomes the empty string for the same reason as ElementNameFilter: the
        // managed setter rejects null, while empty means no server-specific filtering.
        set => VendorFilter = value ?? "";
    }

    #endregion

    #region XML Serialization Support Members

    /// <summary>
    /// Gets the XML namespace for the current data contract.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    /// <summary>
    /// Determines whether the specified instance has the same value as the current instance.
    /// </summary>
    /// <param name="other">Another instance.</param>
    /// <returns>True if both instances are "equal".</returns>
    private bool Equals([NotNull] DABrowseParameters other)
    {
        // Strings are compared by ordinal value, so the name filters are case-sensitive here even
        // if the server matches them differently. VarType and DAAccessRight use their own ==
        // operators.
        return other.BrowseFilter == BrowseFilter &&
               other.ElementNameFilter == ElementNameFilter &&
               other.VendorFilter == VendorFilter &&
               other.DataTypeFilter == DataTypeFilter &&
               other.AccessRightsFilter == AccessRightsFilter;
    }

    #region Private Members

    /// <summary>
    /// Holds the backing store for the <see cref="ElementNameFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable InconsistentNaming - prefixed underscore is rather standard convention for fields
    [NotNull]
    private string _elementNameFilter = null!;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Holds the backing store for the <see cref="VendorFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable InconsistentNaming - prefixed underscore is rather standard convention for fields
    [NotNull]
    private string _vendorFilter = null!;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Holds the backing store for the <see cref="DataTypeFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable InconsistentNaming - prefixed underscore is rather standard convention for fields
    [NotNull]
    private VarType _dataTypeFilter = null!;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Holds the backing store for the <see cref="AccessRightsFilter" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable InconsistentNaming - prefixed underscore is rather standard convention for fields
    [NotNull]
    private DAAccessRight _accessRightsFilter = null!;
    // ReSharper restore InconsistentNaming

    #endregion

    /// <summary>
    /// Checks the object invariant.
    /// </summary>
    [UsedImplicitly]
    // ReSharper disable UnusedMember.Local - it is okay for ObjectInvariant() to be unused,
    // since all technologies that perform their work this way actually do it through the reflection
    private void ObjectInvariant()
    {
    }

    // occurrences of UnusedMember are blocked in the preceding code.
    // ReSharper restore UnusedMember.Local

    /// <summary>
    /// Loads all object data from an XML reader.
    /// </summary>
    /// <param name="reader">XML reader to read from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base class
        base.ReadXmlElement(reader);

        // BrowseFilter
        BrowseFilter = reader.ReadElementContentAsEnumWithDefault("BrowseFilter", XmlNs, DABrowseFilter.All);
        // ElementNameFilter
        ElementNameFilter = reader.ReadElementContentAsStringWithDefault("ElementNameFilter", XmlNs, "");
        // VendorFilter
        VendorFilter = reader.ReadElementContentAsStringWithDefault("VendorFilter", XmlNs, "");
        // DataTypeFilter
        DataTypeFilter = reader.DeserializeWithDefault<VarType>("DataTypeFilter", XmlNs, DefaultDataTypeFilter);
        // AccessRightsFilter
        AccessRightsFilter = reader.DeserializeWithDefault<DAAccessRight>("AccessRightsFilter", XmlNs,
            DefaultAccessRightsFilter);
    }

    /// <summary>
    /// Saves all object data to an XML writer.
    /// </summary>
    /// <param name="writer">XML writer to write to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Base class
        base.WriteXmlElement(writer);

        // BrowseFilter
        writer.WriteElementStringAsEnumWithDefault("BrowseFilter", XmlNs, BrowseFilter, DABrowseFilter.All);
        // ElementNameFilter
        writer.WriteElementStringWithDefault("ElementNameFilter", XmlNs, ElementNameFilter, "");
        // VendorFilter
        writer.WriteElementStringWithDefault("VendorFilter", XmlNs, VendorFilter, "");
        // DataTypeFilter
        writer.SerializeWithDefault("DataTypeFilter", XmlNs, DataTypeFilter, DefaultDataTypeFilter);
        // AccessRightsFilter
        writer.SerializeWithDefault("AccessRightsFilter", XmlNs, AccessRightsFilter, DefaultAccessRightsFilter);
    }

    /// <summary>
    /// Resets <see cref="AccessRightsFilter" /> property to its default value.
    /// </summary>
    // ReSharper disable once UnusedMember.Local - used implicitly
    private void ResetAccessRightsFilter()
    {
        // The assignment goes through the validating setter, so the default must itself pass the
        // non-null check.
        AccessRightsFilter = DefaultAccessRightsFilter;
    }

    /// <summary>
    /// Returns true if <see cref="AccessRightsFilter" /> property should be serialized.
    /// </summary>
    /// <returns>True if <see cref="AccessRightsFilter" /> property should be serialized.</returns>
    // ReSharper disable once UnusedMember.Local - used implicitly
    private bool ShouldSerializeAccessRightsFilter()
    {
        // This stays in step with ResetAccessRightsFilter: the property is serialized only when it
        // differs from the value a reset would restore.
        return AccessRightsFilter != DefaultAccessRightsFilter;
    }

    /// <summary>
    /// Resets <see cref="DataTypeFilter" /> property to its default value.
    /// </summary>
    // ReSharper disable once UnusedMember.Local - used implicitly
    private void ResetDataTypeFilter()
    {
        // The assignment goes through the setter, so the default must satisfy IsValidDataType or
        // the reset would throw.
        DataTypeFilter = DefaultDataTypeFilter;
    }

    /// <summary>
    /// Returns true if <see cref="DataTypeFilter" /> property should be serialized.
    /// </summary>
    /// <returns>True if <see cref="DataTypeFilter" /> property should be serialized.</returns>
    // ReSharper disable once UnusedMember.Local - used implicitly
    private bool ShouldSerializeDataTypeFilter()
    {
        // This pairs with ResetDataTypeFilter, so the designer shows the property as changed
        // exactly when it differs from the value a reset would give.
        return DataTypeFilter != DefaultDataTypeFilter;
    }

    // The COM interface exposes its own GetType; this explicit member returns the runtime type so
    // COM callers see the same type as managed code.
    Type ComTypes._DABrowseParameters.GetType()
    {
        return base.GetType();
    }
}
