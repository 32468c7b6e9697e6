using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.UA.Gds;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Facet of an .<see cref="UAApplicationRecordDataType"/> to be able to be edited in a property grid
    /// as a property filling the entire width.
    /// </summary>
    internal class UAApplicationRecordDataTypeEditorPage : IEditorPage
    {
        /// <summary>
        /// The element page.
        /// </summary>
        [NotNull]
        private readonly UAApplicationElementEditorPage _applicationElementEditorPage;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="record">Application Record data type.</param>
        public UAApplicationRecordDataTypeEditorPage([NotNull] UAApplicationRecordDataType record)
        {
            // The element page is built over the same record, so the element fields it shows are
            // read from this record's element portion rather than from a separate copy.
            Record = record;
            _applicationElementEditorPage = new UAApplicationElementEditorPage(record);
        }

        /// <summary>
        /// Gets the Application Record data type.
        /// </summary>
        [NotNull]
        public UAApplicationRecordDataType Record { get; }

        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The created <see cref="UserControl"/>.</returns>
        public Control CreateControl(bool isReadOnly)
        {
            // The control only receives the read-only flag here; values are filled later by
            // GetData, so a caller must call GetData after creating it.
            UAApplicationRecordDataTypeControl editArea = new UAApplicationRecordDataTypeControl{ReadOnly = isReadOnly};
            return editArea;
        }

        /// <summary>
        /// Copies the data from the underlying .<see cref="UAApplicationRecordDataType"/> to the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void GetData(Control control)
        {
            // The cast throws InvalidCastException if the control was not created by this page's
            // CreateControl.
            UAApplicationRecordDataTypeControl editArea = (UAApplicationRecordDataTypeControl) control;

            // The application ID is converted by an explicit cast to string before display.
            editArea.applicationIdTextBox.Text = (string) Record.ApplicationId;

            // Element fields are delegated to the element page, which chooses between text box and
            // combo box by the control's ReadOnly flag, so that flag must be set before this call.
            _applicationElementEditorPage.GetData(editArea.applicationElementControl);
        }

        /// <summary>
        /// Copies the data from the user control to the underlying .<see cref="UAApplicationRecordDataType"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void SetData(Control control)
        {
            throw new System.NotImplementedException();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
