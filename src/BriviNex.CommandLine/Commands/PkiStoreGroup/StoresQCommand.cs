using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;


namespace BriviNex.CommandLine.Commands.PkiStoreGroup
{
    /// <summary>
    /// Represents a command that queries PKI stores.
    /// </summary>
    internal class StoresQCommand : ArgumentsActionCommand<VoidObject>
    {
        /// <summary>
        /// Basic usage example.
        /// </summary>
        public const string BasicUsageExample = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public StoresQCommand(CommandLineApplication application, CommandBase parentCommand) : base(
            application.PassThroughNonNull(nameof(application)), parentCommand,
            null, () => VoidObject.Instance)
        {
            application.Description = "Display the PKI stores with their names";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand(
                "stores?|s?",
                app =>
                {
                    new StoresQCommand(app, parentCommand);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. The method implements the body of command execution. Commands are heavily based on their base
        /// classes, overriding one or more members of a chain of base classes. This method is one of these overridable
        /// members.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            StoresQuery(((TargetObjectCommand<IPkiStoreGroup>) ParentCommand).Target);
            return true;
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // The usage example is an empty string, so the listing takes no arguments and
            // VoidObject stands in for them.
            AddUsageExample(BasicUsageExample);
        }

        /// <summary>
        /// <c>Value</c> implementation. Displays information about the PKI stores.
        /// </summary>
        private void StoresQuery(IPkiStoreGroup pkiStoreGroup)
        {
            // The store infos become the result object; their formatting is left to the base
            // command.
            SetResultObject(pkiStoreGroup.GetStoreInfos());
        }
        
    }
}
