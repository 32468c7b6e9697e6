// The browseables of a PubSub configuration, which UAPubSubBrowsePointService chains: connections, writer groups, dataset
// writers, dataset folders, published datasets and (as the points) the fields of the dataset metadata. The configuration of
// a parent comes from its IUAPubSubConfigurationBrowseNode (an endpoint node offers one as a service, a resource node is one).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A browseable that produces one kind of PubSub browse node (as branches, or as leaves) under given parent nodes.
/// </summary>
[ComVisible(false)]
public abstract class UAPubSubNodeBrowseable : IBrowseable
{
	protected UAPubSubNodeBrowseable(bool producesLeaves) => _producesLeaves = producesLeaves;

	/// <summary>Whether the parent can have the nodes this browseable produces.</summary>
	protected abstract bool IsParent([NotNull] object parentNode);

	/// <summary>Whether the node is one this browseable produces.</summary>
	protected abstract bool IsProduced([NotNull] object node);

	/// <summary>Produces the child nodes of the parent.</summary>
	[NotNull, ItemNotNull]
	protected abstract IEnumerable<object> Produce([NotNull] object parentNode);

	/// <summary>The PubSub configuration a (non-PubSub) parent node offers, or <see langword="null"/>.</summary>
	[CanBeNull]
	protected static IUAPubSubConfigurationBrowseNode GetConfigurationBrowseNode([NotNull] object parentNode) =>
		parentNode as IUAPubSubConfigurationBrowseNode
		?? (parentNode as IServiceProvider)?.GetService(typeof(IUAPubSubConfigurationBrowseNode)) as IUAPubSubConfigurationBrowseNode;

	public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		Browse(parentNode, !_producesLeaves, out branches, out exceptions);
	}

	public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		Browse(parentNode, _producesLeaves, out leaves, out exceptions);
	}

	public virtual void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
			"Node of type \"{0}\" cannot be created by this UA PubSub browseable.", type), nameof(type));
	}

	public virtual IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public virtual IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		var isParent = IsParent(parentNode);
		parentHasBranches = isParent && !_producesLeaves;
		parentHasLeaves = isParent && _producesLeaves;
		exceptions = Enumerable.Empty<Exception>();
	}

	public void InvalidateCache(object parentNode)
	{
	}

	public bool IsBranch(object parentNode, object node) => !_producesLeaves && IsProduced(node);

	public bool IsLeaf(object parentNode, object node) => _producesLeaves && IsProduced(node);

	public bool IsMyNode(object parentNode, object node) => IsProduced(node);

	public bool IsSelectable(object parentNode, object node) => true;

	public bool MatchNode(object parentNode, object nodeA, object nodeB) => IsProduced(nodeA) && Equals(nodeA, nodeB);

	public void NodeAdded(object parentNode, object node)
	{
	}

	private void Browse([NotNull] object parentNode, bool produce, out IEnumerable<object> nodes, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		nodes = Enumerable.Empty<object>();
		exceptions = Enumerable.Empty<Exception>();
		if (!produce || !IsParent(parentNode))
			return;
		try
		{
			nodes = Produce(parentNode).ToList();
		}
		catch (BrowseException exception)
		{
			exceptions = new Exception[] { exception };
		}
	}

	private readonly bool _producesLeaves;
}

/// <summary>
/// Offers the PubSub configurations in resources: a node of <see cref="UAPubSubResourceConfigurationBrowseNode"/> is created
/// from its URL (or file path).
/// </summary>
[ComVisible(false)]
public class UAPubSubResourceConfigurationBrowseable : UAPubSubNodeBrowseable
{
	public UAPubSubResourceConfigurationBrowseable() : base(true)
	{
	}

	protected override bool IsParent(object parentNode) => false;

	protected override bool IsProduced(object node) => node is UAPubSubResourceConfigurationBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode) => Enumerable.Empty<object>();

	public override IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) =>
		new[] { typeof(UAPubSubResourceConfigurationBrowseNode) };

	/// <summary>
	/// Creates the node of the configuration in the resource of the given URL (or file path).
	/// </summary>
	public override void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		if (type != typeof(UAPubSubResourceConfigurationBrowseNode))
		{
			base.CreateNode(parentNode, type, name, out node, out exception);
			return;
		}
		node = null;
		exception = null;
		if (name.Length == 0)
			exception = new BrowseException("The URL of the PubSub configuration resource cannot be empty.");
		else
			node = new UAPubSubResourceConfigurationBrowseNode(name);
	}
}

/// <summary>
/// The connections of the PubSub configuration of an endpoint or resource node.
/// </summary>
[ComVisible(false)]
public class UAPubSubConnectionBrowseable : UAPubSubNodeBrowseable
{
	public UAPubSubConnectionBrowseable() : base(false)
	{
	}

