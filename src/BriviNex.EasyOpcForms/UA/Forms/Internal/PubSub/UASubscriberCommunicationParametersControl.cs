#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    #region Designer stubs

    /// <summary>
    /// Control for editing a <see cref="UASubscriberCommunicationParameters">subscriber communication parameters</see>.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    /// <seealso cref="UASubscriberCommunicationParameters"/>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public partial class UASubscriberCommunicationParametersControl : UserValueControl
    {
    }

    #endregion

    /// <summary>
    /// Control for editing a <see cref="UASubscriberCommunicationParameters">subscriber communication parameters</see>.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    /// <seealso cref="UASubscriberCommunicationParameters"/>
    public partial class UASubscriberCommunicationParametersControl : UserValueControl
    {
        #region Private state

        /// <summary>
        /// Holds the caller's object itself. Reading Value copies the editor contents into it, so
        /// the caller sees the edits in that same instance.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UASubscriberCommunicationParameters? _value;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UASubscriberCommunicationParametersControl()
        {
            // Creates the child editors. Value must not be touched before this runs, because both
            // of its accessors use them.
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
                // With no value, anything typed into the child editors is dropped and null is
                // returned. Each read overwrites all four properties, including ones the caller
                // changed since the last assignment.
                if (_value is not null)
                {
                    _value.MessageReceiveTimeout = this.messageReceiveTimeoutMillisecondsInput.Value;
                    // Whatever a child editor returns, including null, replaces the property.
                    _value.BrokerDataSetReaderTransportParameters = this.brokerDataSetReaderParametersControl.Value;
                    _value.UadpDataSetReaderMessageParameters = this.uadpDataSetReaderMessageParametersControl.Value;
                    _value.JsonDataSetReaderMessageParameters = this.jsonDataSetReaderMessageParametersControl.Value;
                }

                return _value;
            }
            set
            {
                _value = value;
                // Null shows a 0 ms timeout. The input is then disabled, and the getter never
                // reads it back.
                this.messageReceiveTimeoutMillisecondsInput.Value = _value?.MessageReceiveTimeout ?? 0.0;
                this.brokerDataSetReaderParametersControl.Value = _value?.BrokerDataSetReaderTransportParameters;
                this.uadpDataSetReaderMessageParametersControl.Value = _value?.UadpDataSetReaderMessageParameters;
                this.jsonDataSetReaderMessageParametersControl.Value = _value?.JsonDataSetReaderMessageParameters;
                // Editors are enabled only when there is an object to write into, since otherwise
                // the getter discards their contents.
                bool enabled = _value is not null;
                this.messageReceiveTimeoutMillisecondsInput.Enabled = enabled;
                this.brokerDataSetReaderParametersControl.Enabled = enabled;
                this.uadpDataSetReaderMessageParametersControl.Enabled = enabled;
                this.jsonDataSetReaderMessageParametersControl.Enabled = enabled;
            }
        }

        /// <summary>
        /// Determines whether the edited value can be a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
        /// </summary>
        public override bool IsNullable
        {
            // Reports not nullable, although the setter still accepts null and shows it as a
            // disabled editor.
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
            // A value of another type throws InvalidCastException. Null passes the cast and
            // disables the editors.
            this.Value = (UASubscriberCommunicationParameters) value;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Whether called from <see cref="IDisposable" /> implementation.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
