using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.NodeSpace
{
    /// <summary>
    /// Extension to <see cref="UADataVariable" />
    /// </summary>
    [ExceptionContractAnnotation(true)]
    public static class UADataVariableExtension
    {
        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>

        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Constant(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // The .NET type gives both the OPC UA data type and the array shape. For example, a
            // two-dimensional array type gives the list {0, 0}, and a byte[] gives an empty list.
            return dataVariable.Constant(GetDataTypeId(valueType), GetArrayDimensionList(valueType), attributeData);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified data type code and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>

        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable Constant(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // The type code is first turned into a .NET type, so it follows the same path as the
            // Type overload.
            return dataVariable.Constant(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), attributeData);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// Generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Constant(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // A constant answers reads from its own stored data and does not pass reads on.
            dataVariable.PropagateRead = false;
            // The variable keeps the clone returned by TypedClone, not the caller's instance
            // passed in as attributeData.
            dataVariable.ReadAttributeData = attributeData.TypedClone();

            // The value type is assigned with initializeAttributeData false. With true, the
            // ReadAttributeData stored just above would be overwritten by a type default.
            return dataVariable.Readable().ValueType(dataTypeId, arrayDimensionList, false).Writable(false).SetMinimumSamplingInterval(-1);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Constant(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // An empty dimension list makes the variable scalar.
            return dataVariable.Constant(dataTypeId, Array.Empty<int>(), attributeData);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Constant<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UAAttributeData<TValue> attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // The generic form takes both the data type and the shape from TValue.
            return Constant(dataVariable, typeof(TValue), attributeData);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ConstantValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));

            return dataVariable.ConstantValue(GetDataTypeId(valueType), GetArrayDimensionList(valueType), value);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ConstantValue(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            return dataVariable.ConstantValue(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), value);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ConstantValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));

            // The value is wrapped with a source timestamp taken when the variable is configured,
            // not when it is read.
            return dataVariable.Constant(dataTypeId, arrayDimensionList, new UAAttributeData(value, DateTime.UtcNow));
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ConstantValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

            // No dimensions are given, so the constant is configured as a scalar.
            return dataVariable.ConstantValue(dataTypeId, Array.Empty<int>(), value);
        }

        /// <summary>
        /// Makes this instance emulate an OPC UA constant using the specified views and attribute data.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ConstantValue<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // typeof(TValue) is the static type at the call site, not the runtime type of value. A
            // null value still yields a type.
            return dataVariable.ConstantValue(typeof(TValue), value);
        }

        /// <summary>
        /// Pre-processes the "Read" OPC UA operation on this instance.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readFunction">The read function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ProcessRead(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // Child-node handling is switched off when a read handler is attached, so the handler
            // below is expected to answer for this variable alone.
            dataVariable.HandleChildNodes = false;
            // Each call adds another handler and never removes an earlier one. Calling ProcessRead
            // twice on the same variable leaves two subscribers on the Read event.
            dataVariable.Read += delegate(object sender, UADataVariableReadEventArgs args)
            {
                // Check that the data variable is the same (it can differ in meaningful cases)
                if (ReferenceEquals(args.DataVariable, dataVariable))
                {
                    // readFunction runs on every Read that reaches this variable. Its result is
                    // not cached here.
                    UAAttributeData attributeData = readFunction();
                    // The attribute data returned by the callback is handed back as is, including
                    // a null result.
                    args.HandleAndReturn(attributeData);
                }
            };

            return dataVariable;
        }

        /// <summary>
        /// Pre-processes the "Write" OPC UA operation on this instance.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ProcessWrite(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // Child-node handling is switched off here for the same reason as in ProcessRead: the
            // handler answers for this variable alone.
            dataVariable.HandleChildNodes = false;
            // Repeated calls attach more handlers, and every one of them sees each write addressed
            // to this variable.
            dataVariable.Write += delegate(object sender, UADataVariableWriteEventArgs args)
            {
                // Check that the data variable is the same (it can differ in meaningful cases)
                if (ReferenceEquals(args.DataVariable, dataVariable))
                {
                    UAAttributeData attributeData = args.AttributeData;
                    // The callback receives the attribute data exactly as it arrives in the write
                    // request, with no type conversion at this level.
                    UAStatusCode statusCode = writeFunction(attributeData);
                    // A null status from the callback is reported as Good, so write callbacks may
                    // return null to mean success.
                    args.HandleAndReturn(statusCode ?? UASeverity.GoodOrSuccess);
                }
            };

            return dataVariable;
        }

        /// <summary>
        /// Makes this instance readable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Readable(
            [NotNull] this UADataVariable dataVariable)
        {
            // The null check happens here, before the boolean overload is reached.
            return Always.PassThroughNonNull(dataVariable, nameof(dataVariable)).Readable(true);
        }

        /// <summary>
        /// Makes this instance readable or not readable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readable">The readable.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Readable(
            [NotNull] this UADataVariable dataVariable,
            bool readable)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // This only changes the readable flag. Data type and value are left as they are.
            dataVariable.IsReadable = readable;

            return dataVariable;
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // The shape comes from valueType. For byte[] the list is empty, so the value is
            // exposed as a scalar ByteString.
            return dataVariable.ReadFunction(GetDataTypeId(valueType), GetArrayDimensionList(valueType), readFunction);
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ReadFunction(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            return dataVariable.ReadFunction(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), readFunction);
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.ReadFunction(dataTypeId, Array.Empty<int>(), readFunction);
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable ReadFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            // A rank of zero is allowed and means scalar. A negative rank is rejected before any
            // state changes.
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // Each dimension length in the list is zero. For example, rank 3 gives {0, 0, 0}.
            return dataVariable.ReadFunction(dataTypeId, GetArrayDimensionList(arrayRank), readFunction);
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] Func<UAAttributeData> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // The handler is attached first. ValueType then runs with initialization on, so the
            // stored attribute data is reset to the type default, but reads are answered by the
            // callback.
            return dataVariable.ProcessRead(readFunction).ValueType(dataTypeId, arrayDimensionList).Readable();
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readFunction">The read function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData<TValue>> readFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readFunction, nameof(readFunction));

            // A Func returning UAAttributeData<TValue> is passed where Func<UAAttributeData> is
            // expected, so the typed data must convert to the untyped form without any wrapper.
            return dataVariable.ReadFunction(typeof(TValue), readFunction);
        }

        /// <summary>
        /// Specifies the read function to perform for the data variable.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readFunction">The read function.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData<TValue>> readFunction,
            [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readFunction, nameof(readFunction));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions replace the shape derived from TValue. An empty params array
            // resets the variable to scalar.
            return dataVariable.ReadFunction(typeof(TValue), readFunction).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadValueFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [NotNull] Func<object> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // A new source timestamp is taken on every read, because the lambda runs per request.
            return dataVariable.ReadFunction(GetDataTypeId(valueType), GetArrayDimensionList(valueType),
                () => new UAAttributeData(readValueFunction(), DateTime.UtcNow));
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ReadValueFunction(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [NotNull] Func<object> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // The type code is routed through the Type overload, so ByteString and array handling
            // are the same as there.
            return dataVariable.ReadValueFunction(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), readValueFunction);
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadValueFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] Func<object> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.ReadValueFunction(dataTypeId, Array.Empty<int>(), readValueFunction);
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable ReadValueFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] Func<object> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // Rank n becomes n zero-length dimensions.
            return dataVariable.ReadValueFunction(dataTypeId, GetArrayDimensionList(arrayRank), readValueFunction);
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadValueFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] Func<object> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // Each read is timestamped when it runs, with DateTime.UtcNow.
            return dataVariable.ReadFunction(dataTypeId, arrayDimensionList,
                () => new UAAttributeData(readValueFunction(), DateTime.UtcNow));
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readValueFunction">The read value function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<TValue> readValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));

            // The lambda boxes TValue to object, so value types reach UAAttributeData as boxed
            // values.
            return dataVariable.ReadValueFunction(typeof(TValue), () => readValueFunction());
        }

        /// <summary>
        /// Specifies the function to return value for the data variable in the "Read" OPC UA operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="readValueFunction">The read value function.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<TValue> readValueFunction,
            [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(readValueFunction, nameof(readValueFunction));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions override the shape derived from TValue.
            return dataVariable.ReadValueFunction(typeof(TValue), () => readValueFunction()).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>

        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWrite(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // Both data type and dimensions are derived from valueType before the full overload
            // runs.
            return dataVariable.ReadWrite(GetDataTypeId(valueType), GetArrayDimensionList(valueType), attributeData);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified data type code and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>

        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ReadWrite(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // The type code is converted to a .NET type first, so it follows the Type overload.
            return dataVariable.ReadWrite(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), attributeData);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">dataVariable</exception>
        /// <exception cref="System.ArgumentNullException">dataTypeId or attributeData</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">arrayRank</exception>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable ReadWrite(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // Reads and writes are kept on this variable, and loopback makes a write show up as
            // the value read back.
            dataVariable.PropagateRead = false;
            dataVariable.PropagateWrite = false;
            dataVariable.WriteLoopback = true;
            // The initial value is stored as write data before the shape is set. The overload
            // called next passes initializeAttributeData false, so this value is not reset to a
            // default.
            dataVariable.UpdateWriteAttributeData(attributeData);

            // The overload called here sets the same flags again and stores attributeData once
            // more.
            return dataVariable.ReadWrite(dataTypeId, GetArrayDimensionList(arrayRank), attributeData);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWrite(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // Neither reads nor writes are passed on. The variable holds its own value.
            dataVariable.PropagateRead = false;
            dataVariable.PropagateWrite = false;
            // With loopback on, a value written by a client becomes the value later reads return.
            dataVariable.WriteLoopback = true;
            // The write data is set before ValueType, because ValueType is called with false and
            // will not replace it with a type default.
            dataVariable.UpdateWriteAttributeData(attributeData);

            // Readable comes first, then ValueType and Writable. None of them touches the
            // attribute data stored above.
            return dataVariable.Readable().ValueType(dataTypeId, arrayDimensionList, false).Writable();
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWrite(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] UAAttributeData attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // No dimensions are given, so the read-write variable is scalar.
            return dataVariable.ReadWrite(dataTypeId, Array.Empty<int>(), attributeData);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWrite<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UAAttributeData<TValue> attributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            // The shape and data type come from TValue. For TValue byte[] the variable is scalar.
            return dataVariable.ReadWrite(typeof(TValue), attributeData);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and attribute data.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="attributeData">The attribute data.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWrite<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UAAttributeData<TValue> attributeData, [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(attributeData, nameof(attributeData));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions override the shape derived from TValue. An empty array makes
            // the variable scalar.
            return dataVariable.ReadWrite(typeof(TValue), attributeData).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified value type and value.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWriteValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));

            // The shape comes from valueType and is not inferred from the runtime value.
            return dataVariable.ReadWriteValue(GetDataTypeId(valueType), GetArrayDimensionList(valueType), value);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified data type code and value.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ReadWriteValue(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // The type code goes through the Type overload.
            return dataVariable.ReadWriteValue(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), value);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified data type and value.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="value">The value.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable ReadWriteValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));

            // Rank n becomes n zero-length dimensions.
            return dataVariable.ReadWriteValue(dataTypeId, GetArrayDimensionList(arrayRank), value);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and value.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWriteValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));

            // These flags match ReadWrite: no propagation, and writes loop back to reads.
            dataVariable.PropagateRead = false;
            dataVariable.PropagateWrite = false;
            dataVariable.WriteLoopback = true;
            // The plain value is wrapped with the current UTC time as its source timestamp.
            dataVariable.UpdateWriteAttributeData(value);

            // ValueType is called with false so the value stored just above is kept.
            return dataVariable.ValueType(dataTypeId, arrayDimensionList, false).Readable().Writable();
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and value.
        /// Non-generic approach: use the other overloads when possible.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWriteValue(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [CanBeNull] object value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.ReadWriteValue(dataTypeId, Array.Empty<int>(), value);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and value.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWriteValue<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // The static type TValue decides the data type, so a null value is still typed.
            return dataVariable.ReadWriteValue(typeof(TValue), value);
        }

        /// <summary>
        /// Makes this instance readable and writeable using the specified views and value.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="value">The value.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ReadWriteValue<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [CanBeNull] TValue value,
            [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions replace the ones derived from TValue.
            return dataVariable.ReadWriteValue(typeof(TValue), value).SetArrayDimensions(arrayDimensions);

        }

        /// <summary>
        /// Assigns the specified array dimensions.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable SetArrayDimensions(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] IReadOnlyList<int> arrayDimensionList)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));

            // Existing dimensions are cleared first, so the result always equals the given list
            // and is never appended to it.
            dataVariable.ArrayDimensions.Clear();
            // An empty list leaves the variable with no dimensions, which is how the scalar
            // overloads here express a scalar.
            dataVariable.ArrayDimensions.AddRange(arrayDimensionList);

            return dataVariable;
        }

        /// <summary>
        /// Assigns the specified array rank.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable SetArrayRank(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));

            // Every dimension length is zero. For example, rank 2 gives {0, 0}.
            return dataVariable.SetArrayDimensions(GetArrayDimensionList(arrayRank));
        }

        /// <summary>
        /// Sets the minimum sampling interval for the variable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="minimumSamplingInterval">
        /// Time [ms] between the server samples the value from the underlying data source. The special value -1 is used
        /// to indicate that it is dynamic (the server is free to choose anything it wants), and the special value 0 to
        /// indicate that the data source is able to report any change in the time it occurs.
        /// </param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="dataVariable" /> is <see langword="null" /></exception>
        /// <exception cref="BriviNex.BaseLib.Components.ComponentValidationArgumentException"><paramref name="minimumSamplingInterval" /> does not conform to
        /// the expected range values.</exception>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable SetMinimumSamplingInterval(
            [NotNull] this UADataVariable dataVariable,
            [UnitOfMeasure("ms")] int minimumSamplingInterval)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // Validation runs before assignment, so an interval that fails it leaves the existing
            // value unchanged.
            UAUtilities.ValidateSamplingInterval(minimumSamplingInterval, nameof(minimumSamplingInterval));

            // The value is in milliseconds. -1 lets the server choose, and 0 means changes are
            // reported as they happen.
            dataVariable.MinimumSamplingInterval = minimumSamplingInterval;

            return dataVariable;
        }

        /// <summary>
        /// Updates the value of the write attribute data for given write value.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeValue">The write value.</param>
        /// <exception cref="System.ArgumentNullException">dataVariable</exception>
        [ThrowsArgumentNullException]
        public static void UpdateWriteAttributeData(
            [NotNull] this UADataVariable dataVariable,
            [CanBeNull] object writeValue)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // The value gets a source timestamp of the current UTC time, so two updates with the
            // same value still differ in timestamp.
            dataVariable.UpdateWriteAttributeData(new UAAttributeData(writeValue, DateTime.UtcNow));
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType<TValue>(
            [NotNull] this UADataVariable dataVariable)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // This delegates to the Type overload, so it takes the data type and shape from TValue
            // and resets the attribute data to the type default.
            return dataVariable.ValueType(typeof(TValue));
        }
        /// <summary>
        /// Assigns the specified value type and array dimensions.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The shape derived from TValue is replaced by the explicit dimensions afterwards.
            return dataVariable.ValueType(typeof(TValue)).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));

            // This overload initializes the attribute data, so any value stored earlier is
            // replaced by the type default.
            return dataVariable.ValueType(GetDataTypeId(valueType), GetArrayDimensionList(valueType));
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // The type code is converted to a Type first and then handled like the Type overload.
            return dataVariable.ValueType(TypeCodeUtilities.GetTypeNotNull(valueTypeCode));
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">dataVariable</exception>
        /// <exception cref="System.ArgumentNullException">dataTypeId</exception>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.ValueType(dataTypeId, Array.Empty<int>());
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            // A negative rank is rejected before the variable is changed.
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));

            // Each dimension length in the list is zero.
            return dataVariable.ValueType(dataTypeId, GetArrayDimensionList(arrayRank));
        }

        /// <summary>
        /// Assigns the specified value type, array rank.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));

            // The public overload always initializes the attribute data. The value-keeping
            // configurations call the four-argument form with false.
            return dataVariable.ValueType(dataTypeId, arrayDimensionList, true);
        }

        /// <summary>
        /// Assigns the specified value type.
        /// Non-generic approach: use <see cref="Constant(UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>,
        /// <see cref="ReadFunction(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,System.Func{BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData})"/>, or
        /// <see cref="ReadWrite(BriviNex.EasyOpc.UA.NodeSpace.UADataVariable,BriviNex.EasyOpc.UA.NodeSpace.UAAttributeData)"/>.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="initializeAttributeData">if set to <see langword="true" /> [initialize attribute data].</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable ValueType(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            bool initializeAttributeData)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));

            // The dimensions are set before the data type, because the default value below reads
            // ValueRank from the variable after this assignment.
            dataVariable.SetArrayDimensions(arrayDimensionList).DataTypeId = dataTypeId;

            // With false, whatever read and write data the variable already holds stays in place.
            if (initializeAttributeData)
            {
                // Only scalar values of standard numeric types get a typed default. For arrays and
                // other types the value is null.
                var attributeData = new UAAttributeData(GetDefaultValue(dataVariable.DataTypeId, dataVariable.ValueRank), DateTime.UtcNow);
                // Read data and write data start from the same default value and timestamp.
                dataVariable.ReadAttributeData = attributeData;
                // The write side gets its own clone, so later changes to either side do not share
                // one object.
                dataVariable.WriteAttributeData = attributeData.TypedClone();
            }

            return dataVariable;
        }

        /// <summary>
        /// Makes this instance readable and writeable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="dataVariable" /> is <see langword="null" /></exception>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Writable(
            [NotNull] this UADataVariable dataVariable)
        {
            // This makes the variable writable and leaves source timestamp and status code not
            // writable.
            return Always.PassThroughNonNull(dataVariable, nameof(dataVariable)).Writable(true);
        }

        /// <summary>
        /// Makes this instance writeable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writable">if set to <see langword="true"/> [writable].</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="dataVariable" /> is <see langword="null" /></exception>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Writable(
            [NotNull] this UADataVariable dataVariable,
            bool writable)
        {
            // Passing false twice means clients may write only the value, not the source timestamp
            // or the status code.
            return Always.PassThroughNonNull(dataVariable, nameof(dataVariable)).Writable(writable, false, false);
        }

        /// <summary>
        /// Makes this instance writeable.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writable">if set to <see langword="true"/> [writable].</param>
        /// <param name="writableSourceTimestamp">if set to <see langword="true" /> [writable source timestamp].</param>
        /// <param name="writableStatusCode">if set to <see langword="true" /> [writable status code].</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="dataVariable" /> is <see langword="null" /></exception>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable Writable(
            [NotNull] this UADataVariable dataVariable,
            bool writable, bool writableSourceTimestamp, bool writableStatusCode)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));

            // All three flags are assigned together, so a call always overrides all of them.
            dataVariable.IsWritable = writable;
            dataVariable.WritableSourceTimestamp = writableSourceTimestamp;
            dataVariable.WritableStatusCode = writableStatusCode;

            return dataVariable;
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="writeFunction">The write function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type valueType,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(valueType, nameof(valueType));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // The data type and shape are derived from valueType, with byte[] treated as scalar.
            return dataVariable.WriteFunction(GetDataTypeId(valueType), GetArrayDimensionList(valueType), writeFunction);
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="valueTypeCode">The value type code.</param>
        /// <param name="writeFunction">The write function.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable WriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode valueTypeCode,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // The type code is routed through the Type overload.
            return dataVariable.WriteFunction(TypeCodeUtilities.GetTypeNotNull(valueTypeCode), writeFunction);
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.WriteFunction(dataTypeId, Array.Empty<int>(), writeFunction);
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable WriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // Rank n becomes n zero-length dimensions.
            return dataVariable.WriteFunction(dataTypeId, GetArrayDimensionList(arrayRank), writeFunction);
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // A raw write function receives whole attribute data, so clients are allowed to write
            // the source timestamp and status code too.
            return dataVariable.InternalWriteFunction(dataTypeId, arrayDimensionList, true, true, writeFunction);
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData<TValue>, UAStatusCode> writeFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));

            // The untyped write data is wrapped in UAAttributeData<TValue> for each call. The
            // typed function never sees the untyped instance.
            return dataVariable.WriteFunction(typeof(TValue), data => writeFunction(new UAAttributeData<TValue>(data)));
        }

        /// <summary>
        /// Specifies the write function to perform for the data variable in the "Write" OPC UA operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeFunction">The write function.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<UAAttributeData<TValue>, UAStatusCode> writeFunction, [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeFunction, nameof(writeFunction));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions replace the shape derived from TValue after the handler is
            // attached.
            return dataVariable.WriteFunction(typeof(TValue), data => writeFunction(new UAAttributeData<TValue>(data))).SetArrayDimensions(arrayDimensions);
        }


        /// <summary>
        /// Makes a data variable data accessible, with the specified write function.
        /// </summary>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="writableSourceTimestamp">if set to <see langword="true" /> [writable source timestamp].</param>
        /// <param name="writableStatusCode">if set to <see langword="true" /> [writable status code].</param>
        /// <param name="writeFunction">The write function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static UADataVariable InternalWriteFunction(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId, [NotNull] IReadOnlyList<int> arrayDimensionList,
            bool writableSourceTimestamp, bool writableStatusCode,
            [NotNull] Func<UAAttributeData, UAStatusCode> writeFunction)
        {
            // ProcessWrite runs first, then ValueType with initialization. The stored attribute
            // data is reset to the type default, while writes go to the handler.
            return
                dataVariable.ProcessWrite(writeFunction).ValueType(dataTypeId, arrayDimensionList).Writable(true,
                    writableSourceTimestamp, writableStatusCode);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="declaredType">The declared type.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type declaredType,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(declaredType, nameof(declaredType));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // Shape and data type come from declaredType, which may differ from TValue. Incoming
            // values are still converted to TValue before the action runs.
            return dataVariable.WriteValueAction(GetDataTypeId(declaredType), GetArrayDimensionList(declaredType), writeValueAction);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="declaredTypeCode">Code of the declared type.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode declaredTypeCode,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // The type code is converted to a Type, and the work is then done by the Type
            // overload.
            return dataVariable.WriteValueAction(TypeCodeUtilities.GetTypeNotNull(declaredTypeCode), writeValueAction);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.WriteValueAction(dataTypeId, Array.Empty<int>(), writeValueAction);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // Rank n becomes n zero-length dimensions.
            return dataVariable.WriteValueAction(dataTypeId, GetArrayDimensionList(arrayRank), writeValueAction);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // Value-only actions get false for both flags, so clients cannot write the source
            // timestamp or status code through them.
            return dataVariable.InternalWriteFunction(
                    dataTypeId, arrayDimensionList, false, false,
                    delegate(UAAttributeData data)
                    {
                        // The incoming value is converted before the user action runs, so the
                        // action always receives a TValue, never the raw variant value.
                        UAStatusCode statusCode = ConvertValue(data.Value, out TValue value);
                        // On a failed conversion the bad code goes straight back to the client,
                        // and writeValueAction is not called.
                        if (statusCode.IsBad)
                        {
                            return statusCode;
                        }

                        // Only UAStatusCodeException is turned into a status result. Any other
                        // exception from the action passes out of this delegate unchanged.
                        try
                        {
                            writeValueAction(value);
                        }
                        catch (UAStatusCodeException ex)
                        {
                            // This lets the action refuse a write with a specific OPC UA status by
                            // throwing, because an Action has no return value to carry one.
                            return ex.StatusCode;
                        }

                        // Null means success here. ProcessWrite replaces a null status with
                        // UASeverity.GoodOrSuccess before returning it to the client.
                        return null;
                    }
                )
                ;
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Action<TValue> writeValueAction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));

            // Here the declared type and the parameter type are the same, TValue.
            return WriteValueAction<TValue>(dataVariable, typeof(TValue), writeValueAction);
        }

        /// <summary>
        /// Assigns a write value action that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeValueAction">The write value action.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueAction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Action<TValue> writeValueAction, [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueAction, nameof(writeValueAction));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions override the shape derived from TValue.
            return dataVariable.WriteValueAction(typeof(TValue), writeValueAction).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="declaredType">The declared type.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Type declaredType,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(declaredType, nameof(declaredType));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // The declared type sets the exposed data type and shape. Conversion still targets
            // TValue.
            return dataVariable.WriteValueFunction(GetDataTypeId(declaredType), GetArrayDimensionList(declaredType), writeValueFunction);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="declaredTypeCode">Code of the declared type.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        [ThrowsInvalidEnumArgumentException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode declaredTypeCode,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // The type code goes through the Type overload.
            return dataVariable.WriteValueFunction(TypeCodeUtilities.GetTypeNotNull(declaredTypeCode), writeValueFunction);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // No dimensions are given, so the variable is scalar.
            return dataVariable.WriteValueFunction(dataTypeId, Array.Empty<int>(), writeValueFunction);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the parameter value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayRank">The array rank.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        [ThrowsArgumentOutOfRangeException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [ValueLimits(0, Int32.MaxValue)] int arrayRank,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, nameof(arrayRank));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // Rank n becomes n zero-length dimensions.
            return dataVariable.WriteValueFunction(dataTypeId, GetArrayDimensionList(arrayRank), writeValueFunction);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="arrayDimensionList">The array dimension list.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] UANodeId dataTypeId,
            [NotNull] IReadOnlyList<int> arrayDimensionList,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(arrayDimensionList, nameof(arrayDimensionList));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // Value functions cannot change the source timestamp or status code, so those stay not
            // writable.
            return dataVariable.InternalWriteFunction(dataTypeId, arrayDimensionList, false, false, delegate(UAAttributeData data)
            {
                // The same conversion rule applies here. A mismatched value is refused before
                // writeValueFunction sees it.
                UAStatusCode statusCode = ConvertValue(data.Value, out TValue value);
                if (statusCode.IsBad)
                {
                    return statusCode;
                }

                // Whatever the function returns is passed on as is. A null return becomes Good in
                // ProcessWrite.
                return writeValueFunction(value);
            });
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));

            // The declared type is TValue itself.
            return dataVariable.WriteValueFunction(typeof(TValue), writeValueFunction);
        }

        /// <summary>
        /// Assigns a write value function that is allowed to use typed parameters.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataVariable">The data variable.</param>
        /// <param name="writeValueFunction">The write value function.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <returns>
        /// Reference to the instance, after the operation has been completed.
        /// Useful for chaining operations.
        /// </returns>
        [NotNull]
        [ThrowsArgumentNullException]
        public static UADataVariable WriteValueFunction<TValue>(
            [NotNull] this UADataVariable dataVariable,
            [NotNull] Func<TValue, UAStatusCode> writeValueFunction, [NotNull] params int[] arrayDimensions)
        {
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            Always.RequiresNotNull(writeValueFunction, nameof(writeValueFunction));
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));

            // The explicit dimensions replace the derived shape.
            return dataVariable.WriteValueFunction(typeof(TValue), writeValueFunction).SetArrayDimensions(arrayDimensions);
        }

        /// <summary>
        /// Converts the value for a write operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="convertedValue">The converted value.</param>
        /// <returns>
        /// Status code of the operation.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static UAStatusCode ConvertValue<TValue>([CanBeNull] object value, [CanBeNull] out TValue convertedValue)
        {
            // Convert to the output (write) type.
            Type targetType = typeof(TValue);

            // A non-null result from ObjectUtilities.TryChangeType counts as a failed conversion.
            // The write is then refused with BadTypeMismatch, and the user callback is never
            // reached.
            if (ObjectUtilities.TryChangeType(value, targetType, out object internalValue) != null)
            {
                // The out parameter must be assigned on every path. The default is only a
                // placeholder, and callers skip it because they check IsBad first.
                convertedValue = default;
                return (UAStatusCode)UACodeBits.BadTypeMismatch;
            }

            // This cast runs only after a successful conversion to typeof(TValue), so
            // internalValue already has the target type or is null.
            convertedValue = (TValue)internalValue;
            // A default-constructed status code is what the write delegates test with IsBad. It
            // must not read as bad, or every converted write would be rejected.
            return new UAStatusCode();
        }

        /// <summary>
        /// Gets the array dimension list for a given array rank.
        /// </summary>
        /// <param name="arrayRank">The array rank.</param>
        /// <returns>
        /// An array dimension list specified as a parameter (each dimension has the size of zero elements).
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static int[] GetArrayDimensionList([ValueLimits(0, Int32.MaxValue)] int arrayRank)
        {
            // A new array of zero-length dimensions is returned. Rank 0 gives an empty array,
            // which means scalar.
            return new int[arrayRank];
        }

        /// <summary>
        /// Gets the array dimension list for a given type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// An array dimension list specified as a parameter (each dimension has the size of zero elements).
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static int[] GetArrayDimensionList([NotNull] Type type)
        {
            // Handle OPC UA ByteString (which is an array dimension of <Byte> but we treat it as a constant, 
            // unless the value type is set explicitly to an array)
            return GetArrayDimensionList(type == typeof(Byte[]) ? 0 : type.GetArrayRankOrZero());
        }

        /// <summary>
        /// Gets the Data Type ID from the OPC UA type object.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// Value of the Type node ID.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private static UANodeId GetDataTypeId([NotNull] Type type)
        {
            Opc.Ua.NodeId dataTypeId = TypeInfo.GetDataTypeId(type);
            // The stack's NodeId is rebuilt as a UANodeId from its namespace index and identifier.
            return new UANodeId(dataTypeId.NamespaceIndex, dataTypeId.Identifier);
        }

        /// <summary>
        /// Gets the default value of the specified data type.
        /// </summary>
        /// <param name="builtInType">The built-in type.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        [CanBeNull]
        [ThrowsNothing]
        private static object GetDefaultValue(UABuiltInType builtInType)
        {
            // Only built-in types listed here get a non-null default. Any other value falls
            // through to null.
            switch (builtInType)
            {
                case UABuiltInType.Boolean:
                    return false;
                case UABuiltInType.SByte:
                    return default(SByte);
                case UABuiltInType.Byte:
                    return default(Byte);
                case UABuiltInType.Int16:
                    return default(Int16);
                case UABuiltInType.UInt16:
                    return default(Int32);
                case UABuiltInType.Int32:
                    return default(Int32);
                case UABuiltInType.UInt32:
                    return default(Int64);
                case UABuiltInType.Int64:
                    return default(Int64);
                case UABuiltInType.UInt64:
                    return default(decimal);
                case UABuiltInType.Float:
                    return default(float);
                case UABuiltInType.Double:
                    return default(double);
                case UABuiltInType.String:
                    return default(string);
                case UABuiltInType.DateTime:
                    return default(DateTime);
                case UABuiltInType.Guid:
                    // A Guid has no useful null, so the empty Guid is used.
                    return Guid.Empty;
                case UABuiltInType.ByteString:
                    return default(Byte[]);
                case UABuiltInType.XmlElement:
                    return default(string);
                case UABuiltInType.StatusCode:
                    // A default-constructed status code is the initial value for StatusCode
                    // variables.
                    return new UAStatusCode();
                case UABuiltInType.NodeId:
                    return UANodeId.Null;
                case UABuiltInType.ExpandedNodeId:
                    return UANodeId.Null;
                case UABuiltInType.QualifiedName:
                    return UAQualifiedName.Null;
                case UABuiltInType.LocalizedText:
                    return null;
                case UABuiltInType.Variant:
                    return default(object);
                case UABuiltInType.DataValue:
                    return null;
                case UABuiltInType.Enumeration:
                    return default(Int32);
                case UABuiltInType.Number:
                    return default(double);
                case UABuiltInType.Integer:
                    return default(Int64);
                case UABuiltInType.UInteger:
                    return default(Decimal);
                default:
                    // Types without a case here, DiagnosticInfo among them, start with null.
                    return default;
            }
        }

        /// <summary>
        /// Gets the default value of the specified data type.
        /// </summary>
        /// <param name="dataTypeId">The data type identifier.</param>
        /// <param name="valueRank">The value rank.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        [CanBeNull]
        [ThrowsNothing]
        private static object GetDefaultValue([NotNull] UANodeId dataTypeId, int valueRank)
        {
            // Array default value constructor not implemented
            if (valueRank != ValueRanks.Scalar)
            {
                // Non-scalar variables start with a null value, because no array default is built.
                return null;
            }

            // Check only standard data types, in this case
            if (!dataTypeId.IsStandard || dataTypeId.NodeIdType != UANodeIdType.Numeric) return null;
            // Only namespace-zero numeric identifiers reach this point, so the cast to uint is
            // applied only to numeric ids.
            uint standardTypeId = (uint)dataTypeId.NumericIdentifier;
            // Identifiers above DiagnosticInfo are not built-in types and get null. The cast on
            // the next line relies on this check.
            if (standardTypeId > (uint)UABuiltInType.DiagnosticInfo) return null;
            return GetDefaultValue((UABuiltInType)standardTypeId);
        }
    }
}
