/*
 * Holds a decoded key-frame data set message: an array of DataValue entries for the fields, plus
 * DataSetMetaData that may be null. The single-argument constructor passes the array through
 * Check.PassThroughNonNull before delegating and sets the metadata to null.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDataKeyFrameMessage
    {
        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpDataKeyFrameMessage([global::JetBrains.Annotations.CanBeNullAttribute]
            Opc.Ua.DataSetMetaDataType? dataSetMetaData, [global::JetBrains.Annotations.NotNullAttribute] Opc.Ua.DataValue[] dataSetFields)
        {
            DataSetMetaData = dataSetMetaData;
            // The array is kept by reference, not copied.
            DataSetFields = dataSetFields;
        }



        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpDataKeyFrameMessage(
            [global::JetBrains.Annotations.NotNullAttribute]
            Opc.Ua.DataValue[] dataSetFields)
            : this(null, BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(dataSetFields, "dataSetFields"))
        {
        }



        [global::JetBrains.Annotations.NotNullAttribute]
        public Opc.Ua.DataValue[] DataSetFields { get; }

        [global::JetBrains.Annotations.CanBeNullAttribute]
        public Opc.Ua.DataSetMetaDataType? DataSetMetaData
        {
            get;
        }
    }
}
