/*
 * Makes a set of INodePresentation components act as one by forwarding each interface call to the
 * components in Interfaces, in the order that sequence yields them. Single-answer queries return
 * the first non-null, non-empty or true answer and stop asking. Collection queries such as columns
 * and context menu items merge every component's results with Union. NodeCreated and NodeEdited go
 * to every component. Icon GUIDs returned by GetNodeIconGuids or GetTypeIconGuids are recorded
 * against the component that produced them, so GetBrowseStateIcons can send a later lookup back to
 * that component; one of those calls must come first for a GUID to resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Composite node presentation.
    /// </summary>
    /// <remarks>
    /// This implementation delegates to one or more constituent implementations of <see cref="BriviNex.BaseLib.Forms.Browsing.INodePresentation"/>.
    /// The call is processed by each component implementation in turn until the first implementation has been found
    /// that can process the method.
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once RedundantNameQualifier
    [System.Runtime.InteropServices.ComVisible(false)]
    // ReSharper disable once UnusedType.Global
    public class CompositeNodePresentation : InterfaceCompositorBase<INodePresentation>, INodePresentation
    {
        /// <summary>
        /// Asks each component in turn, and the first to return true supplies nodeCreated and
        /// shouldAutoExpand and ends the search, so later components are not called for this
        /// request.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, object? creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object? nodeCreated, out bool shouldAutoExpand)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            foreach (var nodePresentation in Interfaces)
            {
                if (nodePresentation.CreateNode(parentNode, type, creationInfo, browsePresentationHost, out nodeCreated,
                    out shouldAutoExpand))
                    return true;
            }

            // Every path must assign the out parameters, so when no component accepts, whatever
            // the declining components wrote is replaced by null and false.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object? newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // Materialises the path once, reusing it when it already is an IList, so a lazy
            // sequence is not re-enumerated by the null-element check and by every component;
            // every element must be non-null.
            var enumeratedOldNodePath = oldNodePath as IList<object> ?? oldNodePath.ToList();
            Always.Requires(enumeratedOldNodePath.ForAll(o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            foreach (var nodePresentation in Interfaces)
            {
                if (nodePresentation.EditNode(enumeratedOldNodePath, browsePresentationHost, out newNode))
                    return true;
            }

            newNode = null;
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Routes to the component recorded for this GUID; a GUID never recorded by
            // GetNodeIconGuids or GetTypeIconGuids makes the Dictionary indexer throw
            // KeyNotFoundException.
            return _iconGuidNodePresentationDictionary[iconGuid].GetBrowseStateIcons(iconGuid);
        }

        /// <summary>
        /// Uses the indexer rather than Add, so when two components report the same GUID the one
        /// recorded last wins instead of throwing.
        /// </summary>
        private void RecordIconGuid(Guid iconGuid, [NotNull] INodePresentation nodePresentation)
        {
            _iconGuidNodePresentationDictionary[iconGuid] = nodePresentation;
        }

        /// <summary>
        /// Maps each recorded icon GUID to the component that reported it; only RecordIconGuid
        /// writes it and nothing here removes entries, so they last as long as the composite.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<Guid, INodePresentation> _iconGuidNodePresentationDictionary =
            new Dictionary<Guid, INodePresentation>();

        public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
        {
            // Select is lazy, so FirstOrDefault stops calling components as soon as one returns
            // non-null parameters; null means no component knows the column.
            return Interfaces.Select(nodePresentation => nodePresentation.GetColumnParameters(columnGuid))
                .FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Each component is called while Aggregate runs, but the chained Union calls are deferred
        /// until the caller enumerates; components returning {A, B} and {B, C} give {A, B, C}, with
        /// duplicates dropped and first-seen order kept.
        /// </summary>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return Interfaces.Aggregate(Enumerable.Empty<Guid>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetColumnsForParent(parentNode)));
        }

        public string? GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            // The first component with non-null content for this node and column wins, and the
            // rest are not called.
            return Interfaces.Select(nodePresentation => nodePresentation.GetContent(node, columnGuid)).FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// All components' menu items are merged with Union, which uses ToolStripItem's default
        /// reference equality, so one item instance returned by two components appears once while
        /// separate items with equal text both remain.
        /// </summary>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var enumeratedNodePath = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(enumeratedNodePath.ForAll(o => o != null), nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return Interfaces.Aggregate(Enumerable.Empty<ToolStripItem>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetContextMenuItems(enumeratedNodePath, isManual,
                    view, browsePresentationHost)));
        }

        public string? GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            return Interfaces.Select(nodePresentation => nodePresentation.GetCreateNodeNameHint(parentNode, type))
                .FirstOrDefault(createNodeNameHint => createNodeNameHint != null);
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject? dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));
            // Only the outer sequence is materialised; the inner paths are passed on as given and,
            // unlike the path arguments of the other methods, are not checked for null elements.
            var enumeratedNodePaths = nodePaths as IList<IEnumerable<object>> ?? nodePaths.ToList();

            foreach (var nodePresentation in Interfaces)
            {
                if (nodePresentation.GetDataObject(enumeratedNodePaths, view, out dataObject))
                    return true;
            }

            dataObject = null;
            return false;
        }

        public object? GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Interfaces.Select(nodePresentation => nodePresentation.GetDefaultBranchFilter(parentNode)).FirstOrDefault(result => result != null);
        }

        public object? GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Interfaces.Select(nodePresentation => nodePresentation.GetDefaultLeafFilter(parentNode)).FirstOrDefault(result => result != null);
        }

        public string? GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var enumeratedNodePath = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(enumeratedNodePath.ForAll(o => o != null), nameof(nodePath));

            return Interfaces.Select(nodePresentation => nodePresentation.GetDisplayName(enumeratedNodePath, view)).FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// The first component that recognises the GUID fills all three legend strings; if none
        /// does, all three end up null.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName,
            out string? description)
        {
            foreach (var nodePresentation in Interfaces)
            {
                // ReSharper disable once RedundantAssignment
                if (nodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName,
                    out description))
                    return true;
            }

            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// The ref values go through each component in turn until one returns true; nothing resets
        /// them when none accepts, so the caller sees what the components left in them.
        /// </summary>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object? node, Type type,
            BrowseNodesFormViews view,
            ref string text, ref int selectionStart, ref int selectionLength, ref System.Drawing.Font? font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            var enumeratedParentNodePath = parentNodePath as IList<object> ?? parentNodePath.ToList();
            Always.Requires(enumeratedParentNodePath.ForAll(o => o != null), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));

            foreach (var nodePresentation in Interfaces)
            {
                if (nodePresentation.GetTextForEditing(enumeratedParentNodePath, node, type, view, ref text,
                    ref selectionStart, ref selectionLength, ref font))
                    return true;
            }

            return false;
        }

        public string? GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return Interfaces.Select(nodePresentation => nodePresentation.GetTypeName(type)).FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Implements <see cref="INodePresentation"/> GetInfoText method.
        /// </summary>
        public string? GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return Interfaces.Select(nodePresentation => nodePresentation.GetInfoText(node)).FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// The first component that returns a non-empty sequence supplies the result unchanged,
        /// nulls and Guid.Empty included, and only its non-null, non-empty GUIDs are recorded.
        /// Example: the first component returns nothing and the second returns {null, Guid.Empty,
        /// G}; only G is mapped to the second component, and all three values are returned.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            foreach (var nodePresentation in Interfaces)
            {
                var result = nodePresentation.GetNodeIconGuids(node, isManual);
                // ReSharper disable InvertIf
                if (result.Any())
                {
                    foreach (var iconGuid in result)
                    {
                        if ((iconGuid != null) && (iconGuid.Value != Guid.Empty))
                            RecordIconGuid(iconGuid.Value, nodePresentation);
                    }
                    // ReSharper restore InvertIf
                    return result;
                }
            }

            // No component reported icons, so nothing has been recorded for this node.
            return Array.Empty<Guid?>();
        }

        /// <summary>
        /// Merged across components by the same deferred Union chain as GetColumnsForParent.
        /// </summary>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return Interfaces.Aggregate(Enumerable.Empty<Guid>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetTypeColumns(type)));
        }

        /// <summary>
        /// Follows the same first-non-empty rule as GetNodeIconGuids; the elements here cannot be
        /// null, so only Guid.Empty is skipped when recording.
        /// </summary>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            foreach (var nodePresentation in Interfaces)
            {
                var result = nodePresentation.GetTypeIconGuids(type);
                // ReSharper disable InvertIf
                if (result.Any())
                {
                    foreach (var iconGuid in result)
                    {
                        if (iconGuid != Guid.Empty)
                            RecordIconGuid(iconGuid, nodePresentation);
                    }
                    // ReSharper restore InvertIf
                    return result;
                }
            }

            return Array.Empty<Guid>();
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            // Any stops at the first component that returns true, so once one component has styled
            // the node, later components do not get to change nodeStyle.
            return Interfaces.Any(nodePresentation => nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle));
        }

        public void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            // Notifications go to every component, whatever the other components do.
            Interfaces.ForEach(presentation => presentation.NodeCreated(node));
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            var enumeratedOldNodePath = oldNodePath as IList<object> ?? oldNodePath.ToList();
            Always.Requires(enumeratedOldNodePath.ForAll(o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // Every component receives the same materialised old path.
            Interfaces.ForEach(presentation => presentation.NodeEdited(node, enumeratedOldNodePath, browsePresentationHost));
        }

        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var enumeratedNodePath = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(enumeratedNodePath.ForAll(o => o != null), nameof(nodePath));

            foreach (var nodePresentation in Interfaces)
            {
                // True as soon as any component asks for expansion; false only when every
                // component declines.
                if (nodePresentation.ShouldAutoExpand(enumeratedNodePath))
                    return true;
            }

            return false;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
