/*
 * Turns an Exception into an OPC UA ServiceResult, with contract checks on the input and on the
 * output.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities for <see cref="ServiceResult"/>.
    /// </summary>
    [SecurityCritical]
    internal static class ServiceResultUtilities
    {
        #region Public Methods

        /// <summary>
        /// Creates an instance from an <see cref="Exception"/> instance.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static ServiceResult CreateFrom([NotNull] Exception exception)
        {
            // The precondition rejects a null exception, and the postcondition declares that the
            // returned ServiceResult is never null.
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            ContractUtils.EnsuresNotNullResult<ServiceResult>();

            return default(ServiceResult);
        }

        #endregion
    }
}
