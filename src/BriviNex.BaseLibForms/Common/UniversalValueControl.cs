/*
 * Holds an arbitrary object, shows its ToString in a read-only text box and hands the same object
 * to the verbs drop button; GetControlValue and SetControlValue both go through Value.
 */
using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    public partial class UniversalValueControl
    {
        [CanBeNull]
        private object _value;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public UniversalValueControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [CanBeNull]
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // A null value gives the text box null text. The value is stored first, so both
                // children receive the same object.
                textBox1.Text = _value?.ToString();
                designerVerbsDropButton1.Value = _value;
            }
        }

        /// <exclude />
        public override bool IsNullable => false;

        /// <exclude />
        public override bool IsPolymorphic => false;

        /// <exclude />
        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite => true;

        /// <exclude />
        public override int PageId => 0;

        /// <exclude />
        public override object GetControlValue()
        {
            return Value;
        }

        /// <exclude />
        public override void SetControlValue(object value)
        {
            Value = value;
        }
    }
}
