using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension methods for <see cref="DataSetWriterDataType"/>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class DataSetWriterDataTypeExtension
{
    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical dynamic-layout JSON message.
    /// </summary>
    private const uint JsonDynamicDataSetMessageContentMask =
        (uint)JsonDataSetMessageContentMask.MetaDataVersion |
        (uint)JsonDataSetMessageContentMask.SequenceNumber |
        (uint)JsonDataSetMessageContentMask.Timestamp |
        (uint)JsonDataSetMessageContentMask.Status;

    /// <summary>
    /// The <c>DataSetFieldContentMask</c> of a typical fixed-layout JSON message.
    /// </summary>
    private const uint JsonFixedDataSetFieldContentMask = (uint)DataSetFieldContentMask.SourceTimestamp;

    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical fixed-layout JSON message.
    /// </summary>
    private const uint JsonFixedDataSetMessageContentMask =
        (uint)JsonDataSetMessageContentMask.DataSetWriterId |
        (uint)JsonDataSetMessageContentMask.SequenceNumber |
        (uint)JsonDataSetMessageContentMask.Status |
        (uint)JsonDataSetMessageContentMask.MessageType;

    /// <summary>
    /// The <c>DataSetFieldContentMask</c> of a typical flexible-layout JSON message.
    /// </summary>
    private const uint JsonFlexibleDataSetFieldContentMask = (uint)DataSetFieldContentMask.None;

    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical flexible-layout JSON message.
    /// </summary>
    /// <seealso cref="http://docs.oasis-open.org/opcua/spec-development/201706/online/Part14.html"/>
    private const uint JsonFlexibleDataSetMessageContentMask = (uint)JsonDataSetMessageContentMask.None;

    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical dynamic-layout UADP message.
    /// </summary>
    private const uint UadpDynamicDataSetMessageContentMask =
        (uint)UadpDataSetMessageContentMask.Timestamp |
        (uint)UadpDataSetMessageContentMask.SequenceNumber |
        (uint)UadpDataSetMessageContentMask.Status |
        (uint)UadpDataSetMessageContentMask.MinorVersion;

    /// <summary>
    /// The <c>DataSetFieldContentMask</c> of a typical fixed-layout UADP message.
    /// </summary>
    private const uint UadpFixedDataSetFieldContentMask = (uint)DataSetFieldContentMask.RawData;

    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical fixed-layout UADP message.
    /// </summary>
    private const uint UadpFixedDataSetMessageContentMask =
        (uint)UadpDataSetMessageContentMask.SequenceNumber |
        (uint)UadpDataSetMessageContentMask.Status;

    /// <summary>
    /// The fixed <c>KeyFrameCount</c> of a typical fixed-layout UADP message.
    /// </summary>
    private const uint UadpFixedKeyFrameCount = 1;

    /// <summary>
    /// The <c>DataSetFieldContentMask</c> of a typical flexible-layout UADP message.
    /// </summary>
    /// <seealso cref="http://docs.oasis-open.org/opcua/spec-development/201706/online/Part14.html"/>
    private const uint UadpFlexibleDataSetFieldContentMask = (uint)DataSetFieldContentMask.None;

    /// <summary>
    /// The <c>DataSetMessageContentMask</c> of a typical flexible-layout UADP message.
    /// </summary>
    /// <seealso cref="http://docs.oasis-open.org/opcua/spec-development/201706/online/Part14.html"/>
    private const uint UadpFlexibleDataSetMessageContentMask = (uint)UadpDataSetMessageContentMask.None;

    /// <summary>
    /// The fixed <c>KeyFrameCount</c> of a typical flexible-layout UADP message.
    /// </summary>
    private const uint UadpFlexibleKeyFrameCount = 1;

    /// <summary>
    /// Sets the layout of the current instance to the layout of a typical dynamic layout JSON message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    /// <param name="dataSetFieldContentMask">The fields to apply as <c>DataSetFieldContentMask</c>.</param>
    /// <param name="keyFrameCount">Key frame interval as <c>KeyFrameCount</c></param>
    [NotNull]
    public static DataSetWriterDataType ApplyJsonDynamicLayout([NotNull] this DataSetWriterDataType dataSetWriterData,
        DataSetFieldContentMask dataSetFieldContentMask, uint keyFrameCount)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        // Unlike the fixed and flexible layouts, the dynamic layouts take the field mask and key
        // frame count from the caller.
        dataSetWriterData.KeyFrameCount = keyFrameCount;
        JsonDataSetWriterMessageDataType jsonDataSetWriterMessageSettings = new()
        {
            DataSetMessageContentMask = JsonDynamicDataSetMessageContentMask
        };
        dataSetWriterData.MessageSettings = new ExtensionObject(jsonDataSetWriterMessageSettings);
        dataSetWriterData.DataSetFieldContentMask = (uint)dataSetFieldContentMask;
        return dataSetWriterData;
    }

        /// <summary>
    /// Sets the layout of the current instance to the layout of a typical fixed layout JSON message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    /// <param name="keyFrameCount">Key frame interval as <c>KeyFrameCount</c>.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyJsonFixedLayout([NotNull] this DataSetWriterDataType dataSetWriterData,
        uint keyFrameCount)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        // This value is replaced a few lines below by JsonFixedDataSetFieldContentMask, so only
        // SourceTimestamp remains in effect.
        dataSetWriterData.DataSetFieldContentMask = UadpFixedDataSetFieldContentMask;
        dataSetWriterData.KeyFrameCount = keyFrameCount;
        JsonDataSetWriterMessageDataType jsonDataSetWriterMessageSettings = new()
        {
            DataSetMessageContentMask = JsonFixedDataSetMessageContentMask
        };
        // Assigning new MessageSettings replaces any earlier settings, including UADP settings,
        // with JSON ones.
        dataSetWriterData.MessageSettings = new ExtensionObject(jsonDataSetWriterMessageSettings);
        dataSetWriterData.DataSetFieldContentMask = JsonFixedDataSetFieldContentMask;
        return dataSetWriterData;
    }

    /// <summary>
    /// Sets the layout of the current instance to a typical flexible-layout JSON message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    /// <param name="keyFrameCount">Key frame interval as <c>KeyFrameCount</c>.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyJsonFlexibleLayout([NotNull] this DataSetWriterDataType dataSetWriterData, uint keyFrameCount)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        dataSetWriterData.DataSetFieldContentMask = JsonFlexibleDataSetFieldContentMask;
        dataSetWriterData.KeyFrameCount = keyFrameCount;
        JsonDataSetWriterMessageDataType jsonDataSetWriterMessageSettings = new()
        {
            DataSetMessageContentMask = JsonFlexibleDataSetMessageContentMask
        };
        dataSetWriterData.MessageSettings = new ExtensionObject(jsonDataSetWriterMessageSettings);
        return dataSetWriterData;
    }

    /// <summary>
    /// Sets the layout of the current instance to the layout of a typical dynamic layout event.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyUadpDynamicEventLayout([NotNull] this DataSetWriterDataType dataSetWriterData)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        // No per-field content mask and a KeyFrameCount of 0 are passed on to the dynamic UADP
        // layout.
        return dataSetWriterData.ApplyUadpDynamicLayout(DataSetFieldContentMask.None, 0);
    }

    /// <summary>
    /// Sets the layout of the current instance to the layout of a typical dynamic layout UADP message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    /// <param name="dataSetFieldContentMask">The fields to apply as <c>DataSetFieldContentMask</c>.</param>
    /// <param name="keyFrameCount">The <c>KeyFrameCount</c> value to apply.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyUadpDynamicLayout([NotNull] this DataSetWriterDataType dataSetWriterData,
        DataSetFieldContentMask dataSetFieldContentMask, uint keyFrameCount)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        dataSetWriterData.KeyFrameCount = keyFrameCount;
        UadpDataSetWriterMessageDataType uadpDataSetWriterMessageSettings = new()
        {
            DataSetMessageContentMask = UadpDynamicDataSetMessageContentMask
        };
        dataSetWriterData.MessageSettings = new ExtensionObject(uadpDataSetWriterMessageSettings);
        dataSetWriterData.DataSetFieldContentMask = (uint)dataSetFieldContentMask;
        return dataSetWriterData;
    }

    /// <summary>
    /// Sets the layout of the current instance to the layout of a typical fixed layout UADP message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    /// <param name="networkMessageNumber">Network message number</param>
    /// <param name="dataSetOffset">Data set offset value.</param>
    /// <param name="configuredSize">Configured size value.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyUadpFixedLayout([NotNull] this DataSetWriterDataType dataSetWriterData,
        ushort networkMessageNumber, ushort dataSetOffset, ushort configuredSize)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        dataSetWriterData.DataSetFieldContentMask = UadpFixedDataSetFieldContentMask;
        // Fixed layout always uses a key frame count of 1, the value HasUadpFixedLayout checks
        // through UadpFixedKeyFrameCount.
        dataSetWriterData.KeyFrameCount = 1;
        // Offset, size and message number are written as given; their consistency with other
        // writers is not checked here.
        UadpDataSetWriterMessageDataType uadpDataSetWriterMessageSettings = new()
        {
            ConfiguredSize = configuredSize,
            DataSetMessageContentMask = UadpFixedDataSetMessageContentMask,
            DataSetOffset = dataSetOffset,
            NetworkMessageNumber = networkMessageNumber
        };
        dataSetWriterData.MessageSettings = new ExtensionObject(uadpDataSetWriterMessageSettings);
        return dataSetWriterData;
    }

    /// <summary>
    /// Sets the layout of the current instance to the layout of a typical flexible layout UADP message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    [NotNull]
    public static DataSetWriterDataType ApplyUadpFlexibleLayout([NotNull] this DataSetWriterDataType dataSetWriterData)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        dataSetWriterData.DataSetFieldContentMask = UadpFlexibleDataSetFieldContentMask;
        dataSetWriterData.KeyFrameCount = UadpFlexibleKeyFrameCount;
        UadpDataSetWriterMessageDataType uadpDataSetWriterMessageSettings = new()
        {
            DataSetMessageContentMask = UadpFlexibleDataSetMessageContentMask
        };
        dataSetWriterData.MessageSettings = new ExtensionObject(uadpDataSetWriterMessageSettings);
        return dataSetWriterData;
    }

    /// <summary>
    /// Determines whether the current <see cref="DataSetWriterDataType"/> has layout corresponding to that
    /// of a typical dynamic-layout UADP message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data.</param>
    public static bool HasUadpDynamicLayout([NotNull] this DataSetWriterDataType dataSetWriterData)
    {
        // Only the message settings are compared; the field mask and key frame count are not,
        // since the dynamic layout lets callers choose them.
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        // message settings
        if (dataSetWriterData.MessageSettings.Body is not UadpDataSetWriterMessageDataType uadpDataSetWriterMessageDataType)
        {
            return false;
        }
        // The mask has to match exactly; a mask with one extra bit set is not counted as dynamic
        // layout.
        if (uadpDataSetWriterMessageDataType.DataSetMessageContentMask != UadpDynamicDataSetMessageContentMask)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines whether the current <see cref="DataSetWriterDataType"/> has layout corresponding to that
    /// of a typical fixed-layout UADP message.
    /// </summary>
    /// <param name="dataSetWriterData">Data set writer data</param>
    public static bool HasUadpFixedLayout([NotNull] this DataSetWriterDataType dataSetWriterData)
    {
        Always.RequiresNotNull(dataSetWriterData, "dataSetWriterData");

        // All three checks must match ApplyUadpFixedLayout; ConfiguredSize, DataSetOffset and
        // NetworkMessageNumber are not compared.
        if (dataSetWriterData.DataSetFieldContentMask != UadpFixedDataSetFieldContentMask)
        {
            return false;
        }

        if (dataSetWriterData.KeyFrameCount != UadpFixedKeyFrameCount)
        {
            return false;
        }

        // message settings
        if (dataSetWriterData.MessageSettings.Body is not UadpDataSetWriterMessageDataType uadpDataSetWriterMessageDataType)
        {
            return false;
        }
        if (uadpDataSetWriterMessageDataType.DataSetMessageContentMask != UadpFixedDataSetMessageContentMask)
        {
            return false;
        }

        return true;
    }
}
