/*
 * Fetches a server's namespace table and turns it into a failure unless it is non-empty and starts
 * with the standard OPC UA namespace URI. A failed fetch is returned unchanged, and on success the
 * original result object is returned.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;

namespace BriviNex.EasyOpc.UA.Services.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IUAServerTables"/> providing validation.
    /// </summary>
    internal static class IUAServerTablesExtension
    {
        /// <summary>
        /// Gets a server-provided namespace table and verifies it.
        /// </summary>
        [NotNull]
        public static ValueResult<string[]> GetValidatedNamespaceTable(
            [NotNull] this IUAServerTables serverTables, [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Get the namespace table
            var namespaceTableResult = serverTables.GetNamespaceTable(endpointDescriptor);
            // Pass failures through, ...
            if (!namespaceTableResult.Succeeded)
                return namespaceTableResult;
            // ... verify the table
            var namespaceTable = namespaceTableResult.Value;
            // Checked before entry 0 is read, which would otherwise throw on an empty array.
            if (namespaceTable.Length == 0)
                return ValueResult.Failure<string[]>(
                    new CustomException(
                        $"The namespace table returned by the server on endpoint \"{endpointDescriptor}\" is empty.")
                        .SetErrorId("BriviNex.{0D9F2DE2}"));
            // Check local namespace URI
            var localNamespaceUri = namespaceTable[0];
            // OPC UA reserves namespace index 0 for this URI; the comparison is exact and
            // case-sensitive, so any other spelling, such as one without the trailing slash,
            // fails.
            if (localNamespaceUri != "http://opcfoundation.org/UA/")
                return ValueResult.Failure<string[]>(
                    new CustomException(
                        $"Entry 0 in the namespace table returned by the server on endpoint \"{endpointDescriptor
                        }\" is not \"http://opcfoundation.org/UA/\", but rather \"{localNamespaceUri}\".")
                        .SetErrorId("BriviNex.{F3562048}"));
            // Indicate success
            return namespaceTableResult;
        }
    }
}
