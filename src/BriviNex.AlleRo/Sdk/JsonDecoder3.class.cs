/*
 * Decodes OPC UA values from JSON into Variant and DataValue objects, building on JsonDecoder2
 * with lossless, lossy, flat-top-level and raw-mode entry points. Lossless reads mostly defer to
 * the base decoder. They differ only for a variant whose type is 22, whose structured body becomes
 * StructureCustomData. Lossy reads either follow FieldMetaData, where the value rank decides
 * between scalar, vector and multi-dimensional reads, or they auto-recognize the built-in type and
 * array rank through JsonDecoderUtilities. Nested reads share the base decoder's object stack: a
 * JSON object or array element is pushed, its members are read, and it is popped in a finally
 * block so the stack stays balanced when a read throws. Failures surface as ServiceResultException
 * tagged with an error id.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using JetBrains.Annotations;

using Newtonsoft.Json;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

using Opc.Ua;
using Opc.Ua2;

#endregion

namespace BriviNex.EasyOpc.UA.Sdk
{
    /// <summary>
    /// Extends the base decoder and implements IJsonDecoder3. It adds no fields of its own, so all
    /// reading state (reader, object stack, message context) belongs to the base class.
    /// </summary>
    internal class JsonDecoder3 : JsonDecoder2, IJsonDecoder3
    {
        /// <summary>
        /// Both arguments are checked for null before they reach the base constructor, so a null
        /// argument fails here rather than deeper in the base class.
        /// </summary>
        public JsonDecoder3([NotNull] string json, [NotNull] IServiceMessageContext context)
            : base(Check.PassThroughNonNull(json, nameof(json)), Check.PassThroughNonNull(context, nameof(context)))
        {
        }


        /// <summary>
        /// Only systemType may be null. The reader and context are checked before being handed to
        /// the base constructor.
        /// </summary>
        public JsonDecoder3([CanBeNull] Type systemType, [NotNull] JsonTextReader reader, [NotNull] IServiceMessageContext context)
            : base(systemType, Check.PassThroughNonNull(reader, nameof(reader)), Check.PassThroughNonNull(context, nameof(context)))
        {
        }

        /// <summary>
        /// Builds the result variant for lossless reads. Any exception from VariantUtilities.Create
        /// gets a detail naming the field and is rethrown with a bare throw, so the original
        /// exception type and stack trace are kept.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private static Variant CreateLosslessVariant(object value, string fieldName)
        {
            try
            {
                return VariantUtilities.Create(value);
            }
            catch (Exception exception)
            {
                exception.AddDetail($"Constructing JSON variant for lossless field '{fieldName}'.");
                throw;
            }
        }

        /// <summary>
        /// Lossy counterpart of CreateLosslessVariant. It differs only in the detail text added to
        /// a failing conversion, which tells lossy and lossless failures apart in diagnostics.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private static Variant CreateLossyVariant(object value, string fieldName)
        {
            try
            {
                return VariantUtilities.Create(value);
            }
            catch (Exception exception)
            {
                exception.AddDetail($"Constructing JSON variant for lossy field '{fieldName}'.");
                throw;
            }
        }

        /// <summary>
        /// Returns the array rank of a variant body whose built-in type is already known. A null
        /// token is rank 0. A token that fits neither an array nor a scalar of builtInType throws,
        /// with an error id that depends on whether an array was allowed.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private static int RecognizeVariantBodyArrayRank([CanBeNull] string fieldName, BuiltInType builtInType, [CanBeNull] object fieldToken,
            bool isArrayElement, bool canBeArray, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool flatTopLevelArrayElement, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // ReSharper disable once MergeSequentialChecks
            if (fieldToken is null)
                return 0;

            // isArray and arrayRank start from a shape-only probe. When canBeArray is false both
            // stay at their scalar values and no probing happens.
            bool isArray;
            int arrayRank;
            // The first IsArray call passes the default built-in type, so it only asks whether the
            // token has an array shape at the top level. Any result other than Sign.Minus counts
            // as an array candidate.
            if (canBeArray)
                isArray = (JsonDecoderUtilities.IsArray(fieldToken, default, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed, out arrayRank) != Sign.Minus);
            else
            {
                isArray = false;
                arrayRank = 0;
            }

            // An array candidate is checked again against the actual built-in type, using the
            // array-element flat flag, and that call overwrites arrayRank. Otherwise the token
            // must pass as a scalar of builtInType. With canBeArray false the rank stays 0.
            var isArrayOrScalar = isArray
                ? JsonDecoderUtilities.IsArray(fieldToken, builtInType, jsonEncodingType, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed,
                    out arrayRank)
                : JsonDecoderUtilities.IsScalar(fieldToken, builtInType, true, isArrayElement, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed);
            // Sign.Minus from either check means the token is rejected, so decoding stops here
            // instead of producing a variant of the wrong type.
            if (isArrayOrScalar == Sign.Minus)
            {
                throw
                    canBeArray // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                        ? new ServiceResultException($"The OPC UA JSON decoder could not recognize the variant body as either scalar or array of built-type '{builtInType}' when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("A7D8EA46")
                        : new ServiceResultException($"The OPC UA JSON decoder could not recognize the variant body as scalar of built-type '{builtInType}' when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("4C6675A6");
            }

            // On the array path this is the rank reported by the second IsArray call. When
            // canBeArray is false it is 0.
            return arrayRank;
        }

        /// <summary>
        /// Like RecognizeVariantBodyArrayRank, but it also finds the built-in type, trying the
        /// types in recognizedBuiltInTypeList. A null token yields (Null, 0). Every other outcome
        /// either returns a concrete type with its rank or throws.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private static (BuiltInType BuiltInType, int ArrayRank) RecognizeVariantBodyBuiltInTypeAndArrayRank([CanBeNull] string fieldName, [CanBeNull] object fieldToken,
            bool isArrayElement, bool canBeArray, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool flatTopLevelArrayElement, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // ReSharper disable once MergeSequentialChecks
            if (fieldToken is null)
                return (BuiltInType.Null, 0);

            // The same shape-only pre-check as in RecognizeVariantBodyArrayRank decides whether
            // array recognition is attempted at all.
            bool isArray;
            int arrayRank;
            if (canBeArray)
                isArray = (JsonDecoderUtilities.IsArray(fieldToken, default, jsonEncodingType, flatTopLevel, rawMode, recognizedBuiltInTypeList, relaxed, out arrayRank) != Sign.Minus);
            else
            {
                isArray = false;
                arrayRank = 0;
            }
            
            // IsAnyArray and IsAnyScalar report the recognized type through the same builtInType
            // variable. Only one of them runs, so builtInType always holds the result of the
            // branch taken.
            var isArrayOrScalar = isArray
                ? JsonDecoderUtilities.IsAnyArray(fieldToken, recognizedBuiltInTypeList, jsonEncodingType, flatTopLevelArrayElement, rawMode, relaxed, out var builtInType,
                    out arrayRank)
                : JsonDecoderUtilities.IsAnyScalar(fieldToken, recognizedBuiltInTypeList, true, isArrayElement, jsonEncodingType, flatTopLevel, rawMode, relaxed,
                    out builtInType);
            // Rejection of the shape is checked first. A non-rejected result that still names no
            // type is caught by the next check.
            if (isArrayOrScalar == Sign.Minus)
            {
                throw
                    canBeArray // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                        ? new ServiceResultException($"The OPC UA JSON decoder could not recognize the variant body as either scalar or array of any type when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("492CFC62")
                        : new ServiceResultException($"The OPC UA JSON decoder could not recognize the variant body as scalar of any type when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("3275E280");
            }

            // A result without Sign.Minus can still leave the type undetermined. Treating Null as
            // a failure keeps callers from reading a body with no type.
            if (builtInType == BuiltInType.Null)
                throw
                    canBeArray
                        ? new ServiceResultException($"The OPC UA JSON decoder could not recognize the built-in type of either scalar or array variant body when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("6A3348D9")
                        : new ServiceResultException($"The OPC UA JSON decoder could not recognize the built-in type of scalar variant body when reading field '{fieldName}' with JSON encoding type '{jsonEncodingType}', flat top level: {flatTopLevel.ToYesOrNoString()}, raw mode: {rawMode.ToYesOrNoString()}.")
                            .SetErrorId("0378B448");

            // For a scalar the rank comes from the pre-check path. With canBeArray false it is 0.
            return (builtInType, arrayRank);
        }

        /// <summary>
        /// Exposes the underlying JSON reader's line and position as a tuple, which can be used to
        /// locate the reader in the input text.
        /// </summary>
        public (int LineNumber, int LinePosition) CurrentPosition
        {
            get
            {
                // The reader is fetched once so both coordinates come from the same reader
                // instance.
                var reader = this.GetReader();
                return (reader.LineNumber, reader.LinePosition);
            }
        }

        /// <summary>
        /// Exposes the base decoder's object stack. Every method here that pushes onto it pops in a
        /// finally block.
        /// </summary>
        [ThrowsNothing]
        public Stack<object> Stack => this.GetStack();

        /// <summary>
        /// Reads a DataValue whose members sit at the top level. Both flat flags are set to true,
        /// and the value is read lossily against the supplied metadata or by auto-recognition.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public DataValue ReadFlatTopLevelDataValue([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // recognizedBuiltInTypeList is passed through here. ReadLossyDataValue removes
            // DataValue from it before reading the inner value.
            return ReadLossyDataValue(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType, recognizedBuiltInTypeList, true, true, rawMode, relaxed);
        }

        /// <summary>
        /// Reads a flat top-level or raw-mode variant. FieldMetaData, when present, decides the
        /// shape and type; otherwise both are auto-recognized from the JSON token.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadFlatTopLevelOrRawDataVariant([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            if (fieldMetaData is not null)
            {
                return ReadFlatTopLevelOrRawDataVariantWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, rawMode, recognizedBuiltInTypeList, relaxed);
            }
            else
            {
                return ReadFlatTopLevelOrRawDataVariantAutoRecognize(fieldName, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
            }
        }

        /// <summary>
        /// Ignores the schema, metadata and encoding arguments and reads the whole DataValue with
        /// the base decoder's own ReadDataValue.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public DataValue ReadLosslessDataValue([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType)
        {
            return ReadDataValue(fieldName);
        }

        /// <summary>
        /// Thin public entry point over InnerReadLosslessVariant, which adds the special case for
        /// extension-object variants.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadLosslessVariant([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, bool relaxed)
        {
            return InnerReadLosslessVariant(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType, relaxed);
        }

        /// <summary>
        /// Reads a lossy array of a known built-in type. Three token shapes are handled: a JSON
        /// array of elements, an object carrying Dimensions plus the element list, or anything
        /// else, which is passed through unchanged. With arrayRank 0 no unpacking is tried and the
        /// raw token becomes the variant value.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadLossyArray([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            BuiltInType builtInType, int arrayRank, JsonEncodingType jsonEncodingType, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            var fieldToken = this.GetField(fieldName);
            object value = null;
            if (arrayRank != 0)
            {
                // If this is a true array, unpack its elements.
                if (fieldToken is List<object> array)
                {
                    // A plain JSON array becomes a one-dimensional Variant[]. Each element is read
                    // as a scalar of builtInType, whatever the requested rank.
                    var numberOfElements = array.Count;
                    var elementVariants = new Variant[numberOfElements];
                    for (var index = 0; index < numberOfElements; index++)
                    {
                        // The stack is captured once per element, so the push and its matching pop
                        // in finally act on the same object even if the element read throws.
                        var stack = Stack;
                        try
                        {
                            stack.Push(array[index]);
                            // The field name is null because the element itself was just pushed.
                            // isArrayElement is true so the scalar read treats the value as an
                            // array member.
                            var elementVariant = ReadLossyScalar(null, dataTypeSchemaHeader, true, builtInType, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
                            elementVariants[index] = elementVariant;
                        }
                        finally
                        {
                            stack.Pop();
                        }
                    }

                    value = elementVariants;
                }
                // Was the array written in the "reversible" way?
                else if (fieldToken is Dictionary<string, object> dictionary)
                {
                    // The dimensions object is pushed so that Dimensions is read as its member.
                    // The finally block pops it after both the success and failure paths.
                    Stack.Push(dictionary);
                    try
                    {
                        var dimensions = ReadInt32Array("Dimensions");
                        var elementArray = (List<object>)null;
                        // The element list normally sits under Array. Relaxed mode also accepts
                        // Value. If neither is a JSON array, value stays null and the dimensions
                        // object itself is passed on unchanged.
                        if (dictionary.ContainsKey("Array") && dictionary["Array"] is List<object> arrayElements)
                            elementArray = arrayElements;
                        else if (relaxed && dictionary.ContainsKey("Value") && dictionary["Value"] is List<object> valueElements)
                            elementArray = valueElements;
                        // Each element of the flat list is read as a scalar of builtInType, the
                        // same way as in the plain-array case above.
                        if (elementArray is not null)
                        {
                            var numberOfElements = elementArray.Count;
                            var elementVariants = new Variant[numberOfElements];
                            for (var index = 0; index < numberOfElements; index++)
                            {
                                var stack = Stack;
                                try
                                {
                                    stack.Push(elementArray[index]);
                                    var elementVariant = ReadLossyScalar(null, dataTypeSchemaHeader, true, builtInType, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
                                    elementVariants[index] = elementVariant;
                                }
                                finally
                                {
                                    stack.Pop();
                                }
                            }

                            // The flat element list and the dimension lengths are combined into a
                            // Matrix. For example, Dimensions [2,3] with six elements describes a
                            // 2 by 3 array.
                            Matrix matrix;
                            try
                            {
                                // An ArgumentException from the Matrix constructor is reported as
                                // BadEncodingLimitsExceeded and any other exception as
                                // BadDecodingError. Both keep the original exception as the inner
                                // cause.
                                matrix = new Matrix(elementVariants, builtInType, dimensions.ToArray());
                            }
                            catch (ArgumentException argumentException)
                            {
                                throw new ServiceResultException(StatusCodes.BadEncodingLimitsExceeded, argumentException)
                                    .SetErrorId("95A221D9");
                            }
                            catch (Exception exception)
                            {
                                throw new ServiceResultException(StatusCodes.BadDecodingError, exception)
                                    .SetErrorId("9352FA3C");
                            }

                            // Matrix.ToArray turns the flat elements into a multi-dimensional .NET
                            // array of the given dimensions, which then becomes the variant value.
                            value = matrix.ToArray();
                        }
                    }
                    finally
                    {
                        Stack.Pop();
                    }
                }
            }

            // If above unpacking failed, return the original token.
            value ??= fieldToken;

            // When unpacking failed or was skipped, the value here is the original token.
            return CreateLossyVariant(value, fieldName);
        }

        /// <summary>
        /// Reads a lossy variant without metadata. In flat mode the field itself is the body.
        /// Otherwise the field must be a JSON object whose type member names the built-in type and
        /// whose body member holds the value.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadLossyVariantAutoRecognize([CanBeNull] string fieldName, bool isArrayElement, bool canBeArray, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool flatTopLevelArrayElement, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // A flat value has no type member, so BuiltInType.Null is passed to force full
            // recognition of the type and rank from the token itself.
            if (flatTopLevel)
            {
                // Not a variant in the sense of having a body. We need to recognize the built-in type and array ourselves.
                return ReadLossyVariantBodyAutoRecognize(fieldName, BuiltInType.Null, isArrayElement, canBeArray, jsonEncodingType, true, flatTopLevelArrayElement, rawMode,
                    recognizedBuiltInTypeList, relaxed);
            }

            object objectValue;
            // A missing field, or a field that is not a JSON object, yields Variant.Null rather
            // than an error.
            if (!ReadField(fieldName, out objectValue) || !(objectValue is Dictionary<string, object> value))
            {
                return Variant.Null;
            }

            try
            {
                this.Stack.Push(value);
                // The reversible encodings keep the value under Body. All other encodings use
                // Value.
                var bodyFieldName = jsonEncodingType == JsonEncodingType.Reversible || jsonEncodingType == JsonEncodingType.ReversibleArray ? "Body" : "Value";

                // Optimized encodings name the type member UaType, others Type. JSON integers
                // arrive as long, so only a long is used. For example, a Type of 6 maps to
                // BuiltInType.Int32.
                var typeObject = value.Find(jsonEncodingType.IsOptimized() ? "UaType" : "Type");
                var typeBuiltInType = BuiltInType.Null;
                // Any type member that is not a long leaves typeBuiltInType as Null, so the body's
                // type is auto-recognized instead.
                if (typeObject is long typeObjectLong)
                {
                    var typeObjectInt = (int)typeObjectLong;
                    typeBuiltInType = (BuiltInType)typeObjectInt;
                }

                // The body is read with isArrayElement and flatTopLevel cleared, because it is a
                // member of the pushed variant object and not a top-level value.
                return ReadLossyVariantBodyAutoRecognize(bodyFieldName, typeBuiltInType, false, canBeArray, jsonEncodingType, false, flatTopLevelArrayElement,
                    rawMode, recognizedBuiltInTypeList, relaxed);
            }
            finally
            {
                // Pops the variant object pushed above, even when reading the body throws.
                this.Stack.Pop();
            }
        }

        /// <summary>
        /// Reads a variant body whose type may be unknown. A Null builtInType triggers recognition
        /// of both type and rank; a given type only has its rank determined. The body is then read
        /// as an array or a scalar.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadLossyVariantBodyAutoRecognize([CanBeNull] string fieldName,
            BuiltInType builtInType, bool isArrayElement, bool canBeArray, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool flatTopLevelArrayElement, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            object token = this.GetField(fieldName);

            // Recognize the actual built-in type and array-ness.
            int arrayRank;
            // Auto-recognition can throw ServiceResultException when the token fits no recognized
            // type. The known-type path throws only when the token does not fit that type.
            if (builtInType == BuiltInType.Null)
            {
                var result = RecognizeVariantBodyBuiltInTypeAndArrayRank(fieldName, token, isArrayElement, canBeArray, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
                builtInType = result.BuiltInType;
                arrayRank = result.ArrayRank;
            }
            else
            {
                arrayRank = RecognizeVariantBodyArrayRank(fieldName, builtInType, token, isArrayElement, canBeArray, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
            }

            // Do the reading as in a normal variant field, but with the recognized builtInType and arrayRank.
            if (arrayRank != 0)
            {
                // No schema header is passed on, so auto-recognized extension objects are not
                // matched against structure descriptions here.
                return ReadLossyArray(fieldName, null, builtInType, arrayRank, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
            }

            return ReadLossyScalar(fieldName, null, isArrayElement, builtInType, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
        }

        /// <summary>
        /// Reads one value of a known built-in type from the named field, or from the current stack
        /// top when the name is null, and wraps it in a lossy variant.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadLossyScalar([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            bool isArrayElement, BuiltInType builtInType, JsonEncodingType jsonEncodingType, bool rawMode, IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            object value = null;
            {
                // Most cases use the base decoder's typed readers. ByteString, StatusCode,
                // XmlElement, ExtensionObject, Variant, DiagnosticInfo and DataValue go through
                // the lossy readers below.
                switch (builtInType)
                {
                    case BuiltInType.Boolean:
                        value = ReadBoolean(fieldName);
                        break;
                    case BuiltInType.SByte:
                        value = ReadSByte(fieldName);
                        break;
                    case BuiltInType.Byte:
                        value = ReadByte(fieldName);
                        break;
                    case BuiltInType.Int16:
                        value = ReadInt16(fieldName);
                        break;
                    case BuiltInType.UInt16:
                        value = ReadUInt16(fieldName);
                        break;
                    case BuiltInType.Int32:
                        value = ReadInt32(fieldName);
                        break;
                    case BuiltInType.UInt32:
                        value = ReadUInt32(fieldName);
                        break;
                    case BuiltInType.Int64:
                        value = ReadInt64(fieldName);
                        break;
                    case BuiltInType.UInt64:
                        value = ReadUInt64(fieldName);
                        break;
                    case BuiltInType.Float:
                        value = ReadFloat(fieldName);
                        break;
                    case BuiltInType.Double:
                        value = ReadDouble(fieldName);
                        break;
                    case BuiltInType.String:
                        value = ReadString(fieldName);
                        break;
                    case BuiltInType.ByteString:
                        value = ReadLossyByteString(fieldName, relaxed);
                        break;
                    case BuiltInType.DateTime:
                        value = ReadDateTime(fieldName);
                        break;
                    case BuiltInType.Guid:
                        value = ReadGuid(fieldName);
                        break;
                    case BuiltInType.NodeId:
                        value = ReadNodeId(fieldName);
                        break;
                    case BuiltInType.ExpandedNodeId:
                        value = ReadExpandedNodeId(fieldName);
                        break;
                    case BuiltInType.QualifiedName:
                        value = ReadQualifiedName(fieldName);
                        break;
                    case BuiltInType.LocalizedText:
                        value = ReadLocalizedText(fieldName);
                        break;
                    case BuiltInType.StatusCode:
                        value = ReadLossyStatusCode(fieldName);
                        break;
                    case BuiltInType.XmlElement:
                        value = ReadLossyXmlElement(fieldName, relaxed);
                        break;
                    case BuiltInType.ExtensionObject:
                        value = ReadLossyExtensionObject(fieldName, dataTypeSchemaHeader, jsonEncodingType, relaxed);
                        break;
                    case BuiltInType.Variant:
                        // A nested variant is auto-recognized with canBeArray false, so a nested
                        // value is only accepted as a scalar.
                        value = ReadLossyVariantAutoRecognize(fieldName, isArrayElement, false, jsonEncodingType, false, false, rawMode, recognizedBuiltInTypeList, relaxed);
                        break;
                    case BuiltInType.DiagnosticInfo:
                        value = ReadLossyDiagnosticInfo(fieldName);
                        break;
                    case BuiltInType.DataValue:
                        // A nested DataValue is read without schema or metadata and with the flat
                        // flags cleared, because it sits inside another value.
                        value = ReadLossyDataValue(fieldName, null, null, jsonEncodingType, recognizedBuiltInTypeList, false, false, rawMode, relaxed);
                        break;
                    case BuiltInType.Enumeration:
                    case BuiltInType.Number:
                    case BuiltInType.Integer:
                    case BuiltInType.UInteger:
                        // These abstract built-in types have no reader and are rejected with an
                        // error id.
                        throw new ServiceResultException($"Reading lossy variant primitives of built-in type '{builtInType}' not yet implemented in OPC UA JSON decoder.")
                            .SetErrorId("1AF720D4");
                    // Null and any unlisted built-in type leave value null, which
                    // CreateLossyVariant receives as-is.
                    case BuiltInType.Null:
                    default:
                        break;
                }

                return CreateLossyVariant(value, fieldName);
            }
        }

        /// <summary>
        /// Reads a DataValue in raw mode. Both flat flags are cleared and rawMode is forced to
        /// true.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public DataValue ReadPureRawModeDataValue([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            return ReadLossyDataValue(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType, recognizedBuiltInTypeList, false, false, true, relaxed);
        }

        /// <summary>
        /// Raw-mode variant read. With FieldMetaData the shape follows the metadata; without it the
        /// type and rank are auto-recognized with canBeArray true.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadPureRawModeVariant([CanBeNull] string fieldName, DataTypeSchemaHeader dataTypeSchemaHeader,
            FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            if (fieldMetaData is not null)
            {
                return ReadPureRawModeVariantWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, recognizedBuiltInTypeList, relaxed);
            }
            else
            {
                return ReadPureRawModeVariantAutoRecognize(fieldName, jsonEncodingType, recognizedBuiltInTypeList, relaxed);
            }
        }

        /// <summary>
        /// Forwards to the JsonDecoder2Extension helper, passing this decoder as the target.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadVariantArrayBody([CanBeNull] string fieldName, BuiltInType builtInType)
        {
            return JsonDecoder2Extension.ReadVariantArrayBody(this, fieldName, builtInType);
        }

        /// <summary>
        /// Forwards to the JsonDecoder2Extension helper. The lossy body readers below call it for
        /// most scalar built-in types.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        public Variant ReadVariantBody([CanBeNull] string fieldName, BuiltInType builtInType)
        {
            return JsonDecoder2Extension.ReadVariantBody(this, fieldName, builtInType);
        }

        /// <summary>
        /// Turns a JSON object into StructureCustomData. Each member becomes a CustomData entry
        /// keyed by member name. A structure description, when given, supplies each member's
        /// declared data type.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        [NotNull]
        private StructureCustomData ConvertDictionaryToStructureCustomData([NotNull] [ItemCanBeNull] Dictionary<string, object> dictionary, [CanBeNull] string fieldName,
            [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] StructureDescription structureDescription,
            [NotNull] ExpandedNodeId typeId, JsonEncodingType jsonEncodingType, bool relaxed)
        {
            // When the type id carries only a namespace index, the matching URI from the context's
            // namespace table is attached. Empty URIs and the standard OPC UA namespace are left
            // out.
            var actualTypeId = typeId;
            // For example, a type id in namespace index 2 gets the URI stored at index 2 of the
            // table. A type id that already has a URI is kept as is.
            if (actualTypeId.NamespaceUri.AsNullWhenEmpty() is null && Context?.NamespaceUris?.GetString(actualTypeId.NamespaceIndex) is { } namespaceUri && !string.IsNullOrEmpty(namespaceUri) && namespaceUri != "http://opcfoundation.org/UA/")
            {
                actualTypeId = new ExpandedNodeId(typeId.Identifier, typeId.NamespaceIndex, namespaceUri, typeId.ServerIndex);
            }
            
            // Create the dictionary
            var fieldCustomDataDictionary = new Dictionary<string, CustomData>();
            // Members are converted one by one. Members with no matching StructureField still
            // convert, with a null data type.
            foreach (var pair in dictionary)
            {
                // Construct CustomData item for the field
                var structureFieldName = pair.Key;
                var field = pair.Value;
                // The field definition is matched by exact name. When the description is missing
                // or has no field of that name, structureField is null.
                StructureField structureField = structureDescription?.StructureDefinition?.Fields?.FirstOrDefault(field => field.Name == structureFieldName);
                var fieldCustomData = ConvertStructureFieldToCustomData(field, structureFieldName, dataTypeSchemaHeader, structureField, jsonEncodingType, relaxed);

                fieldCustomDataDictionary.AddNew(structureFieldName, fieldCustomData);
            }

            return new StructureCustomData(actualTypeId, dataTypeSchemaHeader, Context.NamespaceUris, fieldCustomDataDictionary);
        }

        [Throws(typeof(ServiceResultException))]
        [NotNull]
        private CustomData ConvertStructureFieldToCustomData([CanBeNull] object token,
            [CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] StructureField structureField, JsonEncodingType jsonEncodingType, bool relaxed)
        {
            ExpandedNodeId dataTypeId = structureField?.DataType ?? ExpandedNodeId.Null;

            // The null check always uses ReversibleArray rules, whatever encoding the caller uses.
            // A null token becomes SimpleCustomData with a null value.
            if (JsonDecoderUtilities.IsNull(token, JsonEncodingType.ReversibleArray) == Sign.Plus)
            {
                // Create null CustomData
                return new SimpleCustomData(dataTypeId, dataTypeSchemaHeader, Context.NamespaceUris, null);
            }
            else
            {
                switch (token)
                {
                    // Dictionary is matched before IEnumerable because a dictionary is also
                    // enumerable. Without this order, nested objects would turn into arrays of
                    // key-value pairs.
                    case Dictionary<string, object> dictionary:
                        {
                            // Possibly structured data type where we might need to recurse

                            // See if we can find the structure type description
                            StructureDescription structureDescription = dataTypeSchemaHeader?.FindStructureDataType(dataTypeId.GetInnerOrNullNodeId());

                            return ConvertDictionaryToStructureCustomData(dictionary, fieldName, dataTypeSchemaHeader, structureDescription, dataTypeId, jsonEncodingType, relaxed);
                        }
                    // String also implements IEnumerable, so this case must stay ahead of the
                    // enumerable case or text would decode as an array of characters.
                    case string text:
                        {
                            // A special case for string - construct explicitly with string datatype to
                            // prevent it from being decoded as enum because builtintype/string + nodeid/0
                            // are interchangeable in extension objects from the .NET stack. We hope it is not
                            // enforced that it cannot be anything else than string for lossy data type, so
                            // we leave the dataTypeId as is, pointng to string.
                            return new SimpleCustomData(Opc.Ua.DataTypeIds.String, dataTypeSchemaHeader, Context.NamespaceUris, text);
                        }
                    // Each element is converted recursively with the same structureField, so the
                    // array and its elements carry the same declared data type.
                    case System.Collections.IEnumerable ienumerable:
                        {
                            return new ArrayCustomData(dataTypeId, dataTypeSchemaHeader, Context.NamespaceUris, ienumerable.Cast<object>().Select(o =>
                                    ConvertStructureFieldToCustomData(o, fieldName, dataTypeSchemaHeader, structureField, jsonEncodingType, relaxed))
                                .ToArray());
                        }
                    // Numbers, booleans and other plain tokens are stored unchanged under the
                    // declared data type.
                    default:
                        {
                            // Create CustomData that just stores the value ready as-is
                            return new SimpleCustomData(dataTypeId, dataTypeSchemaHeader, Context.NamespaceUris, token);
                        }
                }
            }
        }

        /// <summary>
        /// Works out the array rank of a field from its JSON shape. Optimized encodings use a list
        /// for rank 1 or a Dimensions member for higher ranks. Other encodings count list nesting
        /// depth.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private int GetFieldRank([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType)
        {
            var fieldValue = this.GetField(fieldName);
            // For example, in optimized form {"Dimensions":[2,3], ...} gives rank 2 and a bare
            // list gives 1. Any other token gives 0.
            if (jsonEncodingType.IsOptimized())
            {
                if (fieldValue is List<object>)
                {
                    return 1;
                }

                if (fieldValue is Dictionary<string, object> dictionary && dictionary.TryGetValue("Dimensions", out var dimensions))
                {
                    if (dimensions is List<object> dimensionsList)
                    {
                        return dimensionsList.Count;
                    }
                }

                return 0;
            }

            int arrayRank = 0;
            // Only the first element is followed at each level. For example, [[1,2],[3,4]] gives 2
            // and [] gives 1, because the empty list stops the descent after counting its own
            // level.
            while (fieldValue is List<object> readerArray)
            {
                // Array.
                arrayRank++;

                // Swap to the first element of the array.
                fieldValue = readerArray.Count == 0 ? null : readerArray[0];
            }

            // A non-list field gives rank 0.
            return arrayRank;
        }

        /// <summary>
        /// Lossless variant read with one special case. A variant whose type member is 22
        /// (ExtensionObject in OPC UA's built-in type numbering) is decoded into
        /// StructureCustomData. Every other variant goes to the base ReadVariant.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant InnerReadLosslessVariant([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType, bool relaxed)
        {
            var fieldDictionary = this.GetField(fieldName) as Dictionary<string, object>;
            var fieldIsOptimized = jsonEncodingType.IsOptimized();
            // Only a boxed long 22 matches the comparison below, which fits integers parsed from
            // JSON. A missing or non-object field leaves fieldValueType null.
            var fieldValueType = fieldDictionary?.Find(fieldIsOptimized ? "UaType" : "Type");

            // ExtensionObjects get special handling to preserve them as strongly typed normally.
            if (22L.Equals(fieldValueType))
            {
                // The already-fetched field object is passed along so the extension-object reader
                // does not look it up again.
                return ReadLosslessExtensionObject(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType, fieldDictionary, relaxed);
            }

            return ReadVariant(fieldName);
        }

        /// <summary>
        /// Auto-recognized flat variant: arrays are allowed and both flat flags are set.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadFlatTopLevelOrRawDataVariantAutoRecognize([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            return ReadLossyVariantAutoRecognize(fieldName, false, true, jsonEncodingType, true, true, rawMode, recognizedBuiltInTypeList, relaxed);
        }

        /// <summary>
        /// Metadata-driven flat variant. All three flat flags are true and isArrayElement is false.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadFlatTopLevelOrRawDataVariantWithFieldMetaData([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            return ReadLossyVariantWithFieldMetaData(fieldName, false, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, true, true, true, rawMode, recognizedBuiltInTypeList, relaxed);
        }

#pragma warning disable IDE0058
        /// <summary>
        /// Decodes an extension object held in a lossless variant into StructureCustomData when its
        /// body is structured JSON. Every other form falls back to the base ReadVariant.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLosslessExtensionObject([CanBeNull] string fieldName,
            [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] FieldMetaData fieldMetaData, JsonEncodingType jsonEncodingType,
            [CanBeNull] [ItemCanBeNull] IDictionary<string, object> fieldDictionary, bool relaxed)
        {
            var fieldIsOptimized = jsonEncodingType.IsOptimized();

            // Member names differ by encoding. Optimized JSON uses Value, UaEncoding and UaTypeId;
            // the other encodings use Body, Encoding and TypeId.
            var bodyFieldName = fieldIsOptimized ? "Value" : "Body";
            var encodingFieldName = fieldIsOptimized ? "UaEncoding" : "Encoding";
            var typeFieldName = fieldIsOptimized ? "UaTypeId" : "TypeId";
            var bodyToken = (fieldDictionary?.Find(bodyFieldName)) as Dictionary<string, object>;

            // Only a body object with no encoding member, or an encoding of long 0, is treated as
            // structured JSON. Other encodings take the base-decoder path at the end.
            if (bodyToken is not null && (!bodyToken.ContainsKey(encodingFieldName) || 0L.Equals(bodyToken[encodingFieldName])))
            {
                // The type id is read as a member of the body object, so the body is pushed for
                // just that read and popped right after.
                Stack.Push(bodyToken);

                ExpandedNodeId actualTypeId;
                try
                {
                    actualTypeId = this.ReadExpandedNodeId(typeFieldName) ?? ExpandedNodeId.Null;
                }
                finally
                {
                    Stack.Pop();
                }


                // In optimized form the extension object's members sit next to its type id in the
                // same object. Otherwise they are nested under a further Body member.
                object innerBodyToken = fieldIsOptimized
                    ? bodyToken
                    : bodyToken.Find("Body");

                if (innerBodyToken is null)
                {
                    throw new ServiceResultException("The 'Body' field of JSON-encoded extension object is missing in OPC UA reversible JSON decoder when reading field '" +
                        fieldName + "'.")
                        .SetErrorId("71DE9932");
                }

                // The structure conversion needs a JSON object. A string, number or array here is
                // rejected, with the token's runtime type named in the message.
                if (!(innerBodyToken is Dictionary<string, object> actualBody))
                {
                    throw new ServiceResultException(
                            $"The OPC UA reversible JSON decoder expected a JSON object for the body of JSON-encoded extension object when reading field '{fieldName}', but received \"{innerBodyToken.GetType()}\" instead.")
                        .SetErrorId("3092E6C4");
                }


                // Optimized bodies still contain the extension object's bookkeeping members. Those
                // named in OptimizedExtensionObjectFieldNameSet are removed so they do not appear
                // as structure fields.
                var cleanedUpValue = jsonEncodingType.IsOptimized()
                    ? actualBody.Where(pair => !JsonDecoderUtilities.OptimizedExtensionObjectFieldNameSet.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value)
                    : actualBody;

                StructureDescription structureDescription = dataTypeSchemaHeader?.FindStructureDataType(actualTypeId.GetInnerOrNullNodeId());

                var customData = ConvertDictionaryToStructureCustomData(cleanedUpValue, fieldName, dataTypeSchemaHeader, structureDescription, actualTypeId, jsonEncodingType, relaxed);

                return CreateLosslessVariant(customData, fieldName);
            }

            // Either the extension object was null, undefined, or defined in the standard
            // way with Type, TypeId, Encoding, Body.
            return ReadVariant(fieldName);
        }
#pragma warning restore IDE0058

        /// <summary>
        /// Reads a ByteString lossily. Strict mode requires the usual encoding. Relaxed mode also
        /// accepts plain text: text that does not decode as base64 is converted with ToByteArray.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private byte[] ReadLossyByteString([CanBeNull] string fieldName, bool relaxed)
        {
            if (relaxed)
            {
                // The field is first read as a string, so relaxed mode can look at the raw text
                // before deciding how to decode it.
                var variant = ReadVariantBody(fieldName, BuiltInType.String);
                var text = (string)variant.Value;
                // A null string yields a null byte array.
                if (text is null)
                    return null;
                else if (ConvertUtilities.CanBeBase64String(text))
                {
                    try
                    {
                        // Text that looks like base64 is decoded as a ByteString. Only a
                        // BadDecodingError is swallowed, and decoding then falls back to the text;
                        // other failures propagate.
                        return ReadByteString(fieldName);
                    }
                    catch (ServiceResultException serviceResultException) when (serviceResultException.StatusCode == StatusCodes.BadDecodingError)
                    {
                        // Fallback to string.
                    }
                }

                // Reached when the text is not base64-like or base64 decoding failed with
                // BadDecodingError.
                return text.ToByteArray();
            }
            else
            {
                return ReadByteString(fieldName);
            }
        }

        /// <summary>
        /// Resolves dataTypeId to a structure description in the schema and reads the field as that
        /// structure. A null type id yields Variant.Null. An unknown type id throws.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private Variant ReadLossyStructureDataTypeWithFieldMetaData([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] ExpandedNodeId dataTypeId, bool rawMode, bool relaxed)
        {
            // With no type id to resolve, no structure lookup is possible, so the variant is
            // empty.
            if (dataTypeId.IsNull)
            {
                return Variant.Null;
            }

            StructureDescription structureDescription = dataTypeSchemaHeader.FindStructureDataType(dataTypeId.GetInnerOrNullNodeId());

            if (structureDescription is not null)
            {
                return ReadLossyStructureDataTypeWithFieldMetaData(fieldName, dataTypeSchemaHeader, jsonEncodingType, structureDescription, dataTypeId, relaxed);
            }

            throw new ServiceResultException($"The OPC UA lossy JSON decoder found no type description for data type {dataTypeId} in the data type schema reading field '{fieldName}'.")
                .SetErrorId("43881F28");
        }

        /// <summary>
        /// Reads a DataValue lossily. Returns null when the field is absent. The value is read by
        /// metadata or auto-recognition, and the status and timestamps are read as members of the
        /// field's object.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private DataValue ReadLossyDataValue([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] FieldMetaData fieldMetaData,
            JsonEncodingType jsonEncodingType, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool flatTopLevel, bool flatTopLevelExtensionObject, bool rawMode, bool relaxed)
        {
            var token = this.GetObject(fieldName, true);
            if (token is null)
            {
                return null;
            }

            // DataValue is removed from the recognized types, so the inner value cannot itself be
            // recognized as a DataValue.
            var builtInTypeList = recognizedBuiltInTypeList.Where(type => type != BuiltInType.DataValue).ToList();
            var value = new DataValue();
            bool isOptimized = jsonEncodingType.IsOptimized();
            // In optimized form the value is read from the field itself before the object is
            // pushed, so the read runs against the outer context by name.
            if (isOptimized)
            {
                value.Value = ReadLossyVariant(fieldName, dataTypeSchemaHeader, fieldMetaData, false, jsonEncodingType, false, flatTopLevel, flatTopLevelExtensionObject, rawMode, builtInTypeList, relaxed);
            }

            // The DataValue object is pushed so the named members below are read from it. The
            // finally block pops it.
            this.Stack.Push(token);
            try
            {
                if (!isOptimized)
                {
                    value.Value = ReadLossyVariant("Value", dataTypeSchemaHeader, fieldMetaData, false, jsonEncodingType, false, false, false, rawMode, builtInTypeList, relaxed);
                }

                // The status normally sits under Status. Relaxed mode accepts StatusCode, but only
                // when Status is absent.
                var statusCodeFieldName = (relaxed && !this.HasField("Status") && this.HasField("StatusCode")) ? "StatusCode" : "Status";
                value.StatusCode = ReadLossyStatusCode(statusCodeFieldName);
                value.SourceTimestamp = ReadDateTime("SourceTimestamp");
                value.SourcePicoseconds = ReadUInt16("SourcePicoseconds");
                value.ServerTimestamp = ReadDateTime("ServerTimestamp");
                value.ServerPicoseconds = ReadUInt16("ServerPicoseconds");
            }
            finally
            {
                Stack.Pop();
            }

            return value;
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private DiagnosticInfo ReadLossyDiagnosticInfo([CanBeNull] string fieldName)
        {
            return ReadDiagnosticInfo(fieldName);
        }

        /// <summary>
        /// Reads an extension object lossily, returning StructureCustomData for structured bodies,
        /// the raw text for string bodies, or null.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private object ReadLossyExtensionObject([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, JsonEncodingType jsonEncodingType, bool relaxed)
        {
            // In ReversibleArray encoding no type or encoding member is read. With encoding -1 the
            // body reader skips the structured branch, so the result is the field's text when it
            // is a JSON string and null otherwise.
            if (jsonEncodingType == JsonEncodingType.ReversibleArray)
            {
                int encoding = -1;
                ExpandedNodeId typeId = ExpandedNodeId.Null;
                return ReadLossyExtensionObjectBody(fieldName, dataTypeSchemaHeader, jsonEncodingType, encoding, typeId, relaxed);
            }
            // Read the type and body.
            ExpandedNodeId actualTypeId;
            int encoding2;
            // The extension-object token is pushed so its type id and encoding are read as its
            // members.
            this.Stack.Push(this.GetField(fieldName));
            try
            {
                string bodyFieldName;
                if (jsonEncodingType.IsOptimized())
                {
                    actualTypeId = this.ReadExpandedNodeId("UaTypeId") ?? ExpandedNodeId.Null;
                    encoding2 = this.ReadInt32("UaEncoding");
                    // An optimized encoding of 0 means the members sit alongside UaTypeId and
                    // UaEncoding in the same object, so no separate body member is named.
                    bodyFieldName = encoding2 == 0 ? null : "UaBody";
                }
                else
                {
                    actualTypeId = this.ReadExpandedNodeId("TypeId") ?? ExpandedNodeId.Null;
                    encoding2 = this.ReadInt32("Encoding");
                    bodyFieldName = "Body";
                }
                // If null, the original value is considered the body (possibly in a variant) and type and encoding are ignored/ non-existent.
                if (bodyFieldName is not null)
                {
                    // This return happens inside the try, so the body is read while the extension
                    // object is still pushed. The finally block pops it afterwards.
                    return ReadLossyExtensionObjectBody(bodyFieldName, dataTypeSchemaHeader, jsonEncodingType, encoding2, actualTypeId, relaxed);
                }
            }
            finally
            {
                Stack.Pop();
            }
            // Reached only for the optimized encoding-0 form. The stack has been popped, so the
            // original field is read again from the outer context and used as the body.
            return ReadLossyExtensionObjectBody(fieldName, dataTypeSchemaHeader, jsonEncodingType, encoding2, actualTypeId, relaxed);
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private object ReadLossyExtensionObjectBody([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, JsonEncodingType jsonEncodingType, int encodingOrMinusOneForUnknown, [NotNull] ExpandedNodeId typeId, bool relaxed)
        {
            // Only encodings 0 and 4 take the structured path, and the body must then be a JSON
            // object. A missing object yields null.
            if (encodingOrMinusOneForUnknown == 0 || encodingOrMinusOneForUnknown == 4)
            {
                bool optimized = jsonEncodingType.IsOptimized();
                var token = this.GetObject(fieldName, true);
                if (token is null)
                    return null;
                // In optimized form the bookkeeping members listed in
                // OptimizedExtensionObjectFieldNameSet are removed before the remaining members
                // are converted.
                var value = optimized ? token.Where(pair => !JsonDecoderUtilities.OptimizedExtensionObjectFieldNameSet.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value) : token;

                StructureDescription structureDescription = dataTypeSchemaHeader?.FindStructureDataType(typeId.GetInnerOrNullNodeId());
                return ConvertDictionaryToStructureCustomData(value, fieldName, dataTypeSchemaHeader, structureDescription, typeId, jsonEncodingType, relaxed);
            }

            // For other encodings a JSON string body is returned unchanged. Any other token yields
            // null.
            if (this.GetField(fieldName) is string tokenAsString)
            {
                return tokenAsString;
            }

            return null;
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private StatusCode ReadLossyStatusCode([CanBeNull] string fieldName)
        {
            return ReadStatusCode(fieldName);
        }

        /// <summary>
        /// Reads a field as a structure of a known description. A missing or null field yields
        /// Variant.Null. Expected failures are enriched with the structure's name and rethrown.
        /// </summary>
        [Throws(typeof(ServiceResultException))]
        private Variant ReadLossyStructureDataTypeWithFieldMetaData([CanBeNull] string fieldName,
            [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            JsonEncodingType jsonEncodingType,
            [NotNull] StructureDescription structureDescription, [NotNull] ExpandedNodeId dataTypeId, bool relaxed)
        {
            try
            {
                if (relaxed)
                {
                    // In relaxed mode an explicit JSON null is accepted as an empty variant before
                    // the field is read as an object.
                    if (JsonDecoderUtilities.IsNull(this.GetField(fieldName), jsonEncodingType) == Sign.Plus)
                        return Variant.Null;
                }

                var token = this.GetObject(fieldName, true);
                if (token is null)
                    return Variant.Null;
                var structureCustomData = ConvertDictionaryToStructureCustomData(token, fieldName, dataTypeSchemaHeader, structureDescription, dataTypeId, jsonEncodingType, relaxed);
                return CreateLossyVariant(structureCustomData, fieldName);
            }
            catch (Exception exception) when (JsonDecoderUtilities.IsExpectedException(exception))
            {
                // Failures that JsonDecoderUtilities.IsExpectedException recognizes get an
                // improved message and a detail naming the structure. The rethrow keeps the
                // original exception. Unexpected exceptions pass through untouched.
                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                exception.AddDetail($"Reading lossy structure data type '{structureDescription.Name}'.");
                throw;
            }
        }

        /// <summary>
        /// Chooses between the metadata-driven read and auto-recognition. Auto-recognition allows
        /// arrays here.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariant([CanBeNull] string fieldName, [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] FieldMetaData fieldMetaData,
            bool isArrayElement, JsonEncodingType jsonEncodingType,
            bool flatTopLevel, bool flatTopLevelArrayElement, bool flatTopLevelExtensionObject, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            if (fieldMetaData is not null)
            {
                return ReadLossyVariantWithFieldMetaData(fieldName, isArrayElement, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
            }
            else
            {
                return ReadLossyVariantAutoRecognize(fieldName, isArrayElement, true, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
            }
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariantArrayWithFieldMetaData([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData,
            int minimumRank, int maximumRank, bool flatTopLevel, bool flatTopLevelArrayElement, bool flatTopLevelExtensionObject, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // A missing field yields Variant.Null before any rank check, so an absent array is not
            // reported as a rank error.
            if (this.GetField(fieldName) == null)
            {
                return Variant.Null;
            }

            // When at most rank 1 is allowed, the field is read directly as a vector, without
            // computing or checking its rank.
            if (maximumRank == 1)
            {
                return ReadLossyVariantVectorWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
            }

            // The measured rank must fall within [minimumRank, maximumRank]. For example,
            // ValueRank 2 gives bounds 2 and 2: [[1,2],[3,4]] passes, while a flat list (rank 1)
            // or a scalar (rank 0) throws.
            int fieldRank = GetFieldRank(fieldName, jsonEncodingType);
            if (fieldRank < minimumRank)
            {
                throw
                    new ServiceResultException($"The field rank ({fieldRank}) of field '{fieldName}' is below the minimum rank ({minimumRank}) in OPC UA lossy JSON decoder.")
                        .SetErrorId("846C8C1E");
            }

            if (fieldRank > maximumRank)
            {
                throw
                    new ServiceResultException($"The field rank ({fieldRank}) of field '{fieldName}' is above the maximum rank ({maximumRank}) in OPC UA lossy JSON decoder.")
                        .SetErrorId("10C39F9F");
            }

            // A measured rank of 1 is read as a vector. Note that flatTopLevel is passed in both
            // flat positions on this call.
            if (fieldRank == 1)
            {
                return ReadLossyVariantVectorWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevel, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
            }

            // Ranks above 1 are read as multi-dimensional arrays, using the built-in type from the
            // metadata.
            return ReadLossyArray(fieldName, dataTypeSchemaHeader, (BuiltInType)fieldMetaData.BuiltInType, fieldRank, jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
        }

        /// <summary>
        /// Reads a JSON array field as a collection of variants, auto-recognizing each element. A
        /// missing array field yields an empty collection, not null.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [NotNull]
        [ItemNotNull]
        private VariantCollection ReadLossyVariantVectorOfVariant([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType, bool flatTopLevel, bool flatTopLevelArrayElement, bool flatTopLevelExtensionObject, bool rawMode, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            VariantCollection result = new VariantCollection();
            if (!this.ReadArrayField(fieldName, out List<object> array))
            {
                return result;
            }

            for (int i = 0; i < array.Count; i++)
            {
                try
                {
                    // Each element is pushed and read with a null name and no metadata, with
                    // isArrayElement true. The element is popped even when its read throws.
                    Stack.Push(array[i]);
                    Variant value = ReadLossyVariant(null, null, null, true, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
                    result.Add(value);
                }
                finally
                {
                    Stack.Pop();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a JSON array of XML text into an XmlElementCollection. A missing field gives an
        /// empty collection. Elements that read as null are added as null entries.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [NotNull]
        [ItemCanBeNull]
        private XmlElementCollection ReadLossyVariantVectorOfXmlElement([CanBeNull] string fieldName, bool relaxed)
        {
            XmlElementCollection result = new XmlElementCollection();
            if (!this.ReadArrayField(fieldName, out List<object> array))
            {
                return result;
            }

            for (int i = 0; i < array.Count; i++)
            {
                try
                {
                    Stack.Push(array[i]);
                    XmlElement value = ReadLossyXmlElement(null, relaxed);
                    result.Add(value);
                }
                finally
                {
                    Stack.Pop();
                }
            }

            return result;
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariantVectorWithFieldMetaData([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData,
            bool flatTopLevel, bool flatTopLevelArrayElement, bool flatTopLevelExtensionObject, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            // Variant and XmlElement arrays are built here element by element. ExtensionObject and
            // the remaining types go to the base array-body reader. Enumeration is rejected.
            BuiltInType builtInType = (BuiltInType)fieldMetaData.BuiltInType;
            switch (builtInType)
            {
                case BuiltInType.XmlElement:
                    return new Variant(ReadLossyVariantVectorOfXmlElement(fieldName, relaxed), TypeInfo.Arrays.XmlElement);
                case BuiltInType.Variant:
                    return new Variant(ReadLossyVariantVectorOfVariant(fieldName, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed), TypeInfo.Arrays.Variant);
                case BuiltInType.ExtensionObject:
                    return this.ReadVariantArrayBody(fieldName, builtInType);
                case BuiltInType.Enumeration:
                    throw new ServiceResultException($"Reading lossy variant arrays of built-in type '{builtInType}' not yet implemented in OPC UA JSON decoder.")
                        .SetErrorId("10A4A12E");
                default:
                    return this.ReadVariantArrayBody(fieldName, builtInType);
            }
        }

        /// <summary>
        /// Reads a variant body of a known built-in type. Most types use the base body reader.
        /// ByteString and XmlElement use the relaxed-capable readers. Null and ExtensionObject
        /// bodies are decoded as structures or extension objects.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariantBody([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [CanBeNull] DataTypeSchemaHeader dataTypeSchemaHeader, [CanBeNull] FieldMetaData fieldMetaData,
            BuiltInType builtInType, bool rawMode, bool relaxed)
        {
            switch (builtInType)
            {
                case BuiltInType.Enumeration:
                case BuiltInType.Number:
                case BuiltInType.Integer:
                case BuiltInType.UInteger:
                    throw new ServiceResultException($"Reading lossy variant primitives of built-in type '{builtInType}' not yet implemented in OPC UA JSON decoder.")
                        .SetErrorId("1AF720D4");
                case BuiltInType.NodeId:
                case BuiltInType.ExpandedNodeId:
                case BuiltInType.StatusCode:
                case BuiltInType.QualifiedName:
                case BuiltInType.LocalizedText:
                case BuiltInType.DataValue:
                case BuiltInType.DiagnosticInfo:
                    return this.ReadVariantBody(fieldName, builtInType);
                case BuiltInType.Boolean:
                case BuiltInType.SByte:
                case BuiltInType.Byte:
                case BuiltInType.Int16:
                case BuiltInType.UInt16:
                case BuiltInType.Int32:
                case BuiltInType.UInt32:
                case BuiltInType.Int64:
                case BuiltInType.UInt64:
                case BuiltInType.Float:
                case BuiltInType.Double:
                case BuiltInType.String:
                case BuiltInType.DateTime:
                case BuiltInType.Guid:
                    return this.ReadVariantBody(fieldName, builtInType);
                case BuiltInType.ByteString:
                    return new Variant(ReadLossyByteString(fieldName, relaxed), Opc.Ua.TypeInfo.Scalars.ByteString);
                case BuiltInType.XmlElement:
                    return new Variant(ReadLossyXmlElement(fieldName, relaxed), Opc.Ua.TypeInfo.Scalars.XmlElement);
                case BuiltInType.Null:
                case BuiltInType.ExtensionObject:
                    {
                        // A schema header lets the body be decoded against the structure named by
                        // the metadata's data type. Without a header the generic lossy
                        // extension-object reader is used, with no schema.
                        ExpandedNodeId dataTypeId = fieldMetaData?.DataType ?? ExpandedNodeId.Null;
                        return dataTypeSchemaHeader is not null ? ReadLossyStructureDataTypeWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, dataTypeId, rawMode, relaxed) : CreateLossyVariant(ReadLossyExtensionObject(fieldName, null, jsonEncodingType, relaxed), fieldName);
                    }
                // For this built-in type value, relaxed mode reads the body as a String. Strict
                // mode reads it with the value itself.
                case (BuiltInType)79:
                    if (relaxed)
                    {
                        return this.ReadVariantBody(fieldName, BuiltInType.String);
                    }
                    else
                    {
                        return this.ReadVariantBody(fieldName, builtInType);
                    }
                case BuiltInType.Variant:
                default:
                    return this.ReadVariantBody(fieldName, builtInType);
            }
        }

        /// <summary>
        /// Reads a scalar described by metadata. A Variant type falls back to auto-recognition
        /// without arrays. A flat value is read directly as the body. Otherwise the field is a
        /// variant object whose Body or Value member holds the value.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariantScalarWithFieldMetaData([CanBeNull] string fieldName, bool isArrayElement, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData, bool flatTopLevel, bool flatTopLevelArrayElement, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            BuiltInType builtInType = (BuiltInType)fieldMetaData.BuiltInType;
            if (builtInType == BuiltInType.Variant)
            {
                return ReadLossyVariantAutoRecognize(fieldName, isArrayElement, false, jsonEncodingType, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
            }

            // In flat mode there is no wrapping object, so the field name addresses the value
            // directly.
            if (flatTopLevel)
            {
                // Not a variant in the sense of having a body.
                return ReadLossyVariantBody(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, builtInType, rawMode, relaxed);
            }

            // The field is fetched as an object and pushed so the body member can be read from it.
            // The second argument is true only for relaxed reads that are not array elements.
            Dictionary<string, object> dictionary = this.GetObject(fieldName, !isArrayElement && relaxed);
            try
            {
                Stack.Push(dictionary);
                // The reversible encodings keep the value under Body, all others under Value,
                // matching ReadLossyVariantAutoRecognize.
                bool fieldIsTypedJson = (jsonEncodingType == JsonEncodingType.Reversible || jsonEncodingType == JsonEncodingType.ReversibleArray);
                string bodyFieldName = fieldIsTypedJson ? "Body" : "Value";
                return ReadLossyVariantBody(bodyFieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, builtInType, rawMode, relaxed);
            }
            finally
            {
                Stack.Pop();
            }
        }

        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadLossyVariantWithFieldMetaData([CanBeNull] string fieldName, bool isArrayElement, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData, bool flatTopLevel, bool flatTopLevelArrayElement, bool flatTopLevelExtensionObject, bool rawMode,
            [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            object token = this.GetField(fieldName);
            // The metadata's ValueRank chooses the read path, using the standard OPC UA value-rank
            // constants plus explicit positive ranks.
            int valueRank = fieldMetaData.ValueRank;
            switch (valueRank)
            {
                // ScalarOrOneDimension: a JSON list is read as a vector and any other token as a
                // scalar.
                case ValueRanks.ScalarOrOneDimension:
                    // It can be scalar or vector.
                    if (token is not List<object>)
                    {
                        // It is not a vector but a plain scalar value.
                        return ReadLossyVariantScalarWithFieldMetaData(fieldName, isArrayElement, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
                    }

                    // It is a vector.
                    return ReadLossyVariantVectorWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
                // Any: a token that ShallowIsArray reports as an array is read with ranks 1 up to
                // int.MaxValue. Everything else is read as a scalar.
                case ValueRanks.Any:
                    // It can be a scalar or an array of any rank.
                    if (JsonDecoderUtilities.ShallowIsArray(token, jsonEncodingType) == Sign.Plus)
                    {
                        // It is rank 1 or higher.
                        return ReadLossyVariantArrayWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, 1, int.MaxValue, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
                    }
                    else
                    {
                        // It is a plain scalar value.
                        return ReadLossyVariantScalarWithFieldMetaData(fieldName, isArrayElement, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
                    }
                // Scalar: the token is always read as a scalar, even when it is a JSON list.
                case ValueRanks.Scalar:
                    // It is a plain scalar value - perhaps really a vector of length 1, but that is not supported. Not a vector or any other array.
                    return ReadLossyVariantScalarWithFieldMetaData(fieldName, isArrayElement, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, flatTopLevel, flatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
                // OneOrMoreDimensions: the field must have rank 1 or more, with no upper bound.
                case ValueRanks.OneOrMoreDimensions:
                    // It can be vector (= rank 1) or higher, but the actual rank is not being specified.
                    return ReadLossyVariantArrayWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, 1, int.MaxValue, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
                // Remaining negative ranks are rejected. A positive rank n requires exactly n
                // dimensions; for example, ValueRank 3 sets both bounds to 3.
                default:
                    if (valueRank < 0)
                        throw new ServiceResultException($"Invalid ValueRank ({valueRank}) in FieldMetaData for field '{fieldMetaData.Name}' in OPC UA JSON decoder, reading lossy variant.")
                            .SetErrorId("A998B039");

                    // The rank is being specified.
                    return ReadLossyVariantArrayWithFieldMetaData(fieldName, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, valueRank, valueRank, flatTopLevel, flatTopLevelArrayElement, flatTopLevelExtensionObject, rawMode, recognizedBuiltInTypeList, relaxed);
            }
        }

        /// <summary>
        /// Reads an XML element from a JSON string. Returns null for a null string. In relaxed
        /// mode, base64-looking text is first tried as UTF-8 bytes holding the XML.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        [CanBeNull]
        private XmlElement ReadLossyXmlElement([CanBeNull] string fieldName, bool relaxed)
        {
            string text = this.ReadString(fieldName);
            // Decoding is attempted only in relaxed mode and only for non-null text that
            // CanBeBase64String accepts. Otherwise the text is parsed as XML directly.
            if (relaxed && (text is not null) && ConvertUtilities.CanBeBase64String(text))
            {
                try
                {
                    var bytes = ReadByteArray(fieldName)?.ToArray();
                    // A null result from TryGetString is taken as success, and only then is the
                    // decoded text used. A BadDecodingError from reading the bytes leaves the
                    // original text in place.
                    if (bytes is not null && System.Text.Encoding.UTF8.TryGetString(bytes, out var utf8Text) is null)
                        text = utf8Text;
                }
                catch (ServiceResultException serviceResultException) when (serviceResultException.StatusCode == StatusCodes.BadDecodingError)
                {
                }
            }

            XmlElement xmlElement = null;
            if (text is not null)
            {
                // CSxcAuditCandidate: CSAUDIT suppression: UntrustedDataToOut
                var xmlDocument = new XmlDocument();
                // With XmlResolver set to null, parsing does not fetch external resources
                // referenced by the XML text.
                xmlDocument.XmlResolver = null;
                // Assigning InnerXml parses the text, and malformed XML throws here.
                // DocumentElement is then the root element of the parsed text.
                xmlDocument.InnerXml = text;
                xmlElement = xmlDocument.DocumentElement;
            }

            return xmlElement;
        }

        /// <summary>
        /// Raw-mode auto-recognition: arrays are allowed, both flat flags are cleared and rawMode
        /// is forced to true.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadPureRawModeVariantAutoRecognize([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            return ReadLossyVariantAutoRecognize(fieldName, false, true, jsonEncodingType, false, false, true, recognizedBuiltInTypeList, relaxed);
        }

        /// <summary>
        /// Raw-mode metadata read: all flat flags are cleared, isArrayElement is false and rawMode
        /// is forced to true.
        /// </summary>
        [Throws(typeof(FormatException), typeof(System.IO.IOException), typeof(JsonException), typeof(OverflowException), typeof(ServiceResultException))]
        private Variant ReadPureRawModeVariantWithFieldMetaData([CanBeNull] string fieldName, JsonEncodingType jsonEncodingType,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] FieldMetaData fieldMetaData, [NotNull] [ItemNotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
        {
            return ReadLossyVariantWithFieldMetaData(fieldName, false, jsonEncodingType, dataTypeSchemaHeader, fieldMetaData, false, false, false, true, recognizedBuiltInTypeList, relaxed);
        }

#pragma warning restore IDE0060
    }
}
