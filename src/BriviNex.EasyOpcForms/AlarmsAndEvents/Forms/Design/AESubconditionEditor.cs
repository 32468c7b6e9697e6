using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design
{
    /// <summary>
    /// Editor of subcondition in Alarms &amp; Events.
    /// </summary>
    #region Attribute declarations
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class AESubconditionEditor : BaseLib.Forms.Design.FormsUITypeEditor
    {
        /// <summary>
        /// For internal use.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// This shows a drop-down list of the condition's subconditions instead of a dialog. It
        /// needs a server, a non-zero category and a condition name; without any of them the value
        /// is returned unchanged and the server is not queried.
        /// </summary>
        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider == null)
            {
                return null;
            }

            // Get IWindowsFormsEditorService
            _editorService = provider.GetService<IWindowsFormsEditorService>();
            // Without an editor service no drop-down can be shown, so the value stays unchanged.
            if (_editorService == null)
            {
                return value;
            }

            // Try to find the server descriptor in the context
            // If found, use them on the dialog
            ServerDescriptor serverDescriptor = EasyOpc.Forms.Design.RecentValues.ServerDescriptor;
            provider.FindPropertyValueInContext("ServerDescriptor", ref serverDescriptor);
            if (serverDescriptor == null)
            {
                return value;
            }

            // Try to find the category id in the context, or in a preset context (it may be there, too)
            long categoryId = AERecentValues.CategoryId;
            provider.FindPropertyValueInContext(new[] { "CategoryId", "AECategoryId" }, ref categoryId);
            if (categoryId == 0)
            {
                return value;
            }

            // Try to find the condition name in the context
            string conditionName = AERecentValues.ConditionName;
            provider.FindPropertyValueInContext(new[] { "ConditionName", "AEConditionName" }, ref conditionName);
            if (conditionName == null)
            {
                return value;
            }

            // Get subcondition names of the condition
            AddressSpace.AEConditionElement conditionElement;
            // A client is created for this one lookup and disposed right after; only the out
            // result is used afterwards.
            using (var client = new EasyAEClient())
            {
                // An unknown condition returns the value unchanged.
                if (!client.FindEventCondition(serverDescriptor, categoryId, conditionName, out conditionElement))
                {
                    return value;
                }
            }

            // Load the recent values
            var savedValue = value as string;

            // Create the dialog object
            using (var listBox = new System.Windows.Forms.ListBox())
            {
                listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
                listBox.HorizontalScrollbar = false;
                // The handler is attached before the preselection below. FindStringExact gives -1
                // when no item matches, which leaves nothing selected.
                listBox.SelectedIndexChanged += ListBox_ItemSelected;
                listBox.Items.AddRange(conditionElement.SubconditionNames);
                if (savedValue != null)
                {
                    listBox.SelectedIndex = listBox.FindStringExact(savedValue);
                }

                // Show the dialog
                _editorService.DropDownControl(listBox);
                var selectedItem = listBox.SelectedItem;
                // A drop-down closed with nothing selected returns the original value.
                if (selectedItem == null)
                {
                    return value;
                }
                var selectedItemString = (string)selectedItem;

                // Remember recent values for a next call
                savedValue = selectedItemString;
                // A subcondition is stored only after an actual selection.
                AERecentValues.SubconditionName = savedValue;

                return savedValue;
            }
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown shows an arrow button that opens the list under the property grid.
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closing on any selection change makes a single click commit the choice.
        /// </summary>
        private void ListBox_ItemSelected([NotNull] object sender, [NotNull] EventArgs e)
        {
            _editorService?.CloseDropDown();
        }
    }
}
