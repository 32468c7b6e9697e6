using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.EasyOpc.UA.Implementation;

namespace BriviNex.EasyOpc.UA.Engine
{

/// <summary>
/// Contains parameters that determine which OPC UA certificates are accepted.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UACertificateAcceptancePolicy))]
[ComVisible(true)]
[Description("Contains parameters that determine which OPC UA certificates are accepted.")]
[Designable]
[DisplayName("OPC-UA Certificate Acceptance Policy")]
[Guid("2CBA7587-F230-4655-88A8-D14C05F3E470")]
[Instances(typeof(UACertificateAcceptancePolicy))]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.UACertificateAcceptancePolicyInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[KnownType(typeof(StringCollection))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(UACertificateAcceptancePolicy), "certificate.png")]
[TypeConverter(typeof(UACertificateAcceptancePolicyConverter))]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UACertificateAcceptancePolicyControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class UACertificateAcceptancePolicy:
    CertificateAcceptancePolicy,
    _UACertificateAcceptancePolicy
{
    #region Construction

    /// <summary>
    /// The default value of the <b>AllowSha1SignedCertificates</b> property.
    /// </summary>
    public const bool DefaultAllowSha1SignedCertificates = true;

    /// <summary>
    /// The default value of the <b>AllowUserAcceptCertificate</b> property.
    /// </summary>
    public const bool DefaultAllowUserAcceptCertificate = true;

    /// <summary>
    /// Creates an instance.
    /// </summary>
    [ThrowsNothing]
    public UACertificateAcceptancePolicy()
    {
        AllowSha1SignedCertificates = DefaultAllowSha1SignedCertificates;
        AllowUserAcceptCertificate = DefaultAllowUserAcceptCertificate;
        // Written to the field, not the property; the default of 1024 is non-negative, so the
        // setter check is not needed.
        _minimumCertificateKeySize = DefaultMinimumCertificateKeySize;
        // Each call to DefaultTrustedEndpointUrlStrings returns a new empty collection, so
        // instances never share their lists.
        _trustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
    }

    /// <summary>
    /// Creates an instance by deep-cloning an already existing instance.
    /// </summary>
    /// <param name="policy">The policy object to deep-clone.</param>
    [Throws(typeof(ArgumentNullException))]
    public UACertificateAcceptancePolicy([NotNull] UACertificateAcceptancePolicy policy)
        : base(Always.PassThroughNonNull(policy, "policy"))
    {
        AllowSha1SignedCertificates = policy.AllowSha1SignedCertificates;
        AllowUserAcceptCertificate = policy.AllowUserAcceptCertificate;
        CheckTimeValidAndNested = policy.CheckTimeValidAndNested;
        // Field assignment skips the setter check; the source value already passed it or came from
        // a constructor.
        _minimumCertificateKeySize = policy.MinimumCertificateKeySize;
        RequireRevocationStatusKnown = policy.RequireRevocationStatusKnown;
        // Copies the source list so the two policies never share one collection; adding a trusted
        // URL to the clone leaves the original unchanged.
        var trustedEndpointUrlStrings = new StringCollection(policy.TrustedEndpointUrlStrings);
        _trustedEndpointUrlStrings = trustedEndpointUrlStrings;
    }

    /// <summary>
    /// Initializes an instance of the <see cref="UACertificateAcceptancePolicy"/> class
    /// from serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> object populated with the data for this object type.
    /// </param>
    /// <param name="context">
    /// The destination (see <see cref="StreamingContext"/>) for this deserialization.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private UACertificateAcceptancePolicy(
        [NotNull] SerializationInfo info,
        StreamingContext context) :
        base(Check.PassThroughNonNull(info, "info"), context)
    {
        // Values are fetched by name, so the order here need not match GetObjectData, but every
        // name must match exactly.
        AllowUserAcceptCertificate = info.GetBoolean("AllowUserAcceptCertificate");
        AllowSha1SignedCertificates = info.GetBoolean("AllowSha1SignedCertificates");
        CheckTimeValidAndNested = info.GetBoolean("CheckTimeValidAndNested");
        // Assigns the field directly, bypassing the setter's non-negative check, so a stored
        // negative value is accepted as is.
        _minimumCertificateKeySize = info.GetInt32("MinimumCertificateKeySize");
        RequireRevocationStatusKnown = info.GetBoolean("RequireRevocationStatusKnown");
        // Reads the collection as serialized, without a copy; a missing or null entry fails here
        // rather than leaving the field null.
        _trustedEndpointUrlStrings = info.GetObjectNotNull<StringCollection>("TrustedEndpointUrlStrings");
    }

    #endregion

    #region Standard property sets

    /// <summary>
    /// Standard parameter set representing the default certificate acceptance policy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), Browsable(false)]
    [NotNull]
    public static UACertificateAcceptancePolicy Default
    {
        // A new instance on every access, so changes to one Default never leak into another.
        [ThrowsNothing]
        get { return new UACertificateAcceptancePolicy(); }
    }

    /// <summary>
    /// Standard parameter set representing the policy that complies with OPC Specification
    /// (part 4, section 6.1.3).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UACertificateAcceptancePolicy OpcCompliance
    {
        [ThrowsNothing]
        get
        {
            // Each access builds a new instance, so callers may modify the result without
            // affecting other users of the preset. Starts from the constructor defaults, then
            // disables SHA-1, raises the key minimum to 2048 bits and sets an empty trusted-URL
            // list.
            return new UACertificateAcceptancePolicy()
            {
                AllowSha1SignedCertificates = false,
                MinimumCertificateKeySize = 2048,
                TrustedEndpointUrlStrings = new StringCollection(),
            };
        }
    }

    /// <summary>
    /// Standard parameter set representing testing "insecure" policy.
    /// This must not be used except for testing purposes!
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UACertificateAcceptancePolicy TestingInsecure
    {
        [ThrowsNothing]
        get
        {
            // Accepts any certificate, allows any key size (0) and does not require revocation
            // status; all other values keep their defaults.
            return new UACertificateAcceptancePolicy()
            {
                AcceptAnyCertificate = true,
                MinimumCertificateKeySize = 0,
                RequireRevocationStatusKnown = false
            };
        }
    }

    #endregion

    #region Standard equality operators

    /// <summary>
    /// Compares two special values for equality.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UACertificateAcceptancePolicy left,
        [CanBeNull] UACertificateAcceptancePolicy right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two special values for inequality.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UACertificateAcceptancePolicy left,
        [CanBeNull] UACertificateAcceptancePolicy right)
    {
        return (!Equals(left, right));
    }

    #endregion

    /// <summary>
    /// Default value of the <see cref="TrustedEndpointUrlStrings"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), Browsable(false)]
    [NotNull, ItemNotNull]
    private static StringCollection DefaultTrustedEndpointUrlStrings
    {
        // Returns a new collection each time; a shared static instance would let one policy's Add
        // show up in all others.
        [ThrowsNothing]
        get { return new StringCollection(); }
    }

    #region _UACertificateAcceptancePolicy explicit interface implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UACertificateAcceptancePolicy.DisplayString
    {
        get { return ToString(); }
    }

    [IgnoreDataMember]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UACertificateAcceptancePolicy.StandardName
    {
        [ThrowsNothing]
        get { return ((_Parameters) this).StandardName; }
        [Throws(typeof(ArgumentException))]
        set { ((_Parameters) this).StandardName = value; }
    }

    [ThrowsNothing]
    void _UACertificateAcceptancePolicy.DistrustEndpointUrlString(string endpointUrlString)
    {
        // COM callers may pass null; it is turned into an empty string so the null check in the
        // public method never throws.
        DistrustEndpointUrlString(endpointUrlString ?? "");
    }

    [ThrowsNothing]
    bool _UACertificateAcceptancePolicy.IsEndpointUrlStringTrusted(string endpointUrlString)
    {
        return IsEndpointUrlStringTrusted(endpointUrlString ?? "");
    }

    [ThrowsNothing]
    void _UACertificateAcceptancePolicy.TrustEndpointUrlString(string endpointUrlString)
    {
        TrustEndpointUrlString(endpointUrlString ?? "");
    }

    /// <summary>
    /// Exposes the runtime type to COM clients, where object.GetType is not reachable.
    /// </summary>
    Type _UACertificateAcceptancePolicy.GetType()
    {
        return base.GetType();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// If true, any certificate will be accepted. If false, certificate validation will determine
    /// whether to accept the certificate.
    /// </summary>
    [Category("Fallback")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(false)]
    [Description("Determines whether any certificate will be accepted, even if a certificate validation error occurs.")]
    [DisplayName("Accept Any Certificate")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public new bool AcceptAnyCertificate
    {
        get { return base.AcceptAnyCertificate; }
        set { base.AcceptAnyCertificate = value; }
    }

    /// <summary>
    /// Determines whether certificates signed with SHA-1 message digest algorithm can be accepted.
    /// </summary>
    [Category("Restrictions")]
    [DataMember]
    [DefaultValue(DefaultAllowSha1SignedCertificates)]
    [Description("Determines whether certificates signed with SHA-1 message digest algorithm can be accepted.")]
    [DisplayName("Allow SHA-1 Signed Certificates")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public bool AllowSha1SignedCertificates { get; set; }

    /// <summary>
    /// Determines whether the interactive user can be prompted to and accept a server certificate
    /// that has failed other validation checks.
    /// </summary>
    [Category("Fallback")]
    [DataMember]
    [DefaultValue(DefaultAllowUserAcceptCertificate)]
    [Description("Determines whether the interactive user can be prompted to and accept a server certificate that has failed other validation checks.")]
    [DisplayName("Allow User Accept Certificate")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public bool AllowUserAcceptCertificate { get; set; }

    /// <summary>
    /// Determines the default choice when the user is given an option to accept (or reject) a certificate.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(false)]
    [Description("Determines the default choice when the user is given an option to accept (or reject) a certificate.")]
    [DisplayName("Default User Accept Certificate")]
    [ThrowsNothing]
    public bool DefaultUserAcceptCertificate
    {
        // Always false; there is no setter and no stored field, so this value is neither
        // serialized nor compared.
        get { return false; }
    }

    /// <summary>
    /// The default value of the <see cref="MinimumCertificateKeySize"/> property.
    /// </summary>
    public const int DefaultMinimumCertificateKeySize = 1024;

    [Category("Restrictions")]
    [DefaultValue(DefaultMinimumCertificateKeySize)]
    [Description("Determines the minimum length of the certificate's public key.")]
    [DisplayName("Minimum Certificate Key Size")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(int.MaxValue)]
    [ValueLimits(0, int.MaxValue)]
    public int MinimumCertificateKeySize
    {
        [ThrowsNothing]
        get { return _minimumCertificateKeySize; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is allowed and means no minimum; int.MaxValue is also accepted.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
            _minimumCertificateKeySize = value;
        }
    }

    /// <summary>
    /// Determines whether to check that the time value is valid and that the CA certificate and the issued
    /// certificate have validity periods that are nested.
    /// </summary>
    [Category("Validation")]
    [DataMember]
    [DefaultValue(true)]
    [Description("Check that the time value is valid (e.g. does not indicate that the certificate has expired) and that the CA certificate and the issued certificate have validity periods that are nested.")]
    [DisplayName("Check Time Valid And Nested")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public bool CheckTimeValidAndNested { get; set; } = true;

    /// <summary>
    /// An array of endpoint URLs that are always trusted, without regard for the certificate provided.
    /// </summary>
    [Category("Fallback")]
    [DataMember]
    [Description("An array of endpoint URLs that are always trusted, without regard for the certificate provided.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DisplayName("Trusted Endpoint URL Strings")]
    [Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public StringCollection TrustedEndpointUrlStrings
    {
        [ThrowsNothing]
        get { return _trustedEndpointUrlStrings; }
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Rejects a null collection and, going by the name, null items, keeping the field's
            // NotNull and ItemNotNull guarantee. The given collection is stored as is, not copied,
            // so later changes by the caller affect this policy.
            Always.RequiresAllNotNull(value, "value");
            _trustedEndpointUrlStrings = value;
        }
    }

    /// <summary>
    /// True to check whether the status of the certificate signing chain is known; false to ignore
    /// the revocation status of the certificate.
    /// </summary>
    [Category("Validation")]
    [DataMember]
    [DefaultValue(true)]
    [Description("Require that it must be possible to determine whether the certificate has been revoked.")]
    [DisplayName("Require Revocation Status Known")]
    [PropertyBehavior(hasReadWrite: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [ThrowsNothing]
    public bool RequireRevocationStatusKnown { get; set; } = true;

    /// <summary>
    /// Removes a given endpoint URL to the collection of endpoint URLs that are always trusted,
    /// without regard for the certificate provided.
    /// </summary>
    [Description("Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
    [Throws(typeof(ArgumentNullException))]
    public void DistrustEndpointUrlString([NotNull] string endpointUrlString)
    {
        Always.RequiresNotNull(endpointUrlString, "endpointUrlString");
        // Removing only when present keeps the operation a silent no-op for unknown URLs.
        if (!IsEndpointUrlStringTrusted(endpointUrlString)) return;
        // Removes a single occurrence; if the list was filled with duplicates directly, others
        // remain and the URL is still trusted.
        TrustedEndpointUrlStrings.Remove(endpointUrlString);
    }

    /// <summary>
    /// Determines whether two specified object have the same value.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact same runtime type; the class is sealed, so this equals a type check
        // against UACertificateAcceptancePolicy.
        if (obj.GetType() != GetType()) return false;
        return Equals((UACertificateAcceptancePolicy) obj);
    }

    /// <summary>
    /// Determines whether two specified object have the same value.
    /// </summary>
    [ThrowsNothing]
    public bool Equals([CanBeNull] UACertificateAcceptancePolicy other)
    {
        if (ReferenceEquals(other, null)) return false;
        return
            base.Equals(other) &&
            AllowSha1SignedCertificates == other.AllowSha1SignedCertificates &&
            AllowUserAcceptCertificate == other.AllowUserAcceptCertificate &&          
            CheckTimeValidAndNested == other.CheckTimeValidAndNested &&
            MinimumCertificateKeySize == other.MinimumCertificateKeySize &&
            RequireRevocationStatusKnown == other.RequireRevocationStatusKnown &&
            new StringSet(TrustedEndpointUrlStrings).SetEquals(other.TrustedEndpointUrlStrings);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // Uses only a subset of the fields Equals compares, which is permitted since equal
            // objects still hash equally. The URL term XORs item hashes so order does not matter;
            // a value appearing twice cancels out, e.g. ["a","a"] hashes like [], consistent with
            // set equality only when duplicates come in pairs.
            return
                base.GetHashCode() ^
                AllowUserAcceptCertificate.GetHashCode()*397 ^
                TrustedEndpointUrlStrings.Aggregate(0, (current, s) => current ^ s.GetHashCode()); // XOR is order-independent
        }
    }

    /// <summary>
    /// Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.
    /// </summary>
    [Description("Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.")]
    [Throws(typeof(ArgumentNullException))]
    public bool IsEndpointUrlStringTrusted([NotNull] string endpointUrlString)
    {
        Always.RequiresNotNull(endpointUrlString, "endpointUrlString");
        // Plain Contains, so the match is exact and case-sensitive; a URL differing only in case
        // or a trailing slash is not trusted.
        return TrustedEndpointUrlStrings.Contains(endpointUrlString);
    }

    /// <summary>
    /// Adds a given endpoint URL to the collection of endpoint URLs that are always trusted,
    /// without regard for the certificate provided.
    /// </summary>
    [Description("Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
    [Throws(typeof(ArgumentNullException))]
    public void TrustEndpointUrlString([NotNull] string endpointUrlString)
    {
        Always.RequiresNotNull(endpointUrlString, "endpointUrlString");
        // Skipping URLs already present keeps this method from adding duplicates; the setter can
        // still install a list that has them.
        if (IsEndpointUrlStringTrusted(endpointUrlString)) return;
        TrustedEndpointUrlStrings.Add(endpointUrlString);
    }

    #endregion

    #region Overridden base members

    /// <summary>
    /// Creates a duplicate of this instance.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        // Goes through the copy constructor, so the trusted-URL list is copied rather than shared.
        return DeepClone();
    }

    /// <summary>
    /// In ISerializable, retrieves serialization information.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        // Base fields are added before this type's; the deserialization constructor reads them
        // back by name, so every key added here must have a matching Get there.
        base.GetObjectData(info, context);

        info.AddValue("AllowSha1SignedCertificates", AllowSha1SignedCertificates);
        info.AddValue("AllowUserAcceptCertificate", AllowUserAcceptCertificate);
        info.AddValue("CheckTimeValidAndNested", CheckTimeValidAndNested);
        info.AddValue("MinimumCertificateKeySize", MinimumCertificateKeySize);
        info.AddValue("RequireRevocationStatusKnown", RequireRevocationStatusKnown);
        info.AddValue("TrustedEndpointUrlStrings", TrustedEndpointUrlStrings);
    }

    #endregion

    #region Protected and private

    /// <summary>
    /// Reads XML element while deserializing.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Each element is read in the same order WriteXmlElement writes it; the reader advances
        // sequentially, so reordering one side without the other breaks round-tripping. The
        // defaults passed here must match those passed when writing, because a value equal to its
        // default is not written.
        AllowSha1SignedCertificates = reader.ReadElementContentAsBooleanWithDefault("AllowSha1SignedCertificates", XmlNs, true);
        AllowUserAcceptCertificate = reader.ReadElementContentAsBooleanWithDefault("AllowUserAcceptCertificate", XmlNs, true);
        CheckTimeValidAndNested = reader.ReadElementContentAsBooleanWithDefault("CheckTimeValidAndNested", XmlNs, true);
        // The key-size setter runs here, so a negative value in the XML throws
        // ArgumentOutOfRangeException instead of being stored.
        MinimumCertificateKeySize = reader.ReadElementContentAsIntWithDefault("MinimumCertificateKeySize", XmlNs, DefaultMinimumCertificateKeySize);
        RequireRevocationStatusKnown = reader.ReadElementContentAsBooleanWithDefault("RequireRevocationStatusKnown", XmlNs, true);
        // The list element is optional in XML. When it is absent, the existing collection is
        // cleared in place rather than left holding earlier entries, so reading into a reused
        // instance yields an empty list, matching the default.
        if (reader.IsStartElement("TrustedEndpointUrlStrings", XmlNs))
            TrustedEndpointUrlStrings = reader.DeserializeNotNull<StringCollection>("TrustedEndpointUrlStrings", XmlNs);
        else
            TrustedEndpointUrlStrings.Clear();
    }

    /// <summary>
    /// Writes XML element while serializing.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The base part is written first so ReadXmlElement, which also reads the base first, sees
        // elements in the same order.
        base.WriteXmlElement(writer);

        // The default arguments here must stay equal to the ones in ReadXmlElement and to the
        // property defaults, or an omitted element reads back as a different value.
        writer.WriteElementStringAsBooleanWithDefault("AllowSha1SignedCertificates", XmlNs, AllowSha1SignedCertificates, true);
        writer.WriteElementStringAsBooleanWithDefault("AllowUserAcceptCertificate", XmlNs, AllowUserAcceptCertificate, true);
        writer.WriteElementStringAsBooleanWithDefault("CheckTimeValidAndNested", XmlNs, CheckTimeValidAndNested, true);
        writer.WriteElementStringAsIntWithDefault("MinimumCertificateKeySize", XmlNs, MinimumCertificateKeySize, DefaultMinimumCertificateKeySize);
        writer.WriteElementStringAsBooleanWithDefault("RequireRevocationStatusKnown", XmlNs, RequireRevocationStatusKnown, true);
        if (ShouldSerializeTrustedEndpointUrlStrings())
            writer.Serialize("TrustedEndpointUrlStrings", XmlNs, TrustedEndpointUrlStrings);
    }

    /// <summary>
    /// Gets the primary data contract namespace (used for XML serialization).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace<UACertificateAcceptancePolicy>(this); }
    }

    /// <summary>
    /// Makes a deep copy of this instance.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private UACertificateAcceptancePolicy DeepClone()
    {
        return new UACertificateAcceptancePolicy(this);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Resets the property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetTrustedEndpointUrlStrings()
    {
        // Installs a new empty collection instead of clearing the current one, so any caller still
        // holding the old list keeps its contents.
        TrustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
    }

    /// <summary>
    /// Determines whether the property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeTrustedEndpointUrlStrings()
    {
        // Compares as sets, so order and duplicates are ignored; only a list whose distinct
        // entries differ from the empty default is written. A list holding only duplicates of
        // nothing, i.e. empty, is omitted.
        return !new StringSet(TrustedEndpointUrlStrings).SetEquals(DefaultTrustedEndpointUrlStrings);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _minimumCertificateKeySize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private StringCollection _trustedEndpointUrlStrings;

    #endregion
}

}
