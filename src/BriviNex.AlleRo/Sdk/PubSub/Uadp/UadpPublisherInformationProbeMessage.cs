using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpPublisherInformationProbeMessage : UadpDiscoveryProbeMessage
    {
        #region Construction
        /// <summary>
        /// Every public constructor chains to this one, so ProbeType is always 1.
        /// </summary>
        private UadpPublisherInformationProbeMessage() : base(1) { }

        /// <summary>
        /// Each constructor fills only its own subset of fields. The rest keep their defaults:
        /// false, 0 or null.
        /// </summary>
        public UadpPublisherInformationProbeMessage(byte informationType) : this()
        {
            InformationType = informationType;
        }

        /// <summary>
        /// TransportProfileUris may be null or may contain null entries, and it is stored by
        /// reference.
        /// </summary>
        public UadpPublisherInformationProbeMessage(byte informationType, [CanBeNull, ItemCanBeNull] StringCollection transportProfileUris, bool includeWriterGroups, bool includeDataSetWriters) : this()
        {
            IncludeDataSetWriters = includeDataSetWriters;
            IncludeWriterGroups = includeWriterGroups;
            InformationType = informationType;
            TransportProfileUris = transportProfileUris;
        }

        public UadpPublisherInformationProbeMessage(byte informationType, ushort writerGroupId, bool includeDataSetWriters) : this()
        {
            IncludeDataSetWriters = includeDataSetWriters;
            InformationType = informationType;
            WriterGroupId = writerGroupId;
        }

        /// <summary>
        /// This constructor is the only one that sets DataSetWriterIds, so with every other
        /// constructor it stays null.
        /// </summary>
        public UadpPublisherInformationProbeMessage(byte informationType, [NotNull] UInt16Collection dataSetWriterIds) : this()
        {
            DataSetWriterIds = dataSetWriterIds;
            InformationType = informationType;
        }
        #endregion

        // -------------------------------------------------------------------------

        #region Object properties

        [CanBeNull]
        public UInt16Collection DataSetWriterIds { get; }

        public bool IncludeDataSetWriters { get; }

        public bool IncludeWriterGroups { get; }

        public byte InformationType { get; }

        [CanBeNull, ItemCanBeNull]
        public StringCollection TransportProfileUris { get; }

        public ushort WriterGroupId { get; }

        #endregion
    }
}
