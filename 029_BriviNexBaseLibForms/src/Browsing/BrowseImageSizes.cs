namespace BriviNex.BaseLib.Forms.Browsing
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;

    // ReSharper disable EnumUnderlyingTypeIsInt

    /// <summary>
    /// Desired sizes of browse images. Affects <see cref="IBrowsePresentation.GetImageList"/> method.
    /// </summary>
    [Flags]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public enum BrowseImageSizes
    {
        /// <summary>
        /// No icons.
        /// </summary>
        None = 0,

        /// <summary>
        /// Icons in small size: 16 by 16 pixels.
        /// </summary>
        Small = 1,

        /// <summary>
        /// Icons in large size: 32 by 32 pixels.
        /// </summary>
        Large = 2,

        /// <summary>
        /// Icons in large and small sizes.
        /// </summary>
        LargeAndSmall = Large | Small,
    }
}
