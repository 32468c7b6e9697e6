/*
 * Supplies the SDK server with node managers. Each call to Create builds a ToolkitNodeManager
 * bound to the owning ToolkitServer and the shared statistics. It also hands that manager the
 * namespace URIs read from the server's namespace metadata at that moment. The server registers
 * this factory through AddNodeManager in its constructor.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

// ReSharper disable RedundantNameQualifier
internal class ToolkitNodeManagerFactory : INodeManagerFactory
// ReSharper restore RedundantNameQualifier
{
    [NotNull]
    private readonly NodeManagerStatistics _nodeManagerStatistics;

    [NotNull]
    private readonly ToolkitServer _toolkitServer;

    #region Constructor

    // ReSharper disable RedundantNameQualifier
    public ToolkitNodeManagerFactory([NotNull] ToolkitServer toolkitServer, [NotNull] NodeManagerStatistics nodeManagerStatistics)
    // ReSharper restore RedundantNameQualifier
    {
        _nodeManagerStatistics = nodeManagerStatistics;
        _toolkitServer = toolkitServer;
    }

    #endregion

    [NotNull]
    public INodeManager Create([NotNull] IServerInternal server,[CanBeNull] ApplicationConfiguration configuration)
    {
        // NamespacesUris is rebuilt on every read. The cast works because StringCollection derives
        // from List<string>, and ToArray yields a snapshot in the order the metadata collection
        // enumerates.
        return new ToolkitNodeManager(_toolkitServer, _nodeManagerStatistics, server, configuration, ((List<string>) NamespacesUris).ToArray());
    } // Create

    [ItemNotNull, NotNull]
    public StringCollection NamespacesUris
    {
        get
        {
            return new StringCollection(_toolkitServer.NamespaceMetadataKeyedCollection.Select(
                (metadata) => metadata.NamespaceUriString)
                );
        } // get
    } // NamespacesUris

} // ToolkitNodeManagerFactory

} // namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
