using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal;

/// <summary>
/// Utility methods related to registration in the registry.
/// </summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
[ComVisible(false)]
public static class RegistrationUtilities
{
    /// <summary>
    /// Registers an additional ProgID.
    /// </summary>
    /// <param name="progId">The ProgID.</param>
    /// <param name="clsid">The GUID of the COM class.</param>
    /// <exception cref="ArgumentNullException"><paramref name="progId"/> is <b>null</b>.</exception>
    public static void RegisterAdditionalProgId([NotNull] string progId, Guid clsid)
    {
        Always.RequiresNotNull(progId);

        // CreateSubKey also creates the ProgID key if it is absent. The default value under CLSID
        // holds the class GUID in the braced "B" form, "{...}", and registering again overwrites
        // it.
        var registryKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId + @"\CLSID");
        if (registryKey is not null)
        {
            registryKey.SetValue(null, clsid.ToString(@"B"), RegistryValueKind.String);
            registryKey.Close();
        }
    }

    /// <summary>
    /// Removes an additional ProgID registration.
    /// </summary>
    /// <param name="progId">The ProgID.</param>
    /// <exception cref="ArgumentNullException"><paramref name="progId"/> is <b>null</b>.</exception>
    public static void UnregisterAdditionalProgId([NotNull] string progId)
    {
        Always.RequiresNotNull(progId);

        // Passing false makes removing an absent key a no-op. Only the CLSID subkey is deleted;
        // the ProgID key itself is left in place.
        Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(progId + @"\CLSID", false);
    }
}
