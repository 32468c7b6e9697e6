/*
 * Builds a context menu afresh each time it opens. It asks the MemberPathExtender for the source
 * control's member path and the target type, then wraps them, with the value control's current
 * value, in a context that each registered provider turns into menu items. Providers are taken in
 * comparer order. Text-box system items can be appended after the provider items. Items are
 * cleared again on closing, and opening is cancelled when no items were built.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Context menu that is dependent on member path and abstract type.
/// </summary>
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[Designer("")]
[DisplayName("Member Path Based Context Menu Strip")]
public class MemberPathBasedContextMenuStrip : ContextMenuStrip, IToolStripItemContainer
{
    #region Construction and Destruction

    /// <summary>
    /// Parameterless constructor.
    /// </summary>
    public MemberPathBasedContextMenuStrip()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="container"></param>
    public MemberPathBasedContextMenuStrip([NotNull] IContainer container) : base(container.PassThroughNonNull(nameof(container)))
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets a extender to obtain concrete type and the member path for a specified control.
    /// </summary>
    [DisplayName("Member Path Extender")]
    [DefaultValue(null)]
    [Description("Gets or sets a extender to obtain concrete type and the member path for a specified control.")]
    [TypeConverter(typeof(ReferenceConverter))]
    [CanBeNull]
    public MemberPathExtender MemberPathExtender { get; set; }

    /// <summary>
    /// Gets or sets a value whether the control context menu is appended.
    /// </summary>
    [DisplayName("Append Control Context Menu")]
    [DefaultValue(true)]
    [Description("Gets or sets a value whether the control context menu is appended.")]
    public bool AppendControlContextMenu { get; set; } = true;

    /// <summary>
    /// Processed value control.
    /// </summary>
    [DefaultValue(null)]
    [Description("Processed value control.")]
    [DisplayName("Value Control")]
    [TypeConverter(typeof(ReferenceConverter))]
    [CanBeNull]
    public IValueControl ValueControl { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Registers a <see cref="IToolStripItemProvider"/> to the current instance.
    /// </summary>
    /// <param name="toolStripItemProvider">The <see cref="IToolStripItemProvider" /> to register.</param>
    public void RegisterToolStripItemProvider(IToolStripItemProvider toolStripItemProvider)
    {
        // A provider that is already registered is ignored, so it contributes its items once per
        // opening. Registration order has no effect on item order, because the list is sorted
        // again at each opening.
        Always.RequiresNotNull(toolStripItemProvider, nameof(toolStripItemProvider));

        if (!_toolStripItemProviders.Contains(toolStripItemProvider))
        {
            _toolStripItemProviders.Add(toolStripItemProvider);
        }
    }

    /// <summary>
    /// Unregisters the specified <see cref="IToolStripItemProvider"/> from the current instance.
    /// </summary>
    /// <param name="toolStripItemProvider">The <see cref="IToolStripItemProvider" /> to unregister.</param>
    public void UnregisterToolStripItemProvider(IToolStripItemProvider toolStripItemProvider)
    {
        Always.RequiresNotNull(toolStripItemProvider, nameof(toolStripItemProvider));

        // Unregistering a provider that was never registered does nothing after the null check.
        if (_toolStripItemProviders.Contains(toolStripItemProvider))
        {
            _toolStripItemProviders.Remove(toolStripItemProvider);
        }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Overridden to limit the designer visibility.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [ItemNotNull]
    public override ToolStripItemCollection Items => base.Items;

    /// <summary>
    /// Overridden.
    /// </summary>
    protected override void OnOpening(CancelEventArgs e)
    {
        Always.RequiresNotNull(e, nameof(e));

        // Items are rebuilt before the base handler runs, so Opening subscribers see the fresh
        // items.
        UpdateItems(true);

        // Clearing any earlier cancel lets the menu open whenever items exist; handlers called by
        // the base method can still cancel it.
        if (Items.Count > 0)
        {
            e.Cancel = false;
        }

        base.OnOpening(e);

        // This is checked after the base call so that items added by Opening handlers count; an
        // empty menu is cancelled instead of shown as an empty strip.
        if (Items.Count <= 0)
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Overridden.
    /// </summary>
    protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
    {
        Always.RequiresNotNull(e, nameof(e));

        // Emptying the items on close keeps one control's items from appearing when the menu next
        // opens for another control; the next opening rebuilds them.
        UpdateItems(false);

        base.OnClosing(e);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Opening and closing both come here. Only opening rebuilds the items; closing just empties
    /// them.
    /// </summary>
    private void UpdateItems(bool onOpening)
    {
        // Always clear the items, even if not onOpening
        Items.Clear();

        // This is relevant only when opening; This brings some performance improvements.
        if (onOpening)
        {
            // When there is no source control the items stay empty, so OnOpening cancels the menu.
            Control sourceControl = SourceControl;
            if (sourceControl != null)
            {
                // Obtain member path and type
                string memberPath = MemberPathExtender?.GetMemberPath(sourceControl);
                var type = MemberPathExtender?.TargetType;

                // Update the items
                if (memberPath != null && type != null)
                {
                    // A new context is built at each opening with the value at that moment; a null
                    // ValueControl passes a null value and a null control.
                    var context = new MemberPathTypeDescriptorContext(type, memberPath, ValueControl?.GetControlValue(), ValueControl);
                    // Sorting here rather than at registration makes the order follow Separate and
                    // Order as they are at opening time.
                    _toolStripItemProviders.Sort(ToolStripItemProviderComparer);
                    foreach (IToolStripItemProvider toolStripItemProvider in _toolStripItemProviders)
                    {
                        // The items are materialized once so that Any and AddRange do not
                        // enumerate the provider's sequence twice.
                        var toolStripItems = toolStripItemProvider.GetToolStripItems(context).ToArray();
                        if (toolStripItems.Any())
                        {
                            // A separating provider's items are fenced by separators on both
                            // sides; doubled or edge separators are left to
                            // HideUndesirableSeparators below.
                            if (toolStripItemProvider.Separate)
                            {
                                Items.Add(new ToolStripSeparator());
                            }
                            Items.AddRange(toolStripItems);
                            if (toolStripItemProvider.Separate)
                            {
                                Items.Add(new ToolStripSeparator());
                            }
                        }
                    }

                    // Know system controls and append their context menu
                    if (AppendControlContextMenu)
                    {
                        // For a UserControl2, its ContextMenuSourceControl is used when non-null;
                        // otherwise the source control itself is checked.
                        object appendContextMenuControl = (sourceControl as UserControl2)?.ContextMenuSourceControl ?? sourceControl;
                        if (appendContextMenuControl is TextBoxBase textBoxBase)
                        {
                            // Only TextBoxBase controls get system items, placed after a
                            // separator.
                            Items.Add(new ToolStripSeparator());
                            Items.AddRange(TextBoxBaseExtension.CreateSystemContextMenu(textBoxBase));
                        }
                    }

                    // Fix items' look-and-feel
                    Items.HideUndesirableSeparators();
                    Items.RepairWidth();
                }
            }
        }
    }
    #endregion

    #region Private Data Members

    /// <summary>
    /// Registered providers, sorted through the non-generic comparer below.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly ArrayReferenceList _toolStripItemProviders = new ArrayReferenceList();

    #endregion

    #region Statically-held Instances

    /// <summary>
    /// A single comparer instance is shared by every menu; it holds no state.
    /// </summary>
    [NotNull]
    private static readonly IComparer ToolStripItemProviderComparer = new OrderToolStripItemProviderComparer();

    #endregion

    #region Private Types

    /// <summary>
    /// Puts separating providers first, then orders by ascending Order; nulls and non-providers
    /// sort before all providers. For example, A(Separate=false, Order=1) and B(Separate=true,
    /// Order=5) give B before A, because Separate is compared before Order.
    /// </summary>
    private class OrderToolStripItemProviderComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            var providerX = x as IToolStripItemProvider;
            var providerY = y as IToolStripItemProvider;

            // Two non-providers compare as equal.
            if (providerX == null)
            {
                if (providerY != null)
                {
                    return -1;
                }
                return 0;
            }
            if (providerY == null)
            {
                return 1;
            }

            if (providerX.Separate != providerY.Separate)
            {
                return providerX.Separate ? -1 : 1;
            }

            if (providerX.Order == providerY.Order)
            {
                return 0;
            }

            // Equal orders return above, so the >= here acts as >. For example, Order 3 against 7
            // gives -1, and 7 against 3 gives 1.
            return providerX.Order >= providerY.Order ? 1 : -1;
        }
    }

    #endregion
}
