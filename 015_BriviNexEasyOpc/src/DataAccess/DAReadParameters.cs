namespace BriviNex.EasyOpc.DataAccess;

#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using DataContracts = System.Runtime.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.OperationModel;

#endregion

/// <summary>
///   Contains parameters for OPC read operations, such as the data source or value age.
/// </summary>
#region Attributes

[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAReadParameters))]
[CLSCompliant(true)]
[Description("Contains parameters for OPC read operations, such as the data source or value age.")]
[DisplayName("OPC-DA Read Parameters")]
[Designable]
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
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(DAReadParameters))]
[Instances("BriviNex.EasyOpcFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Guid("7C5D5CC3-C969-4CCC-9CCD-96E0C9D1F293")]
[DataContracts.KnownType(typeof(DADataSource))]
[TypeConverter(typeof(ExpandableObjectConverter))]
#endregion
// ReSharper disable once InconsistentNaming
public class DAReadParameters : Parameters, _DAReadParameters, INotifyPropertyChanged
{
    #region Constants

    /// <summary>
    ///   Default value of <see cref="DataSource" /> property.
    /// </summary>
    public const DADataSource DefaultDataSource = DADataSource.ByValueAge;
    /// <summary>
    ///   Default value of <see cref="ValueAge" /> property.
    /// </summary>
    public const int DefaultValueAge = 1000;

    #endregion

    #region Construction

    /// <summary>
    ///   Creates a <b>DAReadParameters</b> object and initializes it to default values.
    /// </summary>
    public DAReadParameters()
        : this(DefaultDataSource, DefaultValueAge)
    {
    }

    /// <summary>
    ///   Creates a <b>DAReadParameters</b> object initialized to values contained in the
    ///   specified object.
    /// </summary>
    /// <param name="readParameters">
    ///   An object containing initial values for the newly created object.
    /// </param>
    public DAReadParameters([NotNull] DAReadParameters readParameters)
        // ReSharper disable once JoinNullCheckWithUsage
        : this(Always.PassThroughNonNull(readParameters, nameof(readParameters)).DataSource,
            Always.PassThroughNonNull(readParameters, nameof(readParameters)).ValueAge)
    {
    }

    /// <summary>
    ///   Creates a <b>DAReadParameters</b> object and initializes the <see cref="DataSource" />
    ///   and <see cref="ValueAge" /> properties to the specified values.
    /// </summary>
    /// <param name="dataSource">
    ///   Data source for OPC reads, to be assigned to the <see cref="DataSource" /> property.
    /// </param>
    /// <param name="valueAge">
    ///   Value age in milliseconds, to be assigned to the <see cref="ValueAge" /> property.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    ///   Invalid value age in <paramref name="valueAge" />.
    /// </exception>
    public DAReadParameters(DADataSource dataSource, int valueAge)
    {
        // The value age is checked before either field is assigned, so an out-of-range age throws
        // and leaves no half-initialized object behind.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // Both assignments go through the property setters, so PropertyChanged is raised for any
        // value that differs from the field's default; no handler can be attached yet during
        // construction, so nothing is observed.
        DataSource = dataSource;
        ValueAge = valueAge;
    }

    /// <summary>
    ///   Creates a <b>DAReadParameters</b> object and initializes the <see cref="DataSource" />
    ///   property to the specified value.
    /// </summary>
    /// <param name="dataSource">
    ///   Data source for OPC reads, to be assigned to the <see cref="DataSource" /> property.
    /// </param>
    public DAReadParameters(DADataSource dataSource)
        : this(dataSource, DefaultValueAge)
    {
    }

    /// <summary>
    /// Creates a <b>DAReadParameters</b> object and initializes the <see cref="ValueAge"/>
    /// property to the specified value.
    /// </summary>
    /// <param name="valueAge">
    /// Value age in milliseconds, to be assigned to the <see cref="ValueAge" /> property.
    /// </param>
    public DAReadParameters(int valueAge)
        : this(DefaultDataSource, valueAge)
    {
        // The chained constructor has already validated the same value, so this second check never
        // rejects anything the first one accepted.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
    }

    /// <summary>
    ///   Converts an <see cref="DADataSource"/> value to a <b>DAReadParameters</b> object.
    /// </summary>
    /// <param name="dataSource">
    ///   Data source for OPC reads, to be assigned to the <see cref="DataSource"/> property.
    /// </param>
    /// <returns>
    ///   Newly created <b>DAReadParameters</b> object, initialized with the
    ///   specified data source.
    /// </returns>
    [NotNull]
    public static DAReadParameters FromDADataSource(DADataSource dataSource)
    {
        return new DAReadParameters(dataSource);
    }

    /// <summary>
    ///   Converts an <see cref="int"/> value to a <b>DAReadParameters</b> object.
    /// </summary>
    /// <param name="valueAge">
    ///   Value age in milliseconds, to be assigned to the <see cref="ValueAge"/> property.
    /// </param>
    /// <returns>
    ///   Newly created <b>DAReadParameters</b> object, initialized with the
    ///   specified value age.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException">
    ///   Invalid value age in <paramref name="valueAge" />.
    /// </exception>
    [NotNull]
    public static DAReadParameters FromInt32(int valueAge)
    {
        // The constructor it calls validates again; this check only makes the exception name the
        // parameter of this method.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        return new DAReadParameters(valueAge);
    }

    #region SerializationInfo-based constructor

    /// <summary>
    ///   Constructor implementing the <see cref="ISerializable" /> pattern.
    /// </summary>
    /// <param name="info">
    ///   The <see cref="SerializationInfo" /> to populate with data.
    /// </param>
    /// <param name="context">
    ///   The destination (see <see cref="StreamingContext" />) for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   Argument <paramref name="info" /> is <b>null</b>.
    /// </exception>
    protected DAReadParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The keys written here must match those used in GetObjectData, since that method stores
        // the values under the same property names.
        DataSource = info.GetObject<DADataSource>(nameof(DataSource));
        // ValueAge is read back through its setter, so a stored value that fails validation makes
        // deserialization throw instead of creating an invalid object.
        ValueAge = info.GetInt32(nameof(ValueAge));
    }

    #endregion

    #endregion

    #region Properties (public)

    /// <summary>
    ///   Gets a new <b>DAReadParameters</b> object that reads from the OPC cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAReadParameters CacheSource
    {
        // A new instance is returned on every access, so changing the result never affects later
        // callers.
        get { return new DAReadParameters(DADataSource.Cache); }
    }

    /// <summary>
    ///   Gets a new <b>DAReadParameters</b> object that uses default values.
    /// </summary>
    /// <seealso cref="DAReadParameters()" />
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    public static DAReadParameters Default
    {
        // A new instance is returned on every access; callers may modify it freely.
        get { return new DAReadParameters(); }
    }

    /// <summary>
    ///   Gets a new <b>DAReadParameters</b> object that reads from the device.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAReadParameters DeviceSource
    {
        get { return new DAReadParameters(DADataSource.Device); }
    }

    #region _DAReadParameters Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _DAReadParameters.DisplayString
    {
        [DebuggerStepThrough]
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _DAReadParameters.StandardName
    {
        [DebuggerStepThrough]
        get { return ((_Parameters)this).StandardName; }
        // The standard name is stored by the base class; this explicit member forwards to the base
        // interface so both COM views share one value.
        [DebuggerStepThrough]
        set { ((_Parameters)this).StandardName = value; }
    }

    #endregion

    /// <summary>
    /// Data source for OPC reads (from device, from OPC cache, or dynamically determined).
    /// </summary>
    [Description("The data source for OPC reads (from device, from OPC cache, or dynamically determined).")]
    [DisplayName("Data Source")]
    [Display(Order = 2001, ShortName = "Data Source", AutoGenerateField = true)]
    [ValidValue(DADataSource.ByValueAge)]
    [ValidValue(DADataSource.Cache)]
    [ValidValue(DADataSource.Device)]
    [PropertyBehavior(true)]
    [DefaultValue(DefaultDataSource)]
    [DataMember]
    [RefreshProperties(RefreshProperties.All)]
    public DADataSource DataSource
    {
        [DebuggerStepThrough]
        get { return _dataSource; }
        set
        {
            var old = _dataSource;
            _dataSource = value;
            // The notification is raised only when the value actually changes, so setting the same
            // source twice raises no event.
            if (DataSource != old) OnPropertyChanged(nameof(DataSource));
        }
    }

    /// <summary>
    ///   Determines the age of value you would like to obtain (in milliseconds).
    /// </summary>
    [Description("Determines the age of value you would like to obtain (in milliseconds).")]
    [DisplayName("Value Age")]
    [Display(Order = 2002, ShortName = "Value Age", AutoGenerateField = true)]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
    [ValidValue(-1)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(2147483647)]
    [PropertyBehavior(true)]
    [DefaultValue(DefaultValueAge)]
    [DataMember]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [RefreshProperties(RefreshProperties.All)]
    public int ValueAge
    {
        [DebuggerStepThrough]
        get { return _valueAge; }
        set
        {
            // Validation comes before the assignment, so a rejected value leaves the previous age
            // and raises no event.
            DAUtilities.ValidateValueAge(value, nameof(value));

            var old = _valueAge;
            _valueAge = value;
            // The event fires only on an actual change; assigning the current value is silent.
            if (ValueAge != old) OnPropertyChanged(nameof(ValueAge));
        }
    }

    #endregion

    #region Object Membership (all public) - Equals, GetHashCode, Equality Operators etc.

    /// <summary>
    ///   Determines whether the value of the specified <b>DAReadParameters</b> object equals
    ///   that of the current object.
    /// </summary>
    /// <param name="other">
    ///   An object to compare to the current object, or <b>null</b>.
    ///   <note type="Caller">
    ///     The <paramref name="other" /> object can be <b>null</b>.
    ///   </note>
    /// </param>
    public bool Equals([CanBeNull] DAReadParameters other)
    {
        // A null argument is never equal, while the == operator handles two nulls before calling
        // this method.
        if (ReferenceEquals(other, null))
            return false;

        // Equality covers only DataSource and ValueAge; the standard name kept by the base class
        // is ignored.
        return
            (other.DataSource == DataSource) &&
            (other.ValueAge == ValueAge);
    }

    /// <summary>
    ///   Determines whether the specified <see cref="Object" /> is equal to the current
    ///   object.
    /// </summary>
    /// <param name="obj">
    ///   An object to compare to the current object, or <b>null</b>.
    ///   <note type="Caller">
    ///     The <paramref name="obj" /> object can be <b>null</b>.
    ///   </note>
    /// </param>
    public override bool Equals(object obj)
    {
        // If parameter is null return false.
        if (obj == null || GetType() != obj.GetType()) return false;

        // Return true if the fields match:
        return Equals((DAReadParameters)obj);
    }

    /// <summary>
    ///   Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        // The hash is built from the same two fields that Equals compares, so equal objects always
        // give equal hashes.
        return
            DataSource.GetHashCode() ^
            ValueAge.GetHashCode();
    }

    /// <summary>
    ///   Returns a value indicating whether two instances of <b>DAReadParameters</b> are equal.
    /// </summary>
    /// <param name="left">
    ///   <b>DAReadParameters</b> object on the left hand side of the operator.
    ///   <note type="Caller">
    ///     The <paramref name="left" /> can be <b>null</b>.
    ///   </note>
    ///   </param>
    ///   <param name="right">
    ///     <b>DAReadParameters</b> object on the right hand side of the operator.
    ///     <note type="Caller">
    ///       The <paramref name="right" /> can be <b>null</b>.
    ///     </note>
    ///   </param>
    ///   <returns>
    ///     <b>true</b> if both operands have the same value; otherwise, <b>false</b>.
    ///   </returns>
    ///   <remarks>
    ///     <para>This is an overloaded <b>==</b> operator for the <b>DAReadParameters</b> type. 
    ///     It returns <b>true</b> when both operands are <b>null</b> (<b>Nothing</b> in Visual Basic),
    ///     or when the operands are deemed equal by
    ///     the <see cref="DAReadParameters.Equals(DAReadParameters)">DAReadParameters.Equals(DAReadParameters)</see> instance method, otherwise it returns <b>false</b>.
    ///     There are a few common cases where you may need to use
    ///     different comparison methods.
    ///     Please see the <see cref="DAReadParameters.Equals(DAReadParameters)">DAReadParameters.Equals(DAReadParameters)</see>
    ///     method for details.</para>
    ///   </remarks>
    public static bool operator ==
        (
            [CanBeNull] DAReadParameters left,
            [CanBeNull] DAReadParameters right
        )
    {
        // If both are null, or both are same instance, return true.
        // ReSharper disable once PossibleUnintendedReferenceComparison
        if (ReferenceEquals(left, right))
            return true;

        // If one is null, but not both, return false.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;

        // Both operands are known to be non-null here, so the instance Equals never sees null.
        return left.Equals(right);
    }

    /// <summary>
    ///   Returns a value indicating whether two instances of <b>DAReadParameters</b> are not
    ///   equal by value.
    /// </summary>
    /// <param name="left">
    ///   <b>DAReadParameters</b> object on the left hand side of the operator.
    ///   <note type="Caller">
    ///     The <paramref name="left" /> can be <b>null</b>.
    ///   </note>
    ///   </param>
    ///   <param name="right">
    ///     <b>DAReadParameters</b> object on the right hand side of the operator.
    ///     <note type="Caller">
    ///       The <paramref name="right" /> can be <b>null</b>.
    ///     </note>
    ///   </param>
    ///   <returns>
    ///     <b>true</b> if the objects have a different value; otherwise, <b>false</b>.
    ///   </returns>
    public static bool operator !=
        (
            [CanBeNull] DAReadParameters left,
            [CanBeNull] DAReadParameters right
        )
    {
        return !(left == right);
    }

    #endregion

    #region Object Membership (all public) - Conversions

    /// <summary>
    ///   Converts an <see cref="DADataSource"/> value to a <b>DAReadParameters</b> object
    ///   by using implicit conversion.
    /// </summary>
    /// <param name="dataSource">
    ///   Data source for OPC reads, to be assigned to the <see cref="DataSource"/> property.
    /// </param>
    /// <returns>
    ///   Newly created <b>DAReadParameters</b> object, initialized with the
    ///   specified data source.
    /// </returns>
    [NotNull]
    public static implicit operator DAReadParameters(DADataSource dataSource)
    {
        // The implicit conversion lets a DADataSource value be passed wherever read parameters are
        // expected, keeping the default value age of 1000 ms.
        return FromDADataSource(dataSource);
    }

    /// <summary>
    ///   Converts an <see cref="int"/> value to a <b>DAReadParameters</b> object
    ///   by using implicit conversion.
    /// </summary>
    /// <param name="valueAge">
    ///   Value age in milliseconds, to be assigned to the <see cref="ValueAge"/> property.
    /// </param>
    /// <returns>
    ///   Newly created <b>DAReadParameters</b> object, initialized with the
    ///   specified value age.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException">
    ///   Invalid value age in <paramref name="valueAge" />.
    /// </exception>
    [NotNull]
    public static implicit operator DAReadParameters(int valueAge)
    {
        // An out-of-range integer makes the implicit conversion throw rather than produce an
        // object.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        return FromInt32(valueAge);
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    [DebuggerStepThrough]
    public override object Clone()
    {
        // The copy constructor copies only DataSource and ValueAge, so the clone does not take the
        // base class's standard name or any event subscribers.
        return DeepClone();
    }

    #endregion

    /// <summary>
    ///   Occurs when the value of a property changes.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Adds the data from this object, required to reconstruct the object state, to the
    /// serialization <paramref name="info" />.
    /// </summary>
    /// <param name="info">
    ///   <see cref="SerializationInfo" /> object to populate with data.
    /// </param>
    /// <param name="context">
    ///   The destination (see <see cref="StreamingContext" />) for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///   Argument <paramref name="info" /> is <b>null</b>.
    /// </exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        info.AddValue(nameof(DataSource), DataSource);
        info.AddValue(nameof(ValueAge), ValueAge);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int EffectiveValueAge
    {
        get
        {
            switch (DataSource)
            {
            // Only ByValueAge uses the configured age; the other sources override it.
            case DADataSource.ByValueAge:
                {
                    return ValueAge;
                }
            case DADataSource.Device:
                {
                    // Device reads are expressed as an age of 0, which accepts no cached value.
                    return 0;
                }
            default:
                {
                    // Cache and any other source map to -1, whatever ValueAge holds.
                    return -1;
                }
            }
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [DebuggerStepThrough]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    [NotNull]
    private DAReadParameters DeepClone()
    {
        return new DAReadParameters(this);
    }

    #region Invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private members - Implementation

    /// <summary>
    ///   Reads the properties of this object from XML elements.
    /// </summary>
    /// <param name="reader">The XML reader to read from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);

        // A missing element falls back to the default, which matches the writer's habit of leaving
        // default values out.
        DataSource = reader.ReadElementContentAsEnumWithDefault<DADataSource>("DataSource", XmlNs,
            DefaultDataSource);
        // This assignment goes through the validating setter, so an invalid age in the XML throws
        // while reading.
        ValueAge = reader.ReadElementContentAsIntWithDefault("ValueAge", XmlNs,
            DefaultValueAge);
    }

    /// <summary>
    ///   Writes the properties of this object as XML elements.
    /// </summary>
    /// <param name="writer">The XML writer to write to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);

        // The default is passed so the helper can skip writing the element when the value equals
        // it; the reader restores it from the same default.
        writer.WriteElementStringAsEnumWithDefault("DataSource", XmlNs, DataSource, DefaultDataSource);
        writer.WriteElementStringAsIntWithDefault("ValueAge", XmlNs, ValueAge, DefaultValueAge);
    }

    #endregion

    #region Protected members - overrides

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    public override string ToString()
    {
        // The age is shown only for ByValueAge, for example "ByValueAge(1000 ms)"; for the other
        // sources it has no effect, so only the source name appears.
        string formatString = DataSource == DADataSource.ByValueAge ? "{0}({1} ms)" : "{0}";
        return string.Format(CultureInfo.CurrentCulture, formatString, DataSource, ValueAge);
    }

    #endregion

    #region Private members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DADataSource _dataSource;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _valueAge;

    #endregion

    #region Protected members

    /// <summary>
    ///   Called by the property value setter when a property value gets changed.
    ///   <note type="Inheritors">
    ///     Override this method to add custom behavior.
    ///     Always call the base implementation.
    ///   </note>
    /// </summary>
    /// <param name="propertyName">
    ///   (Optional.) Name of the property which was changed, or <b>null</b>.
    ///   If this parameter is not specified, the calling member name is used.
    /// </param>
    protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
    {
        // The event is read once through the null-conditional operator, so a handler removed by
        // another thread cannot cause a null dereference.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    Type _DAReadParameters.GetType()
    {
        return GetType();
    }
}
