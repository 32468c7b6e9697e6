using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Console.Interaction.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Interaction;

// The switches and trace sources declared in this assembly are managed by the diagnostics commands.
[assembly: ManagedDiagnostics]

namespace BriviNex.CommandLine.Start;

/// <summary>
/// Starts the command line: runs the command given by the arguments, or, with "-i", reads commands interactively.
/// </summary>
public static class Program
{
    /// <summary>
    /// The environment variable that can name the directory of the PKI stores.
    /// </summary>
    public const string PkiDirectoryVariable = "BRIVINEX_PKI_DIRECTORY";

    private const string TraceSourceName = "brivinex";

    /// <summary>
    /// The trace source of the start program.
    /// </summary>
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "The start program of the command line.")]
    [TraceSource(TraceSourceName)]
    internal static TraceSource TraceSource => TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    /// <summary>
    /// Creates the root command and the services its commands look up, and runs the command line.
    /// </summary>
    /// <returns>The exit code of the command.</returns>
    public static int Main(string[] args)
    {
        // Trace entries are recorded so that they can be shown by "!diagnostics trace entries?".
        var traceRecorder = new ListTraceListener();
        Trace.Listeners.Add(traceRecorder);
        TraceListenerManager.Instance.ImplicitTraceListenerCollection.Add(traceRecorder);
        TraceSource.TraceEvent(TraceEventType.Information, 0, "Starting with arguments: " + string.Join(" ", args));

        var services = new ServiceContainer();
        services.AddService(typeof(IInteractionProvider),
            new ConsoleInteractionProvider(new ConsoleGenericInteraction(RichConsole.CurrentInstance, new ConsoleInteractionParameters())));
        services.AddService(typeof(ITraceRecordingControl), traceRecorder);

        var application = new CommandLineApplication(DefaultHelpTextGenerator.Singleton, new HelpConsole(), Environment.CurrentDirectory, true)
            // Subcommands take this from their parent: options such as "-!op" and "-os" have short names of several characters.
            { Name = "brivinex", ClusterOptions = false };
        var pkiDirectory = Environment.GetEnvironmentVariable(PkiDirectoryVariable);
        if (string.IsNullOrEmpty(pkiDirectory))
            pkiDirectory = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BriviNex", "CommandLine", "PKI");
        var rootCommand = new StartRootCommand(application, services, pkiDirectory);
        return application.Main(rootCommand, args);
    }
}
