using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the mode of the control.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    public enum BrowseNodesFormMode
    {
        /// <summary>
        /// The mode is not specified.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// The control is used for location selection. Only nodes that match the selectable location criteria,
        /// which are defined by the browse locations provider function (EasyDA.BrowseAdapter.SelectableFilter function for
        /// ease da browse adapter), are selectable, other nodes are not selectable.
        /// </summary>
        Selectable = 0x1,
        
        /// <summary>
        /// The control is used for Node identification. No location selection is allowed. This is an option useful
        /// in EasyDA browse adapter cases when D-Net protocol usage is issued.
        /// </summary>
        NodeIdentification = 0x2,
    }
}
