using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// A class that helps cover the difference between WinForms and WPF in the support of <see cref="UITypeEditor"/>.
/// </summary>
internal class UITypeEditorSupport
{
   /// <summary>
   /// Edits the provided value using the provided editor.
   /// </summary>
   public static void EditValue([NotNull] object sender, [NotNull] IValidatedValue iValue,
      [NotNull] Control relatedControl, [CanBeNull] UITypeEditor editor, [CanBeNull] [ItemNotNull] Attribute[]? editorParameters)
   {
      // Without an editor the value is left unchanged.
      if (editor == null)
      {
         return;
      }
      // We need to wrap the exceptions to avoid program crash while working in Design Mode
      try
      {
         var value = iValue.GetValue();
         // The descriptor uses the value's runtime type, or object when the value is null, so the
         // editor sees the actual type.
         PropertyDescriptor pd = new DynamicPropertyDescriptor("Value",
            value == null ? typeof(object) : value.GetType(), false, editorParameters);
         var typeDescriptorContext = new TypeDescriptorContext(null, pd);
         // Compute a rectangle in screen coordinates for positioning of the dialog box.
         var controlLocation = relatedControl.PointToScreen(new Point(0, 0));
         // Screen coordinates are used so the dialog can be placed directly below the control.
         var relatedControlRectangle = new Rectangle(controlLocation.X, controlLocation.Y,
            relatedControl.Width, relatedControl.Height);
         // A null creation text keeps the create-instance link hidden.
         var editorService = new UITypeEditorService(editor.IsDropDownResizable, relatedControlRectangle, null);
         using (var container = new ServiceContainer())
         {
            container.AddService(typeof(IWindowsFormsEditorService), editorService);
            value = editor.EditValue(typeDescriptorContext, container, value);
         }
         // SetValue reports a rejected value through the out exception, which is then shown next
         // to the control.
         iValue.SetValue(sender, value, out var exception);
         if (exception != null)
         {
            PropertyGridItemKindUtilities.ShowErrorMessage(relatedControl, null, exception, null);
         }
      }
      catch
      {
      }
   }
}
