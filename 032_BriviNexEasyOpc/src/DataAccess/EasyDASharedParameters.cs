using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#if MicrosoftContracts
using System.Diagnostics.Contracts;
#endif

using JetBrains.Annotations;

using BriviNex.BaseLib.Contracts;


namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// Represents collective parameters for EasyOPC classic Data Access components that target a specific OPC server.
/// </summary>
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyDASharedParameters
{
    [NotNull]
    private readonly EasyDAClientParameters _client;
    [NotNull]
    private readonly EasyDAEngineParameters _engine;
    [NotNull]
    private readonly EasyMachineParameters _machine;
    [NotNull]
    private readonly EasyDATopicParameters _topic;

    // Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDASharedParameters" /> class using default instances of <see cref="EasyDAEngineParameters" />,
    /// <see cref="EasyMachineParameters" />, <see cref="EasyDAClientParameters" />, and <see cref="EasyDATopicParameters" />.
    /// </summary>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDASharedParameters()
        : this(new EasyDAEngineParameters(), new EasyMachineParameters(), new EasyDAClientParameters(), new EasyDATopicParameters())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDASharedParameters" /> class with specified shared parameters
    /// given as instances of <see cref="EasyDAEngineParameters" />, <see cref="EasyMachineParameters" />,
    /// <see cref="EasyDAClientParameters" />, and <see cref="EasyDATopicParameters" />.
    /// </summary>
    /// <param name="engine">
    /// Value of the <see cref="Engine" /> property.
    /// </param>
    /// <param name="machine">
    /// Value of the <see cref="Machine" /> property.
    /// </param>
    /// <param name="client">
    /// Value of the <see cref="Client" /> property.
    /// </param>
    /// <param name="topic">
    /// Value of the <see cref="Topic" /> property.
    /// </param>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDASharedParameters
    (
        [NotNull] EasyDAEngineParameters engine,
        [NotNull] EasyMachineParameters machine,
        [NotNull] EasyDAClientParameters client,
        [NotNull] EasyDATopicParameters topic
        )
    {
        ContractUtils.RequiresNotNull(engine, nameof(engine));
        ContractUtils.RequiresNotNull(machine, nameof(machine));
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(topic, nameof(topic));

        _engine = engine;
        _machine = machine;
        _client = client;
        _topic = topic;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDASharedParameters" /> class from another instance.
    /// </summary>
    ///
    /// <param name="sharedParameters">
    /// The other instance to copy from.
    /// </param>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDASharedParameters([NotNull] EasyDASharedParameters sharedParameters) :
        this(
            new EasyDAEngineParameters(sharedParameters.Engine),
            new EasyMachineParameters(sharedParameters.Machine),
            new EasyDAClientParameters(sharedParameters.Client),
            new EasyDATopicParameters(sharedParameters.Topic)
            )
    {
        ContractUtils.RequiresNotNull(sharedParameters, nameof(sharedParameters));
#if MicrosoftContracts
        Contract.Requires(sharedParameters.Engine != null);
        Contract.Requires(sharedParameters.Machine != null);
        Contract.Requires(sharedParameters.Client != null);
        Contract.Requires(sharedParameters.Topic != null);
#endif
    }

    #region Static read-only properties

    /// <summary>
    /// Gets an instance with default values.
    /// </summary>
    ///
    /// <value>
    /// An instance with default values.
    /// </value>
#if MicrosoftContracts
    [Pure]
#endif
    [NotNull]
    public static EasyDASharedParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
            return new EasyDASharedParameters();
        }
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether two specified instances are equal.
    /// </summary>
    /// <param name="left">
    /// The first parameter.
    /// </param>
    /// <param name="right">
    /// The second parameter.
    /// </param>
    /// <returns>
    /// <b>true</b> if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise, <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    public static bool operator ==
    (
        [CanBeNull] EasyDASharedParameters left, [CanBeNull] EasyDASharedParameters right
        )
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified instances are not equal.
    /// </summary>
    /// <param name="left">
    /// The first parameter.
    /// </param>
    /// <param name="right">
    /// The second parameter.
    /// </param>
    /// <returns>
    /// <b>true</b> if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise, <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    public static bool operator !=
    (
        [CanBeNull] EasyDASharedParameters left, [CanBeNull] EasyDASharedParameters right
        )
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets value of the sub-parameters pertaining to the <see cref="EasyDAClient" /> component instance.
    /// </summary>
    ///
    /// <value>
    /// Value of the sub-parameters pertaining to the <see cref="EasyDAClient" /> component instance.
    /// </value>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
    [NotNull]
    public EasyDAClientParameters Client
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();
            return _client;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the sub-parameters pertaining to the <see cref="EasyDAEngine" /> component instance.
    /// </summary>
    ///
    /// <value>
    /// Value of the sub-parameters pertaining to the <see cref="EasyDAEngine" /> component instance.
    /// </value>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
    [NotNull]
    public EasyDAEngineParameters Engine
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();
            return _engine;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the sub-parameters pertaining to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.
    /// </summary>
    ///
    /// <value>
    /// Value of the sub-parameters pertaining to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.
    /// </value>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [NotNull]
    public EasyMachineParameters Machine
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
            return _machine;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the sub-parameters pertaining to the operations that target a specific OPC item.
    /// </summary>
    ///
    /// <value>
    /// Value of the sub-parameters pertaining to the operations that target a specific OPC item.
    /// </value>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [NotNull]
    public EasyDATopicParameters Topic
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
            return _topic;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    #endregion

    #region Equality (object)

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
    /// </summary>
    ///
    /// <param name="obj">
    /// The object to compare with the current <see cref="Object" />.
    /// </param>
    ///
    /// <returns>
    /// <b>true</b> if the specified <see cref="Object" /> is equal to the current <see cref="Object" />; otherwise, <b>false</b>.
    /// </returns>
    ///
#if MicrosoftContracts
    [Pure]
#endif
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
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return MembersEqual((EasyDASharedParameters) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    ///
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    public override int GetHashCode()
    {
        unchecked
        {
            var result = 0;
            result = (result*397) ^ (Client.GetHashCode());
            result = (result*397) ^ (Engine.GetHashCode());
            result = (result*397) ^ (Machine.GetHashCode());
            result = (result*397) ^ (Topic.GetHashCode());
            return result;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Resets all the properties to their default values.
    /// </summary>
    ///
    /// <remarks>
    /// Resets all the properties to their default values.
    /// </remarks>
    ///
    public void Reset()
    {
        ResetClient();
        ResetEngine();
        ResetMachine();
        ResetTopic();
    }

    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    ///
    /// <returns>
    /// "(Default)" if this instance equals <see cref="Default" />; otherwise, the fully qualified type name of this instance.
    /// </returns>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [NotNull]
    public override string ToString()
    {
        return (this == Default) ? "(Default)" : base.ToString();
    }

    #endregion

    #region Private and protected methods

    /// <summary>
    /// Determines whether the specified instance has the same members as the current instance.
    /// </summary>
    ///
    /// <param name="other">
    /// The instance to compare to.
    /// </param>
    ///
    /// <returns>
    /// <b>true</b> if the specified instance has the same members as the current instance; otherwise, <b>false</b>.
    /// </returns>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool MembersEqual
    (
        [NotNull] EasyDASharedParameters other
        )
    {
        ContractUtils.RequiresNotNull(other, nameof(other));

        return Equals(Client, other.Client) && Equals(Engine, other.Engine) && Equals(Machine, other.Machine) &&
            Equals(Topic, other.Topic);
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetClient()
    {
        Client = EasyDAClientParameters.Default;
    }

    /// <summary>
    /// Determines whether to serialize the property value.
    /// </summary>
    ///
    /// <returns>
    /// <b>true</b> to serialize the property value; otherwise <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    protected bool ShouldSerializeClient()
    {
        return Client != EasyDAClientParameters.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetEngine()
    {
        Engine = EasyDAEngineParameters.Default;
    }

    /// <summary>
    /// Determines whether to serialize the property value.
    /// </summary>
    ///
    /// <returns>
    /// <b>true</b> to serialize the property value; otherwise <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    protected bool ShouldSerializeEngine()
    {
        return Engine != EasyDAEngineParameters.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetMachine()
    {
        Machine = EasyMachineParameters.Default;
    }

    /// <summary>
    /// Determines whether to serialize the property value.
    /// </summary>
    ///
    /// <returns>
    /// <b>true</b> to serialize the property value; otherwise <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    protected bool ShouldSerializeMachine()
    {
        return Machine != EasyMachineParameters.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetTopic()
    {
        Topic = EasyDATopicParameters.Default;
    }

    /// <summary>
    /// Determines whether to serialize the property value.
    /// </summary>
    ///
    /// <returns>
    /// <b>true</b> to serialize the property value; otherwise <b>false</b>.
    /// </returns>
#if MicrosoftContracts
    [Pure]
#endif
    protected bool ShouldSerializeTopic()
    {
        return Topic != EasyDATopicParameters.Default;
    }

#if MicrosoftContracts
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_client != null);
        Contract.Invariant(_engine != null);
        Contract.Invariant(_machine != null);
        Contract.Invariant(_topic != null);
    }
#endif

    #endregion
}

}
