using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Specifies the location of a toolbar in the <see cref="BrowseNodesForm" />.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseNodesToolBarLocation
    {
        /// <summary>
        /// Top of the form.
        /// </summary>
        TopOnForm,
        /// <summary>
        /// Left of the form.
        /// </summary>
        LeftOnForm,
        /// <summary>
        /// Right of the form.
        /// </summary>
        RightOnForm,
        /// <summary>
        /// Bottom of the form.
        /// </summary>
        BottomOnForm,
        /// <summary>
        /// Left of the information panel.
        /// </summary>
        LeftOnFormInformationPanel,
        /// <summary>
        /// Right of the information panel.
        /// </summary>
        RightOnFormInformationPanel,
        /// <summary>
        /// Left of the tree.
        /// </summary>
        LeftOnTree,
        /// <summary>
        /// Right of the list.
        /// </summary>
        RightOnList,
        /// <summary>
        /// Left of the node information panel.
        /// </summary>
        LeftOnNodeInformationPanel,
        /// <summary>
        /// Right of the node information panel.
        /// </summary>
        RightOnNodeInformationPanel,
        /// <summary>
        /// Left of the error panel.
        /// </summary>
        LeftOnErrorPanel,
        /// <summary>
        /// Top of the button panel.
        /// </summary>
        TopOnButtonPanel,
    }
}
