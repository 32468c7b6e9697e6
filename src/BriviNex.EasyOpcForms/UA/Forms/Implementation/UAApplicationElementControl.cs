/*
 * Shows one OPC-UA application element's fields in text boxes and a combo box, and can write the
 * user's edits back into it. SetControlValue stores the element in _readOnlyApplicationElement and
 * fills the boxes from it. GetControlValue copies the boxes back into that same element only when
 * RequestReadWrite is set and the element is a writable UAApplicationElement.
 * OnRequestReadWriteChanged switches the boxes between an editable look and a borderless,
 * read-only look. RequestReadWrite should be set before SetControlValue, because the application
 * type is written to either the combo box or the read-only text box depending on its value at that
 * moment.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// A control displaying application element information.
    /// </summary>
    [BaseLib.Annotations.Designable]
    [DisplayName(@"OPC-UA Application Element Control")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal partial class UAApplicationElementControl : UserValueControl
    {
        /// <summary>
        /// Value of the control.
        /// </summary>
        [CanBeNull]
        private IUAReadOnlyApplicationElement _readOnlyApplicationElement;

        /// <summary>
        /// Initializes a new instance of the control.
        /// </summary>
        public UAApplicationElementControl()
        {
            InitializeComponent();
        }

        #region Methods

        #region Property implementations

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Gets whether the control handles null value.
        /// </summary>
        public override bool IsNullable
        {
            // The control never accepts a null value, so callers should supply an element.
            get { return false; }
        }

        /// <summary>
        /// Gets whether the control handles polymorphic values.
        /// </summary>
        public override bool IsPolymorphic
        {
            get{ return false; }
        }
        // ReSharper restore PossibleNullReferenceException

        #endregion

        #region Value handling

        /// <summary>
        /// Gets the value from the control.
        /// </summary>
        /// <returns>Value.</returns>
        public override object GetControlValue()
        {
            if (RequestReadWrite)
            {
                // Elements that are only IUAReadOnlyApplicationElement fail this test and are
                // returned unchanged, even in read-write mode.
                if (_readOnlyApplicationElement is UAApplicationElement readWriteElement)
                {
                    readWriteElement.ApplicationUriString = applicationUriStringTextBox.Text ?? "";
                    // The combo box index is cast straight to the enum, so the item order in the
                    // designer must match the enum values; with no selection, the index is -1.
                    readWriteElement.ApplicationType = (UAApplicationTypes) applicationTypeComboBox.SelectedIndex;
                    readWriteElement.ApplicationName = applicationNameTextBox.Text ?? "";
                    readWriteElement.ProductUriString = productUriTextBox.Text ?? "";
                    // Capabilities are split on commas, trimmed, and blank pieces dropped; for
                    // example "a, ,b" gives the two entries "a" and "b", and empty text gives an
                    // empty collection.
                    readWriteElement.ServerCapabilities = new BaseLib.Collections.Specialized.StringCollection((serverCapabilitiesTextBox.Text ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length != 0));
                    // One URI per line; empty lines are removed before trimming, so two URIs
                    // separated by a blank line give two entries.
                    readWriteElement.DiscoveryUriStrings = new BaseLib.Collections.Specialized.StringCollection((discoveryUriStringsTextBox.Text ?? "").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                }
            }

            // The same instance that was passed to SetControlValue is returned, updated in place
            // rather than copied.
            return _readOnlyApplicationElement;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">Value.</param>
        public override void SetControlValue(object value)
        {
            // A value of another type makes this cast throw; a null value leaves the boxes showing
            // whatever they held before.
            _readOnlyApplicationElement = (IUAReadOnlyApplicationElement) value;
            
            if (_readOnlyApplicationElement != null)
            {
                applicationUriStringTextBox.Text = _readOnlyApplicationElement.ApplicationUriString;
                if (RequestReadWrite)
                    applicationTypeComboBox.SelectedIndex = (int) _readOnlyApplicationElement.ApplicationType;
                else
                {
                    // This order mirrors the combo box items, so the enum's integer value indexes
                    // it; a value outside 0 to 7 throws.
                    string[] applicationTypeNames = {"None", "Server", "Client", "Client Or Server", "Discovery Server",
                        "Discovery Server Or Server", "Discovery Server Or Client", "All"};
                    applicationTypeTextBox.Text = applicationTypeNames[(int)_readOnlyApplicationElement.ApplicationType];
                }
                applicationNameTextBox.Text = _readOnlyApplicationElement.ApplicationName;
                productUriTextBox.Text = _readOnlyApplicationElement.ProductUriString;
                // Joined with the same separator that GetControlValue splits on, so text shown
                // here reads back as the same list.
                serverCapabilitiesTextBox.Text = string.Join(",", _readOnlyApplicationElement.ServerCapabilities);
                discoveryUriStringsTextBox.Text = string.Join(Environment.NewLine, _readOnlyApplicationElement.DiscoveryUriStrings);
            }
        }
        #endregion

        /// <summary>
        /// Called when the RequestReadWrite property changes.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);

            // Editable boxes use the window background with a border; read-only ones blend into
            // the control background.
            var backColor = Color.FromKnownColor(RequestReadWrite ? KnownColor.Window : KnownColor.Control);
            var borderStyle = RequestReadWrite ? BorderStyle.FixedSingle : BorderStyle.None;

            applicationUriStringTextBox.BackColor = backColor;
            applicationUriStringTextBox.BorderStyle = borderStyle;
            applicationUriStringTextBox.ReadOnly = !RequestReadWrite;
            // The 3-pixel shift realigns the text when the border is added or removed; two
            // opposite changes cancel out, bringing the box back to its original position.
            applicationUriStringTextBox.MoveBy(0, RequestReadWrite ? -3 : +3);

            // The combo box is used for editing, while the hidden-by-default text box shows the
            // type name in read-only mode.
            applicationTypeComboBox.Visible = RequestReadWrite;
            applicationTypeTextBox.Visible = !RequestReadWrite;

            applicationNameTextBox.BackColor = backColor;
            applicationNameTextBox.BorderStyle = borderStyle;
            applicationNameTextBox.ReadOnly = !RequestReadWrite;
            applicationNameTextBox.MoveBy(0, RequestReadWrite ? -3 : +3);

            productUriTextBox.BackColor = backColor;
            productUriTextBox.BorderStyle = borderStyle;
            productUriTextBox.ReadOnly = !RequestReadWrite;
            productUriTextBox.MoveBy(0, RequestReadWrite ? -3 : +3);

            serverCapabilitiesTextBox.BackColor = backColor;
            serverCapabilitiesTextBox.BorderStyle = borderStyle;
            serverCapabilitiesTextBox.ReadOnly = !RequestReadWrite;
            serverCapabilitiesTextBox.MoveBy(0, RequestReadWrite ? -3 : +3);

            discoveryUriStringsTextBox.BackColor = backColor;
            discoveryUriStringsTextBox.BorderStyle = borderStyle;
            discoveryUriStringsTextBox.ReadOnly = !RequestReadWrite;
            discoveryUriStringsTextBox.MoveBy(0, RequestReadWrite ? -3 : +3);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
