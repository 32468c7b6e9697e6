using System;
using System.ComponentModel;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.OperationModel.Generic.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    public partial class UriStringInput
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public UriStringInput()
        {
            InitializeComponent();
            // Keeps the designer text "..." and width so they can be restored when the default
            // action is turned back on.
            this._defaultActionText = this.kryptonDropButton1.Values.Text;
            this._dropButtonFullWidth = this.kryptonDropButton1.Width;
        }

        /// <summary>
        /// Description for the default action button.
        /// </summary>
        [CanBeNull]
        public string DefaultActionDescription
        {
            get { return this.toolTip1.GetToolTip(this.kryptonDropButton1); }
            set { this.toolTip1.SetToolTip(this.kryptonDropButton1, value); }
        }

        /// <summary>
        /// Gets or sets the text for the default action button.
        /// </summary>
        [CanBeNull]
        public string DefaultActionText
        {
            get { return _defaultActionText; }
            set
            {
                // Equal values return early, so the button text is not rewritten.
                if (value == _defaultActionText)
                    return;
                _defaultActionText = value;
                UpdateDropButtonText();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the default action button is enabled.
        /// </summary>
        public bool EnableDefaultAction
        {
            get { return kryptonDropButton1.Splitter; }
            set
            {
                if (value == kryptonDropButton1.Splitter)
                    return;
                kryptonDropButton1.Splitter = value;
                // On, the button gets its designer width back (32); off, it shrinks to 15 pixels.
                kryptonDropButton1.Width = kryptonDropButton1.Splitter ? _dropButtonFullWidth : 15;
                UpdateDropButtonText();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text box in the control can be edited.
        /// </summary>
        public bool ReadOnly
        {
            get { return this.textBox1.ReadOnly; }
            set { this.textBox1.ReadOnly = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the drop button should be shown.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowDropButton
        {
            get
            {
                return _showDropButton;
            }
            set
            {
                if (value == _showDropButton)
                    return;
                bool oldValue = _showDropButton;
                _showDropButton = value;
                OnShowDropButtonChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the current text in the text component of the control.
        /// </summary>
        [CanBeNull]
        public override string Text
        {
            get { return this.textBox1.Text; }
            set { this.textBox1.Text = value; }
        }

        /// <summary>
        /// Occurs when the context menu is opening.
        /// </summary>
        [Browsable(true)]
        [field: NonSerialized]
        public event ValueEventHandler<KryptonContextMenuItemCollection> ContextMenuOpening;

        /// <summary>
        /// Occurs when the default action has been invoked.
        /// </summary>
        [Browsable(true)]
        [field: NonSerialized]
        public event HandledEventHandler DefaultActionInvoked;

        /// <exclude />
        [Browsable(true)]
        [field: NonSerialized]
        public event EventHandler TextChanged;

        private void kryptonContextMenu1_Opening([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            KryptonContextMenuItemCollection dynamicMenuItems = kryptonContextMenuItems1.Items;
            // The menu is rebuilt on every opening: cleared, then filled by handlers; if none add
            // items, opening is cancelled so an empty menu never shows.
            dynamicMenuItems.Clear();
            OnContextMenuOpening(new ValueEventArgs<KryptonContextMenuItemCollection>(dynamicMenuItems));
            if (dynamicMenuItems.Count == 0)
                e.Cancel = true;
        }

        private void kryptonDropButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.OnDefaultActionInvoked(new HandledEventArgs());
        }

        private void OnContextMenuOpening([NotNull] ValueEventArgs<KryptonContextMenuItemCollection> e)
        {
            ContextMenuOpening?.Invoke(this, e);
        }

        private void OnDefaultActionInvoked([NotNull] HandledEventArgs e)
        {
            DefaultActionInvoked?.Invoke(this, e);
        }

        private void OnShowDropButtonChanged(bool oldValue)
        {
            this.kryptonDropButton1.Visible = _showDropButton;
            // Example: with a 32-pixel button, showing it shrinks the text box by 32 and hiding it
            // widens the box by 32.
            var widthChange = this.kryptonDropButton1.Width;
            if (_showDropButton)
                widthChange = -widthChange;
            this.textBox1.Size = new System.Drawing.Size(textBox1.Size.Width + widthChange, textBox1.Size.Height);
        }

        private void OnTextChanged()
        {
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void textBox1_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Text box edits are relayed as this control's TextChanged, including changes made
            // through Text.
            this.OnTextChanged();
        }

        private void UpdateDropButtonText()
        {
            // The stored text is shown only while Splitter is on; otherwise the button shows no
            // text but the stored value is kept.
            this.kryptonDropButton1.Values.Text = this.kryptonDropButton1.Splitter ? _defaultActionText : null;
        }
    }
}
