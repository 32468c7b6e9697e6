/*
 * Holds a decoded delta-frame data set message: DataValue entries keyed by a ushort field number,
 * plus DataSetMetaData that may be null. Both values are set once in the constructor and exposed
 * through get-only properties.
 */
using System.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDataDeltaFrameMessage
    {
        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpDataDeltaFrameMessage([global::JetBrains.Annotations.CanBeNullAttribute]
            Opc.Ua.DataSetMetaDataType? dataSetMetaData, [global::JetBrains.Annotations.NotNullAttribute] Dictionary<ushort, Opc.Ua.DataValue> fieldDataValueDictionary)
        {
            DataSetMetaData = dataSetMetaData;
            // Stored by reference, so later changes the caller makes to this dictionary are
            // visible through the property.
            FieldDataValueDictionary = fieldDataValueDictionary;
        }



        [global::JetBrains.Annotations.NotNullAttribute]
        public Dictionary<ushort, Opc.Ua.DataValue> FieldDataValueDictionary
        {
            get;
        }

        [global::JetBrains.Annotations.CanBeNullAttribute]
        public Opc.Ua.DataSetMetaDataType? DataSetMetaData
        {
            get;
        }
    }
}
