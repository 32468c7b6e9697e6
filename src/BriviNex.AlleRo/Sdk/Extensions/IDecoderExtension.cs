/*
 * Provides lenient reads for NodeId, QualifiedName and Variant fields. Each method first performs
 * the decoder's normal read and returns that result unchanged for non-JSON encodings. Only when
 * JSON decoding yields a null value does it try another reading of the same field. It keeps the
 * original result if that fallback fails or yields nothing.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class IDecoderExtension
    {
        #region Public extension methods

        [NotNull]
        public static NodeId ReadRelaxedNodeId([NotNull] this IDecoder decoder, [CanBeNull] string fieldName)
        {
            var nodeId = decoder.ReadNodeId(fieldName);
            if (decoder.EncodingType == EncodingType.Json)
            {
                if (nodeId.IsNullNodeId)
                {
                    string serialized = null;
                    try
                    {
                        // Handles a NodeId written as a plain JSON string such as "ns=2;s=Pump".
                        // Errors from reading the string are swallowed, but a non-empty string
                        // that NodeId.Parse rejects still throws.
                        serialized = decoder.ReadString(fieldName);
                    }
                    catch (Exception exception)
                    {
                    }
                    if (!string.IsNullOrEmpty(serialized))
                        nodeId = NodeId.Parse(serialized);
                }
            }
            return nodeId;
        }

        [NotNull]
        public static QualifiedName ReadRelaxedQualifiedName([NotNull] this IDecoder decoder, [CanBeNull] string fieldName)
        {
            var qualifiedName = decoder.ReadQualifiedName(fieldName);
            if (decoder.EncodingType == EncodingType.Json)
            {
                if (QualifiedName.IsNull(qualifiedName))
                {
                    string serialized = null;
                    try
                    {
                        // Same fallback for a QualifiedName written as a string such as "2:Name",
                        // parsed with QualifiedName.Parse.
                        serialized = decoder.ReadString(fieldName);
                    }
                    catch (Exception exception)
                    {
                    }
                    if (!string.IsNullOrEmpty(serialized))
                        qualifiedName = QualifiedName.Parse(serialized);
                }
            }
            return qualifiedName;
        }

        public static Variant ReadRelaxedVariant([NotNull] this IDecoder decoder, [CanBeNull] string fieldName, bool isArrayElement)
        {
            var variant = decoder.ReadVariant(fieldName);
            if (decoder.EncodingType == EncodingType.Json)
            {
                if (variant.Value == null)
                {
                    // The fallback needs the IJsonDecoder3 interface; any other JSON decoder
                    // returns the null variant as read.
                    var jsonDecoder3 = decoder as IJsonDecoder3;
                    if (jsonDecoder3 != null)
                    {
                        try
                        {
                            // The allowed list holds every BuiltInType from Null up to, but not
                            // including, Enumeration. Any exception from the auto-recognizing read
                            // leaves the original variant in place.
                            var onlyBuiltInTypesAllowed = new List<BuiltInType>();
                            for (var builtInType = BuiltInType.Null; builtInType < BuiltInType.Enumeration; builtInType++)
                                onlyBuiltInTypesAllowed.Add(builtInType);
                            variant = jsonDecoder3.ReadLossyVariantAutoRecognize(fieldName, isArrayElement, true, JsonEncodingType.NonReversible, true, true, true, onlyBuiltInTypesAllowed, true);
                        }
                        catch (Exception exception)
                        {
                        }
                    }
                }
            }
            return variant;
        }

        #endregion
    }
#pragma warning restore 1591
}
