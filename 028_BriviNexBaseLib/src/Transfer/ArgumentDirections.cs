using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Transfer
{
    /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="type-General"]/*' />
    [Designable(true)]
    [Flags]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Description("Arguments directions.")]
    public enum ArgumentDirections : int
    {
        /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="T:None"]/*' />
        [Description("No direction.")]
        None = 0x00,

        /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="T:Result"]/*' />
        [Description("The argument is a result.")]
        Result = 0x01,

        /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="T:Input"]/*' />
        [Description("The arguments is an input.")]
        Input = 0x02,

        /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="T:Output"]/*' />
        [Description("The argument is an output.")]
        Output = 0x04,

        /// <include file='CodeDoc/ArgumentDirections.xml' path='doc/target[@name="T:InputOutput"]/*' />
        [Description("The arguments is an input/output.")]
        InputOutput = Input + Output,
    }
}
