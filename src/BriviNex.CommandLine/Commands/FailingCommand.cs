/*
 * Acts as a command that only reports a problem: it keeps a title and a fault object and, when
 * run, shows them as a warning through GenericInteraction.
 */
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Commands
{
    public class FailingCommand : CommandBase
    {
        [NotNull]
        private readonly object _faultObject;

        [NotNull]
        private readonly string _title;

        public FailingCommand([NotNull] CommandLineApplication application, [CanBeNull] CommandBase parentCommand,
            [NotNull] IServiceProvider serviceProvider, [NotNull] string title, [NotNull] object faultObject)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), null)
        {
            Always.RequiresNotNull(title, nameof(title));

            this._faultObject = faultObject;
            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            this._title = title;
        }

        public override int Run()
        {
            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            this.GenericInteraction.Warning(this.ServiceProvider, this._title, this._faultObject);
            // The warning path still returns 0, so running this command always yields a success
            // exit code.
            return 0;
        }
    }
}
