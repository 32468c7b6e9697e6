using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Parameter names for the monitored item.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAClientMonitoredItemParameters))]
[ComVisible(true)]
[Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
[Designable]
[DisplayName("OPC-UA Client Monitored Item Parameters")]
[Guid("6D9181C8-BF8F-4010-A9E8-DB8AA56A3C8A")]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientMonitoredItemParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAClientMonitoredItemParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UAClientMonitoredItemParameters :
    Parameters, _UAClientMonitoredItemParameters
{
    #region Public constants
    /// <summary>
    /// Is monitored item ID check disabled? (Default value for the <see cref="CheckMonitoredItemId"/> property).
    /// </summary>
    /// <value>
    /// <c>false</c>
    /// </value>
    public const bool DefaultCheckMonitoredItemId = false;

    /// <summary>
    /// Value requirement for revised sampling interval is disabled? (Default value for the
    /// <see cref="RequireValidRevisedSamplingInterval"/> property).
    /// </summary>
    /// <value>
    /// <c>false</c>
    /// </value>
    public const bool DefaultRequireValidRevisedSamplingInterval = false;

    /// <summary>
    /// Value requirement for revised queue size is disabled? (Default value for the
    /// <see cref="RequireValidRevisedQueueSize"/> property).
    /// </summary>
    /// <value>
    /// <c>false</c>
    /// </value>
    public const bool DefaultRequireValidRevisedQueueSize = false;

    /// <summary>
    /// Default value of the <see cref="RetrialDelay"/> property.
    /// </summary>
    /// <value>
    /// 60000
    /// </value>
    /// <remarks>
    /// 60,000 milliseconds equals one minute.
    /// </remarks>
    public const int DefaultRetrialDelay = 60000;

    /// <summary>
    /// Is the sanitization of data value in indications disabled? (Default value for the
    /// <see cref="SanitizeNotificationDataValue"/> property).
    /// </summary>
    /// <value>
    /// <c>false</c>
    /// </value>
    public const bool DefaultSanitizeNotificationDataValue = false;
    #endregion

    #region Private fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _retrialDelay;
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientMonitoredItemParameters"/> class.
    /// </summary>
    [ThrowsNothing]
    public UAClientMonitoredItemParameters()
    {
        // Every property, including the backing field of RetrialDelay, gets its default here;
        // without this call the field would start at 0, a value the setter never admits.
        Reset();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientMonitoredItemParameters"/> class by copying another instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAClientMonitoredItemParameters(
        [NotNull] UAClientMonitoredItemParameters clientMonitoredItemParameters)
        : base(Always.PassThroughNonNull(clientMonitoredItemParameters, nameof(clientMonitoredItemParameters)))
    {
        // The base constructor copies the base part; this type's five properties are copied below.
        Always.RequiresNotNull(clientMonitoredItemParameters, nameof(clientMonitoredItemParameters));

        CheckMonitoredItemId = clientMonitoredItemParameters.CheckMonitoredItemId;
        RequireValidRevisedSamplingInterval = clientMonitoredItemParameters.RequireValidRevisedSamplingInterval;
        RequireValidRevisedQueueSize = clientMonitoredItemParameters.RequireValidRevisedQueueSize;
        // The source value already passed the setter check, so this assignment cannot throw.
        RetrialDelay = clientMonitoredItemParameters.RetrialDelay;
        SanitizeNotificationDataValue = clientMonitoredItemParameters.SanitizeNotificationDataValue;
    }

    /// <summary>
    /// Deserializing constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    // ReSharper disable once UnusedParameter.Local
    protected UAClientMonitoredItemParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key strings must match those written in GetObjectData exactly; a missing key makes
        // the SerializationInfo getters throw SerializationException.
        CheckMonitoredItemId = info.GetBoolean("CheckMonitoredItemId");
        RequireValidRevisedSamplingInterval = info.GetBoolean("RequireValidRevisedSamplingInterval");
        RequireValidRevisedQueueSize = info.GetBoolean("RequireValidRevisedQueueSize");
        // Assigned through the setter, so a serialized zero or negative delay throws here instead
        // of producing an invalid instance.
        RetrialDelay = info.GetInt32("RetrialDelay");
        SanitizeNotificationDataValue = info.GetBoolean("SanitizeNotificationDataValue");
    }
    #endregion

    #region Public properties and methods
    /// <summary>
    /// Gets the default set of parameters.
    /// </summary>
    /// <value>
    /// The <see cref="UAClientMonitoredItemParameters"/> instance with all parameters set to default values.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAClientMonitoredItemParameters Default
    {
        [ThrowsNothing]
        get
        {
            // A fresh instance is built on every access, so callers may modify the result without
            // affecting later reads of Default.
            return new UAClientMonitoredItemParameters();
        }
    }

    /// <summary>
    /// Gets the set of parameters that cause OPC compliant behavior.
    /// </summary>
    /// <value>
    /// The <see cref="UAClientMonitoredItemParameters"/> instance with all OPC compliance parameters set to OPC
    /// compliant values.
    /// </value>
    /// <seealso cref="UAClientMonitoredItemParameters.DefaultCheckMonitoredItemId"/>
    /// <seealso cref="UAClientMonitoredItemParameters.DefaultRequireValidRevisedSamplingInterval"/>
    /// <seealso cref="UAClientMonitoredItemParameters.DefaultSanitizeNotificationDataValue"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAClientMonitoredItemParameters OpcCompliance
    {
        [ThrowsNothing]
        get
        {
            // Starts from the defaults and switches on three checks; RequireValidRevisedQueueSize
            // and RetrialDelay keep their default values of false and 60000.
            return new UAClientMonitoredItemParameters {
                CheckMonitoredItemId = true,
                RequireValidRevisedSamplingInterval = true,
                SanitizeNotificationDataValue = true
                };
        }
    }

    /// <summary>
    /// Determines whether two <see cref="UAClientMonitoredItemParameters"/> objects have the same value.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAClientMonitoredItemParameters left, [CanBeNull] UAClientMonitoredItemParameters right)
    {
        // The static object.Equals returns true when both operands are null and false when only
        // one is, then dispatches to the override.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two <see cref="UAClientMonitoredItemParameters"/> objects have different values.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAClientMonitoredItemParameters left, [CanBeNull] UAClientMonitoredItemParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets a value indicating whether to check the monitored item ID.
    /// </summary>
    /// <value>
    /// Value indicating whether to check the monitored item ID.
    /// </value>
    [DefaultValue(DefaultCheckMonitoredItemId)]
    [Description("Check the monitored item ID.")]
    [DisplayName("Check Monitored Item ID")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool CheckMonitoredItemId
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether Revised sampling interval is valid.
    /// </summary>
    /// <value>
    /// Value indicating whether Revised sampling interval is valid.
    /// </value>
    [DefaultValue(DefaultRequireValidRevisedSamplingInterval)]
    [Description("Enforce that the server provides a valid revised queue size.")]
    [DisplayName("Require Valid Revised Sampling Interval")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    // ReSharper disable once InconsistentNaming
    public bool RequireValidRevisedSamplingInterval
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether Revised queue size is valid.
    /// </summary>
    /// <value>
    /// Value indicating whether Revised queue size is valid.
    /// </value>
    [DefaultValue(DefaultRequireValidRevisedQueueSize)]
    [Description("Enforce that the server provides a valid revised queue size.")]
    [DisplayName("Require Valid Revised Queue Size")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    // ReSharper disable once InconsistentNaming
    public bool RequireValidRevisedQueueSize
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the retrial delay, in milliseconds.
    /// </summary>
    /// <value>
    /// The retrial delay, in milliseconds.
    /// </value>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Cannot set <see cref="RetrialDelay"/> property to a negative or zero value.
    /// </exception>
    [DefaultValue(DefaultRetrialDelay)]
    [Description("A delay before the component will try to recreate the monitored item (in milliseconds).")]
    [DisplayName("Retrial Delay")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [UnitOfMeasure("ms")]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(2147483647)]
    [ValueLimits(1, 2147483647)]
    public int RetrialDelay
    {
        [ThrowsNothing]
        get
        {
            return _retrialDelay;
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero and negative delays are rejected here, so every setter path, including Reset,
            // copying, deserialization and XML reading, enforces a delay of at least 1 ms. A value
            // read from a stream or XML that is zero or negative therefore surfaces as
            // ArgumentOutOfRangeException rather than being stored.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _retrialDelay = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to sanitize data value in notification messages.
    /// </summary>
    /// <value>
    /// Value indicating whether to sanitize data value in notification messages.
    /// </value>
    [DefaultValue(DefaultSanitizeNotificationDataValue)]
    [Description("Sanitize the data value in notification messages.")]
    [DisplayName("Sanitize Notification Data Value")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool SanitizeNotificationDataValue
    {
        get;
        set;
    }

    /// <summary>
    /// Checks whether two <see cref="UAClientMonitoredItemParameters"/> objects have the same value.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // A null argument yields false; the protected Equals overload below would throw
        // ArgumentNullException instead.
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Requiring an exact runtime type match keeps equality symmetric when a derived type adds
        // its own members.
        if (obj.GetType() != GetType())
            return false;

        // Safe to cast here because the type check above guarantees obj is this exact type.
        return Equals((UAClientMonitoredItemParameters) obj);
    }

    /// <summary>
    /// Returns a hash code for this object instance.
    /// </summary>
    /// <returns>A hash code for this object instance.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Overflow from the repeated multiplication is expected and wraps silently rather than
        // throwing.
        unchecked
        {
            int hashCode = base.GetHashCode();
            // Multiplying by 397 before each XOR makes the result depend on field order, so two
            // swapped flags usually hash differently.
            hashCode = hashCode*397 ^ CheckMonitoredItemId.GetHashCode();
            hashCode = hashCode*397 ^ RequireValidRevisedSamplingInterval.GetHashCode();
            hashCode = hashCode*397 ^ RequireValidRevisedQueueSize.GetHashCode();
            hashCode = hashCode*397 ^ RetrialDelay.GetHashCode();
            hashCode = hashCode*397 ^ SanitizeNotificationDataValue.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Resets all members to their default values.
    /// </summary>
    [ThrowsNothing]
    public void Reset()
    {
        CheckMonitoredItemId = DefaultCheckMonitoredItemId;
        RequireValidRevisedSamplingInterval = DefaultRequireValidRevisedSamplingInterval;
        RequireValidRevisedQueueSize = DefaultRequireValidRevisedQueueSize;
        // Goes through the validating setter, so the default of 60000 must stay positive or
        // construction itself would throw.
        RetrialDelay = DefaultRetrialDelay;
        SanitizeNotificationDataValue = DefaultSanitizeNotificationDataValue;
    }

    /// <summary>
    /// Returns a <see cref="String"/> that represents the current <see cref="UAClientMonitoredItemParameters"/>.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    public override string ToString()
    {
        // Only RetrialDelay appears in the text, so two instances differing in a flag print the
        // same string; the doubled braces emit literal braces.
        return string.Format(CultureInfo.CurrentCulture, "{{RetrialDelay={0}}}", RetrialDelay);
    }

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        // Goes through the copy constructor, so the clone holds the same property values but is a
        // separate instance.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the object.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // These key names form the serialized contract read back by the deserializing constructor;
        // renaming one breaks reading previously serialized data.
        info.AddValue("CheckMonitoredItemId", CheckMonitoredItemId);
        info.AddValue("RequireValidRevisedSamplingInterval", RequireValidRevisedSamplingInterval);
        info.AddValue("RequireValidRevisedQueueSize", RequireValidRevisedQueueSize);
        info.AddValue("RetrialDelay", RetrialDelay);
        info.AddValue("SanitizeNotificationDataValue", SanitizeNotificationDataValue);
    }

    #region Explicitly implemented interface members
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UAClientMonitoredItemParameters.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    /// <inheritdoc/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAClientMonitoredItemParameters.StandardName
    {
        [ThrowsNothing]
        get
        {
            // Forwards to the base interface implementation, so both interfaces read and write the
            // same name.
            return ((_Parameters)this).StandardName;
        }

        [Throws(typeof(ArgumentException))]
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    }

    /// <summary>
    /// Exposes the runtime type through the COM-visible interface, where object.GetType is not
    /// reachable.
    /// </summary>
    Type _UAClientMonitoredItemParameters.GetType()
    {
        return GetType();
    }
    #endregion
    #endregion

    #region Protected and internal methods
    /// <summary>
    /// Checks whether this instance has the same value as another instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    // ReSharper disable once ParameterHidesMember
    // ReSharper disable once MemberCanBePrivate.Global
    protected bool Equals([NotNull] UAClientMonitoredItemParameters other)
    {
        // Callers must not pass null; the public Equals(object) filters null out before reaching
        // this overload.
        Always.RequiresNotNull(other, nameof(other));

        // Must compare the same members that GetHashCode mixes in, so that equal instances always
        // produce equal hash codes.
        return base.Equals(other) &&
            CheckMonitoredItemId == other.CheckMonitoredItemId &&
            RequireValidRevisedSamplingInterval == other.RequireValidRevisedSamplingInterval &&
            RequireValidRevisedQueueSize == other.RequireValidRevisedQueueSize &&
            RetrialDelay == other.RetrialDelay &&
            SanitizeNotificationDataValue == other.SanitizeNotificationDataValue;
    }
    #endregion

    #region Overridden members
    /// <summary>
    /// Initializes members from an XML element.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // The base elements precede this type's elements in the document, so the base read must
        // come first.
        base.ReadXmlElement(reader);

        // Elements are read in the same fixed order WriteXmlElement writes them, after the base
        // class has consumed its own elements; reordering either method alone breaks
        // round-tripping.
        CheckMonitoredItemId = reader.ReadElementContentAsBooleanWithDefault(
            "CheckMonitoredItemId", XmlNs, DefaultCheckMonitoredItemId);
        RequireValidRevisedSamplingInterval = reader.ReadElementContentAsBooleanWithDefault(
            "RequireValidRevisedSamplingInterval", XmlNs, DefaultRequireValidRevisedSamplingInterval);
        RequireValidRevisedQueueSize = reader.ReadElementContentAsBooleanWithDefault(
            "RequireValidRevisedQueueSize", XmlNs, DefaultRequireValidRevisedQueueSize);
        // An absent RetrialDelay element falls back to 60000, but a present element holding 0 or a
        // negative number still reaches the setter and throws.
        RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, DefaultRetrialDelay);
        SanitizeNotificationDataValue = reader.ReadElementContentAsBooleanWithDefault(
            "SanitizeNotificationDataValue", XmlNs, DefaultSanitizeNotificationDataValue);
    }

    /// <summary>
    /// Writes the contents of this instance to an <see cref="XmlWriter"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // The base elements are written first to match the order ReadXmlElement expects.
        base.WriteXmlElement(writer);

        // Each value is written together with its default, and the reader supplies the same
        // default when an element is absent, so both methods must share the same constants.
        writer.WriteElementStringAsBooleanWithDefault(
            "CheckMonitoredItemId", XmlNs, CheckMonitoredItemId, DefaultCheckMonitoredItemId);
        writer.WriteElementStringAsBooleanWithDefault(
            "RequireValidRevisedSamplingInterval", XmlNs, RequireValidRevisedSamplingInterval,
            DefaultRequireValidRevisedSamplingInterval);
        writer.WriteElementStringAsBooleanWithDefault(
            "RequireValidRevisedQueueSize", XmlNs, RequireValidRevisedQueueSize,
            DefaultRequireValidRevisedQueueSize);
        writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, DefaultRetrialDelay);
        writer.WriteElementStringAsBooleanWithDefault(
            "SanitizeNotificationDataValue", XmlNs, SanitizeNotificationDataValue,
            DefaultSanitizeNotificationDataValue);
    }
    #endregion

    #region Private methods and properties
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get
        {
            // Resolves the data contract namespace from this instance, so XML elements are read
            // and written under the same namespace.
            return ObjectUtilities.DataContractStaticNamespace( this );
        }
    }

    [ThrowsNothing]
    [NotNull]
    private UAClientMonitoredItemParameters DeepClone()
    {
        return new UAClientMonitoredItemParameters(this);
    }
    #endregion
}
