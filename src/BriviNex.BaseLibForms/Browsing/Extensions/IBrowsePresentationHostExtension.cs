using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Forms.Browsing.Extensions
{
    /// <summary>
    /// Defines an extension methods for the <see cref="IBrowsePresentationHost"/> interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IBrowsePresentationHostExtension
    {
        /// <summary>
        /// Returns a list of context menu items for given node path;
        /// </summary>
        /// <typeparam name="TValue">Type of value to be inspected.</typeparam>
        /// <param name="browsePresentationHost">The presentation host.</param>
        /// <param name="nodePath">The node path.</param>
        /// <param name="value">Value to be inspected.</param>
        /// <param name="readOnly">Indication if the object should be read-only.</param>
        /// <returns>The resulting list.</returns>
        [NotNull]
        [ItemNotNull]
        public static IReadOnlyList<ToolStripItem> GetContextMenuItemListForDesignerVerbs<TValue>([NotNull] this IBrowsePresentationHost browsePresentationHost,
            [NotNull] IEnumerable<object> nodePath, [NotNull] TValue value, bool readOnly)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(value, nameof(value));

            // The verbs are built against the node-specific provider. A verb that reports a change
            // to this value through IValueChangedNotificationSink therefore also refreshes this
            // node.
            return DesignUtilities.GetToolStripMenuItemListForDesignerVerbs(GetServiceProviderForNode<TValue>(browsePresentationHost,
                nodePath, value), value, readOnly);
        }

        /// <summary>
        /// Returns an internal service provider for presentation node.
        /// </summary>
        /// <typeparam name="TValue">Type of value to be inspected.</typeparam>
        /// <param name="browsePresentationHost">The presentation host.</param>
        /// <param name="nodePath">The node path.</param>
        /// <param name="value">Value to be inspected.</param>
        /// <returns>The <see cref="IServiceProvider"/> instance.</returns>
        [NotNull]
        public static IServiceProvider GetServiceProviderForNode<TValue>([NotNull] this IBrowsePresentationHost browsePresentationHost,
            [NotNull] IEnumerable<object> nodePath, [NotNull] TValue value)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(value, nameof(value));

            // The host provider is captured once. Its own sink is looked up on each notification,
            // not when this provider is built.
            var hostServiceProvider = browsePresentationHost.ServiceProvider;
            // The IValueChangedNotificationSink service for this node is replaced by one that
            // first forwards the change and then may refresh the node.
            return new OverridingServiceProvider(hostServiceProvider, typeof(IValueChangedNotificationSink),
                new ActionValueChangedNotificationSink(v =>
                {
                    // The sink is queried from the host provider rather than the overriding one,
                    // so this sink does not end up calling itself.
                    var instance = hostServiceProvider.GetService<IValueChangedNotificationSink>();
                    instance?.OnValueChanged(v);
                    // This is a reference comparison. Only a change reported for this exact
                    // instance refreshes the node; other values are just forwarded. The refresh
                    // runs after the host's sink has been notified.
                    if (v == (object)value)
                        RefreshNode(browsePresentationHost, nodePath);
                }));
        }
        
        /// <summary>
        /// Tells the browse host to refresh the display of the specified node.
        /// </summary>
        /// <param name="browsePresentationHost">The browse presentation host.</param>
        /// <param name="nodePath">A sequence of nodes on the browse path to the node that is to be update.</param>
        public static void RefreshNode([NotNull] this IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // The path is materialized once, so the null check and the host call see the same
            // elements and a one-shot sequence is not enumerated twice. Any null element fails the
            // check.
            var nodePath2 = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Diagnostics.Check.ForAll(nodePath2, o => o != null), nameof(nodePath));

            // The defaults are to refresh only if needed, with the default information types.
            RefreshNode(browsePresentationHost, nodePath2, true);
        }

        /// <summary>
        /// Tells the browse host to refresh the display of the specified node.
        /// </summary>
        /// <param name="browsePresentationHost">The browse presentation host.</param>
        /// <param name="nodePath">A sequence of nodes on the browse path to the node that is to be update.</param>
        /// <param name="onlyIfNeeded">Whether to refresh the node only if it affects currently active views. If
        /// the contents of the node are not really needed right now, this flag avoids unnecessary calls
        /// to time-consuming operations by delaying the refresh to later time.</param>
        public static void RefreshNode([NotNull] this IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            bool onlyIfNeeded)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var nodePath2 = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Diagnostics.Check.ForAll(nodePath2, o => o != null), nameof(nodePath));

            // The caller chooses onlyIfNeeded, and the information types are always the default
            // mask.
            browsePresentationHost.RefreshNode(nodePath2, onlyIfNeeded, BrowseNodeInformationTypes.Default);
        }

        /// <summary>
        /// Tells the browse host to refresh the display of the specified node.
        /// </summary>
        /// <param name="browsePresentationHost">The browse presentation host.</param>
        /// <param name="nodePath">A sequence of nodes on the browse path to the node that is to be update.</param>
        /// <param name="informationTypesToRefresh">A mask specifying which information types are to be refreshed.</param>
        public static void RefreshNode([NotNull] this IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            BrowseNodeInformationTypes informationTypesToRefresh)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var nodePath2 = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Diagnostics.Check.ForAll(nodePath2, o => o != null), nameof(nodePath));

            // The caller chooses the information types, and onlyIfNeeded is always true here.
            browsePresentationHost.RefreshNode(nodePath2, true, informationTypesToRefresh);
        }

        /// <summary>
        /// Replaces the manually added node that is specified by the <paramref name="oldNodePath"/>
        /// parameter with the node that is specified by the <paramref name="newNodePath"/> parameter.
        /// </summary>
        /// <param name="browsePresentationHost">The <see cref="IBrowsePresentationHost"/> instance.</param>
        /// <param name="oldNodePath">Array of nodes specifying the node path to replace.</param>
        /// <param name="newNodePath">Array of nodes specifying the node path to add.</param>
        /// <param name="selectNode">Value indicating if the new node should be selected.</param>
        public static void ReplaceManualNode([NotNull] this IBrowsePresentationHost browsePresentationHost,
            [NotNull] IEnumerable<object> oldNodePath, [NotNull] IEnumerable<object> newNodePath, bool selectNode)
        {
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.RequiresNotNull(newNodePath, nameof(newNodePath));

            // The delete runs before the add, so if the delete throws, the new node is never
            // added. Neither path is checked here for emptiness or null elements.
            browsePresentationHost.DeleteManualNode(oldNodePath);
            browsePresentationHost.AddManualNode(newNodePath, selectNode);

        }
    }
}
