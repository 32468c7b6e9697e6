/*
 * Gives the converter base class the namespace table of a connected client session and holds the
 * session's Serialize lock while the caller uses that table. EnterSdkNamespaceUris checks the
 * connection state and takes the lock with a timeout, unless the session is already serialized. It
 * then checks availability and reads the table from the virtual session. A lock taken here passes
 * to a MonitorExitDisposable that the caller disposes. EnterSdkDataTypeSchema builds on that call
 * and returns the same releaser.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client;

using System;
using System.Linq;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

/// <summary>
/// Client session converter.
/// </summary>
internal class UAClientSessionConverter : UAConverter
{
    /// <summary></summary>
    [JetBrains.Annotations.NotNull]
    readonly UAClientSession _clientSession;

    /// <summary></summary>
    public UAClientSessionConverter(
        [JetBrains.Annotations.NotNull] UAClientSession clientSession)
    {
        this._clientSession = clientSession;
    }

    /// <summary></summary>
    protected override bool RequireTimestampsAsRequested
    {
        get { return this._clientSession.ClientSessionParameters.RequireTimestampsAsRequested; }
    }

    /// <summary></summary>
    protected override bool StrictNamespaceIndexResolution
    {
        get { return this._clientSession.ClientSessionParameters.StrictNamespaceIndexResolution; }
    }

    /// <summary></summary>
    protected override IDisposable? EnterSdkNamespaceUris(
        out StringTable? sdkNamespaceUris, out Exception? exception)
    {
        // Both outputs start as null, so every early return leaves them unset and reports a
        // failure only through the exception.
        sdkNamespaceUris = null;
        exception = null;

        // TryEnter sets this flag and the finally block reads it, so it records whether this call,
        // rather than an outer operation, owns the lock.
        var lockTaken = false;
        try
        {
            #region Sanity check

            // Connected state needed
            if (this._clientSession.ConnectedCondition.ConnectionState != BaseLib.Communication.CommunicationConnectionState.Connected)
            {
                exception = UAEngineException.Create(4519);
                return null;
            }

            #endregion

            // Enter lock (guarded by try-finally), unless the session is serialized already: also on the worker threads
            // of an operation that holds it and guarantees the serialization level.
            var serialized = this._clientSession.IsSerialized();
            // When the session is already serialized, no lock is taken and the method returns null
            // even on success. A null result therefore does not mean failure; only the exception
            // does.
            if (!serialized)
                System.Threading.Monitor.TryEnter(this._clientSession.Serialize, ConversionWaitTimeout, ref lockTaken);
            if (!serialized && !lockTaken)
            {
                exception = UAEngineException.Create(4518, null, ConversionWaitTimeout);
                return null;
            }

            // Check availability
            exception = this._clientSession.TryCheckAvailability();
            // Returning here with the lock taken is fine, because the finally block releases it.
            if (exception != null)
            {
                return null;
            }

            var clientSdkSession = this._clientSession.GetVirtualSession();

            #region Stage

            // Prepare the result
            sdkNamespaceUris = clientSdkSession.SdkNamespaceUris;

            #endregion

            // A lock taken here stays held until the returned object is disposed
            if (!lockTaken)
                return null;
            // Clearing the flag hands the lock to the disposable, so the finally block does not
            // exit it. Monitor.Exit must later run on the same thread that entered.
            lockTaken = false;
            return new MonitorExitDisposable(this._clientSession.Serialize);
        }
        finally
        {
            // Exit lock
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(this._clientSession.Serialize);
            }
        }
    }

    private sealed class MonitorExitDisposable : IDisposable
    {
        private object? _lockObject;

        public MonitorExitDisposable(object lockObject) => this._lockObject = lockObject;

        public void Dispose()
        {
            // Nulling the field before exiting makes a second Dispose do nothing instead of
            // calling Monitor.Exit again.
            if (this._lockObject is { } lockObject)
            {
                this._lockObject = null;
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }

    /// <summary></summary>
    protected override IDisposable? EnterSdkDataTypeSchema(
        out DataTypeSchemaHeader? sdkDataTypeSchemaHeader, out Exception? exception)
    {
        sdkDataTypeSchemaHeader = null;

        // Enter namespace URIs
        var sdkNamespaceUrisLockReleaser = this.EnterSdkNamespaceUris(out var sdkNamespaceUris, out exception);
        // Every failure path of EnterSdkNamespaceUris returns null, so this passes back a null
        // releaser. On success the header lists the URIs without the entry at index 0; for
        // example, a table of three URIs yields two.
        if (exception != null)
        {
            return sdkNamespaceUrisLockReleaser;
        }

        #region Stage

        // Prepare the result
        sdkDataTypeSchemaHeader = new DataTypeSchemaHeader
        {
            Namespaces = new StringCollection(sdkNamespaceUris?.ToArray().Skip(1) ?? Array.Empty<string>())
        };

        #endregion

        // Return lock, non-nested
        return sdkNamespaceUrisLockReleaser;
    }
}
