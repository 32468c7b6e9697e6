/*
 * Turns the license data of the parent command's ILicenseInfoProvider target into a dictionary
 * that maps each field name to a ValueInfo of its value, then sets that dictionary as the
 * command's result. The VoidObject factory passed to the base supplies the argument object, and
 * this class registers no arguments of its own.
 */
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using System.Linq;

namespace BriviNex.CommandLine.Commands
{
    public class LicenseInfoQCommand : ArgumentsActionCommand<VoidObject>
    {
        public const string BasicUsageExample = "";

        public LicenseInfoQCommand(
            [NotNull] CommandLineApplication application, [NotNull] CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand, null,
                () => VoidObject.Instance)
        {
            application.Description = "Display license data fields and their values";
        }

        public static void AddToParent([NotNull] CommandBase parentCommand)
        {
            parentCommand.AddCommand("licenseInfo?|li?", (application) => new LicenseInfoQCommand(application, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            // The cast holds when the command is added by LicenseInfoProviderCommand.Reset, whose
            // command type is TargetObjectCommand<ILicenseInfoProvider>.
            this.LicenseInfoQuery(((TargetObjectCommand<ILicenseInfoProvider>)this.ParentCommand).Target);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            this.AddUsageExample(BasicUsageExample);
        }

        // --- private members ---

        private void LicenseInfoQuery(ILicenseInfoProvider licenseInfoProvider)
        {
            this.SetResultObject(licenseInfoProvider.LicenseInfo.ToDictionary(
                pair => pair.Key, pair => new ValueInfo(pair.Value)), null);
        }
    }
}
