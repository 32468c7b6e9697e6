namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

/// <summary>
///    A Kerberos (issued) token info.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("A Kerberos (issued) token info.")]
[System.Runtime.InteropServices.Guid("640E8379-8450-464B-9A92-4FA29CBDEB9A")]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[Annotations.MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[System.Diagnostics.Contracts.ContractClass(typeof(_KerberosTokenInfoContract))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _KerberosTokenInfo
{
    /// <summary>
    ///    Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    ///    A new object that is a copy of the current instance.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    ///    Gets the Type of the current instance.
    /// </summary>
    /// <returns>
    ///    The exact runtime type of the current instance.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       Although this is a method, it is exposed as a get-only property in the automation types.
    ///    </para>
    /// </remarks>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    System.Type GetType();

    /// <summary>
    ///    The display string for the current object.
    /// </summary>
    /// <value>
    ///    The display string for the current object.
    /// </value>
    [System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
    string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

    /// <summary>
    ///    A symbolic name of the current parameter combination if it has a standard name.
    ///    Empty otherwise.
    /// </summary>
    /// <value>
    ///    A symbolic name of the current parameter combination if it has a standard name.
    ///    Empty otherwise.
    /// </value>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        // StandardName is NotNull at the property level, so readers get an empty string, never
        // null, when the Kerberos parameter combination has no standard name. This token info
        // mirrors the anonymous one in StandardName, TokenProfile and IsNull. Unlike the anonymous
        // token, however, IsConfigured here is get-only, since being configured follows from the
        // token's own settings such as NetworkSecurity. This description is what automation
        // clients display for the property.
        [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        // Only the setter carries CanBeNull, so a null assignment is part of the contract even
        // though the getter promises non-null. Implementations must accept null here and still
        // return a non-null string afterwards. Callers that want to clear the standard name may
        // pass either null or empty. Changing this annotation to NotNull would make those null
        // assignments violate the interface and break automation clients that clear the value this
        // way.
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    /// <summary>
    ///    The token profile.
    /// </summary>
    /// <value>
    ///    The token profile.
    /// </value>
    [System.ComponentModel.DisplayName("Token Profile")]
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    string TokenProfile { [System.ComponentModel.Description("The display string for the current object.")] get; }

    /// <summary>
    ///    Determines whether Kerberos token is (sufficiently) configured.
    /// </summary>
    /// <value>
    ///    true if Kerberos token is (sufficiently) configured; false otherwise.
    /// </value>
    bool IsConfigured { [System.ComponentModel.Description("Determines whether Kerberos token is (sufficiently) configured.")] get; }

    /// <summary>
    ///    Determines whether this Kerberos token is a null token.
    /// </summary>
    /// <value>
    ///    true if this Kerberos token is a null token; false otherwise.
    /// </value>
    bool IsNull { [System.ComponentModel.Description("Determines whether this Kerberos token is a null token.")] get; }

    /// <summary>
    ///    Security settings representing the identity of the token.
    /// </summary>
    /// <value>
    ///    Settings of the security properties that this security token specifies.
    /// </value>
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    Security.NetworkSecurity NetworkSecurity { [System.ComponentModel.Description("Security settings representing the identity of the token.")] get; set; }
}
