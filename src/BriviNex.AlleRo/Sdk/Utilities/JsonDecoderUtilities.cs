/*
 * Classifies decoded JSON values against OPC UA built-in types, Variant, DataValue and data set
 * field layouts, under a given JsonEncodingType. The checks test for Dictionary<string, object>
 * objects, List<object> arrays, long, double, bool, string and DateTime values, and for a
 * JSON-null object recognized by its type name. Each Sign-returning check gives Negative when the
 * value cannot be that type, Positive when it matches, and Zero when the value leaves the question
 * open, as a JSON null or an empty array often does. IsDataSetField, IsAnyScalar, IsAnyArray and
 * IsScalar lead into composite checks that recurse through IsVariant, IsVariantBody, IsArray and
 * IsVector back into IsScalar. Those checks combine child results with SignUtilities.Min where
 * every part must hold and Max where either alternative may. The static field-name sets are shared
 * and only read; new sets are built whenever extra names are needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using Newtonsoft.Json;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utility methods for checking format of decoded JSON data.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public static class JsonDecoderUtilities
    {
        // NOTE: The optimized field names are currently not used in this class.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        internal static readonly HashSet<string> OptimizedExtensionObjectFieldNameSet = new HashSet<string>
        {
            "UaTypeId", "UaEncoding", "UaBody",
        };

        /// <summary>
        /// Keys a non-optimized DataValue object may carry; IsDataValue rejects any other key, and
        /// relaxed mode adds StatusCode from RelaxedAdditionalDataValueFieldNameSet.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> DataValueFieldNameSet = new HashSet<string>
        {
            "Value", "Status", "SourceTimestamp", "SourcePicoSeconds", "ServerTimestamp", "ServerPicoSeconds",
        };

        /// <summary>
        /// Every key a DiagnosticInfo object may have; IsDiagnosticInfo type-checks each one that
        /// is present and rejects any other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> DiagnosticInfoFieldNameSet = new HashSet<string>
        {
            "SymbolicId", "NamespaceUri", "Locale", "LocalizedText", "AdditionalInfo", "InnerStatusCode",
            "InnerDiagnosticInfo",
        };

        /// <summary>
        /// ExpandedNodeId keys for the Reversible and NonReversible object forms; of these, only Id
        /// is mandatory in IsExpandedNodeId.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> ExpandedNodeIdFieldNameSet = new HashSet<string>
        {
            "IdType", "Id", "Namespace", "ServerUri",
        };

        /// <summary>
        /// Keys allowed in a non-optimized ExtensionObject; in optimized encodings
        /// IsExtensionObject does not restrict keys and inspects only UaTypeId.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> ExtensionObjectFieldNameSet = new HashSet<string>
        {
            "TypeId", "Encoding", "Body",
        };

        /// <summary>
        /// LocalizedText keys for the object form used by every encoding except NonReversible; both
        /// are optional.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> LocalizedTextFieldNameSet = new HashSet<string>
        {
            "Locale", "Text",
        };

        /// <summary>
        /// NodeId keys: the ExpandedNodeId set without ServerUri.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> NodeIdFieldNameSet = new HashSet<string>
        {
            "IdType", "Id", "Namespace",
        };

        /// <summary>
        /// Optimized DataValue keys: the variant fields UaType, Value and Dimensions sit inline
        /// beside status and timestamps, so IsDataValue passes the whole object to IsVariant with
        /// this set as extra allowed names.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> OptimizedDataValueFieldNameSet = new HashSet<string>
        {
            "UaType", "Value", "Dimensions", "Status", "SourceTimestamp", "SourcePicoSeconds", "ServerTimestamp",
            "ServerPicoSeconds",
        };

        /// <summary>
        /// Optimized multi-dimensional array wrapper; IsArray and ShallowIsArray require both keys
        /// and allow no others.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> OptimizedArrayFieldNameSet = new HashSet<string>
        {
            "Array", "Dimensions",
        };

        /// <summary>
        /// Optimized variant keys, where UaType carries the type code and Value the body.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> OptimizedVariantFieldNameSet = new HashSet<string>
        {
            "UaType", "Value", "Dimensions",
        };

        /// <summary>
        /// QualifiedName keys; IsQualifiedName requires Name to be a string and Uri is optional.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> QualifiedNameFieldNameSet = new HashSet<string>
        {
            "Name", "Uri",
        };

        /// <summary>
        /// Extra DataValue key that relaxed mode accepts as an alternative to Status.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> RelaxedAdditionalDataValueFieldNameSet = new HashSet<string>
        {
            "StatusCode",
        };

        /// <summary>
        /// StatusCode object keys for Compact, Verbose and NonReversible; Reversible expects a bare
        /// number instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> StatusCodeFieldNameSet = new HashSet<string>
        {
            "Code", "Symbol",
        };

        /// <summary>
        /// Non-optimized variant keys, where Type carries the type code and Body the value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static readonly HashSet<string> VariantFieldNameSet = new HashSet<string>
        {
            "Type", "Body", "Dimensions",
        };

        /// <summary>
        /// Checks whether a decoded JSON object is an array of any of the recognized builtin types.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="recognizedBuiltInTypeList">List of recognized builtin types.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <param name="flatTopLevel">if set to <c>true</c> a variant is topmost and flat (without <c>Type</c> nor <c>Value</c>).</param>
        /// <param name="rawMode"><c>true</c> if raw mode, false otherwise.</param>
        /// <param name="relaxed">if set to <c>true</c> is in relaxed mode.</param>
        /// <param name="bestBuiltInType">Returns the best type which passed successfully.</param>
        /// <param name="arrayRank">Returns the array rank.</param>
        /// <returns>
        /// Result of the check.</returns>
        public static Sign IsAnyArray([CanBeNull] object token,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool rawMode, bool relaxed, out BuiltInType bestBuiltInType, out int arrayRank)
        {
            // List order is priority order: the first type that gives Positive wins and ends the
            // search, and among types giving only Zero the first one is kept as bestBuiltInType.
            Always.RequiresNotNull(recognizedBuiltInTypeList, nameof(recognizedBuiltInTypeList));

            // Every IsArray call in the loop rewrites arrayRank, so unless some type returns
            // Positive the rank comes from the last type tried, not from bestBuiltInType.
            arrayRank = 0;
            var result = Sign.Negative;
            // default stays the best type when every type gives Negative.
            bestBuiltInType = default;

            foreach (var builtInType in recognizedBuiltInTypeList)
            {
                // Example with types [Int32, Double] and token [1.5] in an encoding that is not
                // optimized: for Int32 the element is a double, IsInteger rejects it and IsArray
                // gives Negative; Double then gives Positive and becomes bestBuiltInType.
                var localResult = IsArray(token, builtInType, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed, out arrayRank);
                switch (localResult)
                {
                    case Sign.Negative:
                        break;
                    case Sign.Zero:
                        // A later Zero never replaces an earlier one, so ties go to the type that
                        // comes first in the list.
                        if (result == Sign.Negative)
                        {
                            result = Sign.Zero;
                            bestBuiltInType = builtInType;
                        }
                        break;
                    case Sign.Positive:
                        bestBuiltInType = builtInType;
                        return Sign.Positive;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether a decoded JSON object is an array encoded as a specified builtin type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="builtInType">Type of the builtin.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <param name="flatTopLevel">if set to <c>true</c> a variant is topmost and flat (without <c>Type</c> nor <c>Value</c>).</param>
        /// <param name="rawMode"><c>true</c> if raw mode, false otherwise.</param>
        /// <param name="recognizedBuiltInTypeList">List of recognized builtin types.</param>
        /// <param name="relaxed">if set to <c>true</c> is in relaxed mode.</param>
        /// <param name="arrayRank">Returns the array rank.</param>
        /// <returns>
        /// Result of the check.</returns>
        public static Sign IsArray([CanBeNull] object token, BuiltInType builtInType, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool rawMode,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed, out int arrayRank)
        {
            Always.RequiresNotNull(recognizedBuiltInTypeList, nameof(recognizedBuiltInTypeList));

            arrayRank = 0; // Benefit-of-the-doubt assignment.

            // Optimized encoding?
            var isOptimized = jsonEncodingType.IsOptimized();
            // In optimized encodings a multi-dimensional array is an object with Array and
            // Dimensions; a token that is not a dictionary still goes on to the plain list check
            // below.
            if (isOptimized)
            {
                // Is the value a dictionary?
                var values = token as Dictionary<string, object>;
                if (values != null)
                {
                    // All dictionary names must be known to be recognized.
                    if (values.Keys.Any(name => !OptimizedArrayFieldNameSet.Contains(name)))
                        return Sign.Negative;

                    // The reverse: All names in the set must be defined for the token to be recognized.
                    if (!OptimizedArrayFieldNameSet.All(name => values.ContainsKey(name)))
                        return Sign.Negative;

                    // Dimensions must be *recognized* as a vector, but we don't care if unpacked is declared.
                    var dimensionsToken = values["Dimensions"];
                    // IsVector returns the first element's non-Zero result, and IsInteger never
                    // yields Zero, so only the first Dimensions entry is tested. An empty
                    // Dimensions list gives Zero and is rejected here.
                    if (IsVector(dimensionsToken, BuiltInType.Int32, jsonEncodingType, false, false,
                        new List<BuiltInType> { BuiltInType.Int32 }, relaxed) != Sign.Positive)
                    {
                        return Sign.Negative;
                    }

                    // The flattened elements are checked as a plain vector of builtInType; a Zero
                    // result, such as from an empty Array list, is passed on rather than rejected.
                    var arrayResult = IsVector(values["Array"], builtInType, jsonEncodingType, flatTopLevel, rawMode,
                        recognizedBuiltInTypeList, relaxed);
                    if (arrayResult == Sign.Negative)
                        return Sign.Negative;
                    // The rank is the count of Dimensions entries, e.g. Dimensions [2, 3] gives
                    // rank 2. The cast holds because IsVector gave Positive, which it does only
                    // for a List<object>.
                    arrayRank = ((List<object>)dimensionsToken).Count;
                    return arrayResult;
                }
            }

            // Is the value an array?
            var list = token as List<object>;
            if (list == null)
                return Sign.Negative;

            // A plain list counts as rank 1 at least; nested lists raise it below.
            arrayRank = 1;

            // "Doubly-dimensioned" (but the first dimension is unpacked) arrays
            if (!isOptimized)
            {
                // Look at all the elements.
                foreach (var element in list)
                {
                    var result = IsArray(element, builtInType, jsonEncodingType, flatTopLevel, rawMode,
                        recognizedBuiltInTypeList, relaxed, out var elementArrayRank);
                    if (result == Sign.Negative)
                    {
                        // For the Null type the first non-array element settles the check as
                        // Positive, and its value is not examined.
                        if (builtInType == BuiltInType.Null)
                            return Sign.Positive;
                        // The element is checked with isArrayElement set, which changes how
                        // IsStatusCode treats a null reference; a Zero element, such as a JSON
                        // null string, is skipped so the next element decides.
                        var resultZ = IsScalar(element, builtInType, false, true, jsonEncodingType, flatTopLevel,
                            rawMode, recognizedBuiltInTypeList, relaxed);
                        if (resultZ == Sign.Zero)
                            continue;
                        return resultZ;
                    }

                    // Nested lists are accepted only in NonReversible. Example: [[1,2],[3,4]] as
                    // Int32 gives inner rank 1 Positive and outer rank 2 Positive there, but
                    // Negative in the other non-optimized encodings.
                    if (jsonEncodingType != JsonEncodingType.NonReversible)
                        return Sign.Negative;
                    arrayRank = elementArrayRank + 1;
                    return result;
                }

                // An empty list, or one whose elements were all undecided, gives Zero with
                // arrayRank 1.
                return Sign.Zero;
            }

            // Optimized encodings reach here only with a plain list, checked as a one-dimensional
            // vector.
            return IsVector(token, builtInType, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);
        }

        /// <summary>
        /// Checks whether an expression returns a specified encoded builtin type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="recognizedBuiltInTypeList">List of recognized builtin types.</param>
        /// <param name="isVariantBody">if set to <c>true</c> the token is in a variant body.</param>
        /// <param name="isArrayElement">if set to <c>true</c> the token is in an array element.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <param name="flatTopLevel">if set to <c>true</c> is a variant is topmost and flat (without <c>Type</c> nor <c>Value</c>).</param>
        /// <param name="rawMode"><c>true</c>if raw mode, false otherwise.</param>
        /// <param name="relaxed">if set to <c>true</c> is in relaxed mode.</param>
        /// <param name="bestBuiltInType">Returns the best type which passed successfully.</param>
        /// <returns>
        /// Result of the check.</returns>
        public static Sign IsAnyScalar([CanBeNull] object token,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool isVariantBody, bool isArrayElement,
            JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode, bool relaxed,
            out BuiltInType bestBuiltInType)
        {
            // Same selection as IsAnyArray: the first Positive in list order wins, otherwise the
            // first Zero.
            Always.RequiresNotNull(recognizedBuiltInTypeList, nameof(recognizedBuiltInTypeList));

            var result = Sign.Negative;
            bestBuiltInType = default;

            foreach (var builtInType in recognizedBuiltInTypeList)
            {
                // Each recognized type goes through IsScalar, which throws
                // InvalidEnumArgumentException for any type it has no case for, BuiltInType.Null
                // included.
                var localResult = IsScalar(token, builtInType, isVariantBody, isArrayElement, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);
                switch (localResult)
                {
                    case Sign.Negative:
                        break;
                    case Sign.Zero:
                        if (result == Sign.Negative)
                        {
                            result = Sign.Zero;
                            bestBuiltInType = builtInType;
                        }
                        break;
                    case Sign.Positive:
                        bestBuiltInType = builtInType;
                        return Sign.Positive;
                }
            }

            return result;
        }

        /// <summary>
        /// Check if an expression could be a data set field value encoded as specified.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="jsonDataSetFieldContentType">Type of JSON DataSet field content.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <param name="recognizedBuiltInTypeList">List of recognized builtin types.</param>
        /// <param name="relaxed"><c>true</c> in relaxed mode, false in strict mode.</param>
        /// <returns>Result of the check</returns>
        public static Sign IsDataSetField([CanBeNull] object token,
            JsonDataSetFieldContentType jsonDataSetFieldContentType, JsonEncodingType jsonEncodingType,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            Always.RequiresNotNull(recognizedBuiltInTypeList, nameof(recognizedBuiltInTypeList));

            var flatTopLevel = jsonDataSetFieldContentType.FlatTopLevel();
            var rawMode = jsonDataSetFieldContentType.RawMode();

            // flatTopLevel and rawMode come from the content type; flatTopLevel forbids Dimensions
            // and skips the type field in IsVariant, and rawMode forbids UaType.
            switch (jsonDataSetFieldContentType)
            {
                case JsonDataSetFieldContentType.Variant:
                case JsonDataSetFieldContentType.VariantRawMode:
                    // A fresh empty set, so a standalone variant allows no keys beyond the
                    // variant's own.
                    return IsVariant(token, jsonEncodingType, flatTopLevel, rawMode, new HashSet<string>(),
                        recognizedBuiltInTypeList, relaxed);

                case JsonDataSetFieldContentType.DataValue:
                case JsonDataSetFieldContentType.DataValueFlatTopLevel:
                case JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode:
                case JsonDataSetFieldContentType.DataValueRawMode:
                    return IsDataValue(token, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList,
                        relaxed);

                case JsonDataSetFieldContentType.RawData:
                    // Raw data passes as any recognized scalar or array, taking the better of the
                    // two signs.
                    return IsAny(token, jsonEncodingType, recognizedBuiltInTypeList, relaxed);

                case JsonDataSetFieldContentType.VariantFlatTopLevel:
                case JsonDataSetFieldContentType.VariantFlatTopLevelRawMode:
                    // A flat top-level variant has no wrapper, so the token itself is the body;
                    // BuiltInType.Null lets any recognized type match.
                    return IsVariantBody(token, jsonEncodingType, flatTopLevel, rawMode, BuiltInType.Null,
                        recognizedBuiltInTypeList, relaxed);

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonDataSetFieldContentType),
                        (int)jsonDataSetFieldContentType, typeof(JsonDataSetFieldContentType));
            }
        }

        /// <summary>
        /// Determines whether the exception is one that is expected and normal for this class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>
        ///   <c>true</c> if the exception is an expected one, <c>false</c> otherwise.
        /// </returns>
        public static bool IsExpectedException([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // The type tests use is, so derived exceptions count as well, e.g. UriFormatException
            // through FormatException and JsonReaderException through JsonException.
            return
                exception is FormatException ||
                exception is IOException ||
                exception is JsonException ||
                exception is OverflowException ||
                exception is ServiceResultException ||
                exception is XmlException;
        }

        /// <summary>
        /// Check if an expression returns a null value.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <returns>Result of the check.</returns>
        public static Sign IsNull([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            // A JSON null is detected by its runtime type name; a null reference yields false
            // because the null-conditional compares null with a string. In Compact no token is
            // ever reported as null, so the checks that start with IsNull judge a JSON null by
            // their other rules.
            return (jsonEncodingType != JsonEncodingType.Compact &&
                    token?.GetType().Name == "JTokenNullObject")
                 .ToSign();
        }

        /// <summary>
        /// Check if an expression returns a specified encoded builtin type.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="builtInType">Type of the builtin.</param>
        /// <param name="isVariantBody">if set to <c>true</c> the token is in a variant body.</param>
        /// <param name="isArrayElement">if set to <c>true</c> the token is in an array element.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <param name="flatTopLevel">if set to <c>true</c> a variant is topmost and flat (without <c>Type</c> nor <c>Value</c>).</param>
        /// <param name="rawMode"><c>true</c> if raw mode, false otherwise.</param>
        /// <param name="recognizedBuiltInTypeList">List of recognized builtin types.</param>
        /// <param name="relaxed">if set to <c>true</c> is in relaxed mode.</param>
        /// <returns>
        /// Result of the check.</returns>
        public static Sign IsScalar([CanBeNull] object token, BuiltInType builtInType, bool isVariantBody, bool isArrayElement, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // Boolean and the numeric types do not consult IsNull, so a JSON null is Negative for
            // them rather than Zero; the integer types need a long in range, and the 64-bit ones
            // also take decimal strings.
            Always.RequiresNotNull(recognizedBuiltInTypeList, nameof(recognizedBuiltInTypeList));

            switch (builtInType)
            {
                case BuiltInType.Boolean:
                    return IsBoolean(token);

                case BuiltInType.SByte:
                    return IsInteger(token, sbyte.MinValue, sbyte.MaxValue);

                case BuiltInType.Byte:
                    return IsInteger(token, byte.MinValue, byte.MaxValue);

                case BuiltInType.Int16:
                    return IsInteger(token, short.MinValue, short.MaxValue);

                case BuiltInType.UInt16:
                    return IsInteger(token, ushort.MinValue, ushort.MaxValue);

                case BuiltInType.Int32:
                    return IsInt32(token);

                case BuiltInType.UInt32:
                    return IsUInt32(token);

                case BuiltInType.Int64:
                    return IsInt64(token, relaxed);

                case BuiltInType.UInt64:
                    return IsUInt64(token, relaxed);

                case BuiltInType.Float:
                    return IsFloatingPoint(token, float.MinValue, float.MaxValue, Single.Epsilon, relaxed);

                case BuiltInType.Double:
                    return IsFloatingPoint(token, Double.MinValue, Double.MaxValue, Double.Epsilon, relaxed);

                case BuiltInType.String:
                    return IsString(token, jsonEncodingType);

                case BuiltInType.DateTime:
                    return IsDateTime(token, jsonEncodingType);

                case BuiltInType.Guid:
                    return IsGuid(token, jsonEncodingType);

                case BuiltInType.ByteString:
                    return IsByteString(token, jsonEncodingType);

                case BuiltInType.XmlElement:
                    return IsXmlElement(token, jsonEncodingType);

                case BuiltInType.NodeId:
                    return IsNodeId(token, jsonEncodingType);

                case BuiltInType.ExpandedNodeId:
                    return IsExpandedNodeId(token, jsonEncodingType);

                case BuiltInType.StatusCode:
                    return IsStatusCode(token, isArrayElement, jsonEncodingType);

                case BuiltInType.QualifiedName:
                    return IsQualifiedName(token, jsonEncodingType);

                case BuiltInType.LocalizedText:
                    return IsLocalizedText(token, jsonEncodingType);

                case BuiltInType.ExtensionObject:
                    return IsExtensionObject(token, jsonEncodingType, flatTopLevel, rawMode, relaxed);

                case BuiltInType.DataValue:
                    return IsDataValue(token, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);

                case BuiltInType.Variant:
                    // A Variant directly inside a variant body is rejected, so a body cannot
                    // itself be checked as a Variant.
                    return isVariantBody
                        ? Sign.Negative
                        : IsVariant(token, jsonEncodingType, flatTopLevel, rawMode, new HashSet<string>(),
                            recognizedBuiltInTypeList, relaxed);

                case BuiltInType.DiagnosticInfo:
                    return IsDiagnosticInfo(token, jsonEncodingType);

                default:
                    // Types with no case here, such as BuiltInType.Null, throw instead of
                    // returning a sign.
                    throw new InvalidEnumArgumentException(nameof(builtInType), (int)builtInType, typeof(BuiltInType));
            }
        }

        /// <summary>
        /// Performs shallow check whether an expression could possibly be an array. It checks general object type and possibly presence of array field names, but not much more.
        /// Essentially, it checks _not_ for the positive condition (array can be determined), but for the negative one (array cannot be determined).
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="jsonEncodingType">Type of the json encoding.</param>
        /// <returns>
        /// Result of the check.
        /// </returns>
        public static Sign ShallowIsArray([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            // Try optimized encoding.
            if (jsonEncodingType.IsOptimized())
            {
                // Is the value a dictionary?
                if (token is Dictionary<string, object> values)
                {
                    // All dictionary names must be known to be recognized.
                    if (values.Keys.Any(name => !OptimizedArrayFieldNameSet.Contains(name)))
                        return Sign.Negative;

                    // The reverse: All names in the set must be defined for the token to be recognized.
                    if (!OptimizedArrayFieldNameSet.All(name => values.ContainsKey(name)))
                        return Sign.Negative;

                    // Positive only means the wrapper shape fits; unlike IsArray, neither
                    // Dimensions nor Array contents are examined, and below any list counts
                    // whatever its elements.
                    return Sign.Positive;
                }
            }

            // Is the value an array?
            return token is List<object> ? Sign.Positive : Sign.Negative;
        }

        /// <summary>
        /// Used for RawData fields with flat top level off and raw mode on; the scalar pass always
        /// runs strict while the array pass uses relaxed, and the larger sign wins.
        /// </summary>
        private static Sign IsAny([CanBeNull] object token, JsonEncodingType jsonEncodingType,
            [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            var scalarSign = IsAnyScalar(token, recognizedBuiltInTypeList, false, false, jsonEncodingType, false, true, false, out _);
            var arraySign = IsAnyArray(token, recognizedBuiltInTypeList, jsonEncodingType, false, true, relaxed, out _, out _);
            return SignUtilities.Max(scalarSign, arraySign);
        }

        /// <summary>
        /// Only an actual bool passes; there is no Zero case, so a JSON null is Negative.
        /// </summary>
        private static Sign IsBoolean([CanBeNull] object token)
        {
            return (token is bool).ToSign();
        }

        private static Sign IsByteString([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            // A null reference is Negative before IsNull runs, so only the JSON-null object gives
            // Zero.
            if (token == null)
                return Sign.Negative;

            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            var s = token as string;
            if (s == null)
                return Sign.Negative;

            // A string passes only if it decodes as base64; a null result from TryFromBase64String
            // is taken as success.
            return (ConvertUtilities.TryFromBase64String(s, out var bytes) == null).ToSign();
        }

        /// <summary>
        /// Checks run in order: JSON null, key set, mode restrictions, then Status and Value, with
        /// each field result merged by Min so the worst one decides.
        /// </summary>
        private static Sign IsDataValue([CanBeNull] object token, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool rawMode, [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            var dictionary = token as Dictionary<string, object>;
            if (dictionary == null)
                return Sign.Negative;

            var fieldNameSet = jsonEncodingType.IsOptimized() ? OptimizedDataValueFieldNameSet : DataValueFieldNameSet;

            // Concat with ToHashSet builds a new set, so the shared static sets stay unchanged.
            if (relaxed)
                fieldNameSet = fieldNameSet.Concat(RelaxedAdditionalDataValueFieldNameSet).ToHashSet();

            if (dictionary.Keys.Any(key => !fieldNameSet.Contains(key)))
                return Sign.Negative;

            // Raw mode forbids the optimized type field and a flat top level forbids Dimensions,
            // the same rules IsVariant applies.
            if (rawMode && dictionary.ContainsKey("UaType"))
                return Sign.Negative;

            if (flatTopLevel && dictionary.ContainsKey("Dimensions"))
                return Sign.Negative;

            // Every key is already known to be in the set, so this holds exactly when the object
            // has at least one key; an empty object falls through to Zero.
            if (dictionary.Keys.Any(key => fieldNameSet.Contains(key)))
            {
                var result = Sign.Positive;
                if (jsonEncodingType == JsonEncodingType.Verbose)
                {
                    // Verbose requires an explicit Value field even when other DataValue keys are
                    // present.
                    if (!dictionary.ContainsKey("Value"))
                        return Sign.Negative;
                }

                object fieldToken;
                // In relaxed mode StatusCode is read only when Status is absent.
                if (dictionary.TryGetValue("Status", out fieldToken) ||
                    (relaxed && dictionary.TryGetValue("StatusCode", out fieldToken))
                    )
                {
                    result = SignUtilities.Min(IsStatusCode(fieldToken, false, jsonEncodingType), result);
                    if (result == Sign.Negative)
                        return result;
                }

                if (dictionary.TryGetValue("Value", out fieldToken))
                {
                    // Inner DataValue type, if recognized, must be skipped.
                    var filteredRecognizedBuiltInTypeList = recognizedBuiltInTypeList.Where(type => type != BuiltInType.DataValue).ToList();
                    // Optimized encoding puts the variant fields inline, so the whole object is
                    // checked as a variant with the DataValue keys allowed as extras; otherwise
                    // Value is itself a variant object, e.g. {"Value": {"Type": n, "Body": b}}
                    // checks the inner object.
                    var valueToken = jsonEncodingType.IsOptimized() ? dictionary : fieldToken;
                    var valueFieldNameSet = jsonEncodingType.IsOptimized() ? fieldNameSet : new HashSet<string>();
                    result = SignUtilities.Min(IsVariant(valueToken, jsonEncodingType, flatTopLevel, rawMode, valueFieldNameSet, filteredRecognizedBuiltInTypeList, relaxed), result);
                    return result;
                }
                // Without Value the result rests on Status alone, Positive when it is absent; e.g.
                // {"SourceTimestamp": t} is Positive and the timestamp itself is never checked.
                return result;
            }

            return Sign.Zero;
        }

        /// <summary>
        /// A decoded DateTime passes directly, and a string must parse as an XML date-time in UTC
        /// mode, where a null result from TryToDateTime means success; numbers are Negative.
        /// </summary>
        private static Sign IsDateTime([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            if (token is DateTime)
                return Sign.Positive;

            if (token is string tokenString)
                return (XmlConvertUtilities.TryToDateTime(tokenString, XmlDateTimeSerializationMode.Utc, out var _) == null).ToSign();

            return Sign.Negative;
        }

        /// <summary>
        /// Any present field that fails its check makes the whole value Negative. The integer
        /// fields need a long in Int32 range and a status field needs a status code, so a JSON null
        /// there is Negative, while AdditionalInfo lets one through.
        /// </summary>
        private static Sign IsDiagnosticInfo([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            var dictionary = token as Dictionary<string, object>;
            if (dictionary == null)
                return Sign.Negative;

            if (dictionary.Keys.Any(key => !DiagnosticInfoFieldNameSet.Contains(key)))
                return Sign.Negative;

            if (dictionary.TryGetValue("SymbolicId", out var fieldToken) && IsInt32(fieldToken) == Sign.Negative)
                return Sign.Negative;

            if (dictionary.TryGetValue("NamespaceUri", out fieldToken) && IsInt32(fieldToken) == Sign.Negative)
                return Sign.Negative;

            if (dictionary.TryGetValue("Locale", out fieldToken) && IsInt32(fieldToken) == Sign.Negative)
                return Sign.Negative;

            if (dictionary.TryGetValue("LocalizedText", out fieldToken) && IsInt32(fieldToken) == Sign.Negative)
                return Sign.Negative;

            if (dictionary.TryGetValue("AdditionalInfo", out fieldToken) && IsString(fieldToken, jsonEncodingType) == Sign.Negative)
                return Sign.Negative;

            if (dictionary.TryGetValue("InnerStatusCode", out fieldToken) && IsStatusCode(fieldToken, false, jsonEncodingType) == Sign.Negative)
                return Sign.Negative;

            // InnerDiagnosticInfo is checked recursively, to whatever depth the token nests.
            if (dictionary.TryGetValue("InnerDiagnosticInfo", out fieldToken) && IsDiagnosticInfo(fieldToken, jsonEncodingType) == Sign.Negative)
                return Sign.Negative;

            // Unknown keys were already rejected, so this holds only for an empty object, which
            // stays undecided.
            if (dictionary.Keys.All(key => !DiagnosticInfoFieldNameSet.Contains(key)))
                return Sign.Zero;

            return Sign.Positive;
        }

        private static Sign IsExpandedNodeId([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                    // Compact and Verbose accept any string without parsing it.
                    return (token is string).ToSign();

                case JsonEncodingType.Reversible:
                case JsonEncodingType.NonReversible:

                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    if (dictionary.Keys.Any(key => !ExpandedNodeIdFieldNameSet.Contains(key)))
                        return Sign.Negative;

                    object fieldToken;
                    if (dictionary.TryGetValue("Namespace", out fieldToken))
                    { // JSON encoding-type-specific rule
                        // Reversible allows Namespace as a long or a string, unlike IsNodeId which
                        // requires a long; NonReversible allows only a string.
                        if (jsonEncodingType == JsonEncodingType.Reversible)
                        {
                            if (!(fieldToken is string || fieldToken is long))
                                return Sign.Negative;
                        }
                        else if (jsonEncodingType == JsonEncodingType.NonReversible)
                        {
                            if (!(fieldToken is string))
                                return Sign.Negative;
                        }
                    }
                    if (dictionary.TryGetValue("ServerUri", out fieldToken))
                    { // JSON encoding-type-specific rule
                        // ServerUri must be a long in Reversible and a string in NonReversible.
                        if (jsonEncodingType == JsonEncodingType.Reversible)
                        {
                            if (!(fieldToken is long))
                                return Sign.Negative;
                        }
                        else if (jsonEncodingType == JsonEncodingType.NonReversible)
                        {
                            if (!(fieldToken is string))
                                return Sign.Negative;
                        }
                    }

                    // Only the presence of Id is required; the type of its value is not checked.
                    return dictionary.ContainsKey("Id").ToSign();

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType,
                        typeof(JsonEncodingType));
            }
        }

        private static Sign IsExtensionObject([CanBeNull] object token, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode, bool relaxed)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                case JsonEncodingType.Reversible:
                {
                    // Witness an incorrectly decoded non-optimized extension object.
                    var sign = IsNodeId(token, JsonEncodingType.NonReversible) == Sign.Positive ||
                               IsQualifiedName(token, JsonEncodingType.NonReversible) == Sign.Positive ||
                               ShallowIsVariant(token, jsonEncodingType, flatTopLevel, false) == Sign.Positive ||
                               ShallowIsArray(token, jsonEncodingType) == Sign.Positive
                        ? Sign.Zero
                        : Sign.Positive;
                    // With a flat top level the body may be an object, which yields only sign, or
                    // a base64 byte string, which yields Positive.
                    if (flatTopLevel)
                    {
                        if (token is Dictionary<string, object>)
                            return sign;
                        if (IsByteString(token, jsonEncodingType) == Sign.Positive)
                            return Sign.Positive;
                        if (IsXmlElement(token, jsonEncodingType) == Sign.Positive)
                            return Sign.Positive;
                        return Sign.Negative;
                    }

                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    // In optimized encodings any keys are allowed; only the type id field is
                    // inspected.
                    var isOptimized = jsonEncodingType.IsOptimized();
                    if (!isOptimized)
                    {
                        if (dictionary.Keys.Any(key => !ExtensionObjectFieldNameSet.Contains(key)))
                            return Sign.Negative;
                    }
                    var typeIdFieldName = isOptimized ? "UaTypeId" : "TypeId";

                    if (rawMode)
                    { // UaTypeId or TypeId must be missing.
                        // Example, non-optimized raw mode with {"Body": x}: no checker above
                        // matches, so sign is Positive; TypeId is absent, so Min gives Positive.
                        // Relaxed mode lifts a Negative result to Zero, so in relaxed raw mode a
                        // dictionary is never rejected here.
                        var result = SignUtilities.Min((!dictionary.ContainsKey(typeIdFieldName)).ToSign(), sign);
                        if (relaxed)
                            result = SignUtilities.Max(result, Sign.Zero);
                        return result;
                    }
                    else
                    { // UaTypeId or TypeId must be a node identifier value
                        object typeIdToken;
                        // Outside raw mode the type id is mandatory and must pass as a NodeId in
                        // the current encoding, e.g. any string in Compact or Verbose, and the
                        // result is capped by sign.
                        if (!dictionary.TryGetValue(typeIdFieldName, out typeIdToken))
                            return Sign.Negative;
                        return SignUtilities.Min(IsNodeId(typeIdToken, jsonEncodingType), sign);
                    }
                }

                // In NonReversible the check always gives Zero: it neither confirms nor rules out
                // an extension object.
                case JsonEncodingType.NonReversible:
                    return Sign.Zero;

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType,
                        typeof(JsonEncodingType));
            }
        }

        /// <summary>
        /// A decoded double or long is taken directly; a string passes only as Infinity, -Infinity
        /// or NaN (any case when relaxed) or, in relaxed mode only, as an invariant-culture number.
        /// </summary>
        private static Sign IsFloatingPoint([CanBeNull] object token, double minimumValue, double maximumValue, double epsilon, bool relaxed)
        {
            double value;
            if (token is double doubleToken)
                value = doubleToken;
            else if (token is long longToken)
                value = longToken;
            else if (token is string stringToken)
            {
                if (StringUtilities.EqualsOneOf(stringToken, new[] { "Infinity", "-Infinity", "NaN" },
                    relaxed ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    return Sign.Positive;

                var styles = NumberStyles.Float;
                var formatInfo = NumberFormatInfo.InvariantInfo;
                if (!relaxed || !Double.TryParse(stringToken, styles, formatInfo, out value))
                    return Sign.Negative;
            }
            else
                return Sign.Negative;

            // The value must be in range and be zero or at least epsilon in magnitude. For Float:
            // 1e-50 is below Single.Epsilon (about 1.4e-45), Negative; 1e39 exceeds
            // float.MaxValue, Negative; 0.0 and 2.5 are Positive.
            return (minimumValue <= value && value <= maximumValue && (value == 0.0 || Math.Abs(value) >= epsilon)).ToSign();
        }

        private static Sign IsGuid([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            var s = token as string;
            // Any layout Guid.TryParse accepts passes, with or without hyphens or braces; a
            // non-string is Negative.
            return (s != null && Guid.TryParse(s, out var _)).ToSign();
        }

        private static Sign IsInt32([CanBeNull] object token)
        {
            // Only a long within Int32 range passes; a string or a double, even 5.0, is Negative.
            return IsInteger(token, Int32.MinValue, Int32.MaxValue);
        }

        private static Sign IsInt64([CanBeNull] object token, bool relaxed)
        {
            // A decoded long counts only in relaxed mode, and strict mode needs a decimal string
            // parsed with invariant culture. Example: "-42" is Positive in both modes, the number
            // 42 only when relaxed.
            if (token is long)
                return relaxed.ToSign();
            var s = token as string;
            if (s != null)
            {
                long value;
                return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value).ToSign();
            }
            return Sign.Negative;
        }

        private static Sign IsInteger([CanBeNull] object token, long minimumValue, long maximumValue)
        {
            long value;
            if (token is long)
                value = (long)token;
            else
                return Sign.Negative;

            // Example for Byte (0 to 255): 200 is Positive, while 300 and -1 are Negative; any
            // non-long token, a numeric string included, is Negative.
            return (minimumValue <= value && value <= maximumValue).ToSign();
        }

        private static Sign IsLocalizedText([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                // NonReversible writes localized text as a plain string. The other encodings write an
                // object with Locale and Text.
                case JsonEncodingType.NonReversible:
                    return (token is string).ToSign();

                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                case JsonEncodingType.Reversible:
                    // An empty object, or one whose Locale and Text are JSON nulls, is Positive
                    // because absent fields and Zero results are not rejected.
                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    if (dictionary.Keys.Any(key => !LocalizedTextFieldNameSet.Contains(key)))
                        return Sign.Negative;

                    object fieldToken;
                    if (dictionary.TryGetValue("Locale", out fieldToken) && IsString(fieldToken, jsonEncodingType) == Sign.Negative)
                        return Sign.Negative;

                    if (dictionary.TryGetValue("Text", out fieldToken) && IsString(fieldToken, jsonEncodingType) == Sign.Negative)
                        return Sign.Negative;

                    return Sign.Positive;

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType, typeof(JsonEncodingType));
            }
        }

        private static Sign IsNodeId([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                    // Compact and Verbose accept any string without parsing it; the object forms
                    // below need an Id key whose value is not checked.
                    return (token is string).ToSign();

                case JsonEncodingType.Reversible:
                case JsonEncodingType.NonReversible:

                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    if (dictionary.Keys.Any(key => !NodeIdFieldNameSet.Contains(key)))
                        return Sign.Negative;

                    object fieldToken;
                    if (dictionary.TryGetValue("Namespace", out fieldToken))
                    { // JSON encoding-type-specific rule
                        // Reversible accepts Namespace only as a long, stricter than the
                        // ExpandedNodeId rule; NonReversible accepts it only as a string.
                        if (jsonEncodingType == JsonEncodingType.Reversible)
                        {
                            if (!(fieldToken is long))
                                return Sign.Negative;
                        }
                        else if (jsonEncodingType == JsonEncodingType.NonReversible)
                        {
                            if (!(fieldToken is string))
                                return Sign.Negative;
                        }
                    }

                    return dictionary.ContainsKey("Id").ToSign();

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType, typeof(JsonEncodingType));
            }
        }

        private static Sign IsQualifiedName([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                    return (token is string).ToSign();

                case JsonEncodingType.Reversible:
                case JsonEncodingType.NonReversible:

                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    if (dictionary.Keys.Any(key => !QualifiedNameFieldNameSet.Contains(key)))
                        return Sign.Negative;

                    object fieldToken;
                    if (dictionary.TryGetValue("Uri", out fieldToken))
                    { // JSON encoding-type-specific rule
                        // Uri must be a long in Reversible and a string in NonReversible.
                        if (jsonEncodingType == JsonEncodingType.Reversible)
                        {
                            if (!(fieldToken is long))
                                return Sign.Negative;
                        }
                        else if (jsonEncodingType == JsonEncodingType.NonReversible)
                        {
                            if (!(fieldToken is string))
                                return Sign.Negative;
                        }
                    }
                    // Name is mandatory and must be a real string, so a JSON null Name is Negative
                    // here, unlike fields checked through IsString.
                    return (dictionary.TryGetValue("Name", out fieldToken) && fieldToken is string).ToSign();

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType, typeof(JsonEncodingType));
            }
        }

        private static Sign IsUInt32([CanBeNull] object token)
        {
            // Example: 4294967295 is Positive, while 4294967296 and -1 are Negative.
            return IsInteger(token, UInt32.MinValue, UInt32.MaxValue);
        }

        private static Sign IsUInt64([CanBeNull] object token, bool relaxed)
        {
            long value;
            if (token is long)
            {
                value = (long)token;
            }
            else
            {
                var s = token as string;
                if (s != null)
                {
                    return ulong.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var _).ToSign();
                }
                else
                    return Sign.Negative;
            }
            // A string is parsed as an unsigned decimal in either mode, so "-1" fails; a decoded
            // long counts only when relaxed and not negative, e.g. 7 is Positive only when relaxed
            // and -1 is always Negative.
            return (relaxed && value >= 0).ToSign();
        }

        private static Sign IsStatusCode([CanBeNull] object token, bool isArrayElement, JsonEncodingType jsonEncodingType)
        {
            // IsNull is not consulted here; only a null reference can be undecided, and only when
            // the token is not an array element.
            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                case JsonEncodingType.NonReversible:

                    // Sideways items must not have null value (the null value cannot be verified at the base decoding level)
                    if (token == null && jsonEncodingType == JsonEncodingType.NonReversible && !isArrayElement)
                        return Sign.Zero;

                    // The object form needs known keys only, with Code, if present, a long in
                    // UInt32 range; Symbol is not type-checked.
                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    if (dictionary.Keys.Any(key => !StatusCodeFieldNameSet.Contains(key)))
                        return Sign.Negative;

                    object fieldToken;
                    if (dictionary.TryGetValue("Code", out fieldToken) && IsUInt32(fieldToken) == Sign.Negative)
                        return Sign.Negative;

                    // An object with no keys stays undecided.
                    if (dictionary.Keys.Any(key => StatusCodeFieldNameSet.Contains(key)))
                        return Sign.Positive;

                    return Sign.Zero;

                case JsonEncodingType.Reversible:

                    // Sideways items must not have null value (the null value cannot be verified at the base decoding level)
                    if (token == null && !isArrayElement)
                        return Sign.Zero;

                    // Reversible expects a bare number, which must be a long in UInt32 range.
                    return IsUInt32(token);

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType,
                        typeof(JsonEncodingType));
            }
        }

        private static Sign IsString([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            // A JSON null is undecided; any other non-string, numbers included, is Negative.
            return (token is string).ToSign();
        }

        /// <summary>
        /// The allowed keys are the encoding's variant keys plus additionalAllowedFieldNameSet,
        /// through which IsDataValue admits its own keys in optimized form.
        /// </summary>
        private static Sign IsVariant([CanBeNull] object token, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode, [NotNull] [ItemNotNull] HashSet<string> additionalAllowedFieldNameSet, [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                case JsonEncodingType.Reversible:
                {
                    var dictionary = token as Dictionary<string, object>;
                    if (dictionary == null)
                        return Sign.Negative;

                    var isOptimized = jsonEncodingType.IsOptimized();
                    var _fieldNameSet = isOptimized ? OptimizedVariantFieldNameSet : VariantFieldNameSet;

                    // Union builds a new set, leaving the shared static set unchanged.
                    _fieldNameSet = _fieldNameSet.Union(additionalAllowedFieldNameSet).ToHashSet();

                    if (dictionary.Keys.Any(key => !_fieldNameSet.Contains(key)))
                        return Sign.Negative;

                    if (rawMode && dictionary.ContainsKey("UaType"))
                        return Sign.Negative;

                    if (flatTopLevel && dictionary.ContainsKey("Dimensions"))
                        return Sign.Negative;

                    var typeCode = BuiltInType.Null;
                    // The type field is required only when the variant is neither flat nor raw; it
                    // must be a long and is cast straight to BuiltInType, so 0 (BuiltInType.Null)
                    // lets any recognized type match and a value IsScalar has no case for throws
                    // there.
                    if (!flatTopLevel && !rawMode)
                    { // Type must be present and of a Long type.
                        var expectedTypeFieldName = isOptimized ? "UaType" : "Type";
                        var fieldToken = dictionary.GetValueOrDefault2(expectedTypeFieldName);
                        long value;
                        if (fieldToken is long longValue)
                            value = longValue;
                        else
                            return Sign.Negative;
                        typeCode = (BuiltInType)value;
                    }
                    var bodyFieldName = isOptimized ? "Value" : "Body";
                    object bodyToken;
                    // A missing body leaves the variant undecided, e.g. {"Type": n} alone gives
                    // Zero.
                    if (!dictionary.TryGetValue(bodyFieldName, out bodyToken))
                        return Sign.Zero;

                    return IsVariantBody(bodyToken, jsonEncodingType, flatTopLevel, rawMode, typeCode, recognizedBuiltInTypeList, relaxed);
                }

                case JsonEncodingType.NonReversible:
                    // In NonReversible the check always gives Zero.
                    return Sign.Zero;

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType, typeof(JsonEncodingType));
            }
        }

        private static Sign IsVariantBody([CanBeNull] object token, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode, BuiltInType builtInType, [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            int arrayRank;

            // A known type checks the body as a scalar or array of that type, with isVariantBody
            // set so a nested Variant is rejected; the better sign counts.
            if (builtInType != BuiltInType.Null)
            {
                var scalarSign = IsScalar(token, builtInType, true, false, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);
                var arraySign = IsArray(token, builtInType, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed, out arrayRank);
                return SignUtilities.Max(scalarSign, arraySign);
            }
            else
            {
                BuiltInType bestBuiltInType;
                // With BuiltInType.Null every recognized type is tried; the scalar pass is strict
                // whatever relaxed is, and the found type and rank are discarded.
                var scalarSign = IsAnyScalar(token, recognizedBuiltInTypeList, true, false, jsonEncodingType, flatTopLevel, rawMode, false, out bestBuiltInType);
                var arraySign = IsAnyArray(token, recognizedBuiltInTypeList, jsonEncodingType, flatTopLevel, rawMode, relaxed, out bestBuiltInType, out arrayRank);
                return SignUtilities.Max(scalarSign, arraySign);
            }
        }

        private static Sign IsVector([CanBeNull] object token, BuiltInType builtInType, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool rawMode, [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // Elements are checked in order as array elements, and the first Negative or Positive
            // decides. Example for String outside Compact: [JSON null, 5] gives Zero, then
            // Negative, so the vector is Negative; an empty or all-Zero list is Zero.
            var list = token as List<object>;
            if (list == null)
                return Sign.Negative;

            foreach (var element in list)
            {
                // For the Null type any non-empty list is Positive without inspecting elements; an
                // empty one falls through to Zero.
                if (builtInType == BuiltInType.Null)
                    return Sign.Positive;

                var result = IsScalar(element, builtInType, false, true, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);
                if (result != Sign.Zero)
                    return result;
            }

            return Sign.Zero;
        }

        private static Sign IsXmlElement([CanBeNull] object token, JsonEncodingType jsonEncodingType)
        {
            // Never Positive: a string or a JSON null gives Zero and anything else Negative,
            // because the XML content is not parsed.
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            if (IsString(token, jsonEncodingType) == Sign.Negative)
                return Sign.Negative;

            return Sign.Zero;
        }

        private static Sign ShallowIsVariant([CanBeNull] object token, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool rawMode)
        {
            // A lighter IsVariant for IsExtensionObject: same key and mode rules without extra
            // keys, and unlike IsVariant the type field is required whenever rawMode is false,
            // even with a flat top level.
            if (IsNull(token, jsonEncodingType) == Sign.Positive)
                return Sign.Zero;

            switch (jsonEncodingType)
            {
                case JsonEncodingType.Compact:
                case JsonEncodingType.Verbose:
                case JsonEncodingType.Reversible:
                    {
                        var dictionary = token as Dictionary<string, object>;
                        if (dictionary == null)
                            return Sign.Negative;

                        var isOptimized = jsonEncodingType.IsOptimized();
                        var fieldNameSet = isOptimized ? OptimizedVariantFieldNameSet : VariantFieldNameSet;

                        if (dictionary.Keys.Any(key => !fieldNameSet.Contains(key)))
                            return Sign.Negative;

                        if (rawMode && dictionary.ContainsKey("UaType"))
                            return Sign.Negative;

                        if (flatTopLevel && dictionary.ContainsKey("Dimensions"))
                            return Sign.Negative;

                        if (!rawMode)
                        { // Type must be present & of a Long type.
                            var expectedTypeFieldName = isOptimized ? "UaType" : "Type";
                            if (!(dictionary.GetValueOrDefault2(expectedTypeFieldName) is long))
                                return Sign.Negative;
                        }
                        var bodyFieldName = isOptimized ? "Value" : "Body";
                        object bodyToken;
                        if (!dictionary.TryGetValue(bodyFieldName, out bodyToken))
                            return Sign.Zero;

                        // A present body is enough for Positive; its content is not examined.
                        return Sign.Positive;
                    }

                case JsonEncodingType.NonReversible:
                    return Sign.Zero;

                default:
                    throw new InvalidEnumArgumentException(nameof(jsonEncodingType), (int)jsonEncodingType, typeof(JsonEncodingType));
            }
        }
    }
}
