using System;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A value control that automatically hosts a suitable value control for the <see cref="EditType"/>. When no value
    /// control satisfies the type, the value is shown in a property grid.
    /// </summary>
    [ToolboxItem(false)]
    internal class AutomaticValueControl : UserValueControl, ISupportInitialize
    {
        [CanBeNull] private Type _editType;
        [CanBeNull] private Control _innerControl;
        [CanBeNull] private object _value;
        private bool _initializing;

        /// <summary>The type of the value to be edited; changing it replaces the inner control.</summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EditType
        {
            get => _editType;
            set
            {
                if (value == _editType)
                    return;
                _editType = value;
                if (!_initializing)
                    RecreateInnerControl();
            }
        }

        /// <summary>The page identifier passed on when looking for the inner control (-1 for any).</summary>
        [DefaultValue(0)]
        public int RequestedPageId { get; set; }

        public override int PageId => RequestedPageId;

        /// <summary>The hosted control, or null when there is no edit type.</summary>
        [CanBeNull]
        [Browsable(false)]
        public Control InnerControl => _innerControl;

        public void BeginInit() => _initializing = true;

        public void EndInit()
        {
            _initializing = false;
            RecreateInnerControl();
        }

        public override object GetControlValue()
        {
            switch (_innerControl)
            {
                case IValueControl valueControl:
                    _value = valueControl.GetControlValue();
                    break;
                case PropertyGrid propertyGrid:
                    _value = propertyGrid.SelectedObject;
                    break;
            }
            return _value;
        }

        public override void SetControlValue(object value)
        {
            _value = value;
            switch (_innerControl)
            {
                case IValueControl valueControl:
                    valueControl.SetControlValue(value);
                    break;
                case PropertyGrid propertyGrid:
                    propertyGrid.SelectedObject = value;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeInnerControl();
            base.Dispose(disposing);
        }

        private void RecreateInnerControl()
        {
            DisposeInnerControl();
            if (_editType == null)
                return;

            _innerControl = FindValueControl(_editType) ?? new PropertyGrid { ToolbarVisible = false };
            _innerControl.Dock = DockStyle.Fill;
            Controls.Add(_innerControl);
            SetControlValue(_value);
        }

        [CanBeNull]
        private Control FindValueControl([NotNull] Type editType)
        {
            try
            {
                var result = ValueControlUtilities.FirstSatisfyingValueClrControl(typeof(Control), editType,
                    RequestedPageId, RequestNullable, RequestPolymorphic, RequestReadWrite, false, null, null,
                    DesignMode);
                if (result.Succeeded && result.Value is Control control && control is IValueControl)
                    return control;
            }
            catch (Exception exception) when (!(exception is OutOfMemoryException))
            {
                // No value control could be determined; the property grid is used instead.
            }
            return null;
        }

        private void DisposeInnerControl()
        {
            if (_innerControl == null)
                return;
            Controls.Remove(_innerControl);
            _innerControl.Dispose();
            _innerControl = null;
        }
    }
}
