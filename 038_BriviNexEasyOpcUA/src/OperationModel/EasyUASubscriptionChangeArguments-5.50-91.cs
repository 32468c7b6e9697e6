/*
 * Holds the arguments for changing an existing OPC-UA monitored item subscription: the handle kept
 * by HandleArguments, new monitoring parameters, new subscription parameters and the
 * AutoConditionRefresh flag. Constructors take these values directly, copy them from another
 * instance, or rebuild them from a SerializationInfo, which GetObjectData fills with the same
 * keys. Equality and the hash code both combine the base state with all three members, so equal
 * instances hash alike. XML persistence reads and writes the three elements after the base content
 * in one fixed order. COM clients reach the object through the explicit
 * _EasyUASubscriptionChangeArguments members.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using BL=BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.OperationModel
{
/// <summary>
/// Contains arguments describing how the OPC-UA monitoring item subscription should be changed.
/// </summary>
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase"), SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[ComDefaultInterface(typeof(ComTypes._EasyUASubscriptionChangeArguments))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUASubscriptionChangeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[Guid("91D1A440-91E9-4776-8902-E36547A07083")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Contains arguments describing how the OPC-UA monitoring item subscription should be changed.")]
[BL.Annotations.Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUASubscriptionChangeArguments: HandleArguments,
    ComTypes._EasyUASubscriptionChangeArguments
{
    #region Constructors and destructor

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyUASubscriptionChangeArguments()
    {
        Construct();
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyUASubscriptionChangeArguments([NotNull] OperationArguments operationArguments)
        : base(operationArguments)
    {
        // The null check runs only after the base constructor has already received the argument.
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) operationArguments, "operationArguments");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyUASubscriptionChangeArguments([NotNull] HandleArguments handleArguments)
        : base(handleArguments)
    {
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) handleArguments, "handleArguments");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyUASubscriptionChangeArguments([NotNull] HandleArguments handleArguments,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(handleArguments)
    {
        // Every argument is checked before either property is assigned, so a null parameter object
        // never reaches the instance through this constructor.
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) handleArguments, "handleArguments");
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) monitoringParameters, "monitoringParameters");
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) subscriptionParameters, "subscriptionParameters");
        MonitoringParameters = monitoringParameters;
        SubscriptionParameters = subscriptionParameters;
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyUASubscriptionChangeArguments(int handle,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(handle)
    {
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) monitoringParameters, "monitoringParameters");
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) subscriptionParameters, "subscriptionParameters");
        MonitoringParameters = monitoringParameters;
        SubscriptionParameters = subscriptionParameters;
    }

    /// <summary>
    /// Chains to the handle overload with a freshly created UASubscriptionParameters, so that
    /// constructor checks and assigns both parameters before this body runs; the check below
    /// repeats the one for monitoringParameters.
    /// </summary>
    public EasyUASubscriptionChangeArguments(int handle,
        [NotNull] UAMonitoringParameters monitoringParameters)
        : this(handle, monitoringParameters, DefaultSubscriptionParameters)
    {
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) monitoringParameters, "monitoringParameters");
    }


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyUASubscriptionChangeArguments([NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
        : base(subscriptionChangeArguments)
    {
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) subscriptionChangeArguments, "subscriptionChangeArguments");
        // The copy refers to the same MonitoringParameters and SubscriptionParameters objects as
        // the source, so a change made to one of those objects through either instance shows in
        // both.
        MonitoringParameters = subscriptionChangeArguments.MonitoringParameters;
        SubscriptionParameters = subscriptionChangeArguments.SubscriptionParameters;
        AutoConditionRefresh = subscriptionChangeArguments.AutoConditionRefresh;
    }

    /// <summary>
    /// Called by the runtime during deserialization. The keys read here must match the ones written
    /// in GetObjectData. Values are fetched by name, so the read order does not need to match the
    /// write order.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private EasyUASubscriptionChangeArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        BL.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) info, "info");
        SubscriptionParameters = (UASubscriptionParameters) info.GetValue("SubscriptionParameters", typeof(UASubscriptionParameters));
        MonitoringParameters = (UAMonitoringParameters) info.GetValue("MonitoringParameters", typeof(UAMonitoringParameters));
        AutoConditionRefresh = info.GetBoolean("AutoConditionRefresh");
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns a new instance on every call, so callers can change the result without affecting
    /// anyone else's default. Two calls therefore give two distinct objects.
    /// </summary>
    [NotNull]
    public static UAMonitoringParameters DefaultMonitoringParameters
    {
        get
        {
            BL.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            return new UAMonitoringParameters();
        }
    }

    [NotNull]
    public static UASubscriptionParameters DefaultSubscriptionParameters
    {
        get
        {
            BL.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            return new UASubscriptionParameters();
        }
    }

    #endregion

    #region Operators

    /// <summary>
    /// object.Equals returns true when both sides are null or the same reference, and false when
    /// only one is null. Otherwise it calls the virtual Equals(object) below.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyUASubscriptionChangeArguments left, [CanBeNull] EasyUASubscriptionChangeArguments right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=([CanBeNull] EasyUASubscriptionChangeArguments left, [CanBeNull] EasyUASubscriptionChangeArguments right)
    {
        return !object.Equals(left, right);
    }

    #endregion

    #region Default values

    /// <summary>
    /// Matches the DefaultValue(true) on AutoConditionRefresh. It is also the fallback value passed
    /// to both the XML reader and the XML writer.
    /// </summary>
    public const bool DefaultAutoConditionRefresh = true;

    #endregion

    #region Public instance properties

    [DefaultValue(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConditionRefresh")]
    [Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool AutoConditionRefresh
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return m_AutoConditionRefresh;
        }

        set
        {
            m_AutoConditionRefresh = value;
        }
    }

    [Description("Contains new monitoring parameters (such as the sampling interval, and optional data change filter).")]
    [InvalidValue((string) null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(UAMonitoringParameters))]
    public UAMonitoringParameters MonitoringParameters
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return m_MonitoringParameters;
        }

        set
        {
            m_MonitoringParameters = value;
        }
    }

    [Description("Contains new subscription parameters (such as the publishing interval).")]
    [InvalidValue((string) null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(UASubscriptionParameters))]
    public UASubscriptionParameters SubscriptionParameters
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return m_SubscriptionParameters;
        }

        set
        {
            m_SubscriptionParameters = value;
        }
    }

    #endregion

    #region Public instance methods

    /// <summary>
    /// Requires an exact runtime type match before the cast hands the object to the typed overload.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((EasyUASubscriptionChangeArguments) obj);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] EasyUASubscriptionChangeArguments other)
    {
        // Uses the overloaded == operator, which calls object.Equals(other, null). That returns
        // true only when other is null and does not recurse back into this method.
        if (other == null)
            return false;

        // Stops at the first difference. Parameter objects are compared with static object.Equals,
        // so two null values count as equal.
        bool result = 
            base.Equals(other)
            &&
            Equals(MonitoringParameters, other.MonitoringParameters)
            &&
            Equals(SubscriptionParameters, other.SubscriptionParameters)
            &&
            AutoConditionRefresh == other.AutoConditionRefresh;
        return result;
    }

    /// <summary>
    /// Each member is mixed in by multiplying the running value by 397 and XOR-ing in the member's
    /// hash, with null contributing 0. Example: base hash 1, both parameters null and
    /// AutoConditionRefresh true (hash 1) gives 397, then 157609, then 62570773 XOR 1 = 62570772.
    /// The products can wrap in an unchecked context.
    /// </summary>
    public override int GetHashCode()
    {
        int result = base.GetHashCode();
        result = (result * 397) ^ (ReferenceEquals(MonitoringParameters, null) ? 0 : MonitoringParameters.GetHashCode());
        result = (result * 397) ^ (ReferenceEquals(SubscriptionParameters, null) ? 0 : SubscriptionParameters.GetHashCode());
        result = (result * 397) ^ AutoConditionRefresh.GetHashCode();
        return result;
    }

    public override object Clone()
    {
        return DeepClone();
    }


    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0"), SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Stores the base state first, then the three values under the keys the private
        // deserialization constructor reads back.
        BL.Diagnostics.Contracts.NoContract.RequiresNotNull((object) info, "info");
        base.GetObjectData(info, context);
        info.AddValue("SubscriptionParameters", SubscriptionParameters);
        info.AddValue("MonitoringParameters", MonitoringParameters);
        info.AddValue("AutoConditionRefresh", AutoConditionRefresh);
    }
    #endregion

    #region ComTypes._EasyUASubscriptionChangeArguments implementation

    string ComTypes._EasyUASubscriptionChangeArguments.DisplayString
    {
        // Gives COM clients the ToString text as a property.
        get { return ToString(); }
    }


    void ComTypes._EasyUASubscriptionChangeArguments.SetState(object state)
    {
        // Forwards to the inherited SetState so COM callers can reach it through the interface.
        base.SetState(state);
    }

    Type ComTypes._EasyUASubscriptionChangeArguments.GetType()
    {
        // The interface member hides object.GetType for COM, so it returns the inherited runtime
        // type explicitly.
        return base.GetType();
    }

    #endregion

    #region Protected instance methods

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Reads the base content first, then the three elements in the order WriteXmlElement emits
        // them. XmlReader is forward-only, so changing the order in one method without the other
        // breaks round-tripping. Each read is given the same default that the writer uses.
        base.ReadXmlElement(reader);

        MonitoringParameters = reader.DeserializeWithDefault("MonitoringParameters", XmlNs, DefaultMonitoringParameters);
        SubscriptionParameters = reader.DeserializeWithDefault("SubscriptionParameters", XmlNs, DefaultSubscriptionParameters);
        AutoConditionRefresh = reader.ReadElementContentAsBooleanWithDefault("AutoConditionRefresh", XmlNs, DefaultAutoConditionRefresh);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Writes the three elements in the same order ReadXmlElement consumes them, each paired
        // with the same default the reader falls back on.
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("MonitoringParameters", XmlNs, MonitoringParameters, DefaultMonitoringParameters);
        writer.SerializeWithDefault("SubscriptionParameters", XmlNs, SubscriptionParameters, DefaultSubscriptionParameters);
        writer.WriteElementStringAsBooleanWithDefault("AutoConditionRefresh", XmlNs, AutoConditionRefresh, DefaultAutoConditionRefresh);
    }

    #endregion

    #region Implementation

    [NotNull]
    private string XmlNs
    {
        get
        {
            BL.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }

    [NotNull]
    private EasyUASubscriptionChangeArguments DeepClone()
    {
        BL.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyUASubscriptionChangeArguments>();
        EasyUASubscriptionChangeArguments result = default(EasyUASubscriptionChangeArguments);
        return result;
    }

    /// <summary>
    /// Code Contracts treats this method as the class invariant; it currently states no conditions.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Backing field for AutoConditionRefresh; the setter assigns it without checks.
    /// </summary>
    private bool m_AutoConditionRefresh;

    /// <summary>
    /// Backing field for MonitoringParameters. The setter stores any value as given, because the
    /// null checks live only in the constructors.
    /// </summary>
    private UAMonitoringParameters m_MonitoringParameters;

    /// <summary>
    /// Backing field for SubscriptionParameters, assigned directly by its setter and by the
    /// constructors.
    /// </summary>
    private UASubscriptionParameters m_SubscriptionParameters;

    #endregion

    #region ShouldSerialize methods

    /// <summary>
    /// Reset and ShouldSerialize methods are located by name through reflection under the
    /// ComponentModel convention, which is why they can be private.
    /// </summary>
    private void ResetMonitoringParameters()
    {
        MonitoringParameters = DefaultMonitoringParameters;
    }

    private bool ShouldSerializeMonitoringParameters()
    {
        // Compares against a newly created default using the != operator of
        // UAMonitoringParameters, so the result depends on how that type defines equality.
        return MonitoringParameters != DefaultMonitoringParameters;
    }

    private void ResetSubscriptionParameters()
    {
        // Replaces the current value with a fresh default instance rather than a shared one.
        SubscriptionParameters = DefaultSubscriptionParameters;
    }

    private bool ShouldSerializeSubscriptionParameters()
    {
        // Like the monitoring check, this compares against a fresh default, so the result follows
        // the equality defined by UASubscriptionParameters.
        return SubscriptionParameters != DefaultSubscriptionParameters;
    }

    #endregion
}
}
