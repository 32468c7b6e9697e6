using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.UX;

namespace BriviNex.BaseLib.Forms.Extensions
{
    [ComVisible(false)]
    public static class PropertyGridExtension
    {
        /// <summary>
        /// Creates a default context menu for the PropertyGrid control.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to create context menu for. </param>
        /// <returns> A new context menu instance. </returns>
        [NotNull]
        public static ContextMenuStrip CreateContextMenuStrip([NotNull] this PropertyGrid propertyGrid)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            // With a null help function the menu contains only the Reset item.
            return CreateContextMenuStrip(propertyGrid, null);
        }

        /// <summary>
        /// Creates a default context menu for the PropertyGrid control.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to create the context menu for. </param>
        /// <param name="getMemberHelpActionFunction"> A function to get an action for member help. </param>
        /// <returns> A new context menu instance. </returns>
        [NotNull]
        public static ContextMenuStrip CreateContextMenuStrip([NotNull] this PropertyGrid propertyGrid,
            [CanBeNull] Func<PropertyDescriptor, Action> getMemberHelpActionFunction)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            var contextMenuStrip = new ContextMenuStrip();

            var resetToolStripMenuItem = new ToolStripMenuItem(Resource1.PropertyGridExtension_CreateContextMenuStrip__Reset);
            resetToolStripMenuItem.Click += (_, _) => ResetToolStripMenuItem_Click(propertyGrid);
            contextMenuStrip.Items.Add(resetToolStripMenuItem);

            ToolStripMenuItem helpToolStripMenuItem = null;
            if (getMemberHelpActionFunction is not null)
            {
                helpToolStripMenuItem = new ToolStripMenuItem("Help");
                // The help function is stored in Tag and cast back on opening and on click.
                // Anything else put in Tag makes those casts throw.
                helpToolStripMenuItem.Tag = getMemberHelpActionFunction;
                helpToolStripMenuItem.Click +=
                    (sender, _) => HelpToolStripMenuItem_Click(propertyGrid, (ToolStripMenuItem) sender);
                contextMenuStrip.Items.Add(helpToolStripMenuItem);
            }

            // The enabled state is worked out each time the menu opens, because the selection
            // changes between openings. The help item is null when no help function was given.
            contextMenuStrip.Opening += (_, _) => ContextMenuStrip_Opening(propertyGrid, resetToolStripMenuItem, helpToolStripMenuItem);

