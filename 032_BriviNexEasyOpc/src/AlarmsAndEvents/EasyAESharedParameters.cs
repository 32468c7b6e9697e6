using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
///   Contains all OPC alarm events shared parameter objects. In a convenient form,
///   it provides access to the commonly used parameters that influence the behavior
///   of the EasyOPC AE (alarms and events) component.
/// </summary>
/// <seealso cref="EasyAEClientParameters">
///   EasyAEClientParameters (class)
/// </seealso>
/// <seealso cref="EasyAEEngineParameters">
///   EasyAEEngineParameters (class)
/// </seealso>
/// <seealso cref="BriviNex.EasyOpc.EasyMachineParameters">
///   EasyMachineParameters (class)
/// </seealso>
/// <seealso cref="EasyAELinkParameters">
///   EasyAELinkParameters (class)
/// </seealso>
/// <seealso cref="EasyOpcClassicConfig">
///   EasyOpcClassicConfig (class)
/// </seealso>
/// <seealso cref="EasyAEAdaptableParameters">
///   EasyAEAdaptableParameters (class)
/// </seealso>
////////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyAESharedParameters
{
    #region Private fields
    /// <summary>
    /// All four parts are readonly and must be non-null, as the invariant checks.
    /// </summary>
    [NotNull]
    private readonly EasyAEClientParameters _client;

    [NotNull]
    private readonly EasyAEEngineParameters _engine;

    [NotNull]
    private readonly EasyMachineParameters _machine;

    [NotNull]
    private readonly EasyAELinkParameters _link;
    #endregion


    #region Construction and destruction
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Default constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAESharedParameters()
       : this(new EasyAEEngineParameters(), new EasyMachineParameters(), new EasyAEClientParameters(), new EasyAELinkParameters())
    {
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="engine">
    /// Engine parameters.
    /// </param>
    /// <param name="machine">
    /// Machine parameters.
    /// </param>
    /// <param name="client">
    /// Client parameters.
    /// </param>
    /// <param name="link">
    /// Link parameters.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyAESharedParameters(
        [NotNull] EasyAEEngineParameters engine, [NotNull] EasyMachineParameters machine,
        [NotNull] EasyAEClientParameters client, [NotNull] EasyAELinkParameters link)
    {
        // Each part is checked in the same order as the parameters.
        ContractUtils.RequiresNotNull(engine, "engine");
        ContractUtils.RequiresNotNull(machine, "machine");
        ContractUtils.RequiresNotNull(client, "client");
        ContractUtils.RequiresNotNull(link, "link");
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="sharedParameters">
    /// The <see cref="EasyAESharedParameters"/> object with parameters that should be copied to this object.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAESharedParameters([NotNull] EasyAESharedParameters sharedParameters)
        : this(
        new EasyAEEngineParameters(sharedParameters.Engine), new EasyMachineParameters(sharedParameters.Machine),
        new EasyAEClientParameters(sharedParameters.Client), new EasyAELinkParameters(sharedParameters.Link))
    {
        // Runs after this(...) has already read sharedParameters.Engine and the other parts, so a
        // null argument fails there before reaching these checks.
        ContractUtils.RequiresNotNull(sharedParameters, "sharedParameters");
        Contract.Requires(sharedParameters.Engine != null);
        Contract.Requires(sharedParameters.Machine != null);
        Contract.Requires(sharedParameters.Client != null);
        Contract.Requires(sharedParameters.Link != null);
    }
    #endregion


    #region Public Static Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The default initial values of the parameters.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public static EasyAESharedParameters Default
    {
        // Used by ToString and by the ShouldSerialize methods as the comparison baseline.
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
            return default(EasyAESharedParameters);
        }
    }
    #endregion


    #region Operator methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="left">
    /// First value to compare.
    /// </param>
    /// <param name="right">
    /// Second value to compare.
    /// </param>
    /// <returns>
    /// true if the specified values are equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator ==([CanBeNull] EasyAESharedParameters left, [CanBeNull] EasyAESharedParameters right)
    {
        // object.Equals handles null and then calls the virtual Equals.
        return object.Equals(left, right);
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified values are not equal.
    /// </summary>
    /// <param name="left">
    /// First value to compare.
    /// </param>
    /// <param name="right">
    /// Second value to compare.
    /// </param>
    /// <returns>
    /// true if the specified values are not equal, false otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public static bool operator !=([CanBeNull] EasyAESharedParameters left, [CanBeNull] EasyAESharedParameters right)
    {
        return !object.Equals(left, right);
    }
    #endregion


    #region Public Properties
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server as a whole.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    public EasyAEClientParameters Client
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();
            return default(EasyAEClientParameters);
        }
        // Null is rejected so that the four parts stay non-null.
        set { ContractUtils.RequiresNotNull(value, "value"); }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the engine (global) level.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
    [NotNull]
    public EasyAEEngineParameters Engine
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();
            return default(EasyAEEngineParameters);
        }
        set { ContractUtils.RequiresNotNull(value, "value"); }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains parameters related to operations that target a specific computer but not
    /// a specific OPC server, such as browsing for OPC servers using various methods.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    public EasyMachineParameters Machine
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
            return default(EasyMachineParameters);
        }
        set { ContractUtils.RequiresNotNull(value, "value"); }
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// <para>
    ///   A "link" represents a live subscription connection to OPC events.
    /// </para>
    /// <para>
    ///   Contains parameters that influence how EasyOPC works with OPC event
    ///   subscriptions.
    /// </para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("A \"link\" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions. ")]
    [NotNull]
    public EasyAELinkParameters Link
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
            // The Content serialization setting makes the designer serialize the inner properties
            // of Link rather than replace the object.
            return default(EasyAELinkParameters);
        }
        set { ContractUtils.RequiresNotNull(value, "value"); }
    }
    #endregion


    #region Public Overrides
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public override string ToString()
    {
        // Compared by value through Equals, not by reference.
        if (this == Default)
        {
            return "(Default)";
        }
        else
        {
            return base.ToString();
        }
    }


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
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Exact runtime type match, so derived types never equal the base type.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return MembersEqual((EasyAESharedParameters)obj);
    }


    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="EasyAESharedParameters"/>
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode()
    {
        // Wraparound on overflow is intended; without unchecked the multiplication could throw in
        // a checked build.
        unchecked
        {
            int result = 0;
            // Multiplying by 397 before each XOR makes the result depend on part order. For
            // example, swapping equal-hashing parts between Client and Engine changes the result,
            // which a plain XOR would not.
            result = (result * 397) ^ Client.GetHashCode();
            result = (result * 397) ^ Engine.GetHashCode();
            result = (result * 397) ^ Machine.GetHashCode();
            result = (result * 397) ^ Link.GetHashCode();
            return result;
        }
    }
    #endregion


    #region Public Methods
    #region Reset
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Resets the values of the parameters back to default values.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////

    public void Reset()
    {
        // Resets all four parts; ResetTopic is the one that resets Link.
        ResetClient();
        ResetEngine();
        ResetMachine();
        // ResetTopic covers the Link property; its name does not follow the property name.
        ResetTopic();
    }
    #endregion
    #endregion


    #region Protected Methods
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Internal comparison of equality for two <see cref="EasyAESharedParameters"/> objects.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool MembersEqual([NotNull] EasyAESharedParameters other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return default(bool);
    }
    #endregion


    #region Protected Design-Time Methods
    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="Client"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected void ResetClient()
    {
        // Assigns the shared Default instance through the setter, which rejects null.
        Client = EasyAEClientParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="Client"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected bool ShouldSerializeClient()
    {
        // Uses operator !=, which compares by value through Equals.
        return Client != EasyAEClientParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="Engine"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>

    protected void ResetEngine()
    {
        Engine = EasyAEEngineParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="Engine"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected bool ShouldSerializeEngine()
    {
        return Engine != EasyAEEngineParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="Machine"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected void ResetMachine()
    {
        Machine = EasyMachineParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="Machine"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected bool ShouldSerializeMachine()
    {
        return Machine != EasyMachineParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Resets the <see cref="Link"/> value back to its initial default.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected void ResetTopic()
    {
        // Link is reset to the static EasyAELinkParameters.Default.
        Link = EasyAELinkParameters.Default;
    }


    /// <summary>
    /// For internal Visual Studio use.
    /// Determines whether the <see cref="Link"/> value should be serialized.
    /// </summary>
    /// <remarks>Do not use.</remarks>
    protected bool ShouldSerializeTopic()
    {
        // The designer pairs ShouldSerialize methods with properties by name, so this method does
        // not pair with Link.
        return Link != EasyAELinkParameters.Default;
    }
    #endregion




    #region Invariant
    /// <summary>
    /// Invariant.
    /// </summary>

    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // The fields are readonly, so checking them after construction is enough.
        Contract.Invariant(_client != null);
        Contract.Invariant(_engine != null);
        Contract.Invariant(_machine != null);
        Contract.Invariant(_link != null);
    }
    #endregion
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
