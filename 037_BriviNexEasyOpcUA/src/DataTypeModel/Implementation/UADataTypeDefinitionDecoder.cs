using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using StructuredData = BriviNex.BaseLib.DataTypeModel.StructuredData;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using System.Collections;
using System;
using System.IO;
using System.Linq;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{

/// <summary>
/// An abstract data type definition decoder.
/// </summary>
internal abstract class UADataTypeDefinitionDecoder<TDecoder>
	: UADataTypeDefinitionDecoderEncoderBase
	where TDecoder : IDecoder
{

	[NotNull]
	private readonly Func<object, BuiltInType, ValueResult> _convertFromSdkFunction;

	/// <summary>
	/// The conversion function turns SDK values into generic values. It is used for simple types
	/// and extension objects.
	/// </summary>
	protected UADataTypeDefinitionDecoder(
		[NotNull] IUADataTypeSystem dataTypeSystem,
		[NotNull] Func<object, BuiltInType, ValueResult> convertFromSdkFunction,
		bool conversionIsLoose,
		bool fixedLayout,
		[NotNull] System.IO.Stream encodedStream)
		: base(Check.PassThroughNonNull(dataTypeSystem, nameof(dataTypeSystem)),
			fixedLayout,
			Check.PassThroughNonNull(encodedStream, nameof(encodedStream)))
	{
		_convertFromSdkFunction = convertFromSdkFunction;
		// This setting decides whether a simple type value that fails conversion is returned
		// unconverted; the other tolerances during decoding are governed by Relaxed.
		this.DecodesLoosely = conversionIsLoose;
	}

	/// <summary>
	/// Gets a value indicating whether the decoder relaxes the requirements on the encoded stream and converts loosely
	/// rather than strictly.
	/// </summary>
	/// <value>
	/// <c>true</c> if conversion done by this decoder is loose; <c>false</c> if it is strict.
	/// </value>
	public bool DecodesLoosely { get; }

	/// <summary>
	/// Decodes a data type.
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="dataTypeInfo">
	/// The data type for which to decode the data.
	/// </param>
	/// <param name="allowSubtyping">
	/// <c>true</c> to allow decoding a more derived, sub-typed data type; <c>false</c> to require that the type
	/// is one of a base class. This applies primarily to structure data types.
	/// </param>
	/// <param name="maximumStringLength">
	/// Maximum allowed length of the string.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder for the encoded stream.
	/// </param>
	[NotNull]
	protected ValueResult<GenericData> DecodeDataType(
		[CanBeNull] string fieldName,
		[NotNull] UADataTypeInfo dataTypeInfo,
		bool allowSubtyping,
		long maximumStringLength,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		// The limit comes from the SDK decoder context, so every derived decoder honours the same
		// message-wide nesting limit.
		var maxNestingLevels = decoder.Context.MaxEncodingNestingLevels;
		if (nestingLevel > maxNestingLevels)
		{
			return ValueResult.Failure<GenericData>(
				new UAEngineException(12163,
					$"Data type definition decoder ({this}) has exceeded the maximum allowed nesting level" +
					$" ({maxNestingLevels}) when decoding data type \"{dataTypeInfo}\"."));
		}
		// The check runs before the increment, so with a top-level call at 0 levels 0 through the
		// maximum are accepted. Every nested value passes through here again and adds one more
		// level. For example, with a maximum of 2, a structure holding an array of structures
		// decodes at levels 0, 1 and 2.
		nestingLevel++;

		try
		{
			switch (dataTypeInfo)
			{
				case UAEnumTypeInfo enumTypeInfo:
				{
					return this.DecodeEnumType(fieldName, enumTypeInfo, nestingLevel, decoder);
				}
				case UASimpleTypeInfo simpleTypeInfo:
				{
					return this.DecodeSimpleType(fieldName, simpleTypeInfo, allowSubtyping,
						maximumStringLength, nestingLevel, decoder);
				}
				case UAStructureTypeInfo structureTypeInfo:
				{
					return this.DecodeStructureType(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
				}
			}
			// Unexpected argument.
			throw new ArgumentException().SetErrorId("BriviNex.{A172C113}");
		}
		catch (Exception exception)
		{
			// Each enclosing level appends its own detail while the exception unwinds, so a deep
			// failure carries one line per level it crossed.
			if (BinaryDecoderUtilities.IsExpectedException(exception))
			{
				exception.AddDetail(
					$"Level {nestingLevel} decoding data type \"{dataTypeInfo}\".");
			}

			if (exception is ServiceResultException serviceResultException)
			{
				serviceResultException.ImproveMessage();
			}
			// A bare rethrow keeps the original stack trace after the detail has been added. Only
			// exceptions are annotated here; failures returned as results pass through unchanged.
			throw;
		}
	}

	/// <summary>
	/// Decodes a single structure field into an appropriate data type.
	/// </summary>
	/// <param name="structureFieldInfo">
	/// The structure field info (recipe) containing information needed for the decoding.
	/// </param>
	/// <param name="allowSubtyping">
	/// <c>true</c> to allow subtyping.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	protected virtual ValueResult<GenericData> DecodeStructureField(
		[NotNull] UAStructureFieldInfo structureFieldInfo,
		bool allowSubtyping,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		// A scalar field decodes straight to its type. Any other value rank is read as an array of
		// that type.
		if (structureFieldInfo.ValueRank == ValueRanks.Scalar)
		{
			return this.DecodeDataType(structureFieldInfo.Name, structureFieldInfo.DataTypeInfo, allowSubtyping,
				structureFieldInfo.MaximumStringLength, nestingLevel, decoder);
		}

		// Array

		// Get data type for the element type.
		var elementDataTypeResult = this.DataTypeSystem.GetDataType(structureFieldInfo.DataTypeInfo);
		if (!elementDataTypeResult.Succeeded)
		{
			var exception = new UAEngineException(12174,
				$"Failure getting data type for structure field '{structureFieldInfo}' of data type info" +
				$" \"{structureFieldInfo.DataTypeInfo}\" in data type definition decoder ({this}).",
				elementDataTypeResult.Exception);
			return ValueResult.Failure<GenericData>(exception);
		}
		var elementDataType = elementDataTypeResult.Value;
		// This stays null until ReadArray calls begin with the decoded dimensions. readElement
		// depends on begin having run first.
		SequenceData sequenceData = null;

		// The declared array dimensions are passed as the maximum sizes ReadArray may accept.
		var result = this.ReadArray(decoder, structureFieldInfo,
			new UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint) l)),
			begin, readElement);

		if (!result.Succeeded)
		{
			return ValueResult.FromFailed<GenericData>(result);
		}

		return ValueResult.Success<GenericData>(sequenceData);

		// local functions:

		void begin(long[] dimensions)
		{
			sequenceData = SequenceData.CreateArray(
				dataType: elementDataType,
				dimensions: dimensions,
				getElementValueFunction: _ => null);
		}

		// Errors are returned rather than thrown, and null means the element succeeded, which is
		// the contract ReadArray expects from readElementFunction.
		Exception readElement(TDecoder dec, long[] indices)
		{
			// Array elements carry no field name. Each element re-enters DecodeDataType, so the
			// nesting limit also applies to array elements.
			var nestedResult = this.DecodeDataType(null, structureFieldInfo.DataTypeInfo, allowSubtyping,
				structureFieldInfo.MaximumStringLength, nestingLevel, dec);
			if (!nestedResult.Succeeded)
			{
				return nestedResult.Exception;
			}
			try
			{
				// A ResultException raised while storing the element is turned into a returned
				// error, so ReadArray sees it through the same path as a decode failure.
				sequenceData.SetValue(nestedResult.Value, indices);
			}
			catch (ResultException exception)
			{
				return exception;
			}
			return null;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the decoder tolerates some known issues or differences in implementations.
	/// This affects the null checks of option set fields and polymorphic reading of simple types.
	/// </summary>
	internal bool Relaxed => true;

	/// <summary>
	/// Decodes a value into an enumeration data type
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="enumTypeInfo">
	/// The enumeration type info used while decoding the value.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeEnumType(
		[CanBeNull] string fieldName,
		[NotNull] UAEnumTypeInfo enumTypeInfo,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		var dataTypeResult = this.DataTypeSystem.GetDataType(enumTypeInfo);
		if (!dataTypeResult.Succeeded)
		{
			return ValueResult.Failure<GenericData>(new UAEngineException(12164,
				$"Failure getting data type for enumeration type info \"{enumTypeInfo}\" in data type" +
				$" definition decoder ({this}).", dataTypeResult.Exception));
		}
		var dataType = dataTypeResult.Value;

		switch (enumTypeInfo.BuiltInType)
		{
			case UABuiltInType.Int32:
			{
				var value = decoder.ReadInt32(fieldName);
				return ValueResult.Success<GenericData>(new EnumerationData((EnumerationDataType) dataType, value));
			}
			case UABuiltInType.Byte:
			{
				var value = decoder.ReadByte(fieldName);
				// Option sets are stored as bits. The integer is turned into its bytes so that
				// each field's bit number can index into them.
				return this.DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, new byte[] { value });
			}
			case UABuiltInType.UInt16:
			{
				var value = decoder.ReadUInt16(fieldName);
				// BitConverter uses the machine's byte order. On little-endian hosts the first
				// byte holds the low bits, so bit n of the integer becomes bit n of the array. For
				// example, 0x0102 gives bytes {0x02, 0x01}, and bit 8 is set.
				return this.DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
			}
			case UABuiltInType.UInt32:
			{
				var value = decoder.ReadUInt32(fieldName);
				return this.DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
			}
			case UABuiltInType.UInt64:
			{
				var value = decoder.ReadUInt64(fieldName);
				return this.DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, BitConverter.GetBytes(value));
			}
			case UABuiltInType.ExtensionObject:
			{
				// Option sets encoded as structures carry two byte strings, Value and ValidBits,
				// read in that order.
				var value = decoder.ReadByteArray("Value");
				if (!this.Relaxed && value == null)
				{
					return ValueResult.Failure<GenericData>(
						new UAEngineException(12165,
							$"The Value field in an option set with enumeration type \"{enumTypeInfo}\" is null" +
							$" in data type definition decoder ({this})."));
				}
				var validBits = decoder.ReadByteArray("ValidBits");
				if (!this.Relaxed && validBits == null)
				{
					return ValueResult.Failure<GenericData>(
						new UAEngineException(12166,
							$"The ValidBits field in an option set with enumeration type \"{enumTypeInfo}\" is null" +
							$" in data type definition decoder ({this})."));
				}
				// Two null arrays compare equal and continue. If only one is null, or the lengths
				// differ, the read fails.
				if (validBits?.Count != value?.Count)
				{
					return ValueResult.Failure<GenericData>(
						new UAEngineException(12167,
							$"The sizes of the Value ({value?.Count}) and ValidBits ({validBits?.Count})" +
							$" arrays in an option set with enumeration type" +
							$" \"{enumTypeInfo}\" are not equal in data type definition decoder ({this})."));
				}
				// Either array may be null here; DecodeOptionSet treats a null Value as no members
				// and a null ValidBits as all bits valid.
				return this.DecodeOptionSet(enumTypeInfo, (StructuredDataType) dataType, value?.ToArray(), validBits?.ToArray());
			}
			default:
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(12169,
					$"The built-in type '{enumTypeInfo.BuiltInType}' in enumeration type \"{enumTypeInfo}\" is invalid in" +
					$" data type definition decoder ({this})."));
			}
		}
	}

	/// <summary>
	/// Decodes a value into an extension object.
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeExtensionObject(
		[CanBeNull] string fieldName,
		[NotNull] TDecoder decoder)
	{
		var extensionObject = decoder.ReadExtensionObject(fieldName);
		var valueResult = this._convertFromSdkFunction(extensionObject, BuiltInType.ExtensionObject);
		if (!valueResult.Succeeded)
		{
			return ValueResult.FromFailed<GenericData>(valueResult);
		}
		if (!(valueResult.Value is UAGenericObject genericObject))
		{
			return ValueResult.Failure<GenericData>(new UAEngineException(12175,
				$"Extension object did not convert to generic object in data type definition decoder ({this})."));
		}

		return ValueResult.Success<GenericData>(genericObject.GenericData);
	}

	/// <summary>
	/// Decodes a byte array into Option Set, a structured data type,
	/// that remembers the values and whether they are valid.
	/// </summary>
	/// <param name="enumTypeInfo">
	/// Defines the meaning of individual bits.
	/// </param>
	/// <param name="structuredDataType">
	/// A data type corresponding to the OptionSet.
	/// </param>
	/// <param name="value">
	/// A byte array containing the value, formatted as an array in bitwise-coding format.
	/// This parameter can be <c>null</c> in which case the resulting structured data will contain no members.
	/// </param>
	/// <param name="validBits">
	/// A byte array containing the set of bits that are considered valid.
	/// This parameter can be <c>null</c> in which case all bits are considered valid.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeOptionSet(
		[NotNull] UAEnumTypeInfo enumTypeInfo,
		[CanBeNull] StructuredDataType structuredDataType,
		[CanBeNull] byte[] value,
		[CanBeNull] byte[] validBits = null)
	{
		// BitArray numbers bits from the least significant bit of byte 0 upward. For example, the
		// byte 0x05 sets bits 0 and 2.
		BitArray bitValues = (value == null) ? null : new BitArray(value);
		BitArray bitValids = (validBits == null) ? null : new BitArray(validBits);

		var fieldDataDictionary = new FieldDataDictionary();
		foreach (var fieldInfo in enumTypeInfo.FieldInfos)
		{
			// An enumeration field's value is its bit number, not a mask.
			long fieldValue = fieldInfo.Value;
			if (fieldValue < 0)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(12161,
					$"The bit number ({fieldValue}) in field '{fieldInfo}' of an option set with enumeration type " +
					$"\"{enumTypeInfo}\" is negative in data type definition decoder ({this})."));
			}
			// The range is checked only against ValidBits, and only when ValidBits is present.
			if (bitValids != null && fieldValue >= bitValids.Length)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(12162,
					$"The bit number ({fieldValue}) in field '{fieldInfo}' of an option set with enumeration type" +
					$" \"{enumTypeInfo}\" is out of range ({bitValids.Length} bits) in data type definition decoder ({this})."));
			}
			if (bitValues != null)
			{
				var fieldOffset = (int) fieldValue;
				// A field whose valid bit is clear is left out of the result rather than stored as
				// false.
				if (bitValids == null || bitValids[fieldOffset])
				{
					var bitValue = bitValues[fieldOffset];
					var fieldResenting = new PrimitiveData(UADataTypeSystem.BooleanPrimitiveDataType, bitValue);
					fieldDataDictionary[fieldInfo.Name] = fieldResenting;
				}
			}
		}
		// With a null value the structure has no members, though the data type is still attached.
		return ValueResult.Success<GenericData>(new StructuredData(structuredDataType, fieldDataDictionary));
	}

	/// <summary>
	/// Decodes a simple type into an appropriate primitive data type.
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="simpleTypeInfo">
	/// The simple type info containing information needed for the decoding.
	/// </param>
	/// <param name="allowSubtyping">
	/// <c>true</c> to allow subtyping.
	/// </param>
	/// <param name="maximumStringLength">
	/// The maximum string length.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeSimpleType(
		[CanBeNull] string fieldName,
		[NotNull] UASimpleTypeInfo simpleTypeInfo,
		bool allowSubtyping,
		long maximumStringLength,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		// Get data type.
		var dataTypeResult = this.DataTypeSystem.GetDataType<PrimitiveDataType>(simpleTypeInfo);
		if (!dataTypeResult.Succeeded)
		{
			return ValueResult.Failure<GenericData>(new UAEngineException(12170,
				$"Failure getting data type for simple type info \"{simpleTypeInfo}\" in" +
				$" data type definition decoder ({this}).", dataTypeResult.Exception));
		}
		var dataType = dataTypeResult.Value;

		var builtInType = simpleTypeInfo.BuiltInType;
		// In fixed layout, only built-in types that IsAllowedInFixedLayoutForTerminals accepts may
		// appear as terminal values.
		if (this.FixedLayout && !IsAllowedInFixedLayoutForTerminals(builtInType))
		{
			return ValueResult.Failure<GenericData>(new UAEngineException(12171,
				$"The simple type info \"{simpleTypeInfo}\" specifies a built-in type '{builtInType}' that is not" +
				$" allowed when fixed layout is used" +
				$" in data type definition decoder ({this})."));
		}

		var builtInTypeAsSdkEnum = (BuiltInType) builtInType;
		// The string limit is narrowed to uint for the SDK read. Polymorphic reading is allowed
		// when the decoder is relaxed or the caller allows subtyping.
		var internalValue = this.ReadBuiltIn(decoder, fieldName, builtInTypeAsSdkEnum, (uint) maximumStringLength,
			this.Relaxed || allowSubtyping);

		var valueToConvert = internalValue;
		var valueBuiltInType = builtInTypeAsSdkEnum;
		// The value may have been read as a Variant.
		// Detect that and convert back.
		if ((builtInTypeAsSdkEnum == BuiltInType.Variant) && internalValue is Variant variant)
		{
			valueToConvert = variant.Value;
			valueBuiltInType = variant.TypeInfo.BuiltInType;
		}

		// Generic conversion.
		var valueResult = this._convertFromSdkFunction(valueToConvert, valueBuiltInType);
		if (!valueResult.Succeeded)
		{
			if (this.DecodesLoosely)
			{
				// Fallback for unknown/unhandled
				return ValueResult.Success<GenericData>(new PrimitiveData(valueToConvert));
			}
			else
			{
				return ValueResult.FromFailed<GenericData>(valueResult);
			}
		}
		return ValueResult.Success<GenericData>(new PrimitiveData(dataType, valueResult.Value));
	}

	/// <summary>
	/// Decodes a structure type.
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="structureTypeInfo">
	/// The structure type info containing information needed for the decoding.
	/// </param>
	/// <param name="allowSubtyping">
	/// <c>true</c> to allow subtyping; <c>false</c> to require that the type
	/// is one of a base class.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeStructure(
		[CanBeNull] string fieldName,
		[NotNull] UAStructureTypeInfo structureTypeInfo,
		bool allowSubtyping,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		// If subtyping is allowed, the value is decoded as an extension object.
		if (allowSubtyping)
		{
			var decodeResult = this.DecodeExtensionObject(fieldName, decoder);
			if (!decodeResult.Succeeded)
			{
				return ValueResult.FromFailed<GenericData>(decodeResult);
			}
			// A conversion may yield generic data that is not structured, and that is rejected
			// here.
			if (!(decodeResult.Value is StructuredData structuredData))
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(12176,
					$"Extension object for structure type info \"{structureTypeInfo}\" does not represent structured data" +
					$" in data type definition decoder ({this})."));
			}

			return ValueResult.Success<GenericData>(structuredData);
		}

		var dataTypeResult = this.DataTypeSystem.GetDataType<StructuredDataType>(structureTypeInfo);
		if (!dataTypeResult.Succeeded)
		{
			return ValueResult.Failure<GenericData>(new UAEngineException(12172,
				$"Failure getting data type for structure type info \"{structureTypeInfo}\" in" +
				$" data type definition decoder ({this}).", dataTypeResult.Exception));
		}

		var fields = new FieldDataDictionary(structureTypeInfo.FieldInfos.Count);
		foreach (var fieldInfo in structureTypeInfo.FieldInfos)
		{
			// Optional fields are allowed only in structures with subtyped values. In a plain
			// structure, an optional field fails the whole decode.
			if (!structureTypeInfo.StructureType.HasSubtypedValues() && fieldInfo.IsOptional)
			{
				return ValueResult.Failure<GenericData>(new UAEngineException(12173,
					$"Data type definition decoder ({this}) encountered an optional field '{fieldInfo.Name}'" +
					$" which is not allowed in structure type \"{structureTypeInfo}\" without optional fields."));
			}

			// In a structure with subtyped values, an optional field is read with subtyping, which
			// means as an extension object. Other fields keep their declared type.
			var fieldResult = this.DecodeStructureField(fieldInfo,
				structureTypeInfo.StructureType.HasSubtypedValues() && fieldInfo.IsOptional, nestingLevel, decoder);
			if (!fieldResult.Succeeded)
			{
				// The first failing field ends the structure, and fields decoded before it are
				// discarded.
				return fieldResult;
			}
			
			// Fields are added in declaration order, which is also the order they are read from
			// the stream.
			fields.AddNew(fieldInfo.Name, fieldResult.Value);
		}
		return ValueResult.Success<GenericData>(new StructuredData(dataTypeResult.Value, fields));
	}

	/// <summary>
	/// Decodes a structure type.
	/// </summary>
	/// <param name="fieldName">
	/// Optional; the field name.
	/// </param>
	/// <param name="structureTypeInfo">
	/// The structure type info containing information needed for the decoding.
	/// </param>
	/// <param name="allowSubtyping">
	/// <c>true</c> to allow subtyping; <c>false</c> to require that the type
	/// is one of a base class.
	/// </param>
	/// <param name="nestingLevel">
	/// The nesting level.
	/// </param>
	/// <param name="decoder">
	/// The decoder to be used by this method.
	/// </param>
	/// <returns>
	/// A failure if an error occurs, success with a data that represents the value if no error has occurred.
	/// </returns>
	[NotNull]
	private ValueResult<GenericData> DecodeStructureType(
		[CanBeNull] string fieldName,
		[NotNull] UAStructureTypeInfo structureTypeInfo,
		bool allowSubtyping,
		int nestingLevel,
		[NotNull] TDecoder decoder)
	{
		// Plain and subtyped-value structures share one routine. Optional-field structures and
		// unions depend on the encoding, so derived decoders handle them.
		switch (structureTypeInfo.StructureType)
		{
			case UAStructureType.Structure:
			case UAStructureType.StructureWithSubtypedValues:
				return this.DecodeStructure(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
			case UAStructureType.StructureWithOptionalFields:
				return this.DecodeStructureWithOptionalFields(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
			case UAStructureType.Union:
			case UAStructureType.UnionWithSubtypedValues:
				return this.DecodeUnion(fieldName, structureTypeInfo, allowSubtyping, nestingLevel, decoder);
			default:
				// An unknown structure kind is treated as a caller error and thrown, not returned
				// as a failure.
				throw new ArgumentOutOfRangeException("structureTypeInfo.StructureType").SetErrorId("BriviNex.{EDCD34CB}");
		}
	}

	/// <summary>
	/// Implementations must read the encoding mask or switch field, then the present fields, and
	/// return a failure result rather than throw for invalid content.
	/// </summary>
	[NotNull]
	protected abstract ValueResult<GenericData> DecodeStructureWithOptionalFields(
		[CanBeNull] string fieldName,
		[NotNull] UAStructureTypeInfo structureTypeInfo,
		bool allowSubtyping,
		int nestingLevel,
		[NotNull] TDecoder decoder);

	[NotNull]
	protected abstract ValueResult<GenericData> DecodeUnion(
		[CanBeNull] string fieldName,
		[NotNull] UAStructureTypeInfo structureTypeInfo,
		bool allowSubtyping,
		int nestingLevel,
		[NotNull] TDecoder decoder);

	/// <summary>
	/// Reports the current stream position so derived decoders can measure or check how many bytes
	/// were consumed.
	/// </summary>
	[MustUseReturnValue, Pure]
	protected abstract long GetPosition([NotNull] TDecoder decoder);

	/// <summary>
	/// Implementations must call beginReadElementsAction once with the actual dimensions before
	/// calling readElementFunction for each index, and a non-null return from readElementFunction
	/// signals failure.
	/// </summary>
	[NotNull]
	[Throws(typeof(IOException))]
	[Throws(typeof(OutOfMemoryException))]
	[Throws(typeof(ServiceResultException))]
	protected abstract ValueResult<bool> ReadArray(
		[NotNull] TDecoder decoder,
		[NotNull] UAStructureFieldInfo structureFieldInfo,
		[CanBeNull] UInt32Collection maxArrayDimensions,
		[NotNull] Action<long[]> beginReadElementsAction,
		[NotNull] Func<TDecoder, long[], Exception> readElementFunction);

	/// <summary>
	/// Returns the SDK representation of a single built-in value. It may be a Variant when a
	/// Variant is requested.
	/// </summary>
	[CanBeNull]
	[Throws(typeof(IOException))]
	[Throws(typeof(OutOfMemoryException))]
	[Throws(typeof(ServiceResultException))]
	protected abstract object ReadBuiltIn(
		[NotNull] TDecoder decoder,
		[CanBeNull] string fieldName,
		BuiltInType builtInType,
		uint maxStringLength,
		bool allowPolymorphic);

}

}
