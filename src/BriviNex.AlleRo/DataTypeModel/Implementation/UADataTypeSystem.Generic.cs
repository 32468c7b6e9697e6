/*
 * Provides the shared machinery for UA data type systems: it turns extension object bodies into
 * generic data and describes types as DataType models, while subclasses supply encoding, decoding
 * and lookup inside a dictionary through the abstract members. A dictionary-model request goes
 * from a descriptor to a cached dictionary entry, then to a subclass-typed descriptor, then to a
 * cached data type entry, and finally to Decode or to the entry's DataType. Definition-model type
 * infos become enumeration, primitive, structured or union data types, cached by data type ID.
 * Each of the three caches is guarded by locking the dictionary itself and holds a null marker
 * while a value is being computed, so a nested request for the same key on the same thread returns
 * a circular-reference failure. The explicit _UADataTypeSystem members take untyped objects, check
 * them for null, cast them and forward to the typed public methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// Abstract base implementation of the <see cref="IUADataTypeSystem"/>.
    /// </summary>
    [SurfacesPublicly(typeof(IUADataTypeSystem))]
    [SurfacesPublicly(typeof(_UADataTypeSystem))]

    internal abstract class UADataTypeSystem<TDataTypeDictionaryEntry, TDataTypeEntry, TDataTypeDescriptor, TExtensionObjectBody, TParameters>
        : UADataTypeSystem, _UADataTypeSystem, IUADataTypeSystem
            where TDataTypeDictionaryEntry : UADataTypeDictionaryEntry
            where TDataTypeEntry : UADataTypeEntry<TDataTypeDictionaryEntry>
            where TDataTypeDescriptor : UADataTypeDescriptor
            where TParameters : UADataTypeSystemParameters, new()
    {
        /// <summary>
        /// The extension object type that this implementation supports.
        /// </summary>
        /// <remarks>
        /// If multiple encodings are supported, return the primary one.
        /// </remarks>
        [PublicAPI]
        public abstract UAExtensionObjectType ExtensionObjectType
        {
            get;
        }

        /// <summary>
        /// Subclasses supply the value, and the explicit _UADataTypeSystem.EncodingName member
        /// below returns it unchanged.
        /// </summary>
        [PublicAPI]
        public abstract UAQualifiedName EncodingName
        {
            get;
        }

        /// <summary>
        /// Decodes the object body using the data type info from a data type definition.
        /// </summary>
        public abstract ValueResult<GenericData> DecodeInDataTypeDefinitionModel(UADataTypeInfo dataTypeInfo, object objectBody, UAEndpointDescriptor endpointDescriptor, IUAServerTables serverTables, bool fixedLayout);

        /// <summary>
        /// Encodes the generic data using the data type info from a data type definition.
        /// </summary>
        public abstract ValueResult EncodeInDataTypeDefinitionModel(UADataTypeInfo dataTypeInfo, GenericData genericData, UAEndpointDescriptor endpointDescriptor, IUAServerTables serverTables, bool fixedLayout);

        /// <summary>
        /// Encodes the generic data using a data type description based on a data type dictionary.
        /// </summary>
        public abstract ValueResult EncodeInDataTypeDictionaryModel(UADataTypeDescriptor dataTypeDescriptor, GenericData genericData);

        /// <summary>
        /// Decodes the typed extension object body using the given data type entry.
        /// </summary>
        [NotNull]
        protected abstract ValueResult<GenericData> Decode([NotNull] TDataTypeEntry dataTypeEntry, [NotNull] TExtensionObjectBody typedExtensionObjectBody);

        /// <summary>
        /// Finds the data type entry result for the typed data type descriptor in the data type dictionary entry.
        /// </summary>
        /// <remarks>
        /// Returns <c>null</c> when the data type description is not found.
        /// </remarks>
        [CanBeNull]
        protected abstract ValueResult<TDataTypeEntry> FindDataTypeEntryResult([NotNull] TDataTypeDescriptor typedDataTypeDescriptor, [NotNull] TDataTypeDictionaryEntry dataTypeDictionaryEntry);

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected UADataTypeSystem()
            : this(null, null)
        {
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="dataTypeDictionaryResolver">An object to use for resolving data type dictionaries.</param>
        /// <param name="complexDataConverter">A complex data converter to use.</param>
        protected UADataTypeSystem([CanBeNull] UADataTypeDictionaryResolver<TDataTypeDictionaryEntry> dataTypeDictionaryResolver, [CanBeNull] UAComplexDataConverter complexDataConverter)
            : base()
        {
            // Arguments                
            this.ComplexDataConverter = complexDataConverter;
            // Either argument may be null. Without a resolver, each dictionary lookup and each
            // AddDataTypeDictionary call yields the failure result from
            // NoDataTypeDictionaryResolverResult instead of throwing.
            this.DataTypeDictionaryResolver = dataTypeDictionaryResolver;
        }

        /// <summary>
        /// Caches data type entry results by typed descriptor. A null value marks a lookup still in
        /// progress on the thread holding the lock. Failure results are stored just like successes,
        /// so a descriptor that failed once keeps returning that failure. Entries stay here after
        /// their dictionary is removed.
        /// </summary>
        [ElementsCanBeNull, NotNull]
        private readonly Dictionary<TDataTypeDescriptor, ValueResult<TDataTypeEntry>> _dataTypeEntryResultDictionaryByDataTypeDescriptor = new Dictionary<TDataTypeDescriptor, ValueResult<TDataTypeEntry>>();

        /// <summary>
        /// Caches dictionary entry results by dictionary ID. It is filled either by
        /// AddDataTypeDictionary or on first lookup, and null again marks a retrieval in progress.
        /// ToString reports its Count, and that text appears in the error messages built below.
        /// </summary>
        [ElementsCanBeNull, NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<TDataTypeDictionaryEntry>> _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId = new Dictionary<UAModelNodeDescriptor, ValueResult<TDataTypeDictionaryEntry>>();

        /// <summary>
        /// Caches DataType results by data type ID. Two infos with the same ID therefore share one
        /// result, whichever of them was converted first.
        /// </summary>
        [ElementsCanBeNull, NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<DataType>> _dataTypeResultDictionary = new Dictionary<UAModelNodeDescriptor, ValueResult<DataType>>();

        /// <summary>
        /// Starts as a default-constructed instance, which is why TParameters must have a
        /// parameterless constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TParameters _parameters = new TParameters();


        [PublicAPI, CanBeNull]
        public UAComplexDataConverter ComplexDataConverter
        {
            get;
        }

        [PublicAPI, CanBeNull]
        public UADataTypeDictionaryResolver<TDataTypeDictionaryEntry> DataTypeDictionaryResolver
        {
            get;
        }

        [PublicAPI, NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))] // Cannot be null
        public TParameters Parameters
        {
            [Pure]
            get => _parameters;
            set => _parameters = value;
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Locks because other threads may change the dictionary. Monitor locks are reentrant,
            // so error messages built while this lock is already held on the same thread can still
            // call ToString.
            lock (_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId)
            {
                return $"Data type dictionaries: {_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.Count}";
            }
        }

        [NotNull]
        protected static string MakeFullName([NotNull] string @namespace, [NotNull] string name)
        {
            // XmlQualifiedName.ToString joins namespace and name with a colon, or gives the bare
            // name when the namespace is empty. For example, MakeFullName("Ns", "Point") gives
            // "Ns:Point" and MakeFullName("", "Point") gives "Point".
            return new XmlQualifiedName(name, @namespace).ToString() ?? "";
        }

        [NotNull]
        private static string GetDataTypeFullName([NotNull] UADataTypeInfo dataTypeInfo)
        {
            Check.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo));

            // The full name is the string form of the data type ID, so it identifies the type by
            // node ID. GetDataTypeName below supplies the readable qualified name instead.
            return dataTypeInfo.DataTypeId.ToString();
        }

        [NotNull]
        private static string GetDataTypeName([NotNull] UADataTypeInfo dataTypeInfo)
        {
            // The qualified name is formatted against the fixed namespace string given here;
            // UAQualifiedName.Format decides how the namespace part is rendered.
            return dataTypeInfo.Name.Format("http://opcfoundation.org/UA/");
        }

        [NotNull]
        private static ValueResult<DataType> InternalGetDataTypeForEnumTypeInfo([NotNull] UAEnumTypeInfo enumTypeInfo)
        {
            // The enum's underlying built-in type picks the model. Int32 gives an enumeration of
            // named values; the unsigned integers and ExtensionObject give a structure of optional
            // boolean members; any other type gives a failure result.
            switch (enumTypeInfo.BuiltInType)
            {
                // Each field info becomes an EnumerationMember that carries its numeric value,
                // description and display name. For example, fields Off=0 and On=1 give two
                // members with those values.
                case UABuiltInType.Int32:

                    // Model it as an EnumerationDataType (an enumeration of strings with the specified numeric value)         
                    return ValueResult.Success<DataType>(new EnumerationDataType(
                        GetDataTypeName(enumTypeInfo), GetDataTypeFullName(enumTypeInfo), 32,
                        enumTypeInfo.FieldInfos.Select(info => new EnumerationMember(info.Name, info.Value)
                        {
                            Description = info.Description,
                            DisplayName = info.DisplayName,
                        })
                        ));
                // Each field info becomes an optional boolean DataField named after the member.
                // For example, members Red and Blue give optional boolean fields Red and Blue. The
                // members' numeric values are not carried into this model.
                case UABuiltInType.Byte:
                case UABuiltInType.UInt16:
                case UABuiltInType.UInt32:
                case UABuiltInType.UInt64:
                case UABuiltInType.ExtensionObject:

                    // Model is as a structured data type, with a boolean field for each value
                    return ValueResult.Success<DataType>(new StructuredDataType(
                        GetDataTypeName(enumTypeInfo), GetDataTypeFullName(enumTypeInfo),
                        enumTypeInfo.FieldInfos.Select(info => new DataField(info.Name, UADataTypeSystem.BooleanPrimitiveDataType)
                        {
                            Description = info.Description,
                            DisplayName = info.DisplayName,
                            IsOptional = true
                        })
                        ));
                // Reported as a failure result rather than thrown, so GetDataType caches it like
                // any other result.
                default:
                    return ValueResult.Failure<DataType>(new UAEngineException(12009, $"Built-in type '{enumTypeInfo.BuiltInType}' invalid in enum type info '{enumTypeInfo}'."));
            }
        }

        [NotNull]
        private static ValueResult<DataType> InternalGetDataTypeForSimpleTypeInfo([NotNull] UASimpleTypeInfo simpleTypeInfo)
        {
            // ToType maps the built-in type to its CLR type, which the PrimitiveDataType wraps.
            var type = simpleTypeInfo.BuiltInType.ToType();
            return ValueResult.Success<DataType>(new PrimitiveDataType(
                GetDataTypeName(simpleTypeInfo), GetDataTypeFullName(simpleTypeInfo), type));
        }

        [NotNull]
        private ValueResult<DataType> InternalGetDataType([NotNull] UADataTypeInfo dataTypeInfo)
        {
            // Dispatches on the runtime type of the info. An info of any other kind throws
            // ArgumentException instead of returning a failure result.
            switch (dataTypeInfo)
            {
                case UAEnumTypeInfo enumTypeInfo:
                    return InternalGetDataTypeForEnumTypeInfo(enumTypeInfo);
                case UASimpleTypeInfo simpleTypeInfo:
                    return InternalGetDataTypeForSimpleTypeInfo(simpleTypeInfo);
                case UAStructureTypeInfo structureTypeInfo:
                    return InternalGetDataTypeForStructureTypeInfo(structureTypeInfo);
                default:
                    throw new ArgumentException().SetErrorId("BriviNex.{D8548165}");
            }
        }

        [NotNull]
        private ValueResult<DataType> InternalGetDataTypeForStructureTypeInfo([NotNull] UAStructureTypeInfo structureTypeInfo)
        {
            // Fields are resolved in declaration order through GetDataType, so each field type is
            // converted once and cached. A field whose type is this same structure, directly or
            // through other fields, finds the in-progress marker and fails as circular.
            var dataFields = new List<DataField>(structureTypeInfo.FieldInfos.Count);
            foreach (UAStructureFieldInfo fieldInfo in structureTypeInfo.FieldInfos)
            {
                var fieldDataTypeResult = GetDataType(fieldInfo.DataTypeInfo);
                // The first failing field stops the loop. Its exception becomes the inner
                // exception of the structure's failure, and GetDataType caches that failure under
                // the structure's ID as well.
                if (!fieldDataTypeResult.Succeeded)
                    return ValueResult.Failure<DataType>(new UAEngineException(12010, $"Failure getting data type for field '{fieldInfo}' in structure type info '{structureTypeInfo}'.", fieldDataTypeResult.Exception));

                dataFields.Add(new DataField(fieldInfo.Name, fieldDataTypeResult.Value)
                {
                    Description = fieldInfo.Description,
                    IsOptional = fieldInfo.IsOptional
                });
            }

            DataType dataType;
            // Union-kind structure types become UnionDataType and all others StructuredDataType.
            // Both receive the same field list, including each field's IsOptional flag.
            if (structureTypeInfo.StructureType.IsOneOfUnionTypes())
                dataType = new UnionDataType(GetDataTypeName(structureTypeInfo), GetDataTypeFullName(structureTypeInfo), dataFields);
            else
                dataType = new StructuredDataType(GetDataTypeName(structureTypeInfo), GetDataTypeFullName(structureTypeInfo), dataFields);
            return ValueResult.Success<DataType>(dataType);
        }

        /// <summary>
        /// Returns the data type dictionary entry result for the specified data type dictionary ID.
        /// </summary>
        [NotNull]
        protected ValueResult<TDataTypeDictionaryEntry> ObtainDataTypeDictionaryEntryResult([NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            lock (_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId)
            {
                if (!_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.TryGetValue(dataTypeDictionaryId, out var dataTypeDictionaryEntry))
                {
                    // Add mapping for the code for loop detection
                    _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.AddNew(dataTypeDictionaryId, null);
                    // Runs while the lock is held, so concurrent callers for any dictionary wait.
                    // A nested request for the same ID made from within this call sees the null
                    // marker and gets the circular failure below.
                    dataTypeDictionaryEntry = RetrieveTypeDictionaryEntryResult(dataTypeDictionaryId);
                    // The result replaces the marker whether it succeeded or failed, so a failed
                    // retrieval is not retried until RemoveDataTypeDictionary drops the ID.
                    _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.ReplaceExisting(dataTypeDictionaryId, dataTypeDictionaryEntry);
                }

                // Finding null means this ID's retrieval is still under way further up this
                // thread's call stack.
                if (dataTypeDictionaryEntry == null)
                {
                    return ValueResult.Failure<TDataTypeDictionaryEntry>(new UAEngineException(12001, $"A circular data type dictionary reference for \"{dataTypeDictionaryId}\" was detected in data type system \"{this}\"."));
                }
                return dataTypeDictionaryEntry;
            }
        }

        /// <summary>
        /// Returns the data type entry result for the specified typed data type descriptor.
        /// </summary>
        [NotNull]
        protected ValueResult<TDataTypeEntry> ObtainDataTypeEntryResult([NotNull] TDataTypeDescriptor typedDataTypeDescriptor, [NotNull] TDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            lock (_dataTypeEntryResultDictionaryByDataTypeDescriptor)
            {
                if (!_dataTypeEntryResultDictionaryByDataTypeDescriptor.TryGetValue(typedDataTypeDescriptor, out var dataTypeEntry))
                {
                    // Uses the same marker scheme as the dictionary cache: the null entry makes a
                    // nested request for this descriptor fail as circular instead of recursing
                    // without end.
                    _dataTypeEntryResultDictionaryByDataTypeDescriptor.AddNew(typedDataTypeDescriptor, null);
                    dataTypeEntry = RetrieveDataTypeEntryResult(typedDataTypeDescriptor, dataTypeDictionaryEntry);
                    // The result is cached under the typed descriptor alone, so on a later call
                    // for the same descriptor the dictionary entry passed in is not used.
                    _dataTypeEntryResultDictionaryByDataTypeDescriptor.ReplaceExisting(typedDataTypeDescriptor, dataTypeEntry);
                }
                if (dataTypeEntry == null)
                {
                    return ValueResult.Failure<TDataTypeEntry>(new UAEngineException(12004, $"A circular definition for data type description \"{typedDataTypeDescriptor.DataTypeDescription}\" was detected in the data type dictionary \"{typedDataTypeDescriptor.DataTypeDictionaryId}\" in data type system \"{this}\"."));
                }
                return dataTypeEntry;
            }
        }

        /// <summary>
        /// Gets a data type descriptor in a form specific for this data type system.
        /// </summary>
        [NotNull]
        protected abstract ValueResult<TDataTypeDescriptor> GetDataTypeDescriptorResult([NotNull] UADataTypeDescriptor dataTypeDescriptor);

        /// <summary>
        /// Resolves the dictionary first, so a missing or failing dictionary is reported before the
        /// subclass sees the descriptor. Only then is the descriptor converted to its typed form
        /// and looked up in the entry cache. Failures are passed up unchanged through FromFailed.
        /// </summary>
        [NotNull]
        protected ValueResult<TDataTypeEntry> ObtainDataTypeEntryResult([NotNull] UADataTypeDescriptor dataTypeDescriptor)
        {
            // Check if data type dictionary is available.
            var dataTypeDictionaryEntryResult = ObtainDataTypeDictionaryEntryResult(dataTypeDescriptor.DataTypeDictionaryId);
            if (!dataTypeDictionaryEntryResult.Succeeded)
                return ValueResult.FromFailed<TDataTypeEntry>(dataTypeDictionaryEntryResult);

            var dataTypeDescriptorResult = GetDataTypeDescriptorResult(dataTypeDescriptor);
            if (!dataTypeDescriptorResult.Succeeded)
                return ValueResult.FromFailed<TDataTypeEntry>(dataTypeDescriptorResult);
            var typedDataTypeDescriptor = dataTypeDescriptorResult.Value;

            var dataTypeDictionaryEntry = dataTypeDictionaryEntryResult.Value;

            return ObtainDataTypeEntryResult(typedDataTypeDescriptor, dataTypeDictionaryEntry);
        }

        /// <summary>
        /// Helper for subclasses whose descriptions are plain strings. A null description and a
        /// non-string description each give their own failure result; a string description is
        /// rewrapped with the same dictionary ID.
        /// </summary>
        [NotNull]
        protected ValueResult<UADataTypeDescriptor<string>> GetStringDataTypeDescriptorResult([NotNull] UADataTypeDescriptor dataTypeDescriptor)
        {
            var dataTypeDescription = dataTypeDescriptor.DataTypeDescription;
            if (dataTypeDescription == null)
                return ValueResult.Failure<UADataTypeDescriptor<string>>(new UAEngineException(12002, $"The data type description used with data type dictionary \"{dataTypeDescriptor.DataTypeDictionaryId}\" in data type system \"{this}\" is null."));
            if (!(dataTypeDescription is string stringDataTypeDescription))
                return ValueResult.Failure<UADataTypeDescriptor<string>>(new UAEngineException(12003, $"The data type description used with data type dictionary \"{dataTypeDescriptor.DataTypeDictionaryId}\" in data type system \"{this}\" is not a string, but \"{dataTypeDescription.GetType()}\"."));
            return ValueResult.Success(new UADataTypeDescriptor<string>(dataTypeDescriptor.DataTypeDictionaryId, stringDataTypeDescription));
        }

        [NotNull]
        private ValueResult<TDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult([CanBeNull] byte[] dictionaryByteArray, [NotNull] UAModelNodeDescriptor dataTypeDictionaryDescriptor)
        {
            // Called from AddDataTypeDictionary to build an entry from supplied bytes, which may
            // be null; the resolver decides what null bytes mean.
            if (DataTypeDictionaryResolver is null)
                return NoDataTypeDictionaryResolverResult<TDataTypeDictionaryEntry>();
            return DataTypeDictionaryResolver.MakeDataTypeDictionaryEntryResult(dictionaryByteArray, dataTypeDictionaryDescriptor);
        }

        [NotNull]
        private ValueResult<TValue> NoDataTypeDictionaryResolverResult<TValue>()
        {
            // Returned as a result rather than thrown. With no resolver, each looked-up or added
            // dictionary therefore ends up cached as this failure.
            return ValueResult.Failure<TValue>(new UAEngineException(12007, $"The data type system \"{this}\" has no data type dictionary resolver."));
        }

        [NotNull]
        private ValueResult<TDataTypeEntry> RetrieveDataTypeEntryResult([NotNull] TDataTypeDescriptor typedDataTypeDescriptor, [NotNull] TDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // A null from the subclass means the description is absent from the dictionary.
            // Turning it into a failure result here keeps the cache from storing null as a real
            // value, because null is reserved for the in-progress marker.
            var dataTypeEntryResult = FindDataTypeEntryResult(typedDataTypeDescriptor, dataTypeDictionaryEntry);
            if (dataTypeEntryResult == null)
                return ValueResult.Failure<TDataTypeEntry>(new UAEngineException(12005, $"Data type description \"{typedDataTypeDescriptor.DataTypeDescription}\" not found in data type system \"{this}\" for data type dictionary \"{typedDataTypeDescriptor.DataTypeDictionaryId}\"."));
            return dataTypeEntryResult;
        }

        [NotNull]
        private ValueResult<TDataTypeDictionaryEntry> RetrieveTypeDictionaryEntryResult([NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // Used on a cache miss in ObtainDataTypeDictionaryEntryResult, that is, for
            // dictionaries that were not added through AddDataTypeDictionary.
            if (DataTypeDictionaryResolver is null)
                return NoDataTypeDictionaryResolverResult<TDataTypeDictionaryEntry>();
            return DataTypeDictionaryResolver.RetrieveDataTypeDictionaryEntryResult(dataTypeDictionaryId);
        }

        /// <summary>
        /// Manages a reference to a data type based upon the noted data type entry result,
        /// returning the immediate results if available or deferring the activities until the result
        /// becomes available.
        /// </summary>
        protected void ReferenceDataType([NotNull] ValueResult<TDataTypeEntry> dataTypeEntryResult, [NotNull] Action<DataType> referencingAction)
        {
            // Either runs the action once now with the entry's DataType, or subscribes and runs it
            // on each ValueChanged raised while Value is non-null.
            var dataTypeEntry = dataTypeEntryResult.Value;
            if (dataTypeEntry != null)
            {
                var dataType = dataTypeEntry.DataType;
                referencingAction(dataType);
            }
            else
            {
                // Subscribe to value change
                dataTypeEntryResult.ValueChanged += (sender, args) =>
                {
                    // Reads the result's current Value rather than the event arguments, and
                    // ignores changes that leave it null.
                    var dataTypeEntryValue = dataTypeEntryResult.Value;
                    if (dataTypeEntryValue != null)
                    {
                        var dataType = dataTypeEntryValue.DataType;
                        referencingAction(dataType);
                    }
                };
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region IUADataTypeSystem

        /// <summary>
        /// Registers a dictionary under its node descriptor and stores the resolver's result,
        /// whether it failed or not, so later lookups use it instead of retrieving the dictionary.
        /// </summary>
        public void AddDataTypeDictionary([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [CanBeNull] byte[] dictionaryByteArray)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            // The entry is built before the lock is taken, so resolver work does not block other
            // cache users; only the insertion is locked.
            var dataTypeDictionaryEntryResult = MakeDataTypeDictionaryEntryResult(dictionaryByteArray, modelNodeDescriptor);
            lock (_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId)
            {
                _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.AddNew(modelNodeDescriptor, dataTypeDictionaryEntryResult);
            }
        }

        /// <summary>
        /// Decodes the extension object body using a start data type description based on a data type dictionary.
        /// </summary>
        /// <remarks>
        /// Extension object body is an object that represents a body of an extension object, in a form specific for this implementation.
        /// </remarks>
        public ValueResult<GenericData> DecodeInDataTypeDictionaryModel(UADataTypeDescriptor dataTypeDescriptor, object extensionObjectBody)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));
            Always.RequiresNotNull(extensionObjectBody, nameof(extensionObjectBody));

            // The body type is checked before any dictionary lookup, so a body of the wrong type
            // fails without touching the caches. The message names both the expected and the
            // actual type.
            if (!(extensionObjectBody is TExtensionObjectBody typedExtensionObjectBody))
                return ValueResult.Failure<GenericData>(new UAEngineException(12006, String.Format(System.Globalization.CultureInfo.CurrentCulture, "The extension object body passed for decoding with data type dictionary \"{2}\" in data type system \"{0}\" is not a \"{1}\", but is of type \"{3}\".", this, typeof(TExtensionObjectBody), dataTypeDescriptor.DataTypeDictionaryId, extensionObjectBody.GetType())));

            // Runs the full lookup chain of dictionary, typed descriptor and entry; on success the
            // entry and the typed body go to the subclass's Decode.
            var dataTypeEntryResult = ObtainDataTypeEntryResult(dataTypeDescriptor);
            if (!dataTypeEntryResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(dataTypeEntryResult);
            var dataTypeEntry = dataTypeEntryResult.Value;

            return Decode(dataTypeEntry, typedExtensionObjectBody);
        }

        /// <summary>
        /// Gets a data type from a data type info, caching the result by the data type ID.
        /// </summary>
        public ValueResult<DataType> GetDataType(UADataTypeInfo dataTypeInfo)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));

            lock (_dataTypeResultDictionary)
            {
                if (!_dataTypeResultDictionary.TryGetValue(dataTypeInfo.DataTypeId, out var dataTypeResult))
                {
                    // For a structure this call reaches GetDataType again once per field. The
                    // reentrant lock lets those nested calls run on the same thread. As with the
                    // dictionary caches, a null in-progress marker is stored before this call.
                    _dataTypeResultDictionary.AddNew(dataTypeInfo.DataTypeId, null);
                    dataTypeResult = InternalGetDataType(dataTypeInfo);
                    _dataTypeResultDictionary.ReplaceExisting(dataTypeInfo.DataTypeId, dataTypeResult);
                }
                // Failure results from InternalGetDataType are cached too and returned on every
                // later call for the same ID.
                if (dataTypeResult == null)
                {
                    return ValueResult.Failure<DataType>(new UAEngineException(12004, $"A circular definition for data type info '{dataTypeInfo}' was detected in data type system \"{this}\"."));
                }
                return dataTypeResult;
            }
        }

        /// <summary>
        /// Gets a data type from an typed data type descriptor (from a data type dictionary).
        /// </summary>
        /// <remarks>
        /// This method is useful both for decoding and for user-provided information.
        /// </remarks>
        public ValueResult<DataType> GetDataTypeInDataTypeDictionaryModel(UADataTypeDescriptor dataTypeDescriptor)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));

            var dataTypeEntryResult = ObtainDataTypeEntryResult(dataTypeDescriptor);
            if (!dataTypeEntryResult.Succeeded)
                return ValueResult.FromFailed<DataType>(dataTypeEntryResult);
            // Only the entry's DataType is returned; the entry itself stays cached for decoding.
            return ValueResult.Success(dataTypeEntryResult.Value.DataType);
        }

        public bool HasDataTypeDictionary(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            lock (_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId)
            {
                // Also returns true for an ID whose stored result is a failure, or whose retrieval
                // is still in progress on this thread.
                return _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.ContainsKey(modelNodeDescriptor);
            }
        }

        public void RemoveDataTypeDictionary(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            lock (_dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId)
            {
                // Drops only the dictionary mapping, so the next lookup retrieves the dictionary
                // again through the resolver. Data type entries already cached for descriptors in
                // that dictionary are not removed.
                _dataTypeDictionaryEntryResultDictionaryByDataTypeDictionaryId.RemoveExisting(modelNodeDescriptor);
            }
        }

        #endregion

        #region _IUADataTypeSystem Members

        /// <summary>
        /// Returns the same text as ToString, i.e. the dictionary count.
        /// </summary>
        string _UADataTypeSystem.DisplayString
        {
            get => ToString();
        }

        UAQualifiedName _UADataTypeSystem.EncodingName
        {
            get => this.EncodingName;
        }

        UAExtensionObjectType _UADataTypeSystem.ExtensionObjectType
        {
            get => this.ExtensionObjectType;
        }

        void _UADataTypeSystem.AddDataTypeDictionary(object modelNodeDescriptor, object dictionaryByteArray)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            // The bytes arrive as an object array or as null. Each element goes through
            // Convert.ToByte, so 7 and 7.0 both give 7 while 256 throws OverflowException; null
            // stays null.
            AddDataTypeDictionary((UAModelNodeDescriptor)modelNodeDescriptor, ((object[]?) dictionaryByteArray)?.Select(Convert.ToByte).ToArray());
        }

        ValueResult _UADataTypeSystem.DecodeInDataTypeDefinitionModel(object dataTypeInfo, object objectBody, object endpointDescriptor, object serverTables, bool fixedLayout)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(objectBody, nameof(objectBody));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            // Arguments are cast to their typed forms, so an argument of the wrong type throws
            // InvalidCastException rather than producing a failure result; fixedLayout is passed
            // through as is.
            return DecodeInDataTypeDefinitionModel((UADataTypeInfo)dataTypeInfo, objectBody, (UAEndpointDescriptor)endpointDescriptor, (IUAServerTables)serverTables, fixedLayout);
        }

        ValueResult _UADataTypeSystem.DecodeInDataTypeDictionaryModel(object dataTypeDescriptor, object extensionObjectBody)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));
            Always.RequiresNotNull(extensionObjectBody, nameof(extensionObjectBody));

            // Uses the same check, cast and forward pattern. The body stays untyped here because
            // DecodeInDataTypeDictionaryModel does its own type check and returns a failure
            // result.
            return DecodeInDataTypeDictionaryModel((UADataTypeDescriptor)dataTypeDescriptor, extensionObjectBody);
        }

        ValueResult _UADataTypeSystem.EncodeInDataTypeDefinitionModel(object dataTypeInfo, object genericData, object endpointDescriptor, object serverTables, bool fixedLayout)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(genericData, nameof(genericData));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            // The generic data is cast as well, so it must already be a GenericData instance.
            return EncodeInDataTypeDefinitionModel((UADataTypeInfo)dataTypeInfo, (GenericData)genericData, (UAEndpointDescriptor)endpointDescriptor, (IUAServerTables)serverTables, fixedLayout);
        }

        ValueResult _UADataTypeSystem.EncodeInDataTypeDictionaryModel(object dataTypeDescriptor, object genericData)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));
            Always.RequiresNotNull(genericData, nameof(genericData));

            return EncodeInDataTypeDictionaryModel((UADataTypeDescriptor)dataTypeDescriptor, (GenericData)genericData);
        }

        ValueResult _UADataTypeSystem.GetDataType(object dataTypeInfo)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));

            return GetDataType((UADataTypeInfo)dataTypeInfo);
        }

        ValueResult _UADataTypeSystem.GetDataTypeInDataTypeDictionaryModel(object dataTypeDescriptor)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));

            return GetDataTypeInDataTypeDictionaryModel((UADataTypeDescriptor)dataTypeDescriptor);
        }

        bool _UADataTypeSystem.HasDataTypeDictionary(object modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            return HasDataTypeDictionary((UAModelNodeDescriptor)modelNodeDescriptor);
        }

        void _UADataTypeSystem.RemoveDataTypeDictionary(object modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

            RemoveDataTypeDictionary((UAModelNodeDescriptor)modelNodeDescriptor);
        }

        Type _UADataTypeSystem.GetType()
        {
            // Returns the runtime type of the concrete subclass, as object.GetType does, for
            // callers that hold only the interface.
            return GetType();
        }


        #endregion
    }
}
