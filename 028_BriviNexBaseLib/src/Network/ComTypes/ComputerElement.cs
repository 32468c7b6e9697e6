using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Network.ComTypes
{
    #region Interface _ComputerElement

    /// <summary>
    /// COM-visible interface for <see cref="ComputerElement"/>.
    /// </summary>
    /// <remarks>
    /// Use this interface as a [default] interface for VisualBASIC-classic or scripting-language clients.
    /// </remarks>
#if VISUALBASIC6
    [ComVisible(false)]
#else
    [ComVisible(true)]
    [Guid("53D65B90-D8C7-46D6-9988-766A54843133")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Info))]
#endif // VISUALBASIC6
    [Description("Contains information gathered about a computer (machine).")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
#if NETFX_35
    [System.Diagnostics.Contracts.ContractClass(typeof(_ComputerElementContract))]
#endif
    public interface _ComputerElement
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
        /// The name of the computer.
        /// </summary>
        /// <returns>
        /// The name of the computer.
        /// </returns>
        /// <remarks>
        /// <para>
        /// On most platforms, the computer name is not case-sensitive, meaning that user can also
        /// access the machine as mymachine, MYMACHINE, MyMachine, etc. Because of this, the class
        /// normalizes host names (stores them in a canonical form, defined by the platform, usually
        /// all-uppercase or all-lowercase) in order to support simple per-host comparisons.
        /// </para>
        /// </remarks>
        [NotNull]
        string MachineName { [Description("The name of the computer.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Determines whether the machine name is empty.
        /// </summary>
        /// <returns>
        /// <c>true</c> if <see cref="MachineName"/> is empty; otherwise, <c>false</c>.
        /// </returns>
        bool IsLocal { [Description("Determines whether the machine name is empty.")] get; }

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
