using System;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Facets;
    using BriviNex.EasyOpc.UA.Discovery;

    /// <summary>
    /// The editor page for an <see cref="UAApplicationElement"/>.
    /// </summary>
    internal class UAApplicationElementEditorPage : IEditorPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElementEditorPage"/> class.
        /// </summary>
        /// <param name="element">The element to edit.</param>
        public UAApplicationElementEditorPage(
            [NotNull] UAApplicationElement element)
        {
            Element = element;
        }

        /// <summary>
        /// Gets the element being edited.
        /// </summary>
        /// <value>
        /// The element being edited.
        /// </value>
        [NotNull]
        public UAApplicationElement Element { get; private set; }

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
            return new UAApplicationElementControl {ReadOnly = isReadOnly};
        }

        /// <summary>
        /// Gets the data from the object being edited, into the user interface control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void GetData(System.Windows.Forms.Control control)
        {
            // The cast fails unless the control was made by CreateControl on this page.
            var myControl = (UAApplicationElementControl) control;
            myControl.applicationUriStringTextBox.Text = Element.ApplicationUriString;
            // A read-only control shows the application type as text, while an editable one shows
            // it as a combo box selection.
            if (myControl.ReadOnly)
            {
                // The order of these names must follow the numeric values of the application type
                // enumeration, because the enumeration value is used as an index into them. A
                // value of 8 or more would throw an IndexOutOfRangeException.
                var applicationTypeNames = new[]
                {
                    "None", "Server", "Client", "Client Or Server", "Discovery Server",
                    "Discovery Server Or Server", "Discovery Server Or Client", "All"
                };
                myControl.applicationTypeTextBox.Text = applicationTypeNames[(int) Element.ApplicationType];
            }
            else
            {
                // The combo box items must appear in the same order as the enumeration values,
                // because the enumeration value is used directly as the selected index.
                myControl.applicationTypeComboBox.SelectedIndex = (int) Element.ApplicationType;
            }
            myControl.applicationNameTextBox.Text = Element.ApplicationName;
            myControl.productUriTextBox.Text = Element.ProductUriString;
        }

        /// <summary>
        /// Sets data from the the user interface control, back into the object being edited.
        /// </summary>
        /// <param name="control">The control.</param>
        public void SetData(System.Windows.Forms.Control control)
        {
            // Edits are never copied back into the element.
            throw new NotImplementedException();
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
