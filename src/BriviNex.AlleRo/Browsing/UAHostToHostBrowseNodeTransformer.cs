/*
 * Maps between plain host browse nodes and OPC-UA host browse nodes for the browsing framework's
 * object and type transformations. Going back, a HostBrowseNode becomes a new UAHostBrowseNode
 * carrying this transformer's endpoint browse type. Going forward, the object is returned
 * unchanged, and only its reported type becomes HostBrowseNode.
 */
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Data;

namespace BriviNex.EasyOpc.UA.Browsing
{
    internal class UAHostToHostBrowseNodeTransformer : IObjectTransformer
    {
        #region Public Properties

        /// <summary>
        /// This value is stamped onto every node created by TransformBackObject.
        /// </summary>
        public UAEndpointBrowseType EndpointBrowseType { get; set; } = UAEndpointBrowseType.DiscoveryEndpoints;

        #endregion

        #region Public Methods

        // IObjectTransformer: which objects the transformations apply to.
        public bool DoesTransformBackObjectTo(object obj) => obj is HostBrowseNode;

        public bool DoesTransformObjectTo(object obj) => obj is UAHostBrowseNode;

        public object TransformBackObject(object obj)
        {
            var hostBrowseNode = obj as HostBrowseNode;
            if (hostBrowseNode == null)
                return obj;

            // The initializer runs after the constructor, so it replaces the DiscoveryEndpoints
            // default that the node sets on itself.
            return new UAHostBrowseNode(hostBrowseNode) {EndpointBrowseType = EndpointBrowseType};
        }

        public object TransformObject(object obj)
        {
            var uaHostBrowseNode = obj as UAHostBrowseNode;
            if (uaHostBrowseNode == null)
                return obj;

            // The same instance is returned, not a converted copy.
            return uaHostBrowseNode;
        }

        public System.Type TransformBackType(System.Type type)
        {
            // This mirrors TransformBackObject; all other types pass through unchanged.
            if (type == typeof (HostBrowseNode))
                return typeof (UAHostBrowseNode);

            return type;
        }

        public System.Type TransformType(System.Type type)
        {
            if (type == typeof (UAHostBrowseNode))
                return typeof (HostBrowseNode);

            return type;
        }

        #endregion
    }
}
