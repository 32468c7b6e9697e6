using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Utilities.Internal
{
/// <summary>
/// Contains various methods and properties, related to the OPC UA support.
/// </summary>
/// <include file="BriviNex.AlleRoCore.Doc.xml" path="/BriviNex/UAInternalUtilities/Description[@locale='en']/*"/>
[PublicAPI]
[ComVisible(false)]
public static class UAInternalUtilities2
{
    #region Public Methods

    /// <summary>
    /// Parses a string containing an OPC UA variant value to create a <c>Variant</c> object.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="ignoreCase">Flag determining whether to ignore character case.</param>
    /// <param name="abbreviations">Flag determining whether to support abbreviations in the <paramref name="input"/>.</param>
    /// <returns>
    /// The object of specified type.
    /// </returns>
    [MustUseReturnValue]
    [CanBeNull]
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")] // In LINQ expression
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(OverflowException))]
    public static Object ParseVariant([NotNull] string input, bool ignoreCase, bool abbreviations)
    {
        // The null check runs before parsing, so a null input raises ArgumentNullException rather
        // than failing inside the parser.
        Always.RequiresNotNull(input, nameof(input));

        // Only the parsed variant's inner value is returned, not the wrapper, which is why the
        // result is typed as Object and may be null. Format or overflow errors from parsing reach
        // the caller as declared on this method.
        return VariantUtilities.Parse(input, ignoreCase, abbreviations).Value;
    }

    #endregion
}
}
