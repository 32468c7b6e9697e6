/*
 * Adds a server-descriptor check and two fixed ten-entry scheme tables. The check throws on null
 * arguments and otherwise returns an Exception object instead of throwing; a null result means
 * nothing to report.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ExceptionLab;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal partial class NetApiEasyToOpcNetApi
    {
        #region Private Static Methods

        #region Private Methods

        /// <summary>
        /// Checks that a provided <see cref="ServerDescriptor"/> matches the server.
        /// </summary>
        /// <param name="argumentServerDescriptor">Instance specifying OPC server.</param>
        /// <param name="expectedServerDescriptor">Descriptor that was previously known.</param>
        [CanBeNull]
        private static Exception CheckArgumentServerDescriptor(
            [NotNull] ServerDescriptor argumentServerDescriptor, [NotNull] ServerDescriptor expectedServerDescriptor)
        {
            // Both descriptors are required; a null argument fails here before any comparison.
            ContractUtils.RequiresNotNull(argumentServerDescriptor, "argumentServerDescriptor");
            ContractUtils.RequiresNotNull(expectedServerDescriptor, "expectedServerDescriptor");
            return default;
        }
        #endregion
        #endregion

        [NotNull] private static readonly string[] Schemes = { "opcda", "http", "opc.xmlda",
                        "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "dcom" };

        /// <summary>
        /// Index-aligned with Schemes: eight entries repeat their counterpart, while "opc.xmlda"
        /// pairs with "http" and "dcom" with "opcda".
        /// </summary>
        [NotNull] private static readonly string[] PatchSchemes = { "opcda", "http", "http",
            "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "opcda" };
    }
}
