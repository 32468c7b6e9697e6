using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using System.ComponentModel;

namespace BriviNex.BaseLib.DataTypeModel
{
/// <summary>
/// The kind of data type.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("The kind of data type.")]
[Designable(true)]
[DisplayName2("Data Type Kind")]
[Guid("5C1FFA82-46B6-4DC4-80A2-CD3D84929180")]
public enum DataTypeKind
{
    /// <summary>
    /// No data type kind.
    /// </summary>
    [Description("No data type kind.")]
    None = 0,

    /// <summary>
    /// The data type is primitive.
    /// </summary>
    [Description("The data type is primitive.")]
    Primitive = 1,

    /// <summary>
    /// The data type is a sequence.
    /// </summary>
    [Description("The data type is a sequence.")]
    Sequence = 2,

    /// <summary>
    /// The data type is opaque.
    /// </summary>
    [Description("The data type is opaque.")]
    Opaque = 3,

    /// <summary>
    /// The data type is an enumeration.
    /// </summary>
    [Description("The data type is an enumeration.")]
    Enumeration = 4,

    /// <summary>
    /// The data type is structured.
    /// </summary>
    [Description("The data type is structured.")]
    Structured = 5,

    /// <summary>
    /// The data type is a union.
    /// </summary>
    [Description("The data type is a union.")]
    Union = 6
}

}
