namespace BriviNex.EasyOpc
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.Resources;
using System.Xml.Serialization;

#endregion


/// <summary>
/// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
/// </summary>
[Designable]
[TypeConverter(typeof(ServerDescriptorConverter))]
[Editor("BriviNex.EasyOpc.Design.ServerDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[InstancesAttribute("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(ServerDescriptor))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_ServerDescriptor))]
[Guid("A3764B1C-E3A6-4046-A3EE-892F3D54B746")]
[ComVisible(true)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._ObjectDescriptor))]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
    Justification = "Calling virtual methods should not be a problem.")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
    Justification = "BriviNex.EasyOpc.ServerDescriptor has the minimal, legal interface.")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID",
    Justification = "ProgID is allowed, because it is the actual term used in documentation.")]
public class ServerDescriptor : ObjectDescriptor, _ServerDescriptor
{
    #region Public constant fields

    /// <summary>
    /// URI scheme considered to be the default URI scheme (<c>opcda</c>).
    /// </summary>
    public const string DefaultScheme = OpcDAScheme;

    /// <summary>
    /// URI of the default server (<c>opcda:</c>).
    /// </summary>
    public const string DefaultUrlString = "opcda:";

    /// <summary>
    /// OPC AE URI scheme.
    /// </summary>
    public const string OpcAEScheme = "opcae";

    /// <summary>
    /// OPC Batch URI scheme.
    /// </summary>
    public const string OpcBatchScheme = "batch";

    /// <summary>
    /// OPC DA URI scheme.
    /// </summary>
    public const string OpcDAScheme = "opcda";

