/*
 * Defines the "comManagement" command, whose target is ComManagement.Instance. Reset attaches
 * AssureSecurityInitializationCommand as a child that works on that target.
 */
using System;

using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.CommandLine.Commands.InteropServices
{

public class ComManagementCommand : TargetObjectCommand<ComManagement>
{
    public ComManagementCommand(CommandLineApplication application,
        Func<CommandBase, ComManagement> createTargetFunction, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), createTargetFunction, parentCommand, null, 0)
    {
        application.Description = "COM static management and configuration";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("comManagement|cm", app =>
        {
            // The target function ignores its command argument and always returns
            // ComManagement.Instance, so every invocation shares one object.
            new ComManagementCommand(app,
                command => ComManagement.Instance, parentCommand);
        });
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The child is registered in Reset, so it comes back whenever this command is reset.
        AssureSecurityInitializationCommand.AddToParent(this);
    }
}

}
