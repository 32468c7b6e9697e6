using System;
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Toolkit
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Toolkit JSON DataSet message generator callbacks class.
    /// </summary>
    ///
    /// <threadsafety static="true" instance="false"/>

    // Concrete type

    internal class ToolkitJsonDataSetMessageGeneratorCallbacks : IJsonDataSetMessageGeneratorCallbacks
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitJsonDataSetMessageGeneratorCallbacks"/> class.
        /// </summary>

        public ToolkitJsonDataSetMessageGeneratorCallbacks([NotNull] WriterGroupDataType writerGroupData,
            [NotNull] JsonDataSetWriterMessageDataType jsonDataSetWriterMessageData)
        {
            // The writer group is kept by reference, so the keep-alive period reflects later
            // changes to its settings.
            _writerGroupData = writerGroupData;
            JsonDataSetWriterMessageData = jsonDataSetWriterMessageData;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Content mask for the data set messages.
        /// </summary>

        public JsonDataSetMessageContentMask DataSetMessageContentMask => (JsonDataSetMessageContentMask)
            JsonDataSetWriterMessageData.DataSetMessageContentMask;  // We are basically forced to use a cast here...

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The keep-alive period.
        /// </summary>
        ///
        /// <remarks>
        /// <p>
        /// The message generator will send a keep-alive message if no payload was generated and if
        /// more than KeepAlivePeriod seconds passed after the last message was sent.
        /// A value of -1 indicates no keep-alives should be sent. A value of 0 indicates that keep-alives
        /// should be sent (almost) all the time. Value greater than 0 specifies the actual period
        /// to be used.
        /// </p>
        /// <p>
        /// This property reflects the <i>KeepAliveTime</i> property of <see cref="WriterGroupDataType"/>.
        /// </p>
        /// </remarks>

        public virtual double KeepAlivePeriod
        {
            // The result is in the units of KeepAliveTime and PublishingInterval, which are
            // subtracted directly.
            get
            {
                var keepAliveTime = _writerGroupData.KeepAliveTime;
                // Any negative keep-alive time disables keep-alives by returning -1.
                if (keepAliveTime < 0D)
                {
                    return -1D;
                }
                else
                {
                    // The publishing interval is subtracted and the result clamped at zero; with a
                    // keep-alive time of 5000 and an interval of 1000 this gives 4000, and with
                    // 500 and 1000 it gives 0.
                    return Math.Max(keepAliveTime - _writerGroupData.PublishingInterval, 0D);
                }
            }
        }

        [NotNull] protected JsonDataSetWriterMessageDataType JsonDataSetWriterMessageData { get; }

        [NotNull] private readonly WriterGroupDataType _writerGroupData;
    }
}
