/*
 * Decodes OPC UA encoded values into GenericData trees, driven by data type info objects and read
 * through a TDecoder. DecodeDataType is the entry point: it enforces the decoder context's nesting
 * limit, increments the level and dispatches by info type to the enumeration, simple or structure
 * paths. The structure path branches on the structure kind, and each field goes through
 * DecodeStructureField, which recurses into DecodeDataType for scalars and uses ReadArray for
 * other value ranks. Subclasses supply the encoding-specific reads (ReadBuiltIn, ReadArray,
 * GetPosition) and the optional-field and union layouts. SDK values are turned into model values
 * by the conversion function given at construction; most model-level problems come back as failed
 * ValueResults, while decoder exceptions get context added and are rethrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using UABuiltInType = BriviNex.EasyOpc.UA.UABuiltInType;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
	/// <summary>
	/// OPC UA data type definition decoder.
	/// </summary>
	internal abstract class UADataTypeDefinitionDecoder<TDecoder> : UADataTypeDefinitionDecoderEncoderBase
		where TDecoder : IDecoder
	{
		#region Construction
		/// <remarks>
		/// <para><paramref name="fixedLayout"/> and <paramref name="dataTypeSystem"/> are two parameters that are commonly used
		/// together for repeated decoding operations, when a cached decoder (or encoder) is created. Whereas both can dictate
		/// a particular treatment of the data type definition in the sense of allowed built-in types and the
		/// MaximumStringLength which is used, <paramref name="fixedLayout"/> also refers to the actual encoded data.</para>
		/// </remarks>
		/// <exception cref="UAEngineException" />
		protected UADataTypeDefinitionDecoder([NotNull] IUADataTypeSystem dataTypeSystem,
			[NotNull] Func<object, BuiltInType, ValueResult> convertFromSdkFunction, bool conversionIsLoose,
			bool fixedLayout,
			[NotNull] Stream encodedStream)
			: base(Check.PassThroughNonNull(dataTypeSystem, nameof(dataTypeSystem)), fixedLayout,
				Check.PassThroughNonNull(encodedStream, nameof(encodedStream)))
		{
			// Used by DecodeSimpleType and DecodeExtensionObject to turn the raw SDK value read
			// from the stream into the value stored in the resulting GenericData.
			_convertFromSdkFunction = convertFromSdkFunction;
			// Consulted only in DecodeSimpleType, and only after the conversion function has
			// failed.
			DecodesLoosely = conversionIsLoose;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Indicates whether decoding is performed "loosely" (a.k.a. "best effort"). If a built-in type or extension
		/// object type is not supported, it is returned in its encoded state, rather than failing.
		/// </summary>
		public bool DecodesLoosely { get; }
		#endregion

		#region Public methods
		/// <summary>
		/// Decodes data type of a particular data type definition.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		protected ValueResult<GenericData> DecodeDataType(
			[CanBeNull] string fieldName, [NotNull] UADataTypeInfo dataTypeInfo, bool allowSubtyping,
			long maximumStringLength,
			int nestingLevel, [NotNull] TDecoder decoder)
		{
			// Check if we are not exceeding maximum nesting level
			var maximumNestingLevel = decoder.Context.MaxEncodingNestingLevels;
			// The check runs before the increment, so a call at exactly the limit is still
			// decoded. With a limit of 2, a call at level 2 proceeds and its children arrive at
			// level 3, where they fail. This limit is returned as a failure, not thrown.
			if (nestingLevel > maximumNestingLevel)
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderMaximumNestingLevelExceeded,
					$"Data type definition decoder ({this}) has exceeded the maximum allowed nesting level ({maximumNestingLevel}) when decoding data type \"{dataTypeInfo}\"."));

			// Children receive the incremented level, so each level of recursion adds one, and the
			// catch block below reports this incremented value.
			nestingLevel++;
			try
			{
				// Any data type info whose runtime type matches none of these cases falls through
				// to the ArgumentException below.
				switch (dataTypeInfo)
				{
					case UAEnumTypeInfo enumTypeInfo:
						return DecodeEnumType(fieldName, enumTypeInfo, nestingLevel, decoder);
					case UASimpleTypeInfo simpleTypeInfo:
						return DecodeSimpleType(fieldName, simpleTypeInfo, allowSubtyping, maximumStringLength,
							nestingLevel, decoder);
					case UAStructureTypeInfo structureTypeInfo:
						return DecodeStructureType(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
				}

				// Alas, there is no way to tag the UAStructureType-derived hierarchy as being closed. - Opc.Ua.Types, 1.4.374
				throw new ArgumentException().SetErrorId("BriviNex.{A172C113}");
			}
			catch (Exception exception)
			{
				// Only exceptions that BinaryDecoderUtilities classifies as expected get a detail
				// line. Because every recursion level has this handler, a failure deep in a nested
				// structure collects one line per level as it unwinds, innermost first.
				if (BinaryDecoderUtilities.IsExpectedException(exception))
					exception.AddDetail($"Level {nestingLevel} decoding data type \"{dataTypeInfo}\".");

				// SDK service exceptions have their message improved in place before leaving, so
				// callers see the adjusted text.
				if (exception is ServiceResultException serviceResultException)
					serviceResultException.ImproveMessage();

				// Rethrowing with a bare throw keeps the original stack trace; exceptions are not
				// turned into ValueResult failures here.
				throw;
			}
		}

		/// <summary>
		/// Decodes structure field of a structure type definition without optional fields field.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		protected virtual ValueResult<GenericData> DecodeStructureField(
			[NotNull] UAStructureFieldInfo structureFieldInfo, bool allowSubtyping, int nestingLevel, [NotNull] TDecoder decoder)
		{
			// ReSharper disable once SwitchStatementMissingSomeCases
			switch (structureFieldInfo.ValueRank)
			{
				// Scalars pass the field name on to the decoder; array elements below get a null
				// name instead.
				case ValueRanks.Scalar:
				{
					return DecodeDataType(structureFieldInfo.Name, structureFieldInfo.DataTypeInfo, allowSubtyping,
						structureFieldInfo.MaximumStringLength,
						nestingLevel, decoder);
				}

				// Every value rank other than Scalar is decoded as an array, with the field's
				// ArrayDimensions passed to ReadArray as the maximum dimensions.
				default:
				{
					// The element data type must be known before any element is read, because it
					// is needed to create the SequenceData that will hold the elements.
					var dataTypeOperationResult = DataTypeSystem.GetDataType(structureFieldInfo.DataTypeInfo);
					if (!dataTypeOperationResult.Succeeded)
					{
						return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderCannotGetDataTypeForStructureField,
							$"Failure getting data type for structure field '{structureFieldInfo}' of data type info \"{structureFieldInfo.DataTypeInfo}\" in data type definition decoder ({this}).",
							dataTypeOperationResult.Exception));
					}

					var elementDataType = dataTypeOperationResult.Value;

					SequenceData? sequenceData = null;
					// The element callback writes into sequenceData, so the code relies on
					// ReadArray calling the begin action, with the actual dimensions, before any
					// element callback. The begin action creates the array with every element
					// initialized to null.
					var operationResult = ReadArray(decoder, structureFieldInfo,
						new UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint) l)),
						dimensions => sequenceData = SequenceData.CreateArray(elementDataType, dimensions, _ => null),
						(dec, indices) =>
						{
							// { Recursive call }
							var result = DecodeDataType(null, structureFieldInfo.DataTypeInfo, allowSubtyping,
								structureFieldInfo.MaximumStringLength, nestingLevel, dec);
							// A failed element is handed back to ReadArray as an exception rather
							// than thrown; the element callback never produces a ValueResult
							// itself.
							if (!result.Succeeded)
								return result.Exception;

							try
							{
								// The indices come from ReadArray and address the element inside
								// the multi-dimensional array created by the begin action.
								sequenceData!.SetValue(result.Value, indices);
							}
							catch (ResultException exception)
							{
								// A ResultException from SetValue is returned the same way as a
								// decode failure, so ReadArray sees both through one channel.
								return exception;
							}

							// Returning null tells ReadArray that this element succeeded.
							return null;
						});

					// A failed ReadArray result is re-typed and passed up unchanged.
					if (!operationResult.Succeeded)
						return ValueResult.FromFailed<GenericData>(operationResult);

					// The null-forgiving operator relies on the begin action having run whenever
					// ReadArray succeeds.
					return ValueResult.Success((GenericData) sequenceData!);
				}
			}
		}
		#endregion

		#region Private methods and properties
		/// <summary>
		/// Relaxed decoding allows certain leniency in the behavior.
		/// </summary>
		internal bool Relaxed => true;

		/// <summary>
		/// Decodes enumeration type.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeEnumType(
			[CanBeNull] string fieldName, [NotNull] UAEnumTypeInfo enumTypeInfo, int nestingLevel,
			[NotNull] TDecoder decoder)
		{
			// The data type is resolved before anything is read, so a lookup failure leaves the
			// stream untouched.
			var dataTypeOperationResult = DataTypeSystem.GetDataType(enumTypeInfo);
			if (!dataTypeOperationResult.Succeeded)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderCannotGetDataTypeForEnumType,
					$"Failure getting data type for enumeration type info \"{enumTypeInfo}\" in data type definition decoder ({this}).",
					dataTypeOperationResult.Exception));
			}

			var dataType = dataTypeOperationResult.Value;

			// Int32-based enumerations become EnumerationData. Byte, UInt16, UInt32 and UInt64 are
			// treated as option sets whose bits map to named Boolean fields. The casts of dataType
			// to EnumerationDataType or StructuredDataType throw if the resolved type is of the
			// other kind.
			switch (enumTypeInfo.BuiltInType)
			{
				case UABuiltInType.Int32:
				{
					var value = decoder.ReadInt32(fieldName);
					return ValueResult.Success((GenericData) new EnumerationData((EnumerationDataType) dataType, value));
				}
				case UABuiltInType.Byte:
				{
					// A single byte becomes a one-element array, so bits 0 to 7 of that byte map
					// to bit numbers 0 to 7.
					var value = decoder.ReadByte(fieldName);
					return DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, [value]);
				}
				case UABuiltInType.UInt16:
				{
					var value = decoder.ReadUInt16(fieldName);
					// BitConverter uses the machine byte order. On a little-endian machine, a
					// value of 0x0105 gives the bytes {0x05, 0x01}, so bit numbers 0, 2 and 8 come
					// out set.
					return DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
				}
				case UABuiltInType.UInt32:
				{
					var value = decoder.ReadUInt32(fieldName);
					return DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
				}
				case UABuiltInType.UInt64:
				{
					var value = decoder.ReadUInt64(fieldName);
					return DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
				}

				// An option set encoded as an extension object body carries two byte strings, read
				// under the fixed names Value and ValidBits rather than under fieldName.
				case UABuiltInType.ExtensionObject:
				{
					var byteCollection = decoder.ReadByteArray("Value");
					// Relaxed is always true, so these null checks never fail and a null array is
					// passed on to DecodeOptionSet.
					if (!Relaxed && byteCollection is null)
					{
						return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionSetValueNull,
							$"The Value field in an option set with enumeration type \"{enumTypeInfo}\" is null in data type definition decoder ({this})."));
					}

					var validBitsByteCollection = decoder.ReadByteArray("ValidBits");
					if (!Relaxed && validBitsByteCollection is null)
					{
						return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionSetValidBitsNull,
							$"The ValidBits field in an option set with enumeration type \"{enumTypeInfo}\" is null in data type definition decoder ({this})."));
					}

					// With the null-conditional operators, two nulls compare equal and pass. One
					// null, or lengths such as 2 and 1, produce a failure.
					if (validBitsByteCollection?.Count != byteCollection?.Count)
					{
						return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionSetArraySizesUnequal,
							$"The sizes of the Value ({byteCollection?.Count}) and ValidBits ({validBitsByteCollection?.Count}) arrays in an option set with enumeration type \"{enumTypeInfo}\" are not equal in data type definition decoder ({this})."));
					}

					return DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, byteCollection?.ToArray(),
						validBitsByteCollection?.ToArray());
				}

				default:
				{
					// Any other built-in type fails before anything is read from the decoder.
					return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderEnumerationBuiltInTypeInvalid,
						$"The built-in type '{enumTypeInfo.BuiltInType}' in enumeration type \"{enumTypeInfo}\" is invalid in data type definition decoder ({this})."));
				}
			}
		}

		/// <summary>
		/// Decodes extension object.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeExtensionObject([CanBeNull] string fieldName, [NotNull] TDecoder decoder)
		{
			// The extension object carries its own type identification, so the conversion
			// function, not this class, decides which concrete type results.
			var value = decoder.ReadExtensionObject(fieldName);

			var valueResult = _convertFromSdkFunction(value, BuiltInType.ExtensionObject);
			if (!valueResult.Succeeded)
				return ValueResult.FromFailed<GenericData>(valueResult);

			// Only a UAGenericObject result is accepted; its GenericData is returned directly,
			// without being wrapped again.
			if (!(valueResult.Value is UAGenericObject result))
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderExtensionObjectNotGenericObject,
					$"Extension object did not convert to generic object in data type definition decoder ({this})."));
			}

			return ValueResult.Success(result.GenericData);
		}

		/// <summary>
		/// Decodes option set.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeOptionSet([NotNull] UAEnumTypeInfo enumTypeInfo,
			[CanBeNull] StructuredDataType? structuredDataType, [CanBeNull] byte[]? value,
			[CanBeNull] byte[]? validBits = null)
		{
			// BitArray numbers bits least significant first within each byte, so bit n is bit n %
			// 8 of byte n / 8. For example, the bytes {0x05} set bit numbers 0 and 2.
			var valueBits = value is null ? null : new BitArray(value);
			var validBitsBits = validBits is null ? null : new BitArray(validBits);

			var fieldDataDictionary = new FieldDataDictionary();
			foreach (var uaEnumFieldInfo in enumTypeInfo.FieldInfos)
			{
				// Each enumeration field's Value is used as the bit number of that option in the
				// bit arrays.
				var bitNumber = uaEnumFieldInfo.Value;
				if (bitNumber < 0)
				{
					return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionSetBitNumberNegative,
						$"The bit number ({bitNumber}) in field '{uaEnumFieldInfo}' of an option set with enumeration type \"{enumTypeInfo}\" is negative in data type definition decoder ({this})."));
				}

				if (validBitsBits is not null)
				{
					// The upper bound is checked only against ValidBits, and only when ValidBits
					// is present.
					if (bitNumber >= validBitsBits.Length)
					{
						return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionSetBitNumberOutOfRange,
							$"The bit number ({bitNumber}) in field '{uaEnumFieldInfo}' of an option set with enumeration type \"{enumTypeInfo}\" is out of range ({validBitsBits.Length} bits) in data type definition decoder ({this})."));
					}
				}

				if (valueBits is not null)
				{
					var index = (int) bitNumber;

					// A field is added only when there is no ValidBits array or its bit is valid.
					// Options whose valid bit is clear are left out of the dictionary rather than
					// set to false, and a null value yields an empty dictionary.
					if (validBitsBits is null || validBitsBits[index])
					{
						var bitNumberIsSet = valueBits[index];
						var primitiveData = new PrimitiveData(UADataTypeSystem.BooleanPrimitiveDataType, bitNumberIsSet);
						// Indexer assignment means that if two options share a name, the later one
						// replaces the earlier one.
						fieldDataDictionary[uaEnumFieldInfo.Name] = primitiveData;
					}
				}
			}

			return ValueResult.Success((GenericData) new StructuredData(structuredDataType, fieldDataDictionary));
		}

		/// <summary>
		/// Decodes simple type.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeSimpleType([CanBeNull] string fieldName,
			[NotNull] UASimpleTypeInfo simpleTypeInfo, bool allowSubtyping, long maximumStringLength, int nestingLevel,
			[NotNull] TDecoder decoder)
		{
			var dataTypeOperationResult = DataTypeSystem.GetDataType<PrimitiveDataType>(simpleTypeInfo);
			if (!dataTypeOperationResult.Succeeded)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderCannotGetDataTypeForSimpleType,
					$"Failure getting data type for simple type info \"{simpleTypeInfo}\" in data type definition decoder ({this}).",
					dataTypeOperationResult.Exception));
			}

			var dataType = dataTypeOperationResult.Value;

			var builtInType = simpleTypeInfo.BuiltInType;

			// In fixed layout, only the built-in types accepted by the base class's terminal check
			// may appear, and the check runs before any bytes are read.
			if (FixedLayout && !IsAllowedInFixedLayoutForTerminals(builtInType))
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderBuiltInTypeNotAllowedInFixedLayout,
					$"The simple type info \"{simpleTypeInfo}\" specifies a built-in type '{builtInType}' that is not allowed when fixed layout is used in data type definition decoder ({this})."));
			}

			// This is a numeric cast between the two built-in type enumerations, so a value is
			// matched by its number, not its name.
			var sdkBuiltInType = (Opc.Ua.BuiltInType) builtInType;

			// The long length is cast to uint, so a value of -1 becomes 4294967295. Because
			// Relaxed is always true, polymorphic reading is always allowed here.
			var readPayload = ReadBuiltIn(decoder, fieldName, sdkBuiltInType, (uint) maximumStringLength,
				Relaxed || allowSubtyping);

			// Since SDK 1.4.368.40, Variant data are not wrapped in a Variant, but they are extracted into their
			// UA data types.
			object? sdkValue = readPayload;
			var sdkType = sdkBuiltInType;
			// Unwrapping means the conversion sees the inner value with its actual type; for
			// example, a Variant holding an Int32 is converted as Int32, not as Variant.
			if (sdkBuiltInType == BuiltInType.Variant && readPayload is Variant variant)
			{
				sdkValue = variant.Value;
				sdkType = variant.TypeInfo.BuiltInType;
			}

			var operationResult = _convertFromSdkFunction(sdkValue, sdkType);
			if (!operationResult.Succeeded)
			{
				// If decoding loosely, allow the data to be returned in a non-converted form.
				if (DecodesLoosely)
					return ValueResult.Success<GenericData>(new PrimitiveData(sdkValue));

				return ValueResult.FromFailed<GenericData>(operationResult);
			}

			return ValueResult.Success<GenericData>(new PrimitiveData(dataType, operationResult.Value));
		}

		/// <summary>
		/// Decodes structure type.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeStructure([CanBeNull] string fieldName,
			[NotNull] UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel,
			[NotNull] TDecoder decoder)
		{
			// If allowing subtyping, then decode it as an extension object
			if (allowSubtyping)
			{
				var operationResult = DecodeExtensionObject(fieldName, decoder);
				if (!operationResult.Succeeded)
					return ValueResult.FromFailed<GenericData>(operationResult);

				if (!(operationResult.Value is StructuredData generic))
				{
					return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderExtensionObjectNotStructuredData,
						$"Extension object for structure type info \"{structureTypeInfo}\" does not represent structured data in data type definition decoder ({this})."));
				}

				return ValueResult.Success((GenericData) generic);
			}

			// If not allowing subtyping, then decode it without additional information
			var dataTypeOperationResult = DataTypeSystem.GetDataType<StructuredDataType>(structureTypeInfo);
			if (!dataTypeOperationResult.Succeeded)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderCannotGetDataTypeForStructureType,
					$"Failure getting data type for structure type info \"{structureTypeInfo}\" in data type definition decoder ({this}).",
					dataTypeOperationResult.Exception));
			}

			var dataType = dataTypeOperationResult.Value;

			// Create fields data
			var fields = new FieldDataDictionary(structureTypeInfo.FieldInfos.Count);
			foreach (var uaStructureFieldInfo in structureTypeInfo.FieldInfos)
			{
				// Check for optional encoding, in appropriate context
				// ReSharper disable once RedundantLogicalConditionalExpressionOperand
				if (!structureTypeInfo.StructureType.HasSubtypedValues() && uaStructureFieldInfo.IsOptional)
				{
					return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.DefinitionDecoderOptionalStructureFieldInStructure,
						$"Data type definition decoder ({this}) encountered an optional field '{uaStructureFieldInfo.Name}' which is not allowed in structure type \"{structureTypeInfo}\" without optional fields."));
				}

				// The allowSubtyping passed to each field comes from the structure kind and the
				// field, not from this method's own parameter. A field marked optional in a
				// StructureWithSubtypedValues is decoded as an extension object; every other field
				// is decoded with subtyping off.
				var operationResult = DecodeStructureField(uaStructureFieldInfo,
					structureTypeInfo.StructureType.HasSubtypedValues() && uaStructureFieldInfo.IsOptional, nestingLevel,
					decoder);
				// The first failing field ends the structure; fields already decoded are
				// discarded.
				if (!operationResult.Succeeded)
					return operationResult;

				fields.AddNew(uaStructureFieldInfo.Name, operationResult.Value);
			}

			return ValueResult.Success((GenericData) new StructuredData(dataType, fields));
		}

		/// <summary>
		/// Decodes structure type.
		/// </summary>
		/// <exception cref="UAEngineException" />
		[NotNull]
		private ValueResult<GenericData> DecodeStructureType([CanBeNull] string fieldName,
			[NotNull] UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel,
			[NotNull] TDecoder decoder)
		{
			// Structures with and without subtyped values share one decoder, as do the two union
			// kinds; subtyping is resolved per field inside them. Unknown kinds throw.
			switch (structureTypeInfo.StructureType)
			{
				case UAStructureType.Structure:
				case UAStructureType.StructureWithSubtypedValues:
				{
					return DecodeStructure(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
				}

				case UAStructureType.StructureWithOptionalFields:
				{
					return DecodeStructureWithOptionalFields(fieldName, structureTypeInfo, allowSubtyping, nestingLevel,
						decoder);
				}

				case UAStructureType.Union:
				case UAStructureType.UnionWithSubtypedValues:
				{
					return DecodeUnion(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
				}

				default:
				{
					throw new ArgumentOutOfRangeException(nameof(structureTypeInfo.StructureType)).SetErrorId(
						"BriviNex.{EDCD34CB}");
				}
			}
		}

		/// <summary>
		/// Implemented per encoding. It receives the nesting level that DecodeDataType has already
		/// incremented and is expected to pass it on to field decoding.
		/// </summary>
		[NotNull]
		protected abstract ValueResult<GenericData> DecodeStructureWithOptionalFields(
			[CanBeNull] string fieldName, [NotNull] UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel,
			[NotNull] TDecoder decoder);

		/// <summary>
		/// Implemented per encoding, with the same nesting-level handling as the optional-fields
		/// variant.
		/// </summary>
		[NotNull]
		protected abstract ValueResult<GenericData> DecodeUnion([CanBeNull] string fieldName,
			[NotNull] UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel,
			[NotNull] TDecoder decoder);

		/// <summary>
		/// Marked pure, so implementations report the decoder's current position without advancing
		/// it.
		/// </summary>
		[MustUseReturnValue]
		[Pure]
		protected abstract long GetPosition([NotNull] TDecoder decoder);

		/// <summary>
		/// Used by DecodeStructureField: implementations call beginReadElementsAction with the
		/// dimensions they read, then call readElementFunction for each element. A null return
		/// means that element succeeded; a returned exception means it failed.
		/// </summary>
		[NotNull]
		[Throws(typeof(IOException))]
		[Throws(typeof(OutOfMemoryException))]
		[Throws(typeof(ServiceResultException))]
		protected abstract ValueResult<bool> ReadArray(
			[NotNull] TDecoder decoder, [NotNull] UAStructureFieldInfo structureFieldInfo,
			[CanBeNull] UInt32Collection? maxArrayDimensions,
			[NotNull] Action<long[]> beginReadElementsAction,
			[NotNull] Func<TDecoder, long[], Exception?> readElementFunction);

		/// <summary>
		/// This returns the raw SDK value, which may be null. For a Variant, the value may come
		/// back as a Variant, and DecodeSimpleType unwraps it.
		/// </summary>
		[CanBeNull]
		[Throws(typeof(IOException))]
		[Throws(typeof(OutOfMemoryException))]
		[Throws(typeof(ServiceResultException))]
		protected abstract object? ReadBuiltIn([NotNull] TDecoder decoder,
			[CanBeNull] string fieldName, Opc.Ua.BuiltInType builtInType,
			uint maxStringLength, bool allowPolymorphic);

		/// <summary>
		/// Supplied by the constructor and shared by the simple-type and extension-object paths.
		/// </summary>
		[NotNull] private readonly Func<object, BuiltInType, ValueResult> _convertFromSdkFunction;
		#endregion
	}
}
