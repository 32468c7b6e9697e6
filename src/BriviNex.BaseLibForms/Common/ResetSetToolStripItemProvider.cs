/*
 * Builds context-menu items for a property edited in a design context: one "Reset" entry, plus one
 * "Set to ..." entry for each WellKnownValueAttribute on a writable property. Each entry's click
 * handler captures the context, the target instance and the property descriptor. It asks the
 * context for permission through OnComponentChanging, applies the change, then raises
 * OnComponentChanged. If permission is refused it shows a message box instead. The items are
 * created anew on each call and returned as an array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Injects Reset/Set submenu to a tool-strip menu based on a property descriptor in the design context.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designable]
    [DisplayName("Reset-Set ToolStrip Item Provider")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class ResetSetToolStripItemProvider : ToolStripItemProviderBase
    {
        #region Public properties
        /// <summary>
        /// Indicates whether a disabled item are displayed.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether a disabled item are displayed.")]
        [DisplayName("Show Disabled Items")]
        public bool ShowDisabledItems { get; set; } = true;
        #endregion

        #region Infrastructure
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResetSetToolStripItemProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">
        /// Container for this component.
        /// </param>
        public ResetSetToolStripItemProvider([JetBrains.Annotations.NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Returns items to display in the tool-strip menu.
        /// </summary>
        /// <param name="context">
        /// Design context.
        /// </param>
        public override IEnumerable<ToolStripItem> GetToolStripItems(ITypeDescriptorContext context)
        {
            Always.RequiresNotNull((object)context, nameof(context));

            // Instance the property descriptor is applied to.
            object? instance = context.Instance;

            // Items to add.
            List<ToolStripItem> result = new List<ToolStripItem>();

            // Property descriptor.
            PropertyDescriptor? propertyDescriptor = context.PropertyDescriptor;

            // Reset item.
            bool canReset = propertyDescriptor?.CanResetValue(instance) ?? false;
            // The Reset item is always added, but it is disabled when there is no descriptor or
            // CanResetValue reports false.
            ToolStripMenuItem resetItem0 = new ToolStripMenuItem("Reset")
            {
                Enabled = canReset
            };
            // The handler is attached only when canReset is true, which requires a non-null
            // descriptor, so the null-forgiving operator in the handler holds.
            if (canReset)
                resetItem0.Click += delegate
                    {
                        // OnComponentChanging runs before the change so the host can refuse it; a
                        // false result skips the change and its notification.
                        if (context.OnComponentChanging())
                        {
                            propertyDescriptor!.ResetValue(instance);
                            // OnComponentChanged follows the reset so the host learns that the
                            // value was changed.
                            context.OnComponentChanged();
                        }
                        else
                            // ReSharper disable once LocalizableElement
                            RtlAwareMessageBox.Show((IWin32Window?) null, "Object cannot be changed.", string.Empty);
                    };
            // Reset comes first, ahead of any Set items.
            result.Add(resetItem0);

            // Set items.
            if (!(propertyDescriptor?.IsReadOnly ?? true))
            {
                // The descriptor is non-null here, because a null descriptor makes the read-only
                // check yield true and skips this block.
                WellKnownValueAttribute[]? knownValues = propertyDescriptor.Attributes?.OfType<WellKnownValueAttribute>().ToArray();
                // With no matching attributes, no Set items are added. For example, attributes
                // whose values are 0 and null give "Set to 0" and "Set to null", in attribute
                // order.
                if (knownValues?.Any() ?? false)
                    foreach (WellKnownValueAttribute knownValueAttribute in knownValues)
                        if (knownValueAttribute is not null)
                        {
                            // A null Value is labelled with the text "null".
                            ToolStripMenuItem setItem = new ToolStripMenuItem("Set to " + (knownValueAttribute.Value?.ToString() ?? "null"));
                            // Each handler captures its own loop attribute, so every item sets its
                            // own value.
                            setItem.Click += delegate
                                {
                                    if (context.OnComponentChanging())
                                    {
                                        // The attribute's Value is passed unchanged; SetValue
                                        // receives it exactly as the attribute holds it.
                                        propertyDescriptor.SetValue(instance, knownValueAttribute.Value);
                                        context.OnComponentChanged();
                                    }
                                    else
                                        // ReSharper disable once LocalizableElement
                                        RtlAwareMessageBox.Show((IWin32Window?) null, "Object cannot be changed.", string.Empty);
                                };
                            result.Add(setItem);
                        }
            }

            // Delivering the result.
            return result.ToArray();
        }
        #endregion
    }
}
