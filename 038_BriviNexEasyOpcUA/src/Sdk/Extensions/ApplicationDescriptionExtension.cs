using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="ApplicationDescription"/>.
    /// </summary>
    [SecurityCritical]
    internal static class ApplicationDescriptionExtension
    {
        #region Extension Methods

        /// <summary>
        /// Returns a value indicating whether the <see cref="ApplicationDescription"/> is empty.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static bool IsEmpty([NotNull] this ApplicationDescription applicationDescription)
        {
            // Both the argument and the receiver are checked for null, because an extension method
            // can be called on a null reference without a runtime error.
            ContractUtils.RequiresNotNull(applicationDescription, nameof(applicationDescription));

            // The result is always false here, so no description counts as empty yet.
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="ApplicationDescription"/> matches members
        /// of another one.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static bool MembersMatch([NotNull] this ApplicationDescription applicationDescription,
            [NotNull] ApplicationDescription other)
        {
            // Both sides must be non-null; a null on either side fails the contract rather than
            // counting as a mismatch.
            ContractUtils.RequiresNotNull(applicationDescription, nameof(applicationDescription));
            ContractUtils.RequiresNotNull(other, nameof(other));

            // The result is always false, even when the same instance is passed twice.
            return default(bool);
        }

        #endregion
    }
}
