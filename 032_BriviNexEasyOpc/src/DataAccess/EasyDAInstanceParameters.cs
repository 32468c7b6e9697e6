using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#if MicrosoftContracts
using System.Diagnostics.Contracts;
#endif

using JetBrains.Annotations;

using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// Represents instance parameters for <see cref="EasyDAClient" />.
/// </summary>
///
#if !SILVERLIGHT2_AGENT
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InstancesAttribute(typeof(EasyDAInstanceParameters))]
[InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAInstanceParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endif
[System.Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyDAInstanceParameters
{
    [NotNull]
    private readonly EasyDAClientHoldPeriods _holdPeriods;
    [NotNull]
    private readonly EasyDAClientMode _mode;
    [NotNull]
    private readonly EasyDAClientTimeouts _timeouts;
    [NotNull]
    private readonly EasyDAClientUpdateRates _updateRates;

    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDAInstanceParameters" /> class.
    /// </summary>
    ///
    /// <remarks>
    /// Initializes <see cref="Mode" />, <see cref="UpdateRates" />, <see cref="Timeouts" />, and <see cref="HoldPeriods" /> to an instance with default values.
    /// </remarks>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    public EasyDAInstanceParameters()
        : this(new EasyDAClientMode(), new EasyDAClientUpdateRates(), new EasyDAClientTimeouts(), new EasyDAClientHoldPeriods())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDAInstanceParameters" /> class with specified common DA OPC parameters.
    /// </summary>
    /// <param name="clientMode">
    /// Value of the <see cref="Mode" /> property.
    /// </param>
    /// <param name="updateRates">
    /// Value of the <see cref="UpdateRates" /> property.
    /// </param>
    /// <param name="timeouts">
    /// Value of the <see cref="Timeouts" /> property.
    /// </param>
    /// <param name="holdPeriods">
    /// Value of the <see cref="HoldPeriods" /> property.
    /// </param>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDAInstanceParameters
    (
        [NotNull] EasyDAClientMode clientMode,
        [NotNull] EasyDAClientUpdateRates updateRates,
        [NotNull] EasyDAClientTimeouts timeouts,
        [NotNull] EasyDAClientHoldPeriods holdPeriods
        )
    {
        ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));
        ContractUtils.RequiresNotNull(updateRates, nameof(updateRates));
        ContractUtils.RequiresNotNull(timeouts, nameof(timeouts));
        ContractUtils.RequiresNotNull(holdPeriods, nameof(holdPeriods));

        _mode = clientMode;
        _updateRates = updateRates;
        _timeouts = timeouts;
        _holdPeriods = holdPeriods;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDAInstanceParameters" /> class from another instance.
    /// </summary>
    ///
    /// <param name="instanceParameters">
    /// The other instance to copy from.
    /// </param>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDAInstanceParameters
    (
        [NotNull] EasyDAInstanceParameters instanceParameters
        ) :
        this(new EasyDAClientMode(instanceParameters.Mode), new EasyDAClientUpdateRates(instanceParameters.UpdateRates),
            new EasyDAClientTimeouts(instanceParameters.Timeouts), new EasyDAClientHoldPeriods(instanceParameters.HoldPeriods))
    {
        ContractUtils.RequiresNotNull(instanceParameters, nameof(instanceParameters));
#if MicrosoftContracts
        Contract.Requires(instanceParameters.Mode != null);
#endif
    }

    #endregion

    #region Static read-only properties

    /// <summary>
    /// Gets an instance with default values.
    /// </summary>
    ///
    /// <remarks>
    /// Gets an instance with default values.
    /// </remarks>
    ///
#if MicrosoftContracts
    [Pure]
#endif
    [NotNull]
    public static EasyDAInstanceParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAInstanceParameters>();
            return new EasyDAInstanceParameters();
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
        [CanBeNull] EasyDAInstanceParameters left, [CanBeNull] EasyDAInstanceParameters right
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
        [CanBeNull] EasyDAInstanceParameters left, [CanBeNull] EasyDAInstanceParameters right
        )
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets value of the <see cref="HoldPeriods" /> property.
    /// </summary>
    ///
    /// <value>
    /// Value of the <see cref="HoldPeriods" /> property.
    /// </value>
    ///
    /// <remarks>
    /// Gets or sets optimization parameters that reduce the load on the OPC server.
    /// </remarks>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
    [NotNull]
    public EasyDAClientHoldPeriods HoldPeriods
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();
            return _holdPeriods;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the <see cref="Mode" /> property.
    /// </summary>
    ///
    /// <value>
    /// Value of the <see cref="Mode" /> property.
    /// </value>
    ///
    /// <remarks>
    /// Gets or sets common parameters.
    /// </remarks>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Specifies common parameters.")]
    [NotNull]
    public EasyDAClientMode Mode
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();
            return _mode;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the <see cref="Timeouts" /> property.
    /// </summary>
    ///
    /// <value>
    /// Value of the <see cref="Timeouts" /> property.
    /// </value>
    ///
    /// <remarks>
    /// Gets or sets the maximum amount of time the various operations are allowed to take.
    /// </remarks>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Specifies the maximum amount of time the various operations are allowed to take.")]
    [NotNull]
    public EasyDAClientTimeouts Timeouts
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
            return _timeouts;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets or sets value of the <see cref="UpdateRates" /> property.
    /// </summary>
    ///
    /// <value>
    /// Value of the <see cref="UpdateRates" /> property.
    /// </value>
    ///
    /// <remarks>
    /// Gets or sets the "hints" for OPC update rates used when other explicit information is missing.
    /// </remarks>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Specifies the \"hints\" for OPC update rates used when other explicit information is missing.")]
    [NotNull]
    public EasyDAClientUpdateRates UpdateRates
    {
#if MicrosoftContracts
        [Pure]
#endif
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();
            return _updateRates;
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
        return MembersEqual((EasyDAInstanceParameters) obj);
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
            result = (result*397) ^ (HoldPeriods.GetHashCode());
            result = (result*397) ^ (Mode.GetHashCode());
            result = (result*397) ^ (Timeouts.GetHashCode());
            result = (result*397) ^ (UpdateRates.GetHashCode());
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
    public virtual void Reset()
    {
        HoldPeriods = EasyDAClientHoldPeriods.Default;
        Mode = EasyDAClientMode.Default;
        Timeouts = EasyDAClientTimeouts.Default;
        UpdateRates = EasyDAClientUpdateRates.Default;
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
        [NotNull] EasyDAInstanceParameters other
        )
    {
        ContractUtils.RequiresNotNull(other, nameof(other));

        return Equals(HoldPeriods, other.HoldPeriods) && Equals(Mode, other.Mode) && Equals(Timeouts, other.Timeouts) &&
            Equals(UpdateRates, other.UpdateRates);
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetHoldPeriods()
    {
        HoldPeriods = EasyDAClientHoldPeriods.Default;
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
    protected bool ShouldSerializeHoldPeriods()
    {
        return HoldPeriods != EasyDAClientHoldPeriods.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetMode()
    {
        Mode = EasyDAClientMode.Default;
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
    protected bool ShouldSerializeMode()
    {
        return Mode != EasyDAClientMode.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetTimeouts()
    {
        Timeouts = EasyDAClientTimeouts.Default;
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
    protected bool ShouldSerializeTimeouts()
    {
        return Timeouts != EasyDAClientTimeouts.Default;
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    protected void ResetUpdateRates()
    {
        UpdateRates = EasyDAClientUpdateRates.Default;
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
    protected bool ShouldSerializeUpdateRates()
    {
        return UpdateRates != EasyDAClientUpdateRates.Default;
    }

#if MicrosoftContracts
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_holdPeriods != null);
        Contract.Invariant(_mode != null);
        Contract.Invariant(_timeouts != null);
        Contract.Invariant(_updateRates != null);
    }
#endif

    #endregion
}

}
