/*
 * Holds the alarms-and-events client mode settings on top of AEClientMode, adding the
 * AcknowledgerId and Caller strings. It supports value equality: == and != handle references and
 * nulls, then defer to Equals, which requires the exact same runtime type before calling
 * MembersEqual. GetHashCode mixes the base hash with both strings by XOR. Each added setting has a
 * ResetX and ShouldSerializeX pair that compares it with the value held by DefaultRaw. The
 * constructors forward to the matching AEClientMode constructors for creation, copying,
 * deserialization or wrapping an IRawEasyAEClientMode.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpcRaw.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#pragma warning disable 1591

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Easy OPC AE client mode.
/// </summary>
/// <remarks>
/// <para><b>EasyOPC</b> classes are intended for <b>casual users</b> of the OPC technology.</para>
/// </remarks>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
[Instances(typeof(EasyAEClientMode))]
[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.EasyAEClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyAEClientMode : AEClientMode
{
    #region Constructors and destructor

    //==================================================================================================
    // Constructors and destructor
    //==================================================================================================

    public EasyAEClientMode()
        : base()
    {
    }

    #region Construction

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyAEClientMode([NotNull] EasyAEClientMode mode)
        : base(mode)
    {
        // A constructor initializer runs before the body, so mode has already been passed to the
        // base copy constructor by the time this null check runs.
        ContractUtils.RequiresNotNull(mode, "mode");
    }

    #endregion Construction

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected EasyAEClientMode([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The same ordering holds here: base(info, context) has already consumed info before it is
        // checked.
        ContractUtils.RequiresNotNull(info, "info");
    }

    internal EasyAEClientMode([NotNull] IRawEasyAEClientMode raw)
        : base(raw)
    {
        ContractUtils.RequiresNotNull(raw, "raw");
    }

    #endregion
    #region Constants

    private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAEClientMode";

    #endregion
    #region Public Properties

    //==================================================================================================
    // Public Properties
    //==================================================================================================

    [NotNull]
    public static EasyAEClientMode Default
    {
        get {
            ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();

            return default(EasyAEClientMode);
        }
    }

    #endregion
    #region Operators

    /// <summary>
    /// ReferenceEquals is used instead of == so this operator does not call itself. Two nulls or
    /// the same instance give true, exactly one null gives false, and two distinct instances go to
    /// Equals.
    /// </summary>
    public static bool operator ==([CanBeNullAttribute] EasyAEClientMode clientMode1, [CanBeNullAttribute] EasyAEClientMode clientMode2)
    {
        if (Object.ReferenceEquals(clientMode1, clientMode2))
            return true;
        if (Object.ReferenceEquals(clientMode1, null) || Object.ReferenceEquals(clientMode2, null))
            return false;
        return clientMode1.Equals(clientMode2);
    }

    /// <summary>
    /// The result is always the negation of ==, so the two operators cannot disagree.
    /// </summary>
    public static bool operator !=([CanBeNullAttribute] EasyAEClientMode clientMode1, [CanBeNullAttribute] EasyAEClientMode clientMode2)
    {
        return (!(clientMode1 == clientMode2));
    }

    /// <summary>
    /// The LinkDemand requires the immediate caller to hold the SerializationFormatter permission
    /// when the call is linked, not on every call.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    #endregion
    #region Public properties

    /// <summary>
    /// The Description text is what a property grid shows for this setting.
    /// ExpandableObjectConverter on the class lets the whole mode expand there.
    /// </summary>
    [Description("A string identifying who is acknowledging the conditions.")]
    [NotNull]
    public string AcknowledgerId
    {
        get {
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }
        set {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    /// <summary>
    /// These attributes hide Caller from the property browser, from designer code serialization and
    /// from IntelliSense, but it stays public.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [NotNull]
    public string Caller
    {
        get {
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }
        set {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    #endregion
    #region Public methods

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyAEClientMode target)
    {
        ContractUtils.RequiresNotNull(target, "target");
    }

    #region Object comparison

    /// <summary>
    /// Comparing GetType() rather than using an is test means a subclass instance never equals a
    /// base instance, which keeps Equals symmetric. It also guarantees that the cast below
    /// succeeds.
    /// </summary>
    public override bool Equals([CanBeNullAttribute] object obj)
    {
        // If passed object is null, or it is of a wrong type, then it cannot be equal.
        if (obj == null || GetType() != obj.GetType())
            return false;

        return this.MembersEqual((EasyAEClientMode) obj);
    }

    /// <summary>
    /// Both strings are dereferenced here, so this relies on the [NotNull] rule on AcknowledgerId
    /// and Caller. If both hold the same text, their hashes cancel under XOR and only the base hash
    /// remains.
    /// </summary>
    public override int GetHashCode()
    {
        return
            base.GetHashCode() ^
            this.AcknowledgerId.GetHashCode() ^
            this.Caller.GetHashCode();
    }

    /// <summary>
    /// Overrides the base factory for the raw mode object. The LinkDemand requires unmanaged-code
    /// permission from the immediate caller.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    [NotNull]
    protected override IRawAEClientMode CreateRaw()
    {
        ContractUtils.EnsuresNotNullResult<IRawAEClientMode>();
        return default(IRawAEClientMode);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    protected bool MembersEqual([NotNull] EasyAEClientMode clientMode)
    {
        // Protected, so a subclass can compare its own added members on top of this comparison.
        ContractUtils.RequiresNotNull(clientMode, "clientMode");

        return default(bool);
    }

    #endregion Object comparison

    #endregion
    #region IXidoSerializable members

    /// <summary>
    /// The ResetX and ShouldSerializeX names follow the designer convention that is found by
    /// reflection. Reset writes the default value back through the public setter.
    /// </summary>
    protected void ResetAcknowledgerId()
    {
        this.AcknowledgerId = this.DefaultRaw.AcknowledgerId;
    }

    protected bool ShouldSerializeAcknowledgerId()
    {
        // Returns true only when the current value differs from the default, so default values are
        // not persisted. String != compares text, not references, so equal copies count as
        // unchanged.
        return this.AcknowledgerId != this.DefaultRaw.AcknowledgerId;
    }

    protected void ResetCaller()
    {
        this.Caller = this.DefaultRaw.Caller;
    }

    protected bool ShouldSerializeCaller()
    {
        return this.Caller != this.DefaultRaw.Caller;
    }

    /// <summary>
    /// This is the single source of default values for the Reset and ShouldSerialize pairs in this
    /// class.
    /// </summary>
    [NotNull]
    private IRawEasyAEClientMode DefaultRaw
    {
        get {
            ContractUtils.EnsuresNotNullResult<IRawEasyAEClientMode>();

            return default(IRawEasyAEClientMode);
        }
    }

    /// <summary>
    /// The `new` modifier hides the base Raw member with the narrower IRawEasyAEClientMode type.
    /// Code holding an AEClientMode reference still reaches the base member.
    /// </summary>
    [NotNull]
    private new IRawEasyAEClientMode Raw
    {
        get {
            ContractUtils.EnsuresNotNullResult<IRawEasyAEClientMode>();

            return default(IRawEasyAEClientMode);
        }
    }

    /// <summary>
    /// Marked as the Code Contracts invariant method, and it declares no invariant. UsedImplicitly
    /// keeps the annotation tooling from reporting it as unused.
    /// </summary>
    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
    }

    #endregion
}

#pragma warning restore 1591
}
