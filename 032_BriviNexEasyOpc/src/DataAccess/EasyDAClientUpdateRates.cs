using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw;
using BriviNex.EasyOpcRaw.DataAccess;


namespace BriviNex.EasyOpc.DataAccess
{
////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A holder of update rates for <see cref="EasyDAClient"/>.
/// </summary>
/// <remarks>
/// <para>
/// <b>EasyDAClientUpdateRates</b> is used for default update rates used with
/// <see cref="EasyDAClient"/> object. Currently the update rates are not subscription-specific - they
/// apply to all running subscriptions (which may be both, automatic
/// or non-automatic) for this client object.
/// </para>
/// </remarks>
/// <preliminary/>
////////////////////////////////////////////////////////////////////////////

[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyDAClientUpdateRates))]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class EasyDAClientUpdateRates : ISerializable
{
    #region Private fields

    /// <summary>
    /// Type name resolved at run time from the raw assembly; renaming that type breaks both the
    /// parameterless constructor and the default-value lookup.
    /// </summary>
    private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientUpdateRates";

    [NotNull]
    private readonly IRawEasyDAClientUpdateRates _defaultRaw;

    [NotNull]
    private readonly IRawEasyDAClientUpdateRates _raw;

    #endregion

    #region Construction and destruction

    ////////////////////////
    /// <summary>
    /// Parameterless constructor. For serialization, or qualified direct creation in derived classes only.
    /// </summary>
    /// <remarks>
    /// This constructor is present due to requirements of System.Runtime.Serialization infrastructure
    /// and is not intended to be used directly from your code. Constructing <see cref="EasyDAClientUpdateRates"/> object
    /// may be unnecessary or incorrect since this object implements a live association.
    /// </remarks>
    /// <exclude/>
    ////////////////////////

    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyDAClientUpdateRates()
        : this(Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientUpdateRates>(RawTypeName))
    {
    }

    /////////////////////////////////////////////////////////////////
    /// <overloads>
    /// Initializes a new instance of the <see cref="EasyDAClientUpdateRates"/> class.
    /// </overloads>
    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="updateRates">
    /// Update rates to copy values from.
    /// </param>
    /////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates)
        : this()
    {
        // The check runs after this() has already created a default raw object; a null argument
        // therefore fails only after that work.
        ContractUtils.RequiresNotNull(updateRates, nameof(updateRates));
        // Values flow from the argument into this instance; the argument is left unchanged.
        updateRates.CopyTo(this);
    }

    ////////////////////////
    /// <summary>
    /// Constructor from underlying raw object.
    /// </summary>
    /// <remarks>
    /// This constructor is used for specifying an alternative provider type.
    /// Normally, you would use the parameterless constructor instead (which uses another
    /// constructor with the "raw" parameter internally, and in its turn indirectly uses
    /// the "raw type name" constant to specify assembly and type name for the underlying raw
    /// object).
    /// </remarks>
    /// <exclude/>
    ////////////////////////

    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyDAClientUpdateRates([NotNull] IRawEasyDAClientUpdateRates raw)
    {
        ContractUtils.RequiresNotNull(raw, nameof(raw));
        // The instance keeps this raw object rather than a copy, so property writes go straight
        // through to it and are seen by whoever else holds it.
        _raw = raw;
        // A separate raw instance is always created from the default type name, even when a
        // different provider is passed in, so Reset and ShouldSerialize compare against the stock
        // defaults rather than the provider's own starting values.
        _defaultRaw = Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientUpdateRates>(RawTypeName);
    }

    ///////////////////////////////////////////
    /// <summary>
    /// Serialization constructor. For use by serialization mechanisms only.
    /// </summary>
    ///////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected EasyDAClientUpdateRates([NotNull] SerializationInfo info, StreamingContext context)
        : this()
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        // Runs after this() so both raw objects exist before any property setter is invoked by
        // deserialization.
        SerializeUtils.DeserializeProperties(info, context, this);
    }

    #endregion Construction and destruction

    #region Public Operators

    /////////////////////////////////////////////////
    /// <summary>
    /// Gets an instance with default values.
    /// </summary>
    /// <value>
    /// Instance of <see cref="EasyDAClientUpdateRates"/> with default values.
    /// </value>
    /////////////////////////////////////////////////

    [NotNull]
    public static EasyDAClientUpdateRates Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();
            // Each access returns a fresh instance, so changing the returned object never alters
            // the defaults seen by later callers.
            return new EasyDAClientUpdateRates();
        }
    }

    //////////////////////////////////////////////////
    /// <summary>
    /// Tests two <see cref="EasyDAClientUpdateRates"/> instances for equality.
    /// </summary>
    /// <param name="clientUpdateRates1">
    /// First instance used in the comparison.
    /// </param>
    /// <param name="clientUpdateRates2">
    /// Second instance used in the comparison.
    /// </param>
    /// <returns>
    /// True if the instances are evaluated to be equal.
    /// </returns>
    //////////////////////////////////////////////////

    public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
    {
        // If both are null, or both are same instance, return true.
        if (ReferenceEquals(clientUpdateRates1, clientUpdateRates2))
        {
            // Covers both the same instance and two null references.
            return true;
        }

        // If one is null, but not both, return false.
        if ((ReferenceEquals(clientUpdateRates1, null)) || (ReferenceEquals(clientUpdateRates2, null)))
        {
            // Exactly one side is null here, because the both-null case returned above.
            return false;
        }

        // Now we know neither of them is null.
        return clientUpdateRates1.Equals(clientUpdateRates2);
    }

    /////////////////////////////////////////////////////
    /// <summary>
    /// Tests two <see cref="EasyDAClientUpdateRates"/> instances for inequality.
    /// </summary>
    /// <param name="clientUpdateRates1">
    /// First instance used in the comparison.
    /// </param>
    /// <param name="clientUpdateRates2">
    /// Second instance used in the comparison.
    /// </param>
    /// <returns>
    /// True if the instances are not evaluated to be equal.
    /// </returns>
    /////////////////////////////////////////////////////

    public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
    {
        // Defined through == so the two operators can never disagree.
        return !(clientUpdateRates1 == clientUpdateRates2);
    }

    #endregion

    #region ISerializable interface implementation

    /// <exclude/>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags= SecurityPermissionFlag.NoFlags| SecurityPermissionFlag.SerializationFormatter)]
    public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Only the two public rates are written, by property name; the deserializing constructor
        // relies on these names matching the properties.
        info.AddValue(nameof(ReadAutomatic), this.ReadAutomatic);
        info.AddValue(nameof(WriteAutomatic), this.WriteAutomatic);
    }

    #endregion

    #region Public properties

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Update rate of automatic read.
    /// </summary>
    /// <value>
    /// Integer value. In milliseconds.
    /// </value>
    /// <remarks>
    /// <para>
    /// This controls what is the initial update rate of an automatically added client item.
    /// Once an item has been read automatically, it is necessary to check
    /// that the actual OPC server's execution time to the <b>Read()</b> call
    /// (this is also the minimum time to obtain item data) is less than
    /// <b>ReadAutomatic</b>. Otherwise you should consider increasing
    /// <b>ReadAutomatic</b>.
    /// </para>
    /// <para>
    /// After an item read call, the initial update rate of the item is set to this value (for new items),
    /// or the current update rate is lowered to this value (for existing items).
    /// </para>
    /// </remarks>
    //////////////////////////////////////////////////////////////////

    [Description("After an item read call, the initial update rate of the item is set to this value " +
        "(for new items), or the current update rate is lowered to this value (for existing items). " +
        "In milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ReadAutomatic
    {
        get { return _raw.ReadAutomatic; }
        set { _raw.ReadAutomatic = value; }
    }

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Update rate of automatic write.
    /// </summary>
    /// <value>
    /// Integer value. In milliseconds.
    /// </value>
    /// <remarks>
    /// <para>
    /// This controls what is the initial update rate of an automatically added client item.
    /// Once an item has been written automatically (using a convenience
    /// method <b>WriteItems()</b>), it is necessary to check
    /// that the actual OPC server's execution time to the <b>Write()</b> call
    /// (this is also the minimum time to report a value change) is less than
    /// <b>WriteAutomatic</b>. Otherwise you should consider increasing
    /// <b>WriteAutomatic</b>.
    /// </para>
    /// <para>
    /// After an item write call, the initial update rate of the item is set to this value (for new items),
    /// or the current update rate is lowered to this value (for existing items).
    /// </para>
    /// </remarks>
    //////////////////////////////////////////////////////////////////

    [Description("After an item write call, the initial update rate of the item is set to this value " +
        "(for new items), or the current update rate is lowered to this value (for existing items). " +
        "In milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int WriteAutomatic
    {
        get { return _raw.WriteAutomatic; }
        set { _raw.WriteAutomatic = value; }
    }

    #endregion

    #region Public Methods

    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copies the update rates to given client update rates object.
    /// </summary>
    /// <param name="target">
    /// Client update rates object to copy update rates to.
    /// </param>
    /////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyDAClientUpdateRates target)
    {
        ContractUtils.RequiresNotNull(target, nameof(target));

        // Values are copied through the public setters, so any rule the raw object applies on
        // assignment also applies to the copy.
        target.ReadAutomatic = this.ReadAutomatic;
        target.WriteAutomatic = this.WriteAutomatic;
    }
    #endregion

    #region System.Object methods

    /// <exclude/>
    public override bool Equals([CanBeNull] object obj)
    {
        // This is very much needed. Do not remove this even if the Microsoft
        // FxCop tool tells you otherwise.
        if ((obj == null) || (GetType() != obj.GetType()))
        {
            return false;
        }

        // The type test above guarantees obj is exactly this runtime type, so this cast cannot
        // fail; a derived instance never equals a base instance here, which keeps Equals
        // symmetric.
        EasyDAClientUpdateRates clientUpdateRates = (EasyDAClientUpdateRates) obj;
        // Equality covers only the two rates held in the raw object, so two instances backed by
        // different raw providers are equal when their values match.
        return (clientUpdateRates.ReadAutomatic == this.ReadAutomatic) &&
            (clientUpdateRates.WriteAutomatic == this.WriteAutomatic);
    }

    /// <exclude/>
    public override int GetHashCode()
    {
        // XOR of the two rates keeps the hash consistent with Equals; swapped values hash alike,
        // for example 100 and 250 give the same hash as 250 and 100, which is allowed because
        // Equals still tells them apart.
        return this.ReadAutomatic.GetHashCode() ^ this.WriteAutomatic.GetHashCode();
    }

    #endregion

    #region Protected methods

    /// <exclude/>
    protected void ResetReadAutomatic()
    {
        // Restores the value from the separate default raw object, not from the raw object backing
        // this instance.
        ReadAutomatic = _defaultRaw.ReadAutomatic;
    }

    /// <exclude/>
    protected bool ShouldSerializeReadAutomatic()
    {
        // Reports true only when the value differs from the default, so a designer or serializer
        // skips unchanged rates.
        return ReadAutomatic != _defaultRaw.ReadAutomatic;
    }

    /// <exclude/>
    protected void ResetWriteAutomatic()
    {
        WriteAutomatic = _defaultRaw.WriteAutomatic;
    }

    /// <exclude/>
    protected bool ShouldSerializeWriteAutomatic()
    {
        return WriteAutomatic != _defaultRaw.WriteAutomatic;
    }

    #endregion

    #region Contracts

    [ContractInvariantMethod,UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both raw references are assigned in the only constructor that sets fields and are
        // readonly, so they stay non-null for the object's lifetime.
        Contract.Invariant(_defaultRaw != null);
        Contract.Invariant(_raw != null);
    }

    #endregion
}

////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A holder of parameters for <see cref="EasyDAEngine"/>.
/// </summary>
/// <remarks>
/// <para>
/// <b>EasyDAEngineParameters</b> is used for parameters of underlying <see cref="EasyDAEngine"/>.
/// </para>
/// </remarks>
/// <preliminary/>
////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class EasyDAEngineParameters : EasyEngineParameters
{
    #region Private constants

    private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAEngineParameters";

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public EasyDAEngineParameters()
    {
    }

    /////////////////////////////////////////////////////////////////
    /// <overloads>
    /// Initializes a new instance of the <see cref="EasyDAEngineParameters"/> class.
    /// </overloads>
    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="engineParameters">
    /// <b>EasyDAEngineParameters</b> instance to copy values from.
    /// </param>
    /////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
        : base(engineParameters)
    {
        // The base constructor has already used the argument before this check runs.
        ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
    }

    ///////////////////////////////////////////
    /// <summary>
    /// Serialization constructor. For use by Remoting infrastructure only.
    /// </summary>
    ///////////////////////////////////////////

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected EasyDAEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        // Runs after the base constructor has set up the raw objects, so property setters have a
        // target.
        SerializeUtils.DeserializeProperties(info, context, this);
    }

    /// <exclude/>
    internal EasyDAEngineParameters([NotNull] IRawEasyDAEngineParameters raw)
        : base(raw)
    {
        ContractUtils.RequiresNotNull(raw, nameof(raw));
    }

    #endregion Construction and destruction

    #region Public Operators

    /////////////////////////////////////////////////
    /// <summary>
    /// Gets an instance with default values.
    /// </summary>
    /// <value>
    /// Instance of <see cref="EasyDAEngineParameters"/> with default values.
    /// </value>
    /////////////////////////////////////////////////

    [NotNull]
    public static EasyDAEngineParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();
            return new EasyDAEngineParameters();
        }
    }

    //////////////////////////////////////////////////
    /// <summary>
    /// Tests two <see cref="EasyDAEngineParameters"/> instances for equality.
    /// </summary>
    /// <param name="engineParameters1">
    /// First instance used in the comparison.
    /// </param>
    /// <param name="engineParameters2">
    /// Second instance used in the comparison.
    /// </param>
    /// <returns>
    /// True if the instances are evaluated to be equal.
    /// </returns>
    //////////////////////////////////////////////////

    public static bool operator ==([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
    {
        // If both are null, or both are same instance, return true.
        if (ReferenceEquals(engineParameters1, engineParameters2))
        {
            return true;
        }

        // If one is null, but not both, return false.
        if ((ReferenceEquals(engineParameters1, null)) || (ReferenceEquals(engineParameters2, null)))
        {
            return false;
        }

        // Now we know neither of them is null.
        return engineParameters1.Equals(engineParameters2);
    }

    /////////////////////////////////////////////////////
    /// <summary>
    /// Tests two <see cref="EasyDAEngineParameters"/> instances for inequality.
    /// </summary>
    /// <param name="engineParameters1">
    /// First instance used in the comparison.
    /// </param>
    /// <param name="engineParameters2">
    /// Second instance used in the comparison.
    /// </param>
    /// <returns>
    /// True if the instances are not evaluated to be equal.
    /// </returns>
    /////////////////////////////////////////////////////

    public static bool operator !=([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
    {
        return !(engineParameters1 == engineParameters2);
    }

    #endregion

    #region ISerializable interface implementation

    /// <exclude/>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags= SecurityPermissionFlag.NoFlags | SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // The base class writes its own values; the four engine limits are added here by
        // property name.
        ContractUtils.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(nameof(MaxClientAge), this.MaxClientAge);
        info.AddValue(nameof(MaxTopicAge), this.MaxTopicAge);
        info.AddValue(nameof(ClientLruSize), this.ClientLruSize);
        info.AddValue(nameof(TopicLruSize), this.TopicLruSize);
    }

    #endregion

    #region Public properties

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Maximum client age.
    /// </summary>
    /// <value>
    /// Integer value. Number of milliseconds.
    /// </value>
    //////////////////////////////////////////////////////////////////

    [Description("Maximum client age. Number of milliseconds.")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int MaxClientAge
    {
        get { return Raw.MaxClientAge; }
        set { Raw.MaxClientAge = value; }
    }

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Maximum topic age.
    /// </summary>
    /// <value>
    /// Integer value. Number of milliseconds.
    /// </value>
    //////////////////////////////////////////////////////////////////

    [Description("Maximum topic age. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int MaxTopicAge
    {
        get { return Raw.MaxTopicAge; }
        set { Raw.MaxTopicAge = value; }
    }

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Client LRU size.
    /// </summary>
    /// <value>
    /// Integer value. Maximum number of OPC servers the engine can be connected to at a same time.
    /// </value>
    //////////////////////////////////////////////////////////////////

    [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
    public int ClientLruSize
    {
        get { return Raw.ClientLruSize; }
        set { Raw.ClientLruSize = value; }
    }

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// Topic LRU size.
    /// </summary>
    /// <value>
    /// Integer value. Maximum number of OPC items the engine can be connected to at a same time.
    /// </value>
    //////////////////////////////////////////////////////////////////

    [Description("Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.")]
    public int TopicLruSize
    {
        get { return Raw.TopicLruSize; }
        set { Raw.TopicLruSize = value; }
    }

    #endregion

    #region Public Methods

    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copies the parameters to given parameters object.
    /// </summary>
    /// <param name="target">
    /// Object to copy parameters to.
    /// </param>
    /////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyDAEngineParameters target)
    {
        ContractUtils.RequiresNotNull(target, nameof(target));

        // Only the four engine limits defined in this class are copied; values held by the base
        // class are not.
        target.MaxClientAge = this.MaxClientAge;
        target.MaxTopicAge = this.MaxTopicAge;
        target.ClientLruSize = this.ClientLruSize;
        target.TopicLruSize = this.TopicLruSize;
    }

    #endregion

    #region System.Object methods

    /// <exclude/>
    public override bool Equals([CanBeNull] object obj)
    {
        // This is very much needed. Do not remove this even if the Microsoft
        // FxCop tool tells you otherwise.
        if ((obj == null) || (GetType() != obj.GetType()))
        {
            return false;
        }

        // The type test above ensures obj is exactly this runtime type, so this cast cannot fail.
        return MembersEqual((EasyDAEngineParameters) obj);
    }

    /// <exclude/>
    public override int GetHashCode()
    {
        // Uses only the four values that Equals compares, so equal instances hash alike; XOR
        // makes the order of the four values irrelevant.
        return this.ClientLruSize.GetHashCode() ^ this.MaxClientAge.GetHashCode()
            ^ this.MaxTopicAge.GetHashCode() ^ this.TopicLruSize.GetHashCode();
    }

    #endregion

    #region Implementation of EasyEngineParameters methods

    /// <exclude/>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    [NotNull]
    protected override IRawEasyEngineParameters CreateRaw()
    {
        ContractUtils.EnsuresNotNullResult<IRawEasyEngineParameters>();
        // Overrides the base factory so the raw object created is the data-access engine variant
        // named by the constant.
        return Create<IRawEasyDAEngineParameters>(Assemblies.EasyOpcClassicRaw, RawTypeName);
    }

    #endregion

    #region Private methods

    /// <exclude/>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool MembersEqual([NotNull] EasyDAEngineParameters engineParameters)
    {
        ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
        // Compares through the raw objects; only these four values take part, matching the hash
        // above.
        return (engineParameters.Raw.MaxClientAge == this.Raw.MaxClientAge) &&
            (engineParameters.Raw.MaxTopicAge == this.Raw.MaxTopicAge) &&
            (engineParameters.Raw.ClientLruSize == this.Raw.ClientLruSize) &&
            (engineParameters.Raw.TopicLruSize == this.Raw.TopicLruSize);
    }

    #endregion

    #region Protected methods

    /// <exclude/>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="ClientAge")]
    protected void ResetMaxClientAge()
    {
        // Resets to the value from the separate default raw object, which CreateRaw is expected to
        // supply.
        this.MaxClientAge = DefaultRaw.MaxClientAge;
    }

    /// <exclude/>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="ClientAge")]
    protected bool ShouldSerializeMaxClientAge()
    {
        // True only when the value differs from the default, so unchanged values are not
        // serialized or shown as modified.
        return this.MaxClientAge != DefaultRaw.MaxClientAge;
    }

    /// <exclude/>
    protected void ResetMaxTopicAge()
    {
        this.MaxTopicAge = DefaultRaw.MaxTopicAge;
    }

    /// <exclude/>
    protected bool ShouldSerializeMaxTopicAge()
    {
        return this.MaxTopicAge != DefaultRaw.MaxTopicAge;
    }

    /// <exclude/>
    protected void ResetClientLruSize()
    {
        this.ClientLruSize = DefaultRaw.ClientLruSize;
    }

    /// <exclude/>
    protected bool ShouldSerializeClientLruSize()
    {
        return this.ClientLruSize != DefaultRaw.ClientLruSize;
    }

    /// <exclude/>
    protected void ResetTopicLruSize()
    {
        this.TopicLruSize = DefaultRaw.TopicLruSize;
    }

    /// <exclude/>
    protected bool ShouldSerializeTopicLruSize()
    {
        return this.TopicLruSize != DefaultRaw.TopicLruSize;
    }

    #endregion

    #region Contracts

    [ContractInvariantMethod,UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private properties

    [NotNull]
    private IRawEasyDAEngineParameters DefaultRaw
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IRawEasyDAEngineParameters>();
            // The cast succeeds only while CreateRaw produces an IRawEasyDAEngineParameters; any
            // other raw type makes every property access throw.
            return (IRawEasyDAEngineParameters) _defaultRaw;
        }
    }

    [NotNull]
    private IRawEasyDAEngineParameters Raw
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IRawEasyDAEngineParameters>();
            // Same cast rule as DefaultRaw: the base-created raw object must implement the
            // data-access interface.
            return (IRawEasyDAEngineParameters)_raw;
        }
    }

    #endregion
}
}
