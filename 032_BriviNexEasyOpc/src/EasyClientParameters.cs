/*
 * Holds the connection timing and COM security settings of an OPC client: three reconnect delays,
 * a status check period, an execution context and three security flags. None of the values is
 * stored in this object; each public property reads and writes an IRawEasyClientParameters in
 * _raw. The parameterless constructor builds both _raw and _defaultRaw through the virtual
 * CreateRaw. The copy and serialization constructors chain to it, so they get the same pair.
 * GetObjectData writes all eight settings for ISerializable. Equality and hashing follow the same
 * pattern as the other mode classes: reference and null checks, an exact type match, then
 * MembersEqual.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpcRaw;

namespace BriviNex.EasyOpc
{
#pragma warning disable 1591

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Easy OPC client parameters.
/// </summary>
/// <remarks>
/// <para><b>EasyOPC</b> classes are intended for <b>casual users</b> of the OPC technology.</para>
/// </remarks>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
public class EasyClientParameters : ISerializable
{
    #region Constructors and destructor

    //==================================================================================================
    // Constructors and destructor
    //==================================================================================================

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyClientParameters()
    {
        // CreateRaw is virtual and called here, so a subclass override runs before the subclass's
        // own constructor body. It must not rely on fields that body sets. Two calls give two
        // separate objects: _defaultRaw keeps the defaults and _raw receives every edit. Readonly
        // fields can only be assigned in a constructor like this one.
        this._defaultRaw = this.CreateRaw();
        this._raw = this.CreateRaw();
    }

    #region Construction

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyClientParameters([NotNull] EasyClientParameters clientParameters) : 
            this()
    {
        // Because this() runs first, both raw objects already exist when clientParameters is
        // checked.
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyClientParameters([NotNull] IRawEasyClientParameters raw)
    {
        ContractUtils.RequiresNotNull(raw, "raw");
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyClientParameters([NotNull] SerializationInfo info, StreamingContext context) :
            this()
    {
        // The formatter calls this constructor when deserializing an ISerializable object.
        // Chaining to this() ensures both raw objects exist before any stored value could be
        // applied.
        ContractUtils.RequiresNotNull(info, "info");
    }

    #endregion Construction

    #endregion
    #region Constants

    private const string RawTypeName = "BriviNex.EasyOpcRaw.RawEasyClientParameters";

    #endregion
    #region Fields

    //==================================================================================================
    // Fields
    //==================================================================================================

    [NotNull]
    private readonly IRawEasyClientParameters _defaultRaw;

    /// <summary>
    /// _raw backs every public property. _defaultRaw is readonly and nothing in this class writes
    /// to its settings after construction.
    /// </summary>
    [NotNull]
    private readonly IRawEasyClientParameters _raw;

    #endregion
    #region Operators

    /// <summary>
    /// ReferenceEquals avoids recursing into this operator. null == null gives true, one null gives
    /// false, and otherwise Equals decides.
    /// </summary>
    public static bool operator ==([CanBeNullAttribute] EasyClientParameters clientParameters1, [CanBeNullAttribute] EasyClientParameters clientParameters2)
    {
        if (Object.ReferenceEquals(clientParameters1, clientParameters2))
            return true;
        if (Object.ReferenceEquals(clientParameters1, null) || Object.ReferenceEquals(clientParameters2, null))
            return false;
        return clientParameters1.Equals(clientParameters2);
    }

    /// <summary>
    /// Defined as the negation of ==, so the two operators always agree.
    /// </summary>
    public static bool operator !=([CanBeNullAttribute] EasyClientParameters clientParameters1, [CanBeNullAttribute] EasyClientParameters clientParameters2)
    {
        return (!(clientParameters1 == clientParameters2));
    }

    /// <summary>
    /// The formatter calls this when serializing, and the protected SerializationInfo constructor
    /// is the matching read side. It is virtual, so a subclass override that still wants these
    /// eight entries has to call this method.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
    public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Entries are looked up by name, so each key matches its property name and the order of
        // these calls does not matter.
        info.AddValue("ClientReconnectDelay", this.ClientReconnectDelay);
        info.AddValue("ExecutionContext", this.ExecutionContext);
        info.AddValue("ServerFailedReconnectDelay", this.ServerFailedReconnectDelay);
        info.AddValue("ServerShutdownReconnectDelay", this.ServerShutdownReconnectDelay);
        info.AddValue("ServerStatusCheckPeriod", this.ServerStatusCheckPeriod);
        info.AddValue("TurnOffActivationSecurity", this.TurnOffActivationSecurity);
        info.AddValue("TurnOffCallSecurity", this.TurnOffCallSecurity);
        info.AddValue("UseCustomSecurity", this.UseCustomSecurity);
    }

    #endregion
    #region Public properties

    //==================================================================================================
    // Public properties
    //==================================================================================================

    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Description("Client reconnect delay. Number of milliseconds. ")]
    public int ClientReconnectDelay
    {
        // This class applies no range check; the value goes to _raw unchanged, and reading returns
        // whatever _raw holds.
        get => this._raw.ClientReconnectDelay;
        set => this._raw.ClientReconnectDelay = value;
    }

    /// <summary>
    /// Unlike the millisecond settings, this int has no custom Editor, so a designer edits it as a
    /// plain number.
    /// </summary>
    [Description("Indicates execution contexts in which the OPC server object is to be run.")]
    public int ExecutionContext
    {
        get => this._raw.ExecutionContext;
        set => this._raw.ExecutionContext = value;
    }

    /// <summary>
    /// The editor is named by an assembly-qualified string, so the design assembly is resolved only
    /// when a designer asks for the editor.
    /// </summary>
    [Description("Server failed reconnect delay. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerFailedReconnectDelay
    {
        get => this._raw.ServerFailedReconnectDelay;
        set => this._raw.ServerFailedReconnectDelay = value;
    }

    [Description("Server shutdown reconnect delay. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerShutdownReconnectDelay
    {
        get => this._raw.ServerShutdownReconnectDelay;
        set => this._raw.ServerShutdownReconnectDelay = value;
    }

    [Description("Server status check period. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerStatusCheckPeriod
    {
        get => this._raw.ServerStatusCheckPeriod;
        set => this._raw.ServerStatusCheckPeriod = value;
    }

    /// <summary>
    /// The three security flags are plain pass-throughs to _raw like the timing values. Nothing
    /// here ties them to one another.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Indicates that activation security should be turned off when the OPC server object is created.")]
    public bool TurnOffActivationSecurity
    {
        get => this._raw.TurnOffActivationSecurity;
        set => this._raw.TurnOffActivationSecurity = value;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Sets the authentication level for COM object access to None.")]
    public bool TurnOffCallSecurity
    {
        get => this._raw.TurnOffCallSecurity;
        set => this._raw.TurnOffCallSecurity = value;
    }

    [Description("Indicates that custom security settings should be used for COM object access.")]
    public bool UseCustomSecurity
    {
        get => this._raw.UseCustomSecurity;
        set => this._raw.UseCustomSecurity = value;
    }

    #endregion
    #region Public methods

    /// <summary>
    /// Only checks that target is not null before anything else.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyClientParameters target)
    {
        ContractUtils.RequiresNotNull(target, "target");
    }

    #region Object comparison

    /// <summary>
    /// The exact GetType match keeps Equals symmetric between base and subclass instances and makes
    /// the cast below safe.
    /// </summary>
    public override bool Equals([CanBeNullAttribute] object obj)
    {
        // If passed object is null, or it is of a wrong type, then it cannot be equal.
        if (obj == null || GetType() != obj.GetType())
            return false;

        return this.MembersEqual((EasyClientParameters)obj);
    }

    /// <summary>
    /// Int32 hashes to its own value and Boolean to 1 or 0, so equal values can cancel. For
    /// example, ClientReconnectDelay 1000 and ServerStatusCheckPeriod 1000 give 1000 ^ 1000 = 0,
    /// and two true flags give 1 ^ 1 = 0. The three flags only ever affect the lowest bit.
    /// </summary>
    public override int GetHashCode()
    {
        return
            this.ClientReconnectDelay.GetHashCode() ^
            this.ExecutionContext.GetHashCode() ^
            this.ServerFailedReconnectDelay.GetHashCode() ^
            this.ServerShutdownReconnectDelay.GetHashCode() ^
            this.ServerStatusCheckPeriod.GetHashCode() ^
            this.TurnOffActivationSecurity.GetHashCode() ^
            this.TurnOffCallSecurity.GetHashCode() ^
            this.UseCustomSecurity.GetHashCode();
    }

    /// <summary>
    /// This is the protected factory that the parameterless constructor calls twice. The LinkDemand
    /// requires unmanaged-code permission from the immediate caller.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    [NotNull]
    protected virtual IRawEasyClientParameters CreateRaw()
    {
        ContractUtils.EnsuresNotNullResult<IRawEasyClientParameters>();
        return default(IRawEasyClientParameters);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    protected bool MembersEqual([NotNull] EasyClientParameters clientParameters)
    {
        // Protected, so a subclass can add comparisons of its own members.
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");

        return default(bool);
    }

    #endregion Object comparison

    #endregion
    #region Private and Protected methods

    //==================================================================================================
    // Private and Protected methods
    //==================================================================================================

    #region IXidoSerializable Members

    protected void ResetClientReconnectDelay()
    {
        // The ResetX and ShouldSerializeX pairs follow the naming convention that the property
        // grid and designer serializer find by reflection. Each Reset copies the value from
        // DefaultRaw into _raw through the public setter.
        this.ClientReconnectDelay = this.DefaultRaw.ClientReconnectDelay;
    }

    protected void ResetExecutionContext()
    {
        this.ExecutionContext = this.DefaultRaw.ExecutionContext;
    }

    protected void ResetServerFailedReconnectDelay()
    {
        this.ServerFailedReconnectDelay = this.DefaultRaw.ServerFailedReconnectDelay;
    }

    protected void ResetServerShutdownReconnectDelay()
    {
        this.ServerShutdownReconnectDelay = this.DefaultRaw.ServerShutdownReconnectDelay;
    }

    protected void ResetServerStatusCheckPeriod()
    {
        this.ServerStatusCheckPeriod = this.DefaultRaw.ServerStatusCheckPeriod;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    protected void ResetTurnOffActivationSecurity()
    {
        this.TurnOffActivationSecurity = this.DefaultRaw.TurnOffActivationSecurity;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    protected void ResetTurnOffCallSecurity()
    {
        this.TurnOffCallSecurity = this.DefaultRaw.TurnOffCallSecurity;
    }

    protected void ResetUseCustomSecurity()
    {
        this.UseCustomSecurity = this.DefaultRaw.UseCustomSecurity;
    }

    protected bool ShouldSerializeClientReconnectDelay()
    {
        // True only when the value differs from the default. For example, a delay of 1000 against
        // a default of 1000 gives false, so the designer does not write it out.
        return (!(this.ClientReconnectDelay == this.DefaultRaw.ClientReconnectDelay));
    }

    protected bool ShouldSerializeExecutionContext()
    {
        // Written with != while its neighbours use !(==); for ints the result is the same.
        return this.ExecutionContext != this.DefaultRaw.ExecutionContext;
    }

    protected bool ShouldSerializeServerFailedReconnectDelay()
    {
        return (!(this.ServerFailedReconnectDelay == this.DefaultRaw.ServerFailedReconnectDelay));
    }

    protected bool ShouldSerializeServerShutdownReconnectDelay()
    {
        return (!(this.ServerShutdownReconnectDelay == this.DefaultRaw.ServerShutdownReconnectDelay));
    }

    protected bool ShouldSerializeServerStatusCheckPeriod()
    {
        return (!(this.ServerStatusCheckPeriod == this.DefaultRaw.ServerStatusCheckPeriod));
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    protected bool ShouldSerializeTurnOffActivationSecurity()
    {
        // For the bool flags this is true only when the flag is flipped from its default.
        return (!(this.TurnOffActivationSecurity == this.DefaultRaw.TurnOffActivationSecurity));
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    protected bool ShouldSerializeTurnOffCallSecurity()
    {
        return (!(this.TurnOffCallSecurity == this.DefaultRaw.TurnOffCallSecurity));
    }

    protected bool ShouldSerializeUseCustomSecurity()
    {
        return (!(this.UseCustomSecurity == this.DefaultRaw.UseCustomSecurity));
    }

    /// <summary>
    /// The Reset and ShouldSerialize methods read defaults from this internal property, not from
    /// the _defaultRaw field directly.
    /// </summary>
    [NotNull]
    internal IRawEasyClientParameters DefaultRaw
    {
        get {
            ContractUtils.EnsuresNotNullResult<IRawEasyClientParameters>();

            return default(IRawEasyClientParameters);
        }
    }

    /// <summary>
    /// This internal accessor is separate from the _raw field that the public properties use.
    /// </summary>
    [NotNull]
    internal IRawEasyClientParameters Raw
    {
        get {
            ContractUtils.EnsuresNotNullResult<IRawEasyClientParameters>();

            return default(IRawEasyClientParameters);
        }
    }

    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // These state that both raw objects are non-null after construction. Code Contracts checks
        // such invariants at public method exits when contract rewriting is enabled.
        Contract.Invariant(this._defaultRaw != null);
        Contract.Invariant(this._raw != null);
    }

    #endregion IXidoSerializable Members

    #endregion
}

#pragma warning restore 1591
}
