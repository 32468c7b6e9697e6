using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>Contract for <see cref="AnonymousTokenInfo"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An anonymous token info.")]
    [Guid("46F3C283-8B4C-408E-8CC9-F2AFA1F20C5C")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _AnonymousTokenInfo
    {
        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull, Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] Object obj);

        /// <summary>Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.</summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>Gets the <see cref="T:System.Type"/> of the current instance.</summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.AnonymousTokenInfo.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.AnonymousTokenInfo.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.AnonymousTokenInfo.TokenProfile"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing determines whether the anonymous token is configured and can be used as user identity.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.AnonymousTokenInfo.IsConfigured"/>
        bool IsConfigured { [Description("Determines whether the anonymous token is configured and can be used as user identity.")] get; set; }

        /// <summary><em>Property</em> representing determines whether this anonymous token is a null token.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.AnonymousTokenInfo.IsNull"/>
        bool IsNull { [Description("Determines whether this anonymous token is a null token.")] get; }
    }
}
