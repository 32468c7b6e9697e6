using System;
using System.IO;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.CommandLine.Commands;
using BriviNex.CommandLine.Commands.Application;
using BriviNex.CommandLine.Commands.PkiApplicationStoreGroup;
using BriviNex.CommandLine.Commands.PkiStoreGroup;
using BriviNex.CommandLine.Commands.Plugins;
using BriviNex.CommandLine.Commands.StreamLoader;

namespace BriviNex.CommandLine.Start;

/// <summary>
/// The root command of the start program: the common root commands, plus the command groups that no other
/// command registers.
/// </summary>
internal class StartRootCommand : CommonRootCommand
{
    private readonly string _pkiDirectory;

    private readonly StreamLoader<string> _textLoader = new(stream =>
    {
        using var reader = new StreamReader(stream);
        return ValueResult.Success(reader.ReadToEnd());
    });

    /// <summary>
    /// Creates the root command.
    /// </summary>
    /// <param name="application">The command line application.</param>
    /// <param name="serviceProvider">The services the commands look up.</param>
    /// <param name="pkiDirectory">The directory whose subdirectories hold the PKI stores.</param>
    public StartRootCommand(CommandLineApplication application, IServiceProvider serviceProvider, string pkiDirectory)
        : base(application, null, serviceProvider, null, 0)
    {
        _pkiDirectory = pkiDirectory;
    }

    /// <inheritdoc />
    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // Each command creates its own target when it first uses it, and disposes it after it has run.
        ApplicationCommand.AddToParent(this);
        PkiApplicationStoreGroupCommand.AddToParent(this, _ => new PkiApplicationStoreGroup(
            CreateCommunicationStoreGroup(Path.Combine(_pkiDirectory, "Instance")),
            CreateCommunicationStoreGroup(Path.Combine(_pkiDirectory, "User")),
            null));
        PkiStoreGroupCommand.AddToParent(this, _ => CreateCommunicationStoreGroup(Path.Combine(_pkiDirectory, "Instance")));
        PluginsCommand.AddToParent(this, _ => new PluginManager(new NoPluginResolveService())
        {
            ConfigurationService = { ConfigurationParts = new ConfigurationPartCollection { new ConsoleInteractionParameters() } },
        });
        AddCommand("streamLoader|sl", application =>
        {
            application.Description = "Load a text from a file or a URI";
            new StreamLoaderCommand<string>(application, _ => _textLoader,
                (chainedApplication, subCommand) => new TargetObjectCommand(chainedApplication,
                    _ => ((SubCommandBase<string>)subCommand).Value, subCommand, null, 0),
                this);
        });
        SustainCommand.AddToParent(this);
    }

    private static IPkiCommunicationStoreGroup CreateCommunicationStoreGroup(string directory) =>
        new PkiCommunicationStoreGroup(
            new DirectoryPkiStore(Path.Combine(directory, "Own")),
            new DirectoryPkiStore(Path.Combine(directory, "Trusted")),
            new DirectoryPkiStore(Path.Combine(directory, "Issuer")),
            new DirectoryPkiStore(Path.Combine(directory, "Rejected")));

    /// <summary>
    /// Resolves no plugins: the start program has none of its own.
    /// </summary>
    private class NoPluginResolveService : IPluginResolveService
    {
        public ValueResult<IPlugin> ResolvePlugin(string uriString) => null;
    }
}
