namespace BriviNex.CommandLine;

/// <summary>
/// A command interface.
/// </summary>
public interface ICommand
{
    /// <summary>
    /// Runs the command.
    /// </summary>
    /// <returns>
    /// A return code.
    /// </returns>
    int Run();
}
