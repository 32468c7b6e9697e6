/*
 * Maps a browse error level to the background colour used when showing errors of that level.
 */
using System.Drawing;
//---
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IBrowseErrorPresentation
    {
        #region Methods

        Color GetBrowseErrorBackColor(BrowseErrorLevel level);
        #endregion
    }
}
