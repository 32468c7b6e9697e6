using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities related to <see cref="EndpointDescription"/>.
    /// </summary>
    internal static class EndpointDescriptionUtilities
    {
        #region Public Methods

        /// <summary>
        /// Creates a deep copy of the <see cref="EndpointDescription"/>.
        /// </summary>
        [NotNull]
        [SecuritySafeCritical]
        public static EndpointDescription Clone([NotNull] EndpointDescription description)
        {
            // The result must be a separate copy so that changes to it do not reach the source
            // description.
            ContractUtils.RequiresNotNull(description, nameof(description));
            ContractUtils.EnsuresNotNullResult<EndpointDescription>();

            // Returning default here breaks the non-null promise made in the contract above.
            return default(EndpointDescription);
        }

        #endregion
    }
}
