namespace BriviNex.EasyOpc.UA.Administration.Internal
{
    /// <summary>
    /// An enumeration of places from where a certificate group can be resolved (defined) when checking for issuer/trusted certificate presence.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum UAApplicationStoreGroupPlacement
    {
        /// <summary>
        /// No group.
        /// </summary>
        None,

        /// <summary>
        /// Legacy directory common root.
        /// </summary>
        /// <remarks>
        /// C:\Users/All Users/OPC Foundation/UA/pki
        /// </remarks>
        LegacyDirectoryCommon,

        /// <summary>
        /// Legacy platform common root.
        /// </summary>
        /// <remarks>
        /// LocalMachine/UA_Applications
        /// </remarks>
        LegacyPlatformCommon,

        /// <summary>
        /// Legacy mixed for "common".
        /// </summary>
        LegacyMixedCommon,

        /// <summary>
        /// Directory-based root for the current user.
        /// </summary>
        /// <remarks>
        /// C:\Users/%USER%/AppData/Local/OPC Foundation/UA
        /// </remarks>
        DirectoryUser,

        /// <summary>
        /// Platform-based root for the current user.
        /// </summary>
        /// <remarks>
        /// CurrentUser/UA_Applications
        /// </remarks>
        PlatformUser,

        /// <summary>
        /// Mixed root for the current user.
        /// </summary>
        MixedUser,

        /// <summary>
        /// Directory-based root for all users on this machine.
        /// </summary>
        DirectoryLocal,

        /// <summary>
        /// The particular application root.
        /// </summary>
        ThisApplication,
    };
}
