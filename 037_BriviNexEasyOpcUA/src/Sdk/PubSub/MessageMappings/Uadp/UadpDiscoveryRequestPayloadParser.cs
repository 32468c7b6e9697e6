/*
 * Decodes a UADP discovery request payload with the OPC UA binary decoder, reading one information
 * type byte and then a UInt16 array of DataSetWriter ids, and returns them as a success result.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal class UadpDiscoveryRequestPayloadParser
	{
		[NotNull]
		public ValueResult<UadpDiscoveryRequestMessage> Parse([NotNull] Stream stream)
		{
			var dataDecoder = new BinaryDecoder(stream, this.ServiceMessageContext);
			try
			{
				var b = dataDecoder.ReadByte(null);
				// Read order matches the wire layout; the byte must come before the array.
				var dataSetWiterIds = dataDecoder.ReadUInt16Array(null);
				var result = ValueResult.Success(new UadpDiscoveryRequestMessage(
					b,
					dataSetWiterIds));
				return result;
			}
			catch (Exception exception)
			{
				// Exceptions accepted by IsExpectedException become a failure result with code -1;
				// any other exception is rethrown.
				if (exception.IsExpectedException())
				{
					return ValueResult.Failure<UadpDiscoveryRequestMessage>(exception, -1);
				}

				throw;
			}
		}

		/// <summary>
		/// One default message context per parser instance, used by every decoder it creates.
		/// </summary>
		[NotNull]
		protected ServiceMessageContext ServiceMessageContext { get; } = new ServiceMessageContext();
	}
}
