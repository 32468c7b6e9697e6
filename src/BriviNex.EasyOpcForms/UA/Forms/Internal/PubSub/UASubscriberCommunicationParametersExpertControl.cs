#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    #region Designer stubs

    /// <summary>
    /// Wrapper control for setting the expert parameters of the <see cref="UASubscriberCommunicationParameters"/> object.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    /// <seealso cref="UASubscriberCommunicationParameters"/>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public partial class UASubscriberCommunicationParametersExpertControl : UserValueControl
    {
    }

    #endregion

    /// <summary>
    /// Wrapper control for setting the expert parameters of the <see cref="UASubscriberCommunicationParameters"/> object.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    /// <seealso cref="UASubscriberCommunicationParameters"/>
    public partial class UASubscriberCommunicationParametersExpertControl : UserValueControl
    {
        #region Private state

        /// <summary>
        /// Same caller-owned object as the one passed to the setter. Each read of Value writes the
        /// two expert fields into it.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UASubscriberCommunicationParameters? _value;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UASubscriberCommunicationParametersExpertControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Value being edited.
        /// </summary>
        /// <remarks>Can be <c>null</c> (<c>Nothing</c> in Visual Basic) if it is to represent no value
        /// (e.g. if <see cref="UserValueControl.IsNullable">IsNullable</see> is <c>true</c>).</remarks>
        [CanBeNull]
        public UASubscriberCommunicationParameters? Value
        {
            get
            {
                // Without an object, the entered size and mask are dropped and null is returned.
                if (_value is not null)
                {
                    // The explicit decimal-to-long conversion truncates toward zero, so 1500.9
                    // becomes 1500. It throws OverflowException outside the long range.
                    _value.MaximumNetworkMessageSize = (long) this.maximumNetworkMessageSizeNumericWithBaseInput.Value;
                    // The list view returns an object. Null becomes 0, the mask with no flag set.
                    // A boxed value of another type throws InvalidCastException.
                    _value.DataSetFieldContentMask = (UADataSetFieldContentMask?) this._dataSetFieldContentFlagsEnumListView.Value ?? 0;
                }

                return _value;
            }
            set
            {
                _value = value;
                // Null shows size 0 and a mask of 0. Both editors are then disabled, and the
                // getter does not read them back.
                this.maximumNetworkMessageSizeNumericWithBaseInput.Value = _value?.MaximumNetworkMessageSize ?? 0L;
                this._dataSetFieldContentFlagsEnumListView.Value = _value?.DataSetFieldContentMask ?? 0;
                // Editing is possible only while there is an object to write into.
                bool enabled = _value is not null;
                this.maximumNetworkMessageSizeNumericWithBaseInput.Enabled = enabled;
                this._dataSetFieldContentFlagsEnumListView.Enabled = enabled;
            }
        }
        /// <summary>
        /// Determines whether the edited value can be a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
        /// </summary>
        public override bool IsNullable
        {
            get => false;
        }

        /// <summary>
        /// Determines whether the edited value can be a <see cref="Type.IsClass">class</see> but incompatible
        /// with the <see cref="ValueType">value type</see>.
        /// </summary>
        public override bool IsPolymorphic
        {
            get => false;
        }

        /// <summary>
        /// Determines whether the edited value can be changed by user.
        /// </summary>
        public override bool IsReadWrite
        {
            get => true;
        }

        /// <summary>
        /// Identification of the tab page on which the control is supposed to be placed.
        /// </summary>
        public override int PageId
        {
            get => 1100;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the value being edited.
        /// </summary>
        public override object? GetControlValue()
        {
            return this.Value;
        }

        /// <summary>
        /// Sets the value being edited.
        /// </summary>
        /// <param name="value">Value being edited.</param>
        public override void SetControlValue(object value)
        {
            // A value of another type throws InvalidCastException. Null is accepted and disables
            // both editors.
            this.Value = (UASubscriberCommunicationParameters) value;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is created in InitializeComponent. The null check covers disposal
                // before that has run.
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
