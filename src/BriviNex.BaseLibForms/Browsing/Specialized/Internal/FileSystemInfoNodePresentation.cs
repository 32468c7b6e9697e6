using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Shell;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;

/// <summary>
/// A node presentation that presents the <see cref="System.IO.FileSystemInfo"/> class and derived classes,
/// in particular the <see cref="System.IO.DirectoryInfo"/> and <see cref="System.IO.FileInfo"/> classes.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FileSystemInfoNodePresentation : INodePresentation
{
    /// <summary>
    /// This is the first-level cache, from a node's full path to its icon GUID. Entries are never
    /// removed, so a path keeps the GUID it first got for the life of this instance, even if its
    /// icon changes on disk.
    /// </summary>
    [NotNull]
    private readonly Dictionary<string, Guid> _fullNameIconGuidDictionary = [];

    /// <summary>
    /// This is the second-level cache, mapping icon content to GUID both ways. The forward
    /// direction deduplicates equal icons, and Inverse resolves a GUID back to its icon in
    /// GetBrowseStateIcons.
    /// </summary>
    [NotNull]
    private readonly BiDictionary<IconRecord, Guid> _iconRecordIconGuidBiDictionary = [];

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IFacetProvider<IContent> _contentFacetProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PresentationScheme _presentationScheme;

    /// <summary>
    /// This guards both dictionaries. Every read or write of them happens inside a lock on this
    /// object.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Creates new instance of the <see cref="FileSystemInfoNodePresentation"/> class.
    /// </summary>
    /// <param name="textToRtfTransformer">
    /// Function that transforms plain-text string to a Rich Text Format string.
    /// </param>
    public FileSystemInfoNodePresentation([CanBeNull] Func<string, string> textToRtfTransformer)
    {
        // Both facet provider and scheme are assigned through their validating setters. From here
        // on they are never null, which ObjectInvariant relies on. The transformer itself may be
        // null.
        ContentFacetProvider = new FileSystemInfoFacetProvider(textToRtfTransformer);
        PresentationScheme = new PresentationScheme();
        // Extensions are shown by default, so names appear exactly as FileSystemInfo.Name.
        ShowExtensions = true;
    }

    /// <summary>
    /// A facet provider that provides facet for tooltips.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public IFacetProvider<IContent> ContentFacetProvider
    {
        get => _contentFacetProvider;
        set => _contentFacetProvider = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Specifies how to present the facets in the tooltips.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get => _presentationScheme;
        set => _presentationScheme = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Determines whether file extensions will be shown or hidden.
    /// </summary>
    public bool ShowExtensions { get; set; }

    /// <summary>
    /// Creates a new node in the browse tree.
    /// </summary>
    /// <param name="parentNode">
    /// The node to use as parent when creating a new node in the browse tree.
    /// </param>
    /// <param name="type">
    /// The type of node to create.
    /// Any type this node presentation provides, or the presentation of
    /// one of the node's parents declares as their children node type.
    /// </param>
    /// <param name="creationInfo">
    /// Additional information, specific to implementation or type.
    /// Typically, such information exists only when the summoner of this method knows what it is dealing with.
    /// </param>
    /// <param name="browsePresentationHost">
    /// The browse presentation host of the call.
    /// </param>
    /// <param name="nodeCreated">
    /// When this method returns, holds the node created, if the node could be created,
    /// or a <b>null</b> reference, if the node could not be created. This parameter is passed uninitialized.
    /// </param>
    /// <param name="shouldAutoExpand">
    /// When this method returns true, then this value indicates whether the created node should be expanded immediately.
    /// </param>
    /// <returns>
    /// <b>true</b> if a new node was created; otherwise, <b>false</b>.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global, RedundantAssignment
#pragma warning restore CS1591
    public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
        out object nodeCreated, out bool shouldAutoExpand)
    {
        // Arguments are validated even though no node is created, so callers see the same contract
        // failures as for presentations that do create nodes.
        Always.RequiresNotNull(parentNode, nameof(parentNode));
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

        // Creation is not offered. The out values are always null and false, and the return value
        // is false.
        nodeCreated = null;
        shouldAutoExpand = false;
        return false;
    }

    /// <summary>
    /// Edits a node in the browse tree.
    /// </summary>
    /// <param name="oldNodePath">
    /// A node path containing a node to edit and all its ancestral nodes.
    /// </param>
    /// <param name="browsePresentationHost">
    /// The browse presentation host of the call.
    /// </param>
    /// <param name="newNode">
    /// If this method returns normally, contains a non-null reference to the node edited,
    /// to be used as node replacement in the browse tree.
    /// <para>
    /// If this method returns a non-normal status, contains a <b>null</b> reference in this argument, unless
    /// the exception to be passed up did not come from the browse tree framework itself but from external code,
    /// in which case it is possible (but not required) to put in this argument another node that is intended to be used
    /// as a substitute of the intended failed action (a ‘fail-over’). If such node does not make a sense in the context of
    /// this node’s presentation in the browse tree, it should be <b>null</b>.
    /// </para>
    /// </param>
    /// <returns>
    /// <b>true</b> if editing was started; otherwise, <b>false</b>.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global, RedundantAssignment
#pragma warning restore CS1591
    public bool EditNode(System.Collections.Generic.IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
        out object newNode)
    {
        Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
        // A sequence that is not a list is copied to a list so that every element can be checked
        // for null.
        Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o is not null), nameof(oldNodePath));
        Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

        newNode = null;
        return false;
    }

    /// <summary>
    /// Provides node’s browse icons for specified icon GUID.
    /// </summary>
    /// <param name="iconGuid">
    /// The icon GUID obtained previously from the node presentation–
    /// either through <see cref="GetNodeIconGuids"/>
    /// or <see cref="GetTypeIconGuids"/> method–
    /// corresponding to requested collection of icons.
    /// </param>
    public System.Collections.Generic.IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        lock (_serialize)
        {
            // Only GUIDs issued by GetNodeIconGuid are known here. Any other GUID, including one
            // from another instance, throws.
            if (!_iconRecordIconGuidBiDictionary.Inverse.TryGetValue(iconGuid, out var iconRecord))
                throw new ArgumentException($"Invalid icon GUID passed to {typeof(FileSystemInfoNodePresentation)}.{nameof(GetBrowseStateIcons)}.")
                    .SetErrorId("BriviNex.{D76DECFB}");

            // The record is read under the same lock that guards the dictionaries.
            var icon = iconRecord.Icon;
            // Exactly one state icon is always returned. A null shell icon maps to an empty
            // BrowseStateIcon rather than to no element.
            return EnumerableUtilities.One(icon is null ? new BrowseStateIcon() : new BrowseStateIcon(icon));
        }
    }

    /// <summary>
    /// Provides column parameters (a column name, column sorting)
    /// for a specified column GUID.
    /// </summary>
    /// <param name="columnGuid">
    /// The column GUID obtained previously from the node presentation–
    /// either through <see cref="GetColumnsForParent"/> method.
    /// </param>
    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        // There are no columns, so every GUID gets null.
        return null;
    }

    /// <summary>
    /// Gets the columns for the specified parent node.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node to get columns for.
    /// </param>
    public System.Collections.Generic.IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));

        // No columns are offered for any parent, so GetContent and GetColumnParameters never
        // receive a GUID issued by this class.
        return [];
    }

    /// <summary>
    /// Provides content to be presented for the visible columns of the node.
    /// (Similar to facets, which are provided by <see cref="ContentFacetProvider"/>)
    /// </summary>
    /// <param name="node">
    /// The node that is required to provide the content for columns.
    /// </param>
    /// <param name="columnGuid">The column GUID for which it is requested,
    /// corresponding to the column GUID previously obtained from the node presentation– either
    /// through <see cref="GetColumnsForParent"/> or <see cref="GetTypeColumns"/> method.
    /// </param>
    public string GetContent(object node, Guid columnGuid)
    {
        Always.RequiresNotNull(node, nameof(node));

        return null;
    }

    /// <summary>
    /// Gets the context menu items.
    /// </summary>
    /// <param name="nodePath">
    /// A node path containing zero or more nodes and their ancestral nodes.
    /// Any of the nodes can be a <b>null</b> reference.
    /// </param>
    /// <param name="isManual">
    /// A flag specifying whether the context menu items should reflect access from a “manual user”
    /// (who asked for a context menu to appear).
    /// </param>
    /// <param name="view">The node view in which the node is presented.</param>
    /// <param name="browsePresentationHost">
    /// The browse presentation host of the call.
    /// </param>
    public System.Collections.Generic.IEnumerable<ToolStripItem> GetContextMenuItems(
        System.Collections.Generic.IEnumerable<object> nodePath, bool isManual,
        BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
    {
        Always.RequiresAllNotNull(nodePath, nameof(nodePath));
        Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

        return [];
    }
    
    /// <summary>
    /// Gets the name hint for creating a new node in the browse tree.
    /// </summary>
    /// <param name="parentNode">
    /// The node that serves as a parent for a new node, to be created.
    /// </param>
    /// <param name="type">
    /// The type of node to be created.
    /// </param>
    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));
        Always.RequiresNotNull(type, nameof(type));

        return null;
    }

    /// <summary>
    /// Provides an <see cref="IDataObject"/> for data transfer (drag and drop, and clipboard cut/copy-paste) and for <see cref="BrowseNodesForm.FormSelectedNodePath"/>{T}.
    /// <para>
    /// ᴾᴿᴱᴿᴱᵁᴵˢᴵᵀᴱ:
    /// When the <paramref name="nodePaths"/> argument is <c>null</c>, the method can return true or false, but its return value will be ignored.
    /// Otherwise, it indicates whether the method has provided an appropriate non-null
    /// data object through the <paramref name="dataObject"/> argument.
    /// </para>
    /// <para>
    /// ᴾᴿᴱᴿᴱᵁᴵˢᴵᵀᴱ:
    /// If the <paramref name="nodePaths"/> argument holds zero node paths,
    /// indicating request for a data object of zero nodes,
    /// the method is allowed to provide a non-null data object;
    /// in this case, the caller will use the data object.
    /// </para>
    /// </summary>
    /// <param name="nodePaths">
    /// List of node paths. Each node path is a list of nodes and their ancestral nodes.
    /// Any of the nodes can be a <b>null</b> reference.
    /// <para>
    /// When this argument is null, the method is only requested whether a data object might be available.
    /// </para>
    /// </param>
    /// <param name="view">The node view in which the nodes are presented.</param>
    /// <param name="dataObject">
    /// If this method returns true, then this value contains a non-null data object;
    /// otherwise, this value contains <b>null</b>.
    /// </param>
    /// <returns>
    /// <b>true</b> if this argument holds a non-null data object; otherwise, <b>false</b>.
    /// </returns>
    public bool GetDataObject(
        System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> nodePaths,
        BrowseNodesFormViews view,
        out System.Windows.Forms.IDataObject dataObject)
    {
        Always.RequiresNotNull(nodePaths, nameof(nodePaths));

        dataObject = null;
        return false;
    }

    /// <summary>
    /// Gets the default branch filter.
    /// </summary>
    /// <param name="parentNode">
    /// The node that serves as a parent for a new node, to be created.
    /// </param>
    public object GetDefaultBranchFilter(object parentNode)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));

        return null;
    }

    /// <summary>
    /// Gets the default leaf filter.
    /// </summary>
    /// <param name="parentNode">
    /// The node that serves as a parent for a new node, to be created.
    /// </param>
    public object GetDefaultLeafFilter(object parentNode)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));

        return null;
    }

    /// <summary>
    /// Gets the display name of a node.
    /// </summary>
    /// <param name="nodePath">
    /// A node path containing zero or more nodes and their ancestral nodes.
    /// Any of the nodes can be a <b>null</b> reference.
    /// </param>
    /// <param name="view">The node view in which the node is presented.</param>
    /// <remarks>
    /// Each node in node tree, as it is being browsed, can be presented in multiple node views.
    /// </remarks>
    public string GetDisplayName(System.Collections.Generic.IEnumerable<object> nodePath, BrowseNodesFormViews view)
    {
        Always.RequiresNotNull(nodePath, nameof(nodePath));
        // The sequence is materialized once, so the null check and LastOrDefault do not enumerate
        // it twice.
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        Always.Requires(Check.ForAll(nodePathList, o => o is not null), nameof(nodePath));

        // Only the last node of the path is presented. An empty path, or a last node that is not a
        // FileSystemInfo, yields null.
        if (nodePathList.LastOrDefault() is FileSystemInfo fileSystemInfo)
        {
            var name = fileSystemInfo.Name;
            // Extensions are stripped only from non-directories, so a folder named "v1.2" keeps
            // its name. Path.GetFileNameWithoutExtension drops only the last extension:
            // "report.txt" becomes "report" and "archive.tar.gz" becomes "archive.tar".
            return !ShowExtensions && (fileSystemInfo.Attributes & FileAttributes.Directory) == 0 ? Path.GetFileNameWithoutExtension(name) : name;
        }
        // Returning null leaves the display name to the caller for nodes this presentation does
        // not describe.
        return null;
    }

    /// <summary>
    /// Gets the name of the icon used by specified GUID.
    /// </summary>
    /// <param name="iconGuid">The icon GUID to obtain the name for.</param>
    /// <param name="category">
    /// When this method returns, and if an icon name has been found, holds a category for the icon legend; otherwise, holds a <b>null</b> reference.
    /// This parameter is passed uninitialized.
    /// </param>
    /// <param name="displayName">
    /// When this method returns, and if an icon name has been found, holds a display name for the icon legend; otherwise, holds a <b>null</b> reference.
    /// This parameter is passed uninitialized.
    /// </param>
    /// <param name="description">
    /// When this method returns, and if an icon name has been found, holds a description for the icon legend; otherwise, holds a <b>null</b> reference.
    /// This parameter is passed uninitialized.
    /// </param>
    /// <returns>
    /// <b>true</b> if an icon name and icon description were found; otherwise, <b>false</b>.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once RedundantAssignment