            return contextMenuStrip;
        }

        /// <summary>
        /// Enables selected featured of the control.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> the features should be enabled for. </param>
        /// <param name="contextMenuStrip"> Value indicating whether a context menu for <b>Reset</b> and
        /// member help should be enabled. </param>
        /// <param name="propertyNameInDescription"> Value indicating whether property name should be shown in the
        /// "description area" next to appropriate button. </param>
        /// <param name="memberHelp"> Value indicating whether member help should be enabled. </param>
        /// <param name="keepSplitterDuringChangeSize"> Value indicating whether the split position should be
        /// kept when the control is resized. </param>
        public static void EnablePropertyGridExtensions([NotNull] this PropertyGrid propertyGrid,
            bool contextMenuStrip, bool propertyNameInDescription, bool memberHelp, bool keepSplitterDuringChangeSize)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            Func<PropertyDescriptor, Action> getMemberHelpActionFunction = null;
            if (memberHelp)
            {
                // The service scope is looked up once, when the features are enabled. The help
                // service is resolved on each call, so a missing scope or service just yields "no
                // help".
                var runtimeServiceScope = ControlExtension.FindRuntimeServiceScope(propertyGrid);

                // Returning null signals that no help is available. The same function drives both
                // the menu's Help item and the click on the property name in the description area.
                getMemberHelpActionFunction = descriptor =>
                {
                    var serviceProvider = runtimeServiceScope?.ServiceProvider;
                    var contextualHelp = serviceProvider?.GetService<IContextualHelp>();
                    if (contextualHelp is null)
                        return null;
                    if (!contextualHelp.CanShowHelpFor(serviceProvider, descriptor))
                        return null;
                    return new Action(() => contextualHelp.ShowHelpFor(serviceProvider, descriptor));
                };
            }

            if (contextMenuStrip)
            {
                // This replaces any context menu already assigned to the grid.
                propertyGrid.ContextMenuStrip = CreateContextMenuStrip(propertyGrid, getMemberHelpActionFunction);
            }

            if (propertyNameInDescription)
            {
                propertyGrid.ShowPropertyNameInDescription(getMemberHelpActionFunction);
            }

            if (keepSplitterDuringChangeSize)
            {
                propertyGrid.KeepSplitterDuringChangeSize();
            }
        }

        /// <summary>
        /// Sets visibility of the "Other property pages" button of the PropertyGrid.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> representing the PropertyGrid control. </param>
        /// <param name="value"> The new value. </param>
        public static void SetPropertyPagesButtonVisible([NotNull] this PropertyGrid propertyGrid, bool value)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            // The grid's toolbar is taken as the first ToolStrip among its child controls. Without
            // one, the call does nothing.
            var items = propertyGrid.Controls.OfType<ToolStrip>().FirstOrDefault()?.Items;
            if (items is not null)
            {
                // Two items are needed because the last two are inspected.
                const int minItems = 2;

                // The property-pages button is expected to be the last toolbar item, with a
                // separator just before it. Both are toggled together so that no separator is left
                // dangling. If the toolbar has another shape, nothing is changed.
                if (items.Count >= minItems && items[items.Count - 1] is ToolStripButton && items[items.Count - 2] is ToolStripSeparator)
                {
                    items[items.Count - 1].Visible = value;
                    items[items.Count - 2].Visible = value;
                }
            }
        }

        #region ShowPropertyNameInDescription

        /// <summary>
        /// Shows property name in description area next to related button.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to enable show the button for. </param>
        public static void ShowPropertyNameInDescription([NotNull] this PropertyGrid propertyGrid)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            // By default the property name is shown after the display name.
            ShowPropertyNameInDescription(propertyGrid, true);
        }

        /// <summary>
        /// Shows property name in description area next to related button.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to enable show the button for. </param>
        /// <param name="getPropertyNameClickedActionFunction">
        /// A function to get an action to invoke for "property name clicked" event.
        /// </param>
        public static void ShowPropertyNameInDescription([NotNull] this PropertyGrid propertyGrid,
            [CanBeNull] Func<PropertyDescriptor, Action> getPropertyNameClickedActionFunction)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            ShowPropertyNameInDescription(propertyGrid, true, getPropertyNameClickedActionFunction);
        }

        /// <summary>
        /// Shows property name in description area next to related button.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to enable show the button for. </param>
        /// <param name="afterDisplayName"> Indicates whether the property name should be
        /// appended after the standard ::DisplayName. </param>
        public static void ShowPropertyNameInDescription([NotNull] this PropertyGrid propertyGrid, bool afterDisplayName)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            ShowPropertyNameInDescription(propertyGrid, afterDisplayName, null);
        }

        /// <summary>
        /// Shows property name in description area next to related button.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to enable show the button for. </param>
        /// <param name="afterDisplayName"> Indicates whether the property name should be
        /// appended after the standard ::DisplayName. </param>
        /// <param name="getPropertyNameClickedActionFunction">
        /// A function to get an action to invoke for "property name clicked" event.
        /// </param>
        public static void ShowPropertyNameInDescription([NotNull] this PropertyGrid propertyGrid, bool afterDisplayName,
            [CanBeNull] Func<PropertyDescriptor, Action> getPropertyNameClickedActionFunction)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            PropertyGridEnhancer.ShowPropertyNameInDescription(propertyGrid, afterDisplayName, getPropertyNameClickedActionFunction);
        }

        #endregion

        #region KeepSplitterDuringChangeSize

        /// <summary>
        /// Enables maintaining the splitter during resizing the PropertyGrid control.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to do the change for. </param>
        public static void KeepSplitterDuringChangeSize([NotNull] this PropertyGrid propertyGrid)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            // Calling without a flag turns keeping the splitter on.
            KeepSplitterDuringChangeSize(propertyGrid, true);
        }

        /// <summary>
        /// Enables or disables maintaining the splitter during resizing the PropertyGrid control.
        /// </summary>
        /// <param name="propertyGrid"> A <see cref="PropertyGrid"/> to do the change for. </param>
        /// <param name="keep"> Whether to keep the splitter in resizing. </param>
        public static void KeepSplitterDuringChangeSize([NotNull] this PropertyGrid propertyGrid, bool keep)
        {
            Always.RequiresNotNull(propertyGrid, nameof(propertyGrid));

            PropertyGridEnhancer.KeepSplitterDuringChangeSize(propertyGrid, keep);
        }

        #endregion

        /// <summary>
        /// Enables Reset only when the selected property's owner reports a resettable value.
        /// Enables Help only when the help function returns an action for the selection.
        /// </summary>
        private static void ContextMenuStrip_Opening([NotNull] PropertyGrid propertyGrid,
            [CanBeNull] ToolStripMenuItem resetToolStripMenuItem, [CanBeNull] ToolStripMenuItem helpToolStripMenuItem)
        {
            var selectedComponent = GetSelectedComponent(propertyGrid);
            var selectedPropertyDescriptor = GetSelectedPropertyDescriptor(propertyGrid);

            if (resetToolStripMenuItem is not null)
            {
                resetToolStripMenuItem.Enabled = selectedPropertyDescriptor is not null && selectedComponent is not null
                    && selectedPropertyDescriptor.CanResetValue(selectedComponent);
            }

            if (helpToolStripMenuItem is not null)
            {
                var getMemberHelpActionFunction = (Func<PropertyDescriptor, Action>) helpToolStripMenuItem.Tag;

                // The help function runs on every opening. A null result means there is no help
                // for that property, so the item is disabled.
                helpToolStripMenuItem.Enabled = selectedPropertyDescriptor is not null
                    && getMemberHelpActionFunction(selectedPropertyDescriptor) is not null;
            }
        }

        /// <summary>
        /// Does nothing when no property is selected.
        /// </summary>
        private static void HelpToolStripMenuItem_Click([NotNull] PropertyGrid propertyGrid,
            [NotNull] ToolStripMenuItem helpToolStripMenuItem)
        {
            var descriptor = GetSelectedPropertyDescriptor(propertyGrid);
            if (descriptor is null)
                return;

            var getMemberHelpActionFunction = (Func<PropertyDescriptor, Action>) helpToolStripMenuItem.Tag;
            // The function is asked again on click rather than reusing the result from opening. It
            // may return null at this point, hence the conditional invoke.
            var action = getMemberHelpActionFunction(descriptor);
            action?.Invoke();
        }

        /// <summary>
        /// Resets the selected property through the grid, so the change goes through the grid's own
        /// reset handling.
        /// </summary>
        private static void ResetToolStripMenuItem_Click([NotNull] PropertyGrid propertyGrid)
        {
            var selectedComponent = GetSelectedComponent(propertyGrid);
            var selectedPropertyDescriptor = GetSelectedPropertyDescriptor(propertyGrid);
            // The same checks as on opening are repeated, because the selection may differ by the
            // time the item is clicked.
            if (selectedPropertyDescriptor is not null && selectedComponent is not null
                && selectedPropertyDescriptor.CanResetValue(selectedComponent))
            {
                propertyGrid.ResetSelectedProperty();
            }
        }

        [CanBeNull]
        private static object GetSelectedComponent([NotNull] this PropertyGrid propertyGrid)
        {
            // For a nested property the owning object is the parent grid item's value. When there
            // is no parent value, the grid's SelectedObject is used instead, so that CanResetValue
            // gets the instance that holds the property.
            return propertyGrid.SelectedGridItem?.Parent?.Value ?? propertyGrid.SelectedObject;
        }

        [CanBeNull]
        private static PropertyDescriptor GetSelectedPropertyDescriptor([NotNull] this PropertyGrid propertyGrid)
        {
            return propertyGrid.SelectedGridItem?.PropertyDescriptor;
        }
    }
}
