using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.BaseLib.Forms.Design.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="DesignerVerbCollection"/>: menu items for the verbs.
    /// </summary>
    [ComVisible(false)]
    public static class DesignerVerbCollectionExtension
    {
        /// <summary>
        /// Creates menu items that invoke the visible verbs of the collection. The verbs of each category (see
        /// <see cref="CommandVerb.Category"/>) are kept together, and the categories are divided by separators.
        /// </summary>
        /// <param name="designerVerbs">The verbs.</param>
        /// <returns>The menu items, in the order of the verbs.</returns>
        [NotNull]
        [ItemNotNull]
        public static IEnumerable<ToolStripItem> ToToolStripItems([NotNull] this DesignerVerbCollection designerVerbs)
        {
            Always.RequiresNotNull(designerVerbs, nameof(designerVerbs));

            var result = new List<ToolStripItem>();
            foreach (IGrouping<string, DesignerVerb> group in GroupByCategory(designerVerbs))
            {
                if (result.Count != 0)
                    result.Add(new ToolStripSeparator());
                foreach (DesignerVerb verb in group)
                {
                    var menuItem = new ToolStripMenuItem(verb.Text, (verb as CommandVerb)?.Image, (sender, e) => verb.Invoke())
                    {
                        Enabled = verb.Enabled,
                        Checked = verb.Checked,
                        ToolTipText = verb.Description,
                    };
                    result.Add(menuItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates Krypton context menu items that invoke the visible verbs of the collection, grouped by category.
        /// </summary>
        /// <param name="designerVerbs">The verbs.</param>
        /// <param name="verbInvoked">Called with the verb after a verb has been invoked from the menu. Can be <b>null</b>.</param>
        /// <returns>The menu items: one group of items for each category.</returns>
        [NotNull]
        [ItemNotNull]
        public static IEnumerable<KryptonContextMenuItemBase> ToKryptonContextMenuItems([NotNull] this DesignerVerbCollection designerVerbs,
            [CanBeNull] Action<DesignerVerb> verbInvoked = null)
        {
            Always.RequiresNotNull(designerVerbs, nameof(designerVerbs));

            var result = new List<KryptonContextMenuItemBase>();
            foreach (IGrouping<string, DesignerVerb> group in GroupByCategory(designerVerbs))
            {
                var items = new KryptonContextMenuItems();
                foreach (DesignerVerb verb in group.Where(verb => verb.Enabled))
                {
                    var item = new KryptonContextMenuItem { Text = verb.Text };
                    item.Click += (sender, e) =>
                    {
                        verb.Invoke();
                        verbInvoked?.Invoke(verb);
                    };
                    items.Items.Add(item);
                }
                if (items.Items.Count != 0)
                    result.Add(items);
            }
            return result;
        }

        [NotNull]
        private static IEnumerable<IGrouping<string, DesignerVerb>> GroupByCategory([NotNull] DesignerVerbCollection designerVerbs)
        {
            // Groups appear in the order of their first verb.
            return designerVerbs.Cast<DesignerVerb>()
                .Where(verb => verb.Visible)
                .GroupBy(verb => (verb as CommandVerb)?.Category ?? "");
        }
    }
}
