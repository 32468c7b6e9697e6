using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A specialized control that contains a matrix of Check boxes.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class CheckBoxGrid : TableLayoutPanel, ISupportInitialize
    {
        /// <summary>
        /// Default value for the Control Margin property.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static readonly Padding DefaultControlMargin = new Padding(3, 0, 3, 0);

        private Appearance _controlAppearance;
        private FlatStyle _controlFlatStyle;
        private bool _dirty;

        private Padding _controlMargin = DefaultControlMargin;
        private bool _controlUseVisualStyles = true;
        private bool _initializing;
        [NotNull]
        private readonly ToolTip2 _toolTip2 = new ToolTip2();
        private bool _showLed;

        /// <summary>
        /// Contains the "Check" values of the individual controls.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<bool> Checked { get; } = new ObservableCollection<bool>();

        /// <summary>
        /// Contains the "Text" values of the individual controls.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<string> Texts { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Contains the "ToolTipText" values of the individual controls.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<string> ToolTipTexts { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxGrid"/> class.
        /// </summary>
        public CheckBoxGrid()
        {
            Checked.CollectionChanged += CheckedOnCollectionChanged;
            Texts.CollectionChanged += TextsOnCollectionChanged;
            ToolTipTexts.CollectionChanged += ToolTipTextsOnCollectionChanged;
        }

        /// <summary>
        /// Gets or sets a value that determines the appearance of the <see cref="CheckBox"/> controls in the grid.
        /// </summary>
        [DefaultValue(Appearance.Normal)]
        public Appearance ControlAppearance
        {
            get { return _controlAppearance; }
            set
            {
                // Skipping equal values avoids rebuilding every check box when nothing changed;
                // the same holds for the other grid property setters.
                if (value == _controlAppearance)
                    return;
                Appearance oldValue = _controlAppearance;
                _controlAppearance = value;
                OnControlAppearanceChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="FlatStyle"/> enumeration value that determines the flat style appearance of the <see cref="CheckBox"/> controls in the grid.
        /// </summary>
        [DefaultValue(FlatStyle.Flat)]
        public FlatStyle ControlFlatStyle
        {
            get { return _controlFlatStyle; }
            set
            {
                if (value == _controlFlatStyle)
                    return;
                FlatStyle oldValue = _controlFlatStyle;
                _controlFlatStyle = value;
                OnControlFlatStyleChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines the Margin property of the <see cref="CheckBox"/> controls in the grid.
        /// </summary>
        public Padding ControlMargin
        {
            get { return _controlMargin; }
            set
            {
                if (value == _controlMargin)
                    return;
                Padding oldValue = _controlMargin;
                _controlMargin = value;
                OnControlMarginChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets the collection of controls contained within the <see cref="CheckBoxGrid"/>.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public new TableLayoutControlCollection Controls
        {
            // NOTE: This form of declaration is necessary to permit the attributes to appear on the "virtual" property.
            get { return base.Controls; }
        }

        /// <summary>
        /// Gets or sets a value that determines whether UseVisualStyleBackColor property of the <see cref="CheckBox"/> controls in the grid should be set to false.
        /// </summary>
        [DefaultValue(true)]
        public bool ControlUseVisualStyles
        {
            get { return _controlUseVisualStyles; }
            set
            {
                if (value == _controlUseVisualStyles)
                    return;
                bool oldValue = _controlUseVisualStyles;
                _controlUseVisualStyles = value;
                OnControlUseVisualStylesChanged(oldValue);
            }
        }

        /// <summary>
        /// A value that indicates whether the controls should show LED.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowLed
        {
            get { return _showLed; }
            set
            {
                if (value == _showLed)
                    return;
                bool oldValue = _showLed;
                _showLed = value;
                OnShowLedChanged(oldValue);
            }
        }

        /// <summary>
        /// Signals the object that initialization is beginning.
        /// </summary>
        public void BeginInit()
        {
            // While initializing, every change only marks the grid dirty, so a designer loading
            // many values triggers one rebuild in EndInit instead of one per value.
            _initializing = true;
            // Cleared here so that EndInit rebuilds only if something changed during this init
            // block.
            _dirty = false;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            if (_dirty)
            {
                // The rebuild reads the current Texts, Checked and ToolTipTexts, so changes to any
                // of them made during init are picked up.
                UpdateControls();
            }
        }

        /// <summary>
        /// Creates a checkbox control.
        /// </summary>
        /// <param name="index">The index of the control.</param>
        /// <param name="text">The text of the control.</param>
        /// <returns>The checkbox control.</returns>
        /// <remarks>
        /// This method should only be called from OnUpdateControls.
        /// </remarks>
        [NotNull]
        protected virtual CheckBox CreateCheckBox(int index, [NotNull] string text)
        {
            // The index must address an entry of Texts; Checked and ToolTipTexts may be shorter.
            Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
            Always.Requires(index < Texts.Count, nameof(index));
            Always.RequiresNotNull(text, nameof(text));

            CheckBox checkBox;
            if (ShowLed)
            {
                checkBox = new CheckBoxWithLed
                {
                    LedStyle = BaseLib.Forms.IndustrialCtrls.Led.LBLed.LedStyle.Rectangular
                };
            }
            else
            {
                checkBox = new CheckBox();
            }

            checkBox.Appearance = ControlAppearance;
            checkBox.AutoCheck = true;
            checkBox.BackColor = SystemColors.ButtonFace;
            // A missing Checked entry makes the box start unchecked.
            checkBox.Checked = index < Checked.Count && Checked[index];
            checkBox.FlatStyle = ControlFlatStyle;
            checkBox.Margin = ControlMargin;
            checkBox.Text = text;
            checkBox.CheckedChanged += CheckBoxOnCheckedChanged;

            // Visual styles are turned off only for System flat style; with other styles this
            // setting has no effect.
            if (!ControlUseVisualStyles && (checkBox.FlatStyle == FlatStyle.System))
                checkBox.DisableVisualStyles();

            return checkBox;
        }

        /// <summary>
        /// Called when the collection of "Check" values of the individual controls is changed.
        /// </summary>
        /// <param name="e">
        /// A <see cref="NotifyCollectionChangedEventArgs"/> that contains the event data.
        /// </param>
        protected virtual void OnCheckedCollectionChanged([NotNull] NotifyCollectionChangedEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            // Only pushes the check states onto the existing boxes; the set of boxes stays as is.
            UpdateChecked();
        }

        private void CheckBoxOnCheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // The position in Controls matches the position in Texts and Checked because
            // UpdateControls adds one box per text, in order, and nothing else. Writing Checked
            // raises CollectionChanged, which writes the states back to the boxes; CheckBox raises
            // CheckedChanged only when its value actually changes, so this does not loop.
            int index = Controls.IndexOf(checkBox);
            Checked[index] = checkBox.Checked;
        }

        private void CheckedOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            OnCheckedCollectionChanged(e);
        }

        private void OnControlAppearanceChanged(Appearance oldValue)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void OnControlFlatStyleChanged(FlatStyle oldValue)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void OnControlMarginChanged(Padding oldValue)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void OnControlUseVisualStylesChanged(bool oldValue)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void OnShowLedChanged(bool oldValue)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void TextsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            // Make them of the same length.
            while (Texts.Count < Checked.Count)
            {
                // Trims from the end. With 3 texts and 5 states, indices 3 and 4 are removed; with
                // 5 texts and 3 states, two false entries are appended. Each change raises
                // Checked's own CollectionChanged.
                Checked.RemoveAt(Texts.Count);
            }

            while (Texts.Count > Checked.Count)
            {
                Checked.Add(false);
            }

            // The length of Checked is matched to Texts even during init; only the rebuild is
            // deferred.
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void ToolTipTextsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            if (_initializing)
            {
                _dirty = true;
                return;
            }

            UpdateControls();
        }

        private void UpdateChecked()
        {
            for (int index = 0; index < Controls.Count && index < Checked.Count; index++)
            {
                CheckBox checkBox = (CheckBox)Controls[index];
                checkBox.Checked = Checked[index];
            }
        }

        private void UpdateControls()
        {
            // Any property or collection change rebuilds all boxes from scratch, so new values
            // only reach the boxes through this method.
            Controls.Clear();
            for (int index = 0; index < Texts.Count; index++)
            {
                string text = Texts[index];
                var checkBox = CreateCheckBox(index, text);
                Controls.Add(checkBox);
                // ToolTipTexts may be shorter than Texts; boxes without an entry get a null
                // tooltip.
                string toolTipText = (index < ToolTipTexts.Count) ? ToolTipTexts[index] : null;
                _toolTip2.SetToolTip(checkBox, toolTipText);
            }
        }

        /// <summary>
        /// Resets the ControlMargin property to its default value.
        /// </summary>
        protected void ResetControlMargin()
        {
            ControlMargin = DefaultControlMargin;
        }

        /// <summary>
        /// Determines whether the ControlMargin property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the ControlMargin property should be persisted; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeControlMargin()
        {
            // The designer persists ControlMargin only when it differs from 3,0,3,0.
            // ResetControlMargin pairs with this by the designer's naming convention.
            return ControlMargin != DefaultControlMargin;
        }
    }
}