	protected override bool IsParent(object parentNode) => GetConfigurationBrowseNode(parentNode) is not null;

	protected override bool IsProduced(object node) => node is UAPubSubConnectionBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		var configurationBrowseNode = GetConfigurationBrowseNode(parentNode)!;
		var configuration = UAPubSubConfigurations.Get(configurationBrowseNode);
		if (configuration is null)
			return Enumerable.Empty<object>();
		var configurationElement = configuration.GetPubSubConfigurationElement();
		return configuration.ListConnectionNames().Cast<string>()
			.Select(name => new UAPubSubConnectionBrowseNode(configuration, configurationElement, configuration.FindConnectionElement(name))
			{
				PubSubConfigurationBrowseNode = configurationBrowseNode
			});
	}
}

/// <summary>
/// The writer groups of a PubSub connection.
/// </summary>
[ComVisible(false)]
public class UAWriterGroupBrowseable : UAPubSubNodeBrowseable
{
	public UAWriterGroupBrowseable() : base(false)
	{
	}

	protected override bool IsParent(object parentNode) => parentNode is UAPubSubConnectionBrowseNode;

	protected override bool IsProduced(object node) => node is UAWriterGroupBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		var connectionBrowseNode = (UAPubSubConnectionBrowseNode)parentNode;
		var configuration = connectionBrowseNode.PubSubConfiguration;
		var connectionName = connectionBrowseNode.PubSubConnectionElement.Name;
		return configuration.ListWriterGroupNames(connectionName).Cast<string>()
			.Select(name => new UAWriterGroupBrowseNode(configuration, connectionName, configuration.FindWriterGroupElement(connectionName, name))
			{
				PubSubConnectionBrowseNode = connectionBrowseNode,
				PubSubConfigurationBrowseNode = connectionBrowseNode.PubSubConfigurationBrowseNode
			});
	}
}

/// <summary>
/// The dataset writers of a writer group.
/// </summary>
[ComVisible(false)]
public class UADataSetWriterBrowseable : UAPubSubNodeBrowseable
{
	public UADataSetWriterBrowseable() : base(false)
	{
	}

	protected override bool IsParent(object parentNode) => parentNode is UAWriterGroupBrowseNode;

	protected override bool IsProduced(object node) => node is UADataSetWriterBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		var writerGroupBrowseNode = (UAWriterGroupBrowseNode)parentNode;
		var configuration = writerGroupBrowseNode.PubSubConfiguration;
		var connectionName = writerGroupBrowseNode.PubSubConnectionName;
		var writerGroupName = writerGroupBrowseNode.WriterGroupElement.Name;
		var dataSetWriterElements = configuration.ListDataSetWriterNames(connectionName, writerGroupName).Cast<string>()
			.Select(name => configuration.FindDataSetWriterElement(connectionName, writerGroupName, name))
			.ToList();
		return dataSetWriterElements
			.Select(element => new UADataSetWriterBrowseNode(configuration, element)
			{
				GroupDataSetWriterElements = dataSetWriterElements,
				WriterGroupBrowseNode = writerGroupBrowseNode,
				PubSubConfigurationBrowseNode = writerGroupBrowseNode.PubSubConfigurationBrowseNode
			});
	}
}

/// <summary>
/// The dataset folders: the root folder of the configuration of an endpoint or resource node, and the folders in a folder.
/// </summary>
[ComVisible(false)]
public class UADataSetFolderBrowseable : UAPubSubNodeBrowseable
{
	public UADataSetFolderBrowseable() : base(false)
	{
	}

	protected override bool IsParent(object parentNode) =>
		parentNode is UADataSetFolderBrowseNode || GetConfigurationBrowseNode(parentNode) is not null;

	protected override bool IsProduced(object node) => node is UADataSetFolderBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		if (parentNode is UADataSetFolderBrowseNode folderBrowseNode)
		{
			var folderConfiguration = folderBrowseNode.PubSubConfiguration;
			var folderPath = folderBrowseNode.FolderPath;
			return folderConfiguration.ListDataSetFolderNames(folderPath).Cast<string>()
				.Select(name => new UADataSetFolderBrowseNode(folderConfiguration, folderPath, name)
				{
					PubSubConfigurationBrowseNode = folderBrowseNode.PubSubConfigurationBrowseNode
				});
		}

		var configurationBrowseNode = GetConfigurationBrowseNode(parentNode)!;
		var configuration = UAPubSubConfigurations.Get(configurationBrowseNode);
		return configuration is null
			? Enumerable.Empty<object>()
			: new object[] { new UADataSetFolderBrowseNode(configuration) { PubSubConfigurationBrowseNode = configurationBrowseNode } };
	}
}

