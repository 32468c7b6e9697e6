using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Contains values for determining certain OPC-UA parameters heuristically.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._EasyUAClientEngineParameters))]
[ComVisible(true)]
[DisplayName("AlleRo Client Engine Parameters")]
[Description("Contains values for determining certain OPC-UA parameters heuristically.")]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyUAClientEngineParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Guid("06C9F127-61C2-4959-97FB-2BB3520DAAA8")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUAClientEngineParameters :
    UASmartClientEngineParameters,
    ComTypes._EasyUAClientEngineParameters
{
    /// <summary>
    /// Default publishing interval multiplying factor.
    /// </summary>
    public const float DefaultAutomaticPublishingFactor = 2.0f;

    /// <summary>
    /// Default fastest publishing interval.
    /// </summary>
    public const int DefaultFastestAutomaticPublishingInterval = 20;

    /// <summary>
    /// Default value of the RestrictToSupportedTypes property.
    /// </summary>
    public const bool DefaultRestrictToSupportedTypes = false;

    /// <summary>
    /// The default instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientEngineParameters Default
    {
        // A new instance on every get, so changes made by one caller are never seen by another.
        [ThrowsNothing]
        get => new EasyUAClientEngineParameters();
    }

    /// <summary>
    /// The instance that complies with the certificate-based security profile as defined by the OPC specification.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientEngineParameters OpcCompliance
    {
        // The same as Default apart from the certificate policy and RestrictToSupportedTypes set
        // to true.
        [ThrowsNothing]
        get => new EasyUAClientEngineParameters
        {
            CertificateAcceptancePolicy = UACertificateAcceptancePolicy.OpcCompliance,
            RestrictToSupportedTypes = true
        };
    }

    /// <summary>
    /// The instance that is useful for testing in open and closed environment.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientEngineParameters TestingInsecure
    {
        // Only the certificate policy differs from Default; RestrictToSupportedTypes keeps its
        // default of false.
        [ThrowsNothing]
        get => new EasyUAClientEngineParameters
        {
            CertificateAcceptancePolicy = UACertificateAcceptancePolicy.TestingInsecure
        };
    }

    #region High-level Public Instance Properties

    /// <summary>
    /// Automatic publishing factor that the component uses to determine the publishing interval.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultAutomaticPublishingFactor)]
    [DisplayName("Automatic Publishing Factor")]
    [Description(
        "Automatic publishing factor that the component uses to determine the publishing interval.")]
    [PropertyBehavior(true)]
    [ValueLimits(float.Epsilon, float.MaxValue)]
    [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-3333.0f, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]
    [ValidValue(float.Epsilon)]
    [ValidValue(0.01f)]
    [ValidValue(1.0f)]
    [ValidValue(DefaultAutomaticPublishingFactor)]
    [ValidValue(3333.0f)]
    [ValidValue(float.MaxValue)]
    public float AutomaticPublishingFactor
    {
        // Always finite and greater than zero once set through the setter.
        [ThrowsNothing]
        get => _automaticPublishingFactor;
        // NaN is rejected by its own check, because NaN fails every ordered comparison.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Without this check NaN would get through, since the later value > 0 test gives false
            // for NaN.
            Always.Requires<ArgumentOutOfRangeException>(!float.IsNaN(value), nameof(value));
            // Rejects both infinities; positive infinity would otherwise pass the > 0 check.
            Always.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value), nameof(value));
            // Zero and all negatives are rejected, so float.Epsilon is the smallest value
            // accepted, matching ValueLimits.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));

            // Only values that passed all three checks are stored.
            _automaticPublishingFactor = value;
        }
    }

    /// <summary>
    /// Fastest publishing interval that the component will use when calculating it. In milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultFastestAutomaticPublishingInterval)]
    [DisplayName("Fastest Automatic Publishing Interval")]
    [Description(
        "Fastest publishing interval that the component will use when calculating it. In milliseconds.")]
    [PropertyBehavior(true)]
    [ValueLimits(1, int.MaxValue)]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [UnitOfMeasure("ms")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(int.MaxValue)]
    public int FastestAutomaticPublishingInterval
    {
        // Always at least 1 once set through the setter.
        [ThrowsNothing]
        get => _fastestAutomaticPublishingInterval;
        // Milliseconds; 0 and negatives are rejected, and any value from 1 to int.MaxValue is
        // accepted.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Requires a positive value, so 1 ms is the lowest accepted interval.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
            _fastestAutomaticPublishingInterval = value;
        }
    }

    /// <summary>
    /// Return error for operations with data types that are not fully supported.
    /// </summary>
    [DefaultValue(DefaultRestrictToSupportedTypes)]
    [DisplayName("Restrict To Supported Types")]
    [Description("Return error for operations with data types that are not fully supported.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public bool RestrictToSupportedTypes
    {
        // This property carries no DataMember attribute, unlike the two above, yet it is still
        // written by GetObjectData and by the XML writer.
        [Pure]
        get => _restrictToSupportedTypes;
        set => _restrictToSupportedTypes = value;
    }

    #endregion

    /// <summary>
    /// Overloaded. Internal. Initializes a new instance of the class.
    /// </summary>
    [ThrowsNothing]
    public EasyUAClientEngineParameters()
    {
        // Do nothing
    }

    /// <summary>
    /// Overloaded. Initializes a new instance of the class using a settings object.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAClientEngineParameters([NotNull] UASmartClientEngineParameters smartEngineParameters)
        : base(Always.PassThroughNonNull(smartEngineParameters, nameof(smartEngineParameters)))
    {
        // Do nothing
    }

    /// <summary>
    /// Copy constructor. Initializes a new instance of the class.
    /// </summary>
    /// <param name="easyUAClientEngineParameters">The object to take the settings from.</param>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAClientEngineParameters(
        [NotNull] EasyUAClientEngineParameters easyUAClientEngineParameters)
        : base(Always.PassThroughNonNull(easyUAClientEngineParameters, nameof(easyUAClientEngineParameters)))
    {
        // These assignments go through the validating setters; the source already holds values
        // that pass them.
        AutomaticPublishingFactor = easyUAClientEngineParameters.AutomaticPublishingFactor;
        FastestAutomaticPublishingInterval = easyUAClientEngineParameters.FastestAutomaticPublishingInterval;
        RestrictToSupportedTypes = easyUAClientEngineParameters.RestrictToSupportedTypes;
    }

    /// <summary>
    /// Overloaded. Initializes a new instance at deserialization.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    EasyUAClientEngineParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Values pass through the setters, so stored data holding NaN, infinity or values of zero
        // or below throws ArgumentOutOfRangeException here. A missing name throws
        // SerializationException.
        AutomaticPublishingFactor = info.GetSingle("AutomaticPublishingFactor");
        // The entry names must stay the same as the ones GetObjectData writes.
        FastestAutomaticPublishingInterval = info.GetInt32("FastestAutomaticPublishingInterval");
        // Stays in step with the key written in GetObjectData.
        RestrictToSupportedTypes = info.GetBoolean("RestrictToSupportedTypes");
    }

    /// <summary>
    /// Clones the object.
    /// </summary>
    /// <returns>The cloned object.</returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Returns a copy of this exact type through the copy constructor, which also copies the
        // three engine settings.
        return DeepClone();
    }

    /// <summary>
    /// ISerializable implementation. Adds the class's serializable members to the supplied SerializationInfo instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(
        SerializationInfo info,
        StreamingContext context)
    {
        // Checked first so a null info fails before the base writes anything.
        Always.RequiresNotNull(info, nameof(info));
        // The base writes its entries first, and the three keys below sit alongside them in the
        // same info.
        base.GetObjectData(info, context);
        // The key must match the one read by the deserialization constructor.
        info.AddValue("AutomaticPublishingFactor", AutomaticPublishingFactor);
        info.AddValue("FastestAutomaticPublishingInterval", FastestAutomaticPublishingInterval);
        info.AddValue("RestrictToSupportedTypes", RestrictToSupportedTypes);
    }

    /// <summary>
    /// Returns a string that represents this object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyUAClientEngineParameters.DisplayString
    {
        // The COM display string is the same text as ToString.
        get => ToString();
    }

    /// <summary>
    /// Gets or sets the standard name of the current instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._EasyUAClientEngineParameters.StandardName
    {
        // The explicit interface cast reaches the base implementation of StandardName rather than
        // recursing into this member.
        get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    /// <summary>
    /// Gets the type of the current instance.
    /// </summary>
    Type ComTypes._EasyUAClientEngineParameters.GetType()
    {
        // Calls base.GetType so the explicit COM member does not call itself, and returns the
        // runtime type.
        return base.GetType();
    }

    /// <summary>
    /// Clones this object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private EasyUAClientEngineParameters DeepClone()
    {
        // The copy constructor copies both the base state and the three engine settings.
        return new EasyUAClientEngineParameters(this);
    }

    /// <summary>
    /// Overloaded. Determines whether the specified object is equal to this object.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals([CanBeNull] object obj)
    {
        // A null argument is never equal.
        if (obj == null)
            return false;
        // The same reference is equal without comparing members.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact runtime type match is required before the typed comparison.
        var objectType = obj.GetType();
        if (objectType != GetType())
            return false;

        // The cast cannot fail because the type was matched exactly above.
        return Equals((EasyUAClientEngineParameters) obj);
    }

    /// <summary>
    /// Compares two <see cref="EasyUAClientEngineParameters" /> instances for equality.
    /// </summary>
    /// <returns>True if the instances are equal. False if the classes are different or not equal.</returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] EasyUAClientEngineParameters other)
    {
        // float.Equals treats NaN as equal to NaN, unlike ==, but the setter never stores NaN.
        return other != null &&
               base.Equals(other) &&
               AutomaticPublishingFactor.Equals(other.AutomaticPublishingFactor) &&
               FastestAutomaticPublishingInterval == other.FastestAutomaticPublishingInterval &&
               RestrictToSupportedTypes == other.RestrictToSupportedTypes;
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>Hash code.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Multiplication may overflow; unchecked lets it wrap instead of throwing under checked
        // builds.
        unchecked
        {
            // Starts from the base hash so the settings compared in base.Equals also feed into it.
            var hashCode = base.GetHashCode();
            // Multiplying by 397 before each XOR makes the order of the fields matter in the
            // result.
            hashCode = (hashCode * 397) ^ AutomaticPublishingFactor.GetHashCode();
            // The int is mixed in directly as its own hash.
            hashCode = (hashCode * 397) ^ FastestAutomaticPublishingInterval;
            // Uses the same fields as Equals, so equal instances produce equal hashes.
            hashCode = (hashCode * 397) ^ RestrictToSupportedTypes.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Resets the properties to their default values.
    /// </summary>
    [ThrowsNothing]
    public override void Reset()
    {
        // Assigned through the setters; the constants pass their checks.
        AutomaticPublishingFactor = DefaultAutomaticPublishingFactor;
        FastestAutomaticPublishingInterval = DefaultFastestAutomaticPublishingInterval;
        RestrictToSupportedTypes = DefaultRestrictToSupportedTypes;
        // Base defaults are restored after the local fields.
        base.Reset();
    }

    /// <summary>
    /// Reads an XML element including its content, which is assumed to have been started.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base content is read first, so the element order must match WriteXmlElement.
        base.ReadXmlElement(reader);
        // A missing element gives the default; a value that is present still goes through the
        // setter's checks.
        AutomaticPublishingFactor =
            reader.ReadElementContentAsFloatWithDefault("AutomaticPublishingFactor", XmlNs,
                defaultValue: DefaultAutomaticPublishingFactor);
        // The element name must match the one in WriteXmlElement.
        FastestAutomaticPublishingInterval =
            reader.ReadElementContentAsIntWithDefault("FastestAutomaticPublishingInterval", XmlNs,
                defaultValue: DefaultFastestAutomaticPublishingInterval);
        // A missing element gives false, the declared default.
        RestrictToSupportedTypes =
            reader.ReadElementContentAsBooleanWithDefault("RestrictToSupportedTypes", XmlNs,
                defaultValue: DefaultRestrictToSupportedTypes);
    }

    /// <summary>
    /// Writes an XML element, which has been started and which is assumed to be ended by the caller.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Written in the same order that ReadXmlElement reads.
        base.WriteXmlElement(writer);
        // The default is passed alongside the value, so the reader's matching default restores it
        // on the way back in.
        writer.WriteElementStringAsFloatWithDefault("AutomaticPublishingFactor", XmlNs,
            value: AutomaticPublishingFactor,
            defaultValue: DefaultAutomaticPublishingFactor);
        // Read back with the same default of 20 ms.
        writer.WriteElementStringAsIntWithDefault("FastestAutomaticPublishingInterval", XmlNs,
            value: FastestAutomaticPublishingInterval,
            defaultValue: DefaultFastestAutomaticPublishingInterval);
        // Read back with the same default of false.
        writer.WriteElementStringAsBooleanWithDefault("RestrictToSupportedTypes", XmlNs,
            value: RestrictToSupportedTypes,
            defaultValue: DefaultRestrictToSupportedTypes);
    }

    /// <summary>
    /// XML namespace used for this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace comes from the data contract of this type, so the XML element names are
        // qualified by it.
        [ThrowsNothing]
        get => this.DataContractStaticNamespace();
    }

    #region Private Instance Data Members

    // ReSharper disable InconsistentNaming
    // ReSharper disable FieldCanBeMadeReadOnly.Local
    // ReSharper disable MemberCanBePrivate.Local
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float _automaticPublishingFactor;
    /// <summary>
    /// Zero until a constructor sets it; the parameterless constructor shown sets nothing, so any
    /// valid value comes from the base.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestAutomaticPublishingInterval;
    /// <summary>
    /// Unlike the two fields above, this one is not hidden from the debugger.
    /// </summary>
    private bool _restrictToSupportedTypes;
    // ReSharper restore InconsistentNaming
    // ReSharper restore FieldCanBeMadeReadOnly.Local
    // ReSharper restore MemberCanBePrivate.Local

    #endregion
}
