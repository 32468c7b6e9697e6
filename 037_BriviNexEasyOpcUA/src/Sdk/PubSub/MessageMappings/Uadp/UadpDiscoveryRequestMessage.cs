/*
 * Holds a decoded UADP discovery request: its information type byte and an optional DataSetWriter
 * id list, both set once in the constructor.
 */
using JetBrains.Annotations;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal class UadpDiscoveryRequestMessage
	{
		private readonly byte _informationType;

		public byte InformationType => this._informationType;

		[CanBeNull]
		private readonly UInt16Collection _dataSetWriterIds;

		/// <summary>
		/// May be null; the constructor stores it as given.
		/// </summary>
		[CanBeNull]
		public UInt16Collection DataSetWriterIds => this._dataSetWriterIds;

		public UadpDiscoveryRequestMessage(byte informationType, [CanBeNull] UInt16Collection dataSetWriterIds)
		{
			this._dataSetWriterIds = dataSetWriterIds;
			this._informationType = informationType;
		}
	}
}
