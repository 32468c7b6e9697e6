using JetBrains.Annotations;

using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{

#region Summary

/// <summary>
/// Holds EasyOPC product-wide constants.
/// </summary>
/// <seealso cref="EasyOpcCapabilities" />
/// <category>Products</category>

#endregion
[InheritTesters(false)]
internal class EasyOpcCapabilities: LicenseCapabilities
{
    #region Private Constructor

    /// <summary>
    /// The private constructor leaves Current as the only instance. The option name strings below
    /// are matched exactly against license data. MakeTrialLicense writes "+" plus
    /// StreamInsightLicenseOption into OptionRestrictions. ValidateOptionName compares OptionName
    /// with BrowsingDialogs, EasyAEClient, EasyDAClient and EasyUAClient. Renaming a constant's
    /// value therefore changes which license options match. Existing licenses keep the old
    /// spelling, so changing a value can break them silently.
    /// </summary>
    private EasyOpcCapabilities()
    {
    }

    #endregion
    #region Constants

    ///<summary>
    /// Browsing controls &amp; dialogs license option name.
    ///</summary>

    public const string BrowsingControlsLicenseOption = "BrowsingControls";

    ///<summary>
    /// Browse dialogs license option name.
    ///</summary>

    public const string BrowsingDialogsLicenseOption = "BrowsingDialogs";

    ///<summary>
    /// Connectivity2 license option name.
    ///</summary>

    public const string Connectivity2LicenseOption = "Connectivity2";

    ///<summary>
    /// Connectivity Explorer license option name.
    ///</summary>

    public const string ConnectivityExplorerLicenseOption = "ConnectivityExplorer";

    ///<summary>
    /// COM interface license option name.
    ///</summary>

    public const string ComInterfaceLicenseOption = "ComInterface";

    ///<summary>
    /// EasyAEClient license option name.
    ///</summary>

    public const string EasyAEClientLicenseOption = "EasyAEClient";

    ///<summary>
    /// EasyDAClient license option name.
    ///</summary>

    public const string EasyDAClientLicenseOption = "EasyDAClient";

    ///<summary>
    /// EasyUAClient license option name.
    ///</summary>

    public const string EasyUAClientLicenseOption = "EasyUAClient";

    ///<summary>
    /// Live binding license option name.
    ///</summary>

    public const string LiveBindingLicenseOption = "LiveBinding";

    ///<summary>
    /// Live mapping license option name.
    ///</summary>

    public const string LiveMappingLicenseOption = "LiveMapping";

    ///<summary>
    /// OPC (Data Access) license option name.
    ///</summary>

    public const string OpcComLicenseOption = "OpcCom";

    ///<summary>
    /// OPC server enumerator interfaces license option name.
    ///</summary>

    public const string OpcUnknownLicenseOption = "OpcUnknown";

    ///<summary>
    /// OPC-XML license option name.
    ///</summary>

    public const string OpcXmlLicenseOption = "OpcXml";

    ///<summary>
    /// Reactive client license option name.
    ///</summary>

    public const string ReactiveLicenseOption = "Reactive";

    ///<summary>
    /// RTD server license option name.
    ///</summary>

    public const string RtdServerLicenseOption = "RtdServer";

    ///<summary>
    /// StreamInsight license option name.
    ///</summary>

    public const string StreamInsightLicenseOption = "StreamInsight";

    #endregion
    #region object state

    /// <summary>
    /// Singleton instance of this object.
    /// </summary>

    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    public static readonly EasyOpcCapabilities Current = new EasyOpcCapabilities();

    #endregion
}
}
