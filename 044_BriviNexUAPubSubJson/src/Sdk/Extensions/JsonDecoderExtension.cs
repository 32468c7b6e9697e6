using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using Newtonsoft.Json;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

using Opc.Ua;

using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.UAPubSubJson.Sdk.Utilities;

namespace BriviNex.UAPubSubJson.Sdk.Extensions
{
	/// <summary>
	/// <see cref="JsonDecoder"/> extensions.
	/// </summary>
	internal static class JsonDecoderExtension
	{
		#region Private field info

		/// <summary>
		/// The decoder's private members are looked up by name once, when the type is first used.
		/// If a member with that name is not found, the field is null and the first use of it
		/// fails.
		/// </summary>
		[CanBeNull]
		private static readonly FieldInfo NestingLevelFieldInfo =
			typeof(JsonDecoder).GetField("m_nestingLevel", BindingFlags.Instance | BindingFlags.NonPublic);

		[CanBeNull]
		private static readonly MethodInfo ReadObjectMethodInfo =
			typeof(JsonDecoder).GetMethod("ReadObject", BindingFlags.Instance | BindingFlags.NonPublic);

		[CanBeNull]
		private static readonly MethodInfo ReadVariantArrayBodyMethodInfo =
			typeof(JsonDecoder).GetMethod("ReadVariantArrayBody", BindingFlags.Instance | BindingFlags.NonPublic);

		[CanBeNull]
		private static readonly MethodInfo ReadVariantBodyMethodInfo =
			typeof(JsonDecoder).GetMethod("ReadVariantBody", BindingFlags.Instance | BindingFlags.NonPublic);


		[CanBeNull]
		private static readonly FieldInfo RootFieldInfo =
			typeof(JsonDecoder).GetField("m_root", BindingFlags.Instance | BindingFlags.NonPublic);

		[CanBeNull]
		private static readonly FieldInfo StackFieldInfo =
			typeof(JsonDecoder).GetField("m_stack", BindingFlags.Instance | BindingFlags.NonPublic);

		#endregion

		/// <summary>
		/// Gets names of all fields in the current object. Returns null if there is no current object.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		[CanBeNull, ElementsNotNull]
		public static IReadOnlyCollection<string> FieldNames([NotNull] this JsonDecoder jsonDecoder)
		{
			// The top of the stack may be an array element or a scalar while arrays are being
			// walked. In that case the result is null and not an empty set.
			return GetStack(jsonDecoder).Peek() is Dictionary<string, object> currentObject
				? currentObject.Keys
				: null;
		}

		/// <summary>
		/// Gets an array by field name.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		[CanBeNull, ElementsCanBeNull]
		public static List<object> GetArray([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
		{
			return GetField(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)), fieldName) as List<object>;
		}

		/// <summary>
		/// Gets a field value by name.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		[CanBeNull]
		public static object GetField([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
		{
			return Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)).ReadField(fieldName, out var value)
				? value
				: null;
		}

		/// <summary>
		/// Gets an object by field name.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		[CanBeNull, ElementsCanBeNull]
		public static Dictionary<string, object> GetObject([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
		{
			return GetField(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)), fieldName) as Dictionary<string, object>;
		}

		/// <summary>
		/// Gets a private field stack from the decoder.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		[NotNull, ElementsNotNull]
		public static Stack<object> GetStack([NotNull] this JsonDecoder jsonDecoder)
		{
			// The result is the decoder's live stack. A push through it must be matched by a pop,
			// or later reads will look in the wrong scope.
			return (Stack<object>)StackFieldInfo.GetValue(Check.PassThroughNonNull(jsonDecoder, nameof(jsonDecoder)));
		}

		/// <summary>
		/// Checks whether the current object has a field with the given name.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		public static bool HasField([NotNull] this JsonDecoder jsonDecoder, [NotNull] string fieldName)
		{
			// When the current scope is not an object, this returns false and does not throw.
			return GetStack(jsonDecoder).Peek() is Dictionary<string, object> currentObject &&
				currentObject.ContainsKey(fieldName);
		}

