/*
 * Presents a publish-subscribe configuration that cannot be changed. It is built around a given
 * exception, and every IUAPubSubConfiguration mutator throws the exception produced by the
 * inherited CreateUAException instead of changing anything. Read members come from
 * UAReadOnlyPubSubFailingConfiguration, which receives the same exception. None of the mutators
 * here returns normally.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation
{
    using BriviNex.BaseLib.Diagnostics; 

    /// <summary>
    /// Implements an UA publish-subscribe memory configuration object that always fails on attempts to manipulate it,
    /// using the specified exception.
    /// </summary>
    internal sealed class UAPubSubFailingConfiguration : UAReadOnlyPubSubFailingConfiguration, IUAPubSubConfiguration
    {
        #region Construction

        /// <summary>
        /// A null exception is rejected by Check.PassThroughNonNull before the value reaches the
        /// base constructor.
        /// </summary>
        public UAPubSubFailingConfiguration([NotNull] System.Exception exception)
            : base(Check.PassThroughNonNull(exception, nameof(exception)))
        { }

        #endregion

        #region IUAPubSubConfiguration Members

        /// <summary>
        /// Throws on every call without looking at its arguments, so even null paths or names end
        /// in the exception from CreateUAException rather than in an argument error.
        /// </summary>
        public void
        AddDataSetFolder(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string dataSetFolderName)
            => throw CreateUAException();

        /// <summary>
        /// Because the body is a throw expression, the method never produces its version and
        /// status-code tuple; callers always receive the exception instead.
        /// </summary>
        public System.ValueTuple<BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion, UAStatusCode[]>
        AddPublishedDataItems(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, System.Collections.Generic.IReadOnlyList<
                (
                    string fieldName,
                    BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags flags,
                    BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData data
                )> dataItemsToAdd)
            => throw CreateUAException();

        /// <summary>
        /// As with the other mutators, the metadata and variables are ignored and the call ends in
        /// the exception.
        /// </summary>
        public UAStatusCode[]
        AddPublishedDataItemsTemplate(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, 
            BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData dataSetMetaData, 
            System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData> variableToAdd)
            => throw CreateUAException();

        /// <summary>
        /// No events are recorded; eventNotifier and contentFilter are never inspected before the
        /// throw.
        /// </summary>
        public BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion
        AddPublishedEvents(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath, 
            string publishedDataSetName, 
            BriviNex.EasyOpc.UA.AddressSpace.UANodeId eventNotifier,
            System.Collections.Generic.IReadOnlyList<(
                string fieldName,
                BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand attributeOperand
            )> eventsToAdd, UAEventFilter contentFilter)
            => throw CreateUAException();

        public void
        AddPublishedEventsTemplate(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData dataSetMetaData, BriviNex.EasyOpc.UA.AddressSpace.UANodeId eventNotifier,
            System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand> selectedFields, UAEventFilter contentFilter)
            => throw CreateUAException();

        /// <summary>
        /// Nothing is recorded by this class, so a connection passed here cannot later serve as a
        /// parent for writer groups or writers.
        /// </summary>
        public void
        AddPubSubConnectionElement(BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement pubSubConnectionElement)
            => throw CreateUAException();

        /// <summary>
        /// Throws even if the named connection and writer group exist as far as the caller knows.
        /// </summary>
        public void
        AddDataSetWriterElement(string pubSubConnectionName, string writerGroupName, BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement dataSetWriterElement)
            => throw CreateUAException();

        public void
        AddWriterGroupElement(string pubSubConnectionName, BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement writerGroupElement)
            => throw CreateUAException();

        #endregion
    }
}
