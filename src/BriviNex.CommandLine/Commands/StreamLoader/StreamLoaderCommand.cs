/*
 * Command whose target is a StreamLoader<TValue>, offering fromFile and fromUri subcommands. The
 * factory for the chained command is stored as the base's creation context and read back through
 * CreateChainedCommandFunction. Each loading subcommand uses it to build the command that consumes
 * the loaded value.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.IO;

namespace BriviNex.CommandLine.Commands.StreamLoader
{

// ReSharper disable once InconsistentNaming

    public class StreamLoaderCommand<TValue> : TargetObjectCommand<BaseLib.IO.StreamLoader<TValue>>
    {
        /// <summary>
        /// createChainedCommandFunction is passed as creationContext; CreateChainedCommandFunction
        /// casts that context back to the same delegate type.
        /// </summary>
        public StreamLoaderCommand(CommandLineApplication application,
            Func<CommandBase, BaseLib.IO.StreamLoader<TValue>> createTargetFunction,
            Func<CommandLineApplication, CommandBase, CommandBase> createChainedCommandFunction,
            CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), createTargetFunction,
                parentCommand, creationContext: createChainedCommandFunction, interactiveUsage: 0)
        {

        }


        // ReSharper disable once SuspiciousTypeConversion.Global
        internal Func<CommandLineApplication, CommandBase, CommandBase> CreateChainedCommandFunction =>
            (Func<CommandLineApplication, CommandBase, CommandBase>)CreationContext!;


        public override string GetPromptName()
        {
            // The prompt name is fixed and does not depend on TValue.
            return "streamLoader";
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            FromFileCommand<TValue>.AddToParent(this);
            FromUriCommand<TValue>.AddToParent(this);
        }


    }

}
