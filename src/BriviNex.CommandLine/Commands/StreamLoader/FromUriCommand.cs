/*
 * Loads a value from a URI through the StreamLoader that is the target of the parent command.
 * Reset registers the argument that turns its text into a Uri. Evaluate runs the base evaluation
 * first and skips loading when Value is already set. Otherwise it calls FromUri and either stores
 * the loaded value or throws an OperationException that carries the loader's exception.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;
using System;

namespace BriviNex.CommandLine.Commands.StreamLoader
{

// ReSharper disable once InconsistentNaming

    internal class FromUriCommand<TValue> : SubCommandBase<TValue>
    {
        /// <summary>
        /// Starts as an empty relative URI until the argument supplies one.
        /// </summary>
        private Uri _uri = new("", UriKind.Relative);


        public FromUriCommand(CommandLineApplication application, CommandBase parentCommand, object? creationContext, int? interactiveUsage)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand, creationContext, interactiveUsage)
        {
            application.Description = "Load from a URI";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("fromUri|fu", app => new FromUriCommand<TValue>(app, parentCommand, null, 0));
        }


        protected override void Evaluate()
        {
            base.Evaluate();
            // An existing value short-circuits loading, as in the file variant.
            if (Value is not null)
                return;

            // The cast needs a StreamLoaderCommand parent with the same TValue; any other parent
            // throws InvalidCastException.
            var result = ((StreamLoaderCommand<TValue>)ParentCommand).Target.FromUri(_uri);
            if (!result.Succeeded)
                throw new OperationException(result.Exception);
            Value = result.Value;
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // There is only a set callback, so _uri keeps its earlier value when the argument is
            // omitted. The one-argument Uri constructor throws UriFormatException for relative
            // text.
            AddArgument("filePathAndName", "The path and name of the file to load from",
                (_, argument) => _uri = new Uri(argument.ValueNotNull()));
        }

    }
}
