using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine
{

#region CommandLineParameter class

/// <preliminary/>
/// <summary>
/// Command-line parameter.
/// </summary>
[ComVisible(false)]
public class CommandLineParameter :
	ICommandLineParameter
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">A name of a command-line parameter.</param>
	/// <param name="description">A description of a command-line parameter.</param>
	public CommandLineParameter([NotNull] string name, [NotNull] string description)
	{
		// Null is rejected, but an empty name or description passes.
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresNotNull(description, nameof(description));

		// Both values are fixed once the object is built.
		Description = description;
		Name = name;
	}

	/// <summary>
	/// A description of a command-line parameter.
	/// </summary>
	public string Description { get; }

	/// <summary>
	/// A name of a command-line parameter.
	/// </summary>
	public string Name { get; }
}

#endregion // CommandLineParameter class

} // namespace BriviNex.BaseLib.CommandLine
