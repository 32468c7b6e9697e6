/*
 * Validates an OPC UA NodeClass value by accepting only the eight named concrete classes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities for <see cref="NodeClass"/>.
    /// </summary>
    [SecurityCritical]
    internal static class NodeClassUtilities
    {
        /// <summary>
        /// Returns a value indicating whether the <see cref="NodeClass"/> value is valid.
        /// </summary>
        [ContractVerification(false)]
        public static bool IsValid(NodeClass nodeClass)
        {
            // NodeClass values are single-bit flags, so Unspecified (0) and combinations such as
            // Object|Variable (1|2 = 3) match no case and fall through to false.
            switch (nodeClass)
            {
                case NodeClass.Object:
                case NodeClass.Variable:
                case NodeClass.Method:
                case NodeClass.ObjectType:
                case NodeClass.VariableType:
                case NodeClass.ReferenceType:
                case NodeClass.DataType:
                case NodeClass.View:
                    return true;

                default:
                    return false;
            }
        }
    }
}
