using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a control that displays a (potentially polymorphic) value and may offer the user a UI to change it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [Designable(false)]
    [DisplayName("Polymorphic Value Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public partial class PolymorphicValueControl : UserValueControl, global::System.ComponentModel.ISupportInitialize
    {
        private bool _initializing;
        [CanBeNull] private Control _innerControl;

        /// <summary>
        /// A dictionary of value controls for individual types.
        /// </summary>
        /// <remarks>
        /// If the actual dynamic type of the controlled value is not found in the dictionary, the <see cref="System.Collections.Generic.IDictionary{TKey,TValue}.Values"/> of the dictionary are iterated and compared with &quot;is&quot;; the last match in the iteration order ends up being used.
        /// </remarks>
        [NotNull]
        [ElementsNotNull]
        private readonly ObservableDictionary<Type, Control> _innerControlDictionary = new ObservableDictionary<Type, Control>();

        private readonly int _panelSizeDeltaX;
        private readonly int _panelSizeDeltaY;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolymorphicValueControl"/> class.
        /// </summary>
        public PolymorphicValueControl()
        {
            InitializeComponent();

            // From here on, every add, remove or replace in the dictionary triggers a refresh
            // unless BeginInit is in effect.
            _innerControlDictionary.CollectionChanged += InnerControlDictionaryOnCollectionChanged;

            // Runs after InitializeComponent, because panel1 exists only from then on. The
            // designer sizes give 1518 - 1514 = 4 and 1091 - 1046 = 45, so an editor of 300x200
            // later yields a control of 304x245.
            _panelSizeDeltaX = Size.Width - this.panel1.Size.Width;
            _panelSizeDeltaY = Size.Height - this.panel1.Size.Height;
        }

        private static int GetCommonIdOrDefault([NotNull] IEnumerable<IValueControl> valueControls)
        {
            IEnumerable<IValueControl> valueControlsList = valueControls.MemoizeAll();

            // An empty dictionary and mixed ids both give 0. Ids 3 and 3 give 3, while 3 and 5
            // give 0.
            if (!valueControlsList.Any())
            {
                return 0;
            }

            int firstId = valueControlsList.First().PageId;

            if (!valueControlsList.Skip(1).All(control => control.PageId == firstId))
            {
                return 0;
            }

            return firstId;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>
        /// Dictionary of value controls for individual types.
        /// </summary>
        /// <remarks>
        /// If the actual dynamic type of the controlled value is not found in the dictionary, the <see cref="System.Collections.Generic.IDictionary{TKey,TValue}.Values"/> of the dictionary are iterated and compared with &quot;is&quot;; the last match in the iteration order ends up being used.
        /// </remarks>
        [ElementsNotNull]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IDictionary<Type, Control> InnerControlDictionary => _innerControlDictionary;

        [MustUseReturnValue]
        public override string ToString()
        {
            // With three editors this gives "PolymorphicValueControl(3)".
            return string.Format("{0}({1})", nameof(PolymorphicValueControl), this.InnerControlDictionary.Count);
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // Dictionary changes between BeginInit and EndInit are folded into this one refresh,
            // which is skipped at design time.
            _initializing = false;
            if (!DesignMode)
            {
                RefreshControl();
            }
        }

        #endregion

        #region IValueControl Members

        /// <summary>
        /// A value indicating whether the controlled <see cref="UserValueControl.ValueObject"/> can become a null reference.
        /// </summary>
        public override bool IsNullable
        {
            // An empty dictionary is nullable only when RequestNullable is set.
            get { return RequestNullable || _innerControlDictionary.Any(pair => ((IValueControl)pair.Value).IsNullable); }
        }

        /// <summary>
        /// A value indicating whether the type of the control can be changed at run-time (at present, always returns <see langword="true"/>).
        /// </summary>
        [DefaultValue(true)]
        public override bool IsPolymorphic
        {
            get { return true; }
        }

        /// <summary>
        /// A value that reflects whether the control will allow the user to modify the controlled <see cref="UserValueControl.ValueObject"/> (the value is <see langword="false"/> for when the control is read-only).
        /// </summary>
        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite
        {
            // An empty dictionary reports read-only.
            get { return _innerControlDictionary.Any(pair => ((IValueControl)pair.Value).IsReadWrite); }
        }

        /// <summary>
        /// A common canonical identifier of the wizard page(s) used to edit the control's value.
        /// </summary>
        public override int PageId
        {
            get { return GetCommonIdOrDefault(InnerControlDictionary.Values.Cast<IValueControl>()); }
        }

        /// <summary>
        /// A function returning the current value of the control (<see cref="UserValueControl.ValueObject"/>).
        /// </summary>
        /// <returns>
        /// The current value of the control.
        /// </returns>
        public override object GetControlValue()
        {
            return InnerControlValue;
        }

        /// <summary>
        /// A method setting the value on the control (<see cref="UserValueControl.ValueObject"/>).
        /// </summary>
        /// <param name="value">
        /// The value to be set on the control.
        /// </param>
        public override void SetControlValue(object value)
        {
            var type = value?.GetType();
            // An exact type match is preferred; otherwise the last dictionary key the value is an
            // instance of is used. A null value matches the "None" entry only when
            // RequestNullable added it. With no match the index is -1, the selection clears and
            // the inner control becomes null.
            int index = typeComboBox.Items.FindIndex(item => ((KeyValuePair<Type, string>)item).Key == type);
            if (index < 0 && value != null)
            {
                Type baseKey = _innerControlDictionary.Keys.LastOrDefault(key => key.IsInstanceOfType(value));
                if (baseKey != null)
                {
                    index = typeComboBox.Items.FindIndex(item => ((KeyValuePair<Type, string>)item).Key == baseKey);
                }
            }
            // This must come before the value is stored. The selection change swaps InnerControl,
            // so the value goes to the editor for its own type.
            typeComboBox.SelectedIndex = index;

            InnerControlValue = value;
        }

        /// <summary>
        /// The actual value from the control.
        /// </summary>
        /// <value>
        /// The actual value from the control.
        /// </value>
        [CanBeNull]
        private object InnerControlValue
        {
            // With no inner control, the getter returns null and the setter drops the value.
            get { return ((IValueControl)_innerControl)?.GetControlValue(); }
            set { ((IValueControl)_innerControl)?.SetControlValue(value); }
        }

        #endregion

        /// <summary>
        /// The selected inner control.
        /// </summary>
        [CanBeNull]
        public Control InnerControl
        {
            get { return _innerControl; }
            set
            {
                // Reassigning the same editor does not rebuild the panel.
                if (value == _innerControl)
                    return;

                Control oldValue = _innerControl;
                _innerControl = value;
                OnInnerControlChanged(oldValue);
            }
        }

        /// <summary>
        /// "Event handler" method for the <see cref="INotifyCollectionChanged.CollectionChanged"/> event.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.
        /// </param>
        private void InnerControlDictionaryOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            if (!_initializing)
            {
                RefreshControl();
            }
        }

        /// <summary>
        /// Called when the inner control changes.
        /// </summary>
        /// <param name="oldValue">
        /// The former control.
        /// </param>
        private void OnInnerControlChanged([CanBeNull] Control oldValue)
        {
            RefreshPanel();
        }

        /// <summary>
        /// Refresh control itself based on the content of the inner control dictionary.
        /// </summary>
        private void RefreshControl()
        {
            // Width and height are maximised separately. Editors of 300x200 and 250x400 give a
            // content size of 300x400.
            if (AutoSize)
            {
                // Determine the size of the contents display
                Size size = new Size(0, 0);
                foreach (var pair in _innerControlDictionary)
                {
                    Control control = pair.Value;
                    size.Width = Math.Max(size.Width, control.Width);
                    size.Height = Math.Max(size.Height, control.Height);
                }

                // Then set this control's size
                Size = new Size(size.Width + _panelSizeDeltaX, size.Height + _panelSizeDeltaY);
            }
            // Captured while the current editor still holds it, before the combo box is cleared
            // and rebuilt.
            var value = GetControlValue();

            // Rebuild the type combo box.
            typeComboBox.Items.Clear();
            var typeNamePairs = _innerControlDictionary.Keys.Select(type
                => new KeyValuePair<Type, string>(type, type.GetDisplayName()));
            if (RequestNullable)
            {
                // The null key stands for no value and is sorted by its display text along with
                // the type names.
                typeNamePairs = typeNamePairs.AppendOne(new KeyValuePair<Type, string>(null, "None"));
            }
            object[] items = typeNamePairs.OrderBy(pair => pair.Value).Select(pair => (object) pair).ToArray();
            typeComboBox.Items.AddRange(items);

            foreach (var pair in _innerControlDictionary)
            {
                IValueControl widget = (IValueControl)pair.Value;
                if (widget.GetControlValue() == null)
                {
                    // Each key type needs a public parameterless constructor, or
                    // Activator.CreateInstance throws.
                    object objectValue = Activator.CreateInstance(pair.Key);
                    widget.SetControlValue(objectValue);
                }
                // With no current value, the first editor's value in dictionary order is adopted.
                // While editors exist, a refresh therefore tends to select a type rather than
                // "None".
                if (value == null)
                {
                    value = widget.GetControlValue();
                }
            }
            // Re-selects the combo entry for the value's type and puts the value into that editor.
            SetControlValue(value);
        }

        /// <summary>
        /// Refresh the contents of the panel based on the currently selected inner control.
        /// </summary>
        private void RefreshPanel()
        {
            // Controls.Clear detaches the old editor without disposing it. The dictionary still
            // holds it so it can be shown again.
            panel1.Controls.Clear();
            if (_innerControl != null)
            {
                panel1.Controls.Add(_innerControl);
            }
        }

        /// <summary>
        /// "Event handler" method for the <see cref="ComboBox.SelectedIndexChanged"/> event.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// <see cref="EventArgs" /> instance containing the event data.
        /// </param>
        private void typeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] global::System.EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the nullable cast gives null.
            var pair = (KeyValuePair<Type, string>?)typeComboBox.SelectedItem;
            Type type = pair?.Key;

            Control innerControl = null;
            if (type != null)
            {
                // The "None" entry has a null key and skips the lookup. A missing key leaves
                // innerControl null, so the panel ends up empty.
                _innerControlDictionary.TryGetValue(type, out innerControl);
            }
            InnerControl = innerControl;
        }

        #region Design Contract

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Design Contract
    }
}
