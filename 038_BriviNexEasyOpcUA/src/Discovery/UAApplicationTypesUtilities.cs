/*
 * Turns a sequence of server capability strings into a UAApplicationTypes value. A null sequence
 * is rejected up front, and the conversion itself is left to ComUtilities.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.EasyOpc.UA.Engine.Standard;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Methods operating on <see cref="UAApplicationTypes"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAApplicationTypesUtilities
    {
        /// <summary>
        /// Converts server capabilities to <see cref="UAApplicationTypes"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static UAApplicationTypes FromServerCapabilities([NotNull] IEnumerable<string> serverCapabilities)
        {
            ContractUtils.RequiresNotNull(serverCapabilities, "serverCapabilities");

            // All of the mapping from capability strings to application types happens in
            // ComUtilities.UAApplicationTypesFromServerCapabilityStrings; this method only guards
            // and forwards.
            return ComUtilities.UAApplicationTypesFromServerCapabilityStrings(serverCapabilities);
        }
    }
}
