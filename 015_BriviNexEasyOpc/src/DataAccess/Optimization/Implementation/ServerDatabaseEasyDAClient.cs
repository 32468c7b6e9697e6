/*
 * Rewrites server descriptors before requests reach the inner client, using the shared server
 * database. TransformServerDescriptor fills in a missing CLSID looked up by ProgID. It also
 * narrows the descriptor's server categories to their intersection with the categories the
 * database records for that server. WillTransformServerDescriptor runs the same two lookups to
 * report in advance whether either change would apply.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    /// <summary>
    /// Well-known OPC Data Access servers, with their identifiers and server categories.
    /// Evaluates arguments versus this database.
    /// </summary>
    internal class ServerDatabaseEasyDAClient : DelegatingEasyDAClient
    {
        /// <summary>
        /// The server database object used.
        /// </summary>
        [NotNull]
        private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;

        /// <summary>
        /// Constructor. Uses default server database.
        /// </summary>
        /// <param name="innerClient">Inner client.</param>
        public ServerDatabaseEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
        }

        /// <inheritdoc/>
        protected override bool DoesTransformServerDescriptor
        {
            // Fixed at true; whether a particular descriptor actually changes is decided per
            // descriptor by WillTransformServerDescriptor.
            get => true;
        }

        /// <inheritdoc/>
        protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            // When neither step applies, the input descriptor is returned as is; each step that
            // applies sets its property on a memberwise clone, so the caller's descriptor is left
            // unchanged by these steps.
            var resultServerDescriptor = serverDescriptor;

            if (!serverDescriptor.HasClsid)
            {
                var progId = serverDescriptor.ProgId;
                if (!string.IsNullOrEmpty(progId))
                {
                    var clsid = _serverDatabase.FindClsid(progId);
                    // An empty CLSID from the lookup leaves the descriptor without a CLSID.
                    if (!clsid.IsEmpty())
                    {
                        resultServerDescriptor = serverDescriptor.MemberwiseClone;
                        resultServerDescriptor.Clsid = clsid;
                    }
                }
            }

            // The lookup uses the original descriptor; null means the database holds no category
            // entry for it, and the categories stay as given.
            var serverCategories = _serverDatabase.FindServerCategories(serverDescriptor);
            if (serverCategories != null)
            {
                // The intersection is done on a copy. For example, given categories {A, B} and
                // recorded categories {B, C}, the result is {B}.
                var newServerCategories = new ServerCategories(serverDescriptor.ServerCategories);
                newServerCategories.IntersectWith(serverCategories);
                resultServerDescriptor = resultServerDescriptor.MemberwiseClone;
                resultServerDescriptor.ServerCategories = newServerCategories;
            }

            return ValueResult.Success(resultServerDescriptor);
        }

        /// <inheritdoc/>
        protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
        {
            return WillFillInClsid(serverDescriptor) || WillRestrictServerCategories(serverDescriptor);
        }

        private bool WillFillInClsid([NotNull] ServerDescriptor serverDescriptor)
        {
            // Mirrors the first step of TransformServerDescriptor: true only when there is no
            // CLSID, a ProgID is present and the database returns a non-empty CLSID for it.
            return !serverDescriptor.HasClsid && serverDescriptor.HasProgId && !_serverDatabase.FindClsid(serverDescriptor.ProgId).IsEmpty();
        }

        private bool WillRestrictServerCategories([NotNull] ServerDescriptor serverDescriptor)
        {
            var efectiveServerCategories = _serverDatabase.FindServerCategories(serverDescriptor);
            if (efectiveServerCategories == null)
            {
                return false;
            }

            var serverCategories = serverDescriptor.ServerCategories;
            var newServerCategories = new ServerCategories(serverCategories);
            newServerCategories.IntersectWith(efectiveServerCategories);
            // Counts as a change only when the intersection differs from the descriptor's own
            // categories, as judged by the ServerCategories != operator.
            return (newServerCategories != serverCategories);

        }
    }
}
