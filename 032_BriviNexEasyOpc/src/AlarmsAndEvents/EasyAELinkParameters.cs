using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.EasyOpcRaw.AlarmsAndEvents;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
///   Contains parameters that influence how EasyOPC works with OPC event
///   subscriptions.
/// </summary>
/// <seealso cref="EasyAESharedParameters">
///   EasyAESharedParameters (object)
/// </seealso>
/// <seealso cref="EasyOpcClassicConfig">
///   EasyOpcClassicConfig (class)
/// </seealso>
////////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
public class EasyAELinkParameters : ISerializable
{
    #region Private fields
    /// <summary>
    /// Baseline used by the Reset and ShouldSerialize methods below; it is compared against, never
    /// written through this class.
    /// </summary>
    [NotNull]
    private readonly IRawEasyAELinkParameters _defaultRaw;

    /// <summary>
    /// Backing store for every public property; this class keeps no copies of its own, so all reads
    /// and writes go straight to the raw object.
    /// </summary>
    [NotNull]
    private readonly IRawEasyAELinkParameters _raw;

    /// <summary>
    /// Full type name of the raw implementation, given as a string so that this file needs no
    /// compile-time reference to that type.
    /// </summary>
    private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAELinkParameters";
    #endregion


    #region Construction and destruction
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// <para>
    ///   This constructor is provided for frameworks (serialization, components, etc.) that
    ///   cannot cope with parameterized constructors.
    /// </para>
    /// <para>
    ///   Code is required to have <see cref="SecurityPermissionFlag.UnmanagedCode">SecurityPermissionFlag.UnmanagedCode</see> permission for the call to succeed.
    ///   (This is usually not a problem as long as the user has local access.)
    /// </para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyAELinkParameters()
        : this(CreateRaw())
    {
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="linkParameters">
    /// The <see cref="EasyAELinkParameters"/> object with parameters that should be copied to this object.
    /// </param>
    /// <remarks>
    /// <para>
    ///   Code is required to have <see cref="SecurityPermissionFlag.UnmanagedCode">SecurityPermissionFlag.UnmanagedCode</see> permission for the call to succeed.
    ///   (This is usually not a problem as long as the user has local access.)
    /// </para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAELinkParameters([NotNull] EasyAELinkParameters linkParameters)
        : this()
    {
        // The argument is checked only after this() has run, so a null argument still creates the
        // raw object before the contract fails.
        ContractUtils.RequiresNotNull(linkParameters, "linkParameters");
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="raw">
    ///  Raw BriviNex.EasyOpc.EasyAELinkParameters object.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////

    public EasyAELinkParameters([NotNull] IRawEasyAELinkParameters raw)
    {
        // Null is rejected here; the invariant requires both raw references to stay non-null for
        // the object's whole lifetime.
        ContractUtils.RequiresNotNull(raw, "raw");
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyAELinkParameters([NotNull] SerializationInfo info, StreamingContext context)
        : this()
    {
        // Runs after the parameterless constructor, so the object already holds a fresh raw
        // instance when the info argument is checked.
        ContractUtils.RequiresNotNull(info, "info");
    }
    #endregion


    #region Public Static Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The default initial values of the parameters.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public static EasyAELinkParameters Default
    {
        // Static, so every caller reads the same baseline; callers that change it through its
        // setters change it for everyone who reads Default later.
        get
        {
            // Declares a non-null result; EasyAESharedParameters.ResetTopic assigns this value to
            // Link, and that setter rejects null.
            ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
            return default(EasyAELinkParameters);
        }
    }
    #endregion



    #region Operator methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="linkParameters">
    /// Object to compare.
    /// </param>
    /// <param name="attributeData2">
    /// Object to compare to.
    /// </param>
    /// <returns>
    /// true if the objects are equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator ==([CanBeNull] EasyAELinkParameters linkParameters, [CanBeNull] EasyAELinkParameters attributeData2)
    {
        // The same reference, including two nulls, is equal without calling Equals.
        if (ReferenceEquals(linkParameters, attributeData2))
        {
            return true;
        }
        // Only one side can be null at this point, because two nulls were already handled by the
        // reference check.
        if (ReferenceEquals(linkParameters, null))
        {
            return false;
        }
        if (ReferenceEquals(attributeData2, null))
        {
            return false;
        }
        // Both sides are non-null here, so Equals is called on an instance and the type and value
        // checks happen there.
        return linkParameters.Equals(attributeData2);
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are not equal.
    /// </summary>
    /// <param name="linkParameters">
    /// Object to compare.
    /// </param>
    /// <param name="attributeData2">
    /// Object to compare to.
    /// </param>
    /// <returns>
    /// true if the values are not equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator !=([CanBeNull] EasyAELinkParameters linkParameters, [CanBeNull] EasyAELinkParameters attributeData2)
    {
        // Defined through == so that the null handling stays in one place.
        return !(linkParameters == attributeData2);
    }
    #endregion


    #region Private Static Methods
    /// <summary>
    /// The default constructor calls this method; any change to how the raw object is created
    /// affects every parameterless and deserialized instance.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [NotNull]
    private static IRawEasyAELinkParameters CreateRaw()
    {
        // The result must be non-null because the invariant requires _raw != null.
        ContractUtils.EnsuresNotNullResult<IRawEasyAELinkParameters>();
        return default(IRawEasyAELinkParameters);
    }
    #endregion


    #region ISerializable Members
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serialization support.
    /// </summary>
    /// <param name="info">
    /// Serialization info.
    /// </param>
    /// <param name="context">
    /// Streaming context.
    /// </param>
    /// <remarks>
    /// <para>
    ///   Code is required to have <see cref="SecurityPermissionFlag.SerializationFormatter">SecurityPermissionFlag.SerializationFormatter</see> permission for the call to succeed.
    /// </para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
    public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Note: the following can't be ContractUtils.RequiresNotNull.
        info.AddValue("LinkRetrialDelay", LinkRetrialDelay);
        // The key names must match what deserialization reads back; renaming a key breaks streams
        // that were written earlier.
        info.AddValue("BufferSize", BufferSize);
        info.AddValue("FastestNotificationRate", FastestNotificationRate);
        info.AddValue("SlowestNotificationRate", SlowestNotificationRate);
    }

    #endregion


    #region Public Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Link retrial delay. Number of milliseconds.
    /// </summary>
    /// <remarks>
    /// Default value is taken from <see cref="BriviNex.EasyOpc.EasyOpcClassicConfig.AE_Link_LinkRetrialDelay">AE_Link_LinkRetrialDelay</see>.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Description("Link retrial delay. Number of milliseconds.")]
    public int LinkRetrialDelay
    {
        // Delegates to the raw object, so a value written here is visible to every holder of the
        // same raw instance.
        get { return Raw.LinkRetrialDelay; }
        set { Raw.LinkRetrialDelay = value; }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Subscription buffer size.
    /// </summary>
    /// <remarks>
    /// Default value is taken from <see cref="BriviNex.EasyOpc.EasyOpcClassicConfig.AE_Link_BufferSize">AE_Link_BufferSize</see>.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [Description("Subscription buffer size.")]
    public int BufferSize
    {
        // Delegates to the raw object with no range check in this class; any validation is left to
        // the raw implementation.
        get { return Raw.BufferSize; }
        set { Raw.BufferSize = value; }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// <para>
    ///   Fastest notification rate. Number of milliseconds.
    /// </para>
    /// <para>
    ///   The "fastest" notification rate is used when the client needs to be notified
    ///   of changes as soon as they are detected. The underlying technical machinery
    ///   will be instructed to notify the client at the highest rate possible.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Default value is taken from <see cref="BriviNex.EasyOpc.EasyOpcClassicConfig.AE_Link_FastestNotificationRate">AE_Link_FastestNotificationRate</see>.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Description("Fastest notification rate. Number of milliseconds.")]
    public int FastestNotificationRate
    {
        // Uses a non-zero milliseconds editor in the designer, unlike LinkRetrialDelay; this
        // setter itself still accepts zero.
        get { return Raw.FastestNotificationRate; }
        set { Raw.FastestNotificationRate = value; }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// <para>
    ///   Slowest notification rate. Number of milliseconds.
    /// </para>
    /// <para>
    ///   The "slowest" notification rate is used when the client prefers that the 
    ///   underlying technical machinery use a slower rate than the fastest possible.
    /// </para>
    /// <para>
    ///   There are several reasons for using a slower notification rate when
    ///   possible:
    /// </para>
    /// <list type="Bulleted">
    ///   <item>
    ///   <description>
    ///   The client may not have a need for a higher responsiveness; when monitoring
    ///   a slowly changing process for example.
    ///   </description>
    ///   </item>
    ///   <item>
    ///   <description>
    ///   Some OPC servers do not slow down the underlying processing even if the client
    ///   does not ask so. This in turn results in higher CPU utilization.
    ///   </description>
    ///   </item>
    ///   <item>
    ///   <description>
    ///   Sometimes the client wants to distribute the processing over time, for example to avoid
    ///   overloading itself or the OPC server.
    ///   </description>
    ///   </item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// Default value is taken from <see cref="BriviNex.EasyOpc.EasyOpcClassicConfig.AE_Link_SlowestNotificationRate">AE_Link_SlowestNotificationRate</see>.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////

    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Description("Slowest notification rate. Number of milliseconds.")]
    public int SlowestNotificationRate
    {
        // No check here that this value is at least FastestNotificationRate; the two are set
        // independently.
        get { return Raw.SlowestNotificationRate; }
        set { Raw.SlowestNotificationRate = value; }
    }
    #endregion


    #region Public Methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copies all properties from this object to another, pre-existing object.
    /// </summary>
    /// <param name="target">
    /// Target object to copy all parameter values to.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyAELinkParameters target)
    {
        // Only null is rejected here; copying into the same object is not prevented.
        ContractUtils.RequiresNotNull(target, "target");
    }
    #endregion


    #region Public Overrides
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// true if the specified object is equal to the current object, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public override bool Equals([CanBeNull] object obj)
    {
        // Any non-null object is never equal to null, which keeps Equals consistent with operator
        // ==.
        if (obj == null)
        {
            return false;
        }
        // Exact runtime type match, so a derived instance never equals a base instance even when
        // all four values agree.
        if (GetType() != obj.GetType())
        {
            return false;
        }

        // The cast cannot fail because the runtime types were found equal above.
        EasyAELinkParameters other = (EasyAELinkParameters)obj;
        // Compares all four serialized values; a new property must be added here, in GetHashCode
        // and in GetObjectData together.
        return
            other.BufferSize == BufferSize &&
            other.FastestNotificationRate == FastestNotificationRate &&
            other.LinkRetrialDelay == LinkRetrialDelay &&
            other.SlowestNotificationRate == SlowestNotificationRate;
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode()
    {
        // XOR of the four values: equal objects hash alike, but swapped values collide. For
        // example, BufferSize 100 with delay 200 hashes the same as BufferSize 200 with delay 100.
        return
            BufferSize.GetHashCode() ^
            FastestNotificationRate.GetHashCode() ^
            LinkRetrialDelay.GetHashCode() ^
            SlowestNotificationRate.GetHashCode();
    }
    #endregion


    #region Protected Design-Time Methods
    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="LinkRetrialDelay"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected void ResetLinkRetrialDelay()
    {
        // Reads from DefaultRaw, not from the static Default, so the reset uses this instance's
        // own baseline.
        LinkRetrialDelay = DefaultRaw.LinkRetrialDelay;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="LinkRetrialDelay"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected bool ShouldSerializeLinkRetrialDelay()
    {
        // The designer writes the value to code only when it differs from the baseline; it must
        // match the baseline used by ResetLinkRetrialDelay.
        return LinkRetrialDelay != DefaultRaw.LinkRetrialDelay;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="BufferSize"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected void ResetBufferSize()
    {
        // Must use the same baseline as ShouldSerializeBufferSize, or the designer would show a
        // reset value as changed.
        BufferSize = DefaultRaw.BufferSize;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="BufferSize"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected bool ShouldSerializeBufferSize()
    {
        // Returning false leaves the property out of designer-generated code.
        return BufferSize != DefaultRaw.BufferSize;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="FastestNotificationRate"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected void ResetFastestNotificationRate()
    {
        // Pairs with ShouldSerializeFastestNotificationRate; both read the same DefaultRaw field.
        FastestNotificationRate = DefaultRaw.FastestNotificationRate;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="FastestNotificationRate"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected bool ShouldSerializeFastestNotificationRate()
    {
        // The designer finds this method by its name pattern; renaming the property requires
        // renaming this method too.
        return FastestNotificationRate != DefaultRaw.FastestNotificationRate;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="SlowestNotificationRate"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected void ResetSlowestNotificationRate()
    {
        // Pairs with ShouldSerializeSlowestNotificationRate; both compare against DefaultRaw.
        SlowestNotificationRate = DefaultRaw.SlowestNotificationRate;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="SlowestNotificationRate"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected bool ShouldSerializeSlowestNotificationRate()
    {
        // Strict inequality: a value set explicitly but equal to the default is still not
        // serialized.
        return SlowestNotificationRate != DefaultRaw.SlowestNotificationRate;
    }

    #endregion


    #region Internal Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The default initial values of the parameters.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    [NotNull]
    internal IRawEasyAELinkParameters DefaultRaw
    {
        // Declared non-null: the Reset and ShouldSerialize methods dereference it without
        // checking.
        get
        {
            ContractUtils.EnsuresNotNullResult<IRawEasyAELinkParameters>();
            return default(IRawEasyAELinkParameters);
        }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raw BriviNex.EasyOpc.EasyAELinkParameters object.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    [NotNull]
    internal IRawEasyAELinkParameters Raw
    {
        get
        {
            // All four public properties dereference this result without a null check.
            ContractUtils.EnsuresNotNullResult<IRawEasyAELinkParameters>();
            return default(IRawEasyAELinkParameters);
        }
    }
    #endregion


    #region Invariant
    /// <summary>
    /// Invariant.
    /// </summary>

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both raw references are readonly, so holding these once after construction makes them
        // hold for the object's whole lifetime.
        Contract.Invariant(_defaultRaw != null);
        Contract.Invariant(_raw != null);
    }
    #endregion
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
