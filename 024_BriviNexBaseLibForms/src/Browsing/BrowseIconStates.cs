using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// The states a node icon is drawn for.
    /// </summary>
    /// <remarks>
    /// The 5.84 set: the states of the older enumeration, with the same values, and the error state of a node whose
    /// object could not be obtained.
    /// </remarks>
    [ComVisible(false)]
    [Editor(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(UITypeEditor))]
    [Designable]
    [Flags]
    public enum BrowseIconStates
    {
        None = 0,

        Collapsed = 0x1,

        Expanded = 0x2,

        NonExpandable = 0x4,

        Tree = 0x8,

        List = 0x10,

        Selected = 0x20,

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        BrowseableAdded = 0x40,

        ManuallyAdded = 0x80,

        Selectable = 0x100,

        WithError = 0x200,

        /// <summary>
        /// The node is in error and has no object.
        /// </summary>
        ErrorNoNode = 0x400,

        TreeStateMask = Collapsed | Expanded | NonExpandable,

        ViewStateMask = Tree | List | Selected,

        AddedStateMask = BrowseableAdded | ManuallyAdded,
    }
}
