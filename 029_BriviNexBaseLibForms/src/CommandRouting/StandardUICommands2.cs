using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Contains definitions of additional standard UI commands.
    /// </summary>
    [ComVisible(false)]
    public static class StandardUICommands2
    {
        /// <summary>
        /// Command identifier for Add Row (Edit / Add Row or Insert Row)
        /// </summary>
        public const string AddRow = "AddRow";

        /// <summary>
        /// Command identifier for Add Multiple Rows (Edit / Bulk Add)
        /// </summary>
        public const string BulkAdd = "BulkAdd";

        /// <summary>
        /// Command identifier for Configure Connectivity (Edit / Configure Connectivity)
        /// </summary>
        public const string ConfigureConnectivity = "ConfigureConnectivity";

        /// <summary>
        /// Command identifier for Customize Columns (Edit / Customize Columns)
        /// </summary>
        public const string CustomizeColumns = "CustomizeColumns";

        /// <summary>
        /// Command identifier for Delete (Edit / Clear)
        /// </summary>
        public const string EditDelete = "EditDelete";

        /// <summary>
        /// Command identifier for Select None (Edit / Select None)
        /// </summary>
        public const string EditSelectNone = "EditSelectNone";

        /// <summary>
        /// Command identifier for Show Event Records (Edit / Event Records)
        /// </summary>
        public const string EventRecords = "EventRecords";

        /// <summary>
        /// Command identifier for Insert File (File / Insert From)
        /// </summary>
        public const string FileInsertFrom = "FileInsertFrom";

        /// <summary>
        /// Command identifier for Help Contents (Help / Contents)
        /// </summary>
        public const string HelpContents = "HelpContents";

        /// <summary>
        /// Command identifier for License Status (Help / License Status)
        /// </summary>
        public const string LicenseStatus = "LicenseStatus";

        /// <summary>
        /// Command identifier for the Online toggle (Tools / Online)
        /// </summary>
        public const string Online = "Online";

        /// <summary>
        /// Command identifier for Set 30% opacity (View / Opacity / 30%).
        /// </summary>
        public const string Opacity30Percent = "Opacity30Percent";

        /// <summary>
        /// Command identifier for Set 60% opacity (View / Opacity / 60%).
        /// </summary>
        public const string Opacity60Percent = "Opacity60Percent";

        /// <summary>
        /// Command identifier for Set 100% opacity (View / Opacity / 100%).
        /// </summary>
        public const string Opacity100Percent = "Opacity100Percent";

        /// <summary>
        /// Command identifier for Application Options (Tools / Options)
        /// </summary>
        public const string Options = "Options";

        /// <summary>
        /// Command identifier for Query to exit (File / Exit)
        /// </summary>
        public const string QueryExit = "QueryExit";

        /// <summary>
        /// Command identifier for Read the value of the target object (Tools / Read)
        /// </summary>
        public const string Read = "Read";

        /// <summary>
        /// Command identifier for Release Resources (Tools / Release)
        /// </summary>
        public const string Release = "Release";

        /// <summary>
        /// Command identifier for Release All Resources (Tools / Release All)
        /// </summary>
        public const string ReleaseAll = "ReleaseAll";

        /// <summary>
        /// Command identifier for the System Diagnostics dialog (Help/ Diagnostics)
        /// </summary>
        public const string SystemInfo = "SystemInfo";

        /// <summary>
        /// Command identifier for Write to the target object (Tools / Write)
        /// </summary>
        public const string Write = "Write";
    }
}
