using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc
{

#region Contracts

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

#region Summary

/// <summary>
/// Holds global constants as well as provides global methods related to the EasyOPC product.
/// </summary>
/// <seealso cref="EasyOpcCapabilities" />

#endregion
internal static partial class Easy
{
    #region EasyOPC Version Constants

    /// <summary>
    /// Company name (value: "BriviNex").
    /// </summary>

    public const string EASYOPC_COMPANY_NAME = "BriviNex";

    /// <summary>
    /// Licensing component name.
    /// </summary>

    public const string EASYOPC_LICENSING_COMPONENT_NAME = "QuickOPC";

    /// <summary>
    /// Version number constant.
    /// </summary>

    public const uint EASYOPC_VERSION_NUMBER = 550;

    /// <summary>
    /// Trial licensing.
    /// </summary>

    public const int EASYOPC_TRIAL_VALIDITY = 210;

    /// <summary>
    /// Default serial number.
    /// </summary>

    public const uint EASYOPC_DEFAULT_SERIAL_NUMBER = 1111111120;

    /// <summary>
    /// Length of encoded run-time limit in Milliseconds.
    /// </summary>

    public const uint EASYOPC_DEMO_RUN_TIME_LIMIT = 30*60*1000;

    /// <summary>
    /// Secret base.
    /// </summary>

    public const string EASYOPC_SECRET_BASE = "SECRET_BASE_PLACEHOLDER";

    #endregion
    #region Release date constants

    /// <summary>
    /// Release year number
    /// </summary>

    public const int EASY_RELEASE_DATE_YEAR = 2017;

    /// <summary>
    /// Release month number
    /// </summary>

    public const int EASY_RELEASE_DATE_MONTH = 8;

    /// <summary>
    /// Release day number
    /// </summary>

    public const int EASY_RELEASE_DATE_DAY = 2;

    #endregion
    #region Product options constants

    /// <summary>
    /// Excel option name.
    /// </summary>

    public const string PRODUCT_OPTION_EXCEL = "ExcelOption";

    #endregion
    #region CreateLicensing method

    /// <summary>
    /// Same as the two-argument overload with an empty option name. Callers that need no specific
    /// license option use this one.
    /// </summary>
    [NotNull]
    public static CommonLicensing CreateLicensing([NotNull] IEnumerable<string> licenseIds)
    {
        ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
        ContractUtils.EnsuresNotNullResult<CommonLicensing>();

        // String.Empty is passed rather than null because the other overload requires a non-null
        // option name.
        return CreateLicensing(licenseIds, String.Empty);
    }

    [NotNull]
    public static CommonLicensing CreateLicensing([NotNull] IEnumerable<string> licenseIds, [NotNull] string optionName)
    {
        ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
        ContractUtils.RequiresNotNull(optionName, "optionName");
        ContractUtils.EnsuresNotNullResult<CommonLicensing>();

        // Null and empty IDs are dropped. For example, { "Multipurpose", "", null } becomes {
        // "Multipurpose" }. Where is lazy, so the filter runs only when EasyOpcLicensing
        // enumerates the IDs. If the caller changes its source collection before then, the
        // licensing sees the change.
        return new EasyOpcLicensing(licenseIds.Where(s => !String.IsNullOrEmpty(s)), optionName);
    }

    #endregion
}
}
