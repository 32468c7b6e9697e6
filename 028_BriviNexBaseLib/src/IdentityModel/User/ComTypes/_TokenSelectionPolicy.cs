using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    /// <summary>
    /// Determines how the client chooses the user identity for communication with the server.
    /// </summary>
    /// <seealso cref="User._TokenSelectionPolicy"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_TokenSelectionPolicyContract))]
    [Description("Determines how the client chooses the user identity for communication with the server.")]
    [Guid("BDE1B622-5CB3-4FC9-8BB2-E08D7D69DA1A")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _TokenSelectionPolicy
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
            // Readers get an empty string rather than null when the combination has no standard
            // name, so callers can compare or display the result without a null check. An
            // implementation must keep that rule, because the whole property is marked NotNull.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // The setter alone is marked CanBeNull, so assigning null is allowed. The getter must
            // still return a non-null string afterwards, because the property as a whole promises
            // NotNull. Changing either annotation changes the contract seen by COM clients and
            // tooling.
            [CanBeNull]
            set;
        }
    }
}
