/*
 * Wraps another connection monitoring object and rewrites the exception carried by each
 * ServerConditionChanged event args before subscribers see it. The two overridden flags opt into
 * the base class's interception and args transformation. The transform hook first lets the base
 * transform the args, then passes any exception through the exception transformer. That
 * transformer can look up data items for the event's endpoint through an optional client obtained
 * from the service provider.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Error-transforming implementation of <see cref="IEasyUAClientConnectionMonitoring"/> interface.
    /// </summary>
    [Guid("3D4B24A7-D2FB-4A74-8678-483EAAD440AB")]
    [SurfacesPublicly(typeof(IEasyUAClientConnectionMonitoring))]
    class ErrorTransformingEasyUAClientConnectionMonitoring : DelegatingEasyUAClientConnectionMonitoring
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">The object all the real work is delegated to.</param>
        /// <param name="exceptionTransformer">The exception transformer.</param>
        /// <param name="serviceProvider">Service provider.</param>
        public ErrorTransformingEasyUAClientConnectionMonitoring([NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring,
            [NotNull] IExceptionTransformer exceptionTransformer, [NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(innerClientConnectionMonitoring, nameof(innerClientConnectionMonitoring)))
        {
            _exceptionTransformer = exceptionTransformer;
            // GetService returns null when no IEasyUAClient is registered, so the client may be
            // null; it is used only by the data item lookup passed to the transformer.
            _client = serviceProvider.GetService<IEasyUAClient>();
        }

        #endregion

        #region Protected Overrides

        /// <inherit/>
        protected override bool DoesInterceptServerConditionChanged
        {
            get { return true; }
        }

        /// <inherit/>
        protected override bool DoesTransformServerConditionChangedEventArgs
        {
            get { return true; }
        }

        /// <inherit/>
        protected override EasyUAServerConditionChangedEventArgs TransformServerConditionChangedEventArgs(
            EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // Pass through
            serverConditionChangedEventArgs = base.TransformServerConditionChangedEventArgs(
                Check.PassThroughNonNull(serverConditionChangedEventArgs, nameof(serverConditionChangedEventArgs)));
            // Handle exception (if any)
            Exception exception = serverConditionChangedEventArgs.Exception;
            // Event args without an exception are returned as the base produced them.
            if (exception != null)
            {
                // The transformer gets a one-element list with the original exception and a lookup
                // that resolves data item keys for the event's endpoint through the client; its
                // result replaces the exception on the same args object.
                serverConditionChangedEventArgs.Exception = _exceptionTransformer.TransformException(
                    FunctionalList.One(exception),
                    key => ErrorTransformingEasyUAClient.GetDataItem(_client, serverConditionChangedEventArgs.EndpointDescriptor, key),
                    -1,
                    nameof(ServerConditionChanged));
            }
            return serverConditionChangedEventArgs;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Null when the service provider has no IEasyUAClient.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly IEasyUAClient _client;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IExceptionTransformer _exceptionTransformer;

        #endregion
    }
}
