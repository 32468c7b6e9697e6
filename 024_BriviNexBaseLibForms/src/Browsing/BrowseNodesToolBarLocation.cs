namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Defines constants specifying the location of the visible tool bar.
    /// </summary>
    /// <remarks>
    ///   This identifies all location options. This feature allows implement toolbar buttons functionality in various forms use.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseNodesToolBarLocation
    {
        /// <summary>
        ///   Constant = 0
        /// </summary>
        TopOnForm,
        /// <summary>
        /// Implicit values 1 to 5; LeftOnTree restates 6 explicitly, so members added before it
        /// would clash with LeftOnTree.
        /// </summary>
        LeftOnForm,
        RightOnForm,
        BottomOnForm,
        LeftOnFormInformationPanel,
        RightOnFormInformationPanel,

        /// <summary>
        /// From here on the locations are inside the control's panels rather than on the form.
        /// </summary>
        LeftOnTree = 6,
        RightOnList,
        LeftOnNodeInformationPanel,
        RightOnNodeInformationPanel,
        LeftOnErrorPanel,
        TopOnButtonPanel,
    }
}
