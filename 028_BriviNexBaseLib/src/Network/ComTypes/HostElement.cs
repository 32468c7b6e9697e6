using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Network.ComTypes
{
    #region Interface _HostElement

    /// <summary>
    /// COM-visible interface for <see cref="HostElement"/>.
    /// </summary>
    /// <remarks>
    /// Use this interface as a [default] interface for VisualBASIC-classic or scripting-language clients.
    /// </remarks>
#if VISUALBASIC6
    [ComVisible(false)]
#else
    [ComVisible(true)]
    [Guid("AA9578B4-91AA-4486-8DF2-66A87FFF31AD")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Info))]
#endif // VISUALBASIC6
    [Description("Contains information gathered about a host (computer).")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
#if NETFX_35
    [System.Diagnostics.Contracts.ContractClass(typeof(_HostElementContract))]
#endif
    public interface _HostElement
    {
        #region Object Members

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        #region Public Properties
        /// <summary>
        /// The name of the host.
        /// </summary>
        /// <returns>
        /// The name of the host.
        /// </returns>
        /// <remarks>
        /// <para>
        /// On most platforms, the computer name is not case-sensitive, meaning that user can also
        /// access the computer as mymachine, MYMACHINE, MyMachine, etc. Because of this, the class
        /// normalizes host names (stores them in a canonical form, defined by the platform, usually
        /// all-uppercase or all-lowercase) in order to support simple per-host comparisons.
        /// </para>
        /// </remarks>
        [NotNull]
        string HostName { [Description("The name of the host.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Determines whether the host name is a local host.
        /// </summary>
        /// <returns>
        /// <c>true</c> if <see cref="HostName"/> is a local host; otherwise, <c>false</c>.
        /// </returns>
        bool IsLocal { [Description("Determines whether the host name is a local host.")] get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion
    }
    #endregion
}
