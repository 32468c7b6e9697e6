/*
 * Represents what is known about an OPC DA server as one of a few cases: not recognized, shut down
 * with optional info text, failed with an exception, or copied from another status. IsOk is true
 * only when no exception is held and the state is Running. StatusException turns any other status
 * into a NetApiException, and IsSame compares two statuses by content, following exception chains
 * a bounded number of levels.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
[
    SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local"),
    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Api"),
    SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="Da"),
    SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")
]
[SecuritySafeCritical]
internal class NetApiOpcDaServerStatus
{
    /// <summary>
    /// Set by the Exception constructor and carried over by the copy constructor; when non-null,
    /// IsOk is false and StatusException wraps it as the inner exception.
    /// </summary>
    [CanBeNull]
    private readonly Exception _exception;

    /// <summary>
    /// Shutdown info text; it appears in ToString, is compared ordinally in IsSame, and is
    /// formatted into the StatusException message, with "-" standing in when it is null.
    /// </summary>
    [CanBeNull]
    private readonly string _serverStatusInfo;

    /// <summary>
    /// Shared instance built by the private constructor: state Unrecognized, with no info and no
    /// exception.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [NotNull]
    public static readonly NetApiOpcDaServerStatus Unrecognized = new NetApiOpcDaServerStatus();

    private NetApiOpcDaServerStatus()
    {
        _exception = null;
        _serverStatusInfo = null;
        ServerState = NetApiOpcDaServerState.Unrecognized;
    }

    /// <summary>
    /// A null shutdownInfo is allowed; ToString then adds no info part, and StatusException shows
    /// "-" in its place.
    /// </summary>
    public NetApiOpcDaServerStatus([CanBeNull] string shutdownInfo)
    {
        _exception = null;
        _serverStatusInfo = shutdownInfo;
        ServerState = NetApiOpcDaServerState.Shutdown;
    }

    /// <summary>
    /// Copies all three values; the exception is shared by reference, not cloned.
    /// </summary>
    public NetApiOpcDaServerStatus([NotNull] NetApiOpcDaServerStatus serverStatus)
    {
        ContractUtils.RequiresNotNull(serverStatus, "serverStatus");
        _exception = serverStatus._exception;
        _serverStatusInfo = serverStatus._serverStatusInfo;
        ServerState = serverStatus.ServerState;
    }

    public NetApiOpcDaServerStatus([NotNull] ServerStatus serverStatus)
    {
        ContractUtils.RequiresNotNull(serverStatus, "serverStatus");
    }

    /// <summary>
    /// State becomes Exception, so IsOk is false and StatusException reports that the status could
    /// not be determined.
    /// </summary>
    public NetApiOpcDaServerStatus([NotNull] Exception exception)
    {
        ContractUtils.RequiresNotNull(exception, "exception");
        _exception = exception;
        _serverStatusInfo = null;
        ServerState = NetApiOpcDaServerState.Exception;
    }

    public bool IsOk
    {
        // Both conditions must hold; a Shutdown status with no exception is still not ok.
        get { return (_exception == null) && (this.ServerState == NetApiOpcDaServerState.Running); }
    }

    public NetApiOpcDaServerState ServerState { get; private set; }

    [CanBeNull]
    public Exception StatusException
    {
        get
        {
            // Order matters: an ok status yields null; a held exception takes priority over state
            // and info. For example, Shutdown with null info gives a message formatted from
            // Shutdown and "-".
            if (this.IsOk)
                return null;

            if (_exception != null)
                return new NetApiException(Resource1.NetApiOpcDaServerStatus_CannotDetermineStatus_Text,
                    _exception);

            return new NetApiException(string.Format(CultureInfo.CurrentCulture,
                Resource1.NetApiOpcDaServerStatus_StatusIsBad_TextFormat,
                this.ServerState, _serverStatusInfo ?? "-"));
        }
    }

    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type, so an instance of a derived type never equals a
        // base instance.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((NetApiOpcDaServerStatus) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Combined in an unchecked block so multiplying by 397 wraps on overflow instead of
            // throwing. Exception does not override GetHashCode, so two distinct but matching
            // exceptions usually hash differently, unlike the content-based comparison in IsSame.
            int result = (_exception != null ? _exception.GetHashCode() : 0);
            result = (result * 397) ^ (_serverStatusInfo != null ? _serverStatusInfo.GetHashCode() : 0);
            result = (result * 397) ^ (int)this.ServerState;
            return result;
        }
    }

    [SecuritySafeCritical]
    public override string ToString()
    {
        // Info is joined with "," and the exception message with ", ", giving for example "State:
        // Shutdown,reason, message".
        return "State: " + ServerState + (_serverStatusInfo != null ? "," + _serverStatusInfo : "") +
               (_exception != null ? ", " + _exception.Message : "");
    }

    public bool IsSame([CanBeNull] NetApiOpcDaServerStatus other)
    {
        if (ReferenceEquals(null, other))
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // Cheap checks on state and info come first; exception chains are walked only when both
        // match.
        if (ServerState != other.ServerState)
            return false;
        if (!string.Equals(_serverStatusInfo, other._serverStatusInfo))
            return false;
        Exception x = _exception;
        Exception y = other._exception;
        // Let's not explore exception chains forever. Ten deep should be enough for anybody.
        const int maxDepth = 10;
        // Each level compares type, HResult and Message, then steps to InnerException on both
        // sides. If the first ten levels match and both chains still continue, the result is true,
        // so differences deeper than ten levels are ignored.
        for (int depth = 0; depth < maxDepth; depth++)
        {
            // Both chains ending at the same level means they are the same; one ending before the
            // other means they differ.
            if (ReferenceEquals(x, null))
                return (ReferenceEquals(y, null));
            if (ReferenceEquals(y, null))
                return false;
            if (x.GetType() != y.GetType())
                return false;
            if (x.HResult != y.HResult)
                return false;
            if (!string.Equals(x.Message, y.Message))
                return false;
            x = x.InnerException;
            y = y.InnerException;
        }
        return true;
    }

    protected bool Equals([NotNull] NetApiOpcDaServerStatus other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        return false;
    }
}
}
