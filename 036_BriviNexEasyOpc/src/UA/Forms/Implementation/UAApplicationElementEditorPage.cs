using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Facet of an .<see cref="UAApplicationElement"/> to be able to be edited in a property grid
    /// as a property filling the entire width.
    /// </summary>
    internal class UAApplicationElementEditorPage : IEditorPage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">Application Element.</param>
        public UAApplicationElementEditorPage([NotNull] UAApplicationElement element)
        {
            Element = element;
        }

        /// <summary>
        /// Gets the Application Element.
        /// </summary>
        [NotNull]
        public UAApplicationElement Element { get; }

        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The created <see cref="UserControl"/>.</returns>
        public Control CreateControl(bool isReadOnly)
        {
            UAApplicationElementControl editArea = new UAApplicationElementControl{ReadOnly = isReadOnly};
            return editArea;
        }

        /// <summary>
        /// Copies the data from the underlying .<see cref="UAApplicationElement"/> to the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void GetData(Control control)
        {
            UAApplicationElementControl editArea = (UAApplicationElementControl) control;

            editArea.applicationUriStringTextBox.Text = Element.ApplicationUriString;
            // Read-only controls show the application type as text; editable controls select it in
            // the combo box, so both paths must stay in step with the enum.
            if (editArea.ReadOnly)
            {
                // NOTE: This approach depends on the enum values.
                string[] applicationTypeTexts = {"None", "Server", "Client", "Client Or Server", "Discovery Server", "Discovery Server Or Server", "Discovery Server Or Client", "All"};
                // The enum value is used directly as an array index; a value outside 0 to 7 throws
                // IndexOutOfRangeException, and reordering the enum or the array shows the wrong
                // name.
                editArea.applicationTypeTextBox.Text = applicationTypeTexts[(int) Element.ApplicationType];
            }
            else
            {
                // NOTE: This approach depends on the combo box item sequence.
                editArea.applicationTypeComboBox.SelectedIndex = (int) Element.ApplicationType;
            }
            // Name and product URI are copied as they are, with no conversion.
            editArea.applicationNameTextBox.Text = Element.ApplicationName;
            editArea.productUriTextBox.Text = Element.ProductUriString;
        }

        /// <summary>
        /// Copies the data from the user control to the underlying .<see cref="UAApplicationElement"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void SetData(Control control)
        {
            throw new NotImplementedException();
        }
    }
}
