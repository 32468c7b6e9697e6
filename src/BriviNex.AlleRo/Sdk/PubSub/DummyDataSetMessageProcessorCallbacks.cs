using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Implements callbacks that have default behavior of replying that the operation is not available.
    /// </summary>
    internal class DummyDataSetMessageProcessorCallbacks : IDataSetMessageProcessorCallbacks
    {
        /// <summary>
        /// A dummy instance.
        /// </summary>
        [NotNull]
        public static readonly DummyDataSetMessageProcessorCallbacks Instance =
            new DummyDataSetMessageProcessorCallbacks();

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyDataSetMessageProcessorCallbacks" /> class or a derived
        /// type.
        /// </summary>
        protected DummyDataSetMessageProcessorCallbacks()
        {
        }

        #region 'IParsingErrorCallback' Members

        /// <summary>
        /// Called when a failure is encountered during parsing.
        /// </summary>
        /// <param name="tick">The value of <see cref="Environment.TickCount" />.</param>
        /// <param name="dateTimeOffset">The value of <see cref="DateTimeOffset.Now" />.</param>
        /// <param name="target">The target of the message.</param>
        /// <param name="source">The source of the message in its encoded form.</param>
        /// <param name="operationResult">The operation result.</param>
        /// <param name="pubSubLocators">The corresponding PubSub locators object.</param>
        public void OnParseFailure(long tick, DateTimeOffset dateTimeOffset, object target, object source,
            OperationResult operationResult, PubSubLocators pubSubLocators)
        {
        }

        #endregion
    }
}
