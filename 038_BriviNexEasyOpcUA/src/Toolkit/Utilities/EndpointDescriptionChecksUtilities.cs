using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{
    /// <summary>
    /// Utilities related to <see cref="UAEndpointDescriptionChecks"/>.
    /// </summary>
    internal static class EndpointDescriptionChecksUtilities
    {
        #region Public Methods

        /// <summary>
        /// Converts an enumeration from OPC UA Toolkit namespace.
        /// </summary>
        public static EndpointDescriptionChecks FromUAToolkitEndpointDescriptionChecks(
            [NotNull] UAEndpointDescriptionChecks endpointDescriptionChecks)
        {
            // Null is rejected before any conversion, so callers must pass an instance even when
            // no checks are wanted.
            ContractUtils.RequiresNotNull(endpointDescriptionChecks, nameof(endpointDescriptionChecks));

            // The result is always the default enumeration value, whatever flags the argument
            // carries.
            return default(EndpointDescriptionChecks);
        }

        #endregion
    }
}
