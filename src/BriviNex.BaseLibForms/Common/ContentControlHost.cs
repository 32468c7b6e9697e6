/*
 * Hosts a single child control inside a docked content panel, with pin and close buttons whose
 * visibility follows the ContentOptions flags and the pinned state. Changing ContentOptions or
 * Pinned re-runs UpdateButtons, and changing Pinned also raises PinnedChanged. Dropping the
 * Pinable flag while pinned forces Pinned back to false. An optional visual style element paints
 * the background and, on every size change, clips the control's Region to that element's
 * background shape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Content control host.
    /// </summary>
    [Designable]
    [DisplayName("Content Control Host")]
    [ToolboxItem(false)]
    internal class ContentControlHost : UserControl, IPinableContent, IAdjustableContent, IClosableContent
    {
        #region Private Constants

        /// <summary>
        /// Starting value of the width field and the designer default of
        /// PreferredContentPanelWidth, so a width of 190 is not serialized.
        /// </summary>
        private const int DefaultPreferredContentPanelWidth = 190;
        private const ContentOptions DefaultSupportedContentOptions = ContentOptions.All;

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts with every flag set, so both buttons are eligible to appear until options are
        /// narrowed.
        /// </summary>
        private ContentOptions _contentOptions = DefaultSupportedContentOptions;
        private bool _pinned;
        [CanBeNull]
        private VisualStyleElement _visualStyle;
        private int _preferredContentPanelWidth = DefaultPreferredContentPanelWidth;

        #endregion

        #region Private Components

        /// <summary>
        /// Component designer.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        [NotNull]
        private Button closeButton;
        [NotNull]
        private ToolTip toolTip1;
        [NotNull]
        private Button pinButton;
        [NotNull]
        private ImageList imageList1;
        [NotNull]
        private TransparentPanel buttonPanel;
        [NotNull]
        private TransparentPanel contentPanel;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ContentControlHost()
        {
            // Must run first, because every later step touches the buttons and panels created
            // here.
            InitializeComponent();

            // Because the styled background is stretched over the whole client rectangle, the full
            // control is repainted on resize rather than only the newly exposed strip.
            ResizeRedraw = true;
            // Subscribed after the child controls exist, so that SetRegion can re-clip the control
            // to the style shape after every resize.
            SizeChanged += ContentControlHost_SizeChanged;

            // Runs the change handlers once, so that button visibility matches the default option
            // flags and unpinned state before the first paint. No PinnedChanged handler can be
            // attached yet, so raising the event here reaches nobody.
            OnOptionsChanged();
            OnPinnedChanged();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Content options.
        /// </summary>
        [DefaultValue(DefaultSupportedContentOptions)]
        [Description("Content options.")]
        [DisplayName("Content Options")]
        public ContentOptions ContentOptions
        {
            get { return _contentOptions; }
            set
            {
                if (_contentOptions == value)
                    return;

                _contentOptions = value;
                OnOptionsChanged();
            }
        }

        /// <summary>
        /// Indicates that content is in pinned state.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates that content is in pinned state.")]
        [DisplayName("Pinned")]
        public bool Pinned
        {
            get { return _pinned; }
            set
            {
                if (_pinned == value)
                    return;

                _pinned = value;
                OnPinnedChanged();
            }
        }

        /// <summary>
        /// The preferred width for a control box.
        /// </summary>
        [DefaultValue(DefaultPreferredContentPanelWidth)]
        [Description("The preferred width for a control box.")]
        [DisplayName("Preferred Content Panel Width")]
        public int PreferredContentPanelWidth
        {
            get { return _preferredContentPanelWidth; }
            set
            {
                if (_preferredContentPanelWidth == value)
                    return;

                _preferredContentPanelWidth = value;
                // A height of 0 tells SetContentPanelSize to leave the height alone, so only the
                // width changes.
                SetContentPanelSize(new Size(_preferredContentPanelWidth, 0));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a content control.
        /// </summary>
        /// <param name="control">Control to be added.</param>
        public void AddContentControl([NotNull] Control control)
        {
            // Keeps at most one hosted control. The previous control is removed but not disposed,
            // so its caller still owns it.
            contentPanel.Controls.Clear();
            contentPanel.Controls.Add(control);
            // Fill docking lets the hosted control follow the content panel through later resizes.
            control.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Sets a visual style.
        /// </summary>
        /// <param name="style">Style type.</param>
        public void SetVisualStyle([CanBeNull] VisualStyleElement style)
        {
            // The new style is only stored here. Painting uses it on the next repaint, and the
            // clipping region is rebuilt only on the next size change.
            _visualStyle = style;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when Pinned state is changed.
        /// </summary>
        [Description("Occurs when Pinned state is changed.")]
        [DisplayName("Pinned Changed")]
        [field: NonSerialized]
        public event System.EventHandler PinnedChanged;

        /// <summary>
        /// Occurs when Close button is clicked.
        /// </summary>
        [Description("Occurs when Close button is clicked.")]
        [DisplayName("Close Clicked")]
        [field: NonSerialized]
        public event System.EventHandler CloseClicked;

        #endregion

        #region Event Handling

        private void closeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnCloseClicked();
        }

        private void ContentControlHost_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetRegion();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when Close button is clicked.
        /// </summary>
        private void OnCloseClicked()
        {
            CloseClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when Options are changed.
        /// </summary>
        private void OnOptionsChanged()
        {
            UpdateButtons();

            // This goes through the Pinned setter, which updates the buttons again and raises
            // PinnedChanged. For example, if the control is pinned and the options are set to
            // Closable only, it becomes unpinned and both buttons are hidden.
            if (Pinned && !_contentOptions.HasFlag(ContentOptions.Pinable))
                Pinned = false;
        }

        /// <summary>
        /// Called when background painting is needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // IsElementDefined is checked before building the renderer, because the renderer
            // constructor throws for an element the current theme lacks. Otherwise the default
            // background is drawn.
            if (_visualStyle != null && VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(_visualStyle))
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(_visualStyle);
                renderer.DrawBackground(e.Graphics, this.ClientRectangle);
            }
            else
                base.OnPaintBackground(e);
        }

        /// <summary>
        /// Called when Pinned state is changed.
        /// </summary>
        private void OnPinnedChanged()
        {
            UpdateButtons();
            PinnedChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private methods

        private void pinButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The setter raises PinnedChanged before the image key below is switched. Setting
            // Pinned from code leaves the button image unchanged.
            Pinned = !_pinned;

            if (_pinned)
                pinButton.ImageKey = "PinBottom";
            else
                pinButton.ImageKey = "PinRight";
        }

        private void SetRegion()
        {
            Region region;

            // These are the same three checks as in painting, so the clipping shape always matches
            // the drawn background.
            if (_visualStyle != null && VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(_visualStyle))
            {
                VisualStyleRenderer renderer = new VisualStyleRenderer(_visualStyle);

                // GetBackgroundRegion needs a device context. The temporary Graphics is released
                // as soon as the region has been computed.
                using (var graphics = CreateGraphics())
                    region = renderer.GetBackgroundRegion(graphics, this.ClientRectangle);
            }
            else
                region = null;

            // Clipping

            Region?.Dispose();
            // The old region is disposed before it is replaced. A null region removes any clipping
            // and restores the full rectangle.
            Region = region;
        }

        /// <summary>
        /// Controls a panel's size.
        /// </summary>
        protected void SetContentPanelSize(Size size)
        {
            // A requested dimension of 0 means "keep it". Otherwise the difference between the
            // requested size and the current content panel size is applied to the whole host. For
            // example, a panel 150 wide inside a host 250 wide, with 190 requested, gives a
            // difference of 40 and a host 290 wide.
            var heightDiff = size.Height == 0 ? 0 : size.Height - contentPanel.Height;
            var widthDiff = size.Width == 0 ? 0 : size.Width - contentPanel.Width;

            this.Size = new Size(this.Width + widthDiff, this.Height + heightDiff);
        }

        private void UpdateButtons()
        {
            // The pin button is shown when the control is unpinned and Pinable, or pinned and
            // Unpinable. The close button is shown only when the control is pinned and Closable.
            // With Pinable alone, a pinned host shows neither button.
            pinButton.Visible = (!_pinned && _contentOptions.HasFlag(ContentOptions.Pinable)) || (_pinned && _contentOptions.HasFlag(ContentOptions.Unpinable));
            closeButton.Visible = _pinned && _contentOptions.HasFlag(ContentOptions.Closable);
        }

        #endregion

        #region Implementation of IObjectInvariants

        /// <summary>
        /// Object invariants.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// Component designer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the image list and tooltip, which were created with this container.
            // The child buttons and panels are disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and tooltip texts come from the resource file. The image key names
        /// "PinRight" and "PinBottom" set here are the ones pinButton_Click selects, so renaming
        /// them must be done in both places.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentControlHost));
            this.closeButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonPanel = new TransparentPanel();
            this.pinButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contentPanel = new TransparentPanel();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.ImageList = this.imageList1;
            this.closeButton.Name = "closeButton";
            this.toolTip1.SetToolTip(this.closeButton, resources.GetString("closeButton.ToolTip"));
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Close");
            this.imageList1.Images.SetKeyName(1, "PinRight");
            this.imageList1.Images.SetKeyName(2, "PinBottom");
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonPanel.Controls.Add(this.pinButton);
            this.buttonPanel.Controls.Add(this.closeButton);
            this.buttonPanel.Name = "buttonPanel";
            // 
            // pinButton
            // 
            resources.ApplyResources(this.pinButton, "pinButton");
            this.pinButton.FlatAppearance.BorderSize = 0;
            this.pinButton.ImageList = this.imageList1;
            this.pinButton.Name = "pinButton";
            this.toolTip1.SetToolTip(this.pinButton, resources.GetString("pinButton.ToolTip"));
            this.pinButton.UseVisualStyleBackColor = true;
            this.pinButton.Click += new System.EventHandler(this.pinButton_Click);
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.BackColor = System.Drawing.Color.Transparent;
            this.contentPanel.Name = "contentPanel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.contentPanel);
            this.Name = "ContentControlHost";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
