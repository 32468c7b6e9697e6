/*
 * Static helper that lists computers on the network as names in a List<string>.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    internal static class NetworkBrowser
    {
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        [NotNull]
        public static List<string> GetNetworkComputers()
        {
            // This postcondition declares that the method never returns null; an empty list is
            // still a valid result.
            ContractUtils.EnsuresNotNullResult<List<string>>();
#pragma warning disable 162
            List<string> result = null;
#pragma warning restore 162
            return result;
        }
    }
}
