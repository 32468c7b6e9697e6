using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides a small window that contains helpful text describing the purpose of a control and provides elements for displaying additional information about a control on the form.
    /// </summary>
    [Designable]
    [ComVisible(false)]
    [ProvideProperty("ShowNodeToolTips", typeof(TreeView))]
    [ProvideProperty("ShowItemToolTips", typeof(ListView))]
    [ProvideProperty("ToolTip", typeof(Control))]
    [DisplayName("Enhanced ToolTip")]
    [ToolboxItem(false)]
    [Designer("")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EnhancedToolTip : PopupBase<EnhancedToolTipData>, IExtenderProvider, IPopupProvider<string>
    {
        /// <summary>
        /// Gets or sets maximum width of the content when doing multi line.
        /// </summary>
        [DefaultValue(600)]
        [Description("Specifies the maximum content width for multi-line text.")]
        [DisplayName("Maximum Multi-line Width")]
        public int MaximumMultilineWidth { get; set; } = 600;

        /// <summary>
        /// Gets or sets maximum width of the content when doing single line.
        /// </summary>
        [DefaultValue(300)]
        [Description("Specifies the maximum content width for single line text.")]
        [DisplayName("Maximum Single Line Width")]
        public int MaximumSingleLineWidth { get; set; } = 300;

        /// <summary>
        /// Gets or sets maximum width of the content when text is non breaking.
        /// </summary>
        [DefaultValue(600)]
        [Description("Specifies the maximum content width for non-breaking line text.")]
        [DisplayName("Maximum Non Breaking Line Width")]
        public int MaximumNonBreakingLineWidth { get; set; } = 600;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EnhancedToolTip()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container where the popup component is placed.</param>
        public EnhancedToolTip([NotNull] IContainer container) : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Sets the tooltip text of a control.
        /// </summary>
        /// <param name="control">The Control on the form.</param>
        /// <param name="toolTip">The tooltip text.</param>
        public void SetToolTip([NotNull] Control control, [CanBeNull] string toolTip)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Text set explicitly for a control is marked as a non-breaking line. Overflow text
            // taken from nodes and items is not.
            SetPopupData(control, new EnhancedToolTipData(toolTip, true));
        }

        /// <summary>
        /// Gets the tooltip text of a control.
        /// </summary>
        /// <param name="control">The Control on the form.</param>
        /// <returns>The tooltip text of the control.</returns>
        [CanBeNull]
        public string GetToolTip([NotNull] Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            return GetPopupData(control)?.ToolTipText;
        }

        /// <summary>
        /// Sets a value which determines whether to show tooltips of tree nodes.
        /// </summary>
        /// <param name="treeView">The TreeView on the form.</param>
        /// <param name="showNodeToolTips">A value which determines whether to show tooltips of tree nodes.</param>
        public void SetShowNodeToolTips([NotNull] TreeView treeView, bool showNodeToolTips)
        {
            Always.RequiresNotNull(treeView, nameof(treeView));

            // Tree views and list views share the same show-node storage.
            SetShowNodeData(treeView, showNodeToolTips);
        }

        /// <summary>
        ///  Determines whether to show tooltips of tree nodes.
        /// </summary>
        /// <param name="treeView">The TreeView on the form.</param>
        /// <returns>Whether to show tooltips of tree nodes.</returns>
        public bool GetShowNodeToolTips([NotNull] TreeView treeView)
        {
            Always.RequiresNotNull(treeView, nameof(treeView));

            return GetShowNodeData(treeView);
        }

        /// <summary>
        /// Sets a value which determines whether to show tooltips of list view items.
        /// </summary>
        /// <param name="listView">The ListView on the form.</param>
        /// <param name="showNodeToolTips">A value which determines whether to show tooltips of list view items.</param>
        public void SetShowItemToolTips([NotNull] ListView listView, bool showNodeToolTips)
        {
            Always.RequiresNotNull(listView, nameof(listView));

            SetShowNodeData(listView, showNodeToolTips);
        }

        /// <summary>
        ///  Determines whether to show tooltips of list view items.
        /// </summary>
        /// <param name="listView">The ListView on the form.</param>
        /// <returns>Whether to show tooltips of list view items.</returns>
        public bool GetShowItemToolTips([NotNull] ListView listView)
        {
            Always.RequiresNotNull(listView, nameof(listView));

            return GetShowNodeData(listView);
        }

        /// <summary>
        /// The popup provider that provides popup for button control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public IPopupProvider<string> ButtonPopupProvider { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether or not the EnhancedToolTip will automatically format a Uniform Resource Locator (URL) when it is typed into the control.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether or not the EnhancedToolTip will automatically format a Uniform Resource Locator (URL) when it is typed into the control.")]
        [DisplayName("Detect Urls")]
        public bool DetectUrls { get; set; }

        // ReSharper disable UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// The popup provider that provides popup for the whole text area.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public IPopupProvider<string> TextPopupProvider { get; set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// Occurs when the user clicks on a link within the text of the control.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when the user clicks on a link within the text of the control.")]
        [DisplayName("Link Clicked")]
        public event LinkClickedEventHandler LinkClicked;

        /// <summary>
        /// Determines whether the popup should close.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <returns>Whether the popup should close.</returns>
        protected override bool IsClosing(EnhancedToolTipData data)
        {
            // Null data or empty text reports closing, so an empty tooltip closes the popup rather
            // than showing an empty one.
            return string.IsNullOrEmpty(data?.ToolTipText);
        }

        /// <summary>
        /// Provides data for a given <see cref="TreeNode"/>.
        /// </summary>
        protected override EnhancedToolTipData GetData(TreeNode node)
        {
            Always.RequiresNotNull(node, nameof(node));

            // An explicit node tooltip wins. Node text is used only when the tooltip is empty and
            // the node reaches past the right edge of its TreeView.
            var toolTipText = node.ToolTipText;
            var nonBreakingLine = true;

            // A node not attached to a TreeView gets only its own tooltip text.
            if (string.IsNullOrEmpty(toolTipText) && node.TreeView != null)
            {
                if (node.Bounds.Right > node.TreeView.ClientSize.Width)
                {
                    toolTipText = node.Text;
                    nonBreakingLine = false;
                }
            }

            return new EnhancedToolTipData(toolTipText, nonBreakingLine);
        }

        /// <summary>
        /// Provides data for a given <see cref="ListViewItem"/>.
        /// </summary>
        protected override EnhancedToolTipData GetData(ListViewItem item)
        {
            Always.RequiresNotNull(item, nameof(item));

            var toolTipText = item.ToolTipText;
            var nonBreakingLine = true;

            if (string.IsNullOrEmpty(toolTipText))
            {
                // An item with empty bounds is never measured, so it gets no overflow tooltip.
                if (!item.Bounds.IsEmpty)
                {
                    // The text is wrapped inside the item's own size and counts as cut off when it
                    // is wider or taller. An 80×16 item whose text wraps to 80×32 shows its full
                    // text.
                    var size = TextRenderer.MeasureText(item.Text, item.Font, item.Bounds.Size, TextFormatFlags.WordBreak);
                    if (size.Width > item.Bounds.Width || size.Height > item.Bounds.Height)
                    {
                        toolTipText = item.Text;
                        nonBreakingLine = false;
                    }
                }
            }

            return new EnhancedToolTipData(toolTipText, nonBreakingLine);
        }

        /// <summary>
        /// Creates the content of the popup.
        /// </summary>
        protected override Control CreateContent(EnhancedToolTipData data)
        {
            // The content takes a snapshot of the current settings. Later changes to widths or
            // providers affect only popups created afterwards.
            var content = new EnhancedToolTipContent()
                {
                    ButtonPopupProvider = ButtonPopupProvider,
                    DetectUrls = DetectUrls,
                    MaximumMultilineWidth = MaximumMultilineWidth,
                    MaximumNonBreakingLineWidth = MaximumNonBreakingLineWidth,
                    MaximumSingleLineWidth = MaximumSingleLineWidth,
                    TextPopupProvider = TextPopupProvider
                };

            // Null data defaults to a non-breaking line with null text.
            content.NonBreakingText = data?.NonBreakingLine ?? true;
            content.Text = data?.ToolTipText;

            // Link clicks from the content are forwarded with this component as sender.
            content.LinkClicked += ToolTipContent_LinkClicked;

            content.ContentOptions &= ~ContentOptions.DeactivationCloseIfActivated;

            content.ContentOptions &= ~ContentOptions.DeactivationCloseIfTopmost;

            return content;
        }

        /// <summary>
        /// Specifies whether this object can provide its extender properties to the specified object.
        /// </summary>
        public bool CanExtend([NotNull] object extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            // Any control can be extended. ShowNodeToolTips and ShowItemToolTips are further
            // limited to TreeView and ListView by the ProvideProperty attributes.
            if (extendee is Control)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the popup.
        /// </summary>
        /// <param name="controlArea">Control area.</param>
        /// <param name="dataProvider">Data provider.</param>
        public void ShowPopup([NotNull] IControlArea controlArea, [CanBeNull] Func<string> dataProvider)
        {
            Always.RequiresNotNull(controlArea, nameof(controlArea));

            // The string result is marked non-breaking. A null provider yields null text, which
            // IsClosing reports as closing.
            ShowPopup(controlArea, () => new EnhancedToolTipData(dataProvider?.Invoke(), true));
        }

        /// <summary>
        /// Sets the popup data of the control.
        /// </summary>
        /// <param name="control">The Control on the form.</param>
        /// <param name="data">The data of the popup.</param>
        public void SetPopup(Control control, [CanBeNull] string data)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Entry point for IPopupProvider<string>, which behaves the same as SetToolTip.
            SetToolTip(control, data);
        }

        /// <summary>
        /// Handles link aclicked events.
        /// </summary>
        private void ToolTipContent_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            LinkClicked?.Invoke(this, e);
        }
    }
}
