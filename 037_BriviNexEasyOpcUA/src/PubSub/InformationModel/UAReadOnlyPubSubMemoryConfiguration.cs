using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.InformationResources;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Utilities;
using System.ComponentModel;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ThrowsAttribute = BriviNex.BaseLib.Annotations.ThrowsAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
	/// <summary>
	/// OPC-UA read-only Pub/Sub memory configuration.
	/// </summary>
	/// <remarks>
	/// This class can be used to execute read-only operations on the OPC-UA PubSub configuration
	/// contained in the memory.
	/// </remarks>
	[DisplayName("OPC UA Read-Only PubSub Memory Configuration")]
	// ReSharper disable once InconsistentNaming
	internal class UAReadOnlyPubSubMemoryConfiguration : IUAReadOnlyPubSubConfiguration
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public UAReadOnlyPubSubMemoryConfiguration()
			: this(new UAPubSubConfigurationData())
		{
		}

		/// <summary>
		/// Flat index from each published data set name to the folder path that holds it, filled
		/// once by RefreshFrom in the constructor. Being keyed by the unqualified name, it lets
		/// recursive name queries avoid walking the folder tree.
		/// </summary>
		[NotNull]
		protected Dictionary<string, string[]> PublishedDataSetFolderPathDictionary { get; } =
			new Dictionary<string, string[]>();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="configurationData">Configuration data for the OPC-UA Pub/Sub memory configuration.</param>
		public UAReadOnlyPubSubMemoryConfiguration([NotNull] UAPubSubConfigurationData configurationData)
		{
			this.ConfigurationData = configurationData;
			// Indexing starts at the root folder with an empty path, and it must run after
			// ConfigurationData is assigned, because it reads ConfigurationData.PublishedDataSets.
			RefreshFrom(Enumerable.Empty<string>(), this.ConfigurationData.PublishedDataSets);
		}

		[NotNull]
		internal static ValueResult<UAPubSubMemoryConfiguration> ReadFromUABinaryStream(
			[NotNull] Stream stream)
		{
			// The file is read with the engine's shared instance, and a read failure is passed on
			// as a failed result rather than thrown.
			var readResult = UABinaryFile<UAPubSubConfigurationData>.ReadFromStream(EasyUAPubSubEngine.Instance, stream);
			if (!readResult.Succeeded)
			{
				return ValueResult.FromFailed<UAPubSubMemoryConfiguration>(readResult);
			}

			var configurationData = readResult.Value.Body;
			// A file that reads successfully but carries no body is still treated as a failure,
			// with code -1.
			if (configurationData == null)
			{
				return ValueResult.Failure<UAPubSubMemoryConfiguration>(
					new CustomException(
						"The OPC-UA PubSub memory configuration data is null."),
						-1);
			}

			// The loaded data becomes a full memory configuration, so the result can be used
			// beyond read-only queries.
			var uaPubSubMemoryConfiguration = new UAPubSubMemoryConfiguration(configurationData);
			return ValueResult.Success(uaPubSubMemoryConfiguration);
		}

		/// <summary>
		/// The common stream handler is listed before the OPC UA file handler in the compositor.
		/// </summary>
		[NotNull]
		private static IInformationResourceHandler<Stream> CreateStreamResourceHandler() =>
			new InformationResourceHandlerCompositor<Stream>
			{
				CommonStreamResourceHandler.Instance,
				new UAFileStreamResourceHandler(),
			};

		[NotNull]
		protected UAPubSubConfigurationData ConfigurationData { get; }

		/// <summary>
		/// Finds a Pub/Sub data set writer element specified by its name.
		/// </summary>
		/// <param name="pubSubConnectionName">Name of the Pub/Sub connection.</param>
		/// <param name="writerGroupName">Name of the writer group.</param>
		/// <param name="dataSetWriterName">Name of the Pub/Sub data set writer.</param>
		/// <returns>Pub/Sub data set writer element.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified connection or writer group.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName, string writerGroupName,
			string dataSetWriterName)
		{
			// All three names are checked before any lookup happens. A missing connection or
			// writer group then throws, while a missing data set writer is returned from Find.
			Check.PassThroughNonNull(pubSubConnectionName, nameof(pubSubConnectionName));
			Check.PassThroughNonNull(writerGroupName, nameof(writerGroupName));
			Check.PassThroughNonNull(dataSetWriterName, nameof(dataSetWriterName));
			return GetWriterGroupData(pubSubConnectionName, writerGroupName).DataSetWriters.Find(dataSetWriterName);
		}

		/// <summary>
		/// Finds a Pub/Sub published data set element specified in a full path.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set; <c>null</c>
		/// means search the whole configuration.</param>
		/// <param name="publishedDataSetName">Data set name, unqualified.</param>
		/// <returns>Data set element.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified data set folder.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public UAPublishedDataSetElement FindPublishedDataSetElement(IReadOnlyList<string> dataSetFolderPath,
			string publishedDataSetName) =>
			FindPublishedDataSetData(dataSetFolderPath, publishedDataSetName);

		/// <summary>
		/// Finds a Pub/Sub connection element by its name.
		/// </summary>
		/// <param name="pubSubConnectionName">Name of the Pub/Sub connection.</param>
		/// <returns>Pub/Sub connection element; <c>null</c> if no connection with such name found.</returns>
		public UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName) =>
			ConfigurationData.Connections.Find(pubSubConnectionName);

		/// <summary>
		/// Finds a Pub/Sub writer group element specified by its name.
		/// </summary>
		/// <param name="pubSubConnectionName">Name of the Pub/Sub connection.</param>
		/// <param name="writerGroupName">Name of the writer group.</param>
		/// <returns>Pub/Sub writer group element.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified connection.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
		{
			Check.PassThroughNonNull(pubSubConnectionName, nameof(pubSubConnectionName));
			Check.PassThroughNonNull(writerGroupName, nameof(writerGroupName));
			// The connection must exist, otherwise an exception is thrown. The writer group itself
			// is returned from Find.
			return GetPubSubConnectionData(pubSubConnectionName).WriterGroups.Find(writerGroupName);
		}

		/// <summary>
		/// Gets values of multiple extension fields.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="publishedDataSetName">Name of the published data set, unqualified.</param>
		/// <param name="extensionFieldQualifiedNameList">Extension field qualified names.</param>
		/// <returns>Extension field values.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when:
		/// <list type="bullet">
		/// <item><description>the configuration does not hold a data set with such name in the specified location</description></item>
		/// </list>
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public ValueResult[] GetMultipleExtensionFieldValues(
			IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName,
			IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
		{
			var choiceCount = extensionFieldQualifiedNameList.Count;
			ValueResult[] valueResultArray = new ValueResult[choiceCount];
			// An empty name list returns an empty array straight away, without looking up the data
			// set. In that case a missing data set or folder raises no exception.
			if (choiceCount == 0)
			{
				return valueResultArray;
			}

			var publishedDataSetData = GetPublishedDataSetData(dataSetFolderPath, publishedDataSetName);

			for (var index = 0; index < choiceCount; index++)
			{
				UAQualifiedName qualifiedName = extensionFieldQualifiedNameList[index];

				ValueResult valueResult;
				// A missing extension field gives a failed entry in its slot rather than an
				// exception. The result array keeps the order of the requested names, one entry
				// per name.
				if (publishedDataSetData.ExtensionFieldValueDictionary.TryGetValue(qualifiedName, out object value))
					valueResult = ValueResult.Success(value);
				else
					valueResult = ValueResult.Failure(new CustomException(
						$"The OPC-UA PubSub memory configuration could not find extension field \"{qualifiedName}\" in published data set '{publishedDataSetName}'."),
						-1);

				valueResultArray[index] = valueResult;
			}

			return valueResultArray;
		}

		/// <summary>
		/// Gets names of Pub/Sub connections.
		/// </summary>
		/// <returns>Collection of names of Pub/Sub connections.</returns>
		public StringCollection GetPubSubConnectionNames()
		{
			return new StringCollection(ConfigurationData.Connections.Select(data => data.Name));
		}

		/// <summary>
		/// Gets names of data set folders.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the sub-folders.</param>
		/// <returns>Collection of data set folder names.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified data set folder.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public StringCollection GetDataSetFolderNames(IReadOnlyList<string> dataSetFolderPath)
		{
			// Only the immediate subfolders of the given folder are listed, not deeper levels.
			return new StringCollection(GetDataSetFolderData(dataSetFolderPath).Subfolders.Select(data => data.Name));
		}

		/// <summary>
		/// Gets names of Pub/Sub data set writers.
		/// </summary>
		/// <param name="pubSubConnectionName">Name of the Pub/Sub connection.</param>
		/// <param name="writerGroupName">Name of the writer group.</param>
		/// <returns>Collection of Pub/Sub data set names.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified connection or writer group.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public StringCollection GetDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
		{
			return new StringCollection(GetWriterGroupData(pubSubConnectionName, writerGroupName).DataSetWriters.Select(data => data.Name));
		}

		/// <summary>
		/// Gets data set writer locators of Pub/Sub data set writers that use the
		/// published data set specified.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="publishedDataSetName">Published data set name, unqualified.</param>
		/// <returns>Collection of data set locators.</returns>
		/// <exception cref="ArgumentNullException">
		/// Thrown when the argument <paramref name="dataSetFolderPath" />
		/// is null, or it contains a null item.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		public (string pubSubConnectionName, string writerGroupName, string dataSetWriterName)[] GetDataSetWriterLocators
			(IReadOnlyList<string> dataSetFolderPath,
			string publishedDataSetName)
		{
			// Every data set writer in the configuration is checked, and a writer is kept when the
			// name of the published data set it uses equals the requested name.
			return this.GetAllDataSetWriterLocator()
				.Where(tuple => this.GetDataSetWriterElement(tuple.pubSubConnectionName, tuple.writerGroupName,
						tuple.dataSetWriterName).PublishedDataSetName == publishedDataSetName)
				.ToArray();
		}

		/// <summary>
		/// Gets the Pub/Sub configuration element.
		/// </summary>
		/// <returns>The Pub/Sub configuration element.</returns>
		public UAPubSubConfigurationElement GetPubSubConfigurationElement()
		{
			// The underlying configuration data is returned directly as the configuration element.
			return this.ConfigurationData;
		}

		/// <summary>
		/// Gets published data set extension field qualified names.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="publishedDataSetName">Name of the published data set, unqualified.</param>
		/// <returns>Collection of published data set extension field qualified names.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when:
		/// <list type="bullet">
		/// <item><description>the configuration does not hold data set with such name in the specified location</description></item>
		/// </list>
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public UAQualifiedNameSet GetExtensionFieldQualifiedNames(
			IReadOnlyList<string> dataSetFolderPath,
			string publishedDataSetName)
		{
			var publishedDataSetData = GetPublishedDataSetData(dataSetFolderPath, publishedDataSetName);

			// ReSharper disable once ArgumentsStyleOther
			return new UAQualifiedNameSet(publishedDataSetData.ExtensionFieldValueDictionary.Keys);
		}

		/// <summary>
		/// Gets names of published data sets.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="recursive">True if the search should include data set subfolders; false otherwise.</param>
		/// <returns>Collection of published data set names.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified data set folder.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public StringCollection GetPublishedDataSetNames(
			IReadOnlyList<string> dataSetFolderPath, bool recursive)
		{
			if (recursive)
			{
				// More efficient than going through the configuration hierarchy,
				// because the dictionary holds all these items in a flat manner.
				// The _values_ are held in ConfigurationData.PublishedDataSets in a hierarchical manner. 

				var dataSetFolderList = dataSetFolderPath.ToList();
				// Keeps every data set whose folder path starts with the requested path. For
				// example, a request for ["A"] matches data sets stored at ["A"] and at ["A",
				// "B"], and an empty path matches every data set in the configuration.
				return new StringCollection(this.PublishedDataSetFolderPathDictionary
					.Where(pair => pair.Value.Take(dataSetFolderList.Count).SequenceEqual(dataSetFolderList))
					.Select(pair => pair.Key));
			}

			// Not recursive
			return new StringCollection(GetDataSetFolderData(dataSetFolderPath).PublishedDataSets.Select(data => data.Name));
		}

		/// <summary>
		/// Gets a Pub/Sub published data set source element.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="publishedDataSetName">Published data set name, unqualified.</param>
		/// <returns>Published data set source element.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when:
		/// <list type="bullet">
		/// <item><description>the configuration does not hold a data set with such name in the specified location</description></item>
		/// </list>
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(
			IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
			{
			return GetPublishedDataSetData(dataSetFolderPath, publishedDataSetName).DataSetSourceElement;
			}

		/// <summary>
		/// Gets names of Pub/Sub writer groups.
		/// </summary>
		/// <param name="pubSubConnectionName">Name of the Pub/Sub connection.</param>
		/// <returns>Collection of Pub/Sub writer group names.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified connection.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public StringCollection GetWriterGroupNames(string pubSubConnectionName)
		{
			return new StringCollection(GetPubSubConnectionData(pubSubConnectionName).WriterGroups.Select(data => data.Name));
		}

		/// <summary>
		/// Determines whether a data set folder exists.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the sub-folders.</param>
		/// <param name="dataSetFolderName">Data set folder name.</param>
		/// <returns><c>True</c> if the PubSub data set folder exists; <c>False</c> otherwise.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when the configuration does not hold the specified data set folder path.
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public bool HasDataSetFolder(IReadOnlyList<string> dataSetFolderPath,
			string dataSetFolderName)
		{
			// The search covers the immediate subfolders of the resolved folder only.
			return GetDataSetFolderData(dataSetFolderPath).Subfolders.Contains(dataSetFolderName);
		}

		/// <summary>
		/// Determines whether a data set extension field exists.
		/// </summary>
		/// <param name="dataSetFolderPath">Path specifying the data set folder in which to search for the data set.</param>
		/// <param name="publishedDataSetName">Published data set name, unqualified.</param>
		/// <param name="extensionFieldQualifiedName">Fully qualified name of the extension field.</param>
		/// <returns>True if the extension field exists; false otherwise.</returns>
		/// <exception cref="UALogicalException">
		/// Thrown when:
		/// <list type="bullet">
		/// <item><description>the configuration does not hold a data set with such name in the specified location</description></item>
		/// </list>
		/// </exception>
		[Throws(typeof(UALogicalException))]
		public bool HasExtensionField(IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName,
			UAQualifiedName extensionFieldQualifiedName)
			{
			return GetPublishedDataSetData(dataSetFolderPath, publishedDataSetName).ExtensionFieldValueDictionary
				.ContainsKey(extensionFieldQualifiedName);
			}

		[NotNull]
		[Throws(typeof(UALogicalException))]
		protected UADataSetFolderData GetDataSetFolderData([NotNull] IReadOnlyList<string> dataSetFolderPath)
		{
			// The walk starts at the root folder, so an empty path returns the root itself.
			var dataSetFolderData = ConfigurationData.PublishedDataSets;
			for (var index = 0; index < dataSetFolderPath.Count; index++)
			{
				var dataSetFolderName = dataSetFolderPath[index];
				// TryGetValue overwrites dataSetFolderData with the next level down, and after
				// this loop it holds the folder the full path names.
				if (!dataSetFolderData.Subfolders.TryGetValue(dataSetFolderName, out dataSetFolderData))
				{
					// The message names the folder reached so far. For example, for the path ["A",
					// "B", "C"] with "B" missing, it reports "B" as not found in the folder built
					// from ["A"].
					var dataSetPathString =
						UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath.Take(index));
					throw UALogicalException.Create(-1,
						new CustomException(
							$"The OPC-UA PubSub memory configuration could not find PubSub data set folder '{dataSetFolderName}' in folder \"{dataSetPathString}\"."));
				}
			}
			return dataSetFolderData;
		}

		[NotNull]
		[Throws(typeof(UALogicalException))]
		protected UAPubSubConnectionData GetPubSubConnectionData([NotNull] string pubSubConnectionName)
		{
			UAPubSubConnectionData pubSubConnectionData;
			// An unknown connection name is reported as a UALogicalException, so callers never
			// receive null from this method.
			if (!ConfigurationData.Connections.TryGetValue(pubSubConnectionName, out pubSubConnectionData))
			{
				throw UALogicalException.Create(-1, new CustomException(
					$"The OPC-UA PubSub memory configuration could not find PubSub connection '{pubSubConnectionName}'."));
			}
			return pubSubConnectionData;
		}

		[NotNull]
		[Throws(typeof(UALogicalException))]
		protected UAWriterGroupData GetWriterGroupData([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
		{
			UAWriterGroupData writerGroupData;
			// The connection is resolved first, so an unknown connection is reported before the
			// writer group is looked up.
			if (!this.GetPubSubConnectionData(pubSubConnectionName).WriterGroups.TryGetValue(
				writerGroupName, out writerGroupData))
			{
				throw UALogicalException.Create(-1, new CustomException(
					$"The OPC-UA PubSub memory configuration could not find writer group '{writerGroupName}' in PubSub connection '{pubSubConnectionName}'."));
			}
			return writerGroupData;
		}

		[Throws(typeof(UALogicalException))]
		private UAPublishedDataSetData FindPublishedDataSetData([CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
		{
			// A null path means the data set's folder is unknown, so it is located through
			// SearchPublishedDataSet across the whole configuration.
			if (dataSetFolderPath == null)
			{
				dataSetFolderPath = this.SearchPublishedDataSet(publishedDataSetName);
			}

			// If the search also finds no folder, the result is null rather than an exception.
			// Callers that need a value go through GetPublishedDataSetData, which throws instead.
			if (dataSetFolderPath == null)
			{
				return null;
			}

			return GetDataSetFolderData(dataSetFolderPath).PublishedDataSets.Find(publishedDataSetName);
		}

		[NotNull]
		[Throws(typeof(UALogicalException))]
		private UAPublishedDataSetData GetPublishedDataSetData([CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
		{
			// This turns the null result of the find method into a UALogicalException for the
			// callers that require an existing data set.
			var publishedDataSetData = FindPublishedDataSetData(dataSetFolderPath, publishedDataSetName);
			if (publishedDataSetData == null)
			{
				// When no folder path was supplied, the error message shows an empty folder
				// string.
				var dataSetPathString =
					dataSetFolderPath == null
						? string.Empty
						: UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath);
				throw UALogicalException.Create(-1,
					new CustomException(
						$"The OPC-UA PubSub memory configuration could not find PubSub published data set '{publishedDataSetName}' in folder \"{dataSetPathString}\"."));
			}
			return publishedDataSetData;
		}

		private void RefreshFrom([NotNull] IEnumerable<string> dataSetFolderPath, [NotNull] UADataSetFolderData dataSetFolderData)
		{
			// The path is materialized once per folder, so it is enumerated only once for both the
			// data set loop and the subfolder loop.
			var folderPath = dataSetFolderPath.ToArray();

			foreach (var publishedDataSetData in dataSetFolderData.PublishedDataSets)
			{
				this.PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetData.Name, folderPath);
			}

			foreach (var subfolder in dataSetFolderData.Subfolders)
			{
				// The child path is this folder's path with the subfolder name added. For example,
				// ["A"] becomes ["A", "B"], so data sets in nested folders are recorded under
				// their full path.
				RefreshFrom(folderPath.AppendOne(subfolder.Name), subfolder);
			}
		}

		/// <summary>
		/// This is the shared loader that pairs the binary stream reader with the composed stream
		/// resource handlers.
		/// </summary>
		[NotNull]
		public static StreamLoader<UAPubSubMemoryConfiguration> UABinaryLoader { get; } =
			new StreamLoader<UAPubSubMemoryConfiguration>(ReadFromUABinaryStream, CreateStreamResourceHandler());
	}
}