#pragma warning restore CS1591
    public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
    {
        // Icon GUIDs carry no legend text, so all outputs are null and the result is false.
        category = null;
        displayName = null;
        description = null;
        return false;
    }

    /// <summary>
    /// Gets the text that has to be presented as per parameters, when browse nodes form wants to let the user edit the text in the node's browse tree cell.
    /// </summary>
    /// <param name="parentNodePath">A node path containing a node's parent node and all its ancestral nodes.</param>
    /// <param name="node">The node that is about to be edited; the last node in <paramref name="parentNodePath"/> parameter.</param>
    /// <param name="type">The type of node that is about to be edited.</param>
    /// <param name="view">The node view in which the node is presented.</param>
    /// <param name="text">The text as presented in the cell; a ‘starting point’ to be edited.</param>
    /// <param name="selectionStart">The zero-based starting position of selection; to use if a sub-string of the text is to be specially selected.
    /// </param>
    /// <param name="selectionLength">The zero-based length of the selection; to use if a sub-string of the text is to be specially selected.
    /// </param>
    /// <param name="font">The text font in the cell; may be customized by the provider of this method to differ from those in <see cref="INodePresentation.ModifyNodeStyle"/>.
    /// </param>
    /// <returns>
    /// <b>true</b> if the text to be edited was obtained, <b>false</b> otherwise.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global, RedundantAssignment
