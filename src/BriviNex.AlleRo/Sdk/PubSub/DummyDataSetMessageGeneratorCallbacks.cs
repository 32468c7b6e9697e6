using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Implements callbacks that have default behavior of replying that the operation is not available.
    /// </summary>
    internal class DummyDataSetMessageGeneratorCallbacks : IDataSetMessageGeneratorCallbacks
    {
        /// <summary>
        /// A dummy instance.
        /// </summary>
        [NotNull]
        public static readonly DummyDataSetMessageGeneratorCallbacks Instance =
            new DummyDataSetMessageGeneratorCallbacks();

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyDataSetMessageGeneratorCallbacks" /> class or a derived
        /// type.
        /// </summary>
        protected DummyDataSetMessageGeneratorCallbacks()
        {
        }

        #region 'IDataSetMessageGeneratorCallbacks' Members

        /// <summary>
        /// Gets the value indicating how to configure optional properties of the <see cref="DataSetMetaDataType" />
        /// reply.
        /// </summary>
        /// <value>The value indicating how to configure optional properties of the
        /// <see cref="DataSetMetaDataType" /> reply.</value>
        public virtual ConfigurationVersionDataType ConfigurationVersionData => new ConfigurationVersionDataType();

        /// <summary>
        /// Gets the value indicating how to configure optional fields in the <see cref="DataSetMessage" />.
        /// </summary>
        /// <value>The value indicating how to configure optional fields in the <see cref="DataSetMessage" />.</value>
        public virtual DataSetFieldContentMask DataSetFieldContentMask => DataSetFieldContentMask.None;

        /// <summary>
        /// Gets the identifier of the DataSetWriter that created this DataSetMessage.
        /// </summary>
        /// <value>The identifier of the DataSetWriter that created this DataSetMessage.</value>
        public virtual ushort DataSetWriterId => 0;

        /// <summary>
        /// Gets the name of the DataSetWriter that created this DataSetMessage.
        /// </summary>
        /// <value>The name of the DataSetWriter that created this DataSetMessage.</value>
        public string DataSetWriterName => "";

        /// <summary>
        /// Gets the configured number of delta frames for RAW or DIFF.
        /// </summary>
        /// <value>The configured number of delta frames for RAW or DIFF.</value>
        /// <remarks>
        /// If KeyFrameCount is set to 0, the DataSetWriter should create event DataSetMessages.
        /// </remarks>
        public virtual uint KeyFrameCount => 1;

        /// <summary>
        /// Gets the namespace table.
        /// </summary>
        /// <returns>
        /// A <see cref="NamespaceTable" /> object.
        /// </returns>
        public NamespaceTable GetNamespaceTable()
        {
            // This always returns null, so callers must handle the absence of a namespace table.
            return null;
        }

        /// <summary>
        /// Obtains dataset metadata.
        /// </summary>
        /// <returns>
        /// A <see cref="ValueResult{T}" /> object.
        /// </returns>
        public virtual ValueResult<DataSetMetaDataType> ObtainDataSetMetaData()
        {
            // Derived classes that support metadata must override this method. The base always
            // returns a failure with error code 26102 rather than throwing.
            return ValueResult.Failure<DataSetMetaDataType>(new UAEngineException(26102,
                "The default dataset message generator does not support obtaining DataSetMetaData."));
        }

        /// <summary>
        /// Called when a failure is encountered during IData Set Message Contents obtaining.
        /// </summary>
        /// <param name="operationResult">The operation result.</param>
        public void OnFormatFailure(OperationResult operationResult)
        {
        }

        /// <summary>
        /// Pulls data fields.
        /// </summary>
        /// <returns>
        /// A <see cref="ValueTuple" /> object.
        /// </returns>
        public virtual (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullData()
        {
            // Null means no data is available. Unlike GetNamespaceTable, this member is virtual
            // and can be overridden.
            return null;
        }

        /// <summary>
        /// Pulls event fields.
        /// </summary>
        /// <returns>
        /// A <see cref="ValueTuple" /> object.
        /// </returns>
        public virtual (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullEvent()
        {
            // Null means no event is available. With the default KeyFrameCount of 1, the generator
            // treats itself as producing data, not events.
            return null;
        }

        #endregion
    }
}
