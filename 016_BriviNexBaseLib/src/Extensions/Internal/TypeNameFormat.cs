using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;


namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// The way the type name is formatted.
/// </summary>
[ComVisible(false)]
[Description("The way the type name is formatted.")]
[Designable]
[DisplayName2("Type Name Format")]
public enum TypeNameFormat
{
    /// <summary>
    /// None.
    /// </summary>
    None,

    /// <summary>
    /// Fully qualified.
    /// </summary>
    FullyQualified,

    /// <summary>
    /// Unqualified.
    /// </summary>
    Unqualified,

    /// <summary>
    /// Qualified as needed.
    /// </summary>
    QualifiedAsNeeded,
}
