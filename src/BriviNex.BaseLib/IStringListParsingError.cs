using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib;

/// <summary>
/// Represents an error in parsing a list of strings.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IStringListParsingError : ITextParsingError
{
}
