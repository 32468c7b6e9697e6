/*
 * Exposes the running application's deployment as a command target, registered as
 * "applicationDeployment" with no alias. The target factory asks ApplicationDeploymentUtilities
 * for the current deployment and turns a failure into an OperationException. The lookup therefore
 * runs only when the base class calls the factory, not when the command is registered.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Deployment.Application;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using ApplicationDeployment = System.Deployment.Application.ApplicationDeployment;

namespace BriviNex.CommandLine.Commands.System1
{
    // --- Main Structure ---

    class ApplicationDeploymentCommand : TargetObjectCommand<ApplicationDeployment>
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDeploymentCommand"/> class.
        /// </summary>
        ///
        public ApplicationDeploymentCommand(CommandLineApplication application,
            Func<CommandBase, ApplicationDeployment> createTargetFunction, CommandBase parentCommand,
            int? interactiveUsage)
            : base(Always.PassThroughNonNull(application), createTargetFunction, parentCommand, null, interactiveUsage)
        {
            application.Description = "Provides access to application deployment";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("applicationDeployment",
                (CommandLineApplication app) =>
                {
                    var _ = new ApplicationDeploymentCommand(app, _ =>
                    {
                        // TryGetCurrentDeployment returns an exception object on failure, and the
                        // `is { }` pattern matches any non-null result. A failed lookup is
                        // rethrown wrapped; a null result means the out value is returned as the
                        // target.
                        if (ApplicationDeploymentUtilities.TryGetCurrentDeployment(out var applicationDeployment) is
                            {
                            } exception)
                        {
                            throw new OperationException(exception);
                        }
                        return applicationDeployment;
                    }, parentCommand, 1);
                }
            );
        }

        #endregion
    }
}
