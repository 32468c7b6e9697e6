/*
 * Wraps a drop-down-list combo box that shows the names of an enumerated type and exposes the
 * chosen field as a boxed enum in Value. Setting EnumTypeName, or EnumType, which stores the
 * assembly-qualified name, clears the list and refills it with display-name and value pairs.
 * Choosing an item sets Value. Setting Value raises ValueChanged and then selects the matching
 * item, appending one if none matches. A flag stops selection handling from re-entering when Value
 * pushes a selection back into the combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A combo box that allows the user to select a field name of an enumerated type.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class EnumComboBox : UserControl
    {
        #region Public properties

        /// <summary>
        /// Specifies the enumerated type to list the contents of. This is a design-time only property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Type EnumType
        {
            [DebuggerStepThrough]
            get
            {
                // The type is resolved from the stored name on every read; an empty name gives
                // null without any lookup.
                if (!string.IsNullOrEmpty(_enumTypeName))
                    return TypeUtilities.SafeGetType(_enumTypeName);
                else
                    return null;
            }
            [DebuggerStepThrough]
            set
            {
                // A null type, or one with no assembly-qualified name such as a generic parameter,
                // becomes the empty string, which empties the list.
                EnumTypeName = value != null ? value.AssemblyQualifiedName ?? "" : "";
            }
        }


        /// <summary>
        /// Specifies the enumerated type to list the contents of.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EnumTypeName
        {
            [DebuggerStepThrough]
            get { return _enumTypeName; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                var oldValue = _enumTypeName;
                _enumTypeName = value;
                // Only a real change rebuilds the list, so assigning the same name keeps the
                // current items and selection.
                if (_enumTypeName != oldValue)
                    OnEnumTypeNameChanged(oldValue);
            }
        }


        /// <summary>
        /// The current integer value of the selected radio button, i.e. the value of the corresponding
        /// enumerated field value.
        /// </summary>
        [CanBeNull]
        public object Value
        {
            [DebuggerStepThrough]
            get { return _value; }
            [DebuggerStepThrough]
            set
            {
                // The static Equals copes with null, and boxed enums compare by type and value, so
                // assigning the current value again raises no event.
                if (Equals(value, _value))
                    return;
                var oldValue = _value;
                // The field is stored before the change handler runs because SetValueToControl
                // reads it.
                _value = value;
                OnValueChanged(oldValue);
            }
        }
        #endregion


        #region Public events

        /// <summary>
        /// Occurs when the <c>Value</c> property changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ValueChanged;
        #endregion


        #region Private fields

        [NotNull]
        private string _enumTypeName = "";

        /// <summary>
        /// Set while a selection change is handled. Setting Value from there calls
        /// SetValueToControl, which changes SelectedIndex and raises the event again; the flag
        /// makes that nested call return at once.
        /// </summary>
        private bool _inSelectedIndexChanged;

        private System.ComponentModel.IContainer components;

        [NotNull]
        private ComboBox comboBox1;

        [CanBeNull]
        private object _value;
        #endregion


        #region Construction and destruction

        public EnumComboBox()
        {
            InitializeComponent();
        }
        #endregion


        #region Event handlers

        private void comboBox1_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Top level re-entrancy check
            if (_inSelectedIndexChanged)
                return;

            _inSelectedIndexChanged = true;
            try
            {
                var item = comboBox1.SelectedItem;
                if (item != null)
                {
                    // Every item is a pair added by this class; DisplayMember "Key" shows its
                    // display name.
                    var entry = (KeyValuePair<string, object>)(item);
                    Value = entry.Value;
                }
            }
            finally
            {
                _inSelectedIndexChanged = false;
            }
        }
        #endregion


        #region Object invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion


        private void OnEnumTypeNameChanged([NotNull] string oldValue)
        {
            // The list is cleared first, so an empty or unresolvable type name leaves it empty.
            // Value itself is not reset here.
            comboBox1.Items.Clear();

            var enumType = EnumType;
            if (enumType == null)
                return;

            // Get all member info for the enumerated names
            var memberInfoArray = from name in Enum.GetNames(enumType)
                let memberInfo = enumType.GetSingleMember(name)
                where memberInfo == null ||
                      (memberInfo.GetCustomAttribute<BrowsableAttribute>(true)?.Browsable ?? true)
                select new
                {
                    Name = name,
                    MemberInfo = memberInfo,
                    Value = Enum.Parse(enumType, name)
                };

            foreach (var entry in memberInfoArray)
            {
                // Without member metadata the raw field name is shown.
                var displayName = entry.MemberInfo == null ?
                    entry.Name :
                    entry.MemberInfo.GetDisplayName();

                comboBox1.Items.Add(new KeyValuePair<string, object>(displayName, entry.Value));
            }
        }


        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }


        private void OnValueChanged([CanBeNull] object oldValue)
        {
            OnValueChanged();
            SetValueToControl(_value);
        }


        private void SetValueToControl([CanBeNull] object value)
        {
            if (value == null)
                return;

            // Value must be null or a boxed enum; any other type fails this cast.
            var localValue = ((Enum)value);
            if (EnumType == null)
                return;

            // This is a linear search in list order, so when two names share one number, the
            // earlier listed item is selected.
            for (var index = 0; index < comboBox1.Items.Count; index++)
            {
                var entry = (KeyValuePair<string, object>)comboBox1.Items[index];
                var entryValue = entry.Value;
                if (localValue.Equals(entryValue))
                {
                    comboBox1.SelectedIndex = index;
                    return;
                }
            }

            // A value with no listed item, such as a hidden member or a combined flags value like
            // (E)3, is appended under its ToString text and selected. The list keeps these extra
            // items until the type name changes.
            comboBox1.Items.Add(new KeyValuePair<string, object>(localValue.ToString(), localValue));
            comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; comboBox1 is a child control and is
            // released with the base control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new ComboBox();
            this.SuspendLayout();
            //
            // comboBox1
            //
            this.comboBox1.DisplayMember = "Key";
            this.comboBox1.Dock = DockStyle.Fill;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(0, 0);
            this.comboBox1.Margin = new Padding(2, 2, 2, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(81, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
            //
            // EnumComboBox
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBox1);
            this.Margin = new Padding(2, 2, 2, 2);
            this.MinimumSize = new Size(40, 21);
            this.Name = "EnumComboBox";
            this.Size = new Size(81, 21);
            this.ResumeLayout(false);
        }
    }
}
