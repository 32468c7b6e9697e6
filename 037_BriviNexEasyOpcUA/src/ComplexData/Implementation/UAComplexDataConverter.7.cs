using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    /// <summary>
    /// Converts Complex data, which can be represented by UAExtensionObject, to UAGenericObject
    /// and vice versa.
    /// </summary>
    internal partial class UAComplexDataConverter
    {
        /// <summary>
        /// Converts an SDK StructureCustomData instance to a class of <see cref="BaseLib.DataTypeModel"/> that represents custom data.
        /// Converts members of and SDK array to members of the StructuredData.
        /// </summary>
        /// <param name="sdkStructureCustomData">An SDK class instance.</param>
        /// <param name="genericData">On success the converted value.</param>
        /// <returns>
        /// <b>null</b> on success, or a failure indication (an exception).
        /// </returns>
        /// <seealso cref="MakeGenericDataFromSdkCustomData"/>
        /// <seealso cref="CustomData"/>
        [CanBeNull]
        private Exception MakeGenericDataFromSdkStructureCustomData([NotNull] StructureCustomData sdkStructureCustomData,
            [CanBeNull] out GenericData genericData)
        {
            // Initial value of output arguments.
            genericData = default;

            // The structure's type is not known at this point, so the StructuredData is created
            // without a data type, and only its field values are filled in.
            const StructuredDataType structuredDataType = null;

            // Create a new field data dictionary to be added to the result.
            // This will be a dictionary with custom field names, and the values
            // are *values*, i.e. _not_ descriptors.
            var fieldDataDictionary = new FieldDataDictionary();

            // Add value to every field (each of them a generic data).
            foreach (var sdkFieldData in sdkStructureCustomData.FieldDictionary)
            {
                // Field names come from the dictionary key and are used unchanged. AddNew is given
                // each name once, because keys are unique in the source dictionary.
                var fieldName = sdkFieldData.Key;
                var sdkValue = sdkFieldData.Value;
                // Each field value is converted recursively, so nested arrays, enums and
                // structures are handled at any depth.
                var exception = MakeGenericDataFromSdkCustomData(sdkValue, out var fieldValueGenericData);
                // The first failing field aborts the whole structure, and genericData stays null.
                // No partial StructuredData is ever returned.
                if (exception != null)
                    return exception; // Failure. Exit now.
                fieldDataDictionary.AddNew(fieldName, fieldValueGenericData);
            }


            // Finish. Calculate and return result.
            genericData = new StructuredData(structuredDataType, fieldDataDictionary);

            return null; // Success.
        }

        /// <summary>
        /// Converts a class that represents custom data, along with its value, to generic data.
        /// </summary>
        /// <param name="sdkCustomData">Base class for instances that are passed into the SDK.</param>
        /// <param name="genericData">On success the converted value.</param>
        /// <returns>
        /// <b>null</b> on success, or a failure indication (an exception).
        /// </returns>
        /// <seealso cref="CustomData"/>
        [CanBeNull]
        private Exception MakeGenericDataFromSdkCustomData([NotNull] CustomData sdkCustomData,
            [CanBeNull] out GenericData genericData)
        {
            switch (sdkCustomData)
            {
                // Complex cases.
                case ArrayCustomData arrayCustomData:
                    return MakeGenericDataFromSdkArrayCustomData(arrayCustomData, out genericData);
                case EnumCustomData enumCustomData:
                    return MakeGenericDataFromSdkEnumCustomData(enumCustomData, out genericData);
                case SimpleCustomData simpleCustomData:
                    return MakeGenericDataFromSdkSimpleCustomData(simpleCustomData, out genericData);
                case StructureCustomData structureCustomData:
                    return MakeGenericDataFromSdkStructureCustomData(structureCustomData, out genericData);

                // Other cases.
                default:
                    // Custom data of any unrecognized kind is reported as success with null
                    // generic data, not as an error. Callers must tolerate a null value even when
                    // null is returned as the exception.
                    genericData = null;
                    return null;
            }
        }

        /// <summary>
        /// Resolves the data type IDs of the extension objects, obtains their encoding node elements with
        /// the help of the DataTypeModelProvider, and finds the matching data type encoding IDs.
        /// </summary>
        /// <param name="convertExtensionObjectArgumentsList"></param>
        /// <returns>
        /// Data type encoding ID results, one for each extension object.
        /// </returns>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UANodeId>[] ResolveDataTypeEncodingIds(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectArgumentsList)
        {
            // First resolve data type IDs, then their encoding node element collections. The
            // IfThenElse call sends only the succeeded results to the provider and turns the
            // others into failures. The result stays one-to-one with the input list, so the Zip
            // below pairs each argument with its own result.
            var nodeElementCollectionResults = ResolveDataTypeIdsForDecode(convertExtensionObjectArgumentsList)
                .IfThenElse(result => !result.Succeeded,
                    list => list.Select(result => ValueResult.FromFailed<UANodeElementCollection>(result)),
                    list => _dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(
                        list.Select(result => result.Value).ToList()));
            // Each conversion argument is paired positionally with its node element collection
            // result. Failed results pass through as failures, and successful ones are matched
            // against the extension object's own encoding type to find the encoding ID.
            return convertExtensionObjectArgumentsList
                .Zip(nodeElementCollectionResults, (arguments, result) => Tuple.Create(arguments, result))
                .ToList()
                .IfThenElse(tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple => ValueResult.FromFailed<UANodeId>(tuple.Item2)),
                    list => list.Select(tuple => _complexData.FindDataTypeEncodingId(tuple.Item2.Value,
                        tuple.Item1.ExtensionObject.ExtensionObjectType)));
        }

        /// <summary>
        /// For the extension object we need the DataTypeId and NOT the  DataTypeEncodingId. This method
        /// gets the DataTypeId for each conversion by using the DataTypeModelProvider.
        /// </summary>
        /// <param name="convertInfoList">
        /// Contains info about the ConvertInfo for each extension object (endpointDescriptor and OperationConvertArguments)
        /// </param>
        /// <returns>
        /// Data type ID results, one for each conversion.
        /// </returns>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAModelNodeDescriptor>[] ResolveDataTypeIdsForDecode(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertInfoBase> convertInfoList)
        {
            // Only the Value attribute carries an extension object whose data type can be
            // resolved. Entries for any other attribute fail individually with error 10005, and
            // the rest still go to the provider together.
            return convertInfoList.IfThenElse(
                info => info.AttributeId != UAAttributeId.Value,
                list => list.Select(arguments => ValueResult.Failure<UAModelNodeDescriptor>(new UAEngineException(10005,
                        string.Format(CultureInfo.CurrentCulture,
                            "Data type ID can only be resolved for attribute 'Value', and not for '{0}'.",
                            arguments.AttributeId)))),
                list => _dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors(list));
        }

        /// <summary>
        /// Gets the data type IDs for the <see cref="GenericObject.DataTypeId"/> of each generic object,
        /// with the help of the <c>DataTypeModelProvider</c>.
        /// </summary>
        /// <param name="convertInfoList">The GenericObject arguments which contain GenericData and a DataTypeId.</param>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAModelNodeDescriptor>[] ResolveDataTypeIdsForEncode(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertInfoList)
        {
            // When the generic object already names its data type ID, that ID is used as is and
            // the provider is not asked. Only entries with a null DataTypeId go to the provider.
            return convertInfoList.IfThenElse(
                info => !info.GenericObject.DataTypeId.IsNull,
                list => list.Select(info => ValueResult.Success<UAModelNodeDescriptor>(info.GenericObject.DataTypeId)),
                list => _dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors(list));
        }

        /// <summary>
        /// Tries to calculate, from a set of <i>encoding</i> <c>NodeElementCollection</c>, a matching data type system, and
        /// based on that arguments for encoding the body (GenericObject -> byte[]).
        /// </summary>
        /// <param name="encodingNodeElementCollection">The collection of encoding <c>NodeElement</c>s for the type of the object to be encoded.</param>
        /// <param name="convertGenericObjectInfo">Conversion info for one object to be encoded.</param>
        /// <returns>
        /// <b>Encoding arguments on success</b>, or a failure indication.
        /// </returns>
        [NotNull]
        private ValueResult<UAEncodeBodyArguments> SelectEncodeBodyArguments([ItemNotNull] [NotNull] UANodeElementCollection encodingNodeElementCollection,
            [NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo)
        {

            // Try to find a "compatible" data type system.
            IUADataTypeSystem selectedDataTypeSystem = null;
            UANodeId selectedDataTypeEncodingNodeId = null;
            // The first encoding element whose browse name maps to a known data type system wins.
            // The order of the collection therefore decides the choice when several encodings are
            // supported.
            foreach (var element in encodingNodeElementCollection)
            {
                var dataTypeSystem = _complexData.FindDataTypeSystem(element.BrowseName);
                if (dataTypeSystem != null)
                {
                    selectedDataTypeSystem = dataTypeSystem;
                    selectedDataTypeEncodingNodeId = element.NodeId;
                    break;
                }
            }

            // No data type system found -> Exit now, reporting error.
            if (selectedDataTypeSystem == null)
            {
                // Only the first three browse names are listed, followed by "...", so that a long
                // collection does not flood the message. The full count is reported separately as
                // {2}.
                var names = string.Join(", ", encodingNodeElementCollection.Select(element => string.Format(CultureInfo.CurrentCulture, "\"{0}\"", (string)element.BrowseName)).Ellipt(3, "..."));
                return ValueResult.Failure<UAEncodeBodyArguments>(new UAEngineException(10006,
                    string.Format(CultureInfo.CurrentCulture, "No data type system found for node \"{1}\" on endpoint \"{0}\". The {2} encoding name(s) were: {3}.",
                        convertGenericObjectInfo.EndpointDescriptor, convertGenericObjectInfo.NodeDescriptor, encodingNodeElementCollection.Count, names)));
            }

            // This is not checked for null here. The encode path is expected to pass the object
            // through ValidateGenericObjectInfo first, because UAEncodeBodyArguments requires a
            // non-null GenericData.
            var genericDataOption = convertGenericObjectInfo.GenericObject.GenericData;
            var encodeBodyArguments = new UAEncodeBodyArguments(convertGenericObjectInfo.EndpointDescriptor,
                selectedDataTypeEncodingNodeId, selectedDataTypeSystem, genericDataOption);
            return ValueResult.Success(encodeBodyArguments);
        }

        /// <summary>
        /// Validates whether the generic data of the generic object is not <c>null</c>
        /// and correctly validated by the method <see cref="GenericData.TryValidate"/>.
        /// </summary>
        /// <param name="convertGenericObjectInfo"></param>
        /// <returns>
        /// ValueResult of <see cref="UAConvertGenericObjectInfo"/>
        /// </returns>
        [NotNull]
        private ValueResult<UAConvertGenericObjectInfo> ValidateGenericObjectInfo([NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo)
        {
            var genericDataOption = convertGenericObjectInfo.GenericObject.GenericData;
            // The missing-data check (10008) comes before validation, because TryValidate cannot
            // be called on a null value.
            if (genericDataOption == null)
            {
                return ValueResult.Failure<UAConvertGenericObjectInfo>(new UAEngineException(10008,
                    "The generic data are missing."));
            }

            // A validation failure is wrapped with code 10007, and the original exception is kept
            // as the inner exception for diagnostics.
            var exception = genericDataOption.TryValidate();
            if (exception != null)
            {
                return ValueResult.Failure<UAConvertGenericObjectInfo>(new UAEngineException(10007,
                    "The generic data is not valid.", exception));
            }

            return ValueResult.Success(convertGenericObjectInfo);
        }

        /// <summary>
        /// This class holds the inputs for decoding one extension object body: the endpoint, the
        /// encoding ID, the extension object type, and the raw body, which may be null.
        /// </summary>
        [DesignableAttribute(false)]
        [InheritTestersAttribute(false)]
        private class UADecodeBodyArguments : UANodeArguments
        {
            /// <summary>
            /// The endpoint and encoding ID are checked for null before they reach the base
            /// constructor. The body is not checked.
            /// </summary>
            public UADecodeBodyArguments(
                [NotNull] UAEndpointDescriptor endpointDescriptor,
                [NotNull] UANodeId dataTypeEncodingId,
                UAExtensionObjectType extensionObjectType,
                [CanBeNull] object body)
                : base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
                    Check.PassThroughNonNull(dataTypeEncodingId, nameof(dataTypeEncodingId))
                )
            {
                Body = body;
                ExtensionObjectType = extensionObjectType;
            }

            [CanBeNull]
            public object Body{ get; }

            public UAExtensionObjectType ExtensionObjectType { get; }
        }

        /// <summary>
        /// This class holds the inputs for encoding one generic object into a body: the endpoint,
        /// the encoding ID chosen by SelectEncodeBodyArguments, the matching data type system, and
        /// the data itself.
        /// </summary>
        [DesignableAttribute(false)]
        [InheritTestersAttribute(false)]
        private class UAEncodeBodyArguments : UANodeArguments
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull] private readonly IUADataTypeSystem _dataTypeSystem;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull] private readonly GenericData _genericData;

            public UAEncodeBodyArguments(
                [NotNull] UAEndpointDescriptor endpointDescriptor,
                [NotNull] UANodeId dataTypeEncodingId,
                [NotNull] IUADataTypeSystem dataTypeSystem,
                [NotNull] GenericData genericData)
                : base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
                    Check.PassThroughNonNull(dataTypeEncodingId, nameof(dataTypeEncodingId))
                )
            {
                // Unlike the endpoint and encoding ID, these two arguments are stored without a
                // runtime null check. Their non-null contract relies on the callers.
                _dataTypeSystem = dataTypeSystem;
                _genericData = genericData;
            }

            [NotNull]
            public IUADataTypeSystem DataTypeSystem => _dataTypeSystem;

            [NotNull]
            public GenericData GenericData => _genericData;

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
    }

    internal static class UAComplexDataConverterExtension
    {
        #region Core Processing

        /// <summary>
        /// Converts the extension object to generic structure.
        /// </summary>
        /// <param name="convertExtensionObjectInfo">Defines the endpoint, on which conversion process takes place.</param>
        /// <param name="complexDataParameters"></param>
        /// <returns>
        /// Converted GenericData object.
        /// </returns>
        [NotNull]
        public static ValueResult<UAGenericObject> ConvertExtensionObjectToGenericObject(
            [NotNull] this UAComplexDataConverter complexDataConverter,
            [NotNull] UAConvertExtensionObjectInfo convertExtensionObjectInfo,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Single-item convenience wrapper around the batch conversion. A one-element array
            // yields exactly one result, so index 0 always exists.
            return complexDataConverter.ConvertExtensionObjectInfosToGenericObjects(
                new[] { convertExtensionObjectInfo }, complexDataParameters)[0];
        }

        /// <summary>
        /// Converts the GenericData to ExtensionObject structure.
        /// </summary>
        /// <param name="convertGenericObjectInfo">Defines the endpoint on which to read.</param>
        /// <param name="complexDataParameters"></param>
        /// <returns>
        /// Converted extensionObject.
        /// </returns>
        [NotNull]
        public static ValueResult<UAExtensionObject> ConvertGenericObjectToExtensionObject(
            [NotNull] this UAComplexDataConverter complexDataConverter,
            [NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Single-item convenience wrapper around the batch conversion. The one result is taken
            // at index 0.
            return complexDataConverter.ConvertGenericObjectInfosToExtensionObjects(
                new[] { convertGenericObjectInfo }, complexDataParameters)[0];
        }

        #endregion
    }
}