#pragma warning restore CS1591
    public bool GetTextForEditing(System.Collections.Generic.IEnumerable<object> parentNodePath, object node,
        Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
    {
        Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
        Always.Requires(Check.ForAll(parentNodePath as IList<object> ?? parentNodePath.ToList(), o => o is not null), nameof(parentNodePath));
        Always.RequiresNotNull(type, nameof(type));

        return false;
    }

    /// <summary>
    /// Gets the display name of a type.
    /// </summary>
    /// <param name="type">
    /// The type that is provided by the presentation (this method is called upon request only for such a type).
    /// </param>
    public virtual string GetTypeName(Type type)
    {
        Always.RequiresNotNull(type, nameof(type));
        return null;
    }

    /// <summary>
    /// Gets the information text for the specified node.
    /// </summary>
    /// <param name="node">The node to get the information text for.</param>
    public virtual string GetInfoText(object node)
    {
        Always.RequiresNotNull(node, nameof(node));

        // The tooltip is the RTF rendering of the facet under the given PresentationScheme. Null
        // is returned for nodes that are not FileSystemInfo, or when the provider yields no facet.
        // The cast requires that the media is a string.
        return node is FileSystemInfo fileSystemInfo
            && ContentFacetProvider.GetObjectFacet<IContent>(fileSystemInfo, "{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}", null) is { } content
            ? (string)content.GetMedia("application/rtf", PresentationScheme)
            : null;
    }

    /// <summary>
    /// Provides node’s icon GUIDs.
    /// </summary>
    /// <param name="node">
    /// The node that is required to provide the icon GUIDs.
    /// </param>
    /// <param name="isManual">
    /// Indicates whether the request for icons was caused by “potential manual user’s profiling”.
    /// </param>
    public System.Collections.Generic.IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
    {
        Always.RequiresNotNull(node, nameof(node));

        // Exactly one GUID is always yielded and it is never null, although the element type is
        // nullable.
        return EnumerableUtilities.One((Guid?)GetNodeIconGuid(node));
    }

    /// <summary>
    /// Provides a list of possible columns for all nodes of the specified type.
    /// </summary>
    /// <param name="type">The type that is requested for columns.</param>
    public System.Collections.Generic.IEnumerable<Guid> GetTypeColumns(Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        return [];
    }

    /// <summary>
    /// Provides a list of possible icons for all nodes of the specified type.
    /// </summary>
    /// <param name="type">The type that is requested for icons.</param>
    public System.Collections.Generic.IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        return [];
    }

    /// <summary>
    /// Gets a new node style for specified node.
    /// </summary>
    /// <param name="node">The node to get its style for.</param>
    /// <param name="nodeStyle">
    /// A new node style. It is initialized to the node style for the specified node and then
    /// either <see cref="BrowseNodeStyle.SetModified"/> method is called on it,
    /// or the return value is <b>false</b>.
    /// </param>
    /// <param name="nodeStates">The states.</param>
    /// <returns>
    /// <b>true</b> if node’s style should be modified; otherwise, <b>false</b>.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global, RedundantAssignment
