/*
 * Lists certificate infos from the store of the parent command's target, optionally narrowed by a
 * thumbprint pattern. Reset registers the optional pattern argument and a usage example.
 * ExecuteCommand reads the store from the parent, passes the current pattern to CertificatesQuery,
 * and reports success. CertificatesQuery chooses the unfiltered or the filtered store query and
 * hands the sequence to SetResultObject for display. The command's own value type is VoidObject,
 * so the certificate list travels only as the result object.
 */
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.CommandLine.Commands.PkiStore
{

// ReSharper disable once InconsistentNaming

    internal class CertificatesQCommand : ArgumentsActionCommand<VoidObject>
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// Null means no filter, so every certificate in the store is listed.
        /// </summary>
        private string? _thumbprintPattern;


        public CertificatesQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand, null, () => VoidObject.Instance)
        {
            application.Description = "Display the PKI certificates in the store";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("certificates?|c?", app => new CertificatesQCommand(app, parentCommand));
        }


        /// <summary>
        /// A parent that is not a TargetObjectCommand&lt;PkiStoreInfo&gt; makes the cast throw
        /// InvalidCastException before any query runs.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            // Assumes the parent targets a PkiStoreInfo.
            CertificatesQuery(((TargetObjectCommand<PkiStoreInfo>)ParentCommand).Target.Store, _thumbprintPattern);
            return true;
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback resets the pattern to null when the argument is absent, so a
            // later run without it lists the whole store again instead of reusing an older
            // pattern.
            AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate(s) to be displayed (optional)",
                (application, argument) => _thumbprintPattern = null,
                (application, argument) => _thumbprintPattern = argument.ValueNotNull());

            AddUsageExample(BasicUsageExample);
        }


        private void CertificatesQuery(IPkiStore pkiStore, string? thumbprintPattern)
        {
            // Without a pattern all certificate infos are returned; with one, only those the store
            // matches.
            var result = thumbprintPattern is null ?
                pkiStore.GetCertificateInfos() :
                pkiStore.GetCertificateInfos(thumbprintPattern);

            SetResultObject(result);
        }

    }
}
