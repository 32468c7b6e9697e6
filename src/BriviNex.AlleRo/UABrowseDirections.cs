using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// The directions of the references to return.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("150D0E6C-C0E1-44E1-BB3A-C005762A471F")]
    [Designable]
    [Description("The directions of the references to return.")]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Flags]
    public enum UABrowseDirections
    {
        /// <summary>
        /// No browse direction.
        /// </summary>
        [Description("No browse direction.")]
        None = 0,

        /// <summary>
        /// Return forward references.
        /// </summary>
        [Description("Return forward references.")]
        Forward = 1,

        /// <summary>
        /// Return inverse references.
        /// </summary>
        [Description("Return inverse references.")]
        Inverse = 2,

        /// <summary>
        /// Return forward and inverse references.
        /// </summary>
        [Description("Return forward and inverse references.")]
        Both = Forward | Inverse,
    }
}
