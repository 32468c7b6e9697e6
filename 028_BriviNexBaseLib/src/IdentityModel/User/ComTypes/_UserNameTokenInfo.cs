using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    /// <summary>
    /// A user name token info (with optional password).
    /// </summary>
    /// <seealso cref="User._UserNameTokenInfo"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_UserNameTokenInfoContract))]
    [Description("A user name token info (with optional password).")]
    [Guid("1EF84C5C-9F88-4A8D-A1C4-8FEED34A6A78")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UserNameTokenInfo
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Gets or sets a symbolic name of the current parameter combination.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter must return empty, not null, when no standard name applies. Callers
            // depend on the NotNull mark on the property.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null may be assigned, but the getter keeps the NotNull promise. A null written here
            // must therefore read back as a non-null value.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Gets a user name token profile represented by a string.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Determines whether the user token is (sufficiently) configured.
        /// </summary>
        bool IsConfigured { [Description("Determines whether the user token is (sufficiently) configured.")] get; }

        /// <summary>
        /// Determines whether this user name token is a null token.
        /// </summary>
        bool IsNull { [Description("Determines whether this user name token is a null token.")] get; }
        
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [NotNull]
        string Password
        {
            // The password is readable as well as writable through this interface, and reads never
            // yield null. An absent password reads as a non-null string, so a caller cannot tell
            // "unset" from the returned value by a null check alone.
            [Description("Gets or sets the password.")]
            get;
            // Null is allowed on assignment even though the getter is NotNull. This lets a COM
            // client clear the password with a null without breaking readers, who still receive a
            // string.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        [NotNull]
        string UserName
        {
            // Reads never return null, because the property is marked NotNull. To decide whether a
            // usable user name is present, callers should use IsConfigured or IsNull rather than
            // testing this value for null.
            [Description("Gets or sets the user name.")]
            get;
            // Assigning null is allowed. The value read back must still be a non-null string, so
            // setter input and getter output have different nullability.
            [CanBeNull]
            set;
        }
    }
}
