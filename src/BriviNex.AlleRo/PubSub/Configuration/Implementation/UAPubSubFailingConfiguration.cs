/*
 * Stands in for a PubSub configuration that cannot be used. Almost every operation first checks
 * its arguments and then throws a UAException that wraps an exception from the delegate passed to
 * the constructor. The delegate is called again on each failing call, so every throw wraps
 * whatever the delegate returns at that moment. GetMultipleExtensionFieldValues is the one
 * exception: it reports the failure inside its returned results rather than throwing. Because the
 * argument checks come first, invalid arguments are reported ahead of the configured failure.
 */
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation
{
    /// <summary>
    /// Represents a failing <see cref="UAPubSubConfiguration"/> class implementation.
    /// </summary>
    [SurfacesPublicly(typeof(IUAPubSubConfiguration))]
    [SurfacesPublicly(typeof(IUAReadOnlyPubSubConfiguration))]
    [SurfacesPublicly(typeof(ComTypes._UAReadOnlyPubSubConfiguration))]
    internal sealed class UAPubSubFailingConfiguration : UAAbstractPubSubConfiguration,
        IUAPubSubConfiguration
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="createExceptionFunction">The function delegate for exception creation.</param>
        public UAPubSubFailingConfiguration([NotNull] Func<Exception> createExceptionFunction) =>
            _createExceptionFunction = createExceptionFunction;

        /// <summary>
        /// Like the other mutating members, it validates its arguments and then always throws. No
        /// configuration state is ever changed.
        /// </summary>
        public void AddDataSetFolder(IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(dataSetFolderName, nameof(dataSetFolderName));

            // A new UAException is built at each call from a fresh call to the delegate, not
            // cached.
            throw CreateUAException();
        }

        /// <summary>
        /// The declared tuple of version and add results is never produced, because the method can
        /// only leave by throwing.
        /// </summary>
        public (UAConfigurationVersion configurationVersion, UAStatusCode[] addResults) AddPublishedDataItems(
            IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName,
            IReadOnlyList<(string fieldNameAlias, UADataSetFieldFlags dataSetFieldFlags,
                UAPublishedVariableData publishedVariableData)> dataItemsToAdd)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresNotNull(dataItemsToAdd, nameof(dataItemsToAdd));

            throw CreateUAException();
        }

        public UAConfigurationVersion AddPublishedEvents(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, UANodeId eventNotifier,
            IReadOnlyList<(string fieldNameAlias, UASimpleAttributeOperand browsePath)> eventsToAdd,
            UAEventFilter contentFilter)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresNotNull(eventNotifier, nameof(eventNotifier));
            Always.RequiresAllNotNull(eventsToAdd, nameof(eventsToAdd));
            Always.RequiresNotNull(contentFilter, nameof(contentFilter));

            throw CreateUAException();
        }

        public void AddPubSubConnectionElement(UAPubSubConnectionElement pubSubConnectionElement)
        {
            Always.RequiresNotNull(pubSubConnectionElement, nameof(pubSubConnectionElement));

            throw CreateUAException();
        }

        public void AddDataSetWriterElement(string pubSubConnectionName, string writerGroupName,
            UADataSetWriterElement dataSetWriterElement)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));
            Always.RequiresNotNull(dataSetWriterElement, nameof(dataSetWriterElement));

            throw CreateUAException();
        }

        public void AddWriterGroupElement(string pubSubConnectionName, UAWriterGroupElement writerGroupElement)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupElement, nameof(writerGroupElement));

            throw CreateUAException();
        }

        /// <summary>
        /// The Find, List and Get overrides follow the same pattern: check the arguments, then
        /// throw. No lookup is ever performed.
        /// </summary>
        public override UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

            throw CreateUAException();
        }

        public override UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName,
            string writerGroupName, string dataSetWriterName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));
            Always.RequiresNotNull(dataSetWriterName, nameof(dataSetWriterName));

            throw CreateUAException();
        }

        public override UAPublishedDataSetElement FindPublishedDataSetElement(string publishedDataSetName,
            IReadOnlyList<string> dataSetFolderPath)
        {
            // This check name, RequiresNullOrAllNotNull, differs from the RequiresAllNotNull used
            // by the Add and list-folder members. The lookups by published dataset name are
            // checked with it.
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            throw CreateUAException();
        }

        public override UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

            throw CreateUAException();
        }

        /// <summary>
        /// Returns one result per requested qualified name, each carrying the failure, instead of
        /// throwing. Callers can therefore index the results in parallel with their request list.
        /// </summary>
        public override ValueResult[] GetMultipleExtensionFieldValues(string publishedDataSetName,
            IReadOnlyList<string> dataSetFolderPath, IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
        {
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresAllNotNull(extensionFieldQualifiedNameList, nameof(extensionFieldQualifiedNameList));

            // Note that no exception is thrown for this method
            if (extensionFieldQualifiedNameList.Count == 0)
            {
                return Array.Empty<ValueResult>();
            }

            // The delegate is called once, and the same failure result instance is placed in every
            // slot of the array.
            var failureResult = ValueResult.Failure(CreateException());
            // For example, three requested names give a three-element array whose entries are all
            // the same failure result, with one delegate call in total.
            return Enumerable.Repeat(failureResult, extensionFieldQualifiedNameList.Count).ToArray();
        }

        public override StringCollection ListDataSetFolderNames(IReadOnlyList<string> dataSetFolderPath)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            throw CreateUAException();
        }

        public override StringCollection ListDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

            throw CreateUAException();
        }

        public override UADataSetWriterLocator[] ListDataSetWriterLocators(string publishedDataSetName,
            IReadOnlyList<string> dataSetFolderPath)
        {
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            throw CreateUAException();
        }

        public override UAQualifiedNameSet ListExtensionFieldQualifiedNames(string publishedDataSetName,
            IReadOnlyList<string> dataSetFolderPath)
        {
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            throw CreateUAException();
        }

        public override StringCollection ListPublishedDataSetNames(IReadOnlyList<string> dataSetFolderPath,
            bool recursive)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            throw CreateUAException();
        }

        public override UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(string publishedDataSetName,
            IReadOnlyList<string> dataSetFolderPath)
        {
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            throw CreateUAException();
        }

        /// <summary>
        /// Takes no arguments, so there is nothing to check before it throws.
        /// </summary>
        public override UAPubSubConfigurationElement GetPubSubConfigurationElement() => throw CreateUAException();

        public override StringCollection ListConnectionNames() => throw CreateUAException();

        public override StringCollection ListWriterGroupNames(string pubSubConnectionName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

            throw CreateUAException();
        }

        /// <summary>
        /// Even a well-formed query about whether a folder exists cannot answer false here. It
        /// throws after its argument checks.
        /// </summary>
        public override bool HasDataSetFolder(IReadOnlyList<string>? dataSetFolderPath, string dataSetFolderName)
        {
            Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(dataSetFolderName, nameof(dataSetFolderName));

            throw CreateUAException();
        }

        public override bool HasExtensionField(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath,
            UAQualifiedName extensionFieldQualifiedName)
        {
            Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresNotNull(extensionFieldQualifiedName, nameof(extensionFieldQualifiedName));

            throw CreateUAException();
        }

        /// <summary>
        /// Creates an exception that should be thrown from all inherited methods.
        /// </summary>
        [NotNull]
        private Exception CreateException() => _createExceptionFunction();

        /// <summary>
        /// Creates an exception that should be thrown from all inherited methods.
        /// </summary>
        [NotNull]
        private UAException CreateUAException() => UAException.Create(CreateException());

        /// <summary>
        /// The function delegate for exception creation.
        /// </summary>
        [NotNull]
        private readonly Func<Exception> _createExceptionFunction;
    }
}
