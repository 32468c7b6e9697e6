using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the icon state.
    /// </summary>
    [ComVisible(false)]
    [Editor(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(UITypeEditor))]
    [Designable]
    [Flags]
    public enum BrowseIconStates
    {
        /// <summary>
        /// This state indicates that nothing (not even standard state) is valid. This should never be an (only) output
        /// of the function, unless an exception was thrown.
        /// </summary>
        None = 0,

        /// <summary>
        /// Means that node is Collapsed.
        /// </summary>
        Collapsed = 0x1,

        /// <summary>
        /// Means that node is Expanded.
        /// </summary>
        Expanded = 0x2,

        /// <summary>
        /// Means that expanding node is not allowed.
        /// </summary>
        NonExpandable = 0x4,

        /// <summary>
        /// Means that position of the node is on the tree part.
        /// </summary>
        Tree = 0x8,

        /// <summary>
        /// Means that position of the node is on the list part.
        /// </summary>
        List = 0x10,

        /// <summary>
        /// Means that this branch node was selected.
        /// </summary>
        Selected = 0x20,

        /// <summary>
        /// Means that event location of this branch node has already been added to the browse list.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        BrowseableAdded = 0x40,

        /// <summary>
        /// Means that the node was added manually.
        /// </summary>
        ManuallyAdded = 0x80,

        /// <summary>
        /// Means that this leaf node may be selectable.
        /// </summary>
        Selectable = 0x100,

        /// <summary>
        /// Means that the node cannot be browsed because of error.
        /// </summary>
        WithError = 0x200,

        /// <summary>
        /// The node is in error and has no object.
        /// </summary>
        ErrorNoNode = 0x400,

        /// <summary>
        /// The mask for the tree state.
        /// </summary>
        TreeStateMask = Collapsed | Expanded | NonExpandable,

        /// <summary>
        /// The mask for the view state.
        /// </summary>
        ViewStateMask = Tree | List | Selected,

        /// <summary>
        /// The mask for added states.
        /// </summary>
        AddedStateMask = BrowseableAdded | ManuallyAdded,
    }
}