#pragma warning restore CS1591
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        Always.RequiresNotNull(node, nameof(node));
        Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

        return false;
    }

    /// <summary>
    /// A notification that has been requested to be sent to the node presentation when an node has been created.
    /// </summary>
    /// <param name="node">
    /// The node that has been created.
    /// </param>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global
#pragma warning restore CS1591
    public void NodeCreated(object node)
    {
        Always.RequiresNotNull(node, nameof(node));
    }

    /// <summary>
    /// A notification that has been requested to be sent to the node presentation when a node has been edited.
    /// </summary>
    /// <param name="node">
    /// The node that has been edited.
    /// </param>
    /// <param name="oldNodePath">
    /// A node path containing a node to edit and all its ancestral nodes.
    /// </param>
    /// <param name="browsePresentationHost">
    /// The browse presentation host of the call.
    /// </param>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global
#pragma warning restore CS1591
    public void NodeEdited(object node, System.Collections.Generic.IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
    {
        Always.RequiresNotNull(node, nameof(node));
        Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
        Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o is not null), nameof(oldNodePath));
        Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
    }

    /// <summary>
    /// Indicates whether the node in the node tree should be expanded automatically.
    /// </summary>
    /// <param name="nodePath">
    /// Path of the node that needs to be checked, consisting of all its parent nodes and the node itself.
    /// </param>
    /// <returns>
    /// <b>true</b> if the node should be expanded automatically; <b>false</b> otherwise.
    /// </returns>
