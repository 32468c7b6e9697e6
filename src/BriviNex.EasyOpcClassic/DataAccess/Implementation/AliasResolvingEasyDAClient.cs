using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// Provides implementation for <see cref="IEasyDAClient"/> that resolves aliases.
    /// </summary>
    internal class AliasResolvingEasyDAClient : DelegatingEasyDAClient
    {
        [NotNull]
        private readonly BriviNex.BaseLib.Aliasing.IAliasProvider _aliasProvider;

        /// <summary>
        /// The inner client is checked for null here, but the alias provider is not checked before
        /// its event is used.
        /// </summary>
        public AliasResolvingEasyDAClient([NotNull] IEasyDAClient innerClient,
            [NotNull] BriviNex.BaseLib.Aliasing.IAliasProvider aliasProvider)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _aliasProvider = aliasProvider;
            // The subscription holds a reference from the alias provider to this client, so the
            // client stays reachable for as long as the provider does.
            _aliasProvider.AliasesChanged += this.AliasProviderOnAliasesChanged;
        }

        #region implementation of AliasResolvingEasyDA

        /// <summary>
        /// Returns a value indicating whether this client class implements the 'transform node descriptors' functionality.
        /// </summary>
        protected override bool DoesTransformNodeDescriptor => true;

        /// <summary>
        /// Returns a value indicating whether this client class implements the 'transform server descriptors' functionality.
        /// </summary>
        protected override bool DoesTransformServerDescriptor => true;

        /// <summary>
        /// Transforms (wraps) a <see cref="DANodeDescriptor"/> server descriptor into another one.
        /// </summary>
        protected override BaseLib.OperationModel.Generic.ValueResult<DANodeDescriptor> TransformNodeDescriptor(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor, string operationName)
        {
            // Resolution may fail, in which case its failed result is returned unchanged to the
            // caller.
            var resultNodeDescriptorResult = _aliasProvider.ResolveAliasableObject(nodeDescriptor);
            if (!resultNodeDescriptorResult.Succeeded)
                return resultNodeDescriptorResult;
            var resultNodeDescriptor = resultNodeDescriptorResult.Value;

            var browsePathStartingNodeDescriptor = resultNodeDescriptor.BrowsePathStartingNodeDescriptor;
            if (browsePathStartingNodeDescriptor != null)
            {
                // Recursion resolves the starting node of a browse path, which may itself be
                // aliased or have its own starting node; a failure there fails the whole
                // transformation.
                var result = this.TransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor,
                    operationName);
                if (!result.Succeeded)
                    return result;
                var browsePathStartingNodeDescriptorNew = result.Value;

                // The copy keeps the caller's descriptor unchanged when alias resolution returned
                // the same instance; a resolved descriptor that is already a different object is
                // modified in place.
                if ((object)resultNodeDescriptor == (object)nodeDescriptor)
                    resultNodeDescriptor = new DANodeDescriptor(resultNodeDescriptor);
                resultNodeDescriptor.BrowsePathStartingNodeDescriptor = browsePathStartingNodeDescriptorNew;
            }

            return BaseLib.OperationModel.ValueResult.Success(resultNodeDescriptor);
        }

        /// <summary>
        /// Transform (wraps) a <see cref="ServerDescriptor"/> server descriptor into another one.
        /// </summary>
        protected override BaseLib.OperationModel.Generic.ValueResult<ServerDescriptor> TransformServerDescriptor(
            ServerDescriptor serverDescriptor)
        {
            return _aliasProvider.ResolveAliasableObject(serverDescriptor);
        }

        /// <summary>
        /// Returns a value indicating whether a particular node descriptor would actually be transformed (wrapped).
        /// </summary>
        protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor, string operationName)
        {
            // An aliased descriptor always needs transforming; otherwise only an aliased starting
            // node somewhere down the browse path chain makes it worth transforming.
            if (nodeDescriptor.IsAliased)
                return true;

            var browsePathStartingNodeDescriptor = nodeDescriptor.BrowsePathStartingNodeDescriptor;
            // The reference check stops the recursion when a descriptor names itself as its browse
            // path starting node, which would otherwise recurse without end.
            return browsePathStartingNodeDescriptor != null && browsePathStartingNodeDescriptor != nodeDescriptor &&
                   this.WillTransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor, operationName);
        }

        /// <summary>
        /// Returns a value indicating whether a particular <see cref="ServerDescriptor"/> server descriptor would actually be transformed.
        /// </summary>
        protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            return serverDescriptor.IsAliased;
        }

        private void AliasProviderOnAliasesChanged([NotNull] object sender,
            [NotNull] BriviNex.BaseLib.Aliasing.AliasesChangedEventArgs e)
        {
            // Alias changes are observed but never acted on; existing connections and
            // subscriptions keep using the targets resolved earlier.
            foreach (var aliasChangedNotification in e.AliasChangedNotifications)
            {
                // Intentionally left out.
                // 1. OPC servers are often remote. We cannot simply dispose them if not needed.
                // 2. Different parts of the application may be interested in events of an existing client object,
                //    even if not currently represented the new (changed) alias.
                //    (e.g., the Browser user control listening to events from the client object)
            }
        }

        #endregion
    }
}
