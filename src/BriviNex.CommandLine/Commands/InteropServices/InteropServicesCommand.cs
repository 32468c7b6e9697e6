/*
 * Defines the "interopServices" grouping command, which has no target of its own and only hosts
 * ComManagementCommand as a child. Its service provider is taken from the parent command.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.InteropServices
{
internal class InteropServicesCommand : CommonCommand
{
    public InteropServicesCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Always.PassThroughNonNull(application, nameof(application)), parentCommand,
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, 0)
    {
        application.Description = "Contains commands for COM interop, platform invoke, and similar services";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("interopServices|iops", app => { new InteropServicesCommand(app, parentCommand); });
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // Registering the child in Reset makes "comManagement" reachable under "interopServices"
        // or its alias "iops".
        ComManagementCommand.AddToParent(this);
    }
}

}
