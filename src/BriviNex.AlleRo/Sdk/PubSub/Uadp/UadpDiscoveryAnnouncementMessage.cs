namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpDiscoveryAnnouncementMessage
    {
        #region Construction
        /// <summary>
        /// This message holds only the announcement type and the sequence number, and both are
        /// stored exactly as given.
        /// </summary>
        public UadpDiscoveryAnnouncementMessage(byte announcementType, ushort sequenceNumber)
        {
            AnnouncementType = announcementType;
            SequenceNumber = sequenceNumber;
        }
        #endregion

        // ----------------------------------------------------------------------------------------

        #region Object properties

        public byte AnnouncementType { get; }

        /// <summary>
        /// The sequence number is a 16-bit value, so it wraps from 65535 back to 0.
        /// </summary>
        public ushort SequenceNumber { get; }

        #endregion
    }
}
