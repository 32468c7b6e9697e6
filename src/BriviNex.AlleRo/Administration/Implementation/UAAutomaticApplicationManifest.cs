/*
 * Supplies an OPC UA application manifest whose values come from the running application's module
 * name, version info and assembly, or are fixed defaults. Each identity string (application name,
 * application URI, organization, product URI) is produced by a private Make method. The
 * constructor hands that method to an Initialize<string> wrapper, and the property reads the
 * wrapper's Value. Application type, discovery URIs, security policies and server capabilities are
 * instead fetched through the injected delegates on every property read. Certificate store paths
 * are constant strings under %LocalFolder%, and the subject and location fields are empty.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;


namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// All fields are readonly and set only in the constructor, so an instance never changes its
    /// inputs after construction.
    /// </summary>
    internal class UAAutomaticApplicationManifest : IUAReadOnlyApplicationManifest
    {
        /// <summary>
        /// The assembly and the version info may be null, so GenerateApplicationName and GetProduct
        /// check each before use and end with the module name as a fallback.
        /// </summary>
        [CanBeNull]
        private readonly Assembly _applicationAssembly;

        [NotNull]
        private readonly string _applicationModuleName;

        [CanBeNull]
        private readonly FileVersionInfo _applicationVersionInfo;

        [NotNull]
        private readonly UAClientServerApplicationParameters _clientServerApplicationParameters;

        /// <summary>
        /// These four delegates are invoked anew on every read of their property, so each read
        /// returns whatever the delegate produces at that moment.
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
        /// Wrappers around the Make methods below; the identity properties go through their Value
        /// instead of calling the Make methods directly.
        /// </summary>
        [NotNull]
        private readonly Initialize<string> _initializeApplicationName;

        [NotNull]
        private readonly Initialize<string> _initializeApplicationUriString;

        [NotNull]
        private readonly Initialize<string> _initializeOrganizationName;

        [NotNull]
        private readonly Initialize<string> _initializeProductUriString;

        public UAAutomaticApplicationManifest(
            [NotNull] UAClientServerApplicationParameters clientServerApplicationParameters,
            [NotNull] string applicationModuleName,
            [CanBeNull] FileVersionInfo applicationVersionInfo,
            [CanBeNull] Assembly applicationAssembly,
            [NotNull] Func<UAApplicationTypes> getApplicationTypeFunction,
            [NotNull] Func<StringCollection> getDiscoveryUriStringsFunction,
            [NotNull] Func<StringCollection> getSecurityPolicyUriStringsFunction,
            [NotNull] Func<StringCollection> getServerCapabilitiesFunction)
        {
            this._applicationAssembly = applicationAssembly;
            this._applicationModuleName = applicationModuleName;
            this._applicationVersionInfo = applicationVersionInfo;
            this._clientServerApplicationParameters = clientServerApplicationParameters;
            this._getApplicationTypeFunction = getApplicationTypeFunction;
            this._getDiscoveryUriStringsFunction = getDiscoveryUriStringsFunction;
            this._getSecurityPolicyUriStringsFunction = getSecurityPolicyUriStringsFunction;
            this._getServerCapabilitiesFunction = getServerCapabilitiesFunction;

            // The Make methods read the fields assigned above, so these wrappers are set up last.
            this._initializeApplicationName = new Initialize<string>(MakeApplicationName);
            this._initializeApplicationUriString = new Initialize<string>(MakeApplicationUriString);
            this._initializeOrganizationName = new Initialize<string>(MakeOrganizationName);
            this._initializeProductUriString = new Initialize<string>(MakeProductUriString);
        }

        public string ApplicationName
        {
            get { return this._initializeApplicationName.Value; }
        }

        public UAApplicationTypes ApplicationType
        {
            get { return this._getApplicationTypeFunction(); }
        }

        public string ApplicationUriString
        {
            get { return this._initializeApplicationUriString.Value; }
        }

        /// <summary>
        /// The single discovery URI is always empty; discovery URIs are supplied only through
        /// DiscoveryUriStrings.
        /// </summary>
        public string DiscoveryUriString
        {
            get { return string.Empty; }
        }

        public StringCollection DiscoveryUriStrings
        {
            get { return this._getDiscoveryUriStringsFunction(); }
        }

        public string ProductUriString
        {
            get { return this._initializeProductUriString.Value; }
        }

        public StringCollection ServerCapabilities
        {
            get { return this._getServerCapabilitiesFunction(); }
        }

        public string CountryName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The five store paths are fixed strings rooted at the %LocalFolder% placeholder, which is
        /// left unexpanded here. Their last segments (UA Applications, UA Certificate Authorities,
        /// MachineDefault, RejectedCertificates) are the same names UAPkiAdministration uses for
        /// its legacy directory layout under OPC Foundation/CertificateStores.
        /// </summary>
        public string HttpsIssuerStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Certificate Authorities"; }
        }

        public string HttpsTrustedStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Applications"; }
        }

        public string InstanceCertificateSubject
        {
            get { return string.Empty; }
        }

        public string InstanceIssuerStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/UA Certificate Authorities"; }
        }

        public string InstanceOwnStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/MachineDefault"; }
        }

        public string InstanceTrustedStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/UA Applications"; }
        }

        public string LocalityName
        {
            get { return string.Empty; }
        }

        public string OrganizationName
        {
            get { return this._initializeOrganizationName.Value; }
        }

        public string OrganizationalUnitName
        {
            get { return string.Empty; }
        }

        public string RejectedStorePath
        {
            // ReSharper disable once StringLiteralTypo
            get { return @"%LocalFolder%/OPC Foundation/CertificateStores/RejectedCertificates"; }
        }

        public StringCollection SecurityPolicyUriStrings
        {
            get { return this._getSecurityPolicyUriStringsFunction(); }
        }

        public string StateOrProvinceName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// No user certificate stores are given: both user store paths are empty.
        /// </summary>
        public string UserIssuerStorePath
        {
            get { return string.Empty; }
        }

        public string UserTrustedStorePath
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Picks the first usable name in this order: assembly title, then file description, then
        /// module name, and finally the literal ??, so the result is never null.
        /// </summary>
        [NotNull]
        private string GenerateApplicationName()
        {
            string title;
            if (this._applicationAssembly != null)
            {
                title = this._applicationAssembly.GetAssemblyTitle();
                // A title is accepted when it is merely non-empty, so a whitespace-only title is
                // returned, while the description check below rejects whitespace.
                if (!string.IsNullOrEmpty(title))
                    return title;
            }

            if (this._applicationVersionInfo != null)
            {
                string description = this._applicationVersionInfo.FileDescription;
                // A description that only repeats the executable's file name is skipped, e.g. a
                // description of App.exe for a FileName ending in App.exe, so the search falls
                // through to the module name.
                if (!string.IsNullOrWhiteSpace(description) && description != Path.GetFileName(this._applicationVersionInfo.FileName))
                    return description;
            }

            title = this._applicationModuleName;
            if (!string.IsNullOrEmpty(title))
                return title;

            return "??";
        }

        /// <summary>
        /// Same fallback order as GenerateApplicationName, but with product fields: assembly
        /// product, then ProductName from the version info, then module name, then ??.
        /// </summary>
        [NotNull]
        private string GetProduct()
        {
            string productName;
            if (this._applicationAssembly != null)
            {
                productName = this._applicationAssembly.GetAssemblyProduct();
                if (!string.IsNullOrEmpty(productName))
                    return productName;
            }

            if (this._applicationVersionInfo != null)
            {
                productName = this._applicationVersionInfo.ProductName;
                if (!string.IsNullOrEmpty(productName))
                    return productName;
            }

            productName = this._applicationModuleName;
            if (!string.IsNullOrEmpty(productName))
                return productName;

            return "??";
        }

        [NotNull]
        private string MakeApplicationName()
        {
            return GenerateApplicationName();
        }

        [NotNull]
        private string MakeApplicationUriString()
        {
            // Expands the application URI template from the client/server parameters, with
            // placeholders filled from the module name, assembly and version info; null assembly
            // or version info is passed through as is.
            var applicationInformation = new ApplicationInformation(this._applicationModuleName, this._applicationAssembly, this._applicationVersionInfo);
            return applicationInformation.FormatParameterizedString(
                this._clientServerApplicationParameters.ApplicationUriTemplateString, true);
        }

        /// <summary>
        /// Returns the company name.
        /// </summary>
        [NotNull]
        private string MakeOrganizationName()
        {
            // Unlike the name and product derivations, there is no module-name fallback. With no
            // assembly company and no version-info company, the result is an empty string, never
            // null.
            string AssemblyCompany = this._applicationAssembly?.GetAssemblyCompany();
            if (!string.IsNullOrEmpty(AssemblyCompany))
                return AssemblyCompany;

            return this._applicationVersionInfo?.CompanyName ?? "";
        }

        /// <summary>
        /// Returns the product URI.
        /// </summary>
        [NotNull]
        private string MakeProductUriString()
        {
            string product = this.GetProduct();
            // Percent-escapes the product so spaces and reserved characters cannot break the URN:
            // a product of My App becomes urn:literal:string:My%20App.
            string literalRepresentation = string.Format(CultureInfo.InvariantCulture, "{0}:{1}",
                "literal:string", Uri.EscapeDataString(product));
            return string.Format(CultureInfo.InvariantCulture, "urn:{0}",
                literalRepresentation);
        }
    }
}
