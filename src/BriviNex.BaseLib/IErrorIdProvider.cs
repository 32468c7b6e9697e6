using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib;

/// <summary>
/// An object (usually an exception) that provides an error ID, a string that identifies the kind of error.
/// </summary>
[ComVisible(false)]
public interface IErrorIdProvider
{
	/// <summary>
	/// Gets the error ID. Empty string when no error ID is available.
	/// </summary>
	[NotNull]
	string ErrorId { get; }
}
