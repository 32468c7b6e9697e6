/*
 * Moves certificates whose thumbprints match a pattern from one named store to another, as a child
 * command of a store group command. Reset registers three positional arguments and several options
 * whose callbacks fill the private fields. ExecuteCommand casts the parent to a
 * TargetObjectCommand over IPkiStoreGroup and passes those fields to MoveCertificates. Unless
 * --yes was given, MoveCertificates first counts certificates that would be overwritten, or whose
 * private keys would be dropped, and asks for confirmation, returning early on refusal. The move
 * itself runs inside TryOperation, then the moved count is output, with a warning when it is zero.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using System.Linq;
using System.Security.Cryptography;


namespace BriviNex.CommandLine.Commands.PkiStoreGroup
{
    /// <summary>
    /// Represents a command that moves certificates from one PKI store to another.
    /// </summary>
    internal class MoveCertificatesCommand : ActionCommand
    {
        /// <summary>
        /// Each string argument field has one callback that resets it to an empty string and one
        /// that stores the supplied value, so these fields are never null when read.
        /// </summary>
        private string _destinationStoreName = "";
        private bool _overwrite;
        private string _password = "";
        private string _sourceStoreName = "";
        private string _thumbprintPattern = "";
        private bool _withPrivateKeys;
        private bool _yes;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MoveCertificatesCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null, -1)
        {
            application.Description = "Move certificates from one PKI store to another";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand(
                "moveCertificates|mc",
                app =>
                {
                    new MoveCertificatesCommand(app, parentCommand);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. The method implements the body of command execution. Commands are heavily based on their base
        /// classes, overriding one or more members of a chain of base classes. This method is one of these overridable
        /// members.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            // The parent must be a TargetObjectCommand<IPkiStoreGroup>, as PkiStoreGroupCommand
            // is; with any other parent this cast throws.
            MoveCertificates(((TargetObjectCommand<IPkiStoreGroup>) ParentCommand).Target, _sourceStoreName,
                _destinationStoreName, _thumbprintPattern, _password, _overwrite, _withPrivateKeys);
            return true;
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // The arguments are registered in the order source, destination, thumbprint pattern,
            // and they are read positionally in that order.
            AddArgument("sourceStoreName", "Name of the store where the certificates reside",
                (application, argument) =>
                {
                    _sourceStoreName = "";
                },
                (application, argument) =>
                {
                    _sourceStoreName = argument.ValueNotNull();
                });
            AddArgument("destinationStoreName", "Name of the store where the certificates will be moved to",
                (application, argument) =>
                {
                    _destinationStoreName = "";
                },
                (application, argument) =>
                {
                    _destinationStoreName = argument.ValueNotNull();
                });
            AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate(s) to be moved",
                (application, argument) =>
                {
                    _thumbprintPattern = "";
                },
                (application, argument) =>
                {
                    _thumbprintPattern = argument.ValueNotNull();
                });
            // This flag decides whether the overwrite confirmation check runs, and it is also
            // passed on to the move itself.
            AddOption("--overwrite|-o", "Allow certificates be overwritten in the destination store",
                CommandOptionType.NoValue,
                (_, option) => { _overwrite = option.HasValue(); });
            // The password is used only by MoveMatchingCertificates; the confirmation checks read
            // the stores without it.
            AddOption("--password|-p <string>", "The password required to access the certificate data",
                (_, option) =>
                {
                    _password = option.ValueNotNull();
                });
            AddOption("--withPrivateKeys|-wpk", "Move the certificates together with their private keys",
                CommandOptionType.NoValue,
                (_, option) => { _withPrivateKeys = option.HasValue(); });
            AddOption("--yes|-y", "Suppress prompting for confirmation", CommandOptionType.NoValue,
                (_, option) => { _yes = option.HasValue(); });
            AddParameter("sourceStoreName", "<string>");
            AddParameter("thumbprintPattern", "<string>");
        }

        /// <summary>
        /// <c>Value</c> implementation. Moves all certificates with matching thumbprints from one store to another.
        /// </summary>
        private void MoveCertificates(IPkiStoreGroup pkiStoreGroup, string sourceStoreName,
            string destinationStoreName, string thumbprintPattern, string password, bool overwrite,
            bool withPrivateKeys)
        {
            // Both confirmation checks sit under this test, so with --yes the move starts without
            // any prompt. The flag is read from the field rather than passed in as a parameter.
            if (!_yes)
            {
                // FindStore can return null, which the code checks. If the source store is not
                // found, both prompts are skipped and the outcome is left to
                // MoveMatchingCertificates.
                var sourcePkiStore = pkiStoreGroup.FindStore(sourceStoreName);
                if (overwrite)
                {
                    var destinationPkiStore = pkiStoreGroup.FindStore(destinationStoreName);
                    if (sourcePkiStore != null && destinationPkiStore != null)
                    {
                        // Empty or missing thumbprints are filtered out, so a destination
                        // certificate whose thumbprint cannot be read never counts as a match.
                        // Example: the source matches A and B, and the destination holds B and C,
                        // so overwriteCount is 1.
                        var sourceThumbprintList = sourcePkiStore.SafeFindMatchingCertificates(thumbprintPattern)
                            .Select(certificate => certificate.SafeGetThumbprint())
                            .Where(s => !string.IsNullOrEmpty(s))
                            .ToList();
                        int overwriteCount = destinationPkiStore.Certificates.Count(certificate =>
                            sourceThumbprintList.Contains(certificate.SafeGetThumbprint()));
                        if (overwriteCount > 0)
                        {
                            // The code blocks on the prompt's Result. A "no" answer informs the
                            // user and returns before anything is moved.
                            if (!GenericInteraction.AskYesNo(ServiceProvider, "",
                                $"During the copy, {overwriteCount} certificate(s) will be overwritten in the destination PKI store. Are you sure?",
                                "BriviNex.{414B81EA}")
                                .Result)
                            {
                                GenericInteraction.Information(ServiceProvider,
                                    "Operation cancelled by the user.");
                                return;
                            }
                        }
                    }
                }

                // Without --withPrivateKeys, it counts the matching source certificates that have
                // a private key. For example, if 3 certificates match and 2 of them have keys, the
                // prompt mentions 2.
                if (!withPrivateKeys)
                {
                    if (sourcePkiStore != null)
                    {
                        int dropCount = sourcePkiStore.SafeMatchingCertificateCount(thumbprintPattern,
                            certificate => certificate.SafeGetHasPrivateKey());
                        if (dropCount > 0)
                        {
                            if (!GenericInteraction.AskYesNo(ServiceProvider, "",
                                $"During the move, {dropCount} PKI certificate private key(s) will be dropped. Are you sure?",
                                "BriviNex.{EDFF743C}")
                                .Result)
                            {
                                GenericInteraction.Information(ServiceProvider,
                                    "Operation cancelled by the user.");
                                return;
                            }
                        }
                    }
                }
            }

            // countMoved is assigned only inside the lambda, so it stays 0 unless
            // MoveMatchingCertificates returns a value.
            int countMoved = 0;
            TryOperation("Moving PKI certificates...",
                () =>
                {
                    try
                    {
                        countMoved = pkiStoreGroup.MoveMatchingCertificates(sourceStoreName, destinationStoreName,
                            thumbprintPattern, overwrite, withPrivateKeys, password);
                    }
                    catch (CryptographicException exception)
                    {
                        // Cryptographic failures from the store group are rethrown as
                        // OperationException, the same wrapping used by the sibling store
                        // commands.
                        throw new OperationException(exception);
                    }
                });
            OutputValue(countMoved, "Number of certificates moved");
            // A zero count adds a warning next to the output value, so an empty match is visible
            // even though the command still returns true.
            if (countMoved == 0)
            {
                GenericInteraction.Warning(ServiceProvider, "No certificates were moved.");
            }
        }
    }
}
