using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.CommandLine.Commands.PkiStore;
using System.Security.Cryptography;


namespace BriviNex.CommandLine.Commands.PkiStoreGroup
{
    /// <summary>
    /// Represents a command group dealing with PKI store.
    /// </summary>
    internal class StoreCommand : CommandBase
    {
        private PkiStoreInfo _pkiStoreInfo;
        private string _name = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public StoreCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Work with certificates and CRLs in the specified PKI store";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand(
                "store|s",
                app =>
                {
                    new StoreCommand(app, parentCommand);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. Performs pre-execution activities that are common for generic interaction.
        /// </summary>
        protected override void BeforeRun()
        {
            base.BeforeRun();
            // The cast assumes registration under a PkiStoreGroupCommand; the store is looked up
            // by name before the run, so a lookup failure is reported before any chained command
            // starts.
            var pkiStoreGroup = ((PkiStoreGroupCommand) ParentCommand).Target;
            try
            {
                _pkiStoreInfo = (PkiStoreInfo)pkiStoreGroup.GetStoreInfo(_name);
            }
            catch (CryptographicException exception)
            {
                // Cryptographic failures while opening the store are turned into operation errors,
                // not raw exceptions.
                throw new OperationException(exception);
            }
        }

        /// <summary>
        /// <c>Overridable</c>. Performs activities common for command execution and "interactive" command initialization.
        /// </summary>
        protected override
            void Initialize()
        {
            base.Initialize();
            // The lambda reads _pkiStoreInfo when the chained command needs its target, so it sees
            // the value that BeforeRun set.
            ChainedCommand = new PkiStoreCommand(Application, context => _pkiStoreInfo, this, 1);
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // An empty name is passed to GetStoreInfo as is when the argument is omitted.
            AddArgument("name", "Name of the PKI store", (_, argument) =>
            {
                _name = "";
            }, (_, argument) =>
            {
                _name = argument.ValueNotNull();
            });
        }
    }
}
