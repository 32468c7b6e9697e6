using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel.Design
{

/// <summary>
/// Provides an entry point for control behavior based on a read-only flag.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IControlReadOnly
{
    /// <summary>
    /// Gets or sets the value indicating whether the control is read-only.
    /// </summary>
    bool ReadOnly
    {
        // Both accessor directions are part of the contract, so implementers must accept
        // assignment as well as report the flag.
        get; set;
    }
}

}
