using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Base class for a pane in a pane owner.
    /// </summary>
    internal class BasePaneDescriptor : IPaneDescriptor
    {
        private bool _enabled;
        private bool _visible;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BasePaneDescriptor([NotNull] string name, [NotNull] Panel panel, bool currentPanelVisible)
        {
            Name = name;
            Panel = panel;
            _visible = currentPanelVisible;
            // Forces the panel to match the given start state without raising VisibleChanged,
            // since no handler can be attached yet.
            Panel.Visible = _visible;
        }

        /// <summary>
        /// Underlying <see cref="Panel" />
        /// </summary>
        [NotNull]
        public Panel Panel { get; }

        [MustUseReturnValue]
        public override string ToString()
        {
            // Invariant culture keeps the text the same on every locale; reading OnOff here may
            // call into the owner.
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1}, Visible={2}, OnOff={3})", GetType().Name, Name, Visible, OnOff);
        }

        // ----------------------------------------------------------------------------------------
        // IPaneDescriptor interface

        /// <summary>
        /// Gets or sets a value indicating which borders are docked to a <see cref="Panel" /> and how it is resized with its parent.
        /// </summary>
        public DockStyle Dock
        {
            get { return Panel.Dock; }
            set { Panel.Dock = value; }
        }

        /// <summary>
        /// Controls whether the pane can be turned off and on by its owner.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            // Setting Enabled also sets Visible to the same value, so disabling always hides the
            // pane and enabling always shows it, whatever its previous on/off state.
            set
            {
                _enabled = value;
                Visible = _enabled;
            }
        }

        /// <summary>
        /// Gets / Sets the height.
        /// </summary>
        public int Height
        {
            get { return Panel.Height; }
            set { Panel.Height = value; }
        }

        /// <summary>
        /// Gets or sets the minimum size of the <see cref="Panel" /> control.
        /// </summary>
        public Size MinimumSize
        {
            get { return Panel.MinimumSize; }
            set { Panel.MinimumSize = value; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets a value indicating whether the pane is currently "on" - visible and enabled.
        /// </summary>
        public virtual bool OnOff
        {
            // "On" needs the pane visible; when visible, the owner decides, and with no owner a
            // visible pane counts as on.
            get
            {
                if (_visible)
                    return Owner?.IsTurnedOnOff(this) ?? true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the owner.
        /// </summary>
        public IPaneOwner Owner { get; set; }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        public Padding Padding
        {
            get { return Panel.Padding; }
            set { Panel.Padding = value; }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public Size Size
        {
            get { return Panel.Size; }
            set { Panel.Size = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the pane is visible.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Only a real change updates the panel and raises VisibleChanged; assigning the
                // current value does nothing.
                if (_visible != value)
                {
                    _visible = value;
                    Panel.Visible = _visible;
                    OnVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Visible" /> property value changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler VisibleChanged;

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int Width
        {
            get { return Panel.Width; }
            set { Panel.Width = value; }
        }

        /// <summary>
        /// Asks the owner first and falls back to setting Visible itself only if the owner did not
        /// reach the requested state, so a pane with no owner (or one the owner ignores) still
        /// toggles. Returns at once when already in the requested state, so no owner call or event
        /// fires.
        /// </summary>
        public void TurnOnOff(bool onOff)
        {
            if (OnOff == onOff)
                return;
            Owner?.TurnOnOff(this, onOff);
            if (OnOff != onOff)
                Visible = onOff;
        }

        /// <summary>
        /// Raises VisibleChanged with empty arguments; does nothing when no handler is attached.
        /// </summary>
        protected void OnVisibleChanged()
        {
            VisibleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
