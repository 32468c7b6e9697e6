using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the single part (view) of the browse control that a node or an icon is presented in.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseNodesFormView
    {
        /// <summary>
        /// No particular view.
        /// </summary>
        None = 0,

        /// <summary>
        /// The tree view.
        /// </summary>
        Tree,

        /// <summary>
        /// The list view.
        /// </summary>
        List,

        /// <summary>
        /// The list of selected nodes.
        /// </summary>
        Selected,

        /// <summary>
        /// The tools menu of the toolbar.
        /// </summary>
        ToolsMenu,

        /// <summary>
        /// The legend pane.
        /// </summary>
        LegendPane,
    }

    /// <summary>
    /// Converts a single view to the views flags.
    /// </summary>
    internal static class BrowseNodesFormViewExtension
    {
        /// <summary>
        /// Returns the <see cref="BrowseNodesFormViews"/> flag that stands for the view.
        /// </summary>
        [Pure]
        public static BrowseNodesFormViews ToBrowseNodesFormViews(this BrowseNodesFormView view)
        {
            switch (view)
            {
                case BrowseNodesFormView.Tree: return BrowseNodesFormViews.Tree;
                case BrowseNodesFormView.List: return BrowseNodesFormViews.List;
                case BrowseNodesFormView.Selected: return BrowseNodesFormViews.Selected;
                case BrowseNodesFormView.ToolsMenu: return BrowseNodesFormViews.ToolsMenu;
                case BrowseNodesFormView.LegendPane: return BrowseNodesFormViews.LegendPane;
                default: return BrowseNodesFormViews.None;
            }
        }
    }
}
