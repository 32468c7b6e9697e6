using System;
using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.UA.Engine
{
/// <summary>
/// The types of vendor-specific diagnostics to be returned by the server in the responses.
/// </summary>
[Flags]
[System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
[System.Runtime.InteropServices.Guid("21BA6CDC-3D7E-40EB-B7DD-C5518A2EFA3A")]
[BriviNex.BaseLib.Annotations.Designable]
public enum UADiagnosticsMasks : int
{
    /// <summary>
    /// No diagnostics.
    /// </summary>
    [System.ComponentModel.Description("No diagnostics.")] None = 0,

    /// <summary>
    /// Service diagnostics: Symbolic identifier.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Symbolic identifier.")] ServiceSymbolicId = 1,

    /// <summary>
    /// Service diagnostics: Localized text.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Localized text.")] ServiceLocalizedText = 2,

    /// <summary>
    /// Service diagnostics: Additional information.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Additional information.")] ServiceAdditionalInfo = 4,

    /// <summary>
    /// Service diagnostics: Inner status code.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Inner status code.")] ServiceInnerStatusCode = 8,

    /// <summary>
    /// Service diagnostics: Inner diagnostics.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Inner diagnostics.")] ServiceInnerDiagnostics = 0x10,

    /// <summary>
    /// Operation diagnostics: Symbolic identifier.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Symbolic identifier.")] OperationSymbolicId = 0x20,

    /// <summary>
    /// Operation diagnostics: Localized text.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Localized text.")] OperationLocalizedText = 0x40,

    /// <summary>
    /// Operation diagnostics: Additional information.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Additional information.")] OperationAdditionalInfo = 0x80,

    /// <summary>
    /// Operation diagnostics: Inner status code.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Inner status code.")] OperationInnerStatusCode = 0x100,

    /// <summary>
    /// Operation diagnostics: Inner diagnostics.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Inner diagnostics.")] OperationInnerDiagnostics = 0x200,

    /// <summary>
    /// Service diagnostics: Symbolic identifier and localized text.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: Symbolic identifier and localized text.")] ServiceSymbolicIdAndText = 3,

    /// <summary>
    /// Service diagnostics: No inner status.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: No inner status.")] ServiceNoInnerStatus = 15,

    /// <summary>
    /// Service diagnostics: All.
    /// </summary>
    [System.ComponentModel.Description("Service diagnostics: All.")] ServiceAll = 31,

    /// <summary>
    /// Symbolic identifier.
    /// </summary>
    [System.ComponentModel.Description("Symbolic identifier.")] SymbolicId = 33,

    /// <summary>
    /// Localized text.
    /// </summary>
    [System.ComponentModel.Description("Localized text.")] LocalizedText = 66,

    /// <summary>
    /// Operation diagnostics: Symbolic identifier and localized text.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: Symbolic identifier and localized text.")] OperationSymbolicIdAndText = 96,

    /// <summary>
    /// Symbolic identifier and localized text.
    /// </summary>
    [System.ComponentModel.Description("Symbolic identifier and localized text.")] SymbolicIdAndText = 99,

    /// <summary>
    /// Additional information.
    /// </summary>
    [System.ComponentModel.Description("Additional information.")] AdditionalInfo = 132,

    /// <summary>
    /// Operation diagnostics: No inner status.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: No inner status.")] OperationNoInnerStatus = 224,

    /// <summary>
    /// Inner status code.
    /// </summary>
    [System.ComponentModel.Description("Inner status code.")] InnerStatusCode = 264,

    /// <summary>
    /// Inner diagnostics.
    /// </summary>
    [System.ComponentModel.Description("Inner diagnostics.")] InnerDiagnostics = 528,

    /// <summary>
    /// Operation diagnostics: All.
    /// </summary>
    [System.ComponentModel.Description("Operation diagnostics: All.")] OperationAll = 992,

    /// <summary>
    /// All.
    /// </summary>
    [System.ComponentModel.Description("All.")] All = 1023
}
} // generated namespace
