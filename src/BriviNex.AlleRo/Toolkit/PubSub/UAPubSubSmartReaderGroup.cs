/*
 * Keeps a reference-counted set of smart data set readers for one reader group, keyed by their
 * smart data set reader keys, and turns each key into an SDK data set reader configuration on the
 * group's ReaderGroup. RequestSmartDataSetReader creates a reader on the first request for a key,
 * through NewSmartDataSetReader and SetupSmartDataSetReader, and ReleaseSmartDataSetReader tears
 * it down when the count returns to zero. CreateSdkDataSetReaderData builds the configuration from
 * the key: a property map, broker queue names or MQTT topic filters, metadata, message settings,
 * transport settings and security key services. GroupResult is derived from the group's own and
 * parent results, and every change to it is pushed to all current readers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Represents a smart reader group.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class UAPubSubSmartReaderGroup : UAPubSubSmartGroup
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="smartReaderGroupKey">Key of this instance</param>
        public UAPubSubSmartReaderGroup([NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            // The key is required and kept for the lifetime of the instance; it is exposed
            // unchanged through SmartReaderGroupKey.
            Always.RequiresNotNull(smartReaderGroupKey, nameof(smartReaderGroupKey));
            this.smartReaderGroupKey = smartReaderGroupKey;
        }

        /// <summary>
        /// Converts one endpoint descriptor into the pair the SDK needs for a security key service:
        /// an endpoint description and the user identity tokens to present to that endpoint.
        /// </summary>
        private static (EndpointDescription sdkEndpointDescription, UserIdentityToken[] sdkUserIdentityTokens)
                    CreateSdkSecurityKeyService([NotNull] UAEndpointDescriptor securityKeyService)
        {
            _ = securityKeyService.NetworkSecurity.IsConfigured;
            var endpointSelectionPolicy = securityKeyService.EndpointSelectionPolicy;
            if (endpointSelectionPolicy != null)
                endpointSelectionPolicy.CommunicationProfile.MessageSecurityModes = endpointSelectionPolicy.CommunicationProfile.MessageSecurityModes.ToPrecise();
            _ = securityKeyService.CertificateAcceptancePolicy;
            var sdkEndpointDescription =
                EndpointDescriptionUtilities.FromUAEndpointDescriptor(securityKeyService, endpointSelectionPolicy, null);
            // Only a user name token is produced here, so the returned array holds either no token
            // or exactly one.
            var sdkUserIdentityTokens = new List<UserIdentityToken>();
            UserNameTokenInfo userNameTokenInfo = securityKeyService.UserIdentityInfo.UserNameTokenInfo;
            // When no user name is configured the list stays empty and an empty array is returned
            // for this service.
            if (userNameTokenInfo.IsConfigured)
                sdkUserIdentityTokens.Add(new UserNameIdentityToken
                {
                    UserName = userNameTokenInfo.UserName,
                    DecryptedPassword = Encoding.UTF8.SafeGetBytes(userNameTokenInfo.Password),
                });
            // The tuple keeps the endpoint and its tokens together so the caller can attach the
            // tokens under the same index as the endpoint.
            return (sdkEndpointDescription, sdkUserIdentityTokens.ToArray());
        }

        /// <summary>
        /// Builds the security key service collection for a reader and, as a side effect, stores
        /// each service's user identity tokens on the given reader data under that service's index,
        /// so the sdkDataSetReaderData passed in must be the object that will receive the returned
        /// collection.
        /// </summary>
        [ItemCanBeNull, NotNull]
        private static EndpointDescriptionCollection CreateSdkSecurityKeyServices(
            [NotNull, ItemNotNull] UAEndpointDescriptorCollection securityKeyServices,
            [NotNull] DataSetReaderDataType sdkDataSetReaderData, [ItemCanBeNull, NotNull] StringCollection namespaces)
        {
            var result = new EndpointDescriptionCollection();
            for (var i = 0; i < securityKeyServices.Count; i++)
            {
                var (sdkEndpointDescription, sdkUserIdentityTokens) =
                    CreateSdkSecurityKeyService(securityKeyServices[i]);
                result.Add(sdkEndpointDescription);
                // The index i ties the tokens to the endpoint just added at position i in the
                // result; reordering either side would pair tokens with the wrong service.
                sdkDataSetReaderData.SetSecurityKeyServiceUserIdentityTokens(namespaces, i, sdkUserIdentityTokens);
            }
            return result;
        }

        #region Topic/filter formatters

        /// <summary>
        /// Builds an MQTT topic name or filter from the levels
        /// prefixes/encoding/messageType/publisherId[/writerGroup[/dataSetWriter]]; each empty
        /// level becomes the single-level wildcard "+". Example: prefixes ["opcua", ""], encoding
        /// "json", messageType "data", publisherId "p1", writerGroup "wg", dataSetWriter "#" gives
        /// "opcua/+/json/data/p1/wg/#".
        /// </summary>
        [MustUseReturnValue, NotNull, Pure]
        private static string FormatStandardMqttTopicNameOrFilter(
            [ItemNotNull, NotNull] IReadOnlyList<string> prefixes, [NotNull] string encoding,
            [NotNull] string messageType, [NotNull] string publisherId, [CanBeNull] string writerGroup = null,
            [CanBeNull] string dataSetWriter = null)
        {
            var stringBuilder = new System.Text.StringBuilder();
            foreach (var prefix in prefixes)
            {
                // Every prefix, even the last, is followed by a separator, so an empty prefix list
                // starts the topic directly at the encoding level.
                stringBuilder.Append(string.IsNullOrEmpty(prefix) ? "+" : prefix);
                stringBuilder.Append('/');
            }

            stringBuilder.Append(string.IsNullOrEmpty(encoding) ? "+" : encoding);
            stringBuilder.Append('/');
            stringBuilder.Append(string.IsNullOrEmpty(messageType) ? "+" : messageType);
            stringBuilder.Append('/');
            stringBuilder.Append(string.IsNullOrEmpty(publisherId) ? "+" : publisherId);
            // A null writer group drops both trailing levels, while an empty one still adds a "+"
            // level; with writerGroup null the example above becomes "opcua/+/json/data/p1".
            if (writerGroup != null)
            {
                stringBuilder.Append('/');
                stringBuilder.Append(string.IsNullOrEmpty(writerGroup) ? "+" : writerGroup);
                // The data set writer level is considered only when a writer group level was
                // written, so it is never emitted alone.
                if (dataSetWriter != null)
                {
                    stringBuilder.Append('/');
                    stringBuilder.Append(string.IsNullOrEmpty(dataSetWriter) ? "+" : dataSetWriter);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Picks the encoding level of the topic from the connection's effective transport profile,
        /// checking JSON first and then UADP.
        /// </summary>
        [NotNull]
        private static string GetStandardMqttEncodingLevelName([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
        {
            var transportProfileUriString =
                smartConnectionKey.ConnectionDescriptor.EffectiveTransportProfileUriString;
            if (UAPubSubUtilities.TransportAlwaysSubscribesToJson(transportProfileUriString))
                return "json";
            // When the transport is fixed to neither encoding the result is "", which the
            // formatter turns into the "+" wildcard so both encodings match.
            return UAPubSubUtilities.TransportAlwaysSubscribesToUadp(transportProfileUriString) ? "uadp" : "";
        }

        /// <summary>
        /// Application topic for the reader's publisher, stopping at the publisher level, for
        /// example "+/json/application/p1" when the reader has one empty prefix.
        /// </summary>
        [MustUseReturnValue, NotNull, Pure]
        private static string FormatApplicationTopicNameOrFilter(
            [NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "application",
                smartDataSetReaderKey.PublisherId.ToTopicLevel());
        }

        [MustUseReturnValue, NotNull, Pure]
        private static string FormatConnectionTopicNameOrFilter(
            [NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "connection",
                smartDataSetReaderKey.PublisherId.ToTopicLevel());
        }

        /// <summary>
        /// The data filter appends the writer group name and the multi-level wildcard "#", so it
        /// matches every data set writer under that group; if WriterGroupName is null, the "#"
        /// level is dropped too.
        /// </summary>
        [MustUseReturnValue, NotNull, Pure]
        private static string FormatDataTopicNameOrFilter([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "data",
                smartDataSetReaderKey.PublisherId.ToTopicLevel(), smartDataSetReaderKey.WriterGroupName,
                "#");
        }

        [MustUseReturnValue, NotNull, Pure]
        private static string FormatEndpointsTopicNameOrFilter([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "endpoints",
                smartDataSetReaderKey.PublisherId.ToTopicLevel());
        }

        /// <summary>
        /// Unlike the data filter, the metadata filter names a specific data set writer; with a
        /// null writer group name it stops at the publisher level.
        /// </summary>
        [MustUseReturnValue, NotNull, Pure]
        private static string FormatMetaDataTopicNameOrFilter([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "metadata",
                smartDataSetReaderKey.PublisherId.ToTopicLevel(), smartDataSetReaderKey.WriterGroupName,
                smartDataSetReaderKey.DataSetWriterName);
        }

        [MustUseReturnValue, NotNull, Pure]
        private static string FormatStatusTopicNameOrFilter([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return FormatStandardMqttTopicNameOrFilter(smartDataSetReaderKey.TopicPrefixes,
                GetStandardMqttEncodingLevelName(smartConnectionKey), "status",
                smartDataSetReaderKey.PublisherId.ToTopicLevel());
        }

        #endregion

        /// <summary>
        /// Status of the group.
        /// </summary>
        [NotNull]
        public OperationResult GroupResult
        {
            // The setter is private; GroupResult is only changed through UpdateObjectResult.
            get { return _groupResult; }
            private set
            {
                // Assigning the value already held is ignored, so readers are not notified when
                // nothing changed.
                if (value == _groupResult)
                    return;
                var oldValue = _groupResult;
                _groupResult = value;
                // The field is updated before the notification, so OnGroupResultChange reads the
                // new value through GroupResult and receives the previous one as its argument.
                OnGroupResultChange(oldValue);
            }
        }

        /// <summary>
        /// Smart data set readers.
        /// </summary>
        [NotNull]
        public IEnumerable<UAPubSubSmartDataSetReader> SmartDataSetReaders
        {
            get
            {
                // Returns a snapshot list taken under the dictionary lock, so callers can
                // enumerate it while readers are requested or released concurrently.
                lock (_smartDataSetReaderDictionary)
                {
                    return _smartDataSetReaderDictionary.Values.ToList();
                }
            }
        }

        [NotNull]
        public UAPubSubSmartReaderGroupKey SmartReaderGroupKey
        {
            // Returns the key given to the constructor.
            [Pure] get { return smartReaderGroupKey; }
        }

        /// <summary>
        /// Releases a smart data set reader.
        /// </summary>
        /// <param name="smartDataSetReader">Smart data set reader</param>
        public void ReleaseSmartDataSetReader([NotNull] UAPubSubSmartDataSetReader smartDataSetReader)
        {
            Always.RequiresNotNull(smartDataSetReader, nameof(smartDataSetReader));
            // A reader can only be released into the group that set it up; SetupSmartDataSetReader
            // makes that association.
            Always.Requires(smartDataSetReader.SmartReaderGroup == this, nameof(smartDataSetReader) + "." + nameof(UAPubSubSmartDataSetReader.SmartReaderGroup));

            var key = smartDataSetReader.SmartDataSetReaderKey;
            lock (_smartDataSetReaderDictionary)
            {
                // The reader is only removed and torn down when the count reaches exactly zero.
                // Releasing a reader more times than it was requested drives the count below
                // zero, and it is then never removed.
                if (--smartDataSetReader.UsageCount != 0)
                    return;

                // The decrement, removal and teardown all happen under the lock, so a concurrent
                // request cannot get the reader while it is being torn down.
                _smartDataSetReaderDictionary.RemoveExisting(key);
                // Teardown runs while the dictionary lock is still held, so it must not wait on
                // anything that needs this lock.
                DestroySmartDataSetReader(smartDataSetReader);
            }
        }

        /// <summary>
        /// Requests a smart data set reader for a given smart data set reader key.
        /// </summary>
        /// <param name="smartDataSetReaderKey">Smart data set reader key</param>
        [NotNull]
        public UAPubSubSmartDataSetReader RequestSmartDataSetReader(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            Always.RequiresNotNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey));
            // A smart connection is needed because building the SDK configuration reads the
            // connection key and the engine's PubSub configuration.
            Always.RequiresStateNotNull(SmartConnection, nameof(SmartConnection));

            UAPubSubSmartDataSetReader smartDataSetReader;
            lock (_smartDataSetReaderDictionary)
            {
                // The dictionary lock makes the lookup and insertion atomic, so two concurrent
                // requests for equal keys share one reader instead of creating two.
                if (!_smartDataSetReaderDictionary.TryGetValue(smartDataSetReaderKey, out smartDataSetReader))
                {
                    // Creation, including SDK setup, happens under the lock; if it throws, nothing
                    // is added and the count is unchanged.
                    smartDataSetReader = CreateSmartDataSetReader(smartDataSetReaderKey);

                    _smartDataSetReaderDictionary.AddNew(smartDataSetReaderKey, smartDataSetReader);
                }
                // The usage count is incremented under the same lock as the lookup, so a
                // concurrent release of the same key cannot tear the reader down in between.
                smartDataSetReader.UsageCount++;
            }

            // Each successful call must be balanced by one ReleaseSmartDataSetReader call for the
            // same reader.
            return smartDataSetReader;
        }

        /// <summary>
        /// Converts the toolkit data set metadata into the SDK form; a null input yields an empty
        /// metadata object rather than null, so callers can always assign the result.
        /// </summary>
        [NotNull]
        protected virtual DataSetMetaDataType CreateSdkDataSetMetaData(
            [CanBeNull] UADataSetMetaData dataSetMetaData, [ItemCanBeNull, NotNull] StringCollection namespaces)
        {
            Always.RequiresNotNull(namespaces, nameof(namespaces));

            if (dataSetMetaData == null)
                return new DataSetMetaDataType();

            // Field data type IDs are resolved against the metadata's own namespace array, while
            // field custom properties are mapped with the namespaces passed in.
            var converter = new UAMemoryConverter(dataSetMetaData.NamespaceArray);
            var fieldMetaDataList = new FieldMetaDataCollection();
            foreach (var field in dataSetMetaData.Fields)
            {
                var customPropertyValueDictionary = field.CustomPropertyValueDictionary;
                var propertyMap = PropertyMap.FromUAKeyValueDictionary(customPropertyValueDictionary, namespaces);
                NodeId dataTypeId;
                // A non-null return from ResolveNodeId makes the field's DataType null instead of
                // using whatever was placed in dataTypeId.
                if (converter.ResolveNodeId(field.DataTypeId, out dataTypeId) != null)
                    dataTypeId = null;
                var fieldMetaData = new FieldMetaData
                {
                    Name = field.Name,
                    Description = field.Description,
                    FieldFlags = (ushort) field.DataSetFieldFlags,
                    BuiltInType = (byte) field.BuiltInType,
                    DataType = dataTypeId,
                    ValueRank = field.ValueRank,
                    ArrayDimensions = new UInt32Collection(field.ArrayDimensions.Select(dim => (uint) dim)),
                    MaxStringLength = (uint) field.MaximumStringLength,
                    DataSetFieldId = new Uuid(field.DataSetFieldId),
                    Properties = propertyMap.KeyValuePairCollection,
                };
                fieldMetaDataList.AddNew(fieldMetaData);
            }
            // The major and minor version times become the SDK configuration version; fields keep
            // the order of dataSetMetaData.Fields.
            return new DataSetMetaDataType
            {
                ConfigurationVersion = new ConfigurationVersionDataType
                {
                    MajorVersion = (uint) dataSetMetaData.ConfigurationVersion.MajorVersionTime,
                    MinorVersion = (uint) dataSetMetaData.ConfigurationVersion.MinorVersionTime,
                },
                DataSetClassId = new Uuid(dataSetMetaData.DataSetClassId),
                Description = dataSetMetaData.Description,
                Fields = fieldMetaDataList,
                Name = dataSetMetaData.Name,
            };
        }

        /// <summary>
        /// Builds the complete SDK data set reader configuration for one key: a generated name,
        /// custom properties, metadata, message and transport settings, security mode, publisher ID
        /// and security key services.
        /// </summary>
        [NotNull]
        protected virtual DataSetReaderDataType CreateSdkDataSetReaderData(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            Always.RequiresNotNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey));
            Always.RequiresStateNotNull(SmartConnection, nameof(SmartConnection));

            // The counter is only ever incremented, so names are not reused within this group; the
            // third call, for example, produces "DataSetReader3".
            _dataSetReaderCount++;
            
            var dataSetReaderName = FormattableString.Invariant($"DataSetReader{_dataSetReaderCount}");

            // The engine's data type schema namespaces are used for all property maps and metadata
            // built for this reader.
            var namespaces = SmartConnection.SmartEngine.PubSubConfiguration.DataTypeSchemaHeader.Namespaces;
            var propertyMap = PropertyMap.FromUAKeyValueDictionary(
                smartDataSetReaderKey.DataSetReaderPropertyValueDictionary, namespaces);
            // Custom properties start from the key's own property dictionary; the SetValue calls
            // below then write the toolkit-specific properties into the same map.
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.AssumeTopicTree),
                smartDataSetReaderKey.AssumeTopicTree);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.CaptureMode),
                smartDataSetReaderKey.CaptureMode);
            // With AssumeTopicTree the data set writer name is left null here, because topics are
            // then built from the topic tree instead.
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetWriterName),
                smartDataSetReaderKey.AssumeTopicTree ? (object)null : smartDataSetReaderKey.DataSetWriterName);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.OriginPattern),
                smartDataSetReaderKey.OriginPattern);

            // Each required field value becomes a key/value pair stored under the
            // PromotedFieldsFilter property; an empty dictionary yields an empty collection, not
            // null.
            var requiredReaderFields = new KeyValuePairCollection();
            foreach (var keyValuePair in smartDataSetReaderKey.RequiredFieldValueDictionary)
            {
                requiredReaderFields.Add(new Opc.Ua.KeyValuePair
                {
                    Key = new QualifiedName(keyValuePair.Key),
                    Value = VariantUtilities.Create(keyValuePair.Value),
                });
            }
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.PromotedFieldsFilter),
                requiredReaderFields);

            // The four queue names default to "" and stay so for non-broker transports, but they
            // are still written to the property map below.
            var transportProfileUriString = SmartConnection.SmartConnectionKey.ConnectionDescriptor.EffectiveTransportProfileUriString;
            string applicationQueueName = "";
            string connectionQueueName = "";
            string endpointsQueueName = "";
            string statusQueueName = "";
            if (UAPubSubUtilities.TransportIsBroker(transportProfileUriString))
            {
                // The first broker parameter object in the list is used; without one, the default
                // broker parameters are used, and any later broker entries are ignored.
                var brokerParameters = (UABrokerDataSetReaderTransportParameters) smartDataSetReaderKey.DataSetReaderTransportParametersList.FirstOrDefault(parameters =>
                        parameters is UABrokerDataSetReaderTransportParameters) ?? UABrokerDataSetReaderTransportParameters.Default;
              
                
                applicationQueueName = brokerParameters.ApplicationQueueName;
                // A configured queue name always wins; only an empty one with AssumeTopicTree is
                // replaced by a generated topic filter, and without AssumeTopicTree an empty name
                // stays empty.
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(applicationQueueName))
                    applicationQueueName = FormatApplicationTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);
                connectionQueueName = brokerParameters.ConnectionQueueName;
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(connectionQueueName))
                    connectionQueueName = FormatConnectionTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);
                endpointsQueueName = brokerParameters.EndpointsQueueName;
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(endpointsQueueName))
                    endpointsQueueName = FormatEndpointsTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);
                statusQueueName = brokerParameters.StatusQueueName;
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(statusQueueName))
                    statusQueueName = FormatStatusTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);
            }
            // These properties are set in every case, so the property map always holds the four
            // queue name entries.
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ApplicationQueueName),
                applicationQueueName);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ConnectionQueueName),
                connectionQueueName);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.EndpointsQueueName),
                endpointsQueueName);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.StatusQueueName),
                statusQueueName);

            // Topic prefixes are stored only with AssumeTopicTree, and the writer group name only
            // without it, so exactly one of the two is null.
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.TopicPrefixes),
                smartDataSetReaderKey.AssumeTopicTree ? smartDataSetReaderKey.TopicPrefixes : null);
            propertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.WriterGroupName),
                smartDataSetReaderKey.AssumeTopicTree ? null : smartDataSetReaderKey.WriterGroupName);

            // Metadata, message settings and transport settings are built by virtual methods, so a
            // derived class can change each part separately.
            var dataSetMetaData =
                CreateSdkDataSetMetaData(smartDataSetReaderKey.DataSetMetaData, namespaces);
            var messageData = CreateSdkDataSetReaderMessageData(smartDataSetReaderKey);
            // The key's set of security modes is reduced to its lowest level before conversion to
            // the single SDK security mode.
            var securityMode =
                MessageSecurityModeUtilities.FromPreciseUAMessageSecurityModes(smartDataSetReaderKey.SecurityMode.LowestLevel());
            // The publisher ID's internal value is wrapped in a Variant as is, keeping its own
            // type.
            var publisherId = VariantUtilities.Create((object)smartDataSetReaderKey.PublisherId.InternalValue);
            var transportData = CreateSdkDataSetReaderTransportData(smartDataSetReaderKey);

            // The configuration is always built with Enabled = true; SetupSmartDataSetReader adds
            // it disabled and enables it only after the reader is wired up.
            var result = new DataSetReaderDataType
            {
                DataSetMetaData = dataSetMetaData,
                DataSetFieldContentMask = (uint) smartDataSetReaderKey.DataSetFieldContentMask,
                DataSetReaderProperties = propertyMap.KeyValuePairCollection,
                DataSetWriterId = (ushort) smartDataSetReaderKey.DataSetWriterId,
                Enabled = true,
                MessageReceiveTimeout = smartDataSetReaderKey.MessageReceiveTimeout,
                MessageSettings = new ExtensionObject(messageData),
                Name = dataSetReaderName,
                PublisherId = publisherId,
                SecurityGroupId = smartDataSetReaderKey.SecurityGroupId,
                SecurityMode = securityMode,
                TransportSettings = new ExtensionObject(transportData),
                WriterGroupId = (ushort) smartDataSetReaderKey.WriterGroupId,
            };
            // Security key services are set after construction because the helper also writes user
            // identity tokens into this same result object.
            result.SecurityKeyServices = CreateSdkSecurityKeyServices(smartDataSetReaderKey.SecurityKeyServices, result, namespaces);
            // Managed security group parameters are attached using the same namespaces as the
            // other properties.
            result.SetManagedSecurityGroupParameters(namespaces, smartDataSetReaderKey.ManagedSecurityGroupParameters);
            return result;
        }

        /// <remarks>
        /// This implementation uses subtype of type <see cref="UADataSetReaderMessageParameters"/>
        /// to determine what data types to return.
        /// Each message parameters type is mapped to a different data type according to this mapping:
        /// <list type="table">
        /// <listheader>
        /// <term>Message parameters type</term>
        /// <description>SDK Message data type</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="UAJsonDataSetReaderMessageParameters"/></term>
        /// <description><see cref="JsonDataSetReaderMessageDataType"/></description>
        /// </item>
        /// <item>
        /// <term><see cref="UAUadpDataSetReaderMessageParameters"/></term>
        /// <description><see cref="UadpDataSetReaderMessageDataType"/></description>
        /// </item>
        /// </list>
        /// If multiple subtypes are specified in the message parameters list, result can be an instance of
        /// <see cref="MultiValuedDataSetReaderMessageDataType"/>.
        /// In a derived class, the method can be overridden to use other conditions.
        /// </remarks>
        [CanBeNull]
        protected virtual DataSetReaderMessageDataType CreateSdkDataSetReaderMessageData(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            Always.RequiresNotNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey));
            Always.RequiresStateNotNull(SmartConnection, nameof(SmartConnection));

            // Which message data types are built depends only on the effective transport profile;
            // a parameters entry whose encoding the transport cannot carry is ignored.
            var transportProfileUriString = SmartConnection.SmartConnectionKey.ConnectionDescriptor.EffectiveTransportProfileUriString;
            var parametersList = new List<DataSetReaderMessageDataType>();

            if (UAPubSubUtilities.TransportPossiblySubscribesToJson(transportProfileUriString))
            {
                // As with broker parameters, only the first JSON entry counts, and the defaults
                // are used when there is none.
                var jsonParameters = (UAJsonDataSetReaderMessageParameters)smartDataSetReaderKey.DataSetReaderMessageParametersList.FirstOrDefault(parameters =>
                        parameters is UAJsonDataSetReaderMessageParameters) ?? UAJsonDataSetReaderMessageParameters.Default;
                parametersList.Add(new JsonDataSetReaderMessageDataType
                {
                    DataSetMessageContentMask = (uint) jsonParameters.DataSetMessageContentMask,
                    NetworkMessageContentMask = (uint) jsonParameters.NetworkMessageContentMask,
                });
            }

            if (UAPubSubUtilities.TransportPossiblySubscribesToUadp(transportProfileUriString))
            {
                var uadpParameters = (UAUadpDataSetReaderMessageParameters)smartDataSetReaderKey.DataSetReaderMessageParametersList.FirstOrDefault(parameters =>
                        parameters is UAUadpDataSetReaderMessageParameters) ?? UAUadpDataSetReaderMessageParameters.Default;
                parametersList.Add(new UadpDataSetReaderMessageDataType
                {
                    DataSetClassId = new Uuid(uadpParameters.DataSetClassId),
                    DataSetMessageContentMask = (uint) uadpParameters.DataSetMessageContentMask,
                    DataSetOffset = (ushort) uadpParameters.DataSetOffset,
                    GroupVersion = (uint) uadpParameters.GroupVersion,
                    NetworkMessageContentMask = (uint) uadpParameters.NetworkMessageContentMask,
                    NetworkMessageNumber = (ushort) uadpParameters.NetworkMessageNumber,
                    ProcessingOffset = uadpParameters.ProcessingOffset,
                    PublishingInterval = uadpParameters.PublishingInterval,
                    ReceiveOffset = uadpParameters.ReceiveOffset,
                });
            }

            DataSetReaderMessageDataType result = null;
            // No possible encoding gives null, one gives that data type directly, and two give a
            // multi-valued wrapper holding both in JSON, then UADP order.
            switch (parametersList.Count)
            {
                case 0:
                    break;
                case 1:
                    result = parametersList[0];
                    break;
                default:
                    result = new MultiValuedDataSetReaderMessageDataType(parametersList);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Only broker transports get transport settings; for any other transport the result is
        /// null and the reader carries an empty transport setting.
        /// </summary>
        [CanBeNull]
        protected virtual DataSetReaderTransportDataType CreateSdkDataSetReaderTransportData(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            Always.RequiresNotNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey));
            Always.RequiresStateNotNull(SmartConnection, nameof(SmartConnection));

            var transportProfileUriString = SmartConnection.SmartConnectionKey.ConnectionDescriptor.EffectiveTransportProfileUriString;
            DataSetReaderTransportDataType result = null;
            if (UAPubSubUtilities.TransportIsBroker(transportProfileUriString))
            {
                var brokerParameters = (UABrokerDataSetReaderTransportParameters) smartDataSetReaderKey.DataSetReaderTransportParametersList.FirstOrDefault(parameters =>
                        parameters is UABrokerDataSetReaderTransportParameters) ?? UABrokerDataSetReaderTransportParameters.Default;
                // The data queue falls back to the data topic filter and the metadata queue to the
                // metadata topic filter, but only with AssumeTopicTree and an empty configured
                // name.
                var queueName = brokerParameters.QueueName;
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(queueName))
                    queueName = FormatDataTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);
                var metaDataQueueName = brokerParameters.MetaDataQueueName;
                if (smartDataSetReaderKey.AssumeTopicTree && string.IsNullOrEmpty(metaDataQueueName))
                    metaDataQueueName = FormatMetaDataTopicNameOrFilter(SmartConnection.SmartConnectionKey, smartDataSetReaderKey);

                // The delivery guarantee is cast directly to the SDK quality-of-service
                // enumeration, so the two enumerations are expected to share values.
                result = new BrokerDataSetReaderTransportDataType
                {
                    RequestedDeliveryGuarantee = (BrokerTransportQualityOfService)brokerParameters.RequestedDeliveryGuarantee,
                    MetaDataQueueName = metaDataQueueName,
                    AuthenticationProfileUri = brokerParameters.AuthenticationProfileUriString,
                    QueueName = queueName,
                    ResourceUri = brokerParameters.ResourceUriString,
                };
            }
            return result;
        }

        /// <summary>
        /// Pushes the new GroupResult to every reader as its ParentResult; oldValue is checked for
        /// null but otherwise unused here.
        /// </summary>
        protected virtual void OnGroupResultChange([NotNull] OperationResult oldValue)
        {
            Always.RequiresNotNull(oldValue, nameof(oldValue));
            // The readers come from a snapshot, so a reader set up after it was taken gets the
            // current GroupResult from SetupSmartDataSetReader instead.
            ParallelUtilities.OptimizedForEach(SmartDataSetReaders, reader => reader.ParentResult = GroupResult);
        }

        /// <summary>
        /// Factory hook for derived classes to supply their own reader type; the reader it returns
        /// must not yet belong to a group.
        /// </summary>
        [NotNull]
        protected virtual UAPubSubSmartDataSetReader NewSmartDataSetReader(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            return new UAPubSubSmartDataSetReader(Always.PassThroughNonNull(smartDataSetReaderKey,
                nameof(smartDataSetReaderKey)));
        }

        /// <summary>
        /// Sets up a smart data set reader: creates the <see cref="BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration.DataSetReader"/> instance,
        /// sets associations between the two instances, and sets up the status listener.
        /// </summary>
        /// <param name="smartDataSetReader">
        /// Smart data set reader; must not be null; NOTE: must have data set reader key set.
        /// </param>
        protected virtual void SetupSmartDataSetReader([NotNull] UAPubSubSmartDataSetReader smartDataSetReader)
        {
            Always.RequiresNotNull(smartDataSetReader, nameof(smartDataSetReader));
            Always.RequiresStateNotNull(SmartConnection, nameof(SmartConnection));
            // A reader can be set up only once, since setup attaches it to this group.
            Always.Requires(smartDataSetReader.SmartReaderGroup == null, nameof(smartDataSetReader) + "." + nameof(UAPubSubSmartDataSetReader.SmartReaderGroup));

            var readerGroup = ReaderGroup;
            var enabled = false;
            BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration.DataSetReader dataSetReader = null;
            // Without a ReaderGroup no SDK reader is created, but the smart reader is still
            // attached to this group with a null DataSetReader.
            if (readerGroup != null)
            {
                var sdkDataSetReaderData = CreateSdkDataSetReaderData(smartDataSetReader.SmartDataSetReaderKey);
                // The configuration's Enabled flag is remembered and cleared, so the SDK reader
                // does not start before its State and the smart reader's associations are in
                // place.
                if (sdkDataSetReaderData.Enabled)
                {
                    enabled = true;
                    sdkDataSetReaderData.Enabled = false;
                }

                // The configuration is added to the reader group first, and the created SDK reader
                // is then looked up from that same configuration object.
                readerGroup.AddDataSetReaderData(sdkDataSetReaderData);
                dataSetReader = readerGroup.GetDataSetReader(sdkDataSetReaderData);

                // In addition, register my own state
                dataSetReader.State = smartDataSetReader;
            }

            // The associations and the current group result are set before enabling, so status
            // changes raised by Enable already find a fully wired smart reader.
            smartDataSetReader.DataSetReader = dataSetReader;
            smartDataSetReader.SmartReaderGroup = this;
            smartDataSetReader.ParentResult = GroupResult;

            // Enabling happens only when an SDK reader exists and its configuration had asked to
            // be enabled.
            if (dataSetReader != null && enabled)
            {
                dataSetReader.Status.Enable();
            }
        }

        /// <summary>
        /// Tears down a smart data set reader: gets rid of the data set reader instance,
        /// removes the associations between the instances, removes the status listener...
        /// </summary>
        /// <param name="smartDataSetReader">Smart data set reader</param>
        protected virtual void TeardownSmartDataSetReader([NotNull] UAPubSubSmartDataSetReader smartDataSetReader)
        {
            // Reverses SetupSmartDataSetReader; the reader must belong to this group.
            Always.RequiresNotNull(smartDataSetReader, nameof(smartDataSetReader));
            Always.Requires(smartDataSetReader.SmartReaderGroup == this, nameof(smartDataSetReader));
            
            var dataSetReader = smartDataSetReader.DataSetReader;
            // A reader set up without a ReaderGroup has no SDK reader, so only the associations
            // are cleared for it.
            if (dataSetReader != null)
            {
                dataSetReader.Status.Disable();
                // The SDK reader is disabled before its configuration is removed from the reader
                // group.
                ReaderGroup.RemoveDataSetReaderData(dataSetReader.Data);
            }
            // Clearing SmartReaderGroup lets the same smart reader pass the check in
            // SetupSmartDataSetReader again.
            smartDataSetReader.DataSetReader = null;
            smartDataSetReader.SmartReaderGroup = null;
        }

        /// <summary>
        /// While the group's own result succeeds, it reports its parent's result, so a parent
        /// failure reaches the readers; otherwise its own failure is reported.
        /// </summary>
        protected override void UpdateObjectResult()
        {
            GroupResult = InternalResult.Succeeded ? ParentResult : InternalResult;
        }

        [NotNull]
        private UAPubSubSmartDataSetReader CreateSmartDataSetReader(
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        {
            // The reader gets a new key object constructed from the caller's key, while the
            // dictionary entry uses the caller's key object.
            var smartDataSetReader = NewSmartDataSetReader(new UAPubSubSmartDataSetReaderKey(smartDataSetReaderKey));
            SetupSmartDataSetReader(smartDataSetReader);
            return smartDataSetReader;
        }

        /// <summary>
        /// Called from ReleaseSmartDataSetReader once the usage count reaches zero, after the
        /// dictionary entry is removed.
        /// </summary>
        private void DestroySmartDataSetReader([NotNull] UAPubSubSmartDataSetReader smartDataSetReader)
        {
            TeardownSmartDataSetReader(smartDataSetReader);
            return;
        }

        /// <summary>
        /// Code Contracts object invariant: the reader dictionary is always present.
        /// </summary>
        [UsedImplicitly]
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            System.Diagnostics.Contracts.Contract.Invariant(_smartDataSetReaderDictionary != null);
            // ReSharper restore InvocationIsSkipped
        }

        #region Private Fields
        /// <summary>
        /// Used only to number generated data set reader names.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _dataSetReaderCount;
        /// <summary>
        /// Starts as success, so readers set up before any result update receive a successful
        /// parent result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private OperationResult _groupResult = OperationResult.Success;
        // dataset readers in the NET API
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ElementsNotNull]
        private readonly Dictionary<UAPubSubSmartDataSetReaderKey, UAPubSubSmartDataSetReader> _smartDataSetReaderDictionary =
            new Dictionary<UAPubSubSmartDataSetReaderKey, UAPubSubSmartDataSetReader>();

        /// <summary>
        /// Set once in the constructor and never null.
        /// </summary>
        private readonly UAPubSubSmartReaderGroupKey smartReaderGroupKey;
        #endregion
    }
}
