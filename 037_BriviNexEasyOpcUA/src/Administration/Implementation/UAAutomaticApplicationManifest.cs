/*
 * Builds an OPC UA application manifest from the running application's own identity: assembly
 * attributes, file version info and module name, plus four caller-supplied functions. Application
 * name, application URI, organization name and product URI come from the Make methods. Each of
 * these methods is wrapped in an Initialize<string> created in the constructor and read through
 * its Value property. Application type, discovery URIs, security policies and server capabilities
 * call their functions on every read, so they are not held here. The remaining members return
 * fixed values: empty strings, or certificate store paths holding a %LocalFolder% placeholder that
 * UAResolvingApplicationManifest later resolves.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Administration.Implementation;

[GenerateMetadata(false)]
[GenerateStaticMetadata(true)]
internal class UAAutomaticApplicationManifest : IUAReadOnlyApplicationManifest
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="clientServerApplicationParameters">Obtains the client-server application parameters.</param>
    /// <param name="applicationModuleName">Obtains the application module name.</param>
    /// <param name="applicationVersionInfo">Obtains the application version info.</param>
    /// <param name="applicationAssembly">Obtains the application assembly.</param>
    /// <param name="getApplicationTypeFunction">Function that obtains the metadata application type.</param>
    /// <param name="getDiscoveryUriStringsFunction">Function that obtains the metadata discovery URI strings.</param>
    /// <param name="getSecurityPolicyUriStringsFunction">Function that obtains the metadata security policy URI strings.</param>
    /// <param name="getServerCapabilitiesFunction">Function that obtains the metadata server capabilities.</param>
    public UAAutomaticApplicationManifest(UAClientServerApplicationParameters clientServerApplicationParameters,
        string applicationModuleName, FileVersionInfo? applicationVersionInfo, Assembly? applicationAssembly,
        Func<UAApplicationTypes> getApplicationTypeFunction, Func<StringCollection> getDiscoveryUriStringsFunction,
        Func<StringCollection> getSecurityPolicyUriStringsFunction, Func<StringCollection> getServerCapabilitiesFunction)
    {
        _applicationAssembly = applicationAssembly;
        _applicationModuleName = applicationModuleName;
        _applicationVersionInfo = applicationVersionInfo;
        _clientServerApplicationParameters = clientServerApplicationParameters;
        _getApplicationTypeFunction = getApplicationTypeFunction;
        _getDiscoveryUriStringsFunction = getDiscoveryUriStringsFunction;
        _getSecurityPolicyUriStringsFunction = getSecurityPolicyUriStringsFunction;
        _getServerCapabilitiesFunction = getServerCapabilitiesFunction;
        
        // The Make methods read the fields assigned above, so these wrappers are created only
        // after every field they depend on is set.
        _initializeApplicationName = new Initialize<string>(MakeApplicationName);
        _initializeApplicationUriString = new Initialize<string>(MakeApplicationUriString);
        _initializeOrganizationName = new Initialize<string>(MakeOrganizationName);
        _initializeProductUriString = new Initialize<string>(MakeProductUriString);
    }

    /// <summary>
    /// Generates the application name.
    /// </summary>
    [GenerateMetadata(false)]
    private string GenerateApplicationName()
    {
        // The first non-empty source wins: assembly title, then file description, then module
        // name, then "??", so the result is never empty.
        if (_applicationAssembly is not null)
        {
            var assemblyTitle = _applicationAssembly.GetAssemblyTitle();
            if (!String.IsNullOrEmpty(assemblyTitle))
                return assemblyTitle;
        }

        if (_applicationVersionInfo is not null)
        {
            var description = _applicationVersionInfo.FileDescription;
            // A description equal to the bare file name adds nothing and is skipped. For example,
            // FileDescription "Tool.exe" with FileName "C:\bin\Tool.exe" gives Path.GetFileName
            // "Tool.exe", so the module name is tried next. Whitespace-only descriptions are also
            // rejected, unlike the other sources, which reject only null or empty.
            if (!String.IsNullOrWhiteSpace(description) && description != Path.GetFileName(_applicationVersionInfo.FileName))
                return description;
        }

        {
            if (!String.IsNullOrEmpty(_applicationModuleName))
                return _applicationModuleName;
        }

        // Reached only when all three sources are missing or empty.
        return "??";
    }

    /// <summary>
    /// Gets the product.
    /// </summary>
    [GenerateMetadata(false)]
    private string GetProduct()
    {
        // Uses the same order as the name: assembly product, then version-info ProductName, then
        // module name, then "??". Its only caller is MakeProductUriString.
        if (_applicationAssembly is not null)
        {
            var product = _applicationAssembly.GetAssemblyProduct();
            if (!String.IsNullOrEmpty(product))
                return product;
        }

        if (_applicationVersionInfo is not null)
        {
            var product = _applicationVersionInfo.ProductName;
            if (!String.IsNullOrEmpty(product))
                return product;
        }

        {
            if (!String.IsNullOrEmpty(_applicationModuleName))
                return _applicationModuleName;
        }

        return "??";
    }
        
    [GenerateMetadata(false)]
    [NotNull]
    private string MakeApplicationName()
    {
        return GenerateApplicationName();
    }

    [GenerateMetadata(false)]
    [NotNull]
    private string MakeApplicationUriString()
    {
        // The URI is the template from the client-server parameters, formatted by an
        // ApplicationInformation built from the module name, assembly and version info. A null
        // assembly or null version info is passed on as it is.
        var applicationInformation = new ApplicationInformation(_applicationModuleName, _applicationAssembly, _applicationVersionInfo);
        return applicationInformation.FormatParameterizedString(_clientServerApplicationParameters.ApplicationUriTemplateString, true);
    }

    [GenerateMetadata(false)]
    [NotNull]
    private string MakeOrganizationName()
    {
        // Organization falls back from assembly company to version-info CompanyName and then to
        // "", never to "??" as the name and product do. An empty CompanyName is returned as it is.
        var organizationName = _applicationAssembly?.GetAssemblyCompany();
        if (!String.IsNullOrEmpty(organizationName))
            return organizationName;
        var organizationNameFromInfo = _applicationVersionInfo?.CompanyName;
        return organizationNameFromInfo ?? "";
    }

    [GenerateMetadata(false)]
    [NotNull]
    private string MakeProductUriString()
    {
        // Example: product "My Tool" escapes to "My%20Tool" and yields
        // "urn:literal:string:My%20Tool". Escaping keeps spaces and reserved characters from
        // breaking the URN.
        var product = GetProduct();
        var productStringEscaped = Uri.EscapeDataString(product);
        var productString = String.Format(CultureInfo.InvariantCulture, "{0}:{1}", "literal:string", productStringEscaped);
        return String.Format(CultureInfo.InvariantCulture, "urn:{0}", productString);
    }

    /// <summary>
    /// Null when no assembly is known; every fallback chain checks it before use.
    /// </summary>
    [CanBeNull]
    private readonly Assembly? _applicationAssembly;
    
    /// <summary>
    /// The last named fallback for name and product; an empty value sends those chains on to "??".
    /// </summary>
    [NotNull]
    private readonly string _applicationModuleName;
    
    [CanBeNull]
    private readonly FileVersionInfo? _applicationVersionInfo;
    
    [NotNull]
    private readonly UAClientServerApplicationParameters _clientServerApplicationParameters;
    
    /// <summary>
    /// The four functions are invoked on every property read, so callers see their current results
    /// rather than a snapshot.
    /// </summary>
    [NotNull]
    private readonly Func<UAApplicationTypes> _getApplicationTypeFunction;
    
    [NotNull]
    private readonly Func<StringCollection> _getDiscoveryUriStringsFunction;
    
    [NotNull]
    private readonly Func<StringCollection> _getSecurityPolicyUriStringsFunction;
    
    [NotNull]
    private readonly Func<StringCollection> _getServerCapabilitiesFunction;
    
    /// <summary>
    /// Holds the application name produced by MakeApplicationName; the three wrappers below do the
    /// same for their Make methods.
    /// </summary>
    [NotNull]
    private readonly Initialize<string> _initializeApplicationName;

    [NotNull]
    private readonly Initialize<string> _initializeApplicationUriString;
    
    [NotNull]
    private readonly Initialize<string> _initializeOrganizationName;
    
    [NotNull]
    private readonly Initialize<string> _initializeProductUriString;

    [GenerateMetadata(false)]
    public string ApplicationName
    {
        get => _initializeApplicationName.Value;
    }

    [GenerateMetadata(false)]
    public UAApplicationTypes ApplicationType
    {
        get => _getApplicationTypeFunction();
    }

    [GenerateMetadata(false)]
    public string ApplicationUriString
    {
        get => _initializeApplicationUriString.Value;
    }

    [GenerateMetadata(false)]
    public string DiscoveryUriString
    {
        // Always empty here. The forwarding and overriding manifests instead derive this value
        // from DiscoveryUriStrings when that list has exactly one entry.
        get => "";
    }

    [GenerateMetadata(false)]
    public StringCollection DiscoveryUriStrings
    {
        get => _getDiscoveryUriStringsFunction();
    }

    [GenerateMetadata(false)]
    public string ProductUriString
    {
        get => _initializeProductUriString.Value;
    }

    [GenerateMetadata(false)]
    public StringCollection ServerCapabilities
    {
        get => _getServerCapabilitiesFunction();
    }

    [GenerateMetadata(false)]
    public string CountryName
    {
        // Empty here, like the other distinguished-name parts below, so when this manifest is
        // resolved the generated certificate subject gets no C element unless an override supplies
        // one.
        get => "";
    }

    [GenerateMetadata(false)]
    public string HttpsIssuerStorePath
    {
        // Store paths keep the %LocalFolder% placeholder unresolved;
        // UAResolvingApplicationManifest replaces it and may extend long Windows directory paths.
        get => "%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Certificate Authorities";
    }

    [GenerateMetadata(false)]
    public string HttpsTrustedStorePath
    {
        get => "%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Applications";
    }

    [GenerateMetadata(false)]
    public string InstanceCertificateSubject
    {
        get => "";
    }

    [GenerateMetadata(false)]
    public string InstanceIssuerStorePath
    {
        get => "%LocalFolder%/OPC Foundation/CertificateStores/UA Certificate Authorities";
    }

    [GenerateMetadata(false)]
    public string InstanceOwnStorePath
    {
        get => "%LocalFolder%/OPC Foundation/CertificateStores/MachineDefault";
    }

    [GenerateMetadata(false)]
    public string InstanceTrustedStorePath
    {
        get => "%LocalFolder%/OPC Foundation/CertificateStores/UA Applications";
    }

    [GenerateMetadata(false)]
    public string LocalityName
    {
        get => "";
    }

    [GenerateMetadata(false)]
    public string OrganizationName
    {
        get => _initializeOrganizationName.Value;
    }

    [GenerateMetadata(false)]
    public string OrganizationalUnitName
    {
        get => "";
    }

    [GenerateMetadata(false)]
    public string RejectedStorePath
    {
        get => "%LocalFolder%/OPC Foundation/CertificateStores/RejectedCertificates";
    }

    [GenerateMetadata(false)]
    public StringCollection SecurityPolicyUriStrings
    {
        get => _getSecurityPolicyUriStringsFunction();
    }

    [GenerateMetadata(false)]
    public string StateOrProvinceName
    {
        get => "";
    }

    /// <summary>
    /// No user certificate stores are set by default, unlike the instance and HTTPS stores above.
    /// </summary>
    [GenerateMetadata(false)]
    public string UserIssuerStorePath
    {
        get => "";
    }

    [GenerateMetadata(false)]
    public string UserTrustedStorePath
    {
        get => "";
    }
}
