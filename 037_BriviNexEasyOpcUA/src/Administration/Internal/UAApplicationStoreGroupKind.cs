using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Administration.Internal
{
    /// <summary>
    /// Represents a particular kind of certificate store group.
    /// </summary>
    [ComVisible(false)]
    public enum UAApplicationStoreGroupKind
    {
        /// <summary>
        /// No store group specified.
        /// </summary>
        None,

        /// <summary>
        /// The legacy directory "Common" group.
        /// </summary>
        LegacyDirectoryCommon,

        /// <summary>
        /// The legacy platform "Common" group.
        /// </summary>
        LegacyPlatformCommon,

        /// <summary>
        /// The legacy mixed "Common" group, where own certificate store is in directory and other ones on platform.
        /// </summary>
        LegacyMixedCommon,

        /// <summary>
        /// The directory "User" group.
        /// </summary>
        DirectoryUser,

        /// <summary>
        /// The platform "User" group.
        /// </summary>
        PlatformUser,

        /// <summary>
        /// The mixed "User" group, where own certificate store is in platform and other ones in directory.
        /// </summary>
        /// <remarks>
        /// This combination is allowed, as other parties need not know the storage used by a particular application.
        /// </remarks>
        MixedUser,

        /// <summary>
        /// The directory "Local" group.
        /// </summary>
        DirectoryLocal,

        /// <summary>
        /// The store group for this OPC UA application.
        /// </summary>
        ThisApplication,
    }
}
