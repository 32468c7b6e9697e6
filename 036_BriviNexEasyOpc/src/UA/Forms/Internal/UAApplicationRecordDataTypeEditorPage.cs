namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Facets;
    using BriviNex.EasyOpc.UA.Gds;

    /// <summary>
    /// The editor page for a <see cref="UAApplicationRecordDataType"/> element.
    /// </summary>
    internal class UAApplicationRecordDataTypeEditorPage : IEditorPage
    {
        /// <summary>
        /// The editor page for the common part of the record.
        /// </summary>
        [NotNull]
        private readonly UAApplicationElementEditorPage _applicationElementEditorPage;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationRecordDataTypeEditorPage"/> class.
        /// </summary>
        /// <param name="record">The record to edit.</param>
        public UAApplicationRecordDataTypeEditorPage([NotNull] UAApplicationRecordDataType record)
        {
            // The record is also handed to the common-part page, so both pages read the same
            // object and need no copying between them.
            Record = record;
            _applicationElementEditorPage = new UAApplicationElementEditorPage(record);
        }

        /// <summary>
        /// Gets the record being edited.
        /// </summary>
        /// <value>
        /// The record being edited.
        /// </value>
        [NotNull]
        public UAApplicationRecordDataType Record { get; private set; }

        #region IEditorPage Members

        /// <summary>
        /// Creates the user interface control.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c>, the editor will be shown in a read-only mode.</param>
        /// <returns>
        /// The user interface control.
        /// </returns>
        public System.Windows.Forms.Control CreateControl(bool isReadOnly)
        {
            // ReadOnly is set on the control here, and GetData later reads that flag back to pick
            // which controls to fill.
            return new UAApplicationRecordDataTypeControl {ReadOnly = isReadOnly};
        }

        /// <summary>
        /// Gets the data from the object being edited, into the user interface control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void GetData(System.Windows.Forms.Control control)
        {
            // The cast fails with an InvalidCastException unless the control came from
            // CreateControl on this page.
            var myControl = (UAApplicationRecordDataTypeControl)control;
            myControl.applicationIdTextBox.Text = (string)Record.ApplicationId;
            // The common application fields live in a nested control, so filling them is delegated
            // to the common-part page, which reads them from the same record.
            _applicationElementEditorPage.GetData(myControl.applicationElementControl);
        }

        /// <summary>
        /// Sets data from the the user interface control, back into the object being edited.
        /// </summary>
        /// <param name="control">The control.</param>
        public void SetData(System.Windows.Forms.Control control)
        {
            // This page can only be shown; edits made in its control are never written back to the
            // record.
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Object invariant method - contains contract expressions that describe the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
