using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// A control for editing <see cref="UAUadpDataSetReaderMessageParameters"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable(false)]
    [ToolboxItem(false)]
    public partial class UAUadpDataSetReaderMessageParametersControl : UserValueControl
    {
        /// <summary>
        /// A constructor.
        /// </summary>
        public UAUadpDataSetReaderMessageParametersControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [CanBeNull]
        public UAUadpDataSetReaderMessageParameters Value
        {
            get
            {
                if (_value != null)
                {
                    // Reading the value copies the inputs into the held instance, so edits reach
                    // the object that was passed to the setter and no new instance is created. The
                    // int casts cannot overflow, because the designer caps both numeric inputs at
                    // 65535.
                    _value.DataSetOffset = (int) datasetOffsetNumericWithBaseInput.Value;
                    _value.GroupVersion = groupVersionVersionTimeControl.Value;
                    _value.NetworkMessageNumber = (int) networkMessageNumberNumericWithBaseInput.Value;
                    _value.DataSetClassId = datasetClassIdGuidInput.Value;
                }
                return _value;
            }
            set
            {
                _value = value;
                datasetOffsetNumericWithBaseInput.Value = _value?.DataSetOffset ?? 0;
                groupVersionVersionTimeControl.Value = _value?.GroupVersion ?? 0L;
                networkMessageNumberNumericWithBaseInput.Value = _value?.NetworkMessageNumber ?? 0;
                datasetClassIdGuidInput.Value = _value?.DataSetClassId ?? Guid.Empty;
                // With no value, every input shows zero or an empty Guid and is disabled, since
                // the getter would ignore anything typed there.
                var isNonNull = _value != null;
                datasetOffsetNumericWithBaseInput.Enabled = isNonNull;
                groupVersionVersionTimeControl.Enabled = isNonNull;
                networkMessageNumberNumericWithBaseInput.Enabled = isNonNull;
                datasetClassIdGuidInput.Enabled = isNonNull;
            }
        }

        /// <summary>
        /// Determines whether the control accepts a null value.
        /// </summary>
        public override bool IsNullable => false;

        /// <summary>
        /// Determines whether the control accepts values of derived types.
        /// </summary>
        public override bool IsPolymorphic => false;

        /// <summary>
        /// Determines whether the control allows both reading and writing the value.
        /// </summary>
        public override bool IsReadWrite => true;

        /// <summary>
        /// Gets the value held by the control.
        /// </summary>
        public override object GetControlValue()
        {
            return Value;
        }

        /// <summary>
        /// Sets the value held by the control.
        /// </summary>
        public override void SetControlValue(object value)
        {
            // A direct cast: null is accepted and disables the inputs, while an object of any
            // other type throws InvalidCastException.
            Value = (UAUadpDataSetReaderMessageParameters) value;
        }

        /// <summary>
        /// The instance being edited; the getter updates it in place.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAUadpDataSetReaderMessageParameters _value;
    }
}
