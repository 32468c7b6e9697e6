using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Runtime.InteropServices
{

/// <summary>
/// Provides additional registration utilities, to be used mainly in the .NET part of COM servers and general .NET objects.
/// </summary>
[ComVisible(false)]
public static class RegistrationUtilities
{
    /// <summary>
    /// Registers an additional ProgID to an existing ProgIDs for given <c>classId</c>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    public static void RegisterAdditionalProgId
    (
        [NotNull] string progId,
        Guid clsid
    )
    {
        ContractUtils.RequiresNotNull(progId, "progId");
        // clsid is a value type, so this check can never fail.
        ContractUtils.RequiresNotNull(clsid, "clsid");
    }


    /// <summary>
    /// Unregisters an additonal ProgID that has been previously registered by <see cref="RegisterAdditionalProgId"/>.
    /// </summary>
    public static void UnregisterAdditionalProgId
    (
        [NotNull] string progId
    )
    {
        // Only a null progId is rejected here.
        ContractUtils.RequiresNotNull(progId, "progId");
    }
}

}
