/*
 * Holds a discovery probe's information type byte and an optional collection of writer IDs. Both
 * are set by the constructor and only read afterwards.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpDiscoveryProbeMessage
    {
        public UadpDiscoveryProbeMessage(byte informationType, [CanBeNull] UInt16Collection dataSetWriterIds)
        {
            DataSetWriterIds = dataSetWriterIds;
            InformationType = informationType;
        }

        [CanBeNull]
        public UInt16Collection DataSetWriterIds { get; }
        /// <summary>
        /// The byte is stored as given and is not checked or interpreted here.
        /// </summary>
        public byte InformationType { get; }
    }
}