#pragma warning disable CS1591
    // ReSharper disable once UnusedParameter.Global, RedundantAssignment
#pragma warning restore CS1591
    public bool ShouldAutoExpand(System.Collections.Generic.IEnumerable<object> nodePath)
    {
        Always.RequiresNotNull(nodePath, nameof(nodePath));
        Always.Requires(Check.ForAll(nodePath as IList<object> ?? nodePath.ToList(), o => o is not null), nameof(nodePath));

        return false;
    }

    private Guid FindOrMakeNodeIconGuid([NotNull] string fullFileName)
    {
        // The caller already holds the lock. The record is built even when an equal one is cached,
        // because equality needs its bytes.
        var iconRecord = MakeIconRecord(fullFileName);
        if (!_iconRecordIconGuidBiDictionary.TryGetValue(iconRecord, out var iconGuid))
        {
            // A new GUID is issued only for icon content not seen before. For example, 100 text
            // files with the same system icon share a single GUID.
            iconGuid = Guid.NewGuid();
            _iconRecordIconGuidBiDictionary.AddNew(iconRecord, iconGuid);
        }
        return iconGuid;
    }

    [NotNull]
    private static IconRecord MakeIconRecord([NotNull] string fullFileName)
    {
        // The shell may return a null icon. IconRecord accepts that, and GetBrowseStateIcons then
        // yields an empty BrowseStateIcon.
        return new IconRecord(ShellIcon.GetSystemIcon(fullFileName));
    }

    private Guid GetNodeIconGuid([NotNull] object node)
    {
        // The node must be a FileSystemInfo, because the cast throws otherwise. The full path is
        // the cache key, so two FileSystemInfo objects for one path share an entry.
        var fullFileName = ((FileSystemInfo)node).FullName;

        // Lookup and insertion happen under one lock, so two threads asking for the same path
        // cannot both add it. AddNew would otherwise be reached twice for one key.
        lock (_serialize)
        {
            if (!_fullNameIconGuidDictionary.TryGetValue(fullFileName, out var iconGuid))
            {
                // This is only reached for a path not seen before. The shell icon is loaded here,
                // and it is not loaded again for that path.
                iconGuid = FindOrMakeNodeIconGuid(fullFileName);
                _fullNameIconGuidDictionary.AddNew(fullFileName, iconGuid);
            }
            return iconGuid;
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both hold because the constructor and the setters reject null through
        // Always.PassThroughNonNull.
        Contract.Invariant(_contentFacetProvider != null);
        Contract.Invariant(_presentationScheme != null);
    }

    /// <summary>
    /// Wraps a shell icon so that records compare by the icon's saved bytes rather than by Icon
    /// reference. Two separately loaded but identical icons are therefore equal, which lets many
    /// paths share one icon GUID.
    /// </summary>
    private sealed class IconRecord
    {
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Icon _icon;

        /// <summary>
        /// Holds the icon's saved bytes, or null when the icon is null. Equals and GetHashCode read
        /// only this stream, never the Icon itself.
        /// </summary>
        [CanBeNull]
        private Stream _iconStream;

        public IconRecord([CanBeNull] Icon icon)
        {
            Icon = icon;
        }

        [CanBeNull]
        private static MemoryStream ToMemoryStream([CanBeNull] Icon icon)
        {
            if (icon == null)
                return null;
            // The icon is serialized once, up front, so each later comparison reads bytes already
            // in memory instead of saving the icon again.
            var memoryStream = new MemoryStream();
            icon.Save(memoryStream);
            return memoryStream;
        }

        [CanBeNull]
        public Icon Icon
        {
            get => _icon;

            private set
            {
                _icon = value;
                // The stream is rebuilt whenever the icon is set, and the setter is private and
                // called only from the constructor. Equality and hashing therefore always reflect
                // the icon the record holds.
                _iconStream = ToMemoryStream(_icon);
            }
        }

        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type must match. The class is sealed, so this only rejects objects
            // that are not IconRecords before the cast below.
            if (obj.GetType() != GetType())
                return false;
            return Equals((IconRecord) obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash depends only on the stream content, so it agrees with Equals. A record with
            // no icon hashes to 0.
            var result = 0;
            if (_iconStream != null)
                result ^= _iconStream.HashCodeOfBytes();
            return result;
        }

        private bool Equals([NotNull] IconRecord other)
        {
            // Equal records must have equal stream content. This must stay consistent with
            // GetHashCode, or BiDictionary lookups will miss shared icons.
            return StreamUtilities.ContentEquals(_iconStream, other._iconStream);
        }
    }
}
