using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information gathered about an OPC server. The information may come
    /// from a number of sources, such as configuration, registry or user interface.
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_ServerElement))]
    [ComVisible(true)]
    [BriviNex.BaseLib.Facets.Facet("BriviNex.EasyOpc.Forms.ServerElementContent, BriviNex.EasyOpcClassicForms, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent),
        "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Guid("A1CE98D7-BA96-4572-9E44-BC2655161D14")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.ServerElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information gathered about an OPC server.")]
    [Designable]
    [KnownType(typeof(OpcTechnologies))]
    [KnownType(typeof(ServerCategories))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class ServerElement : Info, _ServerElement, ICloneable
    {
        #region Default Value Declarations

        /// <summary>
        /// Default value of the <see cref="ClsidString" /> property.
        /// </summary>
        public const string DefaultClsidString = "";

        /// <summary>
        /// Default value of the <see cref="Description" /> property.
        /// </summary>
        public const string DefaultDescription = "";

        /// <summary>
        /// Default value of the <see cref="Location" /> property.
        /// </summary>
        public const string DefaultLocation = "";

        /// <summary>
        /// Default value of the <see cref="ProgId" /> property.
        /// </summary>
        public const string DefaultProgId = "";

        /// <summary>
        /// Default value of the <c>Technology</c> property.
        /// </summary>
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.None;

        /// <summary>
        /// Default value of the <see cref="UrlString" /> property.
        /// </summary>
        public const string DefaultUrlString = "";

        /// <summary>
        /// Default value of the <see cref="Vendor" /> property.
        /// </summary>
        public const string DefaultVendor = "";

        /// <summary>
        /// Default value of the <see cref="VersionIndependentProgId" /> property.
        /// </summary>
        public const string DefaultVersionIndependentProgId = "";

        /// <summary>
        /// Default value of the <see cref="Clsid" /> property.
        /// </summary>
        public static readonly Guid DefaultClsid = Guid.Empty;

        #endregion

        #region Serializable Field Declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _clsidString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _location;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _progId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private ServerCategories _serverCategories;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _urlString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _vendor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _versionIndependentProgId;

        #endregion


        //--------------------------------
        // Constructors and Destructors
        //--------------------------------

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement" /> structure.
        /// </summary>
        public ServerElement()
            : this(OpcTechnologies.None, DefaultUrlString, DefaultLocation, DefaultClsid, DefaultClsidString,
                DefaultProgId, DefaultVersionIndependentProgId, DefaultDescription,
                DefaultVendor, DefaultServerCategories)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement" /> structure.
        /// </summary>
        /// <param name="scheme">The URL scheme.</param>
        /// <param name="location">The server's location.</param>
        /// <param name="progId">The OPC server's programmatic identifier (ProgID).</param>
        /// <param name="clsid">OPC server's class identifier (CLSID).</param>
        /// <param name="versionIndependentProgId">Version-independent programmatic identifier
        /// of the OPC server application.</param>
        /// <param name="description">User readable name for the OPC server.</param>
        /// <param name="vendor">Vendor name.</param>
        /// <param name="serverCategories"><see cref="ServerCategories">Information</see>
        /// about which specifications the OPC server claims to support.</param>
        public ServerElement([NotNull] string location, Guid clsid, [NotNull] string progId,
            [NotNull] string versionIndependentProgId, [NotNull] string description, [NotNull] string vendor,
            [NotNull] ServerCategories serverCategories, [NotNull] string scheme)
            : this(OpcTechnologies.Com,
                MakeUrlString(scheme, location, progId, clsid),
                location, clsid, clsid.ToString(), progId, versionIndependentProgId, description, vendor,
                serverCategories)
        {
            // These checks run only after the chained constructor has finished. A null scheme,
            // location or progId is therefore first rejected inside MakeUrlString, and the other
            // arguments by the checks in the chained constructor.
            ContractUtils.RequiresNotNull(location, "location");
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(vendor, "vendor");
            ContractUtils.RequiresNotNull(serverCategories, "serverCategories");
            ContractUtils.RequiresNotNull(scheme, "scheme");
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement" /> structure.
        /// </summary>
        /// <param name="technology"><see cref="Technology" />.</param>
        /// <param name="urlString"><see cref="UrlString" />.</param>
        /// <param name="location">The server's location.</param>
        /// <param name="clsid">OPC server's class identifier (CLSID).</param>
        /// <param name="clsidString"><see cref="ClsidString" />.</param>
        /// <param name="progId">The OPC server's programmatic identifier (ProgID).</param>
        /// <param name="versionIndependentProgId">Version-independent programmatic identifier
        /// of the OPC server application.</param>
        /// <param name="description">User readable name for the OPC server.</param>
        /// <param name="vendor">Vendor name.</param>
        /// <param name="serverCategories"><see cref="ServerCategories">Information</see>
        /// about which specifications the OPC server claims to support.</param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public ServerElement(OpcTechnologies technology, [NotNull] string urlString, [NotNull] string location,
            Guid clsid, [NotNull] string clsidString, [NotNull] string progId, [NotNull] string versionIndependentProgId,
            [NotNull] string description, [NotNull] string vendor, [NotNull] ServerCategories serverCategories)
        {
            ContractUtils.RequiresNotNull(urlString, "urlString");
            ContractUtils.RequiresNotNull(location, "location");
            ContractUtils.RequiresNotNull(clsidString, "clsidString");
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
            ContractUtils.RequiresNotNull(description, "description");
            ContractUtils.RequiresNotNull(vendor, "vendor");
            ContractUtils.RequiresNotNull(serverCategories, "serverCategories");

            // The values are assigned through the properties, so the null checks in the setters
            // also apply to the initial values.
            Technology = technology;
            UrlString = urlString;
            Location = location;
            Clsid = clsid;
            ClsidString = clsidString;
            ProgId = progId;
            VersionIndependentProgId = versionIndependentProgId;
            Description = description;
            Vendor = vendor;
            ServerCategories = serverCategories;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement" /> structure.
        /// </summary>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerElement([NotNull] ServerElement serverElement)
            : this(serverElement.Technology, serverElement.UrlString, serverElement.Location,
                serverElement.Clsid, serverElement.ClsidString, serverElement.ProgId,
                serverElement.VersionIndependentProgId, serverElement.Description,
                serverElement.Vendor, serverElement.ServerCategories)
        {
            ContractUtils.RequiresNotNull(serverElement, "serverElement");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement" /> structure.
        /// </summary>
        private ServerElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // The key names here must match those written in GetObjectData. Any key renamed on one
            // side only makes deserialization of existing data fail.
            Technology = (OpcTechnologies)info.GetValue("Technology", typeof(OpcTechnologies));
            // GetString can return a null stored value. The ?? fallback keeps the non-null
            // invariant of every string property, whose setters would otherwise throw.
            UrlString = info.GetString("UrlString") ?? DefaultUrlString;
            Location = info.GetString("Location") ?? DefaultLocation;
            Clsid = (Guid)info.GetValue("Clsid", typeof(Guid));
            ClsidString = info.GetString("ClsidString") ?? DefaultClsidString;
            ProgId = info.GetString("ProgId") ?? DefaultProgId;
            Description = info.GetString("Description") ?? DefaultDescription;
            Vendor = info.GetString("Vendor") ?? DefaultVendor;
            // The cast runs before ??, so a stored null becomes a new default ServerCategories
            // instead of reaching the property.
            ServerCategories = (ServerCategories)info.GetValue("ServerCategories", typeof(ServerCategories)) ?? DefaultServerCategories;
            VersionIndependentProgId = info.GetString("VersionIndependentProgId") ?? DefaultVersionIndependentProgId;
        }

        #endregion

        #region Invariant
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Static invariant: the default categories are never null, which the null-coalescing
            // fallbacks in deserialization rely on.
            Contract.Invariant(DefaultServerCategories != null);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Object invariant: no string field is ever null. The getters promise non-null results
            // on the strength of this.
            Contract.Invariant(_clsidString != null);
            Contract.Invariant(_description != null);
            Contract.Invariant(_location != null);
            Contract.Invariant(_progId != null);
            Contract.Invariant(_serverCategories != null);
            Contract.Invariant(_urlString != null);
            Contract.Invariant(_vendor != null);
            Contract.Invariant(_versionIndependentProgId != null);
        }

        #endregion
        #region Public Static Properties

        /// <summary>
        /// Default value for the <see cref="ServerCategories"/> property.
        /// </summary>
        [NotNull]
        public static ServerCategories DefaultServerCategories
        {
            // A new instance is returned on every read. Callers that reset or default to this
            // value never share, or mutate, one common object.
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerCategories>();
                return new ServerCategories();
            }
        }

        #endregion


        //--------------------------------
        // Operators
        //--------------------------------
        #region Public Operators

        /// <summary>
        /// Determines whether specified instances are equal.
        /// </summary>
        /// <param name="serverElement1">The first value to compare, or null.</param>
        /// <param name="serverElement2">The second value to compare, or null.</param>
        /// <returns>True if <paramref name="serverElement1"/> and <paramref name="serverElement2"/> are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(serverElement1, serverElement2))
            {
                // This covers both operands being null, and also the same instance compared with
                // itself.
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)serverElement1 == null || (object)serverElement2 == null)
            {
                // Exactly one operand is null here, so the elements cannot be equal.
                return false;
            }

            // Return true if the fields match:
            return serverElement1.Equals(serverElement2);
        }

        /// <summary>
        /// Determines whether specified instances are not equal.
        /// </summary>
        /// <param name="serverElement1">The first value to compare, or null.</param>
        /// <param name="serverElement2">The second value to compare, or null.</param>
        /// <returns>True if <paramref name="serverElement1"/> and <paramref name="serverElement2"/> are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // Inequality is defined as the exact negation of ==, so both operators always agree,
            // including when one or both operands are null.
            return !(serverElement1 == serverElement2);
        }

        /// <summary>
        /// Converts the <see cref="ServerElement"/> to the <c>String</c> type.
        /// The conversion is as defined in <see cref="UrlString" />.
        /// </summary>
        /// <param name="serverElement">The value to be converted to string.</param>
        /// <returns>The URL string of the server element, or null.</returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] ServerElement serverElement)
        {
            // A null element converts to a null string rather than throwing, so that null passes
            // through the conversion unchanged.
            if (serverElement == null)
                return null;

            return serverElement.UrlString;
        }

        #endregion


        //--------------------------------
        // Private Static Methods
        //--------------------------------

        /// <summary>
        /// Returns an URL string based on the parameters.
        /// </summary>
        /// <param name="scheme">The URL scheme.</param>
        /// <param name="location">The server's location.</param>
        /// <param name="progId">The OPC server's programmatic identifier (ProgID).</param>
        /// <param name="clsid">OPC server's class identifier (CLSID).</param>
        [NotNull]
        private static string MakeUrlString([NotNull] string scheme, [NotNull] string location, [NotNull] string progId, Guid clsid)
        {
            ContractUtils.RequiresNotNull(scheme, "scheme");
            ContractUtils.RequiresNotNull(location, "location");
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.EnsuresNotNullResult<string>();

            return scheme + "://" + location + "/" + progId + "/" + clsid.ToString("B");
        }


        //--------------------------------
        // Public Properties
        //--------------------------------
        #region Public Properties

        /// <summary>
        /// OPC server's class identifier (CLSID). This field is the canonical identifier of the OPC
        /// server. <see cref="ProgId" /> also serves as an identifier, but it needs to be mapped to the CLSID.
        /// </summary>
        [Description("OPC server's class identifier (CLSID).")]
        [DefaultValue(typeof(Guid), "{00000000-0000-0000-0000-000000000000}")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public Guid Clsid { get; set; }


        /// <summary>
        /// Contains the CLSID string of the server.
        /// </summary>
        [Description("Contains the CLSID string of the server.")]
        [DefaultValue(DefaultClsidString)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ClsidString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _clsidString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _clsidString = value;
            }
        }


        /// <summary>
        /// User readable name for the OPC server.
        /// </summary>
        [DefaultValue(DefaultDescription)]
        [Description("User readable name for the OPC server.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(DefaultDescription)]
        [ValidValue("Acme OPC Server")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _description;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _description = value;
            }
        }


        /// <summary>
        /// The server's location.
        /// </summary>
        [DefaultValue(DefaultLocation)]
        [Description("The server's location.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue(DefaultLocation)]
        [ValidValue("ACOMPUTER")]
        [ValidValue("192.168.1.1")]
        [ValidValue("acomputer.opcserver.example")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Location
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _location;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _location = value;
            }
        }


        /// <summary>
        /// A string value indicating the programmatic identifier (ProgID) of the OPC server.
        /// </summary>
        [DefaultValue(DefaultProgId)]
        [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [ValidValue("Acme.OpcServer.1")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string ProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _progId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _progId = value;
            }
        }


        /// <summary>
        /// Information about which specifications the OPC server claims to support.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [Description("Information about which specifications the OPC server claims to support.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(ServerCategories))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.ServerCategoriesInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public ServerCategories ServerCategories
        {
            // Unlike the string properties, this accessor contains no null check of its own.
            get { return _serverCategories; }
            set { _serverCategories = value; }
        }


        /// <summary>
        /// Determines the OPC technology used.
        /// </summary>
        [DefaultValue(OpcTechnologies.None)]
        [Description("Determines the OPC technology used.")]
        [PropertyBehavior(true)]
        [ValidValue(OpcTechnologies.Com)]
        [ValidValue(OpcTechnologies.Xml)]
        public OpcTechnologies Technology { get; set; }


        /// <summary>
        /// A URL string of the server.
        /// </summary>
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the server.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ValidValue("http://opcserver.example/opcserver")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _urlString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _urlString = value;
            }
        }


        /// <summary>
        /// Vendor name.
        /// </summary>
        [DefaultValue(DefaultVendor)]
        [Description("Vendor name.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Vendor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _vendor;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _vendor = value;
            }
        }


        /// <summary>
        /// Version-independent programmatic identifier of the OPC server application.
        /// </summary>
        [DefaultValue(DefaultVersionIndependentProgId)]
        [Description("Version-independent programmatic identifier of the OPC server application.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string VersionIndependentProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _versionIndependentProgId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _versionIndependentProgId = value;
            }
        }

        #endregion


        //--------------------------------
        // Object Methods
        //--------------------------------
        #region Object Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>This method performs a value comparison, not a reference comparison.</returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, not merely be assignable. A null or foreign
            // object compares unequal here, without reaching the typed Equals overload, which
            // requires a non-null argument.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((ServerElement) obj);
        }


        /// <summary>
        /// Returns an integer that is the hash code of this object.
        /// </summary>
        /// <returns>An integer that is the hash code of this object.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Equal elements always share UrlString, because Equals compares it. Hashing only that
            // field keeps equal instances in the same bucket, even though the other fields may
            // differ.
            return UrlString.GetHashCode();
        }


        /// <summary>
        /// Displays the ServerElement or the string it can be converted to.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The display form is the URL string, the same value the implicit string conversion
            // gives. Here the element is never null, so the result is never null.
            return UrlString;
        }

        #endregion


        //--------------------------------
        // ICloneable Members
        //--------------------------------
        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion


        //--------------------------------
        // ISerializable Members
        //--------------------------------
        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> structure for the purpose
        /// of binary serialization.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data is added first. The field names below share one SerializationInfo with the
            // base, so they must not collide with the names the base uses.
            base.GetObjectData(info, context);
            // Each name written here is read back by the private deserialization constructor, so
            // any rename must be applied in both places.
            info.AddValue("Technology", Technology);
            info.AddValue("UrlString", UrlString);
            info.AddValue("Location", Location);
            info.AddValue("Clsid", Clsid);
            info.AddValue("ClsidString", ClsidString);
            info.AddValue("ProgId", ProgId);
            info.AddValue("Description", Description);
            info.AddValue("Vendor", Vendor);
            info.AddValue("ServerCategories", ServerCategories);
            info.AddValue("VersionIndependentProgId", VersionIndependentProgId);
        }

        #endregion


        //--------------------------------
        // _ServerElement Members
        //--------------------------------
        #region _ServerElement Members

        System.Type _ServerElement.GetType()
        {
            // This is an explicit COM member. It exposes the runtime type to COM clients, which
            // cannot call the inherited managed GetType directly.
            return base.GetType();
        }

        string _ServerElement.DisplayString
        {
            // COM clients see the same text as ToString, which is the URL string.
            get { return ToString(); }
        }

        string _ServerElement.ClsidString
        {
            get { return ClsidString; }
            // COM clients may pass null. It is mapped to the default value here, because the typed
            // property setter rejects null with an exception.
            set { ClsidString = value ?? DefaultClsidString; }
        }

        string _ServerElement.Description
        {
            get { return Description; }
            // Null from COM becomes the default description instead of being rejected by the
            // setter.
            set { Description = value ?? DefaultDescription; }
        }

        string _ServerElement.Location
        {
            get { return Location; }
            // Null from COM becomes the default location instead of being rejected by the setter.
            set { Location = value ?? DefaultLocation; }
        }

        string _ServerElement.ProgId
        {
            get { return ProgId; }
            // Null from COM becomes the default ProgID instead of being rejected by the setter.
            set { ProgId = value ?? DefaultProgId; }
        }

        string _ServerElement.UrlString
        {
            get { return UrlString; }
            // Null from COM becomes the default URL string instead of being rejected by the
            // setter.
            set { UrlString = value ?? DefaultUrlString; }
        }

        string _ServerElement.Vendor
        {
            get { return Vendor; }
            // Null from COM becomes the default vendor instead of being rejected by the setter.
            set { Vendor = value ?? DefaultVendor; }
        }

        string _ServerElement.VersionIndependentProgId
        {
            get { return VersionIndependentProgId; }
            // Null from COM becomes the default version-independent ProgID instead of being
            // rejected by the setter.
            set { VersionIndependentProgId = value ?? DefaultVersionIndependentProgId; }
        }

        #endregion


        //--------------------------------
        // IXmlDataSerializable Members
        //--------------------------------
        #region IXmlDataSerializable Members

        /// <summary>
        /// Converts a XML element to an instance of the object, using specified serialization context.
        /// </summary>
        /// <remarks>This method gets called during serialization, after the reader has been positioned at the beginning of the XML element representing the object. After the method returns, the reader must be positioned directly after the end of the XML element representing the object.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The reader is forward-only, so the base content is read first, and the elements
            // below follow in the same order in which WriteXmlElement emits them. Reordering
            // either method alone breaks round-tripping.
            base.ReadXmlElement(reader);
            // Each read supplies the same default that the matching write uses. A value that
            // equals its default therefore round-trips, however the writer represents it.
            Technology = reader.ReadElementContentAsEnumWithDefault<OpcTechnologies>("Technology", XmlNs, OpcTechnologies.None);
            UrlString = reader.ReadElementContentAsStringWithDefault("UrlString", XmlNs, DefaultUrlString);
            Location = reader.ReadElementContentAsStringWithDefault("Location", XmlNs, DefaultLocation);
            Clsid = reader.ReadElementContentAsGuidWithDefault("Clsid", XmlNs, DefaultClsid);
            ClsidString = reader.ReadElementContentAsStringWithDefault("ClsidString", XmlNs, DefaultClsidString);
            ProgId = reader.ReadElementContentAsStringWithDefault("ProgId", XmlNs, DefaultProgId);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            Vendor = reader.ReadElementContentAsStringWithDefault("Vendor", XmlNs, DefaultVendor);
            // A fresh default ServerCategories is passed, so an element restored without this
            // entry gets its own default instance.
            ServerCategories = reader.DeserializeWithDefault<ServerCategories>("ServerCategories", XmlNs, DefaultServerCategories);
            VersionIndependentProgId = reader.ReadElementContentAsStringWithDefault("VersionIndependentProgId", XmlNs, DefaultVersionIndependentProgId);
        }


        /// <summary>
        /// Converts the instance of the object to its XML representation, using specified serialization context.
        /// </summary>
        /// <remarks>The XML serialization mechanism calls this method to serialize an instance of your type.
        /// The method must write the entire XML element representing the object, including start and end tags; that is, the WriteStartElement and WriteEndElement methods must be part of the implementation of this method.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // The write order here must mirror the read order in ReadXmlElement, element for
            // element.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("Technology", XmlNs, Technology, OpcTechnologies.None);
            writer.WriteElementStringWithDefault("UrlString", XmlNs, UrlString, DefaultUrlString);
            writer.WriteElementStringWithDefault("Location", XmlNs, Location, DefaultLocation);
            writer.WriteElementStringAsGuidWithDefault("Clsid", XmlNs, Clsid, DefaultClsid);
            writer.WriteElementStringWithDefault("ClsidString", XmlNs, ClsidString, DefaultClsidString);
            writer.WriteElementStringWithDefault("ProgId", XmlNs, ProgId, DefaultProgId);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.WriteElementStringWithDefault("Vendor", XmlNs, Vendor, DefaultVendor);
            // The comparison against the default uses a freshly created instance on every call,
            // never a shared one.
            writer.SerializeWithDefault("ServerCategories", XmlNs, ServerCategories, DefaultServerCategories);
            writer.WriteElementStringWithDefault("VersionIndependentProgId", XmlNs, VersionIndependentProgId, DefaultVersionIndependentProgId);
        }

        #endregion


        //--------------------------------
        // Private Properties
        //--------------------------------

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element name below is qualified by this one namespace value. Changing it
                // changes how all the elements in both XML methods are matched.
                return string.Empty;
            }
        }

        #endregion


        //--------------------------------
        // Private Methods
        //--------------------------------
        #region Private Methods

        [NotNull]
        private ServerElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<ServerElement>();
            // The clone goes through the copy constructor, so every property value is taken over.
            // The ServerCategories reference is passed as it is, not rebuilt.
            return new ServerElement(this);
        }


        /// <summary>
        /// Determines whether two ServerElement instances are equal.
        /// </summary>
        /// <param name="other">The other ServerElement instance to check against the current instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] ServerElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Equality is by value, field by field. The order puts the cheap enum comparison
            // first, and the comparison stops at the first mismatch.
            return
                Technology == other.Technology &&
                UrlString == other.UrlString &&
                Location == other.Location &&
                Clsid == other.Clsid &&
                ClsidString == other.ClsidString &&
                ProgId == other.ProgId &&
                Description == other.Description &&
                Vendor == other.Vendor &&
                ServerCategories == other.ServerCategories &&
                VersionIndependentProgId == other.VersionIndependentProgId;
        }


        #endregion

        //--------------------------------
        // DefaultValue resetters+shouldserializers for properties that refer to Default* fields
        //--------------------------------
        #region DefaultValue resetters+shouldserializers for properties that refer to Default* fields

        private void ResetServerCategories()
        {
            // Through DefaultServerCategories, the property receives a fresh instance, not one
            // shared with other elements.
            ServerCategories = DefaultServerCategories;
        }

        private bool ShouldSerializeServerCategories()
        {
            // This tells the designer whether the property differs from its default. It compares
            // against a freshly created default, through the ServerCategories equality operator.
            return ServerCategories != DefaultServerCategories;
        }

        #endregion

    }
}
