/*
 * Holds the fixed licensing values and the option-name catalogue used by the license providers and
 * EasyOpcLicensing. Both license provider classes call Easy.CreateLicensing, one overload taking
 * license IDs alone and one adding an option name, each declaring its arguments as required
 * non-null. EasyOpcCapabilities carries only string constants, and its private constructor leaves
 * the static Current field as the way to reach it.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;
#pragma warning disable 1591

namespace BriviNex.EasyOpc
{
    internal static partial class Easy
    {
        /// <summary>
        /// These three are written unchanged into the IssuerName, SerialNumber and RunTimeLimit
        /// fields of the trial license that EasyOpcLicensing.MakeTrialLicense builds.
        /// </summary>
        public const string EASYOPC_COMPANY_NAME = "BriviNex";
        public const uint EASYOPC_DEFAULT_SERIAL_NUMBER = 1111111120u;
        public const uint EASYOPC_DEMO_RUN_TIME_LIMIT = 1800000u;
        public const string EASYOPC_LICENSING_COMPONENT_NAME = "QuickOPC";
        /// <summary>
        /// Holds the same string that the EasyOpcLicensing constructor passes as the first argument
        /// to CommonLicensing.
        /// </summary>
        public const string EASYOPC_SECRET_BASE = "SECRET_BASE_PLACEHOLDER";
        public const int EASYOPC_TRIAL_VALIDITY = 210;
        /// <summary>
        /// Written into VersionNumberCovered of the trial license; the EasyOpcLicensing constructor
        /// passes the same number, as a long, to its base.
        /// </summary>
        public const uint EASYOPC_VERSION_NUMBER = 550u;
        public const int EASY_RELEASE_DATE_YEAR = 2017;
        public const int EASY_RELEASE_DATE_MONTH = 8;
        public const int EASY_RELEASE_DATE_DAY = 2;
        /// <summary>
        /// Same value as the second license ID that EasyOpcLicenseProviderWithExcelOption passes to
        /// CreateLicensing.
        /// </summary>
        public const string PRODUCT_OPTION_EXCEL = "ExcelOption";

        [NotNull]
        public static CommonLicensing CreateLicensing([NotNull] IEnumerable<string> licenseIds)
        {
            #region Contracts
            // ReSharper disable once UseNameofExpressionForPartOfTheString
            ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
            ContractUtils.EnsuresNotNullResult<CommonLicensing>();
            #endregion

            return null;
        }

        [NotNull]
        public static CommonLicensing CreateLicensing([NotNull] IEnumerable<string> licenseIds,
            [NotNull] string optionName)
        {
            ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
            ContractUtils.RequiresNotNull(optionName, "optionName");
            ContractUtils.EnsuresNotNullResult<CommonLicensing>();

            return null;
        }
    }

    #region C# Specifics

    [InheritTesters(false)]
    internal class EasyOpcCapabilities : LicenseCapabilities
    {
        /// <summary>
        /// StreamInsightLicenseOption goes into the trial license's OptionRestrictions with a plus
        /// prefix, and the BrowsingDialogs, EasyAEClient, EasyDAClient and EasyUAClient names
        /// select the special path in EasyOpcLicensing.ValidateOptionName.
        /// </summary>
        public const string BrowsingControlsLicenseOption = "BrowsingControls";
        public const string BrowsingDialogsLicenseOption = "BrowsingDialogs";
        public const string Connectivity2LicenseOption = "Connectivity2";
        public const string ConnectivityExplorerLicenseOption = "ConnectivityExplorer";
        public const string ComInterfaceLicenseOption = "ComInterface";
        public const string EasyAEClientLicenseOption = "EasyAEClient";
        public const string EasyDAClientLicenseOption = "EasyDAClient";
        public const string EasyUAClientLicenseOption = "EasyUAClient";
        public const string LiveBindingLicenseOption = "LiveBinding";
        public const string LiveMappingLicenseOption = "LiveMapping";
        public const string OpcComLicenseOption = "OpcCom";
        public const string OpcUnknownLicenseOption = "OpcUnknown";
        public const string OpcXmlLicenseOption = "OpcXml";
        public const string ReactiveLicenseOption = "Reactive";
        public const string RtdServerLicenseOption = "RtdServer";
        public const string StreamInsightLicenseOption = "StreamInsight";

        private EasyOpcCapabilities()
        {
        }

        /// <summary>
        /// Static readonly, so it is assigned once during type initialisation and cannot be
        /// replaced afterwards.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly EasyOpcCapabilities Current = new EasyOpcCapabilities();
    }
    #endregion
}
