using System.Linq;
using Xunit;

namespace BriviNex.Programs.Tests;

/// <summary>
/// Each program runs to its end; with no licence, its OPC operation ends in the licensing refusal, printed the
/// program's own way.
/// </summary>
public class ProgramTests
{
	private const string Refusal = "Not allowed to run by the license";

	[Fact]
	public void TestEasyOpcPrintsTheReadFailure()
	{
		using var run = new ProgramRun("TestEasyOPC.exe");
		Assert.Equal(0, run.WaitForExit());
		var lines = run.Output.Split('\n');
		Assert.Equal("Reading item value...", lines[0]);
		Assert.Contains(lines, line => line.StartsWith("*** Failure: " + Refusal));
	}

	[Fact]
	public void ConsoleApp1CountsAndExitsOnAKey()
	{
		const string prompt = "Press Any Key to Exit\n";
		using var run = new ProgramRun("ConsoleApp1.exe", terminal: true);
		// The count runs on a task beside the prompt, so the prompt can come out within the count.
		var count = string.Concat(Enumerable.Range(0, 25)) + "\n";
		run.WaitFor(prompt);
		run.WaitFor(count, text => text.Replace(prompt, ""));
		Assert.DoesNotContain("Exiting", run.Output);
		run.Input("x");
		Assert.Equal(0, run.WaitForExit());
		Assert.EndsWith(count + "xExiting", run.Output.Replace(prompt, "").TrimEnd('\n'));
	}

	[Fact]
	public void EmbedDllExampleEndsInTheRefusedWrite()
	{
		using var run = new ProgramRun("EmbedDllExample.exe");
		// The program catches nothing: the runtime reports the write's exception and ends the program.
		Assert.NotEqual(0, run.WaitForExit());
		Assert.Contains("UAException", run.Output);
		Assert.Contains("LicensingException: " + Refusal, run.Output);
	}

	[Fact]
	public void LargeWriteMultiplePrintsTheLastResult()
	{
		using var run = new ProgramRun("LargeWriteMultiple.exe");
		Assert.Equal(0, run.WaitForExit());
		Assert.Matches(@"(?m)^\*\*\* Failure [^:]*: " + Refusal, run.Output);
	}

	[Fact]
	public void PartReadsThenLogsForTenSeconds()
	{
		using var run = new ProgramRun("part.exe");
		Assert.Equal(0, run.WaitForExit());
		var lines = run.Output.Split('\n');
		var failure = System.Array.FindIndex(lines, line => line.StartsWith("*** Failure: " + Refusal));
		Assert.True(failure >= 0, run.Output);
		Assert.Equal("Processing log entry events for 10 seconds...", lines.Skip(failure).First(line => line.StartsWith("Processing")));
		Assert.Equal("Finished.", lines.Last(line => line.Length != 0));
	}
}
