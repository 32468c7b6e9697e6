/*
 * Binds namespace and data-type conversions to one client session. Before the SDK namespace table
 * is handed out, the session must be connected and its Serialize lock must be taken within
 * ConversionWaitTimeout. The exit methods release that same lock. Entering the data type schema
 * reuses namespace entry, so both share one lock. Exiting the schema therefore performs exactly
 * the namespace exit.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Using Directives

    using System;
    using System.Linq;
    using System.Threading;

    using JetBrains.Annotations;

    using BriviNex.EasyOpc.UA.Engine;

    #endregion

    // UASessionConverter.
    internal class UASessionConverter : UAConverter
    {
        [NotNull]
        private readonly UAClientSession _clientSession;

        public UASessionConverter([NotNull] UAClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        protected override bool RequireTimestampsAsRequested => _clientSession.ClientSessionParameters.RequireTimestampsAsRequested;

        protected override bool StrictNamespaceIndexResolution => _clientSession.ClientSessionParameters.StrictNamespaceIndexResolution;

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the current thread does not hold the
        /// lock, so this must run only after lockTaken became true.
        /// </summary>
        protected override void ExitSdkNamespaceUris()
        {
            Monitor.Exit(_clientSession.Serialize);
        }

        protected override void ExitSdkDataTypeSchema()
        {
            ExitSdkNamespaceUris();
        }

        protected override Exception TryEnterSdkNamespaceUris(out Opc.Ua.StringTable sdkNamespaceUris, ref bool lockTaken)
        {
            sdkNamespaceUris = null;

            // Checking the connection before locking lets a disconnected session fail immediately
            // without waiting for the timeout.
            if (_clientSession.ConnectionState != BaseLib.ConnectionState.Connected)
                return UAEngineException.Create(UAEngineMessageCode.NotConnected);

            // Once lockTaken is true, any later error return still holds the lock, so the caller
            // must release it according to lockTaken.
            Monitor.TryEnter(_clientSession.Serialize, ConversionWaitTimeout, ref lockTaken);
            if (!lockTaken)
                return UAEngineException.Create(UAEngineMessageCode.Timeout, null, ConversionWaitTimeout);

            Exception exception = _clientSession.CheckAvailability();
            if (exception != null)
                return exception;

            var sessionRecord = _clientSession.GetSessionRecord();
            sdkNamespaceUris = sessionRecord.SdkSession.NamespaceUris;

            return null;
        }

        protected override Exception TryEnterSdkDataTypeSchema(out Opc.Ua.DataTypeSchemaHeader sdkDataTypeSchemaHeader, ref bool lockTaken)
        {
            sdkDataTypeSchemaHeader = null;

            Exception exception = TryEnterSdkNamespaceUris(out Opc.Ua.StringTable sdkNamespaceUris, ref lockTaken);
            if (exception != null)
                return exception;

            // Skip(1) drops index 0 of the namespace table, which in OPC UA is the standard
            // namespace. A table of A, B, C yields B, C, and a null table yields an empty
            // collection.
            sdkDataTypeSchemaHeader = new Opc.Ua.DataTypeSchemaHeader
            {
                Namespaces = new Opc.Ua.StringCollection(sdkNamespaceUris?.ToArray()?.Skip(1) ?? new string[0]),
            };

            return null;
        }
    }
}
