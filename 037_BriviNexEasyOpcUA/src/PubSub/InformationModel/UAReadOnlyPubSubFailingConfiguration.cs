/*
 * Implements IUAReadOnlyPubSubConfiguration over a single stored exception, so callers meet that
 * failure on every access. Every member except one ignores its arguments and throws a new
 * UAException with error code -1, whose inner exception is the one given to the constructor.
 * GetMultipleExtensionFieldValues instead reports the failure for each requested field and returns
 * failure results rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// An UAReadOnlyPubSubConfiguration implementation that fails always when accessed.
    /// </summary>
    [DisplayName("OPC UA Read-Only PubSub Failing Configuration")]
    internal class UAReadOnlyPubSubFailingConfiguration : IUAReadOnlyPubSubConfiguration
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAReadOnlyPubSubFailingConfiguration([NotNull] Exception exception)
        {
            // The exception is kept as given and reused by every call; each access wraps it again
            // instead of rethrowing it directly.
            _exception = exception;
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindConnectionElement(string)"/>
        /// </summary>
        public UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName)
        {
            // Arguments aren't checked, so even null names produce the wrapped stored exception
            // rather than ArgumentNullException.
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindDataSetWriterElement(string, string, string)"/>
        /// </summary>
        public UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName, string writerGroupName, string dataSetWriterName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindPublishedDataSetElement"/>
        /// </summary>
        public UAPublishedDataSetElement FindPublishedDataSetElement(IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
        {
            // Even with a null folder path no search is attempted; the call fails at once.
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindWriterGroupElement(string, string)"/>
        /// </summary>
        public UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetMultipleExtensionFieldValues"/>
        /// </summary>
        public ValueResult[] GetMultipleExtensionFieldValues(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
        {
            // This member returns failures instead of throwing, one for each requested name, in
            // the shape of a multi-value read. For example, three qualified names yield an array
            // of three failure results, each carrying the stored exception and error code -1.
            // ValueResult.Failure is called once and that one result is repeated.
            if (extensionFieldQualifiedNameList.Count != 0)
            {
                return Enumerable.Repeat(ValueResult.Failure(_exception, -1),  extensionFieldQualifiedNameList.Count).ToArray();
            }
            // An empty request yields an empty array with no failure reported at all.
            return new ValueResult[0];
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetFolderNames"/>
        /// </summary>
        public StringCollection GetDataSetFolderNames(IReadOnlyList<string> dataSetFolderPath)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetWriterNames"/>
        /// </summary>
        public StringCollection GetDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetWriterLocators"/>
        /// </summary>
        public (string pubSubConnectionName, string writerGroupName, string dataSetWriterName)[] GetDataSetWriterLocators(IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetExtensionFieldQualifiedNames"/>
        /// </summary>
        public UAQualifiedNameSet GetExtensionFieldQualifiedNames(IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPublishedDataSetNames"/>
        /// </summary>
        public StringCollection GetPublishedDataSetNames(IReadOnlyList<string> dataSetFolderPath, bool recursive)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPublishedDataSetSourceElement"/>
        /// </summary>
        public UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPubSubConfigurationElement"/>
        /// </summary>
        public UAPubSubConfigurationElement GetPubSubConfigurationElement()
        {
            // Even the top-level configuration element fails, so the Enabled flag can't be read
            // through this instance.
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPubSubConnectionNames"/>
        /// </summary>
        public StringCollection GetPubSubConnectionNames()
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetWriterGroupNames"/>
        /// </summary>
        public StringCollection GetWriterGroupNames(string pubSubConnectionName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.HasDataSetFolder"/>
        /// </summary>
        public bool HasDataSetFolder(IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
        {
            // Existence tests throw instead of returning false, so a configuration that couldn't
            // be read is never mistaken for a missing folder or field.
            throw CreateUAException();
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.HasExtensionField"/>
        /// </summary>
        public bool HasExtensionField(IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName, UAQualifiedName extensionFieldQualifiedName)
        {
            throw CreateUAException();
        }

        /// <summary>
        /// Builds a new UAException on each call, with error code -1 and the stored exception as
        /// its inner exception, so every throwing member reports the same cause.
        /// </summary>
        [NotNull]
        protected UAException CreateUAException()
        {
            return UAException.Create(-1, _exception);
        }

        /// <summary>
        /// The cause that every member reports; the constructor sets it once.
        /// </summary>
        [NotNull]
        private readonly Exception _exception;
    }
}
