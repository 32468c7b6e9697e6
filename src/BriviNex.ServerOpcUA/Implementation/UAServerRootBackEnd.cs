/*
 * Supplies the back end for the server root node as a folder with no parent back end, fixed to the
 * standard Objects folder node id and reached by a browse path that starts at that node alone.
 */
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal class UAServerRootBackEnd : UAFolderBackEnd
    {
        public UAServerRootBackEnd([NotNull] IComponentCallback componentCallback,
            [NotNull] IUAGenericServerModel parentGenericServerModel,
            [NotNull] UAServerRoot serverRoot)
            : base(null, Check.PassThroughNonNull(serverRoot, nameof(serverRoot)))
        {
            ComponentCallback = componentCallback;
            ParentGenericServerModel = parentGenericServerModel;
        }

        public override IComponentCallback ComponentCallback { get; }

        [NotNull]
        public IUAGenericServerModel ParentGenericServerModel { get; }

        // --- BrowseItem implementation ---
        protected override UABrowsePath MakeBrowsePath()
        {
            // The browse path holds just the node id from MakeNodeId, with no parent steps, since
            // this back end is the root.
            return new UABrowsePath(MakeNodeId());
        }

        // --- FolderBackEnd overrides ---
        protected override UANodeId MakeNodeId()
        {
            // Always the standard Objects folder id, so any server root maps to that node.
            return UAObjectIds.ObjectsFolder;
        }
    }
}
