namespace BriviNex.BaseLib.Forms.Browsing
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;

    // ReSharper disable EnumUnderlyingTypeIsInt

    /// <summary>
    /// Operations, which may be observed in a status bar field of a form <see cref="BrowseNodesForm"/>.
    /// </summary>
    [Flags]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public enum BrowseNodesFormStatus
    {
        /// <summary>
        /// No operation is running.
        /// </summary>
        None = 0,

        /// <summary>
        /// Currently adding manually added nodes
        /// </summary>
        AddingManuallyAdded = 1,

        /// <summary>
        /// Currently adding subtree.
        /// </summary>
        AddingSubtree = 2,

        /// <summary>
        /// Currently setting the current path.
        /// </summary>
        SettingCurrentPath = 4,

        /// <summary>
        /// Currently adding nodes which are manually selected.
        /// </summary>
        AddingSelectedNodes = 8,

        /// <summary>
        /// Currently adding filter objects.
        /// </summary>
        AddingFilters = 16
    }
}
