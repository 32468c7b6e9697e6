using System.IO;
using Xunit;

namespace BriviNex.CommandLine.Tests;

/// <summary>
/// Jobs of the command line (nested scripts, an option given without a value), run from the start program as a user
/// runs them.
/// </summary>
public class CommandTests
{
    [Fact]
    public void AScriptThatExecutesAnotherScriptHandsTheInputBackToTheInteractiveLoop()
    {
        using var program = new StartProgram();
        File.WriteAllText(Path.Combine(program.Directory, "outer.txt"), "!var set a 1\n!x inner.txt\n!var set b 2\n");
        File.WriteAllText(Path.Combine(program.Directory, "inner.txt"), "!var set c 3\n");

        var (exitCode, output) = program.Run("!x outer.txt\n!var get b\n!var get c\n", "-i");

        Assert.Equal(0, exitCode);
        Assert.Contains("Variable value (value): 2", output);
        Assert.Contains("Variable value (value): 3", output);
    }

    [Fact]
    public void BrowseTreeTakesTheIncludeFilesOptionWithoutAValue()
    {
        using var program = new StartProgram();
        var root = Path.Combine(program.Directory, "files");
        Directory.CreateDirectory(Path.Combine(root, "sub"));
        File.WriteAllText(Path.Combine(root, "a.txt"), "hello");

        var (exitCode, output) = program.Run("",
            "system", "io", "physicalFileProvider", root, "directoryContents", "", "browseTree", "-if");

        Assert.Equal(0, exitCode);
        Assert.Contains("a.txt", output);
    }
}
