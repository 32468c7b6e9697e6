using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.EasyDAClientServiceReference;
namespace BriviNex.EasyOpc.Implementation.Service.DataAccess
{
    /// <summary>
    /// Enables WCF connectivity for EasyOPC DA Client on a per-method call basis.
    /// </summary>
    internal partial class WcfEasyDAClient
    {
        /// <summary>
        /// Default value for <see cref="ConnectionRetrialPeriod"/>.
        /// </summary>
        [PublicAPI]
        public const int DefaultConnectionRetrialPeriod = 30000;

        /// <summary>
        /// Set once in the constructor and read on every connect, so each call builds its endpoint
        /// address from the current descriptor.
        /// </summary>
        [NotNull]
        private readonly EndpointDescriptor _providerEndpointDescriptor;

        /// <summary>
        /// Constructor.
        /// </summary>
        public WcfEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor, [NotNull] Binding clientBinding)
        {
            // The binding argument is not stored; each proxy gets a fresh binding from
            // CreateBinding instead.
            _providerEndpointDescriptor = providerEndpointDescriptor;
        }

        /// <summary>
        /// Only reached for non-null results; a ResultException thrown here becomes a
        /// ProcedureCallException in Call.
        /// </summary>
        private static void CheckResult([CanBeNull] object value)
        {
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// The four overloads differ only in message text, so callers get one exception type
        /// whatever failed, with the cause kept as inner exception.
        /// </summary>
        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] CommunicationException communicationException)
        {
            return new ProcedureCallException(
                Resource1.WcfEasyDAClient_CreateProcedureCallException_CommunicationException,
                communicationException);
        }

        [NotNull]
        private static ProcedureCallException CreateProcedureCallException([NotNull] Exception exception)
        {
            return new ProcedureCallException(
                Resource1.WcfEasyDAClient_CreateProcedureCallException_Exception,
                exception);
        }

        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] ResultException resultException)
        {
            return new ProcedureCallException(
                Resource1.WcfEasyDAClient_CreateProcedureCallException_ResultException,
                resultException);
        }

        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] TimeoutException timeoutException)
        {
            return new ProcedureCallException(
                Resource1.WcfEasyDAClient_CreateProcedureCallException_TimeoutException,
                timeoutException);
        }

        [CanBeNull]
        private TResult Call<TResult>([NotNull] Func<EasyDAClientProviderClient, TResult> callFunction)
        {
            // Connecting happens outside the try, so failures while connecting are not wrapped by
            // the handlers below.
            var providerClient = ConnectProviderClient();
            TResult result;
            try
            {
                // Only communication and timeout failures are wrapped; any other exception from
                // the call passes through unchanged.
                result = callFunction(providerClient);
            }
            catch (CommunicationException exception)
            {
                // Default behavior: create custom exception
                throw CreateProcedureCallException(exception);
            }
            catch (TimeoutException exception)
            {
                // Default behavior: create custom exception
                throw CreateProcedureCallException(exception);
            }
            // Null results skip the check and are returned as they are, so callers must handle
            // null.
            if (result != null)
            {
                try
                {
                    CheckResult(result);
                }
                catch (ResultException exception)
                {
                    // Default behavior: create custom exception
                    throw CreateProcedureCallException(exception);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a proxy object and connects it to the specified endpoint address.
        /// </summary>
        /// <param name="endpointAddress"></param>
        /// <returns></returns>
        [NotNull]
        private EasyDAClientProviderClient CreateProviderClient([NotNull] EndpointAddress endpointAddress)
        {
            return new EasyDAClientProviderClient(CreateBinding(), endpointAddress);
        }

        /// <summary>
        /// Creates a proxy object and connects it to the specified endpoint and makes sure
        /// that the object can be called at least once.
        /// </summary>
        /// <returns></returns>
        /// <remarks>An indirection needed for retrial after TLS and OPC DA client instance creation.</remarks>
        [NotNull]
        private EasyDAClientProviderClient InternalConnectProviderClient()
        {
            EndpointAddress endpointAddress;
            try
            {
                // A malformed address surfaces as the same ProcedureCallException as a call
                // failure rather than a UriFormatException.
                endpointAddress = _providerEndpointDescriptor.ToEndpointAddress();
            }
            catch (UriFormatException exception)
            {
                throw CreateProcedureCallException(exception);
            }
            return CreateProviderClient(endpointAddress);
        }
    }
}
