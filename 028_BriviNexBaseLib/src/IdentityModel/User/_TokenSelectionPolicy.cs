using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>Contract for <see cref="TokenSelectionPolicy"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Determines how the client chooses the user identity for communication with the server.")]
    [Guid("BDE1B622-5CB3-4FC9-8BB2-E08D7D69DA1A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _TokenSelectionPolicy
    {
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
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }
    }
}
