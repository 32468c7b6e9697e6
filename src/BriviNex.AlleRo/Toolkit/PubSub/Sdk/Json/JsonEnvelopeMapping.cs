using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Json.Linq;
using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;

/// <summary>
/// Mapping of data represented using EasyUAClient envelope .NET types to JSON-encoded envelope messages.
/// Implements the <see cref="IEnvelopeMapping"/> interface.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[SuppressMessage("ReSharper", "EmptyConstructor")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class JsonEnvelopeMapping : IEnvelopeMapping
{
    /// <summary>
    /// Initializes a new instance of the <see cref="JsonEnvelopeMapping"/> class.
    /// </summary>
    public JsonEnvelopeMapping()
    {
    }

    #region Public event and properties

    /// <summary>
    /// Gets the service context providing availability operation and other context information required for encoding or decoding.
    /// </summary>
    [NotNull]
    protected ServiceMessageContext ServiceMessageContext { get; } = ServiceMessageContextUtilities.CreateDefaultBetter();

    #endregion

    /// <summary>
    /// Gets or sets the JsonMessageSpecificationLevel property that defines the envelope
    /// the <see cref="TryEncodeVariant"/> method will use to wrap the variants.
    /// </summary>
    public JsonMessageSpecificationLevel JsonMessageSpecificationLevel { get; set; } = JsonMessageSpecificationLevel.Version_1_04_2;

    public static JsonEncodingType DetermineEnvelopeEncodingType(JsonMessageSpecificationLevel jsonMessageSpecificationLevel)
    {
        // Levels at or above Version_1_04_2 use non-reversible envelope encoding, and lower
        // levels use verbose encoding. This relies on the enum values being ordered by level.
        var x = jsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04_2
            ? JsonEncodingType.NonReversible
            : JsonEncodingType.Verbose;
        return x;

    }

    /// <summary>
    /// Encodes the specified <see cref="Variant"/> as an equivalent JSON data type.
    /// </summary>
    /// <param name="variant">The variant to encode (wrap).</param>
    /// <param name="encoded">When the method returns, contains the <see cref="Variant"/> encoded as an equivalent JSON data type.</param>
    /// <returns>
    /// Returns an <see cref="Exception"/> object if the method failed, or <c>null</c> if the operation succeeded.
    /// </returns>
    [CanBeNull]
    public Exception TryEncodeVariant(Variant variant, [CanBeNull] out string encoded)
    {
        switch (variant.Value)
        {
            // A string value is passed through as the encoded text without JSON quoting, so it is
            // never run through the variant encoder.
            case string s:
                encoded = s;
                return null;
            default:
                var encodingType = DetermineEnvelopeEncodingType(JsonMessageSpecificationLevel);
                // This is a separate threshold from the encoding type. Version_1_04 and everything above
                // it ask for reversible encoding, even when the encoding type is non-reversible.
                var useReversibleEncoding = JsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04;
                return JsonEncoder2Utilities.TryFormatVariant(ServiceMessageContext, encodingType, useReversibleEncoding, variant,
                    out encoded);
        }
    }

    /// <summary>
    /// Determines whether the specified values are the same.
    /// </summary>
    /// <param name="encoded1">The first value to compare.</param>
    /// <param name="encoded2">The second value to compare.</param>
    /// <param name="result">When the method returns, contains the value indicating whether the specified values are the same.</param>
    /// <returns>
    /// Returns an <see cref="Exception"/> object if the method failed, or <c>null</c> if the operation succeeded.
    /// </returns>
    [ContractAnnotation("encoded1: null => encoded2: null; encoded2: null => encoded1: null")]
    [CanBeNull]
    public Exception TryEquals([CanBeNull] string encoded1, [CanBeNull] string encoded2, out bool result)
    {
        // Both inputs must be non-null. The contract annotation only lets the analyzer know that
        // nulls come in pairs, and it does not relax this check.
        Always.RequiresNotNull(encoded1, nameof(encoded1));
        Always.RequiresNotNull(encoded2, nameof(encoded2));

        // Identical text is equal without any parsing. Otherwise both are parsed and compared as
        // JSON trees, so whitespace or key layout differences can still compare as equal.
        if (encoded1 == encoded2)
        {
            result = true;
            return null;
        }

        return JTokenUtilities.TryParseAndDeepEquals(encoded1, encoded2, out result);
    }
}
