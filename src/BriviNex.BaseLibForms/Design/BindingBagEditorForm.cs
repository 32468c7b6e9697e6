using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveBinding;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// The dialog in which the <see cref="BindingBagEditor"/> edits a list of bindings: a list of the bindings on the
    /// left, a property grid for the selected binding on the right, and Add/Remove buttons.
    /// </summary>
    public class BindingBagEditorForm : Form
    {
        [NotNull] private readonly ListBox _listBox;
        [NotNull] private readonly PropertyGrid _propertyGrid;
        [NotNull] private readonly Button _addButton;
        [NotNull] private readonly Button _removeButton;
        [CanBeNull] private List<AbstractBinding> _bindingList;

        public BindingBagEditorForm()
        {
            Text = "Binding Bag Editor";
            Size = new Size(720, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            _listBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, Name = "bindingsListBox" };
            _listBox.SelectedIndexChanged += (sender, args) => UpdateSelection();
            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, Name = "propertyGrid" };
            _propertyGrid.PropertyValueChanged += (sender, args) => _listBox.Refresh();

            _addButton = new Button { Text = "&Add", AutoSize = true, Name = "addButton" };
            _addButton.Click += AddButtonOnClick;
            _removeButton = new Button { Text = "&Remove", AutoSize = true, Name = "removeButton" };
            _removeButton.Click += RemoveButtonOnClick;
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "okButton" };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "cancelButton" };
            AcceptButton = okButton;
            CancelButton = cancelButton;

            var leftButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            leftButtons.Controls.AddRange(new Control[] { _addButton, _removeButton });
            var splitContainer = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 260 };
            splitContainer.Panel1.Controls.Add(_listBox);
            splitContainer.Panel1.Controls.Add(leftButtons);
            splitContainer.Panel2.Controls.Add(_propertyGrid);
            var bottomButtons = new FlowLayoutPanel
                { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            bottomButtons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(splitContainer);
            Controls.Add(bottomButtons);
            UpdateSelection();
        }

        /// <summary>Whether a binding's target may be changed in the dialog.</summary>
        [DefaultValue(true)]
        public bool AllowChangeTarget { get; set; } = true;

        /// <summary>The editor that creates new bindings and adds them to the container.</summary>
        [CanBeNull]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingBagEditor BindingBagEditor { get; set; }

        /// <summary>The list of bindings being edited (edited in place).</summary>
        [CanBeNull]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<AbstractBinding> BindingList
        {
            get => _bindingList;
            set
            {
                _bindingList = value;
                RefreshList(null);
            }
        }

        private void AddButtonOnClick([CanBeNull] object sender, [NotNull] EventArgs e)
        {
            if (BindingBagEditor == null)
            {
                MessageBox.Show(this, Resource1.BindingBagEditorForm_CreateItem_NullBindingBagEditor, Text);
                return;
            }
            if (BindingBagEditor.BindingProvider == null)
            {
                MessageBox.Show(this, Resource1.BindingBagEditorForm_CreateItem_NullBindingProvider, Text);
                return;
            }
            var types = BindingBagEditor.GetNewItemTypes().ToList();
            if (types.Count == 0)
            {
                MessageBox.Show(this, Resource1.BindingBagEditorForm_NoBindingTypesAvailable + Environment.NewLine +
                    Resource1.BindingBagEditorForm_NoBindingTypesAvailable_Details, Text);
                return;
            }
            var type = types.Count == 1 ? types[0] : ChooseType(types);
            if (type == null)
                return;
            var item = BindingBagEditor.CreateItem(type);
            BindingBagEditor.OnAddingItem(item);
            if (item is AbstractBinding binding)
            {
                _bindingList ??= new List<AbstractBinding>();
                _bindingList.Add(binding);
                RefreshList(binding);
            }
        }

        [CanBeNull]
        private Type ChooseType([NotNull] List<Type> types)
        {
            var menu = new ContextMenuStrip();
            Type chosen = null;
            foreach (var type in types)
            {
                var localType = type;
                menu.Items.Add(type.Name, null, (o, args) => chosen = localType);
            }
            var closed = false;
            menu.Closed += (o, args) => closed = true;
            menu.Show(_addButton, new Point(0, _addButton.Height));
            while (!closed && !IsDisposed)
                Application.DoEvents();
            menu.Dispose();
            return chosen;
        }

        private void RemoveButtonOnClick([CanBeNull] object sender, [NotNull] EventArgs e)
        {
            if (_bindingList == null || !(_listBox.SelectedItem is AbstractBinding binding))
                return;
            _bindingList.Remove(binding);
            RefreshList(null);
        }

        private void RefreshList([CanBeNull] AbstractBinding toSelect)
        {
            _listBox.BeginUpdate();
            _listBox.Items.Clear();
            if (_bindingList != null)
                foreach (var binding in _bindingList)
                    _listBox.Items.Add(binding);
            _listBox.EndUpdate();
            if (toSelect != null)
                _listBox.SelectedItem = toSelect;
            else if (_listBox.Items.Count > 0)
                _listBox.SelectedIndex = 0;
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            _propertyGrid.SelectedObject = _listBox.SelectedItem;
            _removeButton.Enabled = _listBox.SelectedItem != null;
        }
    }
}
