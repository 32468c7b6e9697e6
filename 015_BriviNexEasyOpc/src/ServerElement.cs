using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;

// ReSharper disable UnassignedGetOnlyAutoProperty
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
// ReSharper disable CheckNamespace
// ReSharper disable HollowTypeName

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information gathered about an OPC server.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    [Description("Contains information gathered about an OPC server.")]
    [DisplayName("OPC Server Element")]
    [Facet("BriviNex.EasyOpc.Forms.Implementation.ServerElementContent, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.ServerElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [CLSCompliant(true)]
    [Serializable]
    [KnownType(typeof(OpcTechnologies))]
    [KnownType(typeof(ServerCategories))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(_ServerElement))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A1CE98D7-BA96-4572-9E44-BC2655161D14")]
    public sealed class ServerElement :
        Info,
        _ServerElement,
        IStringListSerializable
    {
        #region Default values for properties

        /// <summary>
        /// The default value of the <see cref="ClsidString" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="ClsidString" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultClsidString = "";

        /// <summary>
        /// The default value of the <see cref="Description" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Description" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultDescription = "";

        /// <summary>
        /// The default value of the <see cref="Location" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Location" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultLocation = "";

        /// <summary>
        /// The default value of the <see cref="ProgId" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="ProgId" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultProgId = "";

        /// <summary>
        /// The default value of the <see cref="Technology" /> property is <see cref="OpcTechnologies.None"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Technology" /> property is <see cref="OpcTechnologies.None"/>.
        /// </value>
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.None;

        /// <summary>
        /// The default value of the <see cref="UrlString" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="UrlString" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultUrlString = "";

        /// <summary>
        /// The default value of the <see cref="UrlStringUnescaped" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="UrlStringUnescaped" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultUrlStringUnescaped = "";

        /// <summary>
        /// The default value of the <see cref="Vendor" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Vendor" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultVendor = "";

        /// <summary>
        /// The default value of the <see cref="VersionIndependentProgId" /> property is <see cref="String.Empty"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="VersionIndependentProgId" /> property is <see cref="String.Empty"/>.
        /// </value>
        public const string DefaultVersionIndependentProgId = "";

        #endregion

        #region Default values for properties (specialized)

        /// <summary>
        /// The default value of the <see cref="Clsid" /> property; empty (i.e. <see cref="Guid.Empty" />, a string "00000000-0000-0000-0000-000000000000").
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Clsid" /> property; empty (i.e. <see cref="Guid.Empty" />, a string "00000000-0000-0000-0000-000000000000").
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly Guid DefaultClsid = Guid.Empty;

        /// <summary>
        /// The default value of the <see cref="ServerCategories" /> property; which is <see cref="EasyOpc.ServerCategories.None"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="ServerCategories" /> property; which is <see cref="EasyOpc.ServerCategories.None"/>.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ServerCategories DefaultServerCategories => EasyOpc.ServerCategories.None;

        #endregion

        // These fields are written only by the property setters and by the Url setter, none of
        // which accepts null, so once constructed they are never null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _location;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _progId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerCategories _serverCategories;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _urlString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _versionIndependentProgId;

        /// <summary>
        /// Extended data constructor, provided for .Net serialization purposes only.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" />.</param>
        /// <param name="context">The <see cref="StreamingContext" />.</param>
        private ServerElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Values are looked up by name, so these reads need not follow the order of
            // GetObjectData; only the key text must match. A stored null technology falls back to
            // None instead of failing the cast.
            Technology = (OpcTechnologies?) info.GetValue("Technology", typeof(OpcTechnologies))
                                             ?? OpcTechnologies.None;
            UrlString = info.GetStringNotNull("UrlString");
            Location = info.GetStringNotNull("Location");
            Clsid = info.GetObject<Guid>("Clsid");
            ProgId = info.GetStringNotNull("ProgId");
            Description = info.GetStringNotNull("Description");
            Vendor = info.GetStringNotNull("Vendor");
            ServerCategories = info.GetObjectNotNull<ServerCategories>("ServerCategories");
            VersionIndependentProgId = info.GetStringNotNull("VersionIndependentProgId");
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ServerElement()
            : this(DefaultTechnology, DefaultUrlString, DefaultLocation, DefaultClsid, DefaultProgId, DefaultVersionIndependentProgId, DefaultDescription, DefaultVendor, DefaultServerCategories)
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="ServerElement" /> class for an OPC server accessed through DCOM.
        /// </summary>
        /// <param name="location">Location (node name).</param>
        /// <param name="clsid">OPC server's CLSID.s</param>
        /// <param name="progId">OPC server's ProgId.</param>
        /// <param name="versionIndependentProgId">Version-independent ProgID.</param>
        /// <param name="description">User readable name for the OPC server.</param>
        /// <param name="vendor">Vendor name.</param>
        /// <param name="serverCategories">Information regarding categories to which the OPC server claims to belong.</param>
        /// <param name="scheme">The scheme to assign to the URL.</param>
        public ServerElement(
            [NotNull] [ValueDomain(typeof(LocationValueDomain))]
            string location,
            Guid clsid, [NotNull]
            string progId, [NotNull]
            string versionIndependentProgId, [NotNull]
            string description, [NotNull]
            string vendor, [NotNull]
            ServerCategories serverCategories, [NotNull]
            string scheme)
            : this(
                OpcTechnologies.Com,
                MakeUrlString(Always.PassThroughNonNull(scheme, nameof(scheme)), Always.PassThroughNonNull(location, nameof(location)), Always.PassThroughNonNull(progId, nameof(progId)), clsid),
                Always.PassThroughNonNull(location, nameof(location)),
                clsid,
                Always.PassThroughNonNull(progId, nameof(progId)),
                Always.PassThroughNonNull(versionIndependentProgId, nameof(versionIndependentProgId)),
                Always.PassThroughNonNull(description, nameof(description)),
                Always.PassThroughNonNull(vendor, nameof(vendor)),
                Always.PassThroughNonNull(serverCategories, nameof(serverCategories)))
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="ServerElement" /> class.
        /// </summary>
        /// <param name="technology">OPC technology.</param>
        /// <param name="urlString">URL string.</param>
        /// <param name="location">Location (node name).</param>
        /// <param name="clsid">OPC server's CLSID.</param>
        /// <param name="progId">OPC server's ProgId.</param>
        /// <param name="versionIndependentProgId">Version-independent ProgID.</param>
        /// <param name="description">User readable name for the OPC server.</param>
        /// <param name="vendor">Vendor name.</param>
        /// <param name="serverCategories">Information regarding categories to which the OPC server claims to belong.</param>
        public ServerElement(
            OpcTechnologies technology, [NotNull]
            string urlString, [NotNull] [ValueDomain(typeof(LocationValueDomain))]
            string location,
            Guid clsid, [NotNull]
            string progId, [NotNull]
            string versionIndependentProgId, [NotNull]
            string description, [NotNull]
            string vendor, [NotNull]
            ServerCategories serverCategories)
        {
            // Technology and clsid are value types and need no check. Every reference argument is
            // checked before any property is set, and the setters check again, so an element never
            // holds a null string or null categories.
            Always.RequiresNotNull(urlString, nameof(urlString));
            Always.RequiresNotNull(location, nameof(location));
            Always.RequiresNotNull(progId, nameof(progId));
            Always.RequiresNotNull(versionIndependentProgId, nameof(versionIndependentProgId));
            Always.RequiresNotNull(description, nameof(description));
            Always.RequiresNotNull(vendor, nameof(vendor));
            Always.RequiresNotNull(serverCategories, nameof(serverCategories));

            // Assigning through the properties rather than the fields keeps the setters' rules in
            // force for every path. The default, scheme-based, descriptor and copy constructors
            // all end here.
            Technology = technology;
            UrlString = urlString;
            Location = location;
            Clsid = clsid;
            ProgId = progId;
            VersionIndependentProgId = versionIndependentProgId;
            Description = description;
            Vendor = vendor;
            ServerCategories = serverCategories;
        }

        /// <summary>
        /// Creates an instance of the <see cref="ServerElement" /> class from an existing <see cref="ServerDescriptor" />.
        /// </summary>
        /// <param name="serverDescriptor">The <see cref="ServerDescriptor" />.</param>
        public ServerElement([NotNull] ServerDescriptor serverDescriptor)
            : this(
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).Technology,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).UrlString,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).Location,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).Clsid,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).ProgId, string.Empty, string.Empty, string.Empty,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)).ServerCategories)
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="ServerElement" /> class from an existing <see cref="ServerElement" />.
        /// </summary>
        /// <param name="serverElement">The <see cref="ServerElement" />.</param>
        public ServerElement([NotNull] ServerElement serverElement)
            : this(
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).Technology,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).UrlString,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).Location,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).Clsid,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).ProgId,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).VersionIndependentProgId,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).Description,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).Vendor,
                Always.PassThroughNonNull(serverElement, nameof(serverElement)).ServerCategories)
        {
        }

        #region Operators

        /// <summary>
        /// Determines whether two <see cref="ServerElement" /> objects are equal.
        /// </summary>
        /// <param name="serverElement1">The first object to compare.</param>
        /// <param name="serverElement2">The second object to compare.</param>
        /// <returns><b>true</b> if both objects are equal or both are <c>null</c>; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // The same reference, including both null, is equal without comparing fields.
            if (ReferenceEquals(serverElement1, serverElement2))
                return true;

            // Exactly one null means unequal. Past this point both are non-null, which the typed
            // Equals overload requires, and the call below resolves to that overload.
            if (ReferenceEquals(serverElement1, null) || ReferenceEquals(serverElement2, null))
                return false;

            return serverElement1.Equals(serverElement2);
        }

        /// <summary>
        /// Determines whether two <see cref="ServerElement" /> objects are not equal.
        /// </summary>
        /// <param name="serverElement1">The first object to compare.</param>
        /// <param name="serverElement2">The second object to compare.</param>
        /// <returns><b>true</b> if the objects are not equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
        {
            // Defined through ==, so the two operators cannot disagree.
            return !(serverElement1 == serverElement2);
        }

        /// <summary>
        /// Converts a <see cref="ServerElement" /> to its URL string.
        /// </summary>
        /// <param name="serverElement">The object to convert.</param>
        /// <returns>The value of the <see cref="UrlString" /> property, or <c>null</c> if the object is <c>null</c>.</returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] ServerElement serverElement)
        {
            // A null element converts to a null string rather than throwing.
            if (ReferenceEquals(serverElement, null))
                return null;

            return serverElement.UrlString;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// OPC server's class identifier (CLSID).
        /// </summary>
        /// <value>
        /// OPC server's class identifier (CLSID).
        /// </value>
        /// <seealso cref="ClsidString" />
        [DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
        [Description("OPC server's class identifier (CLSID).")]
        [DisplayName("CLSID")]
        [Display(ShortName = "CLSID", AutoGenerateField = false)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Guid Clsid { get; set; }

        /// <summary>
        /// CLSID string of the server (a string such as "{57D5C8C1-6745-11D3-8439-000000000000}").
        /// </summary>
        /// <value>
        /// CLSID string of the server (a string such as "{57D5C8C1-6745-11D3-8439-000000000000}").
        /// </value>
        /// <seealso cref="Clsid" />
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("Contains the CLSID string of the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("CLSID String")]
        [Display(ShortName = "CLSID String", AutoGenerateField = false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public string ClsidString
        {
            // There is no separate field; this is a view over Clsid, which is why it is hidden
            // from designer serialization. The "B" format gives the braced form of 38 characters:
            // 32 hex digits, 4 hyphens and 2 braces.
            get => Clsid.ToStringEmptyToEmpty("B");

            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Setting this replaces Clsid, so the two properties can never disagree.
                Clsid = GuidUtilities.ParseEmptyToEmpty(value);
            }
        }

        /// <summary>
        /// User readable name for the OPC server.
        /// </summary>
        /// <value>
        /// User readable name for the OPC server.
        /// </value>
        [DefaultValue("")]
        [Description("User readable name for the OPC server.")]
        [DisplayName("Description")]
        [Display(ShortName = "Description", AutoGenerateField = true, Order = 4)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("Acme OPC Server")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Description
        {
            get => _description;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        /// <summary>
        /// The server's location.
        /// </summary>
        /// <value>
        /// The server's location.
        /// </value>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("The server's location.")]
        [DisplayName("Location")]
        [Display(ShortName = "Location", AutoGenerateField = false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("ACOMPUTER")]
        [ValidValue("192.168.1.1")]
        [ValidValue("acomputer.acme.com")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValueDomain(typeof(LocationValueDomain))]
        public string Location
        {
            get => _location;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _location = value;
            }
        }

        /// <summary>
        /// A string value indicating the programmatic identifier (ProgID) of the OPC server.
        /// </summary>
        /// <value>
        /// A string value indicating the programmatic identifier (ProgID) of the OPC server.
        /// </value>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")]
        [DisplayName("ProgID")]
        [Display(ShortName = "ProgID", AutoGenerateField = false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer.1")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string ProgId
        {
            get => _progId;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _progId = value;
            }
        }

        /// <summary>
        /// Information about which specifications the OPC server claims to support.
        /// </summary>
        /// <value>
        /// Information about which specifications the OPC server claims to support.
        /// </value>
        [ColumnDisplay(RefinementRank = 1)]
        [Description("Information about which specifications the OPC server claims to support.")]
        [DisplayName("Server Categories")]
        [Display(ShortName = "Server Categories", AutoGenerateField = false, Order = 4)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ServerCategories))]
        public ServerCategories ServerCategories
        {
            get => _serverCategories;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _serverCategories = value;
            }
        }

        /// <summary>
        /// A string usable for identification of the OPC server when passed to other methods.
        /// </summary>
        /// <value>
        /// A string usable for identification of the OPC server when passed to other methods.
        /// </value>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("A string usable for identification of the OPC server when passed to other methods.")]
        [DisplayName("Server Class")]
        [Display(ShortName = "Server Class", AutoGenerateField = false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        // ReSharper disable once UnusedMember.Global
        public string ServerClass
        {
            get
            {
                // Returns the first non-empty identifier in this order: ProgID, then
                // version-independent ProgID, then CLSID string. With ProgID "" and
                // version-independent ProgID "Acme.OpcServer" the result is "Acme.OpcServer". With
                // both empty, the result is whatever ClsidString gives.
                return ProgId.Length != 0
                    ? ProgId
                    : VersionIndependentProgId.Length != 0
                        ? VersionIndependentProgId
                        : ClsidString;
            }
        }

        /// <summary>
        /// Determines the OPC technology used.
        /// </summary>
        /// <value>
        /// OPC technology.
        /// </value>
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(OpcTechnologies.None)]
        [Description("Determines the OPC technology used.")]
        [DisplayName("Technology")]
        [Display(ShortName = "Technology", AutoGenerateField = false)]
        [PropertyBehavior(true)]
        [ValidValue(OpcTechnologies.Com)]
        [ValidValue(OpcTechnologies.Xml)]
        public OpcTechnologies Technology { get; set; }

        /// <summary>
        /// A URL of the server.
        /// </summary>
        /// <value>
        /// A URL of the server.
        /// </value>
        /// <seealso cref="UrlString" />
        [CanBeNull]
        [ColumnDisplay(RefinementRank = 2)]
        [Description("A URL of the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("URL")]
        [Display(ShortName = "URL", AutoGenerateField = false)]
        [PropertyBehavior(false)]
        public Uri Url
        {
            // A new Uri is built from the stored string on every read. The result is marked as
            // possibly null and always reflects the latest UrlString.
            get => UriUtilities.SafeCreate(_urlString);
            set
            {
                // A null assignment is ignored and the current URL string is kept, because the
                // stored string must never be null.
                if (value != null)
                {
                    // OriginalString keeps the text exactly as the Uri was created, not its
                    // canonical form, so UrlString reads back what the caller supplied. The field
                    // is written directly here, and OriginalString is never null.
                    _urlString = value.OriginalString;
                }
            }
        }

        /// <summary>
        /// A URL string of the server.
        /// </summary>
        /// <value>
        /// A URL string of the server (for example a string such as "opcda://MyComputer/InfiniteAcme.Gizmo OPC Server/{CBA0DD23-03B4-4BBF-B669-97F91F25692B}").
        /// </value>
        /// <seealso cref="Url" />
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("A URL string of the server.")]
        [DisplayName("URL String")]
        [Display(ShortName = "URL String", AutoGenerateField = false, Order = 1)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("http://acme.com/opcserver")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string UrlString
        {
            get => _urlString;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _urlString = value;
            }
        }

        /// <summary>
        /// An unescaped URL string of the server.
        /// </summary>
        /// <value>
        /// A URL string of the server (for example a string such as "opcda://MyComputer/InfiniteAcme.Gizmo OPC Server/{CBA0DD23-03B4-4BBF-B669-97F91F25692B}").
        /// </value>
        /// <seealso cref="Url" />
        [DefaultValue("")]
        [Description("An unescaped URL string of the server.")]
        [DisplayName("URL String Unescaped")]
        [Display(ShortName = "URL String Unescaped", AutoGenerateField = true, Order = 2)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValue("http://acme.com/opcserver")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string UrlStringUnescaped => Uri.UnescapeDataString(UrlString);

        /// <summary>
        /// Vendor name.
        /// </summary>
        /// <value>
        /// Vendor name.
        /// </value>
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue("")]
        [Description("Vendor name.")]
        [DisplayName("Vendor")]
        [Display(ShortName = "Vendor", AutoGenerateField = false, Order = 6)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Vendor
        {
            get => _vendor;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _vendor = value;
            }
        }

        /// <summary>
        /// Version-independent programmatic identifier of the OPC server application.
        /// </summary>
        /// <value>
        /// Version-independent programmatic identifier of the OPC server application.
        /// </value>
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue("")]
        [Description("Version-independent programmatic identifier of the OPC server application.")]
        [DisplayName("Version-independent ProgID")]
        [Display(ShortName = "Version-independent ProgID", AutoGenerateField = false, Order = 3)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string VersionIndependentProgId
        {
            get => _versionIndependentProgId;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _versionIndependentProgId = value;
            }
        }

        #endregion

        /// <summary>
        /// See <see cref="M:System.Object.Equals(System.Object)"/> for more details.
        /// </summary>
        /// <param name="obj">Object to compare with current object.</param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            // The exact runtime type is compared before the cast. The class is sealed, so this
            // rules out only null and objects of other types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (ServerElement) obj;
            // Resolves to the private typed overload, which compares the stored values.
            return Equals(other);
        }

        /// <summary>
        /// See <see cref="M:System.Object.GetHashCode()"/> for more details.
        /// </summary>
        /// <returns>Suitable hash code.</returns>
        public override int GetHashCode()
        {
            // Only UrlString feeds the hash, which stays consistent with Equals because equal
            // elements always share UrlString. UrlString is settable, so changing it while the
            // element sits in a hash-based collection leaves it under the wrong hash.
            return UrlString.GetHashCode();
        }

        /// <summary>
        /// Converts the numeric value of this instance to its equivalent string representation.
        /// This is actually the value of its <see cref="UrlString" /> property.
        /// </summary>
        /// <returns>URL string equivalent of the value of this instance.</returns>
        [NotNull]
        public override string ToString()
        {
            return UrlString;
        }

        /// <summary>
        /// Returns a "deep" clone of this object (implementation of <see cref="IClonable"/> interface).
        /// The effect is the same as the copy constructor.
        /// </summary>
        /// <returns>A new object representing a "deep copy" of this object.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone holds exactly what that
            // constructor passes on.
            return DeepClone();
        }

        /// <summary>
        /// Gets object data for an extended <see cref="SerializationInfo" />.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" />.</param>
        /// <param name="context">The <see cref="StreamingContext" />.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so that a null info fails before anything is added.
            Always.RequiresNotNull(info, nameof(info));

            // Base
            base.GetObjectData(info, context);

            // Keys here come from nameof, but the deserializing constructor looks them up by
            // literal text. Renaming a property changes the key written here while the reader
            // still asks for the old text, so the two lists must be kept in step.
            info.AddValue(nameof(Technology), Technology);
            info.AddValue(nameof(UrlString), UrlString);
            info.AddValue(nameof(Location), Location);
            info.AddValue(nameof(Clsid), Clsid);
            info.AddValue(nameof(ProgId), ProgId);
            info.AddValue(nameof(Description), Description);
            info.AddValue(nameof(Vendor), Vendor);
            info.AddValue(nameof(ServerCategories), ServerCategories);
            info.AddValue(nameof(VersionIndependentProgId), VersionIndependentProgId);
        }

        /// <summary>
        /// String serialization, reads from a list of strings.
        /// </summary>
        /// <param name="stringList">A list of strings.</param>
        /// <remarks>
        /// Can be used in combination with <see cref="IStringListSerializable.WriteStringList" />. The list order must match.
        /// </remarks>
        /// <seealso cref="WriteStringList" />
        public void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // The eight entries are read in exactly the order WriteStringList adds them: URL
            // string, technology, CLSID string, ProgID, version-independent ProgID, categories,
            // description, vendor. Each assignment takes effect at once, so if a later entry fails
            // to parse, the properties set before it keep their new values.
            UrlString = stringList.DeserializeNotNull();
            // The technology travels as its enum name, for example "Com", as produced by ToString
            // in WriteStringList.
            Technology = EnumUtilities.Parse<OpcTechnologies>(stringList.DeserializeNotNull());
            // The CLSID passes through ClsidString on both sides, so it is written in braced form
            // and parsed back by the same setter.
            ClsidString = stringList.DeserializeNotNull();
            ProgId = stringList.DeserializeNotNull();
            VersionIndependentProgId = stringList.DeserializeNotNull();
            // This position holds the categories entry. It must be consumed here so the
            // description and vendor entries that follow stay aligned.
            FlagsObjectUtilities.Parse(stringList.DeserializeNotNull(), ServerCategories ?? DefaultServerCategories);
            Description = stringList.DeserializeNotNull();
            Vendor = stringList.DeserializeNotNull();
        }

        /// <summary>
        /// String serialization, writes into a list of strings that is returned.
        /// </summary>
        /// <param name ="stringList">A list of strings.</param>
        /// <param name="isLast">Should be <c>true</c> if this is the last object to be written into the list by its creator, <c>false</c> otherwise.</param>
        /// <remarks>
        /// Can be used in combination with <see cref="IStringListSerializable.ReadStringList" />. The list order must match.
        /// </remarks>
        /// <seealso cref="ReadStringList" />
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // Adding, removing or reordering an entry here shifts every later entry for
            // ReadStringList. That includes the entries of any object written after this one into
            // the same list.
            stringList.Add(UrlString);
            stringList.Add(Technology.ToString());
            stringList.Add(ClsidString);
            stringList.Add(ProgId);
            stringList.Add(VersionIndependentProgId);
            stringList.Add(FlagsObjectUtilities.Format(ServerCategories ?? DefaultServerCategories));
            stringList.Add(Description);
            stringList.Add(Vendor);
        }

        /// <summary>
        /// Creates a URL string using the specified parameters.
        /// The current ProgId is ignored.
        /// </summary>
        /// <param name="scheme">The scheme.</param>
        /// <param name="location">The location.</param>
        /// <param name="progId">The ProdId.</param>
        /// <param name="clsid">The CLSID.</param>
        /// <returns>New URL string.</returns>
        [NotNull]
        private static string MakeUrlString([NotNull] string scheme, [NotNull] [ValueDomain(typeof(LocationValueDomain))] string location, [NotNull] string progId, Guid clsid)
        {
            var segments = new List<string>();
            if (!string.IsNullOrEmpty(progId))
                segments.Add(progId);
            segments.Add(clsid.ToString("B"));

            var pathAndQuery = string.Join("/", segments);

            // Port -1 tells UriBuilder to use the scheme's default, so no port appears in the
            // text. UriBuilder escapes the path, so a ProgID containing spaces comes back with %20
            // for each space, which UrlStringUnescaped turns back into spaces.
            return (new UriBuilder(scheme, location, -1, pathAndQuery)).ToString() ?? "";
        }

        #region _ServerElement interface

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.DisplayString
        {
            // This gives the same text as ToString, which is UrlString.
            [DebuggerStepThrough]
            get => ToString();
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.ClsidString
        {
            [DebuggerStepThrough]
            get => ClsidString;
            // COM callers may pass a null string. It is mapped to empty here because the .NET
            // setter rejects null.
            [DebuggerStepThrough]
            set => ClsidString = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Description
        {
            [DebuggerStepThrough]
            get => Description;
            // Null from COM becomes empty, as for ClsidString.
            [DebuggerStepThrough]
            set => Description = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Location
        {
            [DebuggerStepThrough]
            get => Location;
            [DebuggerStepThrough]
            set => Location = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.ProgId
        {
            [DebuggerStepThrough]
            get => ProgId;
            [DebuggerStepThrough]
            set => ProgId = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.UrlString
        {
            [DebuggerStepThrough]
            get => UrlString;
            // Null from COM becomes empty. Changing the URL string this way leaves Technology and
            // the identifiers untouched.
            [DebuggerStepThrough]
            set => UrlString = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.Vendor
        {
            [DebuggerStepThrough]
            get => Vendor;
            [DebuggerStepThrough]
            set => Vendor = value ?? "";
        }

        /// <inheritdoc />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ServerElement.VersionIndependentProgId
        {
            [DebuggerStepThrough]
            get => VersionIndependentProgId;
            [DebuggerStepThrough]
            set => VersionIndependentProgId = value ?? "";
        }

        /// <inheritdoc />
        Type _ServerElement.GetType() => GetType();

        #endregion

        #region XML serialization

        // Looked up on each access. Reading and writing use this same namespace, so elements
        // written by one are recognized by the other.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

#pragma warning disable AV1537, CoC003 // Methods should be grouped by area of concern; Consider adding an 'else' branch for the 'switch'/'select'
        /// <summary>
        /// Reads from the current XML element using the specified <see cref="XmlReader" />.
        /// </summary>
        /// <param name="reader">The reader to use.</param>
        /// <seealso cref="WriteXmlElement" />
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base
            base.ReadXmlElement(reader);

            // These elements are read in the same sequence WriteXmlElement writes them, and each
            // read is given the same default as its writer counterpart. An element must be added,
            // removed or moved on both sides together.
            Technology = reader.ReadElementContentAsEnumWithDefault("Technology", XmlNs, OpcTechnologies.None);
            UrlString = reader.ReadElementContentAsStringWithDefault("UrlString", XmlNs, DefaultUrlString);
            Location = reader.ReadElementContentAsStringWithDefault("Location", XmlNs, DefaultLocation);
            Clsid = reader.ReadElementContentAsGuidWithDefault("Clsid", XmlNs, DefaultClsid);
            ProgId = reader.ReadElementContentAsStringWithDefault("ProgId", XmlNs, DefaultProgId);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            Vendor = reader.ReadElementContentAsStringWithDefault("Vendor", XmlNs, DefaultVendor);
            ServerCategories = reader.DeserializeWithDefault("ServerCategories", XmlNs, DefaultServerCategories);
            VersionIndependentProgId = reader.ReadElementContentAsStringWithDefault("VersionIndependentProgId", XmlNs, DefaultVersionIndependentProgId);
        }

        /// <summary>
        /// Writes to the current XML element using the specified <see cref="XmlWriter" />.
        /// </summary>
        /// <param name="writer">The writer to use.</param>
        /// <seealso cref="ReadXmlElement" />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base
            base.WriteXmlElement(writer);

            // Any change in this sequence must be mirrored in ReadXmlElement.
            writer.WriteElementStringAsEnumWithDefault("Technology", XmlNs, Technology, OpcTechnologies.None);
            writer.WriteElementStringWithDefault("UrlString", XmlNs, UrlString, DefaultUrlString);
            writer.WriteElementStringWithDefault("Location", XmlNs, Location, DefaultLocation);
            writer.WriteElementStringAsGuidWithDefault("Clsid", XmlNs, Clsid, DefaultClsid);
            writer.WriteElementStringWithDefault("ProgId", XmlNs, ProgId, DefaultProgId);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.WriteElementStringWithDefault("Vendor", XmlNs, Vendor, DefaultVendor);
            writer.SerializeWithDefault("ServerCategories", XmlNs, ServerCategories, DefaultServerCategories);
            writer.WriteElementStringWithDefault("VersionIndependentProgId", XmlNs, VersionIndependentProgId, DefaultVersionIndependentProgId);
        }
#pragma warning restore AV1537, CoC003 // Methods should be grouped by area of concern; Consider adding an 'else' branch for the 'switch'/'select'

#endregion

        // Auxiliary methods

        /// <summary>
        /// Returns a "deep" clone of this object.
        /// The effect is the same as the copy constructor.
        /// </summary>
        /// <returns>A new object representing a "deep copy" of this object.</returns>
        [NotNull]
        private ServerElement DeepClone()
        {
            return new ServerElement(this);
        }

        private bool Equals([NotNull] ServerElement other)
        {
            // All nine stored values take part. A new property must be added here and also to the
            // main constructor, the copy constructor, GetObjectData, the deserializing
            // constructor, both XML methods and the string list methods. If it is missing from the
            // copy constructor, copies will stop comparing equal.
            return
                (other.Technology == Technology)
                && (other.UrlString == UrlString)
                && (other.Location == Location)
                && (other.Clsid == Clsid)
                && (other.ProgId == ProgId)
                && (other.VersionIndependentProgId == VersionIndependentProgId)
                && (other.Description == Description)
                && (other.Vendor == Vendor)
                && (other.ServerCategories == ServerCategories);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Reset method to reflect the XAML-specific behavior of the <see cref="ServerCategories" /> property.
        /// </summary>
        private void ResetServerCategories()
        {
            // The component model finds this method and ShouldSerializeServerCategories by name
            // through reflection, even though both are private. ServerCategories has no
            // DefaultValue attribute, so these two methods supply its default for designers and
            // XAML, and renaming either silently changes that behavior.
            ServerCategories = DefaultServerCategories;
        }

        /// <summary>
        /// ShouldSerialize method to reflect the XAML-specific behavior of the <see cref="ServerCategories" /> property.
        /// </summary>
        /// <returns><b>true</b> if the property has a non-default value, <b>false</b> otherwise.</returns>
        private bool ShouldSerializeServerCategories()
        {
            // Compares with the != operator of ServerCategories; a value it treats as equal to the
            // default is not written.
            return ServerCategories != DefaultServerCategories;
        }

        /// <summary>
        /// ShouldSerialize method to reflect the XAML-specific behavior of the <see cref="Url" /> property.
        /// </summary>
        /// <returns><b>true</b> if the property has a non-default value, <b>false</b> otherwise.</returns>
        private bool ShouldSerializeUrl()
        {
            // The check reads UrlString because Url itself can be null.
            return UrlString != "";
        }

        /// <summary>
        /// Reset method to reflect the XAML-specific behavior of the <see cref="Url" /> property.
        /// </summary>
        private void ResetUrl()
        {
            // Resetting Url clears the stored string to the same empty default that UrlString has.
            UrlString = "";
        }
    }
}