    /// <summary>
    /// OPC HDA URI scheme.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hda",
        Justification = "Typo is intentional, to be consistent with the existing definitions.")]
    public const string OpcHdaScheme = "opchda";

    /// <summary>
    /// OPC DX URI scheme.
    /// </summary>
    public const string OpcDXScheme = "opcdx";

    /// <summary>
    /// OPC XML-DA URI scheme.
    /// </summary>
    public const string OpcXmlDAScheme = "opc.xmlda";

    /// <summary>
    /// Default value of the <see cref="Technology"/> property.
    /// </summary>
    public const OpcTechnologies DefaultTechnology = OpcTechnologies.Com;

    #endregion


    #region Constructors

    /// <overloads>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <remarks>
    /// Properties <see cref="UrlString"/> and <see cref="ServerClass"/> are empty,
    /// and <see cref="Technology"/> property is <see cref="OpcTechnologies.Com"/>.
    /// </remarks>
    public ServerDescriptor()
        : this("", "")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// using an instance of the <see cref="ComClassRegistration"/> class
    /// to initialize the <see cref="UrlString"/> and <see cref="ServerClass"/> properties.
    /// </summary>
    /// <param name="comClassRegistration">COM class registration object to use.</param>
    public ServerDescriptor([NotNull] ComClassRegistration comClassRegistration)
        : this("", comClassRegistration)
    {
        // This check runs after the chained constructor has already used the argument. It
        // documents the contract rather than guarding the chained call.
        ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// using an instance of the <see cref="ComClassRegistration"/> class
    /// to initialize the <see cref="UrlString"/> and <see cref="ServerClass"/> properties.
    /// </summary>
    /// <param name="machineName">Name of the computer to connect to.</param>
    /// <param name="comClassRegistration">COM class registration object to use.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Nothing done to 'comClassRegistration', so no need to test.")]
    public ServerDescriptor([NotNull] string machineName, [NotNull] ComClassRegistration comClassRegistration)
        : this(machineName, comClassRegistration.ObjectId)
    {
        // A constructor initializer runs before this body. comClassRegistration.ObjectId is
        // therefore read before these checks, and a null registration fails in the initializer
        // first.
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <param name="machineName">
    /// Name of the computer. It can be an empty string ("", <c>""</c>) to refer to the default server.
    /// </param>
    /// <param name="clsid">CLSID of the server object.</param>
    public ServerDescriptor([NotNull] string machineName, Guid clsid)
        : this(machineName, clsid.ToString("B"))
    {
        ContractUtils.RequiresNotNull(machineName, "machineName");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <remarks>The <see cref="Technology"/> property is initialized to <see cref="OpcTechnologies.Com"/>.<br/><br/></remarks>
    /// <param name="machineName">
    /// Name of the computer. It can be an empty string ("", <c>""</c>) to refer to the default server.
    /// </param>
    /// <param name="objectId">
    /// ProgID or CLSID (<c>{B3A76E16-05A8-11D5-A317-0010DC2EEAD6}</c>) of the server object.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification="Calling virtual methods should not be a problem.")]
    public ServerDescriptor([NotNull] string machineName, [NotNull] string objectId)
        : base(machineName, objectId)
    {
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(objectId, "objectId");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <param name="clsid">CLSID of the server object.</param>
    public ServerDescriptor(Guid clsid)
        : this("", clsid)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <remarks>The <see cref="Technology"/> property is initialized to <see cref="OpcTechnologies.Com"/>.</remarks>
    /// <param name="descriptorString">Resource descriptor string.</param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
        Justification = "Type name 'string' is appropriate here.")]
    public ServerDescriptor([NotNull] string descriptorString)
        : base(descriptorString)
    {
        ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class.
    /// </summary>
    /// <remarks>The <see cref="Technology"/> property is initialized to <see cref="OpcTechnologies.Com"/>.</remarks>
    /// <param name="descriptorString">String representation of the descriptor.</param>
    /// <param name="networkSecurity">Network security used to access the endpoint.</param>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
        Justification = "Type name 'string' is appropriate here.")]
    public ServerDescriptor([NotNull] string descriptorString, [NotNull] NetworkSecurity networkSecurity)
        : base(descriptorString, networkSecurity)
    {
        ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
        ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// using an instance of the <see cref="ServerElement"/> class
    /// to initialize the <see cref="UrlString"/>, <see cref="Location"/> and <see cref="ServerClass"/> properties.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Nothing done to 'serverElement', so no need to test.")]
    public ServerDescriptor([NotNull] string location, [NotNull] ServerElement serverElement)
        : this(serverElement)
    {
        // The location argument is validated here, but the chained constructor builds the
        // descriptor only from serverElement.
        ContractUtils.RequiresNotNull(location, "location");
        ContractUtils.RequiresNotNull(serverElement, "serverElement");
        Contract.Requires(serverElement.ServerClass != null);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// as a copy of the specified server descriptor.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor to copy.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Nothing done to 'serverDescriptor', so no need to test.")]
    public ServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        : base(serverDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// using specified server element of the unified configuration file.
    /// </summary>
    /// <remarks>The <see cref="Technology"/> property is initialized to <see cref="OpcTechnologies.Com"/>.</remarks>
    public ServerDescriptor([NotNull] ServerElement serverElement)
        : this(serverElement, DefaultNetworkSecurity)
    {
        ContractUtils.RequiresNotNull(serverElement, "serverElement");
        // Each condition is written as "null or ...", so a null element is reported by the
        // not-null check above rather than by a NullReferenceException inside the condition.
        Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.UrlString != null));
        Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.Location != null));
        Contract.Requires((serverElement == null) || (serverElement.ServerClass != null));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerDescriptor"/> class
    /// using specified server element of the unified configuration file.
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Nothing done to 'serverElement', so no need to test.")]
    public ServerDescriptor([NotNull] ServerElement serverElement, [NotNull] NetworkSecurity networkSecurity)
        : this(serverElement.UrlString, networkSecurity)
    {
        // serverElement.UrlString is read in the initializer before these checks run, so a null
        // element fails there first.
        ContractUtils.RequiresNotNull(serverElement, "serverElement");
        ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
        Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.UrlString != null));
        Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.Location != null));
        Contract.Requires((serverElement == null) || (serverElement.ServerClass != null));
    }

    #endregion


    #region Protected constructors

    /// <summary>
    /// Initializes an instance of the <see cref="ServerDescriptor"/> class
    /// using serialization information.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "Calling virtual methods should not be a problem.")]
    protected ServerDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    #endregion


    #region Public class properties

    /// <summary>
    /// Default value of the <code>Uri</code> property.
    /// </summary>
    [NotNull]
    public static Uri DefaultUri
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Uri>();
            // Builds a new Uri on every read, so callers can never share or change one common
            // default instance.
            Uri result = new Uri(DefaultUrlString);
            return result;
        }
    }

    /// <summary>
    /// Value of the <see cref="ServerDescriptor"/> that represents a null reference.
    /// </summary>
    [NotNull]
    public static ServerDescriptor Null
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            // Each read returns a fresh empty descriptor. Because equality is by value, it
            // compares equal to any other empty descriptor.
            ServerDescriptor result = new ServerDescriptor();
            return result;
        }
    }

    #endregion


    #region Public operators

    /// <summary>
    /// Indicates whether the value of the left-hand parameter is considered "equal" to the right one.
    /// </summary>
    /// <param name="left">Left parameter.</param>
    /// <param name="right">Right parameter.</param>
    /// <returns>
    /// <b>true</b> if the value of the current object is considered "equal" to the specified object.
    /// </returns>
    public static bool operator ==([CanBeNull] ServerDescriptor left, [CanBeNull] ServerDescriptor right)
    {
        // Do comparisons in which both are <c>null</c>, or both are the same reference.
        if (ReferenceEquals(left, right))
            return true;

        // One of them is <c>null</c>, but not both.
        if (((object)left == null) || ((object)right == null))
            return false;

        // Now that both are not <c>null</c>, fall into Equals()-like comparison.
        return left.Equals(right);
    }


    /// <summary>
    /// Indicates whether the value of the left-hand parameter is considered "not equal" to the right one.
    /// </summary>
    /// <param name="left">First parameter.</param>
    /// <param name="right">Second parameter.</param>
    /// <returns>
    /// <b>true</b> if the value of the current object is considered "not equal" to the specified object.
    /// </returns>
    public static bool operator !=([CanBeNull] ServerDescriptor left, [CanBeNull] ServerDescriptor right)
    {
        // Defined through == so that the two operators always agree.
        return !(left == right);
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from <see cref="ComClassRegistration"/> object.
    /// </summary>
    /// <param name="comClassRegistration">COM class registration object.</param>
    /// <returns>
    /// A new <see cref="ServerDescriptor"/> instance,
    /// or <b>null</b> if <b>null</b> was passed in <paramref name="comClassRegistration"/>.
    /// </returns>
    [CanBeNull]
    public static implicit operator ServerDescriptor([CanBeNull] ComClassRegistration comClassRegistration)
    {
        // Converting a null registration gives null rather than throwing, matching
        // FromComClassRegistration.
        return FromComClassRegistration(comClassRegistration);
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified CLSID.
    /// </summary>
    /// <param name="clsid">CLSID of the server object.</param>
    /// <returns>
    /// A new <see cref="ServerDescriptor"/> instance.
    /// </returns>
    [NotNull]
    public static implicit operator ServerDescriptor(Guid clsid)
    {
        ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
        ServerDescriptor result = new ServerDescriptor(clsid);
        return result;
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified instance of the <see cref="ServerElement"/> class.
    /// </summary>
    /// <param name="serverElement"><see cref="ServerElement"/> instance obtained from the configuration file.</param>
    /// <returns><see cref="ServerDescriptor"/> instance.</returns>
    [CanBeNull]
    public static implicit operator ServerDescriptor([CanBeNull] ServerElement serverElement)
    {
        return FromServerElement(serverElement);
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified descriptor string.
    /// </summary>
    /// <param name="descriptorString">String containing a resource descriptor.</param>
    /// <returns>A new <see cref="ServerDescriptor"/> instance, or <b>null</b>
    /// if <b>null</b> was passed in <paramref name="descriptorString"/>.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
        Justification = "Type name 'string' is appropriate here.")]
    public static implicit operator ServerDescriptor([CanBeNull] string descriptorString)
    {
        // Converting a null string gives null rather than throwing. Any other string, even an
        // empty one, yields a descriptor.
        return FromString(descriptorString);
    }

    #endregion


    #region Public class methods

    /// <summary>
    /// A new <see cref="ServerDescriptor"/> instance from <see cref="ComClassRegistration"/> object.
    /// </summary>
    /// <param name="comClassRegistration">COM class registration object.</param>
    /// <returns>
    /// A new <see cref="ServerDescriptor"/> instance,
    /// or <b>null</b> if <b>null</b> was passed in <paramref name="comClassRegistration"/>.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
        Justification="We really do want to use an instance of a COM-visible class as a parameter - in order to avoid ambiguity.")]
    public static ServerDescriptor FromComClassRegistration([CanBeNull] ComClassRegistration comClassRegistration)
    {
        // A null argument maps to a null descriptor, so the implicit conversion passes null
        // through.
        if (comClassRegistration == null)
            return null;

        return new ServerDescriptor(comClassRegistration);
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified CLSID.
    /// </summary>
    /// <param name="clsid">CLSID of the server object.</param>
    /// <returns>
    /// A new <see cref="ServerDescriptor"/> instance.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
        Justification="We really do want to use an instance of a COM-visible class as a parameter - in order to avoid ambiguity.")]
    public static ServerDescriptor FromGuid(Guid clsid)
    {
        ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
        ServerDescriptor result = new ServerDescriptor(clsid);
        return result;
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified instance of the <see cref="ServerElement"/> class.
    /// </summary>
    /// <param name="serverElement"><see cref="ServerElement"/> instance obtained from the configuration file.</param>
    /// <returns><see cref="ServerDescriptor"/> instance.</returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
        Justification="We really do want to use an instance of a COM-visible class as a parameter - in order to avoid ambiguity.")]
    public static ServerDescriptor FromServerElement([CanBeNull] ServerElement serverElement)
    {
        // A null element maps to a null descriptor, matching the implicit conversion from
        // ServerElement.
        if (serverElement == null)
            return null;

        return new ServerDescriptor(serverElement);
    }


    /// <summary>
    /// Creates a new <see cref="ServerDescriptor"/> instance from the specified descriptor string.
    /// </summary>
    /// <param name="descriptorString">String containing a resource descriptor.</param>
    /// <returns>A new <see cref="ServerDescriptor"/> instance, or <b>null</b>
    /// if <b>null</b> was passed in <paramref name="descriptorString"/>.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
        Justification = "Type name 'string' is appropriate here.")]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
        Justification="We really do want to use an instance of a COM-visible class as a parameter - in order to avoid ambiguity.")]
    public static ServerDescriptor FromString([CanBeNull] string descriptorString)
    {
        // Only null is mapped to null. An empty string still builds a descriptor.
        if (descriptorString == null)
            return null;

        return new ServerDescriptor(descriptorString);
    }

    #endregion


    #region Public properties

    /// <summary>
    /// Contains ProgID or {CLSID} of the OPC server.
    /// </summary>
    [DefaultValue("")]
    [Description("Contains ProgID or {CLSID} of the OPC server.")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID",
        Justification = "ProgID is allowed, because it is the actual term used in documentation.")]
    [Editor("BriviNex.EasyOpc.Design.ServerClassEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public string ServerClass
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // ServerClass is another name for the base ObjectId, so setting either one changes
            // both.
            return base.ObjectId;
        }
        set
        {
            // A null value throws ArgumentNullException. COM callers go through the interface
            // setter, which turns null into "".
            ContractUtils.RequiresNotNull(value, "value");
            base.ObjectId = value;
        }
    }


    /// <summary>
    /// Determines the OPC technology used.
    /// </summary>
    [DefaultValue(ServerDescriptor.DefaultTechnology)]
    [Description("Determines the OPC technology used.")]
    public OpcTechnologies Technology
    {
        get
        {
            // ReSharper disable PossibleNullReferenceException
            if (Scheme == null)
                return OpcTechnologies.Unknown;

            // The comparisons below are exact string equality, so they only see the scheme in its
            // canonical form.
            string canonicalizedScheme = UriUtilities.CanonicalizeScheme(Scheme);

            // Matches the canonical scheme against the COM-based schemes: plain DCOM plus the OPC
            // AE, Batch, DA, DX and HDA constants. A new scheme constant must also be added to
            // this list or the one below, or Technology reports Unknown for it.
            if ((canonicalizedScheme == "dcom") || (canonicalizedScheme == OpcAEScheme) || (canonicalizedScheme == OpcBatchScheme) ||
                (canonicalizedScheme == OpcDAScheme) || (canonicalizedScheme == OpcDXScheme) || (canonicalizedScheme == OpcHdaScheme))
            {
                return OpcTechnologies.Com;
            }

            // Both http and https, as well as the XML-DA scheme, mean the XML web-service
            // technology.
            if ((canonicalizedScheme == "http") || (canonicalizedScheme == "https") || (canonicalizedScheme == OpcXmlDAScheme))
            {
                return OpcTechnologies.Xml;
            }

            return OpcTechnologies.Unknown;
            // ReSharper restore PossibleNullReferenceException
        }
    }


    /// <summary>
    /// Gets or sets the <see cref="Uri"/> instance for this resource descriptor.
    /// </summary>
    [CanBeNull]
    [Description("Gets or sets the Uri instance for this resource descriptor.")]
    [Category("URI Builder")]
    [RefreshProperties(RefreshProperties.All)]
    [IgnoreDataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute",
        Justification = "We're not targeting Silverlight 2.0, so we don't need precisely that version of .NET Framework")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
        Justification = "We don't want the XML designer to try create an instance of URI from text.")]
    [XmlIgnore]
    public new Uri Uri
    {
        get { return base.Uri; }
        set { base.Uri = value; }
    }


    /// <summary>
    /// Gets or sets a URL string of the resource.
    /// </summary>
    [DefaultValue(DefaultUrlString)]
    [Description("A URL string of the resource.")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
        Justification="One would need to create new Uri instance all the time.")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#",
        Justification = "The code contract can not be verified at compile time.")]
    public string UrlString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // UrlString is an alias for the base UriString, so it is the same value that Equals
            // compares.
            return UriString;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            UriString = value;
        }
    }

    #endregion


    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">Object to compare with the current object.</param>
    /// <returns>
    /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // The same reference is trivially equal, which skips the type check and the string
        // comparison.
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact runtime type, so a subclass instance never equals a plain
        // ServerDescriptor with the same URI. This keeps Equals symmetric across the hierarchy.
        if (obj.GetType() != GetType())
            return false;

        // The cast cannot fail here, because the runtime types match. The protected overload then
        // compares the URI strings.
        return Equals((ServerDescriptor)obj);
    }


    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // The hash comes from the base class, while Equals compares UriString. Keeping them
        // consistent relies on the base hash.
        return base.GetHashCode();
    }

    #endregion


    #region IDeepClonable members

    /// <summary>
    /// Creates a new object that is a deep copy of the current instance.
    /// </summary>
    /// <returns>New object.</returns>
    public override object Clone()
    {
        // Clone is routed through the private copier so that a ServerDescriptor is returned.
        return DeepClone();
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the current object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">Context of the serialization.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0",
        Justification="Requirement enforced by the Contract.")]
