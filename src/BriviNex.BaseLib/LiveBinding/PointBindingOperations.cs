/*
 * Bit flags for what a connectivity point allows, namely read, write and subscribe, combined with
 * bitwise OR; the Editor attribute names a design-time flags editor by assembly-qualified string.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Possible binding operations on connectivity points.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName2("Point Binding Operations")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Flags]
    [Description("Possible binding operations on connectivity points.")]
    public enum PointBindingOperations
    {
        /// <summary>
        /// Zero sets no bit, so Enum.HasFlag(None) is true for every value.
        /// </summary>
        None = 0,
        Read = 1,
        Write = 2,
        Subscribe = 4,
        ReadAndWrite = Read | Write,
        ReadAndSubscribe = Read | Subscribe,
        WriteAndSubscribe = Write | Subscribe,
        /// <summary>
        /// Equals 7; for example ReadAndSubscribe is 1 | 4 = 5.
        /// </summary>
        All = Read | Write | Subscribe,
    }
}
