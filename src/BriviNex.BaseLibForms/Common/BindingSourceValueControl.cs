using System;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A value control that hosts an inner control which obtains its values through a <see cref="BindingSource"/>.
    /// The value of this control is the list the binding source is bound to.
    /// </summary>
    [ToolboxItem(false)]
    internal class BindingSourceValueControl : UserValueControl
    {
        [CanBeNull] private BindingSource _bindingSource;
        [CanBeNull] private Control _innerControl;

        /// <summary>The binding source through which the inner control gets the list of values.</summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingSource BindingSource
        {
            get => _bindingSource;
            set
            {
                _bindingSource = value;
                BindInnerControl();
            }
        }

        /// <summary>The type of an individual element of the list.</summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EditType { get; set; }

        /// <summary>The hosted control; it fills this control.</summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control InnerControl
        {
            get => _innerControl;
            set
            {
                if (ReferenceEquals(value, _innerControl))
                    return;
                if (_innerControl != null)
                    Controls.Remove(_innerControl);
                _innerControl = value;
                if (_innerControl != null)
                {
                    _innerControl.Dock = DockStyle.Fill;
                    Controls.Add(_innerControl);
                }
                BindInnerControl();
            }
        }

        public override bool IsReadWrite => (_innerControl as IValueControl)?.IsReadWrite ?? RequestReadWrite;

        /// <summary>Ends any pending edit and returns the bound list.</summary>
        public override object GetControlValue()
        {
            if (_bindingSource == null)
                return null;
            _bindingSource.EndEdit();
            return _bindingSource.DataSource;
        }

        /// <summary>Binds the binding source to the given list.</summary>
        public override void SetControlValue(object value)
        {
            if (_bindingSource == null)
                _bindingSource = new BindingSource();
            _bindingSource.DataSource = value;
            BindInnerControl();
        }

        private void BindInnerControl()
        {
            if (_innerControl == null || _bindingSource == null)
                return;
            switch (_innerControl)
            {
                case DataGridView dataGridView:
                    dataGridView.DataSource = _bindingSource;
                    break;
                case ListControl listControl:
                    listControl.DataSource = _bindingSource;
                    break;
                default:
                    var property = TypeDescriptor.GetProperties(_innerControl)["DataSource"];
                    if (property != null && !property.IsReadOnly && property.PropertyType.IsInstanceOfType(_bindingSource))
                        property.SetValue(_innerControl, _bindingSource);
                    break;
            }
        }
    }
}
