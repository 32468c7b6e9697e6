/*
 * Holds the record of one OPC server found by browsing: technology, URL string, host location,
 * CLSID and its string form, ProgIDs, description, vendor and server categories. An instance can
 * be built empty, from COM browse results (which derive the URL string from scheme, host, ProgID
 * and CLSID), from a full set of values, or by copying another element. Identity rests on
 * UrlString alone: the equality operators, Equals and GetHashCode all compare or hash only that
 * string, and the implicit string conversion returns it. The same ten values go through two paired
 * persistence paths, GetObjectData with the private deserialization constructor and
 * WriteXmlElement with ReadXmlElement, so a new property must be added to both pairs. The public
 * string setters require non-null values, while the explicit _ServerElement setters turn null into
 * an empty string first.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ServiceModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.ComTypes;

#endregion

namespace BriviNex.EasyOpc
{
    #region ServerElement

    /// <summary>
    /// Contains information gathered about an OPC server.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Description("Contains information gathered about an OPC server.")]
    [Designable]
    [Facet("BriviNex.EasyOpc.Forms.Internal.ServerElementContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(BaseLib.Media.IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [KnownType(typeof(OpcTechnologies))]
    [KnownType(typeof(ServerCategories))]
    [Guid("A1CE98D7-BA96-4572-9E44-BC2655161D14")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ServerElement))]
    [Instances("BriviNex.EasyOpcFactory.ServerElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Serializable]
    public sealed class ServerElement: Info, _ServerElement
        {
        #region Constants

        // Empty-string defaults for the string properties. The default constructor, the
        // DefaultValue attributes and both XML methods use them, so changing one changes what a
        // fresh instance holds and what the XML helpers are given as the default.
        public const string DefaultClsidString = "";
        public const string DefaultDescription = "";
        public const string DefaultLocation = "";
        public const string DefaultProgId = "";
        // Same value as the OpcTechnologies.None literal that the default constructor and the XML
        // methods pass directly; keep them in step if this default ever changes.
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.None;
        public const string DefaultUrlString = "";
        public const string DefaultVendor = "";
        public const string DefaultVersionIndependentProgId = "";

        // A Guid cannot be a compile-time constant, so the CLSID default is a static readonly
        // field rather than a const like the strings above.
        public static readonly Guid DefaultClsid = Guid.Empty;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement"/> class.
        /// </summary>
        public ServerElement():
            this(OpcTechnologies.None, DefaultUrlString, DefaultLocation, DefaultClsid, DefaultClsidString, DefaultProgId,
                DefaultVersionIndependentProgId, DefaultDescription, DefaultVendor, DefaultServerCategories)
            {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement"/> class.
        /// </summary>
        /// <param name="location">Server host location (machine name or IP address) that the browser uses to connect to it.</param>
        /// <param name="clsid">The class identifier (CLSID) of the server.</param>
        /// <param name="progId">The programmatic identifier (ProgID) of the server.</param>
        /// <param name="versionIndependentProgId">The version-independent programmatic identifier of the server.</param>
        /// <param name="description">Human-readable server description obtained from the browsing mechanism.
        /// This description can be replaced with an application-specific one.</param>
        /// <param name="vendor">The vendor of the server.</param>
        /// <param name="serverCategories">Server categories that were obtained from the browsing mechanism.</param>
        /// <param name="scheme">Scheme part of the UrlString property.</param>
        public ServerElement([NotNull] string location, Guid clsid, [NotNull] string progId,
            [NotNull] string versionIndependentProgId, [NotNull] string description, [NotNull] string vendor,
            [NotNull] ServerCategories serverCategories, [NotNull] string scheme):
                this(OpcTechnologies.Com, MakeUrlString(scheme, location, progId, clsid), location, clsid, clsid.ToString(),
                    progId, versionIndependentProgId, description, vendor, serverCategories)

            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(location, nameof(location));
            ContractUtils.RequiresNotNull(progId, nameof(progId));
            ContractUtils.RequiresNotNull(versionIndependentProgId, nameof(versionIndependentProgId));
            ContractUtils.RequiresNotNull(description, nameof(description));
            ContractUtils.RequiresNotNull(vendor, nameof(vendor));
            ContractUtils.RequiresNotNull(serverCategories, nameof(serverCategories));
            ContractUtils.RequiresNotNull(scheme, nameof(scheme));

            #endregion // Code Contracts
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement"/> class.
        /// </summary>
        /// <param name="technology">OPC technology of the server.</param>
        /// <param name="urlString">URL string of the server.</param>
        /// <param name="location">Host part of the <paramref name="urlString"/> URL string.</param>
        /// <param name="clsid">The class identifier (CLSID) of the server, as returned by the browsing mechanism.</param>
        /// <param name="clsidString">The CLSID string of the server.</param>
        /// <param name="progId">The programmatic identifier (ProgID) of the server.</param>
        /// <param name="versionIndependentProgId">The version-independent programmatic identifier of the server.</param>
        /// <param name="description">Human-readable server description obtained from the browsing mechanism.
        /// This description can be replaced with an application-specific one.</param>
        /// <param name="vendor">The vendor (the name of the company that built the server).</param>
        /// <param name="serverCategories">Server categories that were obtained from the browsing mechanism.</param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public ServerElement(OpcTechnologies technology, [NotNull] string urlString, [NotNull] string location,
            Guid clsid, [NotNull] string clsidString, [NotNull] string progId, [NotNull] string versionIndependentProgId,
            [NotNull] string description, [NotNull] string vendor, [NotNull] ServerCategories serverCategories)
            {
            #region Code Contracts

            // Each reference argument is checked before any property is assigned. technology and
            // clsid are value types and need no check. The property setters then apply the same
            // non-null rule again as they store each value.
            ContractUtils.RequiresNotNull(urlString, nameof(urlString));
            ContractUtils.RequiresNotNull(location, nameof(location));
            ContractUtils.RequiresNotNull(clsidString, nameof(clsidString));
            ContractUtils.RequiresNotNull(progId, nameof(progId));
            ContractUtils.RequiresNotNull(versionIndependentProgId, nameof(versionIndependentProgId));
            ContractUtils.RequiresNotNull(description, nameof(description));
            ContractUtils.RequiresNotNull(vendor, nameof(vendor));
            ContractUtils.RequiresNotNull(serverCategories, nameof(serverCategories));

            #endregion // Code Contracts
            // Assigning through the properties instead of the fields keeps the setter checks in
            // force. ServerCategories is stored as the reference the caller passed, so the caller
            // and this element share that object afterwards.
            Technology = technology;
            UrlString = urlString;
            Location = location;
            Clsid = clsid;
            ClsidString = clsidString;
            ProgId = progId;
            Description = description;
            Vendor = vendor;
            ServerCategories = serverCategories;
            VersionIndependentProgId = versionIndependentProgId;
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElement"/> class.
        /// </summary>
        /// <param name="serverElement">A server element used as a source.</param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerElement([NotNull] ServerElement serverElement):
            this(serverElement.Technology, serverElement.UrlString, serverElement.Location, serverElement.Clsid,
            serverElement.ClsidString, serverElement.ProgId, serverElement.VersionIndependentProgId, serverElement.Description,
            serverElement.Vendor, serverElement.ServerCategories)
            {
            #region Code Contracts

            // Passes every source value through the full constructor, including the source's
            // ServerCategories reference, so both elements share one ServerCategories object.
            // Clone, by contrast, gives the copy its own instance.
            ContractUtils.RequiresNotNull(serverElement, nameof(serverElement));

            #endregion // Code Contracts
            }

        // Deserialization constructor for binary serialization. It passes info to the base class.
        // The fields written by GetObjectData are read back here.
        private ServerElement([NotNull] SerializationInfo info, StreamingContext context): base(info, context)
            {
            #region Code Contracts

            // The formatter calls this private constructor through reflection. base(info, context)
            // has already restored the Info part before this body runs.
            ContractUtils.RequiresNotNull(info, nameof(info));

            #endregion // Code Contracts

            // Reads the ten values back under exactly the keys GetObjectData writes. GetValue
            // returns object, so the enum, Guid and ServerCategories values are cast here, and a
            // key renamed on one side only makes deserialization fail.
            Technology = (OpcTechnologies) info.GetValue("Technology", typeof(OpcTechnologies));
            UrlString = info.GetString("UrlString");
            Location = info.GetString("Location");
            Clsid = (Guid) info.GetValue("Clsid", typeof(Guid));
            ClsidString = info.GetString("ClsidString");
            ProgId = info.GetString("ProgId");
            Description = info.GetString("Description");
            Vendor = info.GetString("Vendor");
            ServerCategories = (ServerCategories) info.GetValue("ServerCategories", typeof(ServerCategories));
            VersionIndependentProgId = info.GetString("VersionIndependentProgId");
            }

        #endregion // Construction 

        #region Public Methods

        /// <summary>Returns the default <see cref="ServerCategories"/> instance.</summary>
        [NotNull]
        public static ServerCategories DefaultServerCategories
            {
            // Creates a new ServerCategories on every read, so code that changes the returned
            // object never alters the default that later callers see.
            get
                {
                #region Code Contracts

                // Declares the non-null result that ClassInvariant also states.
                ContractUtils.EnsuresNotNullResult<ServerCategories>();

                #endregion // Code Contracts

                // Because the object is new on every call, comparisons against it, as in
                // ShouldSerializeServerCategories, depend on how ServerCategories defines
                // equality, not on reference identity.
                return new ServerCategories();
                }
            }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="serverElement1">The first <see cref="ServerElement"/> instance.</param>
        /// <param name="serverElement2">The second <see cref="ServerElement"/> instance.</param>
        /// <returns>True if the two instances have the same Url string</returns>
        public static bool operator ==([CanBeNull] ServerElement serverElement1,
            [CanBeNull] ServerElement serverElement2)
            {
            // Covers both the same instance and the case where both operands are null, so two
            // nulls compare equal.
            if (ReferenceEquals(serverElement1, serverElement2))
                return true;

            // Reached only when exactly one operand is null, which can never equal a real element.
            if (ReferenceEquals(serverElement1, null) || ReferenceEquals(serverElement2, null))
                return false;

            // Goes to Equals(object), which checks the runtime type and then compares only
            // UrlString. Two elements that differ only in Description or Vendor are therefore
            // equal.
            return serverElement1.Equals(serverElement2);
            }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="serverElement1">The first <see cref="ServerElement"/> instance.</param>
        /// <param name="serverElement2">The second <see cref="ServerElement"/> instance.</param>
        /// <returns>True if the two instances have different Url strings.</returns>
        public static bool operator !=([CanBeNull] ServerElement serverElement1,
            [CanBeNull] ServerElement serverElement2)
            {
            // Defined as the negation of ==, so null handling and the UrlString-only comparison
            // carry over unchanged.
            return (!(serverElement1 == serverElement2));
            }

        /// <summary>
        /// Converts a server element into a string.
        /// </summary>
        /// <param name="serverElement">The <see cref="ServerElement"/> instance.</param>
        /// <returns>URL string of the server element, or null when the server element is null.</returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] ServerElement serverElement)
            {
            // This == resolves to the overloaded operator above. For a null argument,
            // ReferenceEquals(null, null) makes it return true, so the conversion yields null and
            // does not throw.
            if (serverElement == null)
                return null;
            return serverElement.UrlString;
            }

        #endregion // Public Methods

        #region Code Contract invariant container method

        // Code Contracts static invariant: the DefaultServerCategories property must never produce
        // null.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
            {
            Contract.Invariant(DefaultServerCategories != null);
            }

        // Code Contracts object invariant over the eight reference-type backing fields. Every
        // constructor, setter and deserialization path must leave all of them non-null.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
            {
            Contract.Invariant(_clsidString != null);
            Contract.Invariant(_description != null);
            Contract.Invariant(_location != null);
            Contract.Invariant(_progId != null);
            Contract.Invariant(_serverCategories != null);
            Contract.Invariant(_urlString != null);
            Contract.Invariant(_vendor != null);
            Contract.Invariant(_versionIndependentProgId != null);
            }

        #endregion // Code Contract invariant container method

        #region Private Static Methods

        [NotNull]
        private static string MakeUrlString([NotNull] string scheme, [NotNull] string location, [NotNull] string progId,
            Guid clsid)
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(scheme, nameof(scheme));
            ContractUtils.RequiresNotNull(location, nameof(location));
            ContractUtils.RequiresNotNull(progId, nameof(progId));
            ContractUtils.EnsuresNotNullResult<string>();

            #endregion // Code Contracts

            string device;

            // An empty location and the "." shorthand both mean the local machine, so both become
            // "localhost". Any other text, such as a host name or an IP address, is used as given.
            if (string.IsNullOrEmpty(location))
                device = "localhost";
            else
                device = location == "." ? "localhost" : location;

            return scheme + "://" + device + "/" + progId + "/" + clsid;
            }

        #endregion // Private Static Methods


        #region Public Properties

        /// <summary>Gets/sets Server's class identifier (CLSID) that does not vary between different locales. </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
        [Description("OPC server's class identifier (CLSID).")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public Guid Clsid { get; set; }

        /// <summary>Gets/sets Contains the CLSID string of the server.</summary>
        [DefaultValue(DefaultClsidString)]
        [Description("Contains the CLSID string of the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string ClsidString
            {
            // ClsidString is stored separately from Clsid. Setting either one never updates the
            // other; only the COM constructor derives the string from the Guid.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                // Promises a non-null result, which the setter's null check and ObjectInvariant
                // make true.
                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _clsidString;
                }
            // A null value must not reach the field, because ToString and the persistence methods
            // read it without checking.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _clsidString = value;
            }
            }

        /// <summary>Gets/sets User readable name for the OPC server.</summary>
        [DefaultValue(DefaultDescription)]
        [Description("User readable name for the OPC server.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("Acme OPC Server")]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Description
            {
            // Description is the second half of ToString's output, so editing it changes
            // DisplayString for COM callers but never changes equality.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _description;
                }
            // Requires non-null, matching the InvalidValue attribute, which expects
            // ArgumentNullException for null.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _description = value;
            }
            }

        /// <summary>Gets/sets The server's location.  </summary>
        [DefaultValue(DefaultLocation)]
        [Description("The server's location.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("ACOMPUTER")]
        [ValidValue("192.168.1.1")]
        [ValidValue("acomputer.acme.com")]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Location
            {
            // Location is kept apart from UrlString. Changing it later does not rebuild the URL
            // string, and equality still follows the old UrlString.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _location;
                }
            // Same non-null rule as the other string setters; the COM setter maps null to ""
            // before calling this.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _location = value;
            }
            }

        /// <summary>Gets/sets A string value indicating the programmatic identifier (ProgID) of the OPC server.</summary>
        [DefaultValue(DefaultProgId)]
        [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [ValidValue("Acme.OpcServer.1")]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string ProgId
            {
            // ProgId is one part of the URL string only at construction time; later changes here
            // leave UrlString as it was.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _progId;
                }
            // Requires a non-null ProgID; an empty string is accepted.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _progId = value;
            }
            }

        // Found by name through the System.ComponentModel Reset convention, so a property grid can
        // reset ServerCategories, which has no DefaultValue attribute. Each reset assigns a fresh
        // default instance.
        private void ResetServerCategories()
            {
            ServerCategories = DefaultServerCategories;
            }

        // Found by name through the ShouldSerialize convention. It compares against a newly
        // created default, so whether an unchanged collection counts as default depends on
        // ServerCategories' own equality.
        private bool ShouldSerializeServerCategories()
            {
            return (ServerCategories != DefaultServerCategories);
            }

        /// <summary>
        /// Gets/sets extended information about which specifications the OPC server claims to support.
        /// </summary>
        [Description("Information about which specifications the OPC server claims to support.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [ValidValues("BriviNex.EasyOpcFactory.ServerCategoriesInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof (ServerCategories))]
        public ServerCategories ServerCategories
            {
            // Plain pass-through to the backing field, with none of the contract checks the string
            // properties have.
            get { return _serverCategories; }
            set { _serverCategories = value; }
            }

        /// <summary>Gets/sets the OPC technology used.  </summary>
        [DefaultValue(OpcTechnologies.None)]
        [Description("Determines the OPC technology used.")]
        [PropertyBehavior(true)]
        [ValidValue(OpcTechnologies.Com)]
        [ValidValue(OpcTechnologies.Xml)]
        public OpcTechnologies Technology { get; set; }

        /// <summary>Gets/sets a URL string of the server.</summary>
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the server.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ValidValue("http://acme.com/opcserver")]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string UrlString
            {
            // UrlString alone decides equality and the hash code. Changing it on an element held
            // in a hash-based collection moves it to another bucket, so change it only while the
            // element is outside such collections.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _urlString;
                }
            // Requires non-null; an empty URL string is allowed and is the default.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _urlString = value;
            }
            }

        /// <summary>Gets/sets Vendor name. </summary>
        [DefaultValue(DefaultVendor)]
        [Description("Vendor name.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Vendor
            {
            // Vendor takes no part in equality, ToString or the URL string; it is only stored and
            // persisted.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _vendor;
                }
            // Same non-null rule as the other string setters.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _vendor = value;
            }
            }

        /// <summary>Gets/sets VersionIndependentProgId string value
        /// indicating the version-independent programmatic identifier of the OPC server application.</summary>
        [DefaultValue(DefaultVersionIndependentProgId)]
        [Description("Version-independent programmatic identifier of the OPC server application.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("Acme.OpcServer")]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string VersionIndependentProgId
            {
            // Stored only; like Vendor it affects neither equality nor the URL string.
            [SuppressMessage("BriviNex.Contracts", "CX5202:PostconditionMeetsStandard")]
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                return _versionIndependentProgId;
                }
            // Requires non-null; the COM interface setter maps null to "" before it gets here.
            set
            {
            #region Code Contracts

            ContractUtils.RequiresNotNull(value, nameof(value));

            #endregion // Code Contracts

            _versionIndependentProgId = value;
            }
            }

        #endregion // Public Properties

        #region Private Fields (persisted)

        // The backing fields are hidden from the debugger. The public properties guard them
        // against null and ObjectInvariant checks them, and both persistence paths read and write
        // them through those properties.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _clsidString;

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

        #endregion // Private Fields (persisted)

        #region Object.Equals and related methods

        /// <summary>
        /// Determines whether the specified object we are comparing to is the same as the current instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
            {
            // Quick null test first.
            if (ReferenceEquals(obj, null))
                return false;

            // Requires the exact runtime type, so an object of any other type, even one holding
            // the same URL string, is never equal.
            if (GetType() != obj.GetType())
                return false;

            // The cast cannot fail after the type check. The call binds to the private
            // ServerElement overload, not back to this method.
            ServerElement other = (ServerElement) obj;
            return Equals(other);
            }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="ServerElement"/>.</returns>
        public override int GetHashCode()
            {
            // Hashes the same single string that Equals compares, so equal elements always get
            // equal hash codes.
            return UrlString.GetHashCode();
            }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [NotNull]
        public override string ToString()
            {
            #region Code Contracts

            // The result is never null, because both fields are guarded non-null.
            ContractUtils.EnsuresNotNullResult<string>();

            #endregion // Code Contracts

            // Example: a default-constructed element has empty ClsidString and Description, so
            // this returns a single space.
            return _clsidString + " " + _description;
            }

        #endregion  // Object.Equals and related methods

        #region ICloneable and Info members

        /// <summary>
        /// Returns a "deep" copy (improved <see cref="ICloneable"/> implementation).
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public override object Clone()
            {
            // Delegates to DeepClone, which copies every field and then gives the clone its own
            // ServerCategories object.
            return DeepClone();
            }

        #endregion // ICloneable and Info members

        #region Internal methods

        /// <exclude/>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            #region Code Contracts

            // Written for ISerializable; the SerializationInfo must be non-null before the base
            // class and this method add values to it.
            NoContract.RequiresNotNull(info, nameof(info));

            #endregion // Code Contracts

            // The base class stores its own data first, then this method adds the ten values under
            // the keys the private constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("Technology", Technology);
            info.AddValue("UrlString", UrlString);
            info.AddValue("Location", Location);
            info.AddValue("Clsid", Clsid);
            info.AddValue("ClsidString", ClsidString);
            info.AddValue("ProgId", ProgId);
            info.AddValue("Description", Description);
            info.AddValue("Vendor", Vendor);
            // ServerCategories is stored as an object, so its type must itself be serializable for
            // the binary formatter to succeed.
            info.AddValue("ServerCategories", ServerCategories);
            info.AddValue("VersionIndependentProgId", VersionIndependentProgId);
            }

        #endregion // Internal methods

        #region _ServerElement Members

        // COM clients get the same clsid-plus-description text as ToString.
        string _ServerElement.DisplayString
            {
            get { return ToString(); }
            }

        string _ServerElement.ClsidString
            {
            get { return ClsidString; }
            // COM callers can pass null, and the public setter would reject it, so null is stored
            // as an empty string. The same mapping applies to every string setter below.
            set { ClsidString = value ?? ""; }
            }

        string _ServerElement.Description
            {
            get { return Description; }
            set { Description = value ?? ""; }
            }

        string _ServerElement.Location
            {
            get { return Location; }
            // A null location from COM becomes "", which MakeUrlString would also treat as
            // localhost, though setting it here never rebuilds UrlString.
            set { Location = value ?? ""; }
            }

        string _ServerElement.ProgId
            {
            get { return ProgId; }
            set { ProgId = value ?? ""; }
            }

        string _ServerElement.UrlString
            {
            get { return UrlString; }
            // Even through COM, changing the URL string changes this element's equality and hash
            // code.
            set { UrlString = value ?? ""; }
            }

        string _ServerElement.Vendor
            {
            get { return Vendor; }
            set { Vendor = value ?? ""; }
            }

        string _ServerElement.VersionIndependentProgId
            {
            get { return VersionIndependentProgId; }
            set { VersionIndependentProgId = value ?? ""; }
            }

        // Explicit interface member that returns the runtime type from object.GetType, so COM
        // clients can reach the type without the hidden non-virtual method.
        Type _ServerElement.GetType()
            {
            return GetType();
            }

        #endregion // _ServerElement Members

        #region XML Serialization

        /// <exclude/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
            {
            #region Code Contracts

            // The XML path works like the binary one: the base element data comes first, then this
            // type's values.
            NoContract.RequiresNotNull(reader, nameof(reader));

            #endregion // Code Contracts

            // Lets the base class consume its own elements before this type reads the elements it
            // owns.
            base.ReadXmlElement(reader);

            // Each read names an element in XmlNs and gives a fallback value. The element names,
            // order and defaults here mirror WriteXmlElement, so keep both lists in step.
            Technology = reader.ReadElementContentAsEnumWithDefault<OpcTechnologies>("Technology", XmlNs, OpcTechnologies.None);

            // The string fallbacks are the same Default constants the writer passes, so a value
            // equal to its default is handled alike on both sides.
            UrlString = reader.ReadElementContentAsStringWithDefault("UrlString", XmlNs, DefaultUrlString);
            Location = reader.ReadElementContentAsStringWithDefault("Location", XmlNs, DefaultLocation);
            
            // Clsid and ClsidString are read separately and stay independent after loading, as
            // they are in memory.
            Clsid = reader.ReadElementContentAsGuidWithDefault("Clsid", XmlNs, DefaultClsid);
            ClsidString = reader.ReadElementContentAsStringWithDefault("ClsidString", XmlNs, DefaultClsidString);
            
            ProgId = reader.ReadElementContentAsStringWithDefault("ProgId", XmlNs, DefaultProgId);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            Vendor = reader.ReadElementContentAsStringWithDefault("Vendor", XmlNs, DefaultVendor);
            // The fallback is a fresh DefaultServerCategories instance, so a loaded element never
            // shares its categories object with another.
            ServerCategories = reader.DeserializeWithDefault<ServerCategories>("ServerCategories", XmlNs, DefaultServerCategories);
            VersionIndependentProgId = reader.ReadElementContentAsStringWithDefault("VersionIndependentProgId", XmlNs, DefaultVersionIndependentProgId);
            }

        /// <exclude/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
            {
            #region Code Contracts

            // Mirrors ReadXmlElement; a writer must be supplied.
            NoContract.RequiresNotNull(writer, nameof(writer));

            #endregion // Code Contracts

            // The base content is written first, matching the order in which ReadXmlElement
            // consumes it.
            base.WriteXmlElement(writer);

            // Every write passes the current value together with the default that ReadXmlElement
            // uses as its fallback for the same element name.
            writer.WriteElementStringAsEnumWithDefault("Technology", XmlNs, Technology, OpcTechnologies.None);

            writer.WriteElementStringWithDefault("UrlString", XmlNs, UrlString, DefaultUrlString);
            writer.WriteElementStringWithDefault("Location", XmlNs, Location, DefaultLocation);

            writer.WriteElementStringAsGuidWithDefault("Clsid", XmlNs, Clsid, DefaultClsid);
            writer.WriteElementStringWithDefault("ClsidString", XmlNs, ClsidString, DefaultClsidString);

            writer.WriteElementStringWithDefault("ProgId", XmlNs, ProgId, DefaultProgId);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            writer.WriteElementStringWithDefault("Vendor", XmlNs, Vendor, DefaultVendor);
            // The comparison against the default goes through DefaultServerCategories, which
            // builds a new instance here as well.
            writer.SerializeWithDefault("ServerCategories", XmlNs, ServerCategories, DefaultServerCategories);
            writer.WriteElementStringWithDefault("VersionIndependentProgId", XmlNs, VersionIndependentProgId, DefaultVersionIndependentProgId);
            }

        // Namespace shared by every element this type reads and writes. Changing it breaks reading
        // XML written with the old namespace.
        [NotNull]
        private string XmlNs
            {
            get
                {
                #region Code Contracts

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion // Code Contracts

                // Appends "EasyOpc/" to the library-wide prefix from XmlConstants.
                return XmlConstants.DefaultPrefixXmlNs + "EasyOpc/";
                }
            }

        #endregion // XML Serialization

        #region Private Methods

        // MemberwiseClone keeps the exact runtime type and the base-class state without running
        // any constructor. The strings can be shared because they are immutable.
        [NotNull]
        private ServerElement DeepClone()
            {
            #region Code Contracts

            ContractUtils.EnsuresNotNullResult<ServerElement>();

            #endregion // Code Contracts

            // Do not use "new ServerElement()" here.
            ServerElement newInstance = (ServerElement) MemberwiseClone();
            // Replaces the shared reference with a separate ServerCategories built from the
            // current one, so changing the clone's categories object leaves the original alone.
            newInstance.ServerCategories = new ServerCategories(ServerCategories);

            return newInstance;
            }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] ServerElement other)
            {
            #region Code Contracts

            // Callers reach this only after the null and type checks in Equals(object).
            ContractUtils.RequiresNotNull(other, nameof(other));

            #endregion // Code Contracts

            return (UrlString == other.UrlString);
            }

        #endregion // Private Methods
        }

    #endregion // ServerElement
}
