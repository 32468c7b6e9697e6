using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace BriviNex.Programs.Tests;

/// <summary>
/// Runs one of the programs (copied beside the tests by their project references) as a process, in a directory of
/// its own, as a user would start it.
/// </summary>
internal sealed class ProgramRun : IDisposable
{
	private readonly Process _process;
	private readonly StringBuilder _output = new();
	private readonly string _directory = Path.Combine(Path.GetTempPath(), "brivinex-programs-" + Guid.NewGuid().ToString("N"));

	/// <param name="exeName">The file name of the program.</param>
	/// <param name="terminal">Whether to run it on a pseudo-terminal (through <c>script</c>), for a program that reads keys.</param>
	public ProgramRun(string exeName, bool terminal = false)
	{
		Directory.CreateDirectory(_directory);
		var exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
		var onMono = Type.GetType("Mono.Runtime") != null;
		var command = onMono ? "mono \"" + exePath + "\"" : "\"" + exePath + "\"";
		var startInfo = terminal
			? new ProcessStartInfo("script", "-qfec '" + command + "' /dev/null")
			: new ProcessStartInfo(onMono ? "mono" : exePath, onMono ? "\"" + exePath + "\"" : "");
		startInfo.UseShellExecute = false;
		startInfo.RedirectStandardInput = true;
		startInfo.RedirectStandardOutput = true;
		startInfo.RedirectStandardError = true;
		startInfo.WorkingDirectory = _directory;
		startInfo.EnvironmentVariables["HOME"] = _directory;
		startInfo.EnvironmentVariables["TERM"] = "xterm";
		_process = new Process { StartInfo = startInfo };
		_process.OutputDataReceived += (_, e) => Append(e.Data);
		_process.ErrorDataReceived += (_, e) => Append(e.Data);
		_process.Start();
		_process.BeginOutputReadLine();
		_process.BeginErrorReadLine();
	}

	/// <summary>What the program printed so far (standard output and error), without terminal control sequences.</summary>
	public string Output
	{
		get
		{
			lock (_output)
				return Regex.Replace(_output.ToString(), @"\x1B(\[[0-9;?]*[A-Za-z]|[=>])|\r", "");
		}
	}

	public void Input(string text)
	{
		_process.StandardInput.Write(text);
		_process.StandardInput.Flush();
	}

	/// <summary>Waits until the output (as the filter gives it) holds the text.</summary>
	public void WaitFor(string text, Func<string, string> filter = null, int millisecondsTimeout = 60000)
	{
		var stopwatch = Stopwatch.StartNew();
		while (!(filter?.Invoke(Output) ?? Output).Contains(text))
		{
			if (stopwatch.ElapsedMilliseconds > millisecondsTimeout)
				throw new TimeoutException($"\"{text}\" was not printed in time. Output: {Output}");
			Thread.Sleep(50);
		}
	}

	/// <summary>Closes the program's input, waits for it to end and returns its exit code.</summary>
	public int WaitForExit(int millisecondsTimeout = 120000)
	{
		_process.StandardInput.Close();
		if (!_process.WaitForExit(millisecondsTimeout))
		{
			_process.Kill();
			throw new TimeoutException("The program did not end in time. Output: " + Output);
		}
		_process.WaitForExit();
		return _process.ExitCode;
	}

	public void Dispose()
	{
		if (!_process.HasExited)
			_process.Kill();
		_process.Dispose();
		try
		{
			Directory.Delete(_directory, true);
		}
		catch (IOException)
		{
		}
	}

	private void Append(string line)
	{
		if (line == null)
			return;
		lock (_output)
			_output.AppendLine(line);
	}
}
