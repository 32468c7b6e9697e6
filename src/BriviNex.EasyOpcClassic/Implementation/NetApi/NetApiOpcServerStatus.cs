using System;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The OPC DA server status (must be bad if there is an exception).
    /// </summary>
    internal class NetApiOpcServerStatus
    {
        /// <summary>
        /// Gets the server state.
        /// </summary>
        public NetApiOpcServerState ServerState { get; private set; }

        /// <summary>
        /// Unrecognized server status.
        /// </summary>
        [NotNull]
        public static readonly NetApiOpcServerStatus Unrecognized = new NetApiOpcServerStatus();

        /// <summary>
        /// Used only for the shared Unrecognized instance, which IsOk reports as bad.
        /// </summary>
        private NetApiOpcServerStatus()
        {
            _exception = null;
            _serverStatusInfo = null;
            ServerState = NetApiOpcServerState.Unrecognized;
        }

        /// <summary>
        /// Creates an instance representing the specified shut down server status info.
        /// </summary>
        public NetApiOpcServerStatus([CanBeNull] string shutdownInfo)
        {
            // A shutdown status counts as good in IsOk; it is reported, not treated as an error.
            _exception = null;
            _serverStatusInfo = shutdownInfo;
            ServerState = NetApiOpcServerState.Shutdown;
        }

        /// <summary>
        /// Creates an instance that is a copy of the specified instance.
        /// </summary>
        public NetApiOpcServerStatus([NotNull] NetApiOpcServerStatus serverStatus)
        {
            // Copies field by field; the exception object itself is shared, not cloned.
            _exception = serverStatus._exception;
            _serverStatusInfo = serverStatus._serverStatusInfo;
            ServerState = serverStatus.ServerState;
        }

        public NetApiOpcServerStatus(NetApiOpcServerState serverState, [CanBeNull] string serverStatusInfo)
        {
            _exception = null;
            _serverStatusInfo = serverStatusInfo;
            ServerState = serverState;
        }

        /// <summary>
        /// Any status built from an exception is bad, whatever the exception holds.
        /// </summary>
        public NetApiOpcServerStatus([NotNull] Exception exception)
        {
            _exception = exception;
            _serverStatusInfo = null;
            ServerState = NetApiOpcServerState.Exception;
        }

        /// <summary>
        /// Determines whether this instance is representing good server status.
        /// </summary>
        public bool IsOk
        {
            // Only Failed, Unrecognized and Exception count as bad; states such as CommFault or
            // Suspended still count as good.
            get
            {
                // If we have an exception, the status is bad
                if (_exception != null)
                    return false;

                // Switch on the server state
                switch (ServerState)
                {
                    case NetApiOpcServerState.Failed:
                    case NetApiOpcServerState.Unrecognized:
                    case NetApiOpcServerState.Exception:
                        return false;
                    case NetApiOpcServerState.Unknown:
                    case NetApiOpcServerState.Running:
                    case NetApiOpcServerState.NoConfig:
                    case NetApiOpcServerState.Suspended:
                    case NetApiOpcServerState.Test:
                    case NetApiOpcServerState.CommFault:
                    case NetApiOpcServerState.Shutdown:
                    case NetApiOpcServerState.UnexpectedValue:
                        return true;
                    // Any enum value not listed counts as bad, so a newly added state fails closed
                    // until it is classified.
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="Exception"/> object representing the status if it is bad.
        /// </summary>
        /// <value>
        /// Either a <see cref="Exception"/> object that has been captured, or some automatically derived exception information.
        /// <c>Null</c> if IsOk is <c>true</c>.
        /// </value>
        [CanBeNull]
        public Exception StatusException
        {
            // Builds a new exception on each call when none was captured, so two reads do not
            // return the same instance.
            get
            {
                // If IsOk, no exception needs to be returned.
                if (IsOk)
                    return null;

                // If we captured an exception, return it.
                if (_exception != null)
                    return _exception;

                // Return a generic exception
                return new NetApiException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.NetApiOpcServerStatus_StatusIsBad_TextFormat,
                    ServerState, _serverStatusInfo ?? "-")).SetErrorId("BriviNex.{D5D01000}");
            }
        }

        // --------------------------------------------------------------------
        // Public methods
        // --------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is semantically equal to this instance.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((NetApiOpcServerStatus) obj);
        }

        /// <summary>
        /// Returns a hash code to be used in hashed collections.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // ReSharper disable StringHashCodeDoesNotDependOnCurrentCulture
            return (((_exception?.GetHashCode() ?? 0)*397) ^ (_serverStatusInfo?.GetHashCode() ?? 0))*397 ^ (int) ServerState;
            // ReSharper restore StringHashCodeDoesNotDependOnCurrentCulture
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents this instance.
        /// </summary>
        [SecuritySafeCritical]
        [MustUseReturnValue]
        public override string ToString()
        {
            // Only the exception message is shown, not its type or inner exceptions.
            return
                "State: " + ServerState.ToString() +
                (_serverStatusInfo != null ? "," + _serverStatusInfo : "") +
                (_exception != null ? ", " + _exception.Message : "");
        }

        /// <summary>
        /// Determines whether this instance is semantically equal to another instance.
        /// </summary>
        public bool IsSame([CanBeNull] NetApiOpcServerStatus other)
        {
            // Unlike Equals, compares exceptions by type, HResult and message, so two separately
            // captured but identical errors count as the same.
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // ReSharper disable once ExceptionNotDocumented // defensive

            // Check simple fields
            if (ServerState != other.ServerState)
                return false;
            if (!string.Equals(_serverStatusInfo, other._serverStatusInfo))
                return false;

            // Check exception
            Exception exception1 = _exception;
            Exception exception2 = other._exception;
            // Follows at most 10 levels of inner exceptions; chains that match for 10 levels count
            // as equal even if they differ deeper down.
            for (int index = 0; index < 10; index++)
            {
                if (exception1 is null)
                    return exception2 is null;

                if (exception2 is null)
                    return false;

                // ReSharper disable once PossibleNullReferenceException -- Defensive
                if (exception1.GetType() != exception2.GetType())
                    return false;
                // ReSharper disable once PossibleNullReferenceException -- Defensive
                if (exception1.HResult != exception2.HResult)
                    return false;
                // ReSharper disable once PossibleNullReferenceException -- Defensive
                if (!string.Equals(exception1.Message, exception2.Message))
                    return false;

                // Move both chains one level down together so their depths stay aligned.
                exception1 = exception1.InnerException;
                exception2 = exception2.InnerException;
            }

            // All checks were passed
            return true;
        }

        // --------------------------------------------------------------------
        // Protected methods
        // --------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="NetApiOpcServerStatus"/> is equal to this instance.
        /// </summary>
        protected bool Equals([NotNull] NetApiOpcServerStatus other)
        {
            // Exceptions compare by reference here, so equal-looking statuses from separate
            // failures are unequal, unlike IsSame.
            return ServerState == other.ServerState && Equals(_exception, other._exception) && string.Equals(_serverStatusInfo, other._serverStatusInfo);
        }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        // --------------------------------------------------------------------
        // Private data
        // --------------------------------------------------------------------

        [CanBeNull]
        private readonly Exception _exception;

        /// <summary>
        /// Free text shown in messages; null is shown as "-" in StatusException.
        /// </summary>
        [CanBeNull]
        private readonly string _serverStatusInfo;
    }
}
