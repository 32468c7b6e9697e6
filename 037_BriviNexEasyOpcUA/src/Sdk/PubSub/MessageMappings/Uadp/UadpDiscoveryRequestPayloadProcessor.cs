/*
 * Observes UADP network messages carrying discovery requests. Each OnNext wraps the payload in a
 * read-only memory stream and parses it with a lazily created parser. A failure goes to
 * OnParseFailure and a success to ProcessMessage; both are empty virtual hooks for subclasses.
 * OnCompleted and OnError do nothing.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal class UadpDiscoveryRequestPayloadProcessor : IObserver<UadpNetworkMessage>
	{
		#region Construction

		public UadpDiscoveryRequestPayloadProcessor()
		{
			// Deferring the virtual factory call until first use means a subclass override runs
			// after the subclass constructor has finished, not from inside this constructor.
			this._lazyUadpDiscoveryRequestPayloadParser = new Lazy<UadpDiscoveryRequestPayloadParser>(this.CreateUadpDiscoveryRequestPayloadParser);
		}

		[NotNull]
		private readonly Lazy<UadpDiscoveryRequestPayloadParser> _lazyUadpDiscoveryRequestPayloadParser;

		#endregion

		#region Protected methods

		[NotNull]
		protected virtual UadpDiscoveryRequestPayloadParser CreateUadpDiscoveryRequestPayloadParser()
		{
			return new UadpDiscoveryRequestPayloadParser();
		}

		[NotNull]
		protected UadpDiscoveryRequestPayloadParser GetUadpDiscoveryRequestPayloadParser()
		{
			return this._lazyUadpDiscoveryRequestPayloadParser.Value;
		}

		protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
		{
		}

		protected virtual void ProcessMessage([NotNull] UadpDiscoveryRequestMessage uadpDiscoveryRequestMessage)
		{
		}

		#endregion

		#region Private methods

		private void Process([NotNull] UadpNetworkMessage uadpNetworkMessage)
		{
			// The read-only stream keeps the parser from writing into the message's payload array;
			// it is disposed after the hook returns.
			using (var stream = new MemoryStream(uadpNetworkMessage.Payload, writable: false))
			{
				var parseResult = this.GetUadpDiscoveryRequestPayloadParser().Parse(stream);
				if (!parseResult.Succeeded)
				{
					this.OnParseFailure(parseResult);
					// Returning here means ProcessMessage never sees a failed parse.
					return;
				}
				var uadpDiscoveryRequestMessage = parseResult.Value;

				this.ProcessMessage(uadpDiscoveryRequestMessage);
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