/// <summary>
/// The published datasets in a dataset folder.
/// </summary>
[ComVisible(false)]
public class UAPublishedDataSetBrowseable : UAPubSubNodeBrowseable
{
	public UAPublishedDataSetBrowseable() : base(false)
	{
	}

	protected override bool IsParent(object parentNode) => parentNode is UADataSetFolderBrowseNode;

	protected override bool IsProduced(object node) => node is UAPublishedDataSetBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		var folderBrowseNode = (UADataSetFolderBrowseNode)parentNode;
		var configuration = folderBrowseNode.PubSubConfiguration;
		var folderPath = folderBrowseNode.FolderPath;
		return configuration.ListPublishedDataSetNames(folderPath, false).Cast<string>()
			.Select(name => new UAPublishedDataSetBrowseNode(configuration, folderPath, configuration.FindPublishedDataSetElement(name, folderPath))
			{
				PubSubConfigurationBrowseNode = folderBrowseNode.PubSubConfigurationBrowseNode
			});
	}
}

/// <summary>
/// The fields of the dataset metadata of a dataset writer or published dataset: the points.
/// </summary>
[ComVisible(false)]
public class UAFieldMetaDataBrowseable : UAPubSubNodeBrowseable
{
	public UAFieldMetaDataBrowseable() : base(true)
	{
	}

	protected override bool IsParent(object parentNode) => parentNode is IUADataSetMetaDataBrowseNode;

	protected override bool IsProduced(object node) => node is UAFieldMetaDataBrowseNode;

	protected override IEnumerable<object> Produce(object parentNode)
	{
		var metaDataBrowseNode = (IUADataSetMetaDataBrowseNode)parentNode;
		var metaDataResult = metaDataBrowseNode.GetDataSetMetaData();
		if (!metaDataResult.Succeeded)
			throw new BrowseException("Problem obtaining the OPC-UA PubSub dataset metadata.", metaDataResult.Exception);
		var dataSetMetaData = metaDataResult.Value;
		if (dataSetMetaData is null)
			return Enumerable.Empty<object>();

		var dataSetWriterBrowseNode = metaDataBrowseNode.DataSetWriterBrowseNode;
		var writerGroupBrowseNode = dataSetWriterBrowseNode?.WriterGroupBrowseNode;
		var connectionBrowseNode = writerGroupBrowseNode?.PubSubConnectionBrowseNode;
		var publishedDataSetBrowseNode = metaDataBrowseNode.PublishedDataSetBrowseNode;
		var publishedDataSetSourceResult = publishedDataSetBrowseNode?.GetPublishedDataSetSourceElement();
		return dataSetMetaData.Fields
			.Select((fieldMetaData, index) => new UAFieldMetaDataBrowseNode(fieldMetaData, index)
			{
				DataSetMetaData = dataSetMetaData,
				DataSetWriterElement = dataSetWriterBrowseNode?.DataSetWriterElement,
				DataSetWriterDescriptor = dataSetWriterBrowseNode?.DataSetWriterDescriptor,
				GroupDataSetWriterElements = dataSetWriterBrowseNode?.GroupDataSetWriterElements,
				PublishedDataSetElement = publishedDataSetBrowseNode?.PublishedDataSetElement,
				PublishedDataSetSourceElement = publishedDataSetSourceResult is { Succeeded: true } ? publishedDataSetSourceResult.Value : null,
				PubSubConfigurationElement = connectionBrowseNode?.PubSubConfigurationElement,
				PubSubConnectionDescriptor = connectionBrowseNode?.PubSubConnectionDescriptor,
				PubSubConnectionElement = connectionBrowseNode?.PubSubConnectionElement,
				PubSubResolverDescriptor = metaDataBrowseNode.PubSubConfigurationBrowseNode?.PubSubResolverDescriptor,
				WriterGroupElement = writerGroupBrowseNode?.WriterGroupElement,
				WriterGroupDescriptor = writerGroupBrowseNode?.WriterGroupDescriptor
			});
	}
}

/// <summary>
/// Obtains the PubSub configuration of a configuration browse node for browsing.
/// </summary>
internal static class UAPubSubConfigurations
{
	/// <summary>
	/// The configuration, or <see langword="null"/> when the node offers none (e.g. an endpoint not treated as a PubSub one).
	/// </summary>
	/// <exception cref="BrowseException">The configuration could not be obtained.</exception>
	[CanBeNull]
	public static IUAReadOnlyPubSubConfiguration Get([NotNull] IUAPubSubConfigurationBrowseNode configurationBrowseNode)
	{
		var result = configurationBrowseNode.GetPubSubConfiguration();
		if (result is null)
			return null;
		if (!result.Succeeded)
			throw new BrowseException("Problem obtaining the OPC-UA PubSub configuration.", result.Exception);
		return result.Value;
	}
}
