/*
 * Converts an SDK ServiceResult into a UAServiceResult, converting the status code, symbolic id,
 * localized text, additional info and the whole chain of inner results.
 */
using Opc.Ua;
using System.Runtime.InteropServices;
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

/// <summary>
/// Utilities for converting between UA SDK and Host format of ServiceResult.
/// </summary>
[ComVisible(false)]
public static class UAServiceResultUtilities
{
    /// <summary>
    /// Converts UA SDK ServiceResult to UAServiceResult.
    /// </summary>
    [CLSCompliant(false)]
    [NotNull]
    public static UAServiceResult FromSdkServiceResult([NotNull] ServiceResult sdkServiceResult)
    {
        Always.RequiresNotNull(sdkServiceResult, nameof(sdkServiceResult));
        UAStatusCode statusCode = UAStatusCodeUtilities.FromSdkStatusCode(sdkServiceResult.Code);
        // Both the namespace URI and the symbolic id are needed; if either is null, the qualified
        // name is default-constructed.
        UAQualifiedName symbolicId = sdkServiceResult.NamespaceUri == null || sdkServiceResult.SymbolicId == null
            ? new UAQualifiedName()
            : new UAQualifiedName(sdkServiceResult.NamespaceUri, sdkServiceResult.SymbolicId);
        UALocalizedText localizedText = sdkServiceResult.LocalizedText == null
            ? null
            : UALocalizedTextUtilities.FromSdkLocalizedText(sdkServiceResult.LocalizedText);
        // Null additional info becomes an empty string.
        string info = sdkServiceResult.AdditionalInfo ?? String.Empty;
        // Inner results convert recursively, which keeps the nesting depth.
        UAServiceResult innerResult = sdkServiceResult.InnerResult == null
            ? null
            : FromSdkServiceResult(sdkServiceResult.InnerResult);

        // Text equal to the code-bits symbol is replaced with the status code's description.
        if (localizedText?.Text == statusCode.CodeBitsSymbol)
            localizedText.Text = statusCode.Description;

        return new UAServiceResult(statusCode, symbolicId, localizedText, info, innerResult);
    }
}

}
