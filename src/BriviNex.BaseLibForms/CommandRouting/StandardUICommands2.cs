/*
 * Adds more command identifiers to those in StandardUICommands. Each is a string constant whose
 * value spells its own field name. Because they are const, the compiler copies the text into every
 * assembly that uses them, so a changed value reaches those assemblies only after they are
 * rebuilt. The Edit and File names extend the same groups as in StandardUICommands but are
 * declared only here.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class StandardUICommands2
    {
        public const string ApplicationRestart = "ApplicationRestart";

        public const string AddRow = "AddRow";

        public const string BulkAdd = "BulkAdd";

        public const string ComManagement = "ComManagement";

        public const string ConfigureConnectivity = "ConfigureConnectivity";

        public const string CustomizeColumns = "CustomizeColumns";

        public const string EditDelete = "EditDelete";

        public const string EditSelectNone = "EditSelectNone";

        public const string EventRecords = "EventRecords";

        public const string FileInsertFrom = "FileInsertFrom";

        public const string FileNewProject = "FileNewProject";

        public const string HelpContents = "HelpContents";

        public const string LicenseStatus = "LicenseStatus";

        public const string Online = "Online";

        /// <summary>
        /// The three Opacity constants are separate identifiers for 30, 60 and 100 percent, not one
        /// command with a numeric argument.
        /// </summary>
        public const string Opacity30Percent = "Opacity30Percent";

        public const string Opacity60Percent = "Opacity60Percent";

        public const string Opacity100Percent = "Opacity100Percent";

        public const string Options = "Options";

        public const string QueryExit = "QueryExit";

        public const string Read = "Read";

        public const string Release = "Release";

        public const string ReleaseAll = "ReleaseAll";

        /// <summary>
        /// ResetWindow and ResetWindowLayout are distinct strings, so routing treats them as two
        /// separate commands.
        /// </summary>
        public const string ResetWindow = "ResetWindow";

        public const string ResetWindowLayout = "ResetWindowLayout";

        public const string SystemInfo = "SystemInfo";

        public const string ViewArguments = "ViewArguments";

        public const string Write = "Write";
    }
}
