namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

/// <summary>
///    An anonymous token info.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("An anonymous token info.")]
[System.Runtime.InteropServices.Guid("46F3C283-8B4C-408E-8CC9-F2AFA1F20C5C")]
[Annotations.MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[System.Diagnostics.Contracts.ContractClass(typeof(_AnonymousTokenInfoContract))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _AnonymousTokenInfo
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
        // The property as a whole is annotated NotNull, so callers may read StandardName without a
        // null check. When the current parameter combination has no standard name, the getter
        // yields an empty string rather than null. Code that tests for "no standard name" should
        // compare against empty, not null. The description text here is what automation clients
        // see for the property, so it should stay in step with the summary above.
        [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        // The setter alone is marked CanBeNull, so callers may assign null even though the getter
        // never returns it. An implementation has to accept null on set and still report a
        // non-null string on the next get. It may fold it to empty, but the contract shown does
        // not say which value results. Keep the two annotations apart; putting NotNull on the
        // setter would flag existing callers that clear the name with null.
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    /// <summary>
    ///    The token profile.
    /// </summary>
    /// <value>
    ///    The token profile.
    /// </value>
    [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    string TokenProfile { [System.ComponentModel.Description("The display string for the current object.")] get; }

    /// <summary>
    ///    Determines whether the anonymous token is configured and can be used as user identity.
    /// </summary>
    /// <value>
    ///    true if the anonymous token is configured and can be used as user identity; false otherwise.
    /// </value>
    bool IsConfigured { [System.ComponentModel.Description("Determines whether the anonymous token is configured and can be used as user identity.")] get; set; }

    /// <summary>
    ///    Determines whether this anonymous token is a null token.
    /// </summary>
    /// <value>
    ///    true if this anonymous token is a null token; false otherwise.
    /// </value>
    bool IsNull { [System.ComponentModel.Description("Determines whether this anonymous token is a null token.")] get; }
}
