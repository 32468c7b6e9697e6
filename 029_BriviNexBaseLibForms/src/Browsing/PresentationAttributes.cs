using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Specifies which additional attributes will be fetched from the node's browse attribute set.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    public enum PresentationAttributes
    {
        /// <summary>
        /// No attributes. Use when you specify the display name explicitly, or when the display name will be formatted
        /// from the browsed node location specifier.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Attributes.DisplayName fetched from the node's browse attribute set.
        /// </summary>
        /// <returns>
        /// BrowseNodesPresentationOptions.UseDisplayNameAttribute = true
        /// </returns>
        /// <remarks>
        /// Must be compatible with BriviNex.EasyOpc.Server.Attributes.DisplayName.
        /// </remarks>
        DisplayName = 0x1,

        /// <summary>
        /// Attributes.Description fetched from the node's browse attribute set.
        /// </summary>
        /// <returns>
        /// BrowseNodesPresentationOptions.UseDescriptionAttribute = true
        /// </returns>
        /// <remarks>
        /// Must be compatible with BriviNex.EasyOpc.Server.Attributes.Description.
        /// </remarks>
        Description = 0x2,

        /// <summary>
        /// Attributes.ToolboxBitmap fetched from the node's browse attribute set.
        /// </summary>
        /// <returns>
        /// BrowseNodesPresentationOptions.UseToolboxBitmapAttribute = true
        /// </returns>
        /// <remarks>
        /// Must be compatible with BriviNex.EasyOpc.Server.Attributes.ToolboxBitmap.
        /// </remarks>
        ToolboxBitmap = 0x4,

        /// <summary>
        /// All attributes supported by ASConfigLib.
        /// </summary>
        All = DisplayName + Description + ToolboxBitmap
    }
}
