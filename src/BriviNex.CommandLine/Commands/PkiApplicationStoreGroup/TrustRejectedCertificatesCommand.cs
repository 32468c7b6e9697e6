using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using System.Security.Cryptography;


namespace BriviNex.CommandLine.Commands.PkiApplicationStoreGroup
{
    /// <summary>
    /// Represents a command that trusts previously rejected certificates.
    /// </summary>
    internal class TrustRejectedCertificatesCommand : ActionCommand
    {
        /// <summary>
        /// Without --kind the enum default value is used, and the help text shows that default.
        /// </summary>
        private PkiApplicationStoreKind _kind;
        private string _thumbprintPattern = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public TrustRejectedCertificatesCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null, -1)
        {
            application.Description = "Trust previously rejected certificates";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static
            void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand(
                "trustRejectedCertificates|trc",
                app =>
                {
                    new TrustRejectedCertificatesCommand(app, parentCommand);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. The method implements the body of command execution. Commands are heavily based on their base
        /// classes, overriding one or more members of a chain of base classes. This method is one of these overridable
        /// members.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            // The cast requires registration under a PkiApplicationStoreGroupCommand, which only
            // that class's Reset does.
            TrustRejectedCertificates(((PkiApplicationStoreGroupCommand) ParentCommand).Target, _kind,
                _thumbprintPattern);
            return true;
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate(s) to be trusted",
                (application, argument) =>
                {
                    _thumbprintPattern = "";
                },
                (application, argument) =>
                {
                    _thumbprintPattern = argument.ValueNotNull();
                });
            AddOption("--kind|-k <kind>", $"The kind of application store (default {_kind})",
                (_, option) => { _kind = this.ParseEnum<PkiApplicationStoreKind>(option.ValueNotNull()); });
            AddParameter("kind", EnumUtilities.NameChoiceSyntaxString(typeof(PkiApplicationStoreKind)));
            AddParameter("thumbprintPattern", "<string>");
        }

        /// <summary>
        /// <c>Value</c> implementation. Trusts previously rejected certificates,
        /// if their thumbprint matches a specified pattern.
        /// </summary>
        private void TrustRejectedCertificates(IPkiApplicationStoreGroup pkiApplicationStoreGroup,
            PkiApplicationStoreKind pkiApplicationStoreKind, string thumbprintPattern)
        {
            int countTrusted = 0;
            TryOperation("Trusting rejected certificates...",
                () =>
                {
                    try
                    {
                        // No confirmation is asked; every rejected certificate whose thumbprint
                        // matches the pattern is trusted at once.
                        countTrusted = pkiApplicationStoreGroup.TrustMatchingRejectedCertificates(pkiApplicationStoreKind,
                            thumbprintPattern);
                    }
                    catch (CryptographicException exception)
                    {
                        throw new OperationException(exception);
                    }
                });
            OutputValue(countTrusted, "Number of certificates trusted");
            // A zero count, such as when nothing matches, is only a warning and the command still
            // returns true.
            if (countTrusted == 0)
            {
                GenericInteraction.Warning(ServiceProvider, "No certificates were made trusted.");
            }
        }
    }
}
