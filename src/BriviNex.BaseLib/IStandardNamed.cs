using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{

/// <summary>
/// Defines an object that has a standard name.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IStandardNamed
{
    /// <summary>
    /// A symbolic name of the current value if it has a standard name. Empty otherwise.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string StandardName
    {
        // The getter carries the description so that tooling reading the property accessor can
        // show it; setting null is declared invalid via ArgumentNullException.
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        get;
        set;
    }
}

}
