using DnsUtilities = System.Net.Dns;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using IPAddress = System.Net.IPAddress;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Networking
{
// ----------------------------------------------------------------------------
// static class HostNameUtilities
// ----------------------------------------------------------------------------

[ComVisible(false)]
public static class HostNameUtilities
{
    #region Constants

    public const string LocalhostName = "localhost";

    #endregion

    #region Public properties

    [NotNull]
    public static string LocalDnsHostName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }
    }

    [NotNull]
    public static IEnumerable<string> ThisComputerNames
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

            yield return LocalDnsHostName;
        }
    }

    #endregion

    #region Public methods

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
    public static string Canonicalize([NotNull] string hostName)
    {
        ContractUtils.RequiresNotNull(hostName, "hostName");
        ContractUtils.EnsuresNotNullResult<string>();

        return default(string);
    }

    public static bool IsLocal([NotNull] string hostName)
    {
        ContractUtils.RequiresNotNull(hostName, "hostName");

        return default(bool);
    }

    public static bool IsThisComputerName([NotNull] string hostName)
    {
        ContractUtils.RequiresNotNull(hostName, "hostName");

        return default(bool);
    }

    public static bool Match([NotNull] string hostName1, [NotNull] string hostName2)
    {
        ContractUtils.RequiresNotNull(hostName1, "hostName1");
        ContractUtils.RequiresNotNull(hostName2, "hostName2");

        return default(bool);
    }

    [NotNull]
    public static string Resolve([NotNull] string hostName)
    {
        ContractUtils.RequiresNotNull(hostName, "hostName");
        ContractUtils.EnsuresNotNullResult<string>();

        return default(string);
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Networking
