namespace BriviNex.EasyOpc.UA.Extensions;

/// <summary>
/// Provides extension methods for <see cref="T:BriviNex.EasyOpc.UA.UAPermissions"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UAPermissionsExtension
{
    /// <summary>
    /// Restricts the access levels as given by permissions.
    /// </summary>
    /// <param name="permissions">The permissions.</param>
    /// <param name="accessLevels">The access levels.</param>
    /// <returns></returns>
    public static UAAccessLevels RestrictAccessLevels(this UAPermissions permissions, UAAccessLevels accessLevels)
    {
        // Each missing permission only clears bits and never sets any, so access never grows and
        // levels the caller did not pass in stay cleared.
        if (!permissions.HasFlag(UAPermissions.Read))
        {
            accessLevels &= ~UAAccessLevels.CurrentRead;
        } // if

        // Without Write, the value, status and timestamp write bits are all cleared together.
        if (!permissions.HasFlag(UAPermissions.Write))
        {
            accessLevels &= ~UAAccessLevels.CurrentWrite;
            accessLevels &= ~UAAccessLevels.StatusWrite;
            accessLevels &= ~UAAccessLevels.TimestampWrite;
        } // if

        if (!permissions.HasFlag(UAPermissions.ReadHistory))
        {
            accessLevels &= ~UAAccessLevels.HistoryRead;
        } // if

        // Any one of the three history-changing permissions is enough to keep history writes.
        if (!(permissions.HasFlag(UAPermissions.InsertHistory) ||
              permissions.HasFlag(UAPermissions.ModifyHistory) ||
              permissions.HasFlag(UAPermissions.DeleteHistory)))
        {
            accessLevels &= ~UAAccessLevels.HistoryWrite;
        } // if

        return accessLevels;
    } // RestrictAccessLevels
} // UAPermissionsExtension