		/// <summary>
		/// Reads an encodable.
		/// </summary>
		/// <typeparam name="TEncodeable">Type of encodable.</typeparam>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		/// <exception cref="FormatException">The field value has wrong format.</exception>
		/// <exception cref="IOException">Thrown in case of lower-level error reading from the underlying stream.</exception>
		/// <exception cref="JsonException">An error occurs while reading the JSON text.</exception>
		/// <exception cref="OverflowException">The field value is larger than <typeparamref name="TEncodeable"/> can hold.</exception>
		[CanBeNull]
		public static TEncodeable ReadEncodeable<TEncodeable>([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
			where TEncodeable : IEncodeable
		{
			return (TEncodeable)jsonDecoder.ReadEncodeable(fieldName, typeof(TEncodeable));
		}

		/// <summary>
		/// Reads a non-reversible data value.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <param name="fieldMetaData">Field metadata.</param>
		/// <param name="recognizedBuiltInTypesMask">Mask of recognized built-in types.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		/// <exception cref="Opc.Ua.ServiceResultException">Field type not recognized.</exception>
		/// <exception cref="FormatException">The field value has wrong format.</exception>
		/// <exception cref="IOException">Thrown in case of lower-level error reading from the underlying stream.</exception>
		/// <exception cref="JsonException">An error occurs while reading the JSON text.</exception>
		/// <exception cref="OverflowException">The field value is larger than <see cref="DataValue"/> can hold.</exception>
		[CanBeNull]
		[Throws(typeof(FormatException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(JsonException))]
		[Throws(typeof(OverflowException))]
		[Throws(typeof(ServiceResultException))]
		public static DataValue ReadNonReversibleDataValue([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, [CanBeNull] FieldMetaData fieldMetaData, int recognizedBuiltInTypesMask)
		{
			// When the field is missing or is not a JSON object, the method returns null and
			// pushes nothing.
			var fieldObject = jsonDecoder.GetObject(fieldName);
			if (fieldObject is null)
			{
				return null;
			}

			var dataValue = new DataValue();

			var stack = jsonDecoder.GetStack();
			try
			{
				// Pushing the object makes it the current scope, so each "Value", "StatusCode" and
				// timestamp name below is looked up inside it, not in the enclosing object. The
				// finally block pops it even when a read throws, so the stack stays balanced for
				// the caller.
				stack.Push(fieldObject);
				dataValue.Value = jsonDecoder.ReadNonReversibleVariant("Value", fieldMetaData, recognizedBuiltInTypesMask);
				dataValue.StatusCode = jsonDecoder.ReadNonReversibleStatusCode("StatusCode");
				dataValue.SourceTimestamp = jsonDecoder.ReadDateTime("SourceTimestamp");
				dataValue.SourcePicoseconds = jsonDecoder.ReadUInt16("SourcePicoseconds");
				dataValue.ServerTimestamp = jsonDecoder.ReadDateTime("ServerTimestamp");
				dataValue.ServerPicoseconds = jsonDecoder.ReadUInt16("ServerPicoseconds");
			}
			finally
			{
				stack.Pop();
			}

			return dataValue;
		}

		/// <summary>
		/// Reads a non-reversible status code.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		public static StatusCode ReadNonReversibleStatusCode([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
		{
			var fieldObject = jsonDecoder.GetObject(fieldName);
			if (fieldObject is null)
			{
				// A missing or non-object field gives the default StatusCode, which is 0 (Good),
				// and not null.
				return new StatusCode();
			}

			StatusCode statusCode;
			var stack = jsonDecoder.GetStack();
			try
			{
				stack.Push(fieldObject);
				// Only the numeric "Code" member is read. Any other members of the status object
				// are ignored.
				statusCode = jsonDecoder.ReadUInt32("Code");
			}
			finally
			{
				stack.Pop();
			}

			return statusCode;
		}

		/// <summary>
		/// Reads a non-reversible variant.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <param name="fieldMetaData">Field metadata.</param>
		/// <param name="recognizedBuiltInTypesMask">Mask of recognized built-in types.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>.</exception>
		/// <exception cref="Opc.Ua.ServiceResultException">Field type not recognized.</exception>
		/// <exception cref="FormatException">The field value has wrong format.</exception>
		/// <exception cref="IOException">Thrown in case of lower-level error reading from the underlying stream.</exception>
		/// <exception cref="JsonException">An error occurs while reading the JSON text.</exception>
		/// <exception cref="OverflowException">The field value is larger than <see cref="Variant"/> or any of its embedded structures can hold.</exception>
		[Throws(typeof(FormatException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(JsonException))]
		[Throws(typeof(OverflowException))]
		[Throws(typeof(ServiceResultException))]
		public static Variant ReadNonReversibleVariant([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, [CanBeNull] FieldMetaData fieldMetaData, int recognizedBuiltInTypesMask)
		{
			// When metadata is given, the mask is ignored and the type and value rank come only
			// from the metadata.
			return fieldMetaData is null
				? jsonDecoder.ReadNonReversibleVariantAutoRecognize(fieldName, recognizedBuiltInTypesMask)  // No field meta data
				: jsonDecoder.ReadNonReversibleVariantWithFieldMetaData(fieldName, fieldMetaData);
		}

		/// <summary>
		/// Resets reading the decoder by the means of the private instance <see cref="JsonDecoder.ReadObject"/>.
		/// This is needed for the way we read (partial) objects now.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		public static void Reset([NotNull] this JsonDecoder jsonDecoder)
		{
			// The nesting level is zeroed before ReadObject runs, so re-reading the root starts
			// from depth zero.
			jsonDecoder.SetNestingLevel(0);
			// Steps run in this order because the new stack must start with the object that
			// ReadObject has just parsed and stored as root. If SetRoot ran later, the push below
			// would put the previous root on the stack.
			jsonDecoder.SetRoot(jsonDecoder.ReadObject());
			jsonDecoder.SetStack(new Stack<object>());
			// The root object is pushed so that field lookups work at once, since FieldNames and
			// HasField look only at the top of the stack.
			jsonDecoder.GetStack().Push(jsonDecoder.GetRoot());
		}

		/// <summary>
		/// Gets rank of a field.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <returns>
		/// Rank of the field value. 0 means the field is not an array at all, 1 is a 1-dimensional array,
		/// 2 is a field whose value is an array of array, etc.
		/// </returns>
		[Pure]
		private static int GetFieldRank([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName)
		{
			var fieldValue = jsonDecoder.GetField(fieldName);
			var rank = 0;
			// The rank is measured only along the first element of each level, so a ragged array
			// gets the depth of its first branch. An empty list ends the walk. For example,
			// [[1,2],[3]] gives 2, [] gives 1, and [[]] gives 2.
			while (fieldValue is List<object> array)
			{
				rank += 1;
				fieldValue = (array.Count == 0) ? null : array[0];
			}

			return rank;
		}

		/// <summary>
		/// Gets the head object. Initially the first object read from text.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		[NotNull, ElementsCanBeNull]
		private static Dictionary<string, object> GetRoot([NotNull] this JsonDecoder jsonDecoder)
		{
			return (Dictionary<string, object>)RootFieldInfo.GetValue(jsonDecoder);
		}

		private static Variant ReadNonReversibleVariantArray([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, BuiltInType type)
		{
			switch (type)
			{
				// These types are rejected before the reflection call, so an unsupported element
				// type fails with this message and not inside ReadVariantArrayBody.
				case BuiltInType.NodeId:
				case BuiltInType.ExpandedNodeId:
				case BuiltInType.StatusCode:
				case BuiltInType.QualifiedName:
				case BuiltInType.LocalizedText:
				case BuiltInType.ExtensionObject:
				case BuiltInType.DataValue:
				case BuiltInType.Variant:
				case BuiltInType.DiagnosticInfo:
				case BuiltInType.Enumeration:
					// Not supported.
					throw new ServiceResultException(
						$"Reading non-reversible variant arrays of built-in type '{type}' not yet implemented in OPC UA JSON decoder."
						);
			}

			return jsonDecoder.ReadVariantArrayBody(fieldName, type);
		}

		private static Variant ReadNonReversibleVariantArray([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, BuiltInType type, int minimumRank, int maximumRank)
		{
			var fieldValue = jsonDecoder.GetField(fieldName);
			if (fieldValue is null)
				return Variant.Null;

			// When the maximum rank is 1, no rank check is made, so nested lists are passed
			// straight to the one-dimensional reader.
			if (maximumRank == 1)
			{
				// Only 1-dimensional arrays, there is not multidimensional variant.
				return jsonDecoder.ReadNonReversibleVariantArray(fieldName, type);
			}

			// Let's check whether the field value satisfies the expected rank.
			var rank = jsonDecoder.GetFieldRank(fieldName);
			// A null field has already returned Variant.Null, so the rank here is at least 1 when
			// the value is a list. It is 0 only when the value is not a list.
			if (rank < minimumRank)
			{
				throw new ServiceResultException($"The field rank ({rank}) of field '{fieldName}' is below the minimum rank ({minimumRank}) in OPC UA non-reversible JSON decoder.");
			}

			if (rank > maximumRank)
			{
				throw new ServiceResultException($"The field rank ({rank}) of field '{fieldName}' is above the maximum rank ({maximumRank}) in OPC UA non-reversible JSON decoder.");
			}

			if (rank == 1)
			{
				// Convenient short case: One-dimensional.
				return jsonDecoder.ReadNonReversibleVariantArray(fieldName, type);
			}

			// Only rank 1 is read, so any rank of 2 or more that passes the bounds ends here.
			throw new ServiceResultException("Reading non-reversible multi-dimensional variant arrays is not yet implemented in OPC UA JSON decoder.");
		}

		[Throws(typeof(FormatException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(JsonException))]
		[Throws(typeof(OverflowException))]
		[Throws(typeof(ServiceResultException))]
		private static Variant ReadNonReversibleVariantAutoRecognize([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, int recognizedBuiltInTypesMask)
		{
			var fieldValue = jsonDecoder.GetField(fieldName);
			// A DataValue shape is tried only when the DataValue bit is set in the mask, so
			// callers can turn that recognition off. The mask bit index is the BuiltInType value.
			// For example, when DataValue is 23, the bit is 1 << 23.
			if ((recognizedBuiltInTypesMask & (1 << (int)BuiltInType.DataValue)) != 0 &&
				JsonDecoderUtilities.IsNonReversibleDataValue(fieldValue) == Sign.Plus)
			{
				// From here on fieldValue holds a DataValue object and not the raw dictionary, so
				// the dictionary case in the conversion below is skipped.
				fieldValue = jsonDecoder.ReadNonReversibleDataValue(fieldName, null, recognizedBuiltInTypesMask);
			}
			else if (fieldValue is List<object> jsonArray)
			{
				// A JSON array is to be converted to Opc.Ua.Variant[] here.
				var arrayLength = jsonArray.Count;
				var variantArray = new Variant[arrayLength];
				for (var index = 0; index < arrayLength; index++)
				{
					var stack = jsonDecoder.GetStack();
					try
					{
						// Each element is pushed as the current scope and read with a null field
						// name, which reads the element itself rather than a named field. The
						// finally block pops it on every path, including when a nested read
						// throws.
						stack.Push(jsonArray[index]);
						variantArray[index] = jsonDecoder.ReadNonReversibleVariant(null, null, recognizedBuiltInTypesMask);
					}
					finally
					{
						stack.Pop();
					}
				}
				// Each element has already been turned into a Variant. The array case of the
				// converter then re-wraps every element through VariantUtilities.Create.
				fieldValue = variantArray;
			}

			// This call also runs when fieldValue is null or a scalar. The conversion is left to
			// VariantUtilities.Create.
			return ConvertNonReversibleValueToVariant(fieldValue, fieldName);
		}

		private static Variant ReadNonReversibleVariantScalar([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, BuiltInType type)
		{
			switch (type)
			{
				// This is the same rejected set as the array reader, so scalars and arrays accept
				// the same types.
				case BuiltInType.NodeId:
				case BuiltInType.ExpandedNodeId:
				case BuiltInType.StatusCode:
				case BuiltInType.QualifiedName:
				case BuiltInType.LocalizedText:
				case BuiltInType.ExtensionObject:
				case BuiltInType.DataValue:
				case BuiltInType.Variant:
				case BuiltInType.DiagnosticInfo:
				case BuiltInType.Enumeration:
					// Not supported.
					throw new ServiceResultException(
						$"Reading non-reversible variant scalars of built-in type '{type}' not yet implemented in OPC UA JSON decoder."
						);
			}

			return jsonDecoder.ReadVariantBody(fieldName, type);
		}

		/// <summary>
		/// Reads a non-reversible variant, according to field meta data.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <param name="fieldMetaData">Field metadata.</param>
		/// <returns></returns>
		/// <exception cref="BriviNex.BaseLib.Exceptions.ValueNullException"><paramref name="jsonDecoder"/> is <b>null</b>, or <paramref name="fieldMetaData"/> is <b>null</b>.</exception>
		/// <exception cref="Opc.Ua.ServiceResultException">Field type not recognized.</exception>
		/// <exception cref="FormatException">The field value has wrong format.</exception>
		/// <exception cref="IOException">Thrown in case of lower-level error reading from the underlying stream.</exception>
		/// <exception cref="JsonException">An error occurs while reading the JSON text.</exception>
		/// <exception cref="OverflowException">The field value is larger than <see cref="Variant"/> or any of its embedded structures can hold.</exception>
		[Throws(typeof(FormatException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(JsonException))]
		[Throws(typeof(OverflowException))]
		[Throws(typeof(ServiceResultException))]
		private static Variant ReadNonReversibleVariantWithFieldMetaData([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, [NotNull] FieldMetaData fieldMetaData)
		{
			var fieldValue = jsonDecoder.GetField(fieldName);
			// The metadata byte is cast directly to BuiltInType, and the value is not checked
			// here.
			var type = (BuiltInType)fieldMetaData.BuiltInType;
			var valueRank = fieldMetaData.ValueRank;

			switch (valueRank)
			{
				// A JSON list is read as a one-dimensional array with no rank check, so a list of
				// lists is passed to the array reader as it is.
				case ValueRanks.ScalarOrOneDimension:
					// Singular field could be encoded as either scalar or 1-dimensional array.
					return fieldValue is List<object>
						? jsonDecoder.ReadNonReversibleVariantArray(fieldName, type)
						: jsonDecoder.ReadNonReversibleVariantScalar(fieldName, type);
				// ValueRanks.Any accepts a scalar, or a list of any depth of at least 1.
				case ValueRanks.Any:
					// Field could be encoded as either scalar or array of any dimensions.
					return fieldValue is List<object>
						? jsonDecoder.ReadNonReversibleVariantArray(fieldName, type, 1, int.MaxValue)
						: jsonDecoder.ReadNonReversibleVariantScalar(fieldName, type);
				case ValueRanks.Scalar:
					// Definitely not an array.
					return jsonDecoder.ReadNonReversibleVariantScalar(fieldName, type);
				case ValueRanks.OneOrMoreDimensions:
					// 1-dimensional or more dimensional array is expected.
					return jsonDecoder.ReadNonReversibleVariantArray(fieldName, type, 1, int.MaxValue);
				// Here the value rank is 0 or a positive n. A non-negative value rank requires the
				// field rank to equal exactly n.
				default:
					// n-dimensional array case.
					if (valueRank < 0)
					{
						throw new ServiceResultException($"Invalid ValueRank ({valueRank}) in FieldMetaData for field '{fieldMetaData.Name}' in OPC UA JSON decoder, reading non-reversible variant.");
					}

					// A value rank of 0 makes both bounds 0. Because a null field returns
					// Variant.Null first, only a non-list value gets past the minimum check, and
					// it then reaches the multi-dimensional throw.
					return jsonDecoder.ReadNonReversibleVariantArray(fieldName, type, valueRank, valueRank);
			}
		}

		/// <summary>
		/// Invokes the private instance <see cref="JsonDecoder.ReadObject"/>.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		[NotNull, ElementsCanBeNull]
		private static Dictionary<string, object> ReadObject([NotNull] this JsonDecoder jsonDecoder)
		{
			// ReadObject parses the next object from the decoder's input. Calling it again moves
			// the input forward rather than rewinding it.
			return (Dictionary<string, object>)ReadObjectMethodInfo.Invoke(jsonDecoder, Array.Empty<object>());
		}

		/// <summary>
		/// Invokes the private instance <see cref="JsonDecoder.ReadVariantArrayBody"/>.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <param name="type">Built-in type of elements.</param>
		private static Variant ReadVariantArrayBody([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, BuiltInType type)
		{
			return (Variant)ReadVariantArrayBodyMethodInfo.Invoke(jsonDecoder, new object[] { fieldName, type });
		}

		/// <summary>
		/// Invokes the private instance <see cref="JsonDecoder.ReadVariantBody"/>.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="fieldName">A field name.</param>
		/// <param name="type">Built-in type of the field's value.</param>
		private static Variant ReadVariantBody([NotNull] this JsonDecoder jsonDecoder, [CanBeNull] string fieldName, BuiltInType type)
		{
			return (Variant)ReadVariantBodyMethodInfo.Invoke(jsonDecoder, new object[] { fieldName, type });
		}

		/// <summary>
		/// Sadly, <see cref="JsonDecoder"/> does not expose nesting level decrease...
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="value">A value to store.</param>
		private static void SetNestingLevel([NotNull] this JsonDecoder jsonDecoder, uint value)
		{
			// The stored value is a uint, so it matches the type of the decoder's private field.
			NestingLevelFieldInfo.SetValue(jsonDecoder, value);
		}

		/// <summary>
		/// Stores a private field root in the decoder.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="value">A value to store.</param>
		private static void SetRoot([NotNull] this JsonDecoder jsonDecoder, [NotNull, ElementsCanBeNull] Dictionary<string, object> value)
		{
			RootFieldInfo.SetValue(jsonDecoder, value);
		}

		/// <summary>
		/// Stores a private field stack in the decoder.
		/// </summary>
		/// <param name="jsonDecoder">The decoder.</param>
		/// <param name="value">The value to be stored.</param>
		private static void SetStack([NotNull] this JsonDecoder jsonDecoder, [NotNull, ElementsNotNull] Stack<object> value)
		{
			StackFieldInfo.SetValue(jsonDecoder, value);
		}

		/// <summary>
		/// Converts a (recursively) non-reversible value to a variant.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="fieldName">Name of the field value.</param>
		/// <returns></returns>
		[Throws(typeof(ServiceResultException))]
		private static Variant ConvertNonReversibleValueToVariant([CanBeNull] object value, [CanBeNull] string fieldName)
		{
			switch (value)
			{
				// Nested objects become key-value pairs whose values are converted recursively.
				// The field name is passed down only for error messages.
				case Dictionary<string, object> dictionary:
					// Convert dictionary to collection of key-value pairs.
					value = new KeyValuePairCollection(dictionary
						.Select(pair =>
							new Opc.Ua.KeyValuePair
							{
								Key = new QualifiedName(pair.Key),
								Value = ConvertNonReversibleValueToVariant(pair.Value, fieldName)
							}));
					break;
				// Strings are enumerable but must stay scalars, so they are excluded from the
				// collection case.
				case IEnumerable enumerable when !(value is string):
					// Convert collections to arrays of variants.
					value = enumerable.Cast<object>().Select(o => ConvertNonReversibleValueToVariant(o, fieldName))
						.ToArray();
					break;
			}

			try
			{
				return VariantUtilities.Create(value);
			}
			catch (Exception exception)
			{
				// The field name is added to the exception's details, and the exception is
				// rethrown with its original stack trace.
				exception.AddDetail($"Constructing non-reversible JSON variant for field '{fieldName}'.");
				throw;
			}
		}
	}
}
