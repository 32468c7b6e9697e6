/*
 * Describes an OPC server as an endpoint and passes every way of naming one to the
 * ObjectDescriptor base constructors. The constructors chain inward: a Guid becomes its braced
 * string, a ComClassRegistration becomes its ObjectId, and a ServerElement becomes its UrlString
 * plus network security. The static From* factories and the implicit conversions turn null input
 * into a null result; only the Guid form returns an instance for every input. Equality and hashing
 * defer to the endpoint base, and Technology is worked out from the URL scheme. COM clients use
 * the explicit _ServerDescriptor members, which turn a null into "" before storing it.
 */
using System; // To get [Serializable].
using System.Diagnostics.CodeAnalysis; // To get [ExcludeFromCodeCoverage], [SuppressMessage].
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices; // To get [Guid], [ClassInterface], [ComVisible], [ComDefaultInterface], [ComUnregisterFunction], [ComRegisterFunction].
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc
{
    #region Component Model

    // Designers edit instances through the named editor and ServerDescriptorConverter, whose
    // ConvertFrom turns an empty string into a default-constructed instance.
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ServerDescriptor))]
    [Guid(ServerDescriptorConstants.Clsid)]
    [ComVisible(true)]
    [MembersFrom(typeof(_ObjectDescriptor))]
    [Editor("BriviNex.EasyOpc.Design.ServerDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [TypeConverter(typeof(ServerDescriptorConverter))]
    [Designable]
    [Instances(typeof(ServerDescriptor))]
    [Instances("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    #endregion
    [CLSCompliant(true)]
    [Description(
        "Contains information necessary to identify and connect to an OPC server, " +
        "such as the server's ProgID.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public class ServerDescriptor : ObjectDescriptor, _ServerDescriptor, ICloneable
    {
        #region Constants and static fields

        /// <summary>
        /// DefaultScheme is the DA scheme, so DefaultUrlString is "opcda:", a scheme with nothing
        /// after the colon; DefaultUri and the UrlString default value both use it.
        /// </summary>
        public const string DefaultScheme = OpcDAScheme;
        public const string DefaultUrlString = DefaultScheme + ":";
        public const string OpcAEScheme = "opcae";
        public const string OpcBatchScheme = "batch";
        public const string OpcDAScheme = "opcda";
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hda")]
        public const string OpcHdaScheme = "opchda";
        public const string OpcDXScheme = "opcdx";
        public const string OpcXmlDAScheme = "opc.xmlda";
        /// <summary>
        /// Technology maps the default "opcda" scheme to Com, so this constant matches what a
        /// default instance reports.
        /// </summary>
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.Com;

        #endregion

        #region Constructor and Factory Methods

        /// <summary>
        /// Passes an empty machine name and an empty object id; the Null property returns an
        /// instance built this way.
        /// </summary>
        public ServerDescriptor()
            : this("", "")
        {
        }

        /// <summary>
        /// Uses an empty machine name and takes the object id from the registration in the chained
        /// constructor.
        /// </summary>
        public ServerDescriptor([NotNull] ComClassRegistration comClassRegistration)
            : this("", comClassRegistration)
        {
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
        }

        /// <summary>
        /// The object id is read from comClassRegistration.ObjectId in the chained call, before
        /// this body runs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] string machineName, [NotNull] ComClassRegistration comClassRegistration)
            : this(machineName, comClassRegistration.ObjectId)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
        }

        /// <summary>
        /// Guid.ToString("B") gives the 32 hex digits in hyphenated groups wrapped in braces, and
        /// that text becomes the object id.
        /// </summary>
        public ServerDescriptor([NotNull] string machineName, Guid clsid)
            : this(machineName, clsid.ToString("B"))
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
        }

        /// <summary>
        /// Every machine-name-plus-object-id overload ends here, and both strings go unchanged to
        /// the base.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ServerDescriptor([NotNull] string machineName, [NotNull] string objectId)
            : base(machineName, objectId)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(objectId, "objectId");
        }

        /// <summary>
        /// Same as the (machineName, clsid) form with an empty machine name.
        /// </summary>
        public ServerDescriptor(Guid clsid)
            : this("", clsid)
        {
        }

        /// <summary>
        /// Hands the whole descriptor string to the base; FromString and the string implicit
        /// conversion end here for non-null input.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public ServerDescriptor([NotNull] string descriptorString)
            : base(descriptorString)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
        }

        /// <summary>
        /// ServerDescriptorConverter names this constructor in its InstanceDescriptor when the
        /// endpoint's NetworkSecurity is not null-valued, so changing its signature breaks
        /// designer-generated code.
        /// </summary>
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public ServerDescriptor([NotNull] string descriptorString, [NotNull] NetworkSecurity networkSecurity)
            : base(descriptorString, networkSecurity)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
        }

        /// <summary>
        /// location is only checked for null and is never stored; the descriptor is built only from
        /// serverElement.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] string location, [NotNull] ServerElement serverElement)
            : this(serverElement)
        {
            ContractUtils.RequiresNotNull(location, "location");
            ContractUtils.RequiresNotNull(serverElement, "serverElement");
            // Requires ServerClass to be non-null, although the descriptor is built from the
            // element's UrlString.
            Contract.Requires(serverElement.ServerClass != null);
        }


        /// <summary>
        /// Copy constructor; the base copies the state from serverDescriptor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
            : base(serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        }

        /// <summary>
        /// Uses EndpointDescriptor.DefaultNetworkSecurity, so an element converted implicitly or
        /// through FromServerElement gets the default security.
        /// </summary>
        public ServerDescriptor([NotNull] ServerElement serverElement)
            : this(serverElement, EndpointDescriptor.DefaultNetworkSecurity)
        {
            ContractUtils.RequiresNotNull(serverElement, "serverElement");
            // The "serverElement == null ||" guard keeps these conditions from dereferencing null;
            // the null case itself is left to RequiresNotNull above.
            Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.UrlString != null));
            Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.Location != null));
            Contract.Requires((serverElement == null) || (serverElement.ServerClass != null));
        }

        /// <summary>
        /// Only serverElement.UrlString reaches the descriptor, through the (string,
        /// NetworkSecurity) constructor; Location and ServerClass appear only in the preconditions.
        /// </summary>
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] ServerElement serverElement, [NotNull] NetworkSecurity networkSecurity)
            : this(serverElement.UrlString, networkSecurity)
        {
            ContractUtils.RequiresNotNull(serverElement, "serverElement");
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
            Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.UrlString != null));
            Contract.Requires<ArgumentException>((serverElement == null) || (serverElement.Location != null));
            Contract.Requires((serverElement == null) || (serverElement.ServerClass != null));
        }

        /// <summary>
        /// Deserialization constructor; the base restores all state from info.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ServerDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new Uri on each call, and RelativeOrAbsolute lets "opcda:" parse even though
        /// nothing follows the scheme.
        /// </summary>
        [NotNull]
        public static Uri DefaultUri
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Uri>();
                return new Uri(DefaultUrlString, UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Returns a new default instance on each call, not a shared one, so compare against it
        /// with == or Equals rather than by reference.
        /// </summary>
        [NotNull]
        public static ServerDescriptor Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return new ServerDescriptor();
            }
        }

        #endregion

        #region Equals and Operators

        /// <summary>
        /// Adds nothing to the comparison, because equality is entirely the EndpointDescriptor one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ServerDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return base.Equals((EndpointDescriptor) other);
        }

        /// <summary>
        ///   Returns true if the two given instances are equal.
        /// </summary>
        /// <param name="left">
        ///   The left side of the comparison.
        /// </param>
        /// <param name="right">
        ///   The right side of the comparison.
        /// </param>
        public static bool operator ==(
            [CanBeNull] ServerDescriptor left,
            [CanBeNull] ServerDescriptor right)
        {
            // Two nulls, or the same reference, are equal; exactly one null is unequal; otherwise
            // the typed Equals decides.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null))
                return false;
            if (ReferenceEquals(right, null))
                return false;
            // Binds to the typed Equals overload, so unlike Equals(object) this path does not
            // compare runtime types.
            return left.Equals(right);
        }

        /// <summary>
        ///   Returns true if the two given instances are not equal.
        /// </summary>
        /// <param name="left">
        ///   The left side of the comparison.
        /// </param>
        /// <param name="right">
        ///   The right side of the comparison.
        /// </param>
        public static bool operator !=(
            [CanBeNull] ServerDescriptor left,
            [CanBeNull] ServerDescriptor right)
        {
            // Defined as the negation of ==, so the two operators always agree, including for null
            // operands.
            return !(left == right);
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Needs the exact same runtime type, so a derived instance never equals a plain
        /// ServerDescriptor through this overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ServerDescriptor) obj);
        }

        /// <summary>
        /// Uses the base hash to match the base equality that Equals relies on.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Implicit Conversion Operators

        /// <summary>
        /// Each implicit conversion forwards to the matching From* factory and keeps its null-in,
        /// null-out behaviour.
        /// </summary>
        [CanBeNull]
        public static implicit operator ServerDescriptor([CanBeNull] ComClassRegistration comClassRegistration)
        {
            return FromComClassRegistration(comClassRegistration);
        }

        /// <summary>
        /// A Guid can't be null, so this conversion always produces an instance.
        /// </summary>
        [NotNull]
        public static implicit operator ServerDescriptor(Guid clsid)
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return FromGuid(clsid);
        }

        [CanBeNull]
        public static implicit operator ServerDescriptor([CanBeNull] ServerElement serverElement)
        {
            return FromServerElement(serverElement);
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static implicit operator ServerDescriptor([CanBeNull] string descriptorString)
        {
            return FromString(descriptorString);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Null gives null; otherwise the (ComClassRegistration) constructor runs.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromComClassRegistration(
            [CanBeNull] ComClassRegistration comClassRegistration)
        {
            return (comClassRegistration == null) ? null : new ServerDescriptor(comClassRegistration);
        }

        /// <summary>
        /// Equivalent to new ServerDescriptor(clsid) with an empty machine name.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromGuid(Guid clsid)
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return new ServerDescriptor(clsid);
        }

        /// <summary>
        /// Null gives null; otherwise the descriptor takes the element's URL string and the default
        /// network security.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromServerElement([CanBeNull] ServerElement serverElement)
        {
            return (serverElement == null) ? null : new ServerDescriptor(serverElement);
        }

        /// <summary>
        /// Null gives null, but an empty string still produces an instance built from "".
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromString([CanBeNull] string descriptorString)
        {
            return (descriptorString == null) ? null : new ServerDescriptor(descriptorString);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Stored in BackStore under this property; the setter rejects null, and
        /// RefreshProperties.All makes designers re-read the other properties after a change.
        /// </summary>
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [Editor("BriviNex.EasyOpc.Design.ServerClassEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue("")]
        [Description("Contains ProgID or {CLSID} of the OPC server.")]
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BackStore.GetValue<string>(this);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                BackStore.MaybeSetValue(this, value);
            }
        }

        [DefaultValue(OpcTechnologies.Com)]
        [Description("Determines the OPC technology used.")]
        public OpcTechnologies Technology
        {
            // The scheme is canonicalized and then matched against fixed lists: for example
            // "opcda" or "dcom" gives Com, "https" or "opc.xmlda" gives Xml, and any other scheme
            // gives Unknown.
            get
            {
                // A descriptor without a scheme can't be classified, so it reports Unknown.
                if (Scheme == null)
                {
                    // We don't know.
                    return OpcTechnologies.Unknown;
                }

                string scheme = UriUtilities.CanonicalizeScheme(Scheme);
                switch (scheme)
                {
                    case "dcom":
                    case OpcAEScheme:
                    case OpcBatchScheme:
                    case OpcDAScheme:
                    case OpcDXScheme:
                    case OpcHdaScheme:
                        return OpcTechnologies.Com;

                    case "http":
                    case "https":
                    case OpcXmlDAScheme:
                        return OpcTechnologies.Xml;

                    default:
                        // We don't know to which technology this scheme belongs.
                        return OpcTechnologies.Unknown;
                }
            }
        }

        /// <summary>
        /// The getter and setter pass straight through to base.Uri; this declaration exists to
        /// carry its own attributes, which keep the property out of XML and data-contract
        /// serialization and hide it from designer code generation.
        /// </summary>
        [PropertyBehavior(true)]
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("URI Builder")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Gets or sets the Uri instance for this resource descriptor.")]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [RefreshProperties(RefreshProperties.All)]
        [CanBeNull]
        public new Uri Uri
        {
            get { return base.Uri; }
            set { base.Uri = value; }
        }

        /// <summary>
        /// Stored in BackStore like ServerClass, with the same non-null rule; its default value is
        /// the "opcda:" default URL string.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("A URL string of the resource.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [DefaultValue(DefaultUrlString)]
        [NotNull]
        public string UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BackStore.GetValue<string>(this);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                BackStore.MaybeSetValue(this, value);
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference-type fields, including any back-store
        /// data, are shared with the original.
        /// </summary>
        [NotNull]
        private ServerDescriptor Clone()
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return (ServerDescriptor) MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Adds no fields of its own, so the serialized data is exactly the base's and the
        /// protected deserialization constructor reads it back.
        /// </summary>
        [SecurityCritical]
#pragma warning disable 1591
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }
#pragma warning restore 1591
        #endregion

        #region _ServerDescriptor Implementation, hiding those properties

        /// <summary>
        /// COM clients get the display text from ToString.
        /// </summary>
        string _ServerDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// A null from COM is stored as "", which keeps the non-null rule of the UrlString setter.
        /// </summary>
        string _ServerDescriptor.UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return UrlString;
            }
            set { UrlString = value ?? ""; }
        }

        #endregion

        #region ObjectDescriptor Overrides

        /// <summary>
        /// Each of these explicit members reads the base value with a non-null guarantee and turns
        /// null into "" when writing, so COM callers never trip the base null checks.
        /// </summary>
        string _ServerDescriptor.ClsidString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.ClsidString;
            }
            set { base.ClsidString = value ?? ""; }
        }

        string _ServerDescriptor.Location
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.Location;
            }
            set { base.Location = value ?? ""; }
        }

        string _ServerDescriptor.MachineName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.MachineName;
            }
            set { base.MachineName = value ?? ""; }
        }

        string _ServerDescriptor.ObjectId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.ObjectId;
            }
            set { base.ObjectId = value ?? ""; }
        }

        string _ServerDescriptor.ProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.ProgId;
            }
            set { base.ProgId = value ?? ""; }
        }

        #endregion

        #region EndpointDescriptor Hook Methods

        /// <summary>
        /// New descriptors start with the OPC DA scheme, which is the same as DefaultScheme.
        /// </summary>
        protected override string InitialScheme
        {
            get { return OpcDAScheme; }
        }

        #endregion

        #region Public properties implementing the _ServerDescriptor interface

        /// <summary>
        /// Writes through the public ServerClass setter, after turning null into "".
        /// </summary>
        string _ServerDescriptor.ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ServerClass;
            }
            set { ServerClass = value ?? ""; }
        }

        #endregion

        #region Default Value Support

        /// <summary>
        /// Follows the ResetX/ShouldSerializeX designer convention for Uri: reset sets the default
        /// URI again.
        /// </summary>
        protected void ResetUri()
        {
            Uri = DefaultUri;
        }

        /// <summary>
        /// Compares string forms: a null Uri, or one that prints as "opcda:", is not serialized.
        /// </summary>
        protected bool ShouldSerializeUri()
        {
            if (Uri == null)
                return false;
            return (Uri.ToString() != DefaultUri.ToString());
        }

        #endregion

        #region Component Class Extensions

        #region CLSID Membership

        /// <summary>
        /// Gives COM callers the runtime type through the interface, so a derived instance reports
        /// its own type.
        /// </summary>
        System.Type _ServerDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion

        #endregion
    }
}
