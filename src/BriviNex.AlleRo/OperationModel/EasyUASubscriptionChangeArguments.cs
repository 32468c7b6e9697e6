using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.OperationModel
{

#region EasyUASubscriptionChangeArguments class

/// <summary>
/// Contains arguments describing how the OPC-UA monitoring item subscription should be changed.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Description("Contains arguments describing how the OPC-UA monitoring item subscription should be changed.")]
[DesignableAttribute]
[DisplayName("AlleRo Subscription Change Arguments")]
[Guid("91D1A440-91E9-4776-8902-E36547A07083")]
[System.Runtime.InteropServices.ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._EasyUASubscriptionChangeArguments))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[InstancesAttribute("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUASubscriptionChangeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUASubscriptionChangeArguments :
    HandleArguments, ComTypes._EasyUASubscriptionChangeArguments
{
    #region Properties and fields

    /// <summary>
    /// Default value of the <see cref="AutoConditionRefresh"/> property.
    /// </summary>
    public const bool DefaultAutoConditionRefresh = true;

    /// <summary>
    /// When set, a ConditionRefresh will be automatically performed when needed to keep the condition
    /// information up-to-date.
    /// </summary>
    /// <value>
    /// The default value is true.
    /// </value>
    [Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
    [DisplayName("Auto Condition Refresh")]
    [DefaultValue(DefaultAutoConditionRefresh)]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(true)]
    [ValidValue(false)]
    public bool AutoConditionRefresh
    {
        // The getter is pure and never throws.
        [Pure]
        get { return this._autoConditionRefresh; }
        // Any value is accepted. Both true and false are valid.
        set { this._autoConditionRefresh = value; }
    }
    /// <summary>
    /// The field's initial value is false, not the default. Only Construct, the copy constructors
    /// and the setter change it.
    /// </summary>
    private bool _autoConditionRefresh;

    /// <summary>
    /// Contains new monitoring parameters (such as the sampling interval, and optional data change filter).
    /// </summary>
    [Description("Contains new monitoring parameters (such as the sampling interval, and optional data change filter).")]
    [DisplayName("Monitoring Parameters")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(UAMonitoringParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UAMonitoringParameters MonitoringParameters
    {
        // The getter never throws, because the field is never null.
        [Pure]
        [ThrowsNothing]
        get { return this._monitoringParameters; }
        // The setter throws ArgumentNullException for null.
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Rejecting null keeps the field non-null. Equals and GetHashCode call members on it
            // without a null check.
            Always.RequiresNotNull(value, "value");

            // Only the reference is stored. Later changes made through it by the caller are
            // visible here.
            this._monitoringParameters = value;
        }
    }
    /// <summary>
    /// The setter and the constructors keep this field non-null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAMonitoringParameters _monitoringParameters;

    /// <summary>
    /// Contains new subscription parameters (such as the publishing interval).
    /// </summary>
    [Description("Contains new subscription parameters (such as the publishing interval).")]
    [DisplayName("Subscription Parameters")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(UASubscriptionParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UASubscriptionParameters SubscriptionParameters
    {
        // The getter never throws, because the field is never null.
        [Pure]
        [ThrowsNothing]
        get { return this._subscriptionParameters; }
        // The setter throws ArgumentNullException for null.
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Rejecting null keeps the field non-null. Equals and GetHashCode call members on it
            // without a null check.
            Always.RequiresNotNull(value, "value");

            // Only the reference is stored. Later changes made through it by the caller are
            // visible here.
            this._subscriptionParameters = value;
        }
    }
    /// <summary>
    /// The setter and the constructors keep this field non-null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UASubscriptionParameters _subscriptionParameters;

    /// <summary>
    /// Hidden from the debugger. The value depends only on the data contract of this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace used for every XML element that this class reads and writes.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }


    /// <summary>
    /// Gets the default monitoring parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAMonitoringParameters DefaultMonitoringParameters
    {
        // Each read goes through the factory, so callers should not rely on getting the same
        // instance twice.
        [ThrowsNothing]
        get { return EasyUAClientStaticData.CreateMonitoringParameters(); }
    }

    /// <summary>
    /// Gets the default subscription parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UASubscriptionParameters DefaultSubscriptionParameters
    {
        // Each read goes through the factory, so callers should not rely on getting the same
        // instance twice.
        [ThrowsNothing]
        get { return EasyUAClientStaticData.CreateSubscriptionParameters(); }
    }


    #endregion


    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    [ThrowsNothing]
    public EasyUASubscriptionChangeArguments()
    {
        // Construct gives both parameter fields non-null defaults and sets AutoConditionRefresh to
        // its default. Without it, the not-null fields would stay null.
        this.Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="operationArguments">The <see cref="OperationArguments"/> to initialize the instance with.</param>
    /// <exception cref="ArgumentNullException"><paramref name="operationArguments"/> is null.</exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments([NotNull] OperationArguments operationArguments)
        : base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
    {
        // Only the handle data comes from the argument. The parameters and AutoConditionRefresh
        // take their defaults.
        this.Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="handleArguments">The <see cref="HandleArguments"/> to initialize the instance with.</param>
    /// <exception cref="ArgumentNullException"><paramref name="handleArguments"/> is null.</exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments([NotNull] HandleArguments handleArguments)
        : base(Always.PassThroughNonNull(handleArguments, "handleArguments"))
    {
        // Only the handle data comes from the argument. The parameters and AutoConditionRefresh
        // take their defaults.
        this.Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="handleArguments">The <see cref="HandleArguments"/> to initialize the instance with.</param>
    /// <param name="monitoringParameters">Monitoring parameters.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="handleArguments"/> is null, or</para>
    /// <para><paramref name="monitoringParameters"/> is null, or</para>
    /// <para><paramref name="subscriptionParameters"/> is null.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments
    (
        [NotNull] HandleArguments handleArguments,
        [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters
    )
        : base(Always.PassThroughNonNull(handleArguments, "handleArguments"))
    {
        // The checks run before any assignment, so a failed check leaves no half-set fields. This
        // constructor skips Construct, so AutoConditionRefresh is set to
        // DefaultAutoConditionRefresh explicitly below.
        Always.RequiresNotNull(monitoringParameters, "monitoringParameters");
        // Both parameters must be non-null; the handle data is checked by the base-constructor
        // argument.
        Always.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

        this.AutoConditionRefresh = DefaultAutoConditionRefresh;
        // Only the references are stored, not copies. Unlike the copy constructor, this shares the
        // caller's parameter objects.
        this._monitoringParameters = monitoringParameters;
        this._subscriptionParameters = subscriptionParameters;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    /// <param name="monitoringParameters">Monitoring parameters.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="monitoringParameters"/> is null, or</para>
    /// <para><paramref name="subscriptionParameters"/> is null.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments
    (
        // ReSharper disable once AssignNullToNotNullAttribute
        int handle,
        [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters
    )
        : base(handle)
    {
        // This constructor skips Construct, so AutoConditionRefresh is set to
        // DefaultAutoConditionRefresh explicitly below.
        Always.RequiresNotNull(monitoringParameters, "monitoringParameters");
        // Both parameters must be non-null; the handle itself is passed to the base without a
        // check here.
        Always.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

        this.AutoConditionRefresh = DefaultAutoConditionRefresh;
        // Only the references are stored. The caller's parameter objects are shared, not copied.
        this._monitoringParameters = monitoringParameters;
        this._subscriptionParameters = subscriptionParameters;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    /// <param name="monitoringParameters">Monitoring parameters.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <param name="autoConditionRefresh">Whether auto condition refresh is in effect.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="monitoringParameters"/> is null, or</para>
    /// <para><paramref name="subscriptionParameters"/> is null.</para>
    /// </exception>
    public EasyUASubscriptionChangeArguments
    (
        int handle,
        [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters,
        bool autoConditionRefresh
    )
        : base(handle)
    {
        // Both parameters are checked before any field is written, so a failure leaves no partly
        // set fields.
        Always.RequiresNotNull(monitoringParameters, "monitoringParameters");
        // Both parameters must be non-null before the flag and fields are set.
        Always.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

        // Unlike the other constructors that take a handle, this one sets the flag explicitly from
        // its argument.
        this.AutoConditionRefresh = autoConditionRefresh;
        this._monitoringParameters = monitoringParameters;
        this._subscriptionParameters = subscriptionParameters;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    /// <param name="monitoringParameters">Monitoring parameters.</param>
    /// <exception cref="ArgumentNullException"><paramref name="monitoringParameters"/> is null.</exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments
    (
        // ReSharper disable once AssignNullToNotNullAttribute
        int handle,
        [NotNull] UAMonitoringParameters monitoringParameters
    )
        : this(handle, Always.PassThroughNonNull(monitoringParameters, "monitoringParameters"), DefaultSubscriptionParameters)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="subscriptionChangeArguments">Structure to be copied.</param>
    /// <exception cref="ArgumentNullException"><paramref name="subscriptionChangeArguments"/> is null.</exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUASubscriptionChangeArguments([NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
        : base(Always.PassThroughNonNull(subscriptionChangeArguments, "subscriptionChangeArguments"))
    {
        // Both parameter objects are copied rather than shared, so the copy and the source can be
        // changed independently.
        this._subscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
        // Copying goes through the constructor, not the setter; the source's property is already
        // non-null.
        this._monitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);
        // The flag is copied as well, so the copy compares equal to the source.
        this.AutoConditionRefresh = subscriptionChangeArguments.AutoConditionRefresh;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/>
    /// class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information
    /// about the source or destination.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">Error deserializing.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    // ReSharper disable once UnusedMember.Global
    private EasyUASubscriptionChangeArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // The key names must match the ones written in GetObjectData, or deserializing fails.
        this._subscriptionParameters = info.GetObjectNotNull<UASubscriptionParameters>("SubscriptionParameters");
        // This is read after the subscription parameters, in the same order GetObjectData adds
        // them.
        this._monitoringParameters = info.GetObjectNotNull<UAMonitoringParameters>("MonitoringParameters");
        // The flag is read as a plain boolean. An entry missing from the stream does not fall back
        // to the default here.
        this.AutoConditionRefresh = info.GetBoolean("AutoConditionRefresh");
    }
    #endregion


    #region Operator overloading
    /// <summary>
    /// Tests whether two <see cref="EasyUASubscriptionChangeArguments"/> structures are equivalent.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==
    (
        // ReSharper disable once SuggestBaseTypeForParameter
        [CanBeNull] EasyUASubscriptionChangeArguments left,
        [CanBeNull] EasyUASubscriptionChangeArguments right
    )
    {
        // object.Equals handles null on either side. Two nulls are equal; a single null is unequal
        // without calling Equals.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Tests whether two <see cref="EasyUASubscriptionChangeArguments"/> structures are different.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=
    (
        // ReSharper disable once SuggestBaseTypeForParameter
        [CanBeNull] EasyUASubscriptionChangeArguments left,
        [CanBeNull] EasyUASubscriptionChangeArguments right
    )
    {
        // Defined as the exact negation of ==, so the two operators can never disagree.
        return !object.Equals(left, right);
    }
    #endregion


    #region IEquatable members
    /// <summary>
    /// Determines whether the specified <see cref="EasyUASubscriptionChangeArguments"/> instance is equal to this instance.
    /// </summary>
    [ThrowsNothing]
    public bool Equals([CanBeNull] EasyUASubscriptionChangeArguments other)
    {
        // The fields compared here must be the same ones GetHashCode combines, so that equal
        // instances produce equal hash codes.
        if (ReferenceEquals(other, null)) return false;
        // All four conditions must hold; any one difference makes the instances unequal.
        return
            (
                base.Equals(other) &&
                this.MonitoringParameters.Equals(other.MonitoringParameters) &&
                this.SubscriptionParameters.Equals(other.SubscriptionParameters) &&
                this.AutoConditionRefresh == other.AutoConditionRefresh
            );
    }

    /// <summary>
    /// Tests whether the specified <see cref="Object"/> instance is equal to this instance.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals([CanBeNull] object obj)
    {
        // A null argument is never equal, which also keeps the cast below from receiving null.
        if (obj == null) return false;
        // Same reference short-circuits before any fields are compared.
        if (ReferenceEquals(this, obj)) return true;
        // Instances of different runtime types never compare equal, even when the fields match.
        if (obj.GetType() != this.GetType()) return false;
        // The cast cannot fail, because the runtime types matched above.
        return this.Equals((EasyUASubscriptionChangeArguments) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Overflow wraps around instead of throwing. The factor 397 spreads the bits of each field
        // before the next one is XORed in. For example, a base hash of 1 becomes 397 before the
        // monitoring-parameters hash is mixed in.
        unchecked
        {
            // The base hash comes first, so the handle data takes part in the result just as
            // base.Equals does in Equals.
            int result = base.GetHashCode();
            // This calls the member directly, relying on the field never being null.
            result = (result * 397) ^ this.MonitoringParameters.GetHashCode();
            // This calls the member directly, relying on the field never being null.
            result = (result * 397) ^ this.SubscriptionParameters.GetHashCode();
            // The flag takes part in the hash because Equals compares it.
            result = (result * 397) ^ this.AutoConditionRefresh.GetHashCode();
            // The same instance state always yields the same value.
            return result;
        }
    }
    #endregion


    #region ICloneable.Clone implementation
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [ThrowsNothing]
    // ReSharper disable once NotNullMemberIsNotInitialized
    public override object Clone()
    {
        // The result is always an EasyUASubscriptionChangeArguments built by the copy constructor.
        return this.DeepClone();
    }
    #endregion


    #region ISerializable members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">Error serializing.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The check comes before the base call, so a null info is reported under this method's
        // parameter name.
        Always.RequiresNotNull(info, "info");

        // Base data is written first. The deserializing constructor also passes info to the base
        // before reading the fields declared here.
        base.GetObjectData(info, context);

        // The key names here are read back by the deserializing constructor. Renaming one side
        // alone breaks existing serialized data.
        info.AddValue("SubscriptionParameters", this.SubscriptionParameters);
        info.AddValue("MonitoringParameters", this.MonitoringParameters);
        info.AddValue("AutoConditionRefresh", this.AutoConditionRefresh);
    }

    #endregion


    #region ComTypes._EasyUASubscriptionChangeArguments members

    /// <summary>
    /// Hidden from the debugger, because it only repeats ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyUASubscriptionChangeArguments.DisplayString
    {
        // COM clients see the same text as ToString.
        get { return this.ToString(); }
    }

    /// <summary>
    /// Explicit, so the method is visible only through the COM interface.
    /// </summary>
    [ThrowsNothing]
    void ComTypes._EasyUASubscriptionChangeArguments.SetState(object state)
    {
        // Forwards to the base class, so COM callers get the same state handling as .NET callers.
        base.SetState(state);
    }

#pragma warning disable IDE1006 // Naming Styles - for COM interop
    /// <summary>
    /// An explicit implementation exposes the runtime type to COM clients without hiding
    /// object.GetType for .NET callers.
    /// </summary>
    Type ComTypes._EasyUASubscriptionChangeArguments.GetType()
    {
        return base.GetType();
    }
#pragma warning restore IDE1006

    #endregion


    #region XML serialization
    /// <summary>
    /// Reads the state from an XML reader.
    /// </summary>
    /// <param name="reader">
    /// The <see cref="XmlReader"/> stream from which to deserialize the object.
    /// It is positioned on an element start tag (possibly empty element tag).
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="reader"/> is null.</exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="reader"/> was not positioned on an element start tag.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The next element is not recognized, the XML data is invalid, or the element content could not be parsed as an instance of this type.
    /// </exception>
    /// <exception cref="XmlException">An XML parsing error occurred.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base element content comes first, matching the order WriteXmlElement writes it.
        base.ReadXmlElement(reader);
        // Elements are read in the same order WriteXmlElement writes them: monitoring parameters,
        // then subscription parameters, then auto condition refresh. Reordering either method
        // alone breaks reading back. A missing element yields the matching default.
        this.MonitoringParameters = reader.DeserializeWithDefault<UAMonitoringParameters>("MonitoringParameters", this.XmlNs, DefaultMonitoringParameters);
        this.SubscriptionParameters = reader.DeserializeWithDefault<UASubscriptionParameters>("SubscriptionParameters", this.XmlNs, DefaultSubscriptionParameters);
        // When the element is absent, AutoConditionRefresh falls back to
        // DefaultAutoConditionRefresh, which is true.
        this.AutoConditionRefresh = reader.ReadElementContentAsBooleanWithDefault("AutoConditionRefresh", this.XmlNs, DefaultAutoConditionRefresh);
    }

    /// <summary>
    /// Writes the state to an XML writer.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
    /// <exception cref="ArgumentNullException"><paramref name="writer"/> is null.</exception>
    /// <exception cref="InvalidOperationException">An error has occurred while serializing the state.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The base writes first, matching the order ReadXmlElement reads it.
        base.WriteXmlElement(writer);
        // The element names, namespace and order must stay in step with ReadXmlElement. Each
        // default passed here is the same one the reader falls back to.
        writer.SerializeWithDefault("MonitoringParameters", this.XmlNs, this.MonitoringParameters, DefaultMonitoringParameters);
        writer.SerializeWithDefault("SubscriptionParameters", this.XmlNs, this.SubscriptionParameters, DefaultSubscriptionParameters);
        // Written with the same default value the reader uses, so a round trip keeps the value.
        writer.WriteElementStringAsBooleanWithDefault("AutoConditionRefresh", this.XmlNs, this.AutoConditionRefresh, DefaultAutoConditionRefresh);
    }
    #endregion


    #region Non-public methods

    /// <summary>
    /// A private helper that gives Clone a strongly typed result.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private EasyUASubscriptionChangeArguments DeepClone()
    {
        // The copy constructor copies both parameter objects, so a clone never shares them with
        // this instance, and changing one afterwards does not affect the other.
        return new EasyUASubscriptionChangeArguments(this);
    }

    /// <summary>
    /// Shared by the constructors that do not receive parameter objects.
    /// </summary>
    [ThrowsNothing]
    private void Construct()
    {
        // This goes through the property setters, so the null checks also apply to the defaults.
        this.ResetSubscriptionParameters();
        this.ResetMonitoringParameters();
        // Set last. It is independent of the two parameter objects.
        this.AutoConditionRefresh = DefaultAutoConditionRefresh;
    }

    /// <summary>
    /// The object invariant method.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Called by the designer reset convention and by Construct.
    /// </summary>
    [ThrowsNothing]
    private void ResetMonitoringParameters()
    {
        // This uses the setter, so the null check also applies to the default.
        this.MonitoringParameters = DefaultMonitoringParameters;
    }

    /// <summary>
    /// Found by name through the designer ShouldSerialize convention, so renaming it silently
    /// disables that behavior.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeMonitoringParameters()
    {
        // The default is fetched again through the getter on each call. This test therefore
        // depends on how the parameter type's != operator compares values. The result decides
        // whether designers and the ShouldSerialize tester treat the property as changed.
        return this.MonitoringParameters != DefaultMonitoringParameters;
    }

    /// <summary>
    /// Called by the designer reset convention and by Construct.
    /// </summary>
    [ThrowsNothing]
    private void ResetSubscriptionParameters()
    {
        // This uses the setter, so the null check also applies to the default.
        this.SubscriptionParameters = DefaultSubscriptionParameters;
    }

    /// <summary>
    /// Found by name through the designer ShouldSerialize convention, so renaming it silently
    /// disables that behavior.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeSubscriptionParameters()
    {
        // Same as for the monitoring parameters. The default is fetched again through the getter,
        // so the result depends on how the parameter type's != operator compares values.
        return this.SubscriptionParameters != DefaultSubscriptionParameters;
    }
    #endregion
}

#endregion

}
