using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Provides a way for code inside a <see cref="UITypeEditorForm"/> dialog box having editable properties (such as
/// <see cref="System.Drawing.Design.UITypeEditor"/>) to access the <see cref="UITypeEditorForm"/> services.
/// </summary>
internal class UITypeEditorService : IWindowsFormsEditorService
{
   #region Private Fields

   /// <summary>
   /// Applied only when the editor is hosted in a UITypeEditorForm; a top-level form passed to
   /// DropDownControl keeps its own resize settings.
   /// </summary>
   private readonly bool _isResizable;
   private readonly Rectangle _relatedControlRectangle;
   [CanBeNull]
   private readonly string _instanceCreationText;
   [CanBeNull]
   private UITypeEditorForm? _form;

   #endregion

   #region Construction

   /// <summary>
   /// Creates a new instance of the <see cref="UITypeEditorService"/> class.
   /// </summary>
   /// <param name="isResizable">If <c>true</c>, the dialog box will be resizable in design mode;
   /// otherwise, the dialog box will not be resizable.</param>
   /// <param name="relatedControlRectangle">If not empty, form will be displayed right below this rectangle.</param>
   /// <param name="instanceCreationText">Text to be provided to <see cref="CreateInstanceLinkLabelPressed"/>
   /// event. If <c>null</c>, the event will not be displayed.</param>
   /// <remarks>
   ///  The resizable flag has no affect at runtime. To programmatically resize
   ///  the dialog box use the form's properties (such as size, minimum size, and so on).
   /// </remarks>
   public UITypeEditorService(bool isResizable, Rectangle relatedControlRectangle, [CanBeNull] string instanceCreationText)
   {
      _isResizable = isResizable;
      _relatedControlRectangle = relatedControlRectangle;
      _instanceCreationText = instanceCreationText;
   }

   #endregion

   #region IWindowsFormsEditorService Members

   /// <summary>
   /// Closes any previously opened drop-down list area.
   /// </summary>
   public void CloseDropDown()
   {
      // Does nothing when no hosted dialog is currently open.
      _form?.Close();
   }

   /// <summary>
   /// Displays the specified control in a drop-down list area below a value field of a Properties window.
   /// </summary>
   /// <param name="control">The control to display in the drop-down area.</param>
   public void DropDownControl(Control control)
   {
      // A null control shows nothing and returns at once.
      if (control != null)
      {
         var asTopLevelForm = control as Form;
         // A top-level form is shown modally as it is; any other control is wrapped in a new
         // UITypeEditorForm.
         if (asTopLevelForm != null && asTopLevelForm.TopLevel)
         {
            var size = UITypeEditorForm.CalculateSize(asTopLevelForm, 0, 0, _relatedControlRectangle,
               new Size(0, 0));
            // Determine the position
            var position = UITypeEditorForm.CalculatePosition(_relatedControlRectangle, ref size);
            // An empty position leaves the form's own StartPosition and location in effect.
            if (!position.IsEmpty)
            {
               asTopLevelForm.StartPosition = FormStartPosition.Manual;
               asTopLevelForm.Left = position.X;
               asTopLevelForm.Top = position.Y;
            }
            asTopLevelForm.Width = size.Width;
            asTopLevelForm.Height = size.Height;
            asTopLevelForm.ShowDialog();
         }
         else
         {
            // This branch also covers a Form that is not top-level, which is shown inside the host
            // dialog.
            _form = new UITypeEditorForm(control, _isResizable, _relatedControlRectangle, _instanceCreationText);
            asTopLevelForm?.Show();
            _form.ShowDialog();
            _form.RemoveControl();
            _ = _form.CreateInstanceLinkLabelPressed;

            // The field is cleared before Dispose so that CloseDropDown never reaches a disposed
            // form.
            var local = _form;
            _form = null;

            local.Dispose();
         }
      }
   }

   /// <summary>
   /// Shows the specified Windows Forms dialog box.
   /// </summary>
   /// <param name="dialog">A form representing the dialog box to display.</param>
   /// <returns>One of the <see cref="DialogResult"/> values.</returns>
   public DialogResult ShowDialog(Form dialog)
   {
      // A null dialog is not shown and yields DialogResult.None.
      return dialog?.ShowDialog() ?? DialogResult.None;
   }

   #endregion
}
