using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BriviNex.CommandLine.Tests;

/// <summary>
/// Runs the start program (BriviNex.CommandLine.Start) as a process, in a directory of its own that also serves as
/// its home, so that its user storage, history and PKI stores start empty.
/// </summary>
internal sealed class StartProgram : IDisposable
{
    public StartProgram()
    {
        Directory = Path.Combine(Path.GetTempPath(), "brivinex-cmdl-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(Directory);
    }

    /// <summary>The working directory, home and PKI directory of the program.</summary>
    public string Directory { get; }

    public string PkiDirectory => Path.Combine(Directory, "PKI");

    /// <summary>Runs the program with the given arguments and standard input, and returns its exit code and output.</summary>
    public (int ExitCode, string Output) Run(string input, params string[] args)
    {
        var exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "brivinex.exe");
        var arguments = string.Join(" ", args.Select(Quote));
        var onMono = Type.GetType("Mono.Runtime") != null;
        var startInfo = new ProcessStartInfo(onMono ? "mono" : exePath, onMono ? Quote(exePath) + " " + arguments : arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Directory,
        };
        startInfo.EnvironmentVariables["HOME"] = Directory;
        startInfo.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Directory, "data");
        startInfo.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Directory, "config");
        startInfo.EnvironmentVariables["BRIVINEX_PKI_DIRECTORY"] = PkiDirectory;

        using var process = Process.Start(startInfo)!;
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEnd();
        if (!process.WaitForExit(120000))
        {
            process.Kill();
            throw new TimeoutException("The start program did not end in time. Output: " + output);
        }
        return (process.ExitCode, output + error.Result);
    }

    public void Dispose()
    {
        try
        {
            System.IO.Directory.Delete(Directory, true);
        }
        catch (IOException)
        {
        }
    }

    private static string Quote(string argument) => "\"" + argument.Replace("\"", "\\\"") + "\"";
}
