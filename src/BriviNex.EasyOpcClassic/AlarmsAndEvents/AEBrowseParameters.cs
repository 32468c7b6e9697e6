using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

#pragma warning disable 1591

// Contains filtering conditions for OPC Alarms&Events node browsing

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

/// <summary>
/// Contains filtering conditions for OPC Alarms&Events node browsing.
/// </summary>
[Serializable]
[DataContract]
[ComVisible(true)]
[ComDefaultInterface(typeof(_AEBrowseParameters))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("138AA4DD-01EF-487F-8385-6A42F7ACA3F6")]
[CLSCompliant(true)]
[Description("Contains filtering conditions for OPC Alarms&Events node browsing.")]
[DisplayName("OPC-A&E Browse Parameters")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[MembersFrom(typeof(_Parameters))]
[Designable]
[KnownType(typeof(AEBrowseFilter))]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEBrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(AEBrowseParameters))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
public sealed class AEBrowseParameters
    : Parameters, _AEBrowseParameters
{
    #region Public Constants "Defaults"

    /// <summary>
    /// Default value for the <see cref="BrowseFilter"/> property.
    /// </summary>
    public const AEBrowseFilter DefaultBrowseFilter = AEBrowseFilter.All
    ;

    /// <summary>
    /// Default value for the <see cref="VendorFilter"/> property.
    /// </summary>
    public const string DefaultVendorFilter = @""
    ;

    #endregion

    #region Public Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
    /// </summary>
    /// <remarks>
    /// Uses the following defaults: <see cref="BrowseFilter"/> := <see cref="DefaultBrowseFilter"/>,
    /// <see cref="VendorFilter"/> := <see cref="DefaultVendorFilter"/>.
    /// </remarks>
    public AEBrowseParameters()
        : this(DefaultBrowseFilter, DefaultVendorFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
    /// </summary>
    /// <param name="browseFilter">Used to initialize the <see cref="BrowseFilter"/> property.</param>
    /// <param name="vendorFilter">Used to initialize the <see cref="VendorFilter"/> property.</param>
    public AEBrowseParameters(AEBrowseFilter browseFilter, [NotNull] string vendorFilter)
    {
        // The vendor filter is kept non-null everywhere; an empty string, not null, means no
        // vendor filtering.
        Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

        BrowseFilter = browseFilter;
        // Assigned to the field directly because the null check has already been done above.
        _vendorFilter = vendorFilter;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
    /// </summary>
    /// <param name="browseFilter">Used to initialize the <see cref="BrowseFilter"/> property.</param>
    public AEBrowseParameters(AEBrowseFilter browseFilter)
        : this(browseFilter, DefaultVendorFilter)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class as a copy of the
    /// passed parameters.
    /// </summary>
    /// <param name="browseParameters">The parameters to be copied.</param>
    public AEBrowseParameters([NotNull] AEBrowseParameters browseParameters)
        : this(Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).BrowseFilter,
            Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).VendorFilter)
    {
    }

    // Binary deserialization constructor. It reads the same two keys that GetObjectData writes,
    // "BrowseFilter" and "VendorFilter", so renaming a key on one side breaks reading of streams
    // written by the other.
    private AEBrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        BrowseFilter = info.GetObject<AEBrowseFilter>("BrowseFilter");
        // The vendor filter must come back non-null, because the getter, Equals and GetHashCode
        // all dereference it without a check.
        _vendorFilter = info.GetStringNotNull("VendorFilter");
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the default instance of the <see cref="AEBrowseParameters"/> class.
    /// </summary>
    /// <remarks>
    /// The instance is created using a call to <see cref="AEBrowseParameters()"/>.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AEBrowseParameters Default
    {
        // A new instance on every call, so callers may modify the returned object without
        // affecting later uses of Default.
        get { return new AEBrowseParameters(); }
    }

    /// <summary>
    /// Gets empty instance of the <see cref="AEBrowseParameters"/> class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AEBrowseParameters Empty
    {
        // Returns the same values as Default, but a separate instance each time.
        get { return new AEBrowseParameters(); }
    }

    #endregion

    #region Public Operators

    /// <summary>
    /// Determines whether two parameter objects are equal.
    /// </summary>
    /// <param name="nodeFilter1">The first parameters object.</param>
    /// <param name="nodeFilter2">The second parameters object.</param>
    /// <returns>true if the parameters are equal; otherwise false.</returns>
    public static bool operator ==([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
    {
        // Same reference, including both null, is equal. The casts to object below avoid recursing
        // into this operator.
        if (ReferenceEquals(nodeFilter1, nodeFilter2))
        {
            return true;
        }

        if ((object)nodeFilter1 == null || (object)nodeFilter2 == null)
        {
            return false;
        }

        return nodeFilter1.Equals(nodeFilter2);
    }

    /// <summary>
    /// Determines whether two parameter objects are not equal.
    /// </summary>
    /// <param name="nodeFilter1">The first parameters object.</param>
    /// <param name="nodeFilter2">The second parameters object.</param>
    /// <returns>true if the parameters are not equal; otherwise false.</returns>
    public static bool operator !=([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
    {
        return !(nodeFilter1 == nodeFilter2);
    }

    #endregion

    #region "Element" Properties

    /// <summary>
    /// Gets or sets the <see cref="AEBrowseFilter"/> value which specifies what subset of the browse
    /// elements should be returned (areas, sources, or both alike).
    /// </summary>
    /// <remarks>
    /// This is a designer serializable property.
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultBrowseFilter)]
    [Description("Specifies which subset of browse elements to return (areas, sources, or both).")]
    [DisplayName("Browse Filter")]
    [PropertyBehavior(roundTripTest: true)]
    [ValidValue(AEBrowseFilter.NoFilter)]
    [ValidValue(AEBrowseFilter.All)]
    [ValidValue(AEBrowseFilter.Areas)]
    [ValidValue(AEBrowseFilter.Sources)]
    public AEBrowseFilter BrowseFilter { get; set; }

    /// <summary>
    /// Gets or sets the string used in filtering of the Vendor-specific field in the OPC-A&E Browse.
    /// </summary>
    /// <remarks>
    /// Can include wild card characters '*' and '?'.
    /// To provide a literal '*' or '?', precede the character with a backslash.
    /// To provide a literal backslash, precede it with another backslash (i.e.: \\)
    /// Use an empty filter (<see cref="DefaultVendorFilter"/>) to not filter at all. 
    /// This is a designer serializable property.
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultVendorFilter)]
    [Description("A server specific filter string (empty string for no filtering).")]
    [DisplayName("Vendor Filter")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(roundTripTest: true)]
    [ValidValue("")]
    [ValidValue("*")]
    [ValidValue("aFilter")]
    public string VendorFilter
    {
        get
        {
            return _vendorFilter;
        }

        set
        {
            // Null is rejected here as well as in the constructor, so _vendorFilter is never null
            // after construction.
            Always.RequiresNotNull(value, nameof(value));
            _vendorFilter = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _vendorFilter;

    #endregion

    #region Implementation of ICloneable

    /// <summary>
    /// Returns a copy of the <see cref="AEBrowseParameters"/>.
    /// </summary>
    /// <returns>A copy of the <see cref="AEBrowseParameters"/>.</returns>
    public override object Clone()
    {
        // The copy is made through the copy constructor, which passes both properties to the main
        // constructor; the string is shared, which is harmless because strings are immutable.
        return DeepClone();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified parameters object is equal to the current object.
    /// </summary>
    /// <param name="obj">The parameters object </param>
    /// <returns>true if the parameters are equal; otherwise false.</returns>
    public override bool Equals(object obj)
    {
        // An exact type check rather than "is", so equality stays symmetric even if a derived
        // instance of the base type is compared.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (AEBrowseParameters)obj;
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        // Must stay consistent with the private Equals: both compare exactly BrowseFilter and
        // VendorFilter, so a new compared property has to be added to both or equal objects could
        // hash differently.
        return BrowseFilter.GetHashCode()
            ^ VendorFilter.GetHashCode()
            ^ 0
        ;
    }

    #endregion

    #region Implementation of ISerializable

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">
    /// The destination <see cref="StreamingContext"/> for this serialization.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        // Base data is written first, in line with the deserialization constructor, which lets the
        // base read its part before this class reads its two keys.
        base.GetObjectData(info, context);
        info.AddValue("BrowseFilter", BrowseFilter);
        info.AddValue("VendorFilter", VendorFilter);
    }

    #endregion

    #region "_AEBrowseParameters interface"

    /// <summary>
    /// COM interface;  not intended to be used by the .NET developers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _AEBrowseParameters.DisplayString
    {
        get { return ToString(); }
    }

    /// <summary>
    /// COM interface;  not intended to be used by the .NET developers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _AEBrowseParameters.StandardName
    {
        // Goes through the _Parameters interface implementation of the base class, so COM access
        // and base access share one value.
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }

    /// <summary>
    /// COM interface;  not intended to be used by the .NET developers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _AEBrowseParameters.VendorFilter
    {
        get
        {
            return VendorFilter;
        }

        set
        {
            // COM callers may pass a null string; it is mapped to the empty default so the
            // not-null rule of VendorFilter holds and a COM client never gets an
            // ArgumentNullException from this setter.
            VendorFilter = value ?? "";
        }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// When overridden in a derived class, reads the XML node content containing values of properties from the
    /// XML stream.
    /// </summary>
    /// <param name="reader">The XML stream reader positioned on an element to be deserialized.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Call base
        base.ReadXmlElement(reader);

        // Read our properties
        BrowseFilter = reader.ReadElementContentAsEnumWithDefault("BrowseFilter", XmlNs, DefaultBrowseFilter);
        // A missing element yields the defaults, so XML written without these elements still reads
        // back as All and "".
        VendorFilter = reader.ReadElementContentAsStringWithDefault("VendorFilter", XmlNs, DefaultVendorFilter);
    }

    /// <summary>
    /// When overridden in a derived class, serializes properties to the XML node content.
    /// </summary>
    /// <param name="writer">The writer positioned inside the element being serialized.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Call base
        base.WriteXmlElement(writer);

        // Write out our properties
        writer.WriteElementStringAsEnumWithDefault("BrowseFilter", XmlNs, BrowseFilter, AEBrowseFilter.All);
        // The value is written only when it differs from the default, in the same way the reading
        // side above falls back to the defaults for missing elements.
        writer.WriteElementStringWithDefault("VendorFilter", XmlNs, VendorFilter, DefaultVendorFilter);
    }

    #endregion

    #region Private Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Elements are read and written in the data contract namespace of this class, so XML and
        // data contract forms share one namespace.
        get { return ObjectUtilities.DataContractStaticNamespace<AEBrowseParameters>(this); }
    }

    #endregion

    #region Private Methods

    [NotNull]
    private AEBrowseParameters DeepClone()
    {
        return new AEBrowseParameters(this);
    }

    // Called only after the caller has excluded null and a differing runtime type, so other is
    // never null here. VendorFilter uses ordinal string comparison, so "A" and "a" are unequal
    // filters.
    private bool Equals([NotNull] AEBrowseParameters other)
    {
        return
            other.BrowseFilter == BrowseFilter
            &&
            other.VendorFilter == VendorFilter
            &&
            true;
    }

    #endregion

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region ComTypes._AEBrowseParameters Members

    // Explicit COM member exposing the runtime type; through the object's own GetType it always
    // reports AEBrowseParameters.
    Type _AEBrowseParameters.GetType()
    {
        return GetType();
    }

    #endregion

}


}

#pragma warning restore
