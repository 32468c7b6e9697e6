using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.ValueDomains;
using ValueDomainAttribute = BriviNex.BaseLib.Annotations.ValueDomainAttribute;
namespace BriviNex.EasyOpc;
/// <summary>
/// Contains information necessary to identify and connect to an OPC server, such as the server&apos;s ProgID.
/// </summary>
/// <preliminary/>
/// <example>
/// <code>
/// ServerDescriptor serverDescriptor = new ServerDescriptor
///     {ServerClass = "Software.OPCServer", MachineName = "SERVER1"};
/// </code>
/// </example>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_ServerDescriptor))]
[ComVisible(true)]
[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
[BaseLib.Annotations.Designable]
[DisplayName("OPC Server Descriptor")]
[Guid("A3764B1C-E3A6-4046-A3EE-892F3D54B746")]
[Editor("BriviNex.EasyOpc.Forms.Design.ServerDescriptorEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Instances(typeof(ServerDescriptor))]
[TypeConverter(typeof(ServerDescriptorConverter))]
[BaseLib.Annotations.MembersFrom(typeof(_ObjectDescriptor))]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public partial class ServerDescriptor : ObjectDescriptor, _ServerDescriptor
{
    /// <summary>
    /// Gets or sets the Uri instance for this resource descriptor.
    /// </summary>
    /// <value>
    /// The Uri instance for this resource descriptor. If the value of the <see cref="UrlString"/> property is
    /// the empty string, then this property is <c>null</c>.
    /// </value>
    [CanBeNull]
    [Category("URI Builder")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets or sets the Uri instance for this resource descriptor.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [IgnoreDataMember]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [BaseLib.Annotations.ThrowsNothing]
    [XmlIgnore]
    public new Uri? Url
    {
        get => base.Url;
        set => base.Url = value;
    }

    #region Default value constants

    /// <summary>
    /// The default descriptor string.
    /// </summary>
    public const string DefaultDescriptorString = "dcom:";

    /// <summary>
    /// The default scheme name.
    /// </summary>
    public const string DefaultScheme = "dcom";

    /// <summary>
    /// The default URL string.
    /// </summary>
    public const string DefaultUrlString = "dcom:";

    /// <summary>
    /// The default OPC technology.
    /// </summary>
    public const OpcTechnologies DefaultTechnology = OpcTechnologies.Com;

    /// <summary>
    /// All OPC technologies that OPC Alarms and Events servers are offered with (only COM).
    /// </summary>
    public const OpcTechnologies AllAlarmAndEventsTechnologies = OpcTechnologies.Com;

    #endregion

    #region Public constructors

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// using default field values (no connection to a server).
    /// </summary>
    [BaseLib.Annotations.ThrowsNothing]
    public ServerDescriptor() : this("", "") { }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the <see cref="ComClassRegistration"/> instance.
    /// </summary>
    /// <param name="comClassRegistration">Specifies the server.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="comClassRegistration"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] ComClassRegistration comClassRegistration)
        : this("", Always.PassThroughNonNull(comClassRegistration, nameof(comClassRegistration)))
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the machine name together with the <see cref="ComClassRegistration"/> instance.
    /// </summary>
    /// <param name="machineName">Specifies the server's remote machine.</param>
    /// <param name="comClassRegistration">Specifies the server.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="machineName"/> is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="comClassRegistration"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] ComClassRegistration comClassRegistration)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(comClassRegistration, nameof(comClassRegistration)).ObjectId)
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the machine name together with the CLSID.
    /// </summary>
    /// <param name="machineName">Specifies the server's remote machine.</param>
    /// <param name="clsid">Specifies the server.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="machineName"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, Guid clsid)
        : this(Always.PassThroughNonNull(machineName, nameof(machineName)), clsid.ToString("B"))
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the machine name together with the server's object id.
    /// </summary>
    /// <param name="machineName">Specifies the server's remote machine.</param>
    /// <param name="objectId">Specifies the server's {CLSID} or the ProgID.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="machineName"/> is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="objectId"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string objectId)
        : base(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(objectId, nameof(objectId)))
    {
        // The base constructor does not set the scheme here, so the default scheme is applied
        // afterwards. All the machine-name constructors reach this one, so they all start out as
        // "dcom".
        Scheme = DefaultScheme;
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the CLSID.
    /// </summary>
    /// <param name="clsid">Specifies the server.</param>
    [BaseLib.Annotations.ThrowsNothing]
    public ServerDescriptor(Guid clsid) : this("", clsid) { }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// with the specified descriptor string.
    /// </summary>
    /// <param name="descriptorString">String that serves as the descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="descriptorString"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(ServerDescriptorStringValueDomain))] string descriptorString)
        : base(Always.PassThroughNonNull(descriptorString, nameof(descriptorString)))
    {
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// with the specified string and the security settings.
    /// </summary>
    /// <param name="descriptorString">String that serves as the descriptor.</param>
    /// <param name="networkSecurity">Security settings.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="descriptorString"/> is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="networkSecurity"/> is <c>null</c>.</para>
    /// </exception>
    [CLSCompliant(false)]
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(ServerDescriptorStringValueDomain))] string descriptorString,
        [NotNull] NetworkSecurity networkSecurity)
        : base(Always.PassThroughNonNull(descriptorString, nameof(descriptorString)), Always.PassThroughNonNull(networkSecurity, nameof(networkSecurity)))
    {
    }

    #endregion

    #region Public constructors, additional

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the server's <see cref="ServerElement"/> instance and the location.
    /// </summary>
    /// <param name="location">Specifies the local or the remote location of the server.</param>
    /// <param name="serverElement">Specifies the server.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverElement"/> is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="location"/> is <c>null</c>.</para>
    /// </exception>
    /// <remarks>
    /// <para>
    /// When using this constructor, <see cref="BaseLib.EndpointDescriptor.DefaultNetworkSecurity"/> will be passed as the component security settings.
    /// </para>
    /// </remarks>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string location, [NotNull] ServerElement serverElement)
        : this(Always.PassThroughNonNull(serverElement, nameof(serverElement)))
    {
        // The delegated constructor has already run by now, so a null location is caught only
        // after the element's own location and categories were applied; the assignment below then
        // replaces the element's location with the given one.
        Always.RequiresNotNull(location, nameof(location));
        // The server class is checked after the delegated constructor has used the element's URL
        // string, so a failure here throws from a partly built instance that is then discarded.
        Always.Requires(serverElement.ServerClass is not null, nameof(serverElement) + "." + nameof(serverElement.ServerClass));
        Location = location;
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// with data copied from the <paramref name="serverDescriptor"/> parameter.
    /// </summary>
    /// <param name="serverDescriptor">Source of the data being copied.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] ServerDescriptor serverDescriptor) : base(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)))
    {
        // The categories are copied into a new instance rather than shared, so a change made
        // through one descriptor's categories cannot show up in the copy; Clone relies on this
        // constructor for its deep copy.
        _serverCategories = new ServerCategories(serverDescriptor.ServerCategories);
    }

    #endregion

    #region Public constructors, comprising existing OPC configuration database objects

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the server's <see cref="ServerElement"/> instance.
    /// </summary>
    /// <param name="serverElement">Specifies the server.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverElement"/> is <c>null</c>.</para>
    /// </exception>
    /// <remarks>
    /// <para>
    /// When using this constructor, <see cref="BaseLib.EndpointDescriptor.DefaultNetworkSecurity"/> will be passed as the component security settings.
    /// </para>
    /// </remarks>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] ServerElement serverElement)
        : this(Always.PassThroughNonNull(serverElement, nameof(serverElement)), BaseLib.EndpointDescriptor.DefaultNetworkSecurity)
    {
        // When the element carries its own default categories, the shared default instance is used
        // instead of a copy, so ShouldSerializeServerCategories and the XML writer can still see
        // the value as the default and leave it out.
        _serverCategories = serverElement.ServerCategories == ServerElement.DefaultServerCategories ? DefaultServerCategories : new ServerCategories(serverElement.ServerCategories);
    }

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the server's <see cref="ServerElement"/> instance and the component security settings.
    /// </summary>
    /// <param name="serverElement">Specifies the server.</param>
    /// <param name="networkSecurity">Security settings.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverElement"/> is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><paramref name="networkSecurity"/> is <c>null</c>.</para>
    /// </exception>
    [CLSCompliant(false)]
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public ServerDescriptor([NotNull] ServerElement serverElement, [NotNull] NetworkSecurity networkSecurity)
        : this(Always.PassThroughNonNull(serverElement, nameof(serverElement)).UrlString, Always.PassThroughNonNull(networkSecurity, nameof(networkSecurity)))
    {
        // The location is applied after the URL string, so the element's location wins over any
        // location carried in that string.
        Location = serverElement.Location;
        // Here the categories are always copied, even when they equal the default; the
        // one-argument constructor that delegates here then replaces this value with the shared
        // default when it matches.
        _serverCategories = new ServerCategories(serverElement.ServerCategories);
    }

    #endregion

    #region Protected constructors for serialization

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// given the serialization information.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context information.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="SerializationException">
    /// <para>The SerializationInfo is incomplete.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BaseLib.Annotations.Throws(typeof(SerializationException))]
    protected ServerDescriptor([NotNull] SerializationInfo info, StreamingContext context) : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The binary form must contain a "ServerCategories" entry; GetObjectNotNull is expected to
        // throw when it is absent or null, so data without it cannot be read back. The name must
        // match the one written in GetObjectData.
        _serverCategories = info.GetObjectNotNull<ServerCategories>("ServerCategories");
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the default URL that the <see cref="ServerDescriptor"/> class would assign to the <see cref="ResourceDescriptor.Url"/> property.
    /// </summary>
    /// <value>
    /// The default URL that the <see cref="ServerDescriptor"/> class would assign to the <see cref="ResourceDescriptor.Url"/> property.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static Uri DefaultUrl
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => new("dcom:");
    }

    /// <summary>
    /// Gets the default server categories.
    /// </summary>
    /// <value>
    /// The default server categories.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [BaseLib.Annotations.ThrowsNothing]
    public static ServerCategories DefaultServerCategories => ServerCategories.All;

    /// <summary>
    /// Returns the <see cref="ServerDescriptor"/> instance that represents a <c>null</c> reference.
    /// </summary>
    /// <value>
    /// The <see cref="ServerDescriptor"/> instance that represents a <c>null</c> reference.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ServerDescriptor Null
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => new();
    }

    #endregion

    #region Public overloadable operators

    /// <summary>
    /// Returns a value indicating whether the two specified <see cref="ServerDescriptor"/> instances are the same.
    /// </summary>
    /// <param name="left">One instance to compare.</param>
    /// <param name="right">The other instance to compare.</param>
    /// <returns>
    /// <para><c>true</c> when the specified <see cref="ServerDescriptor"/> instances are the same.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> when the <paramref name="left"/> parameter is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> when the <paramref name="right"/> parameter is <c>null</c>.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> when the specified <see cref="ServerDescriptor"/> instances differ.</para>
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    public static bool operator ==([CanBeNull] ServerDescriptor? left, [CanBeNull] ServerDescriptor? right)
    {
        // Reference equality comes first, so two nulls compare equal and never reach Equals.
        if (ReferenceEquals(left, right)) { return true; }
        if (left is null || right is null) { return false; }
        return left.Equals(right);
    }

    /// <summary>
    /// Returns a value indicating whether the two specified <see cref="ServerDescriptor"/> instances are different.
    /// </summary>
    /// <param name="left">One instance to compare.</param>
    /// <param name="right">The other instance to compare.</param>
    /// <returns>
    /// <para><c>true</c> when the specified <see cref="ServerDescriptor"/> instances differ.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> when the specified <see cref="ServerDescriptor"/> instances are the same.</para>
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]

    public static bool operator !=([CanBeNull] ServerDescriptor? left, [CanBeNull] ServerDescriptor? right)
    {
        // This is defined through == so the two operators cannot disagree, including on nulls.
        return !(left == right);
    }

    #endregion

    #region Public user-defined conversion operators

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified <see cref="ComClassRegistration"/> instance.
    /// </summary>
    /// <param name="comClassRegistration">A <see cref="ComClassRegistration"/> instance to be converted.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified <see cref="ComClassRegistration"/> instance.
    /// </returns>
    /// <remarks>
    /// <para>
    /// That is, you can use C# cast syntax to convert a <see cref="ComClassRegistration"/> instance to a <see cref="ServerDescriptor"/> instance.
    /// </para>
    /// </remarks>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    [BaseLib.Annotations.ThrowsNothing]
    public static implicit operator ServerDescriptor?([CanBeNull] ComClassRegistration? comClassRegistration)
    {
        return FromComClassRegistration(comClassRegistration);
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class
    /// given the CLSID.
    /// </summary>
    /// <param name="clsid">Specifies the server.</param>
    /// <remarks>
    /// <para>
    /// That is, you can use C# cast syntax to convert a CLSID value to a <see cref="ServerDescriptor"/> instance.
    /// </para>
    /// </remarks>
    [NotNull]
    [BaseLib.Annotations.ThrowsNothing]
    public static implicit operator ServerDescriptor(Guid clsid)
    {
        return FromGuid(clsid);
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified <see cref="ServerElement"/> instance.
    /// </summary>
    /// <param name="serverElement">A <see cref="ServerElement"/> instance to be converted.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified <see cref="ServerElement"/> instance.
    /// </returns>
    /// <remarks>
    /// <para>
    /// That is, you can use C# cast syntax to convert a <see cref="ServerElement"/> instance to a <see cref="ServerDescriptor"/> instance.
    /// </para>
    /// </remarks>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    [BaseLib.Annotations.ThrowsNothing]
    public static implicit operator ServerDescriptor?([CanBeNull] ServerElement? serverElement)
    {
        return FromServerElement(serverElement);
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified descriptor string.
    /// </summary>
    /// <param name="descriptorString">String that serves as the descriptor.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified descriptor string.
    /// </returns>
    /// <remarks>
    /// <para>
    /// That is, you can use C# cast syntax to convert a string to a <see cref="ServerDescriptor"/> instance.
    /// </para>
    /// </remarks>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    [BaseLib.Annotations.ThrowsNothing]
    public static implicit operator ServerDescriptor?([CanBeNull] [ValueDomain(typeof(ServerDescriptorStringValueDomain))] string? descriptorString)
    {
        return FromString(descriptorString);
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified <see cref="ComClassRegistration"/> instance.
    /// </summary>
    /// <param name="comClassRegistration">A <see cref="ComClassRegistration"/> instance to be converted.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified <see cref="ComClassRegistration"/> instance.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [BaseLib.Annotations.ThrowsNothing]
    public static ServerDescriptor? FromComClassRegistration([CanBeNull] ComClassRegistration? comClassRegistration)
    {
        if (comClassRegistration != null)
        {
            // This constructor puts an empty machine name together with the registration's object
            // id, so the server is taken as local.
            return new ServerDescriptor(comClassRegistration);
        }
        return null;
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class
    /// given the CLSID.
    /// </summary>
    /// <param name="clsid">Specifies the server.</param>
    [BaseLib.Annotations.ThrowsNothing]
    [NotNull]
    public static ServerDescriptor FromGuid(Guid clsid)
    {
        return new ServerDescriptor(clsid);
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified <see cref="ServerElement"/> instance.
    /// </summary>
    /// <param name="serverElement">A <see cref="ServerElement"/> instance to be converted.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified <see cref="ServerElement"/> instance.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [BaseLib.Annotations.ThrowsNothing]
    public static ServerDescriptor? FromServerElement([CanBeNull] ServerElement? serverElement)
    {
        if (serverElement != null)
        {
            // The default network security is applied, and default categories are kept as the
            // shared default instance.
            return new ServerDescriptor(serverElement);
        }
        return null;
    }

    /// <summary>
    /// Gets a new instance of the <see cref="ServerDescriptor"/> class from the specified descriptor string.
    /// </summary>
    /// <param name="descriptorString">String that serves as the descriptor.</param>
    /// <returns>
    /// A new instance of the <see cref="ServerDescriptor"/> class for the specified descriptor string.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [BaseLib.Annotations.ThrowsNothing]
    public static ServerDescriptor? FromString([CanBeNull] [ValueDomain(typeof(ServerDescriptorStringValueDomain))] string? descriptorString)
    {
        if (descriptorString != null)
        {
            // The string is parsed by the base; a malformed string can throw there, even though
            // this method is marked as throwing nothing.
            return new ServerDescriptor(descriptorString);
        }
        return null;
    }

    #endregion

    #region Public overridden properties

    /// <summary>
    /// Gets or sets the descriptor string.
    /// </summary>
    /// <value>
    /// The descriptor string that has this instance as its object descriptor.
    /// </value>
    [DefaultValue(DefaultDescriptorString)]
    [ValueDomain(typeof(ServerDescriptorStringValueDomain))]
    public override string DescriptorString
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => base.DescriptorString;
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected here; COM callers reach this setter with "" in place of null.
            Always.RequiresNotNull(value, nameof(value));
            base.DescriptorString = value;
        }
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the scheme name.
    /// </summary>
    /// <value>
    /// The name of the scheme.
    /// </value>
    [Category("URI Builder")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("The scheme name of the URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Scheme")]
    [IgnoreDataMember]
    [InvalidValue(" ", typeof(ArgumentException))]
    [InvalidValue(" http", typeof(ArgumentException))]
    [InvalidValue("!http", typeof(ArgumentException))]
    [InvalidValue("+http", typeof(ArgumentException))]
    [InvalidValue("-http", typeof(ArgumentException))]
    [InvalidValue(".http", typeof(ArgumentException))]
    [InvalidValue("/http", typeof(ArgumentException))]
    [InvalidValue("1http", typeof(ArgumentException))]
    [InvalidValue(";http", typeof(ArgumentException))]
    [InvalidValue("@http", typeof(ArgumentException))]
    [InvalidValue("http!ftp", typeof(ArgumentException))]
    [InvalidValue("http&ftp", typeof(ArgumentException))]
    [InvalidValue("http/ftp", typeof(ArgumentException))]
    [InvalidValue("http;ftp", typeof(ArgumentException))]
    [InvalidValue("http@ftp", typeof(ArgumentException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(false)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValue("")]
    [ValidValue("FTP")]
    [ValidValue("http")]
    [ValidValue("unknown")]
    [ValidValue("void")]
    [ValidValue("xx11++..--")]
    [ValueDomain(typeof(ServerSchemeValueDomain))]
    [XmlIgnore]
    public new string Scheme
    {
        [Pure]
        [BaseLib.Annotations.ThrowsNothing]
        get => base.Scheme;
        [BaseLib.Annotations.Throws(typeof(ArgumentException))]
        set => base.Scheme = value;
    }

    /// <summary>
    /// Gets or sets the server categories.
    /// </summary>
    /// <value>
    /// The server categories.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// <para>The value being set is <c>null</c>.</para>
    /// </exception>
    [Description("Determines which specifications can be used with the OPC server.")]
    [DisplayName("Server Categories")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [ValidValues(typeof(ServerCategories))]
    [ValidValues("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public ServerCategories ServerCategories
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => _serverCategories;
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected so the invariant that _serverCategories is never null holds. The
            // given instance is stored as it is, not copied, so later changes made by the caller
            // show through.
            Always.RequiresNotNull(value, nameof(value));
            _serverCategories = value;
        }
    }

    /// <summary>
    /// Gets or sets the server class.
    /// </summary>
    /// <value>
    /// The server's ProgID or {CLSID} string.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// <para>The value being set is <c>null</c>.</para>
    /// </exception>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue("")]
    [Description("Contains {CLSID} (if given) or ProgID of the OPC server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Editor("BriviNex.EasyOpc.Forms.Design.ServerClassEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public string ServerClass
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => base.ServerClass;
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            base.ServerClass = value;
        }
    }

    /// <summary>
    /// Gets or sets the server program.
    /// </summary>
    /// <value>
    /// The server's ProgID (if given) or {CLSID} string.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// <para>The value being set is <c>null</c>.</para>
    /// </exception>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue("")]
    [Description("Contains ProgID (if given) or {CLSID} of the OPC server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Editor("BriviNex.EasyOpc.Forms.Design.ServerProgramEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [IgnoreDataMember]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public string ServerProgram
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => base.ServerProgram;
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            base.ServerProgram = value;
        }
    }

    /// <summary>
    /// Gets the OPC technology used.
    /// </summary>
    /// <value>
    /// The technology used to connect to the OPC server.
    /// </value>
    /// <remarks>
    /// <para>
    /// This property shows which OPC technology should be used for connection. It is derived from the
    /// <see cref="Scheme"/> property.
    /// </para>
    /// </remarks>
    /// <seealso cref="OpcTechnologies"/>
    [DefaultValue(DefaultTechnology)]
    [Description("Determines the OPC technology used.")]
    [DisplayName("Technology")]
    public OpcTechnologies Technology
    {
        [BaseLib.Annotations.ThrowsNothing]
        get
        {
            // A null scheme yields Unknown rather than passing null on to the canonicalizer.
            if (Scheme is null) { return OpcTechnologies.Unknown; }
            // The scheme is brought into canonical form once, and every comparison below uses that
            // result, so casing and similar variants map to the same technology.
            var specific = UriUtilities.CanonicalizeScheme(Scheme);

            // All COM-based schemes, including the default "dcom", map to Com. With the default
            // scheme, Technology therefore equals DefaultTechnology, which the DefaultValue
            // attribute depends on.
            if (UriUtilities.SchemesEqual(specific, DefaultScheme) ||
                UriUtilities.SchemesEqual(specific, "opcae") ||
                UriUtilities.SchemesEqual(specific, "opcbatch") ||
                UriUtilities.SchemesEqual(specific, "opcda") ||
                UriUtilities.SchemesEqual(specific, "opcdx") ||
                UriUtilities.SchemesEqual(specific, "opchda"))
            {
                return OpcTechnologies.Com;
            }

            // Plain web schemes count as XML technology, so any http or https address is treated
            // as an XML server.
            if (UriUtilities.SchemesEqual(specific, "http") ||
                UriUtilities.SchemesEqual(specific, "https") ||
                UriUtilities.SchemesEqual(specific, "opc.xmlda"))
            {
                return OpcTechnologies.Xml;
            }

            // Every scheme not listed here, such as "ftp", yields Unknown.
            return OpcTechnologies.Unknown;
        }
    }

    /// <summary>
    /// Gets or sets a URL string of the resource.
    /// </summary>
    /// <value>
    /// The <see cref="BriviNex.BaseLib.ResourceDescriptor"/> string of the resource.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// <para>The value being set is <c>null</c>.</para>
    /// </exception>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(DefaultUrlString)]
    [Description("A URL string of the resource.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public new string UrlString
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => base.UrlString;
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected here; an empty string is allowed and leaves Url null.
            Always.RequiresNotNull(value, nameof(value));
            base.UrlString = value;
        }
    }

    #endregion

    #region Public methods overriding Object

    /// <summary>
    /// Determines whether the specified Object instance is
    /// considered equal to this instance.
    /// </summary>
    /// <param name="obj">Instance to compare to this instance.</param>
    /// <returns>
    /// <para><c>true</c> if objects are the same instance or
    /// the <paramref name="obj"/> parameter is a
    /// value type with the same value as this instance.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> if the <paramref name="obj"/> parameter is
    /// not the same type as this instance or it is a value type with a value
    /// not be the same as this instance, or if it is a reference type other
    /// than the same reference instance.</para>
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    public override bool Equals(object? obj)
    {
        // Only an exact runtime type match can be equal, so a subclass instance never equals a
        // plain ServerDescriptor even with the same data.
        if (obj is null) { return false; }
        if (ReferenceEquals(this, obj)) { return true; }
        if (obj.GetType() != GetType()) { return false; }
        return Equals((ServerDescriptor)obj);
    }

    /// <summary>
    /// Generates a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance.
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    #endregion

    #region Public methods implementing ICloneable

    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> that is a deep copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new <see cref="ServerDescriptor"/> that is a deep copy of this instance.
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Public methods overriding ObjectDescriptor

    /// <summary>
    /// When overridden in a derived class, populates a <see cref="SerializationInfo"/> instance to serialize the <see cref="ObjectDescriptor"/> object graph.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context information.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="SerializationException">
    /// <para>The SerializationInfo is incomplete.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BaseLib.Annotations.Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);

        // The entry name must stay "ServerCategories", the name the serialization constructor
        // reads back.
        info.AddValue("ServerCategories", ServerCategories);
    }

    #endregion

    #region Private interface _ServerDescriptor implementation for COM binding

    /// <summary>
    /// Same as the ToString() method, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.DisplayString => ToString();

    /// <summary>
    /// Same as the base class AliasName property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ServerDescriptor.AliasName
    {
        get => base.AliasName;
        // COM may pass null; it is stored as "" so the base never sees null.
        set => base.AliasName = value ?? "";
    }

    /// <summary>
    /// Same as the base class DescriptorString property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.DescriptorString
    {
        get => DescriptorString;
        // Null from COM becomes "" here, where the public setter would throw
        // ArgumentNullException, so COM callers get the empty descriptor string instead of an
        // exception.
        set => DescriptorString = value ?? "";
    }

    /// <summary>
    /// Same as the ServerClass property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.ServerClass
    {
        get => ServerClass;
        // Null is turned into "" to avoid the ArgumentNullException the public setter throws on
        // null.
        set => ServerClass = value ?? "";
    }

    /// <summary>
    /// Same as the ServerProgram property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.ServerProgram
    {
        get => ServerProgram;
        // Null is turned into "" to avoid the ArgumentNullException the public setter throws on
        // null.
        set => ServerProgram = value ?? "";
    }

    /// <summary>
    /// Same as the base class UrlString property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.UrlString
    {
        get => UrlString;
        // Null is turned into "" to avoid the ArgumentNullException the public setter throws on
        // null.
        set => UrlString = value ?? "";
    }

    /// <summary>
    /// Same as the base class ClsidString property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.ClsidString
    {
        get => ClsidString;
        set => ClsidString = value ?? "";
    }

    /// <summary>
    /// Same as the base class Location property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.Location
    {
        get => Location;
        set => Location = value ?? "";
    }

    /// <summary>
    /// Same as the base class MachineName property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.MachineName
    {
        get => MachineName;
        set => MachineName = value ?? "";
    }

    /// <summary>
    /// Same as the base class ObjectId property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.ObjectId
    {
        get => ObjectId;
        set => ObjectId = value ?? "";
    }

    /// <summary>
    /// Same as the base class ProgId property, accessible from the _ServerDescriptor interface for the COM binding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BaseLib.Annotations.ThrowsNothing]
    string _ServerDescriptor.ProgId
    {
        // Null is returned as "" so that COM clients always receive a string.
        get => ProgId ?? "";
        // COM clients cannot pass a null string, so an empty string from COM stands for "no
        // ProgID" and becomes null; the getter turns null back into "". A ProgID that really is
        // empty cannot be set this way.
        set => ProgId = value == "" ? null : value;
    }

    /// <summary>
    /// Required by the COM interface.
    /// </summary>
    System.Type _ServerDescriptor.GetType()
    {
        // The call goes explicitly to the base so the COM-facing GetType returns the runtime type,
        // without recursing into this interface method.
        return base.GetType();
    }

    #endregion

    #region Protected properties

    /// <summary>
    /// Gets the initial scheme.
    /// </summary>
    /// <value>
    /// The initial scheme.
    /// </value>
    [BaseLib.Annotations.ThrowsNothing]
    protected override string InitialScheme => DefaultScheme;

    #endregion

    #region Protected methods

    /// <summary>
    /// Indicates whether the specified <see cref="ServerDescriptor"/> instance is
    /// considered equal to this instance.
    /// </summary>
    /// <param name="other">Instance to compare to this instance.</param>
    /// <returns>
    /// <para><c>true</c> when this instance and the <paramref name="other"/> instance are equal.</para>
    /// <para>- or -</para>
    /// <para><c>false</c> when the <paramref name="other"/> instance does not have the same value as this instance.</para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="other"/> is <c>null</c>.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] ServerDescriptor other)
    {
        // This calls the base Equals overload for the shared fields, then compares the categories
        // with their own == operator.
        Always.RequiresNotNull(other, nameof(other));
        // Equality is the base-class equality plus the categories; GetHashCode uses only the base
        // hash, so two descriptors that differ only in categories are unequal yet share a hash
        // code, which keeps the hash contract intact.
        return base.Equals(other) && _serverCategories == other.ServerCategories;
    }

    /// <summary>
    /// Reads the XML element that is designated to store the instance.
    /// </summary>
    /// <param name="reader">
    /// <see cref="XmlReader"/> positioned on the respective element now.
    /// </param>
    /// <exception cref="ArgumentException">
    /// <para>XML could not be parsed.</para>
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="reader"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// <para>Reading the <paramref name="reader"/> did not move forward.</para>
    /// </exception>
    /// <exception cref="XmlException">
    /// <para>XML namespace prefix for reading the specified element is of an unexpected type.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentException))]
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
    [BaseLib.Annotations.Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // The base content is read first, to match the order WriteXmlElement uses.
        base.ReadXmlElement(reader);

        // A missing element falls back to the default categories, which matches the writer below,
        // since that writer leaves the element out when the value equals the default.
        ServerCategories = reader.DeserializeWithDefault("ServerCategories", XmlNs, DefaultServerCategories);
    }

    /// <summary>
    /// Writes the XML element.
    /// </summary>
    /// <param name="writer">
    /// <see cref="XmlWriter"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="writer"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// <para>The underlying document object does not match the current state of the node being
    /// written.</para>
    /// </exception>
    [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        // The base element content is written before the categories, and ReadXmlElement reads them
        // back in the same order, so the two methods must keep the same sequence.
        base.WriteXmlElement(writer);

        // The element is written only when the value differs from the default; the reader then
        // restores the default when it is absent, so both sides must use the same default.
        writer.SerializeWithDefault("ServerCategories", XmlNs, ServerCategories, DefaultServerCategories);
    }

    #endregion

    #region Protected methods, for restoring default values

    /// <summary>
    /// Resets the URL to its default values.
    /// </summary>
    [BaseLib.Annotations.ThrowsNothing]
    protected void ResetUrl()
    {
        // The Url setter replaces the whole URL, so any machine name or class held in it is lost
        // as well.
        Url = DefaultUrl;
    }

    /// <summary>
    /// Determines whether the <see cref="Url"/> property should be serialized.
    /// </summary>
    /// <returns>
    /// <c>true</c> when the property value should be serialized;
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    protected bool ShouldSerializeUrl()
    {
        // A null Url means the URL string is empty; that is not serialized.
        if (Url is null) { return false; }
        // The comparison is on string forms because Uri equality would treat differences, such as
        // in fragments, differently from what is written out.
        return Url.ToString() != DefaultUrl.ToString();
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    /// <remarks>
    /// <para>
    /// Unlike the Clone() method which is part of the ICloneable interface, this method is not virtual.
    /// </para>
    /// </remarks>
    [NotNull]
    [BaseLib.Annotations.ThrowsNothing]
    internal new ServerDescriptor MemberwiseClone()
    {
        // This is a shallow copy: the result shares the same ServerCategories instance with this
        // one, unlike Clone, which goes through the copy constructor.
        return (ServerDescriptor)base.MemberwiseClone();
    }

    #endregion

    #region Private properties

    /// <summary>
    /// Gets the XML namespace prefix to be used for serialization of this class.
    /// </summary>
    /// <value>
    /// The XML namespace prefix to be used for serialization of the class for representation of this instance.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [BaseLib.Annotations.ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace(this);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> that is a deep copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull]
    [BaseLib.Annotations.ThrowsNothing]
    private ServerDescriptor DeepClone()
    {
        // The copy constructor is what makes this deep, because it rebuilds ServerCategories
        // instead of sharing it.
        return new ServerDescriptor(this);
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [BaseLib.Annotations.ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Every constructor and the setter must keep this field non-null; Equals, serialization
        // and the copy constructor read it without checking.
        Debug.Assert(_serverCategories is not null);
    }

    #endregion

    #region Private methods, for restoring default values

    /// <summary>
    /// Resets the <see cref="Scheme" /> property value to its default.
    /// </summary>
    [BaseLib.Annotations.ThrowsNothing]
    private void ResetScheme()
    {
        // InitialScheme is DefaultScheme here, so a reset always restores "dcom".
        Scheme = InitialScheme;
    }

    /// <summary>
    /// Determines whether the <see cref="Scheme" /> property should be serialized.
    /// </summary>
    /// <returns>
    /// <c>true</c> when the property value should be serialized;
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    private bool ShouldSerializeScheme()
    {
        // This uses plain string comparison, so "DCOM" counts as differing from "dcom" and gets
        // serialized, even though Technology treats the two the same.
        return Scheme != InitialScheme;
    }

    /// <summary>
    /// Resets the <see cref="ServerCategories" /> property value to its default.
    /// </summary>
    [BaseLib.Annotations.ThrowsNothing]
    private void ResetServerCategories()
    {
        ServerCategories = DefaultServerCategories;
    }

    /// <summary>
    /// Determines whether the <see cref="ServerCategories" /> property should be serialized.
    /// </summary>
    /// <returns>
    /// <c>true</c> when the property value should be serialized;
    /// </returns>
    [BaseLib.Annotations.ThrowsNothing]
    private bool ShouldSerializeServerCategories()
    {
        // This relies on ServerCategories equality; because the default is shared by reference, an
        // unchanged default always compares equal.
        return ServerCategories != DefaultServerCategories;
    }

    #endregion

    #region Embedded declarations

    /// <summary>
    /// The field starts at the default so that constructors which do not set it, such as the string
    /// constructors, still satisfy the non-null invariant.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ServerCategories _serverCategories = DefaultServerCategories;

    #endregion
}
