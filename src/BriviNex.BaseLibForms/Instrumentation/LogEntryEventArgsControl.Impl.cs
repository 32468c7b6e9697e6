#region Using directives

using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Instrumentation;

#endregion

namespace BriviNex.BaseLib.Forms.Instrumentation
{
    partial class LogEntryEventArgsControl
    {
        [CanBeNull]
        private LogEntryEventArgs _logEntryEventArgs;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntryEventArgsControl"/> class.
        /// </summary>
        public LogEntryEventArgsControl()
        {
            // Must run first, because every text box that SetLogEntryEventArgs writes to is
            // created here.
            InitializeComponent();
        }

        #region Implementation of UserValueControl

        /// <summary>
        /// Determines whether <b>Nothing</b> (<b>Null</b> in C#, <b>Nil</b> in C++) is a valid value.
        /// </summary>
        public override bool IsNullable => false;

        /// <summary>
        /// Determines whether <see cref="UserValueControl.GetControlValue">GetControlValue</see> returns a polymorphic type.
        /// </summary>
        public override bool IsPolymorphic => false;

        /// <summary>
        /// Determines whether the user control allows changing the <see cref="UserValueControl.GetControlValue"/> value.
        /// </summary>
        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite => false;

        /// <summary>
        /// Getter for the <see cref="UserValueControl.GetControlValue"/> property.
        /// </summary>
        public override object GetControlValue()
        {
            return _logEntryEventArgs;
        }

        /// <summary>
        /// Setter for the <see cref="SetControlValue"/> property.
        /// </summary>
        public override void SetControlValue(object value)
        {
            // Throws InvalidCastException for any type other than LogEntryEventArgs. Null passes
            // the cast and clears the display, even though IsNullable is false.
            SetLogEntryEventArgs((LogEntryEventArgs)value);
        }

        #endregion

        /// <summary>
        /// Sets the log entry event arguments values that are visualized in the control.
        /// </summary>
        /// <param name="logEntryEventArgs">
        /// The log entry event arguments.
        /// </param>
        public void SetLogEntryEventArgs([CanBeNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Stored before the text boxes are filled, so GetControlValue returns the exact object
            // shown.
            _logEntryEventArgs = logEntryEventArgs;

            // A null argument leaves every box empty, because a null Text becomes an empty string.
            messageTextBox.Text = logEntryEventArgs?.Message;
            sourceTextBox.Text = logEntryEventArgs?.Source;
            // The null-conditional covers the whole call chain, so ToString is never called on a
            // null argument.
            entryTypeTextBox.Text = logEntryEventArgs?.EntryType.ToString();
            eventIdTextBox.Text = logEntryEventArgs?.EventId.ToString(System.Globalization.CultureInfo.CurrentCulture);
            // The field order is fixed, but ':' is a custom-format placeholder, so the current
            // culture's time separator replaces it.
            timestampTextBox.Text = logEntryEventArgs?.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.CurrentCulture);
            timestampLocalTextBox.Text = logEntryEventArgs?.TimestampLocal.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.CurrentCulture);
            categoryTextBox.Text = logEntryEventArgs?.Category.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    } // class LogEntryEventArgsControl
} // namespace BriviNex.BaseLib.Forms.Instrumentation
