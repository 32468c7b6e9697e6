// Parameters of ParameterBucketingEasyDAClient (used by it and by DAOptimizerPluginParameters), like
// DAParameterRestrictingParameters. Defaults to 6 buckets per decade.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess.Optimization
{
/// <summary>
/// Contains parameters for OPC-DA parameter bucketing client.
/// </summary>
[Designable]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[Guid("6B1D2C50-6E8A-4C0B-9C3E-2F5B7A9D1E43")]
[ComDefaultInterface(typeof(ComTypes._DAParameterBucketingParameters))]
[ComVisible(true)]
[DisplayName("OPC-DA Parameter Bucketing Parameters")]
[Description("Contains parameters for OPC-DA parameter bucketing client.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Instances(typeof(DAParameterBucketingParameters))]
public class DAParameterBucketingParameters : Parameters, ComTypes._DAParameterBucketingParameters
{
    /// <summary>Default value of the <see cref="PercentDeadbandBucketsPerDecade"/> property.</summary>
    public const float DefaultPercentDeadbandBucketsPerDecade = 6.0f;

    /// <summary>Default value of the <see cref="UpdateRateBucketsPerDecade"/> property.</summary>
    public const float DefaultUpdateRateBucketsPerDecade = 6.0f;

    /// <summary>A new instance with default values.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAParameterBucketingParameters Default => new DAParameterBucketingParameters();

    /// <summary>Initializes a new instance with default values.</summary>
    public DAParameterBucketingParameters()
    {
    }

    /// <summary>Initializes a new instance with values copied from another instance.</summary>
    public DAParameterBucketingParameters([NotNull] DAParameterBucketingParameters parameters)
        : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
    {
        _percentDeadbandBucketsPerDecade = parameters.PercentDeadbandBucketsPerDecade;
        _updateRateBucketsPerDecade = parameters.UpdateRateBucketsPerDecade;
    }

    /// <summary>Initializes a new instance from serialization data.</summary>
    protected DAParameterBucketingParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        PercentDeadbandBucketsPerDecade = info.GetSingle("PercentDeadbandBucketsPerDecade");
        UpdateRateBucketsPerDecade = info.GetSingle("UpdateRateBucketsPerDecade");
    }

    public static bool operator ==([CanBeNull] DAParameterBucketingParameters first, [CanBeNull] DAParameterBucketingParameters second)
    {
        if (ReferenceEquals(first, second))
            return true;
        if (first is null || second is null)
            return false;
        return first.Equals(second);
    }

    public static bool operator !=([CanBeNull] DAParameterBucketingParameters first, [CanBeNull] DAParameterBucketingParameters second) => !(first == second);

    /// <summary>Number of percent deadband buckets per decade.</summary>
    [DataMember]
    [DefaultValue(DefaultPercentDeadbandBucketsPerDecade)]
    [PropertyBehavior(true)]
    [Description("Number of percent deadband buckets per decade.")]
    public float PercentDeadbandBucketsPerDecade
    {
        get { return _percentDeadbandBucketsPerDecade; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
            _percentDeadbandBucketsPerDecade = value;
        }
    }

    /// <summary>Number of update rate buckets per decade.</summary>
    [DataMember]
    [DefaultValue(DefaultUpdateRateBucketsPerDecade)]
    [PropertyBehavior(true)]
    [Description("Number of update rate buckets per decade.")]
    public float UpdateRateBucketsPerDecade
    {
        get { return _updateRateBucketsPerDecade; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
            _updateRateBucketsPerDecade = value;
        }
    }

    public override bool Equals(object obj) => obj is DAParameterBucketingParameters parameters && Equals(parameters);

    /// <summary>Determines whether this instance has the same values as the other one.</summary>
    public bool Equals([CanBeNull] DAParameterBucketingParameters other)
    {
        if (other is null)
            return false;
        return base.Equals(other)
            && other.PercentDeadbandBucketsPerDecade == PercentDeadbandBucketsPerDecade
            && other.UpdateRateBucketsPerDecade == UpdateRateBucketsPerDecade;
    }

    public override int GetHashCode()
    {
        return 0
            ^ PercentDeadbandBucketsPerDecade.GetHashCode()
            ^ UpdateRateBucketsPerDecade.GetHashCode();
    }

    public override object Clone() => new DAParameterBucketingParameters(this);

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("PercentDeadbandBucketsPerDecade", PercentDeadbandBucketsPerDecade);
        info.AddValue("UpdateRateBucketsPerDecade", UpdateRateBucketsPerDecade);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        PercentDeadbandBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault("PercentDeadbandBucketsPerDecade", XmlNs, DefaultPercentDeadbandBucketsPerDecade);
        UpdateRateBucketsPerDecade = reader.ReadElementContentAsFloatWithDefault("UpdateRateBucketsPerDecade", XmlNs, DefaultUpdateRateBucketsPerDecade);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsFloatWithDefault("PercentDeadbandBucketsPerDecade", XmlNs, PercentDeadbandBucketsPerDecade, DefaultPercentDeadbandBucketsPerDecade);
        writer.WriteElementStringAsFloatWithDefault("UpdateRateBucketsPerDecade", XmlNs, UpdateRateBucketsPerDecade, DefaultUpdateRateBucketsPerDecade);
    }

    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<DAParameterBucketingParameters>(this);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float _percentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float _updateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade;

    string ComTypes._DAParameterBucketingParameters.DisplayString => ToString();

    string ComTypes._DAParameterBucketingParameters.StandardName
    {
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    Type ComTypes._DAParameterBucketingParameters.GetType() => GetType();

}
}
