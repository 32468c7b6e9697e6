using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

#region Enumeration UADiagnosticsMasks
/// <summary>
/// The types of vendor-specific diagnostics to be returned by the server in the responses.
/// </summary>
/// <seealso cref="IUAClientSessionSetup.RequestedDiagnosticsMask"/>
[Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
[BaseLib.Annotations.Designable]
[DisplayName2("OPC-UA Diagnostics Masks")]
[ComVisible(true)]
[Guid("21BA6CDC-3D7E-40EB-B7DD-C5518A2EFA3A")]
[Flags]
[Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
public enum UADiagnosticsMasks
{
    #region Enumerators
    /// <summary>
    /// No diagnostics.
    /// </summary>
    [Description("No diagnostics.")]
    None = 0,

    #region Service Diagnostics

    /// <summary>
    /// Service diagnostics: Symbolic identifier.
    /// </summary>
    [Description("Service diagnostics: Symbolic identifier.")]
    ServiceSymbolicId = 0x01,

    /// <summary>
    /// Service diagnostics: Localized text.
    /// </summary>
    [Description("Service diagnostics: Localized text.")]
    ServiceLocalizedText = 0x02,

    /// <summary>
    /// Service diagnostics: Additional information.
    /// </summary>
    [Description("Service diagnostics: Additional information.")]
    ServiceAdditionalInfo = 0x04,

    /// <summary>
    /// Service diagnostics: Inner status code.
    /// </summary>
    [Description("Service diagnostics: Inner status code.")]
    ServiceInnerStatusCode = 0x08,

    /// <summary>
    /// Service diagnostics: Inner diagnostics.
    /// </summary>
    [Description("Service diagnostics: Inner diagnostics.")]
    ServiceInnerDiagnostics = 0x10,
    #endregion

    #region Operation Level Diagnostics

    /// <summary>
    /// Operation diagnostics: Symbolic identifier.
    /// </summary>
    [Description("Operation diagnostics: Symbolic identifier.")]
    OperationSymbolicId = 0x20,

    /// <summary>
    /// Operation diagnostics: Localized text.
    /// </summary>
    [Description("Operation diagnostics: Localized text.")]
    OperationLocalizedText = 0x40,

    /// <summary>
    /// Operation diagnostics: Additional information.
    /// </summary>
    [Description("Operation diagnostics: Additional information.")]
    OperationAdditionalInfo = 0x80,

    /// <summary>
    /// Operation diagnostics: Inner status code.
    /// </summary>
    [Description("Operation diagnostics: Inner status code.")]
    OperationInnerStatusCode = 0x100,

    /// <summary>
    /// Operation diagnostics: Inner diagnostics.
    /// </summary>
    [Description("Operation diagnostics: Inner diagnostics.")]
    OperationInnerDiagnostics = 0x200,
    #endregion

    #endregion

    #region Composite enumerator values

    #region Service Diagnostics

    /// <summary>
    /// Service diagnostics: Symbolic identifier and localized text.
    /// </summary>
    [Description("Service diagnostics: Symbolic identifier and localized text.")]
    ServiceSymbolicIdAndText = ServiceSymbolicId | ServiceLocalizedText,

    /// <summary>
    /// Service diagnostics: No inner status.
    /// </summary>
    [Description("Service diagnostics: No inner status.")]
    ServiceNoInnerStatus = ServiceSymbolicId | ServiceLocalizedText | ServiceAdditionalInfo | ServiceInnerStatusCode,

    /// <summary>
    /// Service diagnostics: All.
    /// </summary>
    [Description("Service diagnostics: All.")]
    ServiceAll = ServiceSymbolicId | ServiceLocalizedText | ServiceAdditionalInfo |
                 ServiceInnerStatusCode | ServiceInnerDiagnostics,

    /// <summary>
    /// Symbolic identifier.
    /// </summary>
    [Description("Symbolic identifier.")]
    SymbolicId = ServiceSymbolicId | OperationSymbolicId,

    /// <summary>
    /// Localized text.
    /// </summary>
    [Description("Localized text.")]
    LocalizedText = ServiceLocalizedText | OperationLocalizedText,
    #endregion

    #region Operation Level Diagnostics

    /// <summary>
    /// Operation diagnostics: Symbolic identifier and localized text.
    /// </summary>
    [Description("Operation diagnostics: Symbolic identifier and localized text.")]
    OperationSymbolicIdAndText = OperationSymbolicId | OperationLocalizedText,

    /// <summary>
    /// Symbolic identifier and localized text.
    /// </summary>
    [Description("Symbolic identifier and localized text.")]
    SymbolicIdAndText = SymbolicId | LocalizedText,

    /// <summary>
    /// Additional information.
    /// </summary>
    [Description("Additional information.")]
    AdditionalInfo = ServiceAdditionalInfo | OperationAdditionalInfo,

    /// <summary>
    /// Operation diagnostics: No inner status.
    /// </summary>
    [Description("Operation diagnostics: No inner status.")]
    OperationNoInnerStatus = OperationSymbolicId | OperationLocalizedText | OperationAdditionalInfo,

    /// <summary>
    /// Inner status code.
    /// </summary>
    [Description("Inner status code.")]
    InnerStatusCode = ServiceInnerStatusCode | OperationInnerStatusCode,

    /// <summary>
    /// Inner diagnostics.
    /// </summary>
    [Description("Inner diagnostics.")]
    InnerDiagnostics = ServiceInnerDiagnostics | OperationInnerDiagnostics,

    /// <summary>
    /// Operation diagnostics: All.
    /// </summary>
    [Description("Operation diagnostics: All.")]
    OperationAll = OperationSymbolicId | OperationLocalizedText | OperationAdditionalInfo |
                   OperationInnerStatusCode | OperationInnerDiagnostics,

    /// <summary>
    /// All.
    /// </summary>
    [Description("All.")]
    All = ServiceAll | OperationAll,
    #endregion

    #endregion
}
#endregion
