using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Which type(s) of an object the <see cref="MemberInputForm"/>'s member is allowed to return.
/// </summary>
/// <seealso cref="MemberInputForm"/>
[ComVisible(false)]
[Flags]
[Designable]
[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
public enum MemberInputMemberReturnedTypes
{
    /// <summary>No valid type.</summary>
    None = 0x0,

    /// <summary>Only classes are returned.</summary>
    Class = 0x1,

    /// <summary>Only structs are returned.</summary>
    Struct = 0x2,

    /// <summary>Anything else than classes or structs is returned.</summary>
    Other = 0x4,

    /// <summary>All types.</summary>
    All = Class | Struct | Other,
}
