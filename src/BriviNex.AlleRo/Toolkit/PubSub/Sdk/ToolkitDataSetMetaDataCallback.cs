/*
 * Supplies dataset metadata to a PubSub network message processor for one dataset reader. Metadata
 * configured on the reader is used first. When that metadata is empty, the request goes to an
 * optional external provider. Before the provider is asked, the transport checks the PubSub
 * locators against the reader's parsed custom properties and may change them. Each outcome is
 * returned as a ValueResult rather than thrown. A missing provider and a locator mismatch produce
 * failures with different engine exception codes.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using System;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Default implementation of metadata callback.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitDataSetMetaDataCallback : IDataSetMetaDataCallback
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitDataSetMetaDataCallback([NotNull] Transport transport,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] DataSetReaderDataType dataSetReaderData, 
        [CanBeNull] IMetaDataProvider? metaDataProvider,
        [NotNull] string messageMappingName)
    {
        // Validate
        Always.RequiresNotNull(transport, nameof(transport));
        // Only metaDataProvider may be null; without a provider, only metadata configured on the
        // reader can be served.
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
        Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
        Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));

        // Save
        this.DataSetReaderData = dataSetReaderData;
        this.MessageMappingName = messageMappingName;
        this.MetaDataProvider = metaDataProvider;
        this.PubSubConnectionData = pubSubConnectionData;
        // Custom properties are parsed once here, from the schema header and the reader data, and
        // then reused for every locator check.
        this.ToolkitDataSetReaderDataCustomProperties = new ToolkitDataSetReaderDataCustomProperties(
            dataTypeSchemaHeader,
            dataSetReaderData);
        this.Transport = transport;
    }

    #region Implementation of IDataSetMetaDataCallback

    /// <summary>
    /// Obtains a value of <see cref="DataSetMetaDataType"/> for given received parameters.
    /// </summary>
    public virtual ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(object origin, PubSubLocators pubSubLocators,
        Guid dataSetClassId, ConfigurationVersionDataSelector configurationVersionDataSelector, bool preferMoreFields)
    {
        // Validate
        Always.RequiresNotNull(origin, nameof(origin));
        // origin and pubSubLocators are required even when the reader's own metadata answers, so
        // null throws in every case.
        Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));

        // When this metadata is not empty, it is returned unchanged; dataSetClassId, the version
        // selector and preferMoreFields are then not used.
        var dataSetMetaData = this.DataSetReaderData.DataSetMetaData;

        // Respond to empty metadata in the data set reader
        if (!dataSetMetaData.IsEmpty())
            return ValueResult.Success(dataSetMetaData);

        // No metadata in reader, so let's see if the (external) provider can do something about it

        if (this.MetaDataProvider is null)
        {
            // Without a provider, the caller gets a failure result that includes the locators,
            // rather than an exception.
            return ValueResult.Failure<DataSetMetaDataType>(new BriviNex.EasyOpc.UA.Engine.UAEngineException(
                    25051,
                    $"The toolkit NetworkMessage processor does not have DataSetMetaData available (PubSub locators: {pubSubLocators}). "
                    + "The metadata is needed to parse dataset messages that use RawData field encoding, or to interpret promoted fields."));
        }

        // The transport matches the locators against the custom properties, origin and mapping
        // name, and can replace them through ref; the provider then sees the updated locators.
        if (this.Transport.PreprocessPubSubLocators(this.ToolkitDataSetReaderDataCustomProperties, origin, this.MessageMappingName, "Data", ref pubSubLocators))
        {
            // The provider's result, success or failure, is returned as is.
            return this.MetaDataProvider.GetDataSetMetaData(this.PubSubConnectionData, pubSubLocators,
                dataSetClassId, configurationVersionDataSelector, preferMoreFields);
        }
        
        // When preprocessing returns false, the provider is never asked; the message shows the
        // locators as they stand after that call.
        return ValueResult.Failure<DataSetMetaDataType>(new BriviNex.EasyOpc.UA.Engine.UAEngineException(
                25054,
                $"The toolkit NetworkMessage processor cannot obtain DataSetMetaData due to a mismatch in PubSub locators ({pubSubLocators})."));
    }

    #endregion // Implementation of IDataSetMetaDataCallback

    #region Own operations

    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    [NotNull]
    protected string MessageMappingName { get; }

    /// <summary>
    /// Null means only metadata configured on the reader can be served.
    /// </summary>
    [CanBeNull]
    protected IMetaDataProvider? MetaDataProvider { get; }

    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    [NotNull]
    protected Transport Transport { get; }

    [NotNull]
    protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }

    #endregion // Own operations
}
