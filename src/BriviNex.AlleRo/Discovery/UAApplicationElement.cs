using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using BriviNex.EasyOpc.UA.Discovery.Extensions;



namespace BriviNex.EasyOpc.UA.Discovery
{

/// <summary>
/// Contains OPC UA application registration information.
/// </summary>

[ToolboxBitmap(typeof(UAApplicationElement), "application-form.png")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAApplicationElement))]
[ComVisible(true)]
[Guid("3D846508-1E61-411E-A668-825905CB13CE")]
[Description("Contains OPC UA application registration information.")]
[DisplayName("OPC-UA Application Element")]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAApplicationElementInstances, BriviNex.EasyOpcFactory, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Instances(typeof(UAApplicationElement))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, " + BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " + BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, " + BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, " + BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, " + BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, "+BriviNex.BaseLib.Constants.FullAssemblyVersionAndPublicKeyToken)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAApplicationElementControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
[InheritTesters(false)]
public class UAApplicationElement : Info, ComTypes._UAApplicationElement, IUAReadOnlyApplicationElement
{
    // * CONSTANTS *

    public const UAApplicationTypes DefaultApplicationType = UAApplicationTypes.None;


    // * FIELDS *

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _applicationName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAApplicationTypes _applicationType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _applicationUriString;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private StringCollection _discoveryUriStrings;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _productUriString;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private StringCollection _serverCapabilities;


    // * CONSTRUCTION *

    /// <summary>
    /// Default constructor for the <see cref="UAApplicationElement"/> class.
    /// </summary>
    /// <remarks>The new object has an empty discovery URL. Other properties are set to their defaults.</remarks>

    [ThrowsNothing]
    public UAApplicationElement()
        : this("")
    {
    }

