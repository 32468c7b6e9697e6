namespace BriviNex.BaseLib.ComTypes
{
    /// <summary>
    /// EndpointDescriptor COM interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_EndpointDescriptorContract))]
    [System.ComponentModel.Description("Contains data defining an endpoint.")]
    [System.Runtime.InteropServices.Guid("918A5091-6735-41E0-985B-9C8114B50BFF")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._ResourceDescriptor))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _EndpointDescriptor
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        // Properties

        /// <summary>
        /// An authority part of the resource URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Authority { [System.ComponentModel.Description("An authority part of the resource URI.")] get; set; }

        /// <summary>
        /// A concatenation of the <see cref="_ResourceDescriptor.Path"/> and
        /// <see cref="_ResourceDescriptor.Query"/> properties.
        /// </summary>
        /// <remarks><para>
        /// The property returns null if both the <see cref="_ResourceDescriptor.Path"/>
        /// and <see cref="_ResourceDescriptor.Query"/> properties are null,
        /// empty string if both are empty string, and the question mark is omitted
        /// if the <see cref="_ResourceDescriptor.Query"/> property is null or an empty string.
        /// </para></remarks>
        [JetBrains.Annotations.CanBeNull]
        string PathAndQuery { [System.ComponentModel.Description("Gets the concatenated Path and Query properties.")] get; set; }

        /// <summary>
        /// Combination of the <see cref="P:BriviNex.BaseLib.ComTypes._ResourceDescriptor.Scheme" />
        /// and <see cref="P:BriviNex.BaseLib.ComTypes._ResourceDescriptor.Authority" />.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The two properties are combined in a way appropriate for the scheme protocol, including general IANA scheme rules.
        /// </para>
        /// </remarks>
        [JetBrains.Annotations.CanBeNull]
        string SchemeAndAuthority { [System.ComponentModel.Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")] get; set; }

        /// <summary>
        /// User name and password parts as a single string.
        /// </summary>
        /// <remarks>
        /// <para>This property is a a combination of the
        /// <see cref="P:BriviNex.BaseLib.ComTypes._ResourceDescriptor.UserName" />
        /// and <see cref="P:BriviNex.BaseLib.ComTypes._ResourceDescriptor.Password" />
        /// properties separated by a colon (:).</para>
        /// </remarks>
        [JetBrains.Annotations.CanBeNull]
        string UserInfo { [System.ComponentModel.Description("Gets the UserName and Password properties separated by a colon (:).")] get; set; }

        /// <summary>
        /// URL string of the resource.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The UrlString property is used to set the entire resource descriptor in a single operation.
        /// The getter of the property performs an "unsplit" operation instead.
        /// </para>
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString { [System.ComponentModel.Description("A URL string of the resource.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Fragment portion of the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Fragment { [System.ComponentModel.Description("The fragment portion of the URI.")] get; set; }

        /// <summary>
        /// The Domain Name System (DNS) host name or IP address of a server.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Host { [System.ComponentModel.Description("The Domain Name System (DNS) host name or IP address of a server.")] get; set; }

        /// <summary>
        /// Determines whether the resource descriptor is null.
        /// </summary>
        bool IsNull { [System.ComponentModel.Description("Determines whether the resource descriptor is null.")] get; }

        /// <summary>
        /// Password associated with the user that accesses the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Password { [System.ComponentModel.Description("The password associated with the user that accesses the URI.")] get; set; }

        /// <summary>
        /// Path to the resource referenced by the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Path { [System.ComponentModel.Description("The path to the resource referenced by the URI.")] get; set; }

        /// <summary>
        /// Port number of the URI.
        /// </summary>
        int Port { [System.ComponentModel.Description("The port number of the URI.")] get; set; }

        /// <summary>
        /// A scheme name followed by a colon.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        string Prefix { [System.ComponentModel.Description("A scheme name followed by a colon.")] get; }

        /// <summary>
        /// Query information included in the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Query { [System.ComponentModel.Description("The query information included in the URI.")] get; set; }

        /// <summary>
        /// Scheme name of the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string Scheme { [System.ComponentModel.Description("The scheme name of the URI.")] get; set; }

        /// <summary>
        /// User Name associated with the user that accesses the URI.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string UserName { [System.ComponentModel.Description("The user name associated with the user that accesses the URI.")] get; set; }

        /// <summary>
        /// Security settings used when connecting to the endpoint.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Security.NetworkSecurity NetworkSecurity { [System.ComponentModel.Description("Security settings used when connecting to the endpoint.")] get; set; }
    }
}
