/*
 * Describes one OPC server as a serializable, COM-visible value object with nine fields:
 * technology, URL string, location, CLSID, ProgID, version-independent ProgID, description, vendor
 * and server categories. Every public constructor funnels into the one that takes all nine values.
 * The COM-oriented constructor derives the URL from scheme, location, ProgID and CLSID through
 * MakeUrlString. The same fields round-trip through binary serialization (GetObjectData and the
 * private serialization constructor), XML (WriteXmlElement and ReadXmlElement) and a flat string
 * list (WriteStringList and ReadStringList), and each writer fixes the order or keys its reader
 * depends on. Equality compares the class's own fields, while hashing, ToString and the implicit
 * string conversion use only the URL string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;

namespace BriviNex.EasyOpc
{
    /// <summary>Contains information gathered about an OPC server.</summary>
    [Description("Contains information gathered about an OPC server.")]
    [Designable]
    [DisplayName("OPC Server Element")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Facet("BriviNex.EasyOpc.Forms.Implementation.ServerElementContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.ServerElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(OpcTechnologies))]
    [KnownType(typeof(ServerCategories))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("A1CE98D7-BA96-4572-9E44-BC2655161D14")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ServerElement))]
    [Serializable]
    public sealed class ServerElement : Info, _ServerElement, IStringListSerializable
    {
        /// <summary>Empty CLSID string.</summary>
        public const string DefaultClsidString = "";

        /// <summary>Empty Description string.</summary>
        public const string DefaultDescription = "";

        /// <summary>Empty Location string.</summary>
        public const string DefaultLocation = "";

        /// <summary>Empty ProgId string.</summary>
        public const string DefaultProgId = "";

        /// <summary>Default Technology.</summary>
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.None;

        /// <summary>Empty URL String.</summary>
        public const string DefaultUrlString = "";

        /// <summary>Empty URL String Unescaped.</summary>
        public const string DefaultUrlStringUnescaped = "";

        /// <summary>Empty Vendor string .</summary>
        public const string DefaultVendor = "";

        /// <summary>Empty Version-independent ProgId string .</summary>
        public const string DefaultVersionIndependentProgId = "";

        /// <summary>Empty CLSID.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly Guid DefaultClsid = Guid.Empty;

        #region Construction

        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        public ServerElement()
            : this(OpcTechnologies.None, DefaultUrlString, DefaultLocation, DefaultClsid, DefaultProgId,
                DefaultVersionIndependentProgId, DefaultDescription, DefaultVendor, DefaultServerCategories)
        {
        }


        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="location"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="progId"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="versionIndependentProgId"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="description"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="vendor"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverCategories"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="scheme"/></exception>
        public ServerElement(
            [NotNull,
            ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string location,
            Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId, [NotNull] string description,
            [NotNull] string vendor, [NotNull] ServerCategories serverCategories, [NotNull] string scheme) :
            this(OpcTechnologies.Com, MakeUrlString(Always.PassThroughNonNull(scheme, "scheme"), Always.PassThroughNonNull(location, "location"), Always.PassThroughNonNull(progId, "progId"), clsid),
                Always.PassThroughNonNull(location, "location"),
                clsid, Always.PassThroughNonNull(progId, "progId"), Always.PassThroughNonNull(versionIndependentProgId, "versionIndependentProgId"), Always.PassThroughNonNull(description, "description"),
                Always.PassThroughNonNull(vendor, "vendor"),
                Always.PassThroughNonNull(serverCategories, "serverCategories"))
        {
        }


        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="urlString"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="location"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="progId"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="versionIndependentProgId"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="description"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="vendor"/></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverCategories"/></exception>
        public ServerElement(OpcTechnologies technology, [NotNull] string urlString,
            [NotNull,
            ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string location,
            Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId,
            [NotNull] string description, [NotNull] string vendor,
            [NotNull] ServerCategories serverCategories)
        {
            // All reference arguments are checked before any field is assigned, so a null argument
            // throws without leaving a half-built instance. Technology and Clsid are value types
            // and take any value, including OpcTechnologies.None and Guid.Empty.
            Always.RequiresNotNull(urlString, "urlString");
            Always.RequiresNotNull(location, "location");
            Always.RequiresNotNull(progId, "progId");
            Always.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
            Always.RequiresNotNull(description, "description");
            Always.RequiresNotNull(vendor, "vendor");
            Always.RequiresNotNull(serverCategories, "serverCategories");

            // Technology and Clsid go through their auto-property setters. The string fields and
            // categories are written straight to their backing fields, which is sound only because
            // the checks above already ran. The serverCategories reference is stored as passed, so
            // only the copy constructor hands in a fresh ServerCategories.
            Technology = technology;
            _urlString = urlString;
            _location = location;
            Clsid = clsid;
            _progId = progId;
            _versionIndependentProgId = versionIndependentProgId;
            _description = description;
            _vendor = vendor;
            _serverCategories = serverCategories;
        }


        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverDescriptor"/></exception>
        public ServerElement([NotNull] ServerDescriptor serverDescriptor)
            : this(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").Technology,
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").UrlString, Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").Location,
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").Clsid, Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").ProgId,
                "", "", "",
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor").ServerCategories)
        {
        }

        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverElement"/></exception>
        public ServerElement([NotNull] ServerElement serverElement)
            : this(Always.PassThroughNonNull(serverElement, "serverElement").Technology,
                Always.PassThroughNonNull(serverElement, "serverElement").UrlString, Always.PassThroughNonNull(serverElement, "serverElement").Location,
                Always.PassThroughNonNull(serverElement, "serverElement").Clsid, Always.PassThroughNonNull(serverElement, "serverElement").ProgId,
                Always.PassThroughNonNull(serverElement, "serverElement").VersionIndependentProgId,
                Always.PassThroughNonNull(serverElement, "serverElement").Description, Always.PassThroughNonNull(serverElement, "serverElement").Vendor,
                new ServerCategories(Always.PassThroughNonNull(serverElement, "serverElement").ServerCategories))
        {
        }

        /// <summary>Initializes a new instance of the ServerElement class.</summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/></exception>
        private ServerElement(
            [NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(Check.PassThroughNonNull(info, "info"), context)
        {
            // SerializationInfo is looked up by name, so these reads can come in any order, but
            // each key must match the one written in GetObjectData. A null technology value is
            // cast from 0.
            Technology = (OpcTechnologies)(info.GetValue("Technology", typeof(OpcTechnologies)) ?? 0);
            // The NotNull helpers keep the non-null rule that the setters enforce, so a
            // deserialized instance satisfies ObjectInvariant just like a constructed one.
            _urlString = info.GetStringNotNull("UrlString");
            _location = info.GetStringNotNull("Location");
            Clsid = info.GetObject<Guid>("Clsid");
            _progId = info.GetStringNotNull("ProgId");
            _description = info.GetStringNotNull("Description");
            _vendor = info.GetStringNotNull("Vendor");
            // The categories object comes back as its own deserialized instance and is stored
            // without further checks.
            _serverCategories = info.GetObjectNotNull<ServerCategories>("ServerCategories");
            _versionIndependentProgId = info.GetStringNotNull("VersionIndependentProgId");
        }

        #endregion

        #region Public Static Properties

        /// <summary>Default server categories.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerCategories DefaultServerCategories
        {
            // The default categories value is used as the fallback in the default constructor, in
            // XML reading and writing, and by ShouldSerializeServerCategories and
            // ResetServerCategories.
            get { return ServerCategories.None; }
        }

        #endregion

        /// <summary>Equality operator.</summary>
        public static bool operator ==([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // A shared reference, including both operands being null, counts as equal. Exactly one
            // null operand counts as unequal. Otherwise the call binds to the private
            // Equals(ServerElement) overload, which compares every field including description and
            // vendor.
            if (ReferenceEquals(serverElement1, serverElement2))
                return true;
            if (ReferenceEquals(serverElement1, null) || ReferenceEquals(serverElement2, null))
                return false;
            return serverElement1.Equals(serverElement2);
        }


        /// <summary>Inequality operator.</summary>
        public static bool operator !=([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // This is defined as the negation of == so the two operators cannot disagree.
            return !(serverElement1 == serverElement2);
        }


        /// <summary>Conversion operator, converts the server element to a string of its UrlString property value.</summary>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator string([CanBeNull] ServerElement serverElement)
        {
            // The null check lets a null element convert to a null string instead of throwing; any
            // other element yields its stored UrlString, the same text ToString returns.
            if (serverElement is null)
                return null;
            return serverElement.UrlString;
        }


        // Builds the URL that the COM constructor stores as UrlString. The path is an optional
        // ProgID segment followed by the CLSID in braced form. For example, scheme "opcda",
        // location "host" and ProgID "Acme.OpcServer.1" give a path of "Acme.OpcServer.1/{clsid}";
        // an empty ProgID leaves only "{clsid}". The resulting string is stored once and is not
        // rebuilt if those properties change later.
        [NotNull]
        private static string MakeUrlString(
            [NotNull] string scheme,
            [NotNull,
            ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string location,
            [NotNull] string progId, Guid clsid)
        {
            var pathSegments = new List<string>();
            // The ProgID segment is skipped when empty, so servers known only by CLSID still get a
            // well-formed path with no empty segment.
            if (!String.IsNullOrEmpty(progId))
                pathSegments.Add(progId);
            // The "B" format wraps the CLSID in braces with hyphens, which is the same format
            // ClsidString uses.
            pathSegments.Add(clsid.ToString("B"));
            var path = String.Join(@"/", pathSegments);
            // A port of -1 tells UriBuilder to leave the port out, so the URL has only scheme,
            // host and path. UriBuilder may escape path characters; UrlStringUnescaped gives the
            // unescaped form.
            var urlBuilder = new UriBuilder(scheme, location, -1, path);
            return urlBuilder.ToString() ?? "";
        }

        #region "_ServerElement" Members

        /// <summary>CLSID.</summary>
        [DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
        [Description("OPC server's class identifier (CLSID).")]
        [Display(AutoGenerateField = false,
            ShortName = "CLSID")]
        [DisplayName("CLSID")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public Guid Clsid { get; set; }


        /// <summary>String representation of the CLSID.</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultClsidString)]
        [Description("Contains the CLSID string of the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false,
            ShortName = "CLSID String")]
        [DisplayName("CLSID String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public string ClsidString
        {
            // There is no separate backing field; this string is a view over Clsid. The getter
            // formats it with the braced "B" style through ToStringEmptyToEmpty.
            [DebuggerStepThrough]
            get { return Clsid.ToStringEmptyToEmpty("B"); }
            [DebuggerStepThrough]
            set
            {
                // Null is rejected here. The explicit _ServerElement setter maps null to "" before
                // calling this. Parsing goes through ParseEmptyToEmpty, so reading and writing
                // ClsidString always changes Clsid itself.
                Always.RequiresNotNull(value, "value");
                Clsid = GuidUtilities.ParseEmptyToEmpty(value);
            }
        }

        // The description is never null. The constructor, the setter and every deserializer
        // maintain this, and ObjectInvariant asserts it. It takes part in equality only when
        // Equals is asked to include it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;
        /// <summary>User readable information about the OPC server.</summary>
        [DefaultValue(DefaultDescription)]
        [Description("User readable name for the OPC server.")]
        [Display(AutoGenerateField = true, Order = 4,
            ShortName = "Description")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("Acme OPC Server")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            [DebuggerStepThrough]
            set
            {
                // Only null is refused; an empty string is accepted and is also the default.
                Always.RequiresNotNull(value, "value");
                _description = value;
            }
        }

        // The location is the computer name passed to MakeUrlString by the COM constructor.
        // Changing Location afterwards does not update UrlString, because the two are stored
        // independently.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _location;
        /// <summary>Location of the OPC server (computer name).</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultLocation)]
        [Description("The server's location.")]
        [Display(AutoGenerateField = false,
            ShortName = "Location")]
        [DisplayName("Location")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("ACOMPUTER")]
        [ValidValue("192.168.1.1")]
        [ValidValue("acomputer.acme.com")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        public string Location
        {
            [DebuggerStepThrough]
            get { return _location; }
            [DebuggerStepThrough]
            set
            {
                // Only null is rejected. Any other text, including an empty string, is stored as
                // given.
                Always.RequiresNotNull(value, "value");
                _location = value;
            }
        }

        // The ProgID is the first choice for ServerClass and an optional path segment in
        // MakeUrlString. Like Location, changing it later leaves the stored URL string untouched.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _progId;
        /// <summary>Programmatic identifier (ProgID) of the OPC server.</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultProgId)]
        [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")]
        [Display(AutoGenerateField = false,
            ShortName = "ProgID")]
        [DisplayName("ProgID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer.1")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string ProgId
        {
            [DebuggerStepThrough]
            get { return _progId; }
            [DebuggerStepThrough]
            set
            {
                // An empty ProgID is allowed. ServerClass then falls back to the
                // version-independent ProgID or the CLSID string.
                Always.RequiresNotNull(value, "value");
                _progId = value;
            }
        }

        // The version-independent ProgID is not part of the generated URL. It serves as the second
        // choice in ServerClass and takes part in equality.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _versionIndependentProgId;
        /// <summary>Version-independent programmatic identifier (VI ProgID) of the OPC server.</summary>
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue(DefaultVersionIndependentProgId)]
        [Description("Version-independent programmatic identifier of the OPC server application.")]
        [Display(AutoGenerateField = false, Order = 3,
            ShortName = "Version-independent ProgID")]
        [DisplayName("Version-independent ProgID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string VersionIndependentProgId
        {
            [DebuggerStepThrough]
            get { return _versionIndependentProgId; }
            [DebuggerStepThrough]
            set
            {
                // Only null is refused, so clearing this to "" is how a caller makes ServerClass
                // skip it.
                Always.RequiresNotNull(value, "value");
                _versionIndependentProgId = value;
            }
        }

        // The categories object is held by reference. The copy constructor wraps it in a new
        // ServerCategories so copies do not share it. ReadStringList hands this existing object to
        // FlagsObjectUtilities.Parse instead of assigning a new one, so the object held here at
        // that moment is the one that call receives.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerCategories _serverCategories;
        /// <summary>Server categories.</summary>
        [ColumnDisplay(RefinementRank = 1)]
        [Description("Information about which specifications the OPC server claims to support.")]
        [Display(AutoGenerateField = false, Order = 4,
            ShortName = "Server Categories")]
        [DisplayName("Server Categories")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(ServerCategories))]
        [ValidValues("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public ServerCategories ServerCategories
        {
            [DebuggerStepThrough]
            get { return _serverCategories; }
            [DebuggerStepThrough]
            set
            {
                // The setter stores the caller's instance as is, so the element and the caller
                // then hold the same categories object.
                Always.RequiresNotNull(value, "value");
                _serverCategories = value;
            }
        }

        /// <summary>Server class for recommended for COM Create methods.</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultClsidString)]
        [Description("A string usable for identification of the OPC server when passed to other methods.")]
        [Display(AutoGenerateField = false,
            ShortName = "Server Class")]
        [DisplayName("Server Class")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string ServerClass
        {
            // The getter picks the first non-empty identifier in a fixed order: ProgID, then
            // version-independent ProgID, then the CLSID string. For example, with ProgId "" and
            // VersionIndependentProgId "Acme.OpcServer" the result is "Acme.OpcServer". There is
            // no setter, and XmlIgnore keeps this derived value out of XML.
            [DebuggerStepThrough]
            get
            {
                // Length checks are enough here because the backing fields are never null.
                if (_progId.Length != 0)
                    return _progId;
                if (_versionIndependentProgId.Length != 0)
                    return _versionIndependentProgId;
                return ClsidString;
            }
        }

        /// <summary>Technology used.</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultTechnology)]
        [Description("Determines the OPC technology used.")]
        [Display(AutoGenerateField = false,
            ShortName = "Technology")]
        [DisplayName("Technology")]
        [PropertyBehavior(true)]
        [ValidValue(OpcTechnologies.Com)]
        [ValidValue(OpcTechnologies.Xml)]
        public OpcTechnologies Technology { get; set; }

        /// <summary>URL.</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [CanBeNull]
        [Description("A URL of the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false, ShortName = "URL")]
        [DisplayName("URL")]
        [PropertyBehavior(false)]
        public Uri Url
        {
            // No Uri is cached. Each read builds one from _urlString through
            // UriUtilities.SafeCreate, so Url always reflects the current UrlString.
            [DebuggerStepThrough]
            get { return UriUtilities.SafeCreate(_urlString); }
            [DebuggerStepThrough]
            set
            {
                // A null Uri is ignored rather than rejected, so the previous string stays.
                // Otherwise OriginalString stores the text the Uri was created from, not a
                // re-formatted version.
                if (value != null)
                    _urlString = value.OriginalString;
            }
        }

        // The URL string is the single source for Url, UrlStringUnescaped, GetHashCode, ToString,
        // DisplayString and the implicit string conversion. It is never null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _urlString;
        /// <summary>URL String (Escaped).</summary>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the server.")]
        [Display(AutoGenerateField = false, Order = 1,
            ShortName = "URL String")]
        [DisplayName("URL String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("http://acme.com/opcserver")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string UrlString
        {
            [DebuggerStepThrough]
            get { return _urlString; }
            [DebuggerStepThrough]
            set
            {
                // An empty string is allowed; it equals DefaultUrlString, which makes
                // ShouldSerializeUrl return false.
                Always.RequiresNotNull(value, "value");
                _urlString = value;
            }
        }

        /// <summary>URL String (Unescaped).</summary>
        [DefaultValue(DefaultUrlStringUnescaped)]
        [Description("An unescaped URL string of the server.")]
        [Display(AutoGenerateField = true, Order = 2,
            ShortName = "URL String Unescaped")]
        [DisplayName("URL String Unescaped")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValue("http://acme.com/opcserver")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string UrlStringUnescaped { [DebuggerStepThrough] get { return Uri.UnescapeDataString(UrlString); } }

        // The vendor takes part in equality only when Equals is asked to include it, so internal
        // callers can match servers regardless of vendor text.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendor;
        /// <summary>Vendor.</summary>
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue(DefaultVendor)]
        [Description("Vendor name.")]
        [Display(AutoGenerateField = false, Order = 6,
            ShortName = "Vendor")]
        [DisplayName("Vendor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Vendor
        {
            [DebuggerStepThrough]
            get { return _vendor; }
            [DebuggerStepThrough]
            set
            {
                // Only null is rejected; an empty vendor is the default value.
                Always.RequiresNotNull(value, "value");
                _vendor = value;
            }
        }

        #endregion

        /// <summary>Determines if the specified object is equal to this instance of the class ServerElement.</summary>
        public override bool Equals(object obj)
        {
            // An exact runtime-type match is required; because the class is sealed, this accepts
            // only ServerElement instances. Null or any other type gives false before the cast.
            if (obj is null ||
                GetType() != obj.GetType())
                return false;
            var other = (ServerElement) obj;
            // The cast argument binds to the private overload, which compares all fields including
            // description and vendor.
            return Equals(other);
        }


        /// <summary>Returns a hash code for this instance.</summary>
        public override int GetHashCode()
        {
            // Only the URL string feeds the hash. This stays consistent with Equals, since equal
            // elements have equal URL strings; elements that differ only in other fields share a
            // hash code.
            return UrlString.GetHashCode();
        }


        /// <summary>String representation of the ServerElement object.</summary>
        [NotNull]
        public override string ToString()
        {
            // Returning the URL string makes ToString, DisplayString and the implicit string
            // conversion all yield the same text.
            return UrlString;
        }

        /// <summary>Clones the object.</summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which creates a new ServerCategories.
            // Strings are immutable, so sharing them is harmless.
            return DeepClone();
        }


        /// <summary>Gets information needed for serialization.</summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // The base class writes its data first, then the nine named values are added. Their
            // keys must match the names read back in the private serialization constructor.
            Always.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("Technology", Technology);
            info.AddValue("UrlString", _urlString);
            info.AddValue("Location", _location);
            info.AddValue("Clsid", Clsid);
            info.AddValue("ProgId", _progId);
            info.AddValue("Description", _description);
            info.AddValue("Vendor", _vendor);
            info.AddValue("ServerCategories", _serverCategories);
            info.AddValue("VersionIndependentProgId", _versionIndependentProgId);
        }

        /// <summary>Initializes this instance from a string list.</summary>
        /// <remarks>Contract of simple string lists: empty list becomes null; null strings are not permitted as items.</remarks>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/></exception>
        /// <exception cref="ArgumentNullException">An item is null.</exception>
        /// <exception cref="InvalidOperationException">The string list does not contain data for a serialized object of this type.</exception>
        public void ReadStringList([NotNull] IList<string> stringList)
        {
            // The values are read in the exact order WriteStringList adds them: URL, technology,
            // CLSID, ProgID, version-independent ProgID, categories, description, vendor.
            // Reordering either method without the other shifts every later value into the wrong
            // field.
            Always.RequiresAllNotNull(stringList, "stringList");
            _urlString = stringList.DeserializeNotNull();
            // The technology is parsed from the enum name that WriteStringList produced with
            // Technology.ToString().
            Technology = EnumUtilities.Parse<OpcTechnologies>(stringList.DeserializeNotNull());
            // The CLSID goes through the ClsidString setter, so it is parsed by the same rules as
            // a CLSID string assigned by a caller.
            ClsidString = stringList.DeserializeNotNull();
            _progId = stringList.DeserializeNotNull();
            _versionIndependentProgId = stringList.DeserializeNotNull();
            // Categories text is parsed into the existing _serverCategories object; no new
            // instance is assigned here.
            FlagsObjectUtilities.Parse(stringList.DeserializeNotNull(), _serverCategories);
            _description = stringList.DeserializeNotNull();
            _vendor = stringList.DeserializeNotNull();
        }


        /// <summary>Serializes the content of this instance to a string list.</summary>
        /// <remarks>Contract of simple string lists: empty list becomes null; null strings are not permitted as items.</remarks>
        /// <exception cref="ArgumentNullException"><paramref name="stringList"/></exception>
        /// <exception cref="ArgumentNullException">Added string is null.</exception>
        public void WriteStringList([NotNull] IList<string> stringList, bool isLast)
        {
            // Exactly eight strings are added per element, in the order ReadStringList consumes
            // them. None may be null, which holds because every stored string field is kept
            // non-null.
            Always.RequiresAllNotNull(stringList, "stringList");
            stringList.Add(UrlString);
            // The enum's name is written as text, and ReadStringList parses it back with
            // EnumUtilities.Parse.
            stringList.Add(Technology.ToString());
            stringList.Add(ClsidString);
            stringList.Add(_progId);
            stringList.Add(_versionIndependentProgId);
            // The whole categories object is flattened into one string so it occupies a single
            // list slot.
            stringList.Add(FlagsObjectUtilities.Format(_serverCategories));
            stringList.Add(_description);
            stringList.Add(_vendor);
        }

        #region _ServerElement Members

        // The COM display string is just ToString, so COM clients see the URL string.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.DisplayString
        {
            [DebuggerStepThrough,
            NotNull]
            get { return ToString(); }
        }


        // The explicit interface method exposes the runtime type to COM callers through
        // base.GetType().
        Type _ServerElement.GetType()
        {
            return base.GetType();
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.ClsidString
        {
            [DebuggerStepThrough,
            NotNull]
            get { return ClsidString; }
            // COM setters convert null to "" before calling the public setters. A COM client
            // passing null therefore clears the value instead of getting an ArgumentNullException.
            [DebuggerStepThrough]
            set { ClsidString = value ?? ""; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Description
        {
            [DebuggerStepThrough,
            NotNull]
            get { return Description; }
            // The same null-to-empty mapping applies here, so the description's non-null rule
            // holds for COM callers too.
            [DebuggerStepThrough]
            set { Description = value ?? ""; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Location
        {
            [DebuggerStepThrough,
            NotNull]
            get { return Location; }
            // Null from COM becomes an empty location rather than an exception.
            [DebuggerStepThrough]
            set { Location = value ?? ""; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.ProgId
        {
            [DebuggerStepThrough,
            NotNull]
            get { return ProgId; }
            // Null from COM becomes an empty ProgID, which makes ServerClass fall back to the next
            // identifier.
            [DebuggerStepThrough]
            set { ProgId = value ?? ""; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.UrlString
        {
            [DebuggerStepThrough,
            NotNull]
            get { return UrlString; }
            // Null from COM becomes an empty URL string. Url then gets whatever SafeCreate returns
            // for "".
            [DebuggerStepThrough]
            set { UrlString = value ?? ""; }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Vendor
        {
            [DebuggerStepThrough,
            NotNull]
            get { return Vendor; }
            // Null from COM becomes an empty vendor.
            [DebuggerStepThrough]
            set { Vendor = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.VersionIndependentProgId
        {
            [DebuggerStepThrough,
            NotNull]
            get { return VersionIndependentProgId; }
            // Null from COM becomes an empty version-independent ProgID.
            [DebuggerStepThrough]
            set { VersionIndependentProgId = value ?? ""; }
        }

        #endregion

        /// <summary>XmlReader-Based Deserialization.</summary>
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base content is read first, then the nine elements in the same order
            // WriteXmlElement writes them, since the reader moves forward through the elements.
            // Each read passes the same default the writer uses for that element, keeping the pair
            // symmetric.
            base.ReadXmlElement(reader);
            Technology = reader.ReadElementContentAsEnumWithDefault<OpcTechnologies>("Technology", XmlNs, OpcTechnologies.None);
            _urlString = reader.ReadElementContentAsStringWithDefault("UrlString", XmlNs, DefaultUrlString);
            _location = reader.ReadElementContentAsStringWithDefault("Location", XmlNs, DefaultLocation);
            Clsid = reader.ReadElementContentAsGuidWithDefault("Clsid", XmlNs, DefaultClsid);
            _progId = reader.ReadElementContentAsStringWithDefault("ProgId", XmlNs, DefaultProgId);
            _description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            _vendor = reader.ReadElementContentAsStringWithDefault("Vendor", XmlNs, DefaultVendor);
            // Categories are deserialized as a nested object, with the default categories as the
            // fallback.
            _serverCategories = reader.DeserializeWithDefault<ServerCategories>("ServerCategories", XmlNs, DefaultServerCategories);
            _versionIndependentProgId = reader.ReadElementContentAsStringWithDefault("VersionIndependentProgId", XmlNs, DefaultVersionIndependentProgId);
        }

        /// <summary>XmlWriter-Based Serialization.</summary>
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // The base content is written first, then the nine elements in a fixed order that
            // ReadXmlElement relies on. Each write passes the field's default alongside its
            // current value.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("Technology", XmlNs, Technology, OpcTechnologies.None);
            writer.WriteElementStringWithDefault("UrlString", XmlNs, _urlString, DefaultUrlString);
            writer.WriteElementStringWithDefault("Location", XmlNs, _location, DefaultLocation);
            writer.WriteElementStringAsGuidWithDefault("Clsid", XmlNs, Clsid, DefaultClsid);
            writer.WriteElementStringWithDefault("ProgId", XmlNs, _progId, DefaultProgId);
            writer.WriteElementStringWithDefault("Description", XmlNs, _description, DefaultDescription);
            writer.WriteElementStringWithDefault("Vendor", XmlNs, _vendor, DefaultVendor);
            // Categories are serialized as a nested object rather than as flattened text.
            writer.SerializeWithDefault<ServerCategories>("ServerCategories", XmlNs, _serverCategories, DefaultServerCategories);
            writer.WriteElementStringWithDefault("VersionIndependentProgId", XmlNs, _versionIndependentProgId, DefaultVersionIndependentProgId);
        }

        #region Private Instance Methods

        // Seven fields always take part. Description and vendor count only when their flags are
        // true. For example, with includeDescription false and descriptions "A" and "B", the
        // clause is !(false && true), which is true, so the difference is ignored. Categories are
        // compared with ServerCategories' own == operator.
        internal bool Equals([NotNull] ServerElement other,
            bool includeDescription, bool includeVendor)
        {
            return other.Technology == Technology &&
                   other._urlString == _urlString &&
                   other._location == _location &&
                   other.Clsid == Clsid &&
                   other._progId == _progId &&
                   other._versionIndependentProgId == _versionIndependentProgId &&
                   !(includeDescription && other._description != _description) &&
                   !(includeVendor && other._vendor != _vendor) &&
                   other._serverCategories == _serverCategories;
        }


        // The namespace for every element read or written in ReadXmlElement and WriteXmlElement
        // comes from ObjectUtilities.DataContractStaticNamespace(this) and is looked up on each
        // access.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [DebuggerStepThrough]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }


        // The copy constructor is the only cloning path, and it makes a new ServerCategories so
        // the clone does not share it.
        [NotNull]
        private ServerElement DeepClone()
        {
            return new ServerElement(this);
        }


        // Full equality uses both flags set to true. This overload serves the == operator and
        // Equals(object).
        private bool Equals([NotNull] ServerElement other)
        {
            return Equals(other, true, true);
        }


        // The seven reference fields are asserted non-null, matching the NotNull rule the
        // constructors and setters keep. Debug.Assert runs only in builds that define DEBUG.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_description != null);
            Debug.Assert(_location != null);
            Debug.Assert(_progId != null);
            Debug.Assert(_serverCategories != null);
            Debug.Assert(_urlString != null);
            Debug.Assert(_vendor != null);
            Debug.Assert(_versionIndependentProgId != null);
        }


        // Following the ShouldSerialize naming pattern used by component-model designers,
        // categories are persisted only when they differ from DefaultServerCategories.
        private bool ShouldSerializeServerCategories()
        {
            return _serverCategories != DefaultServerCategories;
        }

        // Url is persisted only when the underlying URL string is non-empty, since Url is derived
        // from _urlString.
        private bool ShouldSerializeUrl()
        {
            return _urlString != DefaultUrlString;
        }


        // This restores the default categories by writing the field directly, so the setter's null
        // check is not involved.
        private void ResetServerCategories()
        {
            _serverCategories = DefaultServerCategories;
        }

        // Resetting Url clears the underlying string to "", which also resets UrlString and
        // UrlStringUnescaped.
        private void ResetUrl()
        {
            _urlString = DefaultUrlString;
        }

        #endregion
    }
}
