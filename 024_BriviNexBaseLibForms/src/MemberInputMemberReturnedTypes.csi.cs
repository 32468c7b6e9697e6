using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines the types of members to be returned by <see cref="MemberInput"/>
    /// </summary>
    [Flags]
    [ComVisible(false)]
    [Editor(
        "BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof (UITypeEditor))]
    [Designable]
    public enum MemberInputMemberReturnedTypes
    {
        /// <summary>
        /// Members of "none" kind.
        /// </summary>
        None = 0,

        /// <summary>
        /// Members of "class" kind.
        /// </summary>
        Class = 1,

        /// <summary>
        /// Members of "structs" kind.
        /// </summary>
        Struct = 2,

        /// <summary>
        /// Members of "other" kind.
        /// </summary>
        Other = 4,

        /// <summary>
        /// Members of all kinds.
        /// </summary>
        All = 7
    }
}