#pragma warning disable 0108
    [SecurityCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0",
        Justification = "We want to make the mutating dependence explicit in the code.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1",
        Justification = "We want to make the mutating dependence explicit in the code.")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
        Justification = "We don't want the contract to be verified at compile time.")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
#pragma warning restore 0108
    {
        NoContract.RequiresNotNull(info, "info");
        // All state lives in the base class, so serialization just delegates. The protected
        // constructor restores it through the base class.
        base.GetObjectData(info, context);
    }

    #endregion


    #region Implementation of _ServerDescriptor

    string _ServerDescriptor.DisplayString
    {
        // COM clients cannot call ToString directly, so this exposes it as a property.
        get { return ToString(); }
    }

    string _ServerDescriptor.UrlString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return UrlString;
        }
        // COM clients such as scripts may pass a null string. It is turned into "" so the not-null
        // contracts of the class properties still hold. The same applies to the setters below.
        set { UrlString = value ?? ""; }
    }

    string _ServerDescriptor.ClsidString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ClsidString;
        }
        set { ClsidString = value ?? ""; }
    }

    string _ServerDescriptor.Location
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return Location;
        }
        set { Location = value ?? ""; }
    }

    string _ServerDescriptor.MachineName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return MachineName;
        }
        set { MachineName = value ?? ""; }
    }

    string _ServerDescriptor.ObjectId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ObjectId;
        }
        set { ObjectId = value ?? ""; }
    }

    string _ServerDescriptor.ProgId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ProgId;
        }
        set { ProgId = value ?? ""; }
    }

    string _ServerDescriptor.ServerClass
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ServerClass;
        }
        set { ServerClass = value ?? ""; }
    }

    Type _ServerDescriptor.GetType()
    {
        // Exposes the runtime type to COM clients through the default interface.
        return base.GetType();
    }

    #endregion


    #region Protected properties

    /// <summary>
    /// Gets the initial scheme.
    /// </summary>
    protected override string InitialScheme
    {
        // New descriptors start with the OPC DA scheme, which makes Technology default to Com.
        get { return DefaultScheme; }
    }

    #endregion


    #region Protected methods

    /// <summary>
    /// Indicates whether value of the current instance is considered equal to another instance.
    /// </summary>
    /// <param name="other">Reference to the instance to compare with.</param>
    /// <returns><b>true</b> if the values are equal, or <b>false</b> otherwise.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
        Justification="Accepting general 'object' type would not provide additional value in method overloading.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "It is not a public method; Equals(object) is.")]
    protected bool Equals([NotNull] ServerDescriptor other)
    {
        // Only reached from Equals(object) after the null and type checks. Other callers must pass
        // a non-null descriptor.
        ContractUtils.RequiresNotNull(other, "other");
        // Value equality rests only on the URI string. Two descriptors with the same UriString are
        // equal, whatever members the base class keeps apart from it.
        return UriString.Equals(other.UriString);
    }


    /// <summary>
    /// Resets the <see cref="Uri"/> property to its default value.
    /// </summary>
    protected new void ResetUri()
    {
        // Hides the base reset so that the designer's "Reset" restores "opcda:", the default for
        // this class.
        Uri = DefaultUri;
    }


    /// <summary>
    /// Determines whether the <see cref="Uri"/> property should be serialized.
    /// </summary>
    /// <returns><b>true</b> if the property should be persisted; otherwise, <b>false</b>.</returns>
    protected new bool ShouldSerializeUri()
    {
        if (Uri == null)
            return false;

        // Compares the string forms, so a Uri that prints the same as DefaultUri ("opcda:") is not
        // persisted. A null Uri is also not persisted.
        return (Uri.ToString() != DefaultUri.ToString());
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>New object.</returns>
    [NotNull]
    ServerDescriptor DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
        // MemberwiseClone keeps the runtime type, so the cast is valid for subclasses too.
        ServerDescriptor result = (ServerDescriptor)MemberwiseClone();
        return result;
    }

    #endregion
}

}
