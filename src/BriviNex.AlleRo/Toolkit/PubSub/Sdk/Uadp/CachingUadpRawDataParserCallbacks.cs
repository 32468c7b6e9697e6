/*
 * Wraps another set of UADP raw-data parser callbacks and remembers their answers. The encoded
 * size and the encoding id of a metadata field are each cached under the pair of metadata object
 * and field index. The first request for a pair goes to the inner callbacks, and later requests
 * return the stored result. Failed results are cached as well.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

internal class CachingUadpRawDataParserCallbacks : IUadpRawDataParserCallbacks
{
    /// <summary>
    /// Supplies every value on a cache miss. It is not null-checked here.
    /// </summary>
    [NotNull]
    private readonly IUadpRawDataParserCallbacks _innerRawDataParserCallbacks;

    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<(DataSetMetaDataType dataSetMetaData, int fieldIndex), ValueResult<long>> _fieldEncodedSizeDictionary = new();

    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<(DataSetMetaDataType dataSetMetaData, int fieldIndex), ValueResult<NodeId>> _fieldEncodingIdDictionary = new();

    public CachingUadpRawDataParserCallbacks([NotNull] IUadpRawDataParserCallbacks innerRawDataParserCallbacks)
    {
        _innerRawDataParserCallbacks = innerRawDataParserCallbacks;
    }

    /// <summary>
    /// The inner call runs while the lock is held, so concurrent requests for the same pair reach
    /// the inner callbacks only once. Nothing here removes entries, so this cache grows with each
    /// distinct pair.
    /// </summary>
    public ValueResult<long> GetEncodedSizeForMetaDataField(DataSetMetaDataType dataSetMetaData, int fieldIndex)
    {
        lock (_fieldEncodedSizeDictionary)
        {
            if (!_fieldEncodedSizeDictionary.TryGetValue((dataSetMetaData, fieldIndex), out var fieldEncodedSize))
            {
                fieldEncodedSize = _innerRawDataParserCallbacks.GetEncodedSizeForMetaDataField(dataSetMetaData, fieldIndex);
                _fieldEncodedSizeDictionary.AddNew((dataSetMetaData, fieldIndex), fieldEncodedSize);
            }

            return fieldEncodedSize;
        }
    }

    /// <summary>
    /// This works the same way as the size lookup but has its own dictionary and lock, so size and
    /// id lookups do not block each other.
    /// </summary>
    public ValueResult<NodeId> GetEncodingIdForMetaDataField(DataSetMetaDataType dataSetMetaData, int fieldIndex)
    {
        lock (_fieldEncodingIdDictionary)
        {
            if (!_fieldEncodingIdDictionary.TryGetValue((dataSetMetaData, fieldIndex), out var fieldEncodingId))
            {
                fieldEncodingId = _innerRawDataParserCallbacks.GetEncodingIdForMetaDataField(dataSetMetaData, fieldIndex);
                _fieldEncodingIdDictionary.AddNew((dataSetMetaData, fieldIndex), fieldEncodingId);
            }

            return fieldEncodingId;
        }
    }
}
