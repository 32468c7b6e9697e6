/*
 * Supplies the converter base class with per-session settings and with scoped access to the
 * session's namespace table. EnterSdkNamespaceUris checks that the session is connected and takes
 * the session's Serialize lock with a timeout. It then checks availability, and on success returns
 * a disposable that keeps the lock held. EnterSdkDataTypeSchema builds on it, deriving a schema
 * header from the same table under the same lock. Callers must dispose the returned object to
 * release the lock. On failure the out exception is set and null is returned.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Wrapping;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary />
    internal class UASessionConverter : UAConverter
    {
        [NotNull]
        private readonly UAClientSession _clientSession;

        /// <summary />
        public UASessionConverter([NotNull] UAClientSession clientSession)
        {
            _clientSession = clientSession;
        }

        /// <summary>
        /// Monitor.Exit must run on the thread that entered, so the returned object has to be
        /// disposed on the thread that called Enter.
        /// </summary>
        private sealed class MonitorExitDisposable : IDisposable
        {
            private readonly object _lockObject;
            private bool _exited;

            public MonitorExitDisposable(object lockObject)
            {
                _lockObject = lockObject;
            }

            public void Dispose()
            {
                // Without this flag, a second Dispose would call Monitor.Exit again and throw, or
                // exit a recursive entry the same thread still needs.
                if (_exited)
                    return;
                _exited = true;
                System.Threading.Monitor.Exit(_lockObject);
            }
        }

        /// <summary />
        protected override bool RequireTimestampsAsRequested
        {
            get { return _clientSession.ClientSessionParameters.RequireTimestampsAsRequested; }
        }

        /// <summary />
        protected override bool StrictNamespaceIndexResolution
        {
            get { return _clientSession.ClientSessionParameters.StrictNamespaceIndexResolution; }
        }

        /// <summary />
        protected override IDisposable EnterSdkNamespaceUris(out StringTable sdkNamespaceUris,
            out Exception exception)
        {
            sdkNamespaceUris = null;
            exception = null;
            // TryEnter sets this only when the lock is actually taken. The finally block reads it
            // so that no path exits a monitor it never entered.
            var enterLockResult = false;
            try
            {
                // Check if the session is in a connected-enough mode to be able to do the converting.
                if (_clientSession.ConnectedCondition.ConnectionState !=
                    BriviNex.BaseLib.Communication.ConnectionState.Connected)
                {
                    // This is checked before locking, so a disconnected session fails immediately
                    // instead of waiting up to ConversionWaitTimeout.
                    exception = UAEngineException.Create(UAExceptionCode.ClientSessionInvalidConnectionState);
                    return null;
                }

                // Enter the lock with a timeout.
                System.Threading.Monitor.TryEnter(_clientSession.Serialize, ConversionWaitTimeout,
                    ref enterLockResult);
                if (!enterLockResult)
                {
                    // The timeout value is passed as an argument to the exception.
                    exception = UAEngineException.Create(UAExceptionCode.LockedForConversionTimedOut, null,
                        new object[] {ConversionWaitTimeout});
                    return null;
                }

                // Finally, check everything is right.
                exception = _clientSession.CheckAvailability();
                if (exception != null)
                {
                    return null;
                }

                // Since we have created the connection already explicitly, we can assume we are okay -> let's do it.
                var sessionRecord = _clientSession.GetSessionRecord();
                sdkNamespaceUris = sessionRecord.SdkSession.NamespaceUris;
                // On success the lock stays held until the returned object is disposed; failure
                // paths return null and the finally block releases the lock.
                var lockHolder = new MonitorExitDisposable(_clientSession.Serialize);
                // Clearing the flag keeps the finally block from exiting the monitor, which hands
                // release over to lockHolder.
                enterLockResult = false;
                return lockHolder;
            }
            finally
            {
                if (enterLockResult)
                {
                    System.Threading.Monitor.Exit(_clientSession.Serialize);
                }
            }
        }

        /// <summary />
        protected override IDisposable EnterSdkDataTypeSchema(out DataTypeSchemaHeader sdkDataTypeSchemaHeader,
            out Exception exception)
        {
            sdkDataTypeSchemaHeader = null;

            // First, enter SDK namespaceUris.
            IDisposable result = EnterSdkNamespaceUris(out var sdkNamespaceUris, out exception);
            if (exception != null)
            {
                // On this path result is null and no lock is held, so the header stays null.
                return result;
            }

            // Get schema information.
            sdkDataTypeSchemaHeader = new DataTypeSchemaHeader {
                Namespaces = new StringCollection((sdkNamespaceUris?.ToArray())?.Skip(1) ?? Array.Empty<string>())
            };

            // The header's Namespaces skips the table's first entry, so a table of [A, B, C] gives
            // [B, C]. A null table gives an empty collection.
            return result;
        }
    }
}
