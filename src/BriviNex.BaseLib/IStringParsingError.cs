using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib;

/// <summary>
/// Represents an error in string parsing.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IStringParsingError : ITextParsingError
{
}
