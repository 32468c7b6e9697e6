using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc;

/// <summary>
/// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
/// </summary>
/// <remarks>
/// <para>
/// Most OPC client applications use the <see cref="ServerDescriptor"/> class to explicitly identify
/// the OPC server to connect to.
/// </para>
/// </remarks>
[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
[DisplayName("OPC Server Descriptor")]
[TypeConverter(typeof(ServerDescriptorConverter))]
[Editor("BriviNex.EasyOpc.Forms.Design.ServerDescriptorEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("A3764B1C-E3A6-4046-A3EE-892F3D54B746")]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._ServerDescriptor))]
[Designable]
[MembersFrom(typeof(BaseLib.ComTypes._ObjectDescriptor))]
// For testing
[Serializable]
[CLSCompliant(true)]
[Instances("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(ServerDescriptor))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ServerDescriptor : BaseLib.ObjectDescriptor, ComTypes._ServerDescriptor
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ServerDescriptor()
        : this("", "")
    {
    }

    /// <summary>
    /// Constructor specifying a COM class registration.
    /// </summary>
    /// <param name="comClassRegistration">COM class registration to be referenced, or <c>null</c>
    /// value if none.
    /// </param>
    public ServerDescriptor(BaseLib.ComInterop.Database.ComClassRegistration comClassRegistration)
        : this("", Always.PassThroughNonNull(comClassRegistration).ObjectId)
    {
    }

    /// <summary>
    /// Constructor specifying the machine name and a COM class registration.
    /// </summary>
    /// <param name="machineName">The machine name, or "" to refer to the local machine. </param>
    /// <param name="comClassRegistration">COM class registration to be referenced, or <c>null</c>
    /// value if none.
    /// </param>
    public ServerDescriptor([ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))]
        string machineName, BaseLib.ComInterop.Database.ComClassRegistration comClassRegistration)
        : this(Always.PassThroughNonNull(machineName), Always.PassThroughNonNull(comClassRegistration).ObjectId)
    {
    }

    /// <summary>
    /// Constructor specifying the COM class server (CLSID).
    /// </summary>
    /// <param name="machineName">The machine name, or "" to refer to the local machine. </param>
    /// <param name="clsid">COM class server (CLSID) to connect to.
    /// </param>
    public ServerDescriptor([ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        Guid clsid)
        : this(Always.PassThroughNonNull(machineName), clsid.ToString("B"))
    {
    }

    /// <summary>
    /// Constructor specifying the COM class server (CLSID) string representation.
    /// </summary>
    /// <param name="machineName">The machine name, or "" to refer to the local machine. </param>
    /// <param name="objectId">COM class server (CLSID) string representation, e.g.
    /// "{BE5DA4DB-2272-11D5-B592-00D0B78945A4}".
    /// </param>
    public ServerDescriptor([ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))]
        string machineName, string objectId)
        : base(Always.PassThroughNonNull(machineName), Always.PassThroughNonNull(objectId))
    {
        // Constructors that build from a machine name and object ID come through here, so they
        // always get the "dcom" scheme. The descriptor-string constructors leave the scheme to the
        // base parsing of the string.
        Scheme = DefaultScheme;
    }

    /// <summary>
    /// Constructor specifying the COM class server (CLSID).
    /// </summary>
    /// <param name="clsid">COM class server (CLSID) to connect to.
    /// </param>
    public ServerDescriptor(Guid clsid)
        : this("", clsid)
    {
    }

    /// <summary>
    /// Constructor from a string representation.
    /// </summary>
    /// <param name="descriptorString">Resource descriptor string.</param>
    public ServerDescriptor(string descriptorString)
        : base(Always.PassThroughNonNull(descriptorString))
    {
    }

    /// <summary>
    /// Constructor from a string representation, with network security specification.
    /// </summary>
    /// <param name="descriptorString">Resource descriptor string.</param>
    /// <param name="networkSecurity">Network security.</param>
    /// <remarks>
    /// This constructor is public only for internal purposes; there is no need for the application
    /// program to use it.
    /// </remarks>
    [CLSCompliant(false)]
    public ServerDescriptor(string descriptorString, BaseLib.Security.NetworkSecurity networkSecurity)
        : base(Always.PassThroughNonNull(descriptorString), Always.PassThroughNonNull(networkSecurity))
    {
    }

    /// <summary>
    /// Constructor specifying the server location, and a <see cref="ServerElement"/>.
    /// </summary>
    /// <param name="location">The location where to find the registration information for the OPC server,
    /// or null if none.</param>
    /// <param name="serverElement">Server element to use for constructing the object.
    /// </param>
    public ServerDescriptor([ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location, ServerElement serverElement)
        : this(Always.PassThroughNonNull(serverElement))
    {
        Always.RequiresNotNull(location);
        // These checks run only after the chained constructors have already built the descriptor
        // from the element's UrlString.
        Always.Requires(serverElement.ServerClass is not null);

        // The location argument replaces the one taken from the element further down the
        // constructor chain, so it overrides ServerElement.Location. It must not be null.
        Location = location;
    }

    /// <summary>
    /// Copy constructor from an instance.
    /// </summary>
    /// <param name="serverDescriptor">The instance to be copied.</param>
    public ServerDescriptor(ServerDescriptor serverDescriptor)
        : base(Always.PassThroughNonNull(serverDescriptor))
    {
        // A new ServerCategories instance is built from the source's, so the copy does not share
        // the instance held by the original.
        _serverCategories = new ServerCategories(serverDescriptor.ServerCategories);
    }

    /// <summary>
    /// Constructor specifying a <see cref="ServerElement"/>.
    /// </summary>
    /// <param name="serverElement">Server element to use for constructing the object.
    /// </param>
    public ServerDescriptor(ServerElement serverElement)
        : this(Always.PassThroughNonNull(serverElement), BaseLib.EndpointDescriptor.DefaultNetworkSecurity)
    {
        _serverCategories = new ServerCategories(serverElement.ServerCategories);
    }

    /// <summary>
    /// Constructor specifying a <see cref="ServerElement"/>, with network security specification.
    /// </summary>
    /// <param name="serverElement">Server element to use for constructing the object.
    /// </param>
    /// <param name="networkSecurity">Network security.</param>
    /// <remarks>
    /// This constructor is public only for internal purposes; there is no need for the application
    /// program to use it.
    /// </remarks>
    [CLSCompliant(false)]
    public ServerDescriptor(ServerElement serverElement, BaseLib.Security.NetworkSecurity networkSecurity)
        : this(Always.PassThroughNonNull(serverElement).UrlString, Always.PassThroughNonNull(networkSecurity))
    {
        // Location is taken from the element after the base has parsed its UrlString. The
        // constructor that also receives a location assigns Location again afterwards.
        Location = serverElement.Location;
        _serverCategories = new ServerCategories(serverElement.ServerCategories);
    }

    #region Serialization Handling

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Deserialization context.</param>
    protected ServerDescriptor(SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        Always.RequiresNotNull(info);

        // The key must match the name written in GetObjectData. A stream without it cannot be read
        // back.
        _serverCategories = info.GetObjectNotNull<ServerCategories>("ServerCategories");
    }

    #endregion

    #endregion

    #region Operator implementations

    /// <summary>
    /// If the references are the same, including both being null, the result is true. If exactly
    /// one is null, the result is false. Otherwise the typed comparison decides.
    /// </summary>
    public static bool operator ==(ServerDescriptor? left, ServerDescriptor? right)
    {
        if (ReferenceEquals(left, right))
            return true;
        if ((left is null) || (right is null))
            return false;
        return left.Equals(right);
    }

    public static bool operator !=(ServerDescriptor? left, ServerDescriptor? right)
    {
        // Defined through == so the two operators cannot disagree.
        return !(left == right);
    }
    #endregion

    #region Well Known Properties

    /// <summary>
    /// Default URL of a resource - <c>"dcom:"</c>
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Uri DefaultUrl => new("dcom:");

    /// <summary>
    /// A new instance is created on every access, so a caller that changes the result cannot affect
    /// other callers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ServerDescriptor Null => new();

    /// <summary>
    /// A string of the default scheme to be used if the scheme is not
    /// specified in the URL - <c>"dcom"</c>
    /// </summary>
    public const string DefaultScheme = "dcom";

    /// <summary>
    /// Default value of <see cref="DescriptorString"/> - <c>"dcom:"</c>
    /// </summary>
    public const string DefaultDescriptorString = "dcom:";

    /// <summary>
    /// Default value of <see cref="UrlString"/> - <c>"dcom:"</c>
    /// </summary>
    public const string DefaultUrlString = "dcom:";

    /// <summary>
    /// Matches the Technology that the default "dcom" scheme produces.
    /// </summary>
    public const OpcTechnologies DefaultTechnology = OpcTechnologies.Com;

    /// <summary>
    /// String of the OPC Alarms &amp; Events URL scheme - <c>"opcae"</c>
    /// </summary>
    public const string OpcAEScheme = "opcae";

    /// <summary>
    /// String of the OPC Batch URL scheme - <c>"batch"</c>
    /// </summary>
    public const string BatchScheme = "batch";

    /// <summary>
    /// String of the OPC Data Access URL scheme - <c>"opcda"</c>
    /// </summary>
    public const string OpcDAScheme = "opcda";

    /// <summary>
    /// String of the OPC Historical Data Access URL scheme - <c>"opchda"</c>
    /// </summary>
    public const string OpcHdaScheme = "opchda";

    /// <summary>
    /// String of the OPC Data Exchange URL scheme - <c>"opcdx"</c>
    /// </summary>
    public const string OpcDXScheme = "opcdx";

    /// <summary>
    /// String of the OPC XML Data Access URL scheme - <c>"opc.xmlda"</c>
    /// </summary>
    public const string OpcXmlDAScheme = "opc.xmlda";

    #endregion

    #region Factory Methods

    /// <summary>
    /// Create an instance from a <see cref="BaseLib.ComInterop.Database.ComClassRegistration"/>.
    /// </summary>
    /// <param name="comClassRegistration">The <see cref="BaseLib.ComInterop.Database.ComClassRegistration"/> instance to create from, or <c>null</c> value if none.</param>
    public static ServerDescriptor? FromComClassRegistration(BaseLib.ComInterop.Database.ComClassRegistration? comClassRegistration)
    {
        // Null input gives a null result instead of an exception, so the implicit conversion of a
        // null reference also gives null.
        if (comClassRegistration is not null)
            return new ServerDescriptor(comClassRegistration);
        return null;
    }

    /// <summary>
    /// Create an instance from a GUID.
    /// </summary>
    /// <param name="clsid">The <see cref="Guid"/> to create from.</param>
    public static ServerDescriptor FromGuid(Guid clsid)
    {
        return new ServerDescriptor(clsid);
    }

    /// <summary>
    /// Create an instance from a <see cref="ServerElement"/>.
    /// </summary>
    /// <param name="serverElement">The <see cref="ServerElement"/> instance to create from, or <c>null</c> value if none.</param>
    public static ServerDescriptor? FromServerElement(ServerElement? serverElement)
    {
        // Null input gives a null result instead of an exception.
        if (serverElement is not null)
            return new ServerDescriptor(serverElement);
        return null;
    }

    /// <summary>
    /// Create an instance from a string.
    /// </summary>
    /// <param name="descriptorString">The <see cref="String"/> to create from, or <c>null</c> value if none.</param>
    public static ServerDescriptor? FromString(string? descriptorString)
    {
        // Null input gives a null result, while an empty string is still parsed by the
        // constructor.
        if (descriptorString is not null)
            return new ServerDescriptor(descriptorString);
        return null;
    }
    #endregion

    #region Implicit Conversion

    /// <summary>
    /// Create an instance from a <see cref="BaseLib.ComInterop.Database.ComClassRegistration"/>.
    /// </summary>
    /// <param name="comClassRegistration">The <see cref="BaseLib.ComInterop.Database.ComClassRegistration"/> instance to create from, or <c>null</c> value if none.</param>
    public static implicit operator ServerDescriptor?(BaseLib.ComInterop.Database.ComClassRegistration? comClassRegistration)
    {
        return FromComClassRegistration(comClassRegistration);
    }

    /// <summary>
    /// Create an instance from a GUID.
    /// </summary>
    /// <param name="clsid">The <see cref="Guid"/> to create from.</param>
    public static implicit operator ServerDescriptor(Guid clsid)
    {
        // A Guid is a value type, so this conversion always produces a descriptor.
        return FromGuid(clsid);
    }

    /// <summary>
    /// Create an instance from a <see cref="ServerElement"/>.
    /// </summary>
    /// <param name="serverElement">The <see cref="ServerElement"/> instance to create from, or <c>null</c> value if none.</param>
    public static implicit operator ServerDescriptor?(ServerElement? serverElement)
    {
        return FromServerElement(serverElement);
    }

    /// <summary>
    /// Create an instance from a string.
    /// </summary>
    /// <param name="descriptorString">The <see cref="String"/> to create from, or <c>null</c> value if none.</param>
    public static implicit operator ServerDescriptor?(string? descriptorString)
    {
        return FromString(descriptorString);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// The default value must stay equal to DefaultDescriptorString so designers and serializers
    /// treat "dcom:" as unchanged.
    /// </summary>
    [DefaultValue(DefaultDescriptorString)]
    public override string DescriptorString
    {
        get => base.DescriptorString;
        set
        {
            // Null is rejected here. The COM setter maps null to "" before calling the base.
            Always.RequiresNotNull(value);
            base.DescriptorString = value;
        }
    }

    [Description("Determines which specifications can be used with the OPC server.")]
    [DisplayName("Server Categories")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(ServerCategories))]
    public ServerCategories ServerCategories
    {
        get { return _serverCategories; }
        set
        {
            // Null is rejected. Use ServerCategories.All for an unrestricted server.
            Always.RequiresNotNull(value);
            _serverCategories = value;
        }
    }

    /// <summary>
    /// All is the default. ShouldSerializeServerCategories and ResetServerCategories rely on this
    /// value, so they must change together with it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ServerCategories _serverCategories = ServerCategories.All;


    /// <summary>
    /// Hidden from designer serialization. RefreshProperties.All makes a property grid re-read
    /// every property after an edit.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Contains {CLSID} (if given) or ProgID of the OPC server.")]
    [Editor("BriviNex.EasyOpc.Forms.Design.ServerClassEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DefaultValue("")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public new string ServerClass
    {
        get { return base.ServerClass; }
        set
        {
            Always.RequiresNotNull(value);
            base.ServerClass = value;
        }
    }

    /// <summary>
    /// Excluded from data contract and XML serialization, and from designer serialization.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Contains ProgID (if given) or {CLSID} of the OPC server.")]
    [Editor("BriviNex.EasyOpc.Forms.Design.ServerProgramEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DefaultValue("")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public new string ServerProgram
    {
        get { return base.ServerProgram; }
        set
        {
            Always.RequiresNotNull(value);
            base.ServerProgram = value;
        }
    }


    [DefaultValue(OpcTechnologies.Com)]
    [Description("Determines the OPC technology used.")]
    [DisplayName("Technology")]
    public OpcTechnologies Technology
    {
        get
        {
            // Without a scheme the technology cannot be determined.
            if (Scheme is null)
                return OpcTechnologies.Unknown;

            // The constants below are compared against the canonical form of the scheme, not the
            // raw text.
            var canonicalScheme = BaseLib.Utilities.UriUtilities.CanonicalizeScheme(Scheme);
            // For example, "opcda" and "dcom" give Com, "https" and "opc.xmlda" give Xml, and an
            // unlisted scheme such as "opc.tcp" gives Unknown.
            if (canonicalScheme is
                DefaultScheme or
                OpcAEScheme or
                BatchScheme or
                OpcDAScheme or
                OpcDXScheme or
                OpcHdaScheme)
            {
                return OpcTechnologies.Com;
            }
            // Plain HTTP and HTTPS URLs are also treated as XML-based servers.
            if (canonicalScheme is
                "http" or
                "https" or
                OpcXmlDAScheme)
            {
                return OpcTechnologies.Xml;
            }
            return OpcTechnologies.Unknown;
        }
    }

    /// <summary>
    /// Url is excluded from serialization. UrlString, with its "dcom:" default, is the serialized
    /// form.
    /// </summary>
    [Category("URI Builder")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets or sets the Uri instance for this resource descriptor.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public new Uri? Url
    {
        get
        {
            return base.Url;
        }
        set
        {
            base.Url = value;
        }
    }

    [Description("A URL string of the resource.")]
    [DefaultValue(DefaultUrlString)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public new string UrlString
    {
        get { return base.UrlString; }
        set
        {
            Always.RequiresNotNull(value);
            base.UrlString = value;
        }
    }
    #endregion

    #region Overridden Methods

    /// <summary>
    /// Only the exact same runtime type can be equal, so a derived instance with identical data
    /// compares unequal here. Same-type objects then compare base state and server categories.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((ServerDescriptor)obj);
    }


    /// <summary>
    /// ServerCategories is left out of the hash. Descriptors that differ only in categories share a
    /// hash but still compare unequal, which keeps the hash consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }


    /// <summary>
    /// Clone goes through the copy constructor, so the result gets its own ServerCategories
    /// instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Base state is written first, followed by the categories.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);
        // The key "ServerCategories" must stay in step with the deserialization constructor.
        // Renaming it breaks reading data that is already stored.
        info.AddValue("ServerCategories", ServerCategories);
    }

    #endregion

    #region ComTypes._ServerDescriptor Implementation

    /// <summary>
    /// The COM display string is whatever ToString returns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string? ComTypes._ServerDescriptor.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.DescriptorString
    {
        get => base.DescriptorString;
        // COM clients may pass null. It is mapped to "", which keeps the non-null rule that the
        // .NET setters enforce.
        set => base.DescriptorString = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.UrlString
    {
        get => UrlString;
        // UrlString, ServerClass and ServerProgram go through this class's own properties. The
        // other COM members call the base members directly.
        set => UrlString = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.ClsidString
    {
        get => base.ClsidString;
        set => base.ClsidString = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string? ComTypes._ServerDescriptor.Location
    {
        get => base.Location;
        // Null from COM becomes "", although the element-based constructor with a location rejects
        // null.
        set => base.Location = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.MachineName
    {
        get => base.MachineName;
        set => base.MachineName = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.ObjectId
    {
        get => base.ObjectId;
        set => base.ObjectId = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.ProgId
    {
        get => base.ProgId;
        set => base.ProgId = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.ServerClass
    {
        get => ServerClass;
        set => ServerClass = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ServerDescriptor.ServerProgram
    {
        get => ServerProgram;
        set => ServerProgram = value ?? "";
    }

    #endregion

    #region Implementation

    /// <summary>
    /// The scheme the base starts with, the same "dcom" used as the default elsewhere in this
    /// class.
    /// </summary>
    protected override string InitialScheme => DefaultScheme;

    protected bool Equals(ServerDescriptor other)
    {
        Always.RequiresNotNull(other);

        // Both base state and categories must match. The other descriptor must not be null.
        return base.Equals(other) && _serverCategories == other.ServerCategories;
    }

    /// <summary>
    /// Reset and ShouldSerialize methods with these names are found by name through reflection, for
    /// example by designers, so they must match the property name Url.
    /// </summary>
    protected void ResetUrl()
    {
        Url = DefaultUrl;
    }

    protected bool ShouldSerializeUrl()
    {
        // A null Url is never serialized. The strings are compared because DefaultUrl builds a
        // fresh Uri on every access.
        if (Url is null)
            return false;
        // check ToString() string
        return Url.ToString() != DefaultUrl.ToString();
    }

    /// <summary>
    /// This is a shallow copy and shares the ServerCategories instance with this object, unlike
    /// Clone, which goes through the copy constructor.
    /// </summary>
    internal ServerDescriptor MemberwiseClone
    {
        get { return (ServerDescriptor)base.MemberwiseClone(); }
    }

    private ServerDescriptor DeepClone()
    {
        return new ServerDescriptor(this);
    }

    /// <summary>
    /// Resets to the same All value the field starts with.
    /// </summary>
    private void ResetServerCategories()
    {
        ServerCategories = ServerCategories.All;
    }

    /// <summary>
    /// Only a value other than All is written out, matching the field's initial value.
    /// </summary>
    private bool ShouldSerializeServerCategories()
    {
        return ServerCategories != ServerCategories.All;
    }


    /// <summary>
    /// The COM caller receives the runtime type of the instance.
    /// </summary>
    System.Type ComTypes._ServerDescriptor.GetType()
    {
        return GetType();
    }

    #endregion
}
