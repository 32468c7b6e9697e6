/*
 * Lists twelve toolbar positions: the four form edges plus spots on the information, node
 * information, error and button panels, the tree and the list.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ComVisible(false)]
    public enum BrowseNodesToolBarLocation
    {
        /// <summary>
        /// TopOnForm is 0, the default of an unset field of this type.
        /// </summary>
        TopOnForm,
        LeftOnForm,
        RightOnForm,
        BottomOnForm,
        LeftOnFormInformationPanel,
        RightOnFormInformationPanel,
        LeftOnTree,
        RightOnList,
        LeftOnNodeInformationPanel,
        RightOnNodeInformationPanel,
        LeftOnErrorPanel,
        TopOnButtonPanel,
    }
}
