/*
 * Registers "physicalFileProvider|pfp", which takes a root directory argument and chains to a
 * FileProviderCommand over an on-disk writable file provider. Reset declares the root argument.
 * Initialize creates the chained command with a factory lambda that reads _root only when called,
 * builds a PhysicalWritableFileProvider from it and wraps that provider in a
 * FileSystemNodeTreePosition whose first two arguments are null.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;
using BriviNex.CommandLine.Commands.FileProvider;

namespace BriviNex.CommandLine.Commands.System.IO
{

// ReSharper disable once InconsistentNaming

    internal class PhysicalFileProviderCommand : CommandBase
    {
        /// <summary>
        /// Empty until the root argument is supplied; the factory uses whatever value it holds at
        /// call time.
        /// </summary>
        private string _root = "";


        public PhysicalFileProviderCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "File provider for on-disk file system";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("physicalFileProvider|pfp", app => new PhysicalFileProviderCommand(app, parentCommand));
        }


        protected override void Initialize()
        {
            base.Initialize();

            ChainedCommand = new FileProviderCommand(Application, (command) =>
            {
                // The catch takes every exception type, so any failure while building the provider
                // or the position surfaces as an OperationException.
                try
                {
                    IFileProvider2 fileProvider = new PhysicalWritableFileProvider(_root);
                    return new FileSystemNodeTreePosition(null, null, fileProvider);
                }
                catch (Exception exception)
                {
                    throw new OperationException(exception); // Convert the exception
                }
            }, this, 1);
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The help text asks for an absolute path, but the value is handed to
            // PhysicalWritableFileProvider as given.
            AddArgument(
                "root", "The root directory (an absolute path)",
                (_, argument) => _root = "",
                (_, argument) => _root = argument.ValueNotNull());
        }
    }

}
