/*
 * Drops a time span input below a property grid row to edit a millisecond count stored as a
 * double, or as an Int32 in the derived editor. The edit method first sizes the control to the
 * grid's value column. It then sets integer limits from the stored type code and lets a parameters
 * attribute on the property override those limits and the display options. The value is loaded
 * inside a BeginInit/EndInit pair. After the drop-down closes it returns the original value if
 * Escape was pressed, otherwise the control's value in the same type, and any case it cannot
 * handle goes to the base editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Specifies or displays a numeric value used for configuring milliseconds properties of server components, and similar.
    /// Displays using specialized timespan input control with multiple units.
    /// </summary>
    // ReSharper disable once PartialTypeWithSinglePart
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MillisecondsDoubleEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Chooses which value property of the control is read and written; when null, the first
        /// edit sets it from the incoming value and it then stays fixed for later edits on this
        /// instance.
        /// </summary>
        protected TypeCode? TypeCode { get; set; } = System.TypeCode.Double;

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, a provider or a value there is nothing to edit in place, so the
            // call falls through to the base editor.
            if (context != null && provider != null && value != null)
            {
                var editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
                if (editorService != null)
                {
                    using (var timeSpanInput = new TimeSpanInput())
                    {
                        // AutoMinimumSize is read, changed and written back whole because only its
                        // width is replaced, so the control's automatic minimum width follows the
                        // grid's value column.
                        var autoMinimumSize = timeSpanInput.AutoMinimumSize;
                        autoMinimumSize.Width = GetValueColumnWidth(editorService);
                        timeSpanInput.AutoMinimumSize = autoMinimumSize;

                        if (TypeCode == null)
                            TypeCode = TypeCodeUtilities.FromValue(value);
                        var typeCode = TypeCode.Value;
                        timeSpanInput.BeginInit();
                        // Integer types get whole last units and their type's maximum before the
                        // attribute is applied, so an attribute on the property can still override
                        // both.
                        switch (typeCode)
                        {
                            case System.TypeCode.Int32:
                                timeSpanInput.LastUnitDecimalPlaces = 0;
                                timeSpanInput.MaxValue = Int32.MaxValue;
                                break;
                            case System.TypeCode.Int64:
                                timeSpanInput.LastUnitDecimalPlaces = 0;
                                timeSpanInput.MaxValue = Int64.MaxValue;
                                break;
                        }
                        InitializeTimeSpanInput(context, timeSpanInput);
                        // The value is loaded only after all limits and display settings are in
                        // place, while still inside the initialization block.
                        switch (typeCode)
                        {
                            case System.TypeCode.Int32:
                                timeSpanInput.Int32Value = (int) value;
                                break;
                            case System.TypeCode.Int64:
                                timeSpanInput.Int64Value = (long) value;
                                break;
                            case System.TypeCode.Double:
                                timeSpanInput.DoubleValue = (double) value;
                                break;
                        }
                        timeSpanInput.EndInit();

                        // DropDownControl returns once the drop-down closes, so the checks below
                        // see the user's final input.
                        editorService.DropDownControl(timeSpanInput);
                        // Escape cancels the edit by handing back the unchanged original value.
                        if (timeSpanInput.EscapePressed)
                            return value;
                        switch (typeCode)
                        {
                            case System.TypeCode.Double:
                                return timeSpanInput.DoubleValue;
                            case System.TypeCode.Int32:
                                return timeSpanInput.Int32Value;
                            case System.TypeCode.Int64:
                                return timeSpanInput.Int64Value;
                        }
                    }
                }
            }

            // Also reached when the type code is none of Double, Int32 or Int64.
            return base.UnsafeEditValue(context, provider, value);
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        protected virtual void InitializeTimeSpanInput([NotNull] ITypeDescriptorContext context,
            [NotNull] TimeSpanInput timeSpanInput)
        {
            Always.RequiresNotNull(context, nameof(context));
            Always.RequiresNotNull(timeSpanInput, nameof(timeSpanInput));

            // Without a property descriptor no attribute can be looked up, so the control keeps
            // the settings made so far.
            if (context.PropertyDescriptor == null)
                return;
            var editorParametersAttribute =
                MillisecondsEditorParametersAttribute.FindMillisecondsEditorParametersAttribute(context.PropertyDescriptor);
            if (editorParametersAttribute != null)
            {
                timeSpanInput.UpDownsToDisplay = editorParametersAttribute.UpDownsToDisplay;
                timeSpanInput.TextBoxesToDisplay = editorParametersAttribute.TextBoxesToDisplay;
                timeSpanInput.MinValue = editorParametersAttribute.MinValue;
                timeSpanInput.MaxValue = editorParametersAttribute.MaxValue;
                timeSpanInput.LastUnitDecimalPlaces = editorParametersAttribute.LastUnitDecimalPlaces;
                timeSpanInput.AllowDisabling = editorParametersAttribute.AllowDisabling;
                // DisabledValue is copied only when disabling is allowed; otherwise the control
                // keeps its own.
                if (editorParametersAttribute.AllowDisabling)
                    timeSpanInput.DisabledValue = editorParametersAttribute.DisabledValue;
            }
        }

        /// <summary>
        /// Sums the widths of the owner's text boxes and of buttons placed right of x = 0; for
        /// example a 120-pixel text box and a 20-pixel button give 140. If the service is not a
        /// Control, the result is 0.
        /// </summary>
        private static int GetValueColumnWidth([NotNull] IWindowsFormsEditorService editorService)
        {
            var ownerControl = editorService as Control;
            int valueColumnWidth = 0;
            if (ownerControl != null)
            {
                foreach (var controlAsObject in ownerControl.Controls)
                {
                    var textBoxControl = controlAsObject as TextBox;
                    if (textBoxControl != null)
                    {
                        valueColumnWidth += textBoxControl.Width;
                        continue;
                    }
                    var buttonControl = controlAsObject as Button;
                    if (buttonControl == null || buttonControl.Location.X <= 0)
                        continue;
                    valueColumnWidth += buttonControl.Width; // Works also for the chevron
                }
            }
            return valueColumnWidth;
        }
    }

    /// <summary>
    /// Specifies or displays a numeric value used for configuring milliseconds properties of server components, and similar.
    /// Displays using specialized timespan input control with multiple units.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MillisecondsInt32Editor : MillisecondsDoubleEditor
    {
        /// <summary>
        /// Switches the shared edit logic to Int32 mode, giving whole last units and the Int32
        /// maximum unless an attribute on the property overrides them.
        /// </summary>
        public MillisecondsInt32Editor()
        {
            TypeCode = System.TypeCode.Int32;
        }
    }
}
