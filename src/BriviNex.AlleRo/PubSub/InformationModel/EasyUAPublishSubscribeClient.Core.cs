/*
 * Reads PubSub configuration from a server's address space and turns it into client-side element
 * objects. Each method builds a browse path from a node descriptor, using helpers such as
 * GetExtensionFieldsNodeDescriptor or GetDataSetWriterNodeDescriptor, then reads values through
 * LicensedClient or queries ReadOnlyModelProvider, turning failures into UAException. The "Weak"
 * methods return null or an empty set when the target node is absent instead of throwing.
 * WeakReadPublishedDataSetElement relies on WeakBrowseExtensionFields to collect extension field
 * values. WeakReadPublishedDataSetSourceElement picks the data-items or events reader by the
 * node's type definition.
 */
namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using JetBrains.Annotations;
	using Opc.Ua;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
	using BriviNex.BaseLib.OperationModel.Generic.Internal;
	using BriviNex.EasyOpc.UA.AddressSpace;
	using BriviNex.EasyOpc.UA.AddressSpace.Standard;
	using BriviNex.EasyOpc.UA.Discovery;
	using BriviNex.EasyOpc.UA.Extensions;
	using BriviNex.EasyOpc.UA.Filtering;
	using BriviNex.EasyOpc.UA.InformationModel;
	using BriviNex.EasyOpc.UA.Navigation;
	using BriviNex.EasyOpc.UA.OperationModel;
	using BriviNex.EasyOpc.UA.PubSub.Configuration;
	using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
	using BriviNex.EasyOpc.UA.Services;
	using BriviNex.EasyOpc.UA.Services.Extensions;
	using BriviNex.EasyOpc.UA.Toolkit;
	using BriviNex.EasyOpc.UA.Utilities.Internal;

	public partial class EasyUAPublishSubscribeClientCore : EasyUASpecializedClient, IEasyUAPublishSubscribeClient, IEasyUASpecializedClient
	{
		/// <summary>
		/// Reads the EventNotifier, SelectedFields and Filter properties of the published data set
		/// in a single ReadAllValues call. A null notifier becomes UANodeDescriptor.Null and null
		/// selected fields become an empty collection, while a null content filter is kept as null.
		/// </summary>
		[Throws(typeof(UAException)), NotNull]
		internal UAPublishedEventsElement ReadPublishedEventsElement([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
		{
			var (eventNotifier, selectedFields, contentFilter) = this.LicensedClient.ReadAllValues<UANodeId, UASimpleAttributeOperand[], UAContentFilterElement>(endpointDescriptor, (publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UAQualifiedName.CreateStandard(Opc.Ua.BrowseNames.EventNotifier)), publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.SelectedFields), publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.Filter)));
			var result = new UAPublishedEventsElement
			{
				EventNotifier = eventNotifier ?? UANodeDescriptor.Null,
				SelectedFields = selectedFields == null
					? new UASimpleAttributeOperandCollection()
					: new UASimpleAttributeOperandCollection(selectedFields),
				ContentFilter = contentFilter,
			};
			return result;
		}

		/// <summary>
		/// Reads DefaultSecurityKeyServices under the PublishSubscribe node with a null default, so
		/// a missing property yields an empty collection rather than an error. Enabled comes from
		/// ReadPubSubStatusEnabled on the same node.
		/// </summary>
		[Throws(typeof(UAException)), NotNull]
		internal UAPubSubConfigurationElement ReadPubSubConfigurationElement([NotNull] UAEndpointDescriptor endpointDescriptor)
		{
			var publishSubscribeNodeDescriptor = GetPublishSubscribeNodeDescriptor();

			var defaultSecurityKeyServices = this.LicensedClient.ReadValueWithDefault<UADiscoveryElement[]>(endpointDescriptor, publishSubscribeNodeDescriptor + UABrowsePathElement.HasProperty(UAQualifiedName.CreateStandard(Opc.Ua.BrowseNames.DefaultSecurityKeyServices)), null);
			var result = new UAPubSubConfigurationElement
			{
				Enabled = ReadPubSubStatusEnabled(endpointDescriptor, publishSubscribeNodeDescriptor, true),
				SecurityKeyServices = defaultSecurityKeyServices == null
					? new UADiscoveryElementCollection()
					: new UADiscoveryElementCollection(defaultSecurityKeyServices),
			};
			return result;
		}

		/// <summary>
		/// Follows only a HasComponent reference from the data set's extension fields node, so the
		/// result is true only when a component with exactly that qualified name exists there.
		/// </summary>
		[Throws(typeof(UAException))]
		internal bool TestExistenceOfExtensionField([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor, [NotNull] UAQualifiedName extensionFieldQualifiedName)
		{
			var result = this.LicensedClient.NodeExists(endpointDescriptor, GetExtensionFieldsNodeDescriptor(publishedDataSetNodeDescriptor) + UABrowsePathElement.HasComponent(extensionFieldQualifiedName));
			return result;
		}

		/// <summary>
		/// True when the folder at dataSetFolderPath has a single Object child named
		/// dataSetFolderName, reached through Organizes references; a failed model query is
		/// rethrown as UAException.
		/// </summary>
		[Throws(typeof(UAException))]
		internal bool TestExistenceOfDataSetFolder([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName)
		{
			return ReadOnlyModelProvider.HasSingleNodeByName(
				new UAModelNodeDescriptor(endpointDescriptor, GetDataSetFolderNodeDescriptor(endpointDescriptor, dataSetFolderPath)),
				new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.Organizes), dataSetFolderName)
				.GetValueNotNullOrThrow(UAException.Create);
		}

		[Throws(typeof(UAException)), ItemNotNull, NotNull]
		internal UAQualifiedNameSet WeakBrowseExtensionFields([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
		{
			var extensionFieldsNodeDescriptor = GetExtensionFieldsNodeDescriptor(publishedDataSetNodeDescriptor);
			// A data set with no ExtensionFields node reports an empty set instead of failing.
			if (!this.LicensedClient.NodeExists(endpointDescriptor, extensionFieldsNodeDescriptor))
			{
				return new UAQualifiedNameSet();
			}

			// The type check runs before browsing, so a node of the wrong object type throws
			// rather than returning names. The result holds the browse names of the node's
			// properties.
			CheckObjectType(endpointDescriptor, extensionFieldsNodeDescriptor, UAObjectTypeIds.ExtensionFieldsType);
			return new UAQualifiedNameSet(this.LicensedClient.BrowseProperties(endpointDescriptor, extensionFieldsNodeDescriptor)
			.Select(element => element.BrowseName));
		}

		/// <summary>
		/// Returns null when the writer cannot be found, otherwise builds the element either from a
		/// server method call or, as a fallback, from the writer's individual properties.
		/// </summary>
		[Throws(typeof(UAException)), CanBeNull]
		internal UADataSetWriterElement WeakReadDataSetWriterElement([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName, [NotNull] string dataSetWriterName)
		{
			var dataSetWriterNodeDescriptor = GetDataSetWriterNodeDescriptor(endpointDescriptor, pubSubConnectionName, writerGroupName, dataSetWriterName);

			// effective namespace table
			void ObtainConverter(out UAMemoryConverter uaMemoryConverter, out NamespaceTable namespaceTable)
			{
				// The converter and the table are both built from the same validated namespace
				// table, so namespace indices in the converted structure match; a failed lookup
				// throws UAException.
				var namespaceTableResult = this.ServerTables.GetValidatedNamespaceTable(endpointDescriptor);
				if (!namespaceTableResult.Succeeded)
				{
					throw UAException.Create(namespaceTableResult.Exception);
				}

				namespaceTable = new NamespaceTable(namespaceTableResult.Value);
				uaMemoryConverter = new UAMemoryConverter(namespaceTableResult.Value);
			}

			// retrieve data set writer using the default method, by retrieving relevant information from data set writer object properties
			UADataSetWriterElement RetrieveByAccessingPropertiesDirectly()
			{
				// A null prototype means the writer object is not there, and the fallback then
				// returns null too.
				var dataSetWriterElementProto = WeakReadPubSubObjectElement(endpointDescriptor, dataSetWriterNodeDescriptor, UAObjectTypeIds.DataSetWriterType, UABrowseNames.DataSetWriterProperties, dataSetWriterName);
				if (dataSetWriterElementProto == null)
				{
					return null;
				}

				// The writer id and content mask are read together, while KeyFrameCount is read on
				// its own with a default of 0, so a missing property gives 0.
				var (dataSetWriterId, dataSetFieldContentMask) = this.LicensedClient.ReadAllValues<int, int>(endpointDescriptor,
					(dataSetWriterNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetWriterId),
					dataSetWriterNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetFieldContentMask)));
				var keyFrameCount = this.LicensedClient.ReadValueWithDefault<long>(endpointDescriptor, dataSetWriterNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.KeyFrameCount), 0);

				var transportParameters = ReadDataSetWriterTransportParametersWithDefault(endpointDescriptor, dataSetWriterNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.TransportSettings), null);
				var messageParameters = ReadDataSetWriterMessageParametersWithDefault(endpointDescriptor, dataSetWriterNodeDescriptor + UABrowsePathElement.HasComponent(UABrowseNames.MessageSettings), null);

				var publishedDataSetNodeElement = BrowseDataSetWriterPublishedDataSet(endpointDescriptor, dataSetWriterNodeDescriptor);

				// Clamping keeps values in the unsigned ranges: a writer id of 70000 becomes 65535
				// and -5 becomes 0; KeyFrameCount is limited to 0 through uint.MaxValue. The data
				// set name is the browse name of the node BrowseDataSetWriterPublishedDataSet
				// returns.
				var result = new UADataSetWriterElement(dataSetWriterElementProto)
				{
					DataSetFieldContentMask = (UADataSetFieldContentMask)dataSetFieldContentMask,
					DataSetWriterId = Math.Max(0, Math.Min(dataSetWriterId, ushort.MaxValue)),
					KeyFrameCount = Math.Max(0, Math.Min(keyFrameCount, uint.MaxValue)),
					MessageParameters = messageParameters,
					PublishedDataSetName = publishedDataSetNodeElement.BrowseName.Name,
					TransportParameters = transportParameters,
				};
				return result;
			}

			// A standard-namespace method is called on the writer node; on success its first
			// output must be a non-null DataSetWriterDataType.
			var callMethodNodeId = UANodeId.CreateStandard(23774);
			var callResult = this.LicensedClient.CallSingleMethod(endpointDescriptor, dataSetWriterNodeDescriptor, callMethodNodeId);
			if (callResult.Succeeded)
			{
				var dataSetWriterDataType = UAUtilities.RetrieveMethodOutputNonNull<DataSetWriterDataType>(callMethodNodeId, callResult.ValueArray, 0);
				ObtainConverter(out var uaMemoryConverter, out var namespaceTable);
				return UADataSetWriterElementUtilities.CreateFrom(dataSetWriterDataType, uaMemoryConverter, namespaceTable);
			}

			// Error paths: a UACallServiceException with BadMethodInvalid goes straight to the
			// property fallback. Any other failure returns null unless it indicates a nonexistent
			// node; then it falls back when the status is BadMethodInvalid or a UAServiceException
			// carries BadNodeIdUnknown, and rethrows otherwise.
			var exception = callResult.Exception;
			var serviceException = exception as UACallServiceException;
			if (serviceException == null || (UACodeBits)serviceException.ServiceResult != UACodeBits.BadMethodInvalid)
			{
				if (!UAInternalUtilities.IndicatesNonexistentNode(exception))
				{
					return null;
				}

				if (!UAInternalUtilities.HasStatusCode(exception, UACodeBits.BadMethodInvalid)
					&& !(exception is UAServiceException ase && (UACodeBits)ase.ServiceResult == UACodeBits.BadNodeIdUnknown))
				{
					throw UAException.Create(exception);
				}
			}

			// Reached only when the method call is unavailable, so the element is rebuilt from
			// separate property reads.
			return RetrieveByAccessingPropertiesDirectly();
		}

		[Throws(typeof(UAException)), CanBeNull]
		internal UAPublishedDataSetElement WeakReadPublishedDataSetElement([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
		{
			// Returns null if the data set node does not exist; a node of another object type
			// makes CheckObjectType throw.
			var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(endpointDescriptor, dataSetFolderPath, publishedDataSetName);
			if (!this.LicensedClient.NodeExists(endpointDescriptor, publishedDataSetNodeDescriptor))
			{
				return null;
			}

			CheckObjectType(endpointDescriptor, publishedDataSetNodeDescriptor, UAObjectTypeIds.PublishedDataSetType);

			var (configurationVersion, dataSetMetaData) = this.LicensedClient.ReadAllValues<UAConfigurationVersion, UADataSetMetaData>(endpointDescriptor,
				(publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.ConfigurationVersion),
				publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetMetaData)));

			// A missing ConfigurationVersion is replaced with a default instance, and a missing
			// DataSetClassId becomes Guid.Empty.
			configurationVersion ??= new UAConfigurationVersion();
			var dataSetClassId = this.LicensedClient.ReadValueWithDefault<Guid>(endpointDescriptor, publishedDataSetNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.DataSetClassId), Guid.Empty);
			var extensionFields = WeakBrowseExtensionFields(endpointDescriptor, publishedDataSetNodeDescriptor).ToList();
			var extensionFieldCount = extensionFields.Count;
			// Values are read in one batch and matched to names by index, so the list order must
			// stay as browsed. Any failed value throws through CheckSuccess, failing the whole
			// read; an empty list gives an empty dictionary.
			var extensionFieldValues = ReadMultipleExtensionFieldValues(endpointDescriptor, publishedDataSetNodeDescriptor, extensionFields);
			var extensionFieldDictionary = new UAKeyValueDictionary();
			for (var i = 0; i < extensionFieldCount; i++)
			{
				var result = extensionFieldValues[i];
				UAException.CheckSuccess(result);

				extensionFieldDictionary.AddNew(extensionFields[i], result.Value);
			}

			var publishedDataSetElement = new UAPublishedDataSetElement(publishedDataSetName)
			{
				ConfigurationVersion = configurationVersion,
				DataSetClassId = dataSetClassId,
				DataSetMetaData = dataSetMetaData,
				ExtensionFieldValueDictionary = extensionFieldDictionary,
			};
			return publishedDataSetElement;
		}

		[Throws(typeof(UAException)), CanBeNull]
		internal UAPublishedDataSetSourceElement WeakReadPublishedDataSetSourceElement([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
		{
			// The type definition is tested first against PublishedDataItemsType, then
			// PublishedEventsType, including subtypes. Any other type returns null, and a failed
			// model query throws UAException.
			var typeDefinition = ReadOnlyModelProvider.BrowseTypeDefinition(new UAModelNodeDescriptor(endpointDescriptor, publishedDataSetNodeDescriptor), UANodeClass.ObjectType)
				.GetValueNotNullOrThrow(UAException.Create);

			if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType, new UAModelNodeDescriptor(endpointDescriptor, typeDefinition), UAObjectTypeIds.PublishedDataItemsType).GetValueNotNullOrThrow(UAException.Create))
			{
				return ReadPublishedDataItemsElement(endpointDescriptor, publishedDataSetNodeDescriptor);
			}

			if (ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.ObjectType, new UAModelNodeDescriptor(endpointDescriptor, typeDefinition), UAObjectTypeIds.PublishedEventsType).GetValueNotNullOrThrow(UAException.Create))
			{
				return ReadPublishedEventsElement(endpointDescriptor, publishedDataSetNodeDescriptor);
			}

			return null;
		}
	}
}
