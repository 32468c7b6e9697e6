/*
 * Observes UADP network messages carrying discovery responses. Each OnNext parses the payload
 * using the header's request-or-response type, then dispatches the result by its runtime class to
 * one of three empty virtual hooks. A parse failure goes to OnParseFailure, and a result of any
 * other class goes to OnUnknownMessageType, so subclasses receive everything by overriding hooks.
 * The parser comes from a virtual factory and is created on first use. OnCompleted and OnError do
 * nothing.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal class UadpDiscoveryResponsePayloadProcessor : IObserver<UadpNetworkMessage>
	{
		#region Construction

		public UadpDiscoveryResponsePayloadProcessor()
		{
			// Lazy creation makes the virtual factory run on first use, after any subclass
			// constructor has completed.
			this._lazyUadpDiscoveryResponsePayloadParser = new Lazy<UadpDiscoveryResponsePayloadParser>(this.CreateUadpDiscoveryResponsePayloadParser);
		}

		[NotNull]
		private readonly Lazy<UadpDiscoveryResponsePayloadParser> _lazyUadpDiscoveryResponsePayloadParser;

		#endregion

		#region Properties

		/// <summary>
		/// Get-only with no initializer and not assigned anywhere in the class, so it stays 0.
		/// </summary>
		public int LastProcessedSequenceNumber { get; }

		#endregion

		#region Protected methods

		[NotNull]
		protected virtual UadpDiscoveryResponsePayloadParser CreateUadpDiscoveryResponsePayloadParser()
		{
			return new UadpDiscoveryResponsePayloadParser();
		}

		[NotNull]
		protected UadpDiscoveryResponsePayloadParser GetUadpDiscoveryResponsePayloadParser()
		{
			return this._lazyUadpDiscoveryResponsePayloadParser.Value;
		}

		protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
		{
		}

		protected virtual void OnUnknownMessageType([NotNull] Type messageType)
		{
		}

		/// <summary>
		/// Each matched case calls its hook and returns, so a message reaches at most one hook.
		/// </summary>
		protected virtual void ProcessMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDiscoveryResponseMessage uadpDiscoveryResponseMessage)
		{
			switch (uadpDiscoveryResponseMessage)
			{
				case UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage:
					this.ProcessPublisherEndpointsMessage(uadpNetworkMessage, uadpPublisherEndpointsMessage);
					return;

				case UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage:
					this.ProcessDataSetMetaDataMessage(uadpNetworkMessage, uadpDataSetMetaDataMessage);
					return;

				case UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage:
					this.ProcessDataSetWriterConfigurationMessage(uadpNetworkMessage, uadpDataSetWriterConfigurationMessage);
					return;

				// With the default parser every success result is one of the three classes above,
				// so this branch is reached only if the factory is overridden.
				default:
					this.OnUnknownMessageType(typeof(UadpDiscoveryResponseMessage));
					break;
			}
		}

		protected virtual void ProcessDataSetMetaDataMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage)
		{
		}

		protected virtual void ProcessDataSetWriterConfigurationMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage)
		{
		}

		protected virtual void ProcessPublisherEndpointsMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage)
		{
		}

		#endregion

		#region Private methods

		private void Process([NotNull] UadpNetworkMessage uadpNetworkMessage)
		{
			// The header's RequestOrResponseType selects the payload layout, so the header must be
			// decoded before this point.
			using (var stream = new MemoryStream(uadpNetworkMessage.Payload, writable: false))
			{
				var parseResult = this.GetUadpDiscoveryResponsePayloadParser().Parse(uadpNetworkMessage.RequestOrResponseType, stream);
				if (!parseResult.Succeeded)
				{
					// Returning on failure keeps the three message hooks from receiving partial
					// data.
					this.OnParseFailure(parseResult);
					return;
				}
				var uadpDiscoveryResponseMessage = parseResult.Value;

				this.ProcessMessage(uadpNetworkMessage, uadpDiscoveryResponseMessage);
			}
		}

		#endregion

		#region Interface IObserver

		public void OnCompleted()
		{
		}

		public void OnError(Exception error)
		{
		}

		public void OnNext([NotNull] UadpNetworkMessage value)
		{
			this.Process(value);
		}

		#endregion
	}
}
