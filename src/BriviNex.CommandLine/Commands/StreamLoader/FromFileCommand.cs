/*
 * Loads a TValue from a file through the parent StreamLoaderCommand's StreamLoader, registered as
 * "fromFile|ff". Reset captures the file path argument. Evaluate calls FromFile with that path and
 * stores the loaded value in the inherited Value, where the chained command built by
 * SubCommandBase can read it.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.CommandLine.Commands.StreamLoader
{

// ReSharper disable once InconsistentNaming

    internal class FromFileCommand<TValue> : SubCommandBase<TValue>
    {
        private string _fileAndPathName = "";


        public FromFileCommand(CommandLineApplication application, CommandBase parentCommand, object? creationContext, int? interactiveUsage)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand, creationContext, interactiveUsage)
        {
            application.Description = "Load from a file";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            // The creation context is null and the interactive usage is 0.
            parentCommand.AddCommand("fromFile|ff", app => new FromFileCommand<TValue>(app, parentCommand, null, 0));
        }


        protected override void Evaluate()
        {
            base.Evaluate();
            // When Value is already set, the load is skipped, so repeat evaluations reuse the
            // first result.
            if (Value is not null)
                return;

            var result = ((StreamLoaderCommand<TValue>)ParentCommand).Target.FromFile(_fileAndPathName);
            // A failed load is rethrown as an OperationException carrying the loader's exception;
            // Value is set only on success.
            if (!result.Succeeded)
                throw new OperationException(result.Exception);
            Value = result.Value;
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument("filePathAndName", "The path and name of the file to load from",
                (_, argument) => _fileAndPathName = argument.ValueNotNull());
        }

    }
}
