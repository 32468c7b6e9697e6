using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Transfer;

/// <summary>
/// Argument directions.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName2("Argument Directions")]
[Description("Arguments directions.")]
[Designable(true)]
[Flags]
public enum ArgumentDirections
{
    /// <summary>
    /// No direction.
    /// </summary>
    [Description("No direction.")]
    None = 0,

    /// <summary>
    /// The argument is a result.
    /// </summary>
    [Description("The argument is a result.")]
    Result = (1 << 0),

    /// <summary>
    /// The arguments is an input.
    /// </summary>
    [Description("The arguments is an input.")]
    Input = (1 << 1),

    /// <summary>
    /// The argument is an output.
    /// </summary>
    [Description("The argument is an output.")]
    Output = (1 << 2),

    /// <summary>
    /// The arguments is an input/output.
    /// </summary>
    [Description("The arguments is an input/output.")]
    InputOutput = Input + Output,

    /// <summary>
    /// The argument is a state (a member that a selector may read besides the outputs).
    /// </summary>
    [Description("The argument is a state.")]
    State = (1 << 3),

    /// <summary>
    /// The argument is an input (the same as <see cref="Input"/>).
    /// </summary>
    [Description("The arguments is an input.")]
    In = Input,

    /// <summary>
    /// The argument is an output (the same as <see cref="Output"/>).
    /// </summary>
    [Description("The argument is an output.")]
    Out = Output,

    /// <summary>
    /// The argument is an input/output (the same as <see cref="InputOutput"/>).
    /// </summary>
    [Description("The arguments is an input/output.")]
    InOut = InputOutput,
}
