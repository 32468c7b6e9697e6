/*
 * Gives callers ready-made OPC UA method node identifiers as static read-only properties of the
 * partial UAMethodIds class, so standard methods can be named without building node ids by hand.
 * Every property here has the same shape: an expression-bodied getter marked [NotNull] that
 * returns the Value of the Lazy-prefixed member with the matching name. The properties cover
 * trust-list file methods and the alarm methods of the CertificateExpired and TrustListOutOfDate
 * conditions, under CertificateGroupFolderType and ServerConfigurationType paths. Nothing is
 * written, no state is shared between properties, and callers may read them in any order.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Identifiers for methods (type <see cref="UANodeId"/>) in the UA Address Space in OPC UA.
    /// </summary>
    public static partial class UAMethodIds
    {
        /// <summary>
        /// The underscore-separated name follows the browse path from the type down to the method:
        /// type, group, component, then method. The getter only reads .Value, so the Lazy-prefixed
        /// counterpart decides what UANodeId comes back and when it is built; this line adds no
        /// work of its own. [NotNull] is a JetBrains static-analysis hint that tells the IDE
        /// callers need no null check, and it adds no runtime check. Because the property and its
        /// counterpart share a name, renaming one without the other stops the class from compiling.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Write => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Write.Value;

        /// <summary>
        /// GetPosition and SetPosition are the file-style position methods of an OPC UA trust list.
        /// A client calls them with a handle obtained from Open or OpenWithMasks to read or move
        /// the current offset before Read or Write. Without an open handle the server has nothing
        /// to position. This pair belongs to the DefaultUserTokenGroup of
        /// CertificateGroupFolderType, so it is a different property from the same methods under
        /// other groups.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_SetPosition => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_SetPosition.Value;

        /// <summary>
        /// OpenWithMasks is specific to trust lists. It opens the list for reading and takes a mask
        /// that selects which parts the server includes, such as trusted or issuer certificates and
        /// their revocation lists. The handle it returns is then used with Read, GetPosition and
        /// Close in the same way as a handle from Open.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks.Value;

        /// <summary>
        /// CloseAndUpdate ends a write session on the trust list. Instead of a plain Close, it asks
        /// the server to apply the bytes written through the handle as the new trust list. A client
        /// that writes data and then calls only Close does not ask for that update.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate.Value;

        /// <summary>
        /// AddCertificate and RemoveCertificate change single entries in the trust list directly,
        /// without the open, write and close sequence the file-style methods need. The file-style
        /// methods above remain the way to replace the list as a whole.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_AddCertificate => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_AddCertificate.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_RemoveCertificate => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_RemoveCertificate.Value;

        /// <summary>
        /// From here to the end of this group, the properties name the methods of the
        /// CertificateExpired alarm that hangs off the same group. Disable and Enable turn the
        /// condition off and on. AddComment attaches text to a condition event. Acknowledge
        /// confirms an alarm that is active.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Disable => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Disable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Enable => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Enable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AddComment => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AddComment.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Acknowledge => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Acknowledge.Value;

        /// <summary>
        /// The three ShelvingState methods belong to the alarm's shelving state machine.
        /// TimedShelve suppresses the alarm for a duration the caller supplies. OneShotShelve
        /// suppresses it until it next returns to normal. Unshelve ends either form early. The same
        /// three methods appear under every alarm in this class, each with its own property.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// TrustListOutOfDate carries the same seven alarm methods as CertificateExpired: Disable,
        /// Enable, AddComment, Acknowledge and the three shelving calls. Only the alarm component
        /// in the path differs, so choose the property by the alarm being acted on. The two alarm
        /// blocks look almost identical, so check the alarm name before using one of them.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Disable => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Disable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Enable => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Enable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// The AdditionalGroup_Placeholder block repeats the full per-group layout: ten trust-list
        /// methods, from Open through RemoveCertificate, then seven CertificateExpired methods and
        /// seven TrustListOutOfDate methods. That makes 24 properties running down to the
        /// OneShotShelve entry below. Placeholder in the path means these ids are named on the
        /// type's placeholder member, not on any one default group.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open.Value;

        /// <summary>
        /// Close releases a handle from Open or OpenWithMasks. For a handle opened for writing,
        /// Close does not ask the server to apply new data; CloseAndUpdate does that.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close.Value;

        /// <summary>
        /// Read takes an open handle and a byte count and returns data from the current position
        /// onward. A caller loops until fewer bytes come back than it asked for. GetPosition and
        /// SetPosition, a few properties below, let it resume or re-read from a chosen offset.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Disable => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Disable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Enable => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Enable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Disable => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Disable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Enable => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Enable.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AddComment => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AddComment.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Acknowledge => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Acknowledge.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_TimedShelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_Unshelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// The ServerConfigurationType paths begin here. They reach the default certificate groups
        /// through the CertificateGroups folder, so the path has one more level than the
        /// CertificateGroupFolderType names above. DefaultApplicationGroup runs for 24 properties,
        /// with the same order of trust-list, CertificateExpired and TrustListOutOfDate methods as
        /// the placeholder block.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Close => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Close.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Write => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Write.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate.Value;

        /// <summary>
        /// The DefaultApplicationGroup alarm methods start here. Like every alarm block in this
        /// class, there are seven entries per alarm: Disable, Enable, AddComment, Acknowledge,
        /// TimedShelve, Unshelve, OneShotShelve.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Disable => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Disable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Enable => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Enable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Disable => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Disable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Enable => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Enable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// DefaultHttpsGroup gets its own 24-property block in the same layout as
        /// DefaultApplicationGroup. A client managing the HTTPS trust list must use these names and
        /// not the application-group ones, since each property reads its own Lazy-prefixed
        /// counterpart.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate.Value;

        /// <summary>
        /// The CertificateExpired alarm of the HTTPS group starts here, followed by its
        /// TrustListOutOfDate alarm at the Disable entry further down. Both keep the seven-method
        /// order used everywhere else in this class.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Disable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Disable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Enable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Enable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Disable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Disable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Enable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Enable.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// The ServerConfigurationType DefaultUserTokenGroup entries start here with Open, which
        /// takes a mode and returns the handle that Close, Read and the other file-style calls
        /// expect. Open and OpenWithMasks are the two ways this class offers to obtain such a
        /// handle.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close.Value;

        /// <summary>
        /// Read under the user-token group behaves like Read under the other groups: the handle
        /// decides which open trust list is read. Because these are public static members of a
        /// public class, renaming or removing any property here breaks every caller that uses it.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read.Value;
    }
}