    /// <summary>
    /// Copy constructor for the <see cref="UAApplicationElement"/> class.
    /// </summary>
    /// <param name="applicationElement">The application to copy from.</param>

    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement([NotNull] IUAReadOnlyApplicationElement applicationElement)
        : this(Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).ApplicationType,
            Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).DiscoveryUriStrings,
            Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).ApplicationName,
            Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).ProductUriString,
            Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).ApplicationUriString,
            Always.PassThroughNonNull(applicationElement, nameof(applicationElement)).ServerCapabilities)
    {
    }

    /// <summary>
    /// Constructor for the <see cref="UAApplicationElement"/> class that initializes a single discovery URL string.
    /// </summary>
    /// <param name="discoveryUriString">The discovery URL to initialize with.</param>

    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement([NotNull] string discoveryUriString)
        : this(Always.PassThroughNonNull(discoveryUriString, nameof(discoveryUriString)), "", "", "")
    {
    }

    /// <summary>
    /// Constructor for the <see cref="UAApplicationElement"/> class that
    /// initializes the most commonly used properties.
    /// </summary>
    /// <param name="discoveryUriString">Discovery URL to initialize with.</param>
    /// <param name="applicationName">Application name to initialize with.</param>
    /// <param name="productUriString">Product URI to initialize with.</param>
    /// <param name="applicationUriString">Application URI to initialize with.</param>

    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement(
        [NotNull] string discoveryUriString, [NotNull] string applicationName, [NotNull] string productUriString,
        [NotNull] string applicationUriString)
        : this(UAApplicationTypes.None, Always.PassThroughNonNull(discoveryUriString, nameof(discoveryUriString)),
            Always.PassThroughNonNull(applicationName, nameof(applicationName)),
            Always.PassThroughNonNull(productUriString, nameof(productUriString)),
            Always.PassThroughNonNull(applicationUriString, nameof(applicationUriString)))
    {
    }

    /// <summary>
    /// Constructor for the <see cref="UAApplicationElement"/> class with commonly used properties.
    /// </summary>
    /// <param name="serverName">Server display name.</param>
    /// <param name="discoveryUrlString">Discovery URL string.</param>
    /// <param name="serverCapabilities">Server capabilities.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement(
        [NotNull] string serverName, [NotNull] string discoveryUrlString,
        [NotNull] IEnumerable<string> serverCapabilities)
        : this(UAApplicationTypesUtilities.FromServerCapabilities(
            Always.PassThroughNonNull(serverCapabilities, nameof(serverCapabilities))).SanitizePermittedCombination(),
            new[] { Always.PassThroughNonNull(discoveryUrlString, nameof(discoveryUrlString)) },
            Always.PassThroughNonNull(serverName, nameof(serverName)),
            "", "", Always.PassThroughNonNull(serverCapabilities, nameof(serverCapabilities)))
    {
    }

    /// <summary>
    /// Constructor for the <see cref="UAApplicationElement"/> class that initializes all properties.
    /// </summary>
    /// <param name="applicationType">Application type to initialize with.</param>
    /// <param name="discoveryUriString">Discovery URL to initialize with.</param>
    /// <param name="applicationName">Application name to initialize with.</param>
    /// <param name="productUriString">Product URI to initialize with.</param>
    /// <param name="applicationUriString">Application URI to initialize with.</param>

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement(
        UAApplicationTypes applicationType, [NotNull] string discoveryUriString, [NotNull] string applicationName,
        [NotNull] string productUriString, [NotNull] string applicationUriString)
        : this(applicationType, new[] { Always.PassThroughNonNull(discoveryUriString, nameof(discoveryUriString)) },
            Always.PassThroughNonNull(applicationName, nameof(applicationName)),
            Always.PassThroughNonNull(productUriString, nameof(productUriString)),
            Always.PassThroughNonNull(applicationUriString, nameof(applicationUriString)), Array.Empty<string>())
    {
    }

    /// <summary>
    /// Constructor for the <see cref="UAApplicationElement"/> class that initializes all properties.
    /// </summary>
    /// <param name="applicationType">Application type to initialize with.</param>
    /// <param name="discoveryUriStrings">Discovery URLs to initialize with.</param>
    /// <param name="applicationName">Application name to initialize with.</param>
    /// <param name="productUriString">Product URI to initialize with.</param>
    /// <param name="applicationUriString">Application URI to initialize with.</param>
    /// <param name="serverCapabilities">Server capabilities.</param>

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public UAApplicationElement(
        UAApplicationTypes applicationType, [NotNull] IEnumerable<string> discoveryUriStrings,
        [NotNull] string applicationName, [NotNull] string productUriString, [NotNull] string applicationUriString,
        [NotNull] IEnumerable<string> serverCapabilities)
    {
        // Contract  
        Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
        Always.RequiresNotNull(applicationName, nameof(applicationName));
        Always.RequiresNotNull(productUriString, nameof(productUriString));
        Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
        Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

        // Initialization
        _applicationName = applicationName;
        // Assigned through the property rather than the field, so an impermissible type
        // combination throws ArgumentException here too.
        ApplicationType = applicationType;
        _applicationUriString = applicationUriString;
        _discoveryUriStrings = new StringCollection(discoveryUriStrings);
        _productUriString = productUriString;
        // ToList enumerates the caller's sequence exactly once, so the stored collection does not
        // depend on the source afterwards.
        _serverCapabilities = new StringCollection(serverCapabilities.ToList());
    }

    /// <summary>
    /// Serialization info constructor for the <see cref="UAApplicationElement"/> class.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> object.</param>
    /// <param name="context">The <see cref="StreamingContext"/> structure.</param>

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAApplicationElement(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The entry names read here must match those written in GetObjectData, or deserialization
        // throws SerializationException.
        _applicationName = info.GetStringNotNull("ApplicationName");
        // Goes through the setter, so a deserialized type combination is validated the same way as
        // one set by a caller.
        ApplicationType = info.GetObject<UAApplicationTypes>("ApplicationType");
        _applicationUriString = info.GetStringNotNull("ApplicationUriString");
        _discoveryUriStrings = info.GetObjectNotNull<StringCollection>("DiscoveryUriStrings");
        _productUriString = info.GetStringNotNull("ProductUriString");
        _serverCapabilities = info.GetObjectNotNull<StringCollection>("ServerCapabilities");
    }


    // * COMPARISON OPERATORS *

    /// <summary>
    /// Determines whether the specified instances are equal.
    /// </summary>
    /// <param name="left">The first instance to compare. Can be a <c>null</c> reference.</param>
    /// <param name="right">The second instance to compare. Can be a <c>null</c> reference.</param>
    /// <returns><c>true</c> if the objects are equal, <c>false</c> otherwise.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAApplicationElement left, [CanBeNull] UAApplicationElement right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified instances are unequal.
    /// </summary>
    /// <param name="left">The first instance to compare. Can be a <c>null</c> reference.</param>
    /// <param name="right">The second instance to compare. Can be a <c>null</c> reference.</param>
    /// <returns><c>true</c> if the objects are unequal, <c>false</c> otherwise.</returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAApplicationElement left, [CanBeNull] UAApplicationElement right)
    {
        return !Equals(left, right);
    }


    // * CONVERSION OPERATORS *

    /// <summary>
    /// Converts the <see cref="UAApplicationElement"/> instance
    /// to a <see cref="UAEndpointDescriptor"/> instance, as used by the library.
    /// </summary>
    /// <param name="applicationElement">The instance to convert.</param>
    /// <returns>The new <see cref="UAEndpointDescriptor"/> instance.</returns>
    [CanBeNull]
    [ThrowsNothing]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static implicit operator UAEndpointDescriptor([CanBeNull] UAApplicationElement applicationElement)
    {
        // A null element converts to null instead of throwing. Otherwise the descriptor is built
        // from DiscoveryUriString.
        return applicationElement?.ToUAEndpointDescriptor();
    }


    // * MARSHAL-BY-VALUE PROPERTIES *

    /// <summary>
    /// Gets or sets the descriptive name of the application.
    /// </summary>
    /// <value>A string containing the name.</value>
    [Description("A descriptive name for the application (not necessarily unique).")]
    [DefaultValue("")]
    [DisplayName("Application Name")]
    [PropertyBehavior(true)]
    [Display(AutoGenerateField = true, Order = 12, ShortName = "Application\nName")]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " + Constants.FullAssemblyVersionAndPublicKeyToken)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string ApplicationName
    {
        [ThrowsNothing]
        get => _applicationName;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            _applicationName = value;
        }
    }

    /// <summary>
    /// Gets or sets the type of application.
    /// </summary>
    [Category("Communication")]
    [PropertyBehavior(true)]
    [Description("The type of application.")]
    [DisplayName("Application Type")]
    [DefaultValue(DefaultApplicationType)]
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Application\nType")]
    [ColumnDisplay(MaximumWidth = 16)]
    public UAApplicationTypes ApplicationType
    {
        [ThrowsNothing]
        get => _applicationType;

        [Throws(typeof(ArgumentException))]
        set
        {
            // Contract
            Always.Requires(value.IsPermittedCombination(), "The combination of application types is not permissible for an application");

            _applicationType = value;
        }
    }


    /// <summary>
    /// Gets or sets application URI.
    /// </summary>
    [Description("Application URI. A unique identifier for the application instance.")]
    [DisplayName("Application URI")]
    [PropertyBehavior(false)]
    [Display(AutoGenerateField = false, Order = 13, ShortName = "Application\nURI")]
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 1)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Uri ApplicationUri
    {
        // SafeCreate is used so that a string that is not a valid URI never makes the getter
        // throw.
        [ThrowsNothing]
        get => UriUtilities.SafeCreate(_applicationUriString);

        [ThrowsNothing]
        set
        {
            // A null Uri is ignored and the stored string is kept. A non-null Uri stores its
            // original text, not a normalized form.
            if (value != null)
                _applicationUriString = value.OriginalString;
        }
    }


    /// <summary>
    /// Gets or sets application URI as a string.
    /// </summary>
    [Category("Identification")]
    [Description("Application URI string. A unique identifier for the application instance.")]
    [DisplayName("Application URI String")]
    [PropertyBehavior(true)]
    [Display(AutoGenerateField = false, Order = 14, ShortName = "Application\nURI String")]
    [DefaultValue("")]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " + Constants.FullAssemblyVersionAndPublicKeyToken)]
    [ColumnDisplay(RefinementRank = 3)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string ApplicationUriString
    {
        [ThrowsNothing]
        get => _applicationUriString;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            _applicationUriString = value;
        }
    }

    [ThrowsNothing]
    private bool ShouldSerializeApplicationUri()
    {
        // An empty string counts as the default, so designers do not persist it.
        return !String.IsNullOrEmpty(ApplicationUriString);
    }

    [ThrowsNothing]
    private void ResetApplicationUri()
    {
        ApplicationUriString = "";
    }


    /// <summary>
    /// Gets or sets discovery URI.
    /// </summary>
    [Description("The URL that can be used to reach the application, using discovery.")]
    [DisplayName("Discovery URI")]
    [PropertyBehavior(false)]
    [Display(AutoGenerateField = true, Order = 16, ShortName = "Discovery\nURI")]
    [CanBeNull]
    [ColumnDisplay(MaximumWidth = 40)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Uri DiscoveryUri
    {
        [ThrowsNothing]
        get => UriUtilities.SafeCreate(DiscoveryUriString);

        [ThrowsNothing]
        set
        {
            if (value != null)
                DiscoveryUriString = value.OriginalString;
        }
    }


    /// <summary>
    /// Gets or sets the first discovery URI as a string.
    /// </summary>
    [Category("Communication")]
    [Description("The URL string that can be used to reach the application, using discovery.")]
    [DisplayName("Discovery URI String")]
    [PropertyBehavior(false)]
    [Display(AutoGenerateField = false, Order = 18, ShortName = "Discovery\nURI String")]
    [DefaultValue("")]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " + Constants.FullAssemblyVersionAndPublicKeyToken)]
    [ColumnDisplay(MaximumWidth = 40, RefinementRank = 3)]
    [IgnoreDataMember]
    [XmlIgnore]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string DiscoveryUriString
    {
        [ThrowsNothing]
        get
        {
            // Returns the first URL when at least one is present. Zero URLs give an empty string.
            if (DiscoveryUriStrings.Count == 0)
                return string.Empty;
            return DiscoveryUriStrings[0];
        }
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            // Setting an empty string is a no-op and leaves the existing collection unchanged. A
            // non-empty value replaces every URL with a one-element collection.
            if (!string.IsNullOrEmpty(value))
                DiscoveryUriStrings = new StringCollection(new[] { value });
        }
    }

    [ThrowsNothing]
    private bool ShouldSerializeDiscoveryUri()
    {
        return !String.IsNullOrEmpty(DiscoveryUriString);
    }

    [ThrowsNothing]
    private void ResetDiscoveryUri()
    {
        DiscoveryUriString = "";
    }


    /// <summary>
    /// Gets the discovery URI strings.
    /// </summary>
    [Category("Communication")]
    [Description("The URLs that can be used to reach the application, using discovery.")]
    [DisplayName("Discovery URI Strings")]
    [PropertyBehavior(true)]
    [ColumnDisplay(MaximumWidth = 20, RefinementRank = 1)]
    [Display(AutoGenerateField = false, Order = 17, ShortName = "Discovery\nURI Strings")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public StringCollection DiscoveryUriStrings
    {
        [ThrowsNothing]
        get => _discoveryUriStrings;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresAllNotNull(value, nameof(value));

            _discoveryUriStrings = value;
        }
    }

    [ThrowsNothing]
    private bool ShouldSerializeDiscoveryUriStrings()
    {
        // Used by the designer and the XML writer. An empty collection counts as the default.
        return DiscoveryUriStrings.Count > 0;
    }

    [ThrowsNothing]
    private void ResetDiscoveryUriStrings()
    {
        DiscoveryUriStrings = new StringCollection();
    }


    /// <summary>
    /// Gets or sets product URI.
    /// </summary>
    [Description("Product URI. A unique identifier for the product.")]
    [DisplayName("Product URI")]
    [PropertyBehavior(false)]
    [Display(AutoGenerateField = false, Order = 19, ShortName = "Product\nURI")]
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 1)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Uri ProductUri
    {
        [ThrowsNothing]
        get => UriUtilities.SafeCreate(_productUriString);

        [ThrowsNothing]
        set
        {
            if (value != null)
                _productUriString = value.OriginalString;
        }
    }


    /// <summary>
    /// Gets or sets product URI as a string.
    /// </summary>
    [Description("Product URI string. A unique identifier for the product.")]
    [DisplayName("Product URI String")]
    [PropertyBehavior(true)]
    [Display(AutoGenerateField = false, Order = 20, ShortName = "Product\nURI String")]
    [DefaultValue("")]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " + Constants.FullAssemblyVersionAndPublicKeyToken)]
    [ColumnDisplay(RefinementRank = 3)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string ProductUriString
    {
        [ThrowsNothing]
        get => _productUriString;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            _productUriString = value;
        }
    }

    [ThrowsNothing]
    private bool ShouldSerializeProductUri()
    {
        return !String.IsNullOrEmpty(ProductUriString);
    }

    [ThrowsNothing]
    private void ResetProductUri()
    {
        ProductUriString = "";
    }


    /// <summary>
    /// Gets the server capability set.
    /// </summary>
    /// <value>A list of string value containing the capabilities, or <c>null</c> if all capabilities are available to the client (usually non-compliant servers).</value>
    [Category("Features")] [Description("The set of Server capabilities supported by the Server.")]
    [Display(ShortName = "Server\nCapability Set")]
    [DisplayFormat(DataFormatString = "{0:V}")]
    [DisplayName("Server Capability Set")]
    [ColumnDisplay(MaximumWidth = 12, RefinementRank = 2)]
    [DefaultValue(null)]
    [ItemNotNull]
    [ThrowsNothing]
    public StringSet ServerCapabilitySet
    {
        get
        {
            // A capability entry "NA" means the server did not restrict its capabilities, so null
            // is returned instead of a set. Any other content, including an empty collection,
            // yields a set.
            if (_serverCapabilities.Contains("NA"))
                return null;

            return new StringSet(_serverCapabilities);
        }
    }

    /// <summary>
    /// Gets the server capabilities.
    /// </summary>
    [Category("Features")] [Description("The Server capabilities supported by the Server.")]
    [Display(AutoGenerateField = false, Order = 15, ShortName = "Server\nCapabilities")]
    [DisplayFormat(DataFormatString = "{0:V}")]
    [DisplayName("Server Capabilities")]
    [Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [PropertyBehavior(true)]
    [ColumnDisplay(MaximumWidth = 12, RefinementRank = 1)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public StringCollection ServerCapabilities
    {
        [ThrowsNothing]
        get => _serverCapabilities;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Contract
            Always.RequiresAllNotNull(value, nameof(value));

            _serverCapabilities = value;
        }
    }

    [ThrowsNothing]
    private bool ShouldSerializeServerCapabilities()
    {
        return ServerCapabilities.Count > 0;
    }

    [ThrowsNothing]
    private void ResetServerCapabilities()
    {
        ServerCapabilities = new StringCollection();
    }


    // * EXPLICIT INTERFACE PROPERTIES *

    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAApplicationElement.DisplayString
    {
        get => ToString();
    }

    // "Not null names" for COM.

    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAApplicationElement.ApplicationName
    {
        get => ApplicationName;

        // COM clients may pass null, so null is mapped to an empty string, which the managed
        // setter accepts.
        set => ApplicationName = value ?? "";
    }

    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAApplicationElement.ApplicationUriString
    {
        get => ApplicationUriString;

        set => ApplicationUriString = value ?? "";
    }

    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAApplicationElement.DiscoveryUriString
    {
        get => DiscoveryUriString;

        set => DiscoveryUriString = value ?? "";
    }

    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAApplicationElement.ProductUriString
    {
        get => ProductUriString;

        set => ProductUriString = value ?? "";
    }


    // * EXPLICIT INTERFACE METHODS *

    Type ComTypes._UAApplicationElement.GetType()
    {
        // Exposes the runtime type to COM callers through the interface.
        return base.GetType();
    }


    // * EQUALITY *

    /// <summary>
    /// Determines whether the specified object instances are equivalent.
    /// </summary>
    /// <param name="obj">The second instance to compare.</param>
    /// <returns><c>true</c> if objects are equivalent, <c>false</c> otherwise.</returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact type match, so an instance of a derived class never equals a
        // base-class instance.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAApplicationElement)obj);
    }

    /// <summary>
    /// Determines whether the specified instances are equivalent.
    /// </summary>
    /// <param name="other">The second instance to compare.</param>
    /// <returns><c>true</c> if objects are equivalent, <c>false</c> otherwise.</returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] UAApplicationElement other)
    {
        if (other == null)
            return false;
        // Discovery URLs are compared in order, so the same URLs in a different order are unequal.
        // Server capabilities are compared as a set, so order and duplicates do not matter. Keep
        // GetHashCode consistent with these rules.
        return
            string.Equals(ApplicationName, other.ApplicationName) &&
            ApplicationType == other.ApplicationType &&
            string.Equals(ApplicationUriString, other.ApplicationUriString) &&
            DiscoveryUriStrings.SequenceEqual(other.DiscoveryUriStrings) &&
            string.Equals(ProductUriString, other.ProductUriString) &&
            new StringSet(ServerCapabilities).SetEquals(other.ServerCapabilities);
    }

    /// <summary>
    /// Calculates the hash code for the object, suitable for types that represent values.
    /// </summary>
    /// <returns>The hash code.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            var result = ProductUriString.GetHashCode();
            // Combines fields with the usual multiply-by-397-and-XOR pattern. unchecked lets the
            // multiplication wrap around instead of throwing on overflow.
            result = (result*397) ^ DiscoveryUriStrings.HashCodeOfElements();
            result = (result*397) ^ ApplicationUriString.GetHashCode();
            result = (result*397) ^ (int)ApplicationType;
            result = (result*397) ^ ApplicationName.GetHashCode();
            // Capabilities are hashed element-wise with a flag, to stay consistent with the set
            // comparison in Equals.
            if (ServerCapabilities != null)
                result = (result*397) ^ ServerCapabilities.HashCodeOfElements(false);
            return result;
        }
    }


    // * OPERATIONS *

    /// <summary>
    /// Produces the friendly text of the object.
    /// </summary>
    /// <returns>The text.</returns>
    [ThrowsNothing]
    public override string ToString()
    {
        return $"{ApplicationType}: \"{ApplicationName}\"";
    }

    /// <summary>
    /// Converts the <see cref="UAApplicationElement"/> instance
    /// to a <see cref="UAEndpointDescriptor"/> instance.
    /// </summary>
    /// <returns>The new <see cref="UAEndpointDescriptor"/> instance.</returns>
    [ThrowsNothing]
    public UAEndpointDescriptor ToUAEndpointDescriptor()
    {
        // Built from the first discovery URL, so it is empty when there are no discovery URLs.
        return new UAEndpointDescriptor(DiscoveryUriString);
    }

    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    [NotNull]
    [ThrowsNothing]
    private UAApplicationElement DeepClone()
    {
        // Cloning goes through the copy constructor, which builds a new capabilities list from the
        // source.
        return new UAApplicationElement(this);
    }


    // * SERIALIZATION *

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Contract
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // Keep these names in step with the serialization constructor.
        info.AddValue("ApplicationName", ApplicationName);
        info.AddValue("ApplicationType", ApplicationType);
        info.AddValue("ApplicationUriString", ApplicationUriString);
        info.AddValue("DiscoveryUriStrings", DiscoveryUriStrings);
        info.AddValue("ProductUriString", ProductUriString);
        info.AddValue("ServerCapabilities", ServerCapabilities);
    }


    // * OVERRIDABLE PROPERTIES *

    [NotNull]
    protected virtual string XmlNs
    {
        // The namespace is derived from the data contract of this class, so every element is read
        // and written in the same namespace.
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace<UAApplicationElement>(this);
    }


    // * OVERRIDABLE METHODS *

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Contract
        Always.RequiresNotNull(reader, nameof(reader));

        // Elements are read in a fixed sequence that must match the order written in
        // WriteXmlElement. A reordered element would be treated as missing and its default used.
        base.ReadXmlElement(reader);
        ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, "");
        ApplicationType = reader.ReadElementContentAsEnumWithDefault<UAApplicationTypes>("ApplicationType", XmlNs, UAApplicationTypes.None);
        ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUriString", XmlNs, "");

        // The writer omits the element when the collection is empty, so an absent element means an
        // empty collection.
        if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
        {
            // The existing collection is cleared and refilled in place rather than replaced.
            DiscoveryUriStrings.Clear();
            reader.ReadStartElement();
            // Reads child elements until the closing tag of the wrapper element is reached.
            while (reader.IsStartElement())
            {
                DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
            }
            reader.ReadEndElement();
        }
        else
        {
            DiscoveryUriStrings = new StringCollection();
        }

        ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUriString", XmlNs, "");

        // Same rule as for discovery URLs: an absent element stands for an empty collection.
        if (reader.IsStartElement("ServerCapabilities", XmlNs))
        {
            ServerCapabilities.Clear();
            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                ServerCapabilities.Add(reader.ReadElementContentAsString("string", XmlNs));
            }
            reader.ReadEndElement();
        }
        else
        {
            ServerCapabilities = new StringCollection();
        }
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Contract
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        // Values equal to their defaults are written by helpers that take the default explicitly,
        // so the read side supplies the same defaults when an element is absent.
        writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, "");
        writer.WriteElementStringAsEnumWithDefault("ApplicationType", XmlNs, ApplicationType, UAApplicationTypes.None);
        writer.WriteElementStringWithDefault("ApplicationUriString", XmlNs, ApplicationUriString, "");

        // An empty collection writes no wrapper element, which ReadXmlElement maps back to an
        // empty collection.
        if (ShouldSerializeDiscoveryUriStrings())
        {
            writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
            foreach (var discoveryUrl in DiscoveryUriStrings)
            {
                writer.WriteElementString("string", XmlNs, discoveryUrl);
            }
            writer.WriteEndElement();
        }

        writer.WriteElementStringWithDefault("ProductUriString", XmlNs, ProductUriString, "");

        if (ShouldSerializeServerCapabilities())
        { 
            writer.WriteStartElement("ServerCapabilities", XmlNs);
            foreach (var serverCapability in ServerCapabilities)
            {
                writer.WriteElementString("string", XmlNs, serverCapability);
            }
            writer.WriteEndElement();
        }
    }


    // * OBJECT INVARIANT *

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

} // namespace
