using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Security settings based on a network credential information.
    /// </summary>
    [Annotations.InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(global::BriviNex.BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ComVisible(true), Guid("d970048b-393c-41b5-a5d0-a187f5b03d25"), ContractClass(typeof(_NetworkSecurityContract))]
    public interface _NetworkSecurity
    {
        /// <summary>
        /// Determines whether this network security is a null security.
        /// </summary>
        bool IsNull
        {
            get;
        }

        /// <summary>
        /// Determines whether this network security determines a current user.
        /// </summary>
        bool IsCurrentUser
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether a client identity specified by NetworkCredential will be used to impersonate the client.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NetworkCredential")]
        bool CustomNetworkCredential
        {
            get;
            set;
        }

        /// <summary>
        /// The identity of the security token.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        NetworkCredential2 NetworkCredential
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether the network security is (sufficiently) configured.
        /// </summary>
        bool IsConfigured
        {
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the <see cref="System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            get;
        }
    }
}
