#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Portable;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.OperationModel;
    using BriviNex.EasyOpc.UA.OperationModel.Implementation;
    using BriviNex.EasyOpc.UA.PubSub.Configuration;
    using BriviNex.BaseLib.Annotations;
    using System.Linq;

    /// <summary>
    /// Provides extensions/sugar for <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </summary>
    public static class IUAReadOnlyPubSubConfigurationExtension
    {
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static (string WriterGroupName, string DataSetWriterName)[] GetAllDataSetWriterLocators([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration, [NotNull]string pubSubConnectionName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");

            // Pairs every writer group of the connection with each of its data set writer names,
            // in group order and then writer order. A group with no writers adds no pairs. The
            // connection name itself is left out of the pairs.
            return readOnlyPubSubConfiguration.GetWriterGroupNames(pubSubConnectionName)
                .SelectMany(writerGroupName =>
                    readOnlyPubSubConfiguration.GetDataSetWriterNames(pubSubConnectionName, writerGroupName),
                    (writerGroupName, dataSetWriterName) => (writerGroupName, dataSetWriterName)).ToArray();
        }

        /// <summary>
        /// Does the connection of a given name exist?
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="pubSubConnectionName">Name of the PubSub connection.</param>
        /// <returns>Flag that decides whether the specified connection name exists.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasConnection([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName)
        {
            // Null arguments throw. A connection that is not found gives false, not an exception.
            return Always.PassThroughNonNull(readOnlyPubSubConfiguration,
                    "readOnlyPubSubConfiguration").FindConnectionElement(
                    Always.PassThroughNonNull(pubSubConnectionName, "pubSubConnectionName")) != null;
        }

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static StringCollection GetAllPublishedDataSetNames([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");

            // Empty folder path with recursive set to true, so the result lists the names from the
            // root folder and all of its subfolders.
            return readOnlyPubSubConfiguration.GetPublishedDataSetNames(new string[0], true);
        }

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPubSubConnectionElement GetConnectionElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");

            // Find returns null when nothing matches. The Get wrapper turns that into
            // UALogicalException, so callers can rely on the NotNull result.
            var element = readOnlyPubSubConfiguration.FindConnectionElement(pubSubConnectionName);

            if (element == null)
            {
                throw UALogicalException.Create(-1,
                    new CustomException(
                        "Could not find PubSub connection element '" + pubSubConnectionName +
                        "' in OPC-UA PubSub configuration."));
            }

            return element;
        }

        /// <summary>
        /// Gets an element that describes a writer group.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAWriterGroupElement GetWriterGroupElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");
            Always.RequiresNotNull(writerGroupName, "writerGroupName");

            // The writer group is looked up inside the named connection only. A group with the
            // same name in another connection is not found.
            var element = readOnlyPubSubConfiguration.FindWriterGroupElement(pubSubConnectionName, writerGroupName);

            if (element == null)
            {
                throw UALogicalException.Create(-1,
                    new CustomException(
                        "Could not find writer group element '" + writerGroupName + "' in PubSub connection '" +
                        pubSubConnectionName + "' in OPC-UA PubSub configuration."));
            }
            return element;
        }

        /// <summary>
        /// Gets a collection of elements that describe writer groups.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static KeyedCollection<string, UAWriterGroupElement> GetWriterGroupElements([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");

            var collection = new SelectorKeyedCollection<string, UAWriterGroupElement>(element => element.Name);
            // Each name is resolved to its element as the loop runs. A name that cannot be
            // resolved throws UALogicalException, so no collection is returned at all rather than
            // a partial one.
            foreach (var element in readOnlyPubSubConfiguration.GetWriterGroupNames(pubSubConnectionName).Select(name => readOnlyPubSubConfiguration.GetWriterGroupElement(pubSubConnectionName, name)))
            {
                // Ignore duplicates
                if (!collection.Contains(element.Name))
                {
                    collection.Add(element);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets an element that describes a data set writer.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UADataSetWriterElement GetDataSetWriterElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName, [NotNull] string dataSetWriterName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");
            Always.RequiresNotNull(writerGroupName, "writerGroupName");
            Always.RequiresNotNull(dataSetWriterName, "dataSetWriterName");

            // A data set writer is identified by all three names together: connection, writer
            // group and writer.
            var element = readOnlyPubSubConfiguration.FindDataSetWriterElement(pubSubConnectionName, writerGroupName, dataSetWriterName);

            if (element == null)
            {
                throw UALogicalException.Create(-1,
                    new CustomException(
                        "Could not find data set writer element '" + dataSetWriterName + "' in writer group '" +
                        writerGroupName + "' in PubSub connection '" + pubSubConnectionName + "' in OPC-UA PubSub configuration."));
            }

            return element;
        }

        /// <summary>
        /// Gets a collection of elements that describe data set writers.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static KeyedCollection<string, UADataSetWriterElement> GetDataSetWriterElements([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");
            Always.RequiresNotNull(writerGroupName, "writerGroupName");

            var collection = new SelectorKeyedCollection<string, UADataSetWriterElement>(element => element.Name);
            // Names are resolved to elements one at a time as the loop runs. If any lookup fails,
            // the whole call throws.
            foreach (var element in readOnlyPubSubConfiguration.GetDataSetWriterNames(pubSubConnectionName, writerGroupName).Select(name => readOnlyPubSubConfiguration.GetDataSetWriterElement(pubSubConnectionName, writerGroupName, name)))
            {
                // Ignore duplicates
                if (!collection.Contains(element.Name))
                {
                    collection.Add(element);
                }
            }
            return collection;
        }

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static (string PubSubConnectionName, string WriterGroupName, string DataSetWriterName)[] GetDataSetWriterLocators([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");

            // Passing null as the first argument makes the call resolve to the other overload.
            // publishedDataSetName is not checked here; that overload receives it as it is.
            return readOnlyPubSubConfiguration.GetDataSetWriterLocators(null, publishedDataSetName);
        }

        /// <summary>
        /// Does the published data set have the specified extension field?
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="publishedDataSetName">Name of the published data set.</param>
        /// <param name="extensionFieldQualifiedName">Qualified name of the extension field.</param>
        /// <returns>Flag that decides whether the specified extension field exists.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static bool HasExtensionField([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [NotNull] UAQualifiedName extensionFieldQualifiedName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");
            Always.RequiresNotNull(extensionFieldQualifiedName, "extensionFieldQualifiedName");

            // Passes null as the folder path so the lookup uses the folder-aware overload's
            // default. The argument checks above run before that call.
            return readOnlyPubSubConfiguration.HasExtensionField(null, publishedDataSetName, extensionFieldQualifiedName);
        }

        /// <summary>
        /// Gets the qualified name of all extension fields in the specified published data set.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAQualifiedNameSet GetExtensionFieldQualifiedNames([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // The same null folder path forwarding as in HasExtensionField.
            return readOnlyPubSubConfiguration.GetExtensionFieldQualifiedNames(null, publishedDataSetName);
        }

        /// <summary>
        /// Gets the value of the specified extension field in the specified published data set.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="dataSetFolderPath">Path to the folder that contains the published data set.</param>
        /// <param name="publishedDataSetName">Name of the published data set.</param>
        /// <param name="extensionFieldQualifiedName">Qualified name of the extension field.</param>
        /// <returns>Value of the extension field.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static object GetExtensionFieldValue([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName, [NotNull] UAQualifiedName extensionFieldQualifiedName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");
            Always.RequiresNotNull(extensionFieldQualifiedName, "extensionFieldQualifiedName");

            // A one-item request to the multi-value call, so its result array holds exactly one
            // entry, at index 0. A failed entry is turned into an exception by CheckSuccess
            // instead of being returned. A successful read may still return a null value.
            var valueResult = readOnlyPubSubConfiguration.GetMultipleExtensionFieldValues(dataSetFolderPath, publishedDataSetName, new[] {extensionFieldQualifiedName})[0];
            UAException.CheckSuccess(valueResult);
            return valueResult.Value;
        }

        /// <summary>
        /// Gets the values of multiple extension fields in the specified published data set.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="publishedDataSetName">Name of the published data set.</param>
        /// <param name="extensionFieldQualifiedNameList">List of qualified names of the extension fields going to be read.</param>
        /// <returns>Array of value results, one for each requested extension field.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UALogicalException))]
        public static ValueResult[] GetMultipleExtensionFieldValues([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [NotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");
            // Checks both the list reference and every item in it, so a null qualified name inside
            // the list is rejected up front.
            Always.RequiresAllNotNull(extensionFieldQualifiedNameList, "extensionFieldQualifiedNameList");

            // A null folder path passes the lookup on to the folder-aware overload with no folder
            // given.
            return readOnlyPubSubConfiguration.GetMultipleExtensionFieldValues(null, publishedDataSetName, extensionFieldQualifiedNameList);
        }

        /// <summary>
        /// Finds the item element for a published data set element with the specified name.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="publishedDataSetName">Name of the published data set element.</param>
        /// <returns>Element if found; otherwise it returns <see langword="null"/>.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataSetElement FindPublishedDataSetElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            return readOnlyPubSubConfiguration.FindPublishedDataSetElement(null, publishedDataSetName);
        }

        /// <summary>
        /// Gets the configuration element for a published data set element contained in the specified folder and with the specified name.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="dataSetFolderPath">Path to the folder that contains the published data set element.</param>
        /// <param name="publishedDataSetName">Name of the published data set element.</param>
        /// <returns>Element if found; otherwise it throws an exception.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataSetElement GetPublishedDataSetElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            var element = readOnlyPubSubConfiguration.FindPublishedDataSetElement(dataSetFolderPath, publishedDataSetName);
            if (element == null)
            {
                // A null path is shown as an empty string inside the quotes of the error message,
                // not as the word null.
                var pathForException =
                    (dataSetFolderPath == null) ? string.Empty : Utilities.UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath);

                // The message gives both the name and the folder, so a name that exists in a
                // different folder can be told apart from one that is missing entirely.
                throw UALogicalException.Create(-1,
                    new CustomException(
                        "Could not find published data set element '" + publishedDataSetName + "' in folder \"" +
                        pathForException + "\" in OPC-UA PubSub configuration."));
            }
            return element;
        }

        /// <summary>
        /// Gets the configuration element for a published data set element with the specified name.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="publishedDataSetName">Name of the published data set element.</param>
        /// <returns>Element if found; otherwise it throws an exception.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataSetElement GetPublishedDataSetElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // A null folder path is passed deliberately, and it shows up as "" in the not-found
            // message.
            return GetPublishedDataSetElement(readOnlyPubSubConfiguration, null, publishedDataSetName);
        }

        /// <summary>
        /// Gets a collection of elements that describe published data set elements.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="dataSetFolderPath">Path to the folder that contains the published data set element.</param>
        /// <param name="recursive">Flag that decides whether search should be recursive.</param>
        /// <returns>Collection of elements.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static KeyedCollection<string, UAPublishedDataSetElement> GetPublishedDataSetElements([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] IReadOnlyList<string> dataSetFolderPath, bool recursive)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(dataSetFolderPath, "dataSetFolderPath");

            // The folder path is copied once so that the same list is used for the name query and
            // for every per-name lookup that follows.
            var dataSetFolderList = dataSetFolderPath.ToList();
            var collection = new SelectorKeyedCollection<string, UAPublishedDataSetElement>(element => element.Name);
            // Each name returned for the subtree is looked up again in the folder where it was
            // found, searching from the starting folder path downwards; a flat listing finds every
            // name in the starting folder itself.
            foreach (var element in readOnlyPubSubConfiguration.GetPublishedDataSetNames(dataSetFolderList, recursive).Select(name => readOnlyPubSubConfiguration.GetPublishedDataSetElement(recursive ? (IReadOnlyList<string>)readOnlyPubSubConfiguration.SearchPublishedDataSet(dataSetFolderList, name) : dataSetFolderList, name)))
            {
                // Ignore duplicates
                if (!collection.Contains(element.Name))
                {
                    collection.Add(element);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the published data set source element of a specified name.
        /// </summary>
        /// <remarks>
        /// The <see cref="UAPublishedDataSetSourceElement"/> class has the two derived child classes:
        /// <see cref="UAPublishedDataItemsElement"/> and <see cref="UAPublishedEventsElement"/>.
        /// </remarks>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // Unlike the Get... methods, this one is marked CanBeNull, so a missing source can
            // come back as null instead of throwing.
            return readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(null, publishedDataSetName);
        }

        /// <summary>
        /// Gets the published data items element of a specified name, or throws a <see cref="UALogicalException"/>
        /// if such element does not exist.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="dataSetFolderPath">Path to the folder that contains the published data set element.</param>
        /// <param name="publishedDataSetName">Name of the published data set.</param>
        /// <returns>Published data items element.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataItemsElement GetPublishedDataItemsElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // ConvertToNonNull rejects a null source and a source of a different type, for example
            // an events source when a data items source was asked for. The [Throws] attributes
            // declare UALogicalException for this method.
            return readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(dataSetFolderPath, publishedDataSetName).ConvertToNonNull<UAPublishedDataItemsElement>();
        }

        /// <summary>
        /// Gets the published data items element of a specified name, or throws a <see cref="UALogicalException"/>
        /// if such element does not exist.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedDataItemsElement GetPublishedDataItemsElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // Delegates with a null folder path, so the type check and its exception are the same
            // as in the folder-aware overload.
            return GetPublishedDataItemsElement(readOnlyPubSubConfiguration, null, publishedDataSetName);
        }

        /// <summary>
        /// Gets the published events element of a specified name, or throws a <see cref="UALogicalException"/>
        /// if such element does not exist.
        /// </summary>
        /// <param name="readOnlyPubSubConfiguration">OPC-UA PubSub configuration.</param>
        /// <param name="dataSetFolderPath">Path to the folder that contains the published data set element.</param>
        /// <param name="publishedDataSetName">Name of the published data set.</param>
        /// <returns>Published events element.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedEventsElement GetPublishedEventsElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // The same conversion as the data items overload. A data items source or a missing
            // source is not returned as null.
            return readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(dataSetFolderPath, publishedDataSetName).ConvertToNonNull<UAPublishedEventsElement>();
        }

        /// <summary>
        /// Gets the published events element of a specified name, or throws a <see cref="UALogicalException"/>
        /// if such element does not exist.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static UAPublishedEventsElement GetPublishedEventsElement([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // Delegates with a null folder path, so the events type check is done in one place
            // only.
            return GetPublishedEventsElement(readOnlyPubSubConfiguration, null, publishedDataSetName);
        }

        /// <summary>
        /// Searches the whole folder tree, starting at the root, by passing an empty folder path.
        /// It returns null when the name is found nowhere.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static string[] SearchPublishedDataSet([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            return SearchPublishedDataSet(readOnlyPubSubConfiguration, new string[0], publishedDataSetName);
        }

        /// <summary>
        /// Depth-first search for the folder that holds a published data set of the given name. It
        /// starts at dataSetFolderPath and returns the path of the first folder where the name
        /// appears directly. If the name is nowhere in the subtree, it returns null. An empty path
        /// starts the search at the root folder. If the same name exists in several folders, the
        /// shallowest match on the current branch wins, and after that the earlier sibling in
        /// enumeration order.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public static string[] SearchPublishedDataSet([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(readOnlyPubSubConfiguration, "readOnlyPubSubConfiguration");
            Always.RequiresNotNull(dataSetFolderPath, "dataSetFolderPath");
            Always.RequiresNotNull(publishedDataSetName, "publishedDataSetName");

            // ReSharper disable PossibleMultipleEnumeration
            var dataSetFolderArray = dataSetFolderPath.ToArray();

            // Exact hit?
            if (readOnlyPubSubConfiguration.GetPublishedDataSetNames(dataSetFolderArray, false).Contains(publishedDataSetName))
            {
                // Returns a copy rather than dataSetFolderArray itself. That way the caller gets
                // an array no other code holds, and a caller changing it cannot affect anything
                // else. An empty result means the data set sits directly in the starting folder,
                // which is different from null, meaning not found.
                return dataSetFolderArray.ToArray();
            }

            // Only reached when the current folder has no direct hit. The subfolders are then
            // searched one after another, and the loop stops at the first non-null path.
            foreach (var dataSetFolderEntry in readOnlyPubSubConfiguration.GetDataSetFolderNames(dataSetFolderArray))
            {
                // AppendOne builds the child path without changing dataSetFolderArray. The same
                // array is therefore still correct for the next sibling in the loop. For example,
                // from ["A"], the subfolder "B" gives ["A","B"], and the next sibling "C" still
                // sees ["A"] and gets ["A","C"].
                var path = SearchPublishedDataSet(readOnlyPubSubConfiguration, dataSetFolderArray.AppendOne(dataSetFolderEntry).ToList(),
                    publishedDataSetName);
                if (path != null)
                {
                    return path;
                }
            }

            // Reached when neither this folder nor any folder under it holds the name. A null
            // result at any level makes the caller move on to the next sibling.
            return null;
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// No argument checks are made here. A null path throws NullReferenceException from ToArray
        /// instead of ArgumentNullException.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        internal static string[] GetAllPublishedDataSetNames([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] IReadOnlyList<string> dataSetFolderPath)
        {
            // ReSharper disable PossibleMultipleEnumeration
            var dataSetFolderArray = dataSetFolderPath.ToArray();
            // Flattens the whole subtree into one array in depth-first order. The names directly
            // in the given folder come first, then each subfolder's names in the order
            // GetDataSetFolderNames returns them. The folder path array is never changed. Each
            // level appends one name into a fresh list, so sibling branches never see each other's
            // path segments. Names that appear in more than one folder are kept as duplicates,
            // with no folder information attached.
            return readOnlyPubSubConfiguration.GetPublishedDataSetNames(dataSetFolderArray, false)
                .Concat(readOnlyPubSubConfiguration.GetDataSetFolderNames(dataSetFolderArray)
                .SelectMany(name => readOnlyPubSubConfiguration.GetAllPublishedDataSetNames(dataSetFolderArray.AppendOne(name).ToList()))).ToArray();
            // ReSharper restore PossibleMultipleEnumeration
        }
    }
}
