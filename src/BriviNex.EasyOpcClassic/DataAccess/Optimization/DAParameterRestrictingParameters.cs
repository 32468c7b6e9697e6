using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess.Optimization
{
/// <summary>
/// Contains parameters for OPC-DA parameter restricting client.
/// </summary>
[Designable]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[Guid("E598461A-EEAA-49DF-A864-0B228786412F")]
[ComDefaultInterface(typeof(ComTypes._DAParameterRestrictingParameters))]
[ComVisible(true)]
[DisplayName("OPC-DA Parameter Restricting Parameters")]
[Description("Contains parameters for OPC-DA parameter restricting client.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Instances(typeof(DAParameterRestrictingParameters))]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DAParameterRestrictingParameters : Parameters, ComTypes._DAParameterRestrictingParameters
{
    /// <summary>
    /// Default for the <see cref="FastestUpdateRate"/> property.
    /// </summary>
    public const int DefaultFastestUpdateRate = 20;

    /// <summary>
    /// Default for the <see cref="HighestPercentDeadband"/> property.
    /// </summary>
    public const float DefaultHighestPercentDeadband = 100;

    /// <summary>
    /// Default for the <see cref="LowestPercentDeadband"/> property.
    /// </summary>
    public const float DefaultLowestPercentDeadband = 0;

    /// <summary>
    /// Default for the <see cref="SlowestUpdateRate"/> property.
    /// </summary>
    public const int DefaultSlowestUpdateRate = 86400000;

    /// <summary>
    /// Default parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAParameterRestrictingParameters Default
    {
        // A new instance is returned on every call, so a caller that changes the result does not
        // affect later callers.
        get { return new DAParameterRestrictingParameters(); }
    }

    #region Private Fields

    /// <summary>
    /// Field initializers must match the Default... constants, because [DefaultValue] and the XML
    /// defaults assume a fresh object holds them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestUpdateRate = DefaultFastestUpdateRate;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float _highestPercentDeadband = DefaultHighestPercentDeadband;
    /// <summary>
    /// This field is left at the float zero value, which equals DefaultLowestPercentDeadband.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float _lowestPercentDeadband;
    /// <summary>
    /// 86400000 ms = 24 × 60 × 60 × 1000, which is one day.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _slowestUpdateRate = DefaultSlowestUpdateRate;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public DAParameterRestrictingParameters()
    {
    }

    /// <summary>
    /// Copy constructor - performs a <i>deep copy</i>.
    /// </summary>
    public DAParameterRestrictingParameters([NotNull] DAParameterRestrictingParameters parameterRestrictingParameters)
        : base(Always.PassThroughNonNull(parameterRestrictingParameters, nameof(parameterRestrictingParameters)))
    {
        // All members are value types, so copying them is enough for the deep copy. The base
        // constructor copies the inherited state.
        _fastestUpdateRate = parameterRestrictingParameters.FastestUpdateRate;
        _highestPercentDeadband = parameterRestrictingParameters.HighestPercentDeadband;
        _lowestPercentDeadband = parameterRestrictingParameters.LowestPercentDeadband;
        _slowestUpdateRate = parameterRestrictingParameters.SlowestUpdateRate;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    protected DAParameterRestrictingParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The values are assigned through the property setters, so stored data is checked again
        // here. An out-of-range number or a zero update rate makes deserialization throw rather
        // than produce an invalid object. The key strings must match those used in GetObjectData
        // exactly.
        FastestUpdateRate = info.GetInt32("FastestUpdateRate");
        SlowestUpdateRate = info.GetInt32("SlowestUpdateRate");
        LowestPercentDeadband = info.GetSingle("LowestPercentDeadband");
        HighestPercentDeadband = info.GetSingle("HighestPercentDeadband");
    }

    #endregion

    #region Operators "==" and "!="

    /// <summary>
    /// <b>true</b> if the two objects are equal; <b>false</b> otherwise.
    /// </summary>
    public static bool operator ==([CanBeNull] DAParameterRestrictingParameters first, [CanBeNull] DAParameterRestrictingParameters second)
    {
        // Two null references count as equal here. The next check handles the case where only one
        // side is null.
        if ((ReferenceEquals(first, second)))
            return true;
        // At least one of them is null here
        if ((ReferenceEquals(first, null)) || (ReferenceEquals(second, null)))
            return false;
        // None of them is null here
        return first.Equals(second);
    }

    /// <summary>
    /// <b>true</b> if the two objects differ; <b>false</b> otherwise.
    /// </summary>
    public static bool operator !=([CanBeNull] DAParameterRestrictingParameters first, [CanBeNull] DAParameterRestrictingParameters second)
    {
        // The operator is defined through == so that null handling stays in one place.
        return !(first == second);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Fastest update rate. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultFastestUpdateRate)]
    [ValidValue(-1)]                // Infinite
    [ValidValue(1)]                 // Minimum nonzero
    [ValidValue(2222)]              // Between defaults
    [ValidValue(33333333)]          // Between defaults
    [ValidValue(int.MaxValue)]      // Maximum VT_I4
    [InvalidValue(-4444, typeof(ArgumentException))]    // Any other than -1 or above 1
    [InvalidValue(0, typeof(ArgumentException))]        // Any other than -1 or above 1
    [ValueLimits(-1, int.MaxValue)]
    [PropertyBehavior(true)]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Fastest Update Rate")]
    [Description("Fastest update rate. Number of milliseconds.")]
    public int FastestUpdateRate
    {
        get { return _fastestUpdateRate; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The validity attributes show -1 accepted as infinite, 1 and above accepted, and 0 or
            // other negatives rejected.
            TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));
            _fastestUpdateRate = value;
        }
    }

    /// <summary>
    /// If your application specifies a percent deadband that is higher than the value of this property,
    /// the value of this property is used instead.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultHighestPercentDeadband)]
    [ValidValue(0f)]                // Lowest possible
    [ValidValue(float.Epsilon)]     // Minimum nonzero (Epsilon = 1.4e-45)
    [ValidValue(0.001f)]            // Very small but nonzero
    [ValidValue(55.5555f)]          // Arbitrary value in range of 0 and 100
    [ValidValue(99.9999f)]          // Close to 100
    [ValidValue(100f)]              // Highest allowed
    [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]                      // NaN
    [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]         // Negative infinity
    [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]                 // Lowest possible negative value
    [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]                          // Just below lowest allowed value
    [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]                 // Just below lowest possible value
    [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]                           // Just above highest allowed value
    [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]                         // Way above highest allowed value
    [InvalidValue(float.MaxValue, typeof(ArgumentOutOfRangeException))]                 // Highest possible value
    [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]         // Positive infinity
    [ValueLimits(0f, 100f)]
    [PropertyBehavior(true)]
    [DisplayName("Highest Percent Deadband")]
    [Description("If your application specifies a percent deadband that is higher than the value of this property, the value of this property will be used instead.")]
    public float HighestPercentDeadband
    {
        get { return _highestPercentDeadband; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The upper bound is the highest-deadband default, which is 100. This gives the closed
            // range 0..100. NaN fails both comparisons and is rejected. Nothing here checks the
            // value against LowestPercentDeadband.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= DefaultHighestPercentDeadband, nameof(value));
            _highestPercentDeadband = value;
        }
    }

    /// <summary>
    /// If your application specifies a percent deadband that is lower than the value of this property,
    /// the value of this property is used instead.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultLowestPercentDeadband)]
    [ValidValue(0f)]                // Lowest possible
    [ValidValue(float.Epsilon)]     // Minimum nonzero (Epsilon = 1.4e-45)
    [ValidValue(0.001f)]            // Very small but nonzero
    [ValidValue(55.5555f)]          // Arbitrary value in range of 0 and 100
    [ValidValue(99.9999f)]          // Close to 100
    [ValidValue(100f)]              // Highest allowed
    [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]                      // NaN
    [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]         // Negative infinity
    [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]                 // Lowest possible negative value
    [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]                          // Just below lowest allowed value
    [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]                 // Just below lowest possible value
    [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]                           // Just above highest allowed value
    [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]                         // Way above highest allowed value
    [InvalidValue(float.MaxValue, typeof(ArgumentOutOfRangeException))]                 // Highest possible value
    [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]         // Positive infinity
    [ValueLimits(0f, 100f)]
    [PropertyBehavior(true)]
    [DisplayName("Lowest Percent Deadband")]
    [Description("If your application specifies a percent deadband that is lower than the value of this property, the value of this property will be used instead.")]
    public float LowestPercentDeadband
    {
        get { return _lowestPercentDeadband; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The same closed range 0..100 applies here, with the highest-deadband default as the
            // upper limit. Nothing here checks the value against HighestPercentDeadband.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= DefaultHighestPercentDeadband, nameof(value));
            _lowestPercentDeadband = value;
        }
    }

    /// <summary>
    /// Slowest update rate. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultSlowestUpdateRate)]
    [ValidValue(-1)]                // Infinite
    [ValidValue(1)]                 // Minimum nonzero
    [ValidValue(2222)]              // Between defaults
    [ValidValue(33333333)]          // Between defaults
    [ValidValue(int.MaxValue)]      // Maximum VT_I4
    [InvalidValue(-4444, typeof(ArgumentException))]    // Any other than -1 or above 1
    [InvalidValue(0, typeof(ArgumentException))]        // Any other than -1 or above 1
    [ValueLimits(-1, int.MaxValue)]
    [PropertyBehavior(true)]
    [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Slowest Update Rate")]
    [Description("Slowest update rate. Number of milliseconds.")]
    public int SlowestUpdateRate
    {
        get { return _slowestUpdateRate; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The same rule as FastestUpdateRate applies: -1 or at least 1. Nothing here checks
            // that this value is not below FastestUpdateRate.
            TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));
            _slowestUpdateRate = value;
        }
    }

    #endregion

    #region Overridable Public Methods

    #region Standard "Object" Functions

    /// <exclude/>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An instance of a derived type also passes this cast, and is then compared only on the
        // properties known here and in the base class.
        var parameters = obj as DAParameterRestrictingParameters;
        if (parameters == null)
            return false;
        return Equals(parameters);
    }

    /// <exclude/>
    public bool Equals([CanBeNull] DAParameterRestrictingParameters other)
    {
        // The "is null" pattern is used here because "== null" would call the overloaded operator,
        // which calls back into Equals.
        if (other is null)
            return false;
        // Floats are compared with ==. The setters reject NaN, so a stored value always equals
        // itself and Equals stays reflexive.
        return base.Equals(other) &&
                other.FastestUpdateRate == this.FastestUpdateRate &&
                other.HighestPercentDeadband == this.HighestPercentDeadband &&
                other.LowestPercentDeadband == this.LowestPercentDeadband &&
                other.SlowestUpdateRate == this.SlowestUpdateRate;
    }

    /// <exclude/>
    public override int GetHashCode()
    {
        // LowestPercentDeadband is not part of the hash. Objects that are equal under Equals
        // compare all four properties, so they still get the same hash. Any property added to
        // Equals may be left out here, but the hash must never use a property that Equals ignores.
        return
            FastestUpdateRate.GetHashCode() ^
            HighestPercentDeadband.GetHashCode() ^
            SlowestUpdateRate.GetHashCode() ^
            0;
    }

    /// <exclude/>
    public override string ToString()
    {
        return "DA Parameter Restricting Parameters";
    }

    /// <exclude/>
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the result has the same values and is a
        // separate instance.
        return DeepClone();
    }

    /// <exclude/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The base state is added first, and the base deserialization constructor reads its values
        // before this class reads its own.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // These key names are read back by the deserialization constructor. Renaming a key on only
        // one side breaks loading of binary data.
        info.AddValue("FastestUpdateRate", FastestUpdateRate);
        info.AddValue("SlowestUpdateRate", SlowestUpdateRate);
        info.AddValue("LowestPercentDeadband", LowestPercentDeadband);
        info.AddValue("HighestPercentDeadband", HighestPercentDeadband);
    }

    #endregion

    #region 'Parameters' overridables

    /// <summary>
    /// Reads this object from an XML reader.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base elements come before the ones in this class, matching the order in WriteXmlElement.
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
        // The reader moves forward through the elements, so the four reads must stay in the same
        // order as the writes in WriteXmlElement (Fastest, Highest, Lowest, Slowest). Reordering
        // one side would make the reader miss elements. An element that is absent takes its
        // default.
        FastestUpdateRate = reader.ReadElementContentAsIntWithDefault("FastestUpdateRate", XmlNs, DefaultFastestUpdateRate);
        HighestPercentDeadband = reader.ReadElementContentAsFloatWithDefault("HighestPercentDeadband", XmlNs, DefaultHighestPercentDeadband);
        LowestPercentDeadband = reader.ReadElementContentAsFloatWithDefault("LowestPercentDeadband", XmlNs, DefaultLowestPercentDeadband);
        SlowestUpdateRate = reader.ReadElementContentAsIntWithDefault("SlowestUpdateRate", XmlNs, DefaultSlowestUpdateRate);
    }

    /// <summary>
    /// Writes this object to an XML writer.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        // Each element is written with its default as well, so the helper can treat values equal
        // to the default specially. The reader fills in the default for any absent element, so a
        // round trip gives back the same values.
        writer.WriteElementStringAsIntWithDefault("FastestUpdateRate", XmlNs, FastestUpdateRate, DefaultFastestUpdateRate);
        writer.WriteElementStringAsFloatWithDefault("HighestPercentDeadband", XmlNs, HighestPercentDeadband, DefaultHighestPercentDeadband);
        writer.WriteElementStringAsFloatWithDefault("LowestPercentDeadband", XmlNs, LowestPercentDeadband, DefaultLowestPercentDeadband);
        writer.WriteElementStringAsIntWithDefault("SlowestUpdateRate", XmlNs, SlowestUpdateRate, DefaultSlowestUpdateRate);
    }

    #endregion

    #endregion

    #region Private Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace is derived from the data contract of this type, so that reads and writes
        // use the same namespace.
        get { return ObjectUtilities.DataContractStaticNamespace<DAParameterRestrictingParameters>(this); }
    }

    #endregion

    #region Private and Internal Methods

    [NotNull]
    private DAParameterRestrictingParameters DeepClone()
    {
        return new DAParameterRestrictingParameters(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region ComTypes._DAParameterRestrictingParameters Members

    /// <summary>
    /// The COM display string is the same fixed text as ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DAParameterRestrictingParameters.DisplayString
    {
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._DAParameterRestrictingParameters.StandardName
    {
        // The value is forwarded through the base COM interface, so both interfaces share one
        // StandardName value.
        get { return ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName = value; }
    }

    /// <summary>
    /// This explicit member makes the runtime type available to COM clients through this interface.
    /// </summary>
    Type ComTypes._DAParameterRestrictingParameters.GetType()
    {
        return GetType();
    }

    #endregion
}

}
