/*
 * Registers a "certificate|c" subcommand under a PKI store command that picks one certificate by a
 * thumbprint pattern and passes its info on to a chained PkiCertificateCommand. Reset declares the
 * pattern argument. BeforeRun resolves the certificate from the parent PkiStoreCommand's store
 * into _pkiCertificateInfo. The chained command created in Initialize reads that field through a
 * lambda, so it sees whatever BeforeRun stored.
 */
using System.Security.Cryptography;
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.CommandLine.Commands.PkiCertificate;

namespace BriviNex.CommandLine.Commands.PkiStore
{

// ReSharper disable once InconsistentNaming

    internal class CertificateCommand : CommandBase
    {
        /// <summary>
        /// Assigned only in BeforeRun; the null-forgiving start value means a read before BeforeRun
        /// yields null.
        /// </summary>
        private PkiCertificateInfo _pkiCertificateInfo = null!;
        private string _thumbprintPattern = "";


        public CertificateCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Work with single PKI certificate";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("certificate|c", app => new CertificateCommand(app, parentCommand));
        }


        protected override void BeforeRun()
        {
            base.BeforeRun();

            // The cast requires the parent command to be a PkiStoreCommand.
            IPkiStore pkiStore = ((PkiStoreCommand)ParentCommand).Target.Store;
            try
            {
                // The pattern has to resolve to a single certificate in the store. Only
                // CryptographicException is converted below; other exceptions, including an
                // InvalidCastException from the cast to PkiCertificateInfo, pass through
                // unchanged.
                _pkiCertificateInfo = (PkiCertificateInfo)pkiStore.GetCertificateInfo(pkiStore.GetSingleCertificate(_thumbprintPattern));
            }
            catch (CryptographicException exception)
            {
                throw new OperationException(exception); // Convert the exception
            }
        }


        protected override void Initialize()
        {
            base.Initialize();

            // The lambda reads _pkiCertificateInfo each time it is invoked, not once here, so it
            // picks up the value BeforeRun sets later.
            ChainedCommand = new PkiCertificateCommand(Application, _ => _pkiCertificateInfo, this, 1);
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Of the two callbacks, one resets the pattern to empty and the other stores the
            // supplied argument value.
            AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate",
                (_, argument) => _thumbprintPattern = "",
                (_, argument) => _thumbprintPattern = argument.ValueNotNull());
        }
    }

}
