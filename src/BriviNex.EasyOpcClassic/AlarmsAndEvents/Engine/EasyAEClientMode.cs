using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
/// <summary>
/// Specifies how the OPC client object performs various Alarms&amp;Events operations on OPC servers.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(_EasyAEClientMode))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Specifies how the OPC client object performs various operations on OPC Alarms&Events servers.")]
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.Guid("DE1BC625-CF21-4A33-A0E0-3B3EB9E1CC45")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAEClientMode))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_AEClientMode))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public sealed class EasyAEClientMode : AEClientMode, _EasyAEClientMode
{
    /// <summary>
    /// Default acknowledger ID.
    /// </summary>
    public const string DefaultAcknowledgerId = "EasyOPC-AE";

    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyAEClientMode()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="mode">Mode to copy from.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyAEClientMode([NotNull] AEClientMode mode)
        : base(mode)
    {
        ContractUtils.RequiresNotNull(mode, nameof(mode));
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="mode">Mode to copy from.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAEClientMode([NotNull] EasyAEClientMode mode)
        : this((AEClientMode)mode)
    {
        // The cast in the chained call selects the AEClientMode overload; without it the call
        // would bind to this same constructor.
        ContractUtils.RequiresNotNull(mode, nameof(mode));
        _acknowledgerId = mode._acknowledgerId;
    }

    #region Private Constructor for (De)Serialization

    /// <summary>
    /// Constructor. Automatically called when deserializing (unless serializing via XML or COM-visible serialization).
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private EasyAEClientMode([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        _acknowledgerId = info.GetString("AcknowledgerId") ?? DefaultAcknowledgerId;
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // Holds on every path, deserialization included, because C# runs the field initializer
        // before the base constructor call, so the field starts as DefaultAcknowledgerId.
        System.Diagnostics.Contracts.Contract.Invariant(_acknowledgerId != null);
    }

    #endregion

    #region Default Instance

    /// <summary>
    /// A default instance.
    /// </summary>
    [NotNull]
    public static EasyAEClientMode Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
            // A new instance on each call, so a caller that changes the result doesn't affect
            // later callers.
            return new EasyAEClientMode();
        }
    }

    #endregion

    #region Equality Operators

    ///<summary>Equality operator</summary>
    public static bool operator ==([CanBeNull] EasyAEClientMode clientMode1, [CanBeNull] EasyAEClientMode clientMode2)
    {
        // Covers both operands being null, which gives true.
        if (ReferenceEquals(clientMode1, clientMode2))
            return true;
        // Only one side can be null here, and a null never equals an instance.
        if ((clientMode1 is null) || (clientMode2 is null))
            return false;
        return clientMode1.Equals(clientMode2);
    }

    ///<summary>Inequality operator</summary>
    public static bool operator !=([CanBeNull] EasyAEClientMode clientMode1, [CanBeNull] EasyAEClientMode clientMode2)
    {
        return !(clientMode1 == clientMode2);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// A string identifying who is acknowledging the conditions.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    [System.ComponentModel.Description("A string identifying who is acknowledging the conditions.")]
    [System.ComponentModel.DefaultValue(DefaultAcknowledgerId)]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public string AcknowledgerId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _acknowledgerId;
        }
        set
        {
            // Null is rejected here; the InvalidValue attribute above declares the
            // ArgumentNullException that this check produces.
            ContractUtils.RequiresNotNull(value, nameof(value));
            _acknowledgerId = value;
        }
    }

    #endregion

    #region Private Fields

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private string _acknowledgerId = DefaultAcknowledgerId;

    #endregion

    #region Public Methods

    /// <summary>
    /// Copies the content of this object to the given target.
    /// </summary>
    /// <param name="target">Target to copy to.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyAEClientMode target)
    {
        ContractUtils.RequiresNotNull(target, nameof(target));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <returns>
    ///   <see langword="true"/> if objects are equal; otherwise <see langword="false"/>.
    /// </returns>
    /// <param name="other">The object to compare with the current object.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool Equals([CanBeNull] EasyAEClientMode other)
    {
        if (other is null)
            return false;
        // The string comparison is ordinal and case-sensitive, so "Operator" and "operator" make
        // two modes unequal even when all base settings match.
        return (base.Equals(other)) && (other.AcknowledgerId == AcknowledgerId);
    }

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    /// <returns>True if objects are equal; otherwise False.</returns>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        // Requires an exact type match, so another kind of AEClientMode with the same settings is
        // unequal, and the cast below cannot throw.
        if (GetType() != obj.GetType())
            return false;
        return Equals((EasyAEClientMode)obj);
    }

    /// <summary>Returns a hash code for the current object.</summary>
    public override int GetHashCode()
    {
        // Combines the same two parts that Equals compares, so equal modes hash alike.
        // AcknowledgerId is never null, so this call cannot throw.
        return base.GetHashCode() ^ AcknowledgerId.GetHashCode();
    }

    /// <summary>
    /// Creates a copy (clone) of this object.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [System.Security.SecurityCritical]
    public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("AcknowledgerId", AcknowledgerId);
    }

    #endregion

    #region _EasyAEClientMode Explicit Interface Implementation

    string _EasyAEClientMode.DisplayString
    {
        get
        {
            // COM clients that cannot call ToString directly get the same text through this
            // property.
            return ToString();
        }
    }

    string _EasyAEClientMode.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Forwards to the _Parameters implementation so both COM interfaces read and write the
            // same StandardName.
            return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        }
        set
        {
            ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }
    }

    string _EasyAEClientMode.AcknowledgerId
    {
        get
        {
            return AcknowledgerId;
        }
        set
        {
            // COM callers such as scripts can pass Nothing. It is stored as an empty string so the
            // non-null rule on AcknowledgerId holds and the public setter doesn't throw.
            AcknowledgerId = value ?? "";
        }
    }

    Type _EasyAEClientMode.GetType()
    {
        return GetType();
    }

    #endregion

    #region XML Serialization

    /// <summary>
    /// Reads XML content of the object.
    /// </summary>
    /// <param name="reader">XML reader.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        // Must come after base.ReadXmlElement and in the same order WriteXmlElement writes,
        // because XmlReader moves forward only and the base elements come first in the stream.
        AcknowledgerId = reader.ReadElementStringNonNull("AcknowledgerId", XmlNs);
    }

    /// <summary>
    /// Writes XML content of the object.
    /// </summary>
    /// <param name="writer">XML writer.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, nameof(writer));
        // Base elements are written first; ReadXmlElement depends on this order, so the two
        // methods must change together.
        base.WriteXmlElement(writer);
        // Reading and writing must use the same XmlNs value, or the element written here won't
        // match the one ReadXmlElement looks for.
        writer.WriteElementString("AcknowledgerId", XmlNs, AcknowledgerId);
    }

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "";
        }
    }

    #endregion

    #region Private Methods

    [NotNull]
    private EasyAEClientMode DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
        // The copy constructor copies the base settings and the acknowledger ID.
        return new EasyAEClientMode(this);
    }

    #endregion
}
}
