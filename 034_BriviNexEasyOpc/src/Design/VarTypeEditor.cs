/*
 * Offers a drop-down list of VarType values for editing a property in a Windows Forms designer.
 * EditValue keeps the editor service in a field, fills a two-column ListBox with scalar type
 * codes, two blank padding entries and the same codes combined with the Array flag, preselects the
 * entry whose text matches the current value, and then shows the list through the service.
 * Choosing an entry fires ListBox_ItemSelected, which uses the stored service to close the
 * drop-down, so DropDownControl returns and the chosen VarType becomes the new value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.EasyOpc.Design
{
    /// <summary>
    /// Enables graphical data entry for <see cref="VarType"/> objects.
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
    public class VarTypeEditor : UITypeEditor
    {
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VarTypeEditor"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public VarTypeEditor()
        {
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the <see cref="GetEditStyle"/> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">A service provider object through which editing services may be obtained.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>
        /// The new value of the object. If the value of the object hasn't changed, this should return the same object it was passed.
        /// </returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The service is stored in a field rather than a local because the selection handler
            // needs it to close the drop-down.
            _editorService = provider.GetService<IWindowsFormsEditorService>();
            // With no drop-down service available, the base editor decides the result, which
            // returns the value unchanged.
            if (_editorService == null)
                return base.EditValue(context, provider, value);

            // The list box exists only while it is shown and is disposed once a value has been
            // picked.
            using (var listBox = new ListBox())
            {
                listBox.BorderStyle = BorderStyle.None;
                // A 96-pixel column width in a 192-pixel-wide box gives exactly two visible
                // columns, and HorizontalScrollbar is off so the layout stays fixed.
                listBox.ColumnWidth = 96;
                listBox.HorizontalScrollbar = false;
                listBox.MultiColumn = true;
                listBox.Size = new Size(192, 288);
                // Hooked before the items are added, so any later change of selection closes the
                // drop-down.
                listBox.SelectedIndexChanged += ListBox_ItemSelected;
                // The 22 scalar entries follow; their order is the order the user sees.
                listBox.Items.Add(new VarType(VarTypeCode.Empty));
                listBox.Items.Add(new VarType(VarTypeCode.Null));
                listBox.Items.Add(new VarType(VarTypeCode.I2));
                listBox.Items.Add(new VarType(VarTypeCode.I4));
                listBox.Items.Add(new VarType(VarTypeCode.R4));
                listBox.Items.Add(new VarType(VarTypeCode.R8));
                listBox.Items.Add(new VarType(VarTypeCode.CY));
                listBox.Items.Add(new VarType(VarTypeCode.Date));
                listBox.Items.Add(new VarType(VarTypeCode.BStr));
                listBox.Items.Add(new VarType(VarTypeCode.Dispatch));
                listBox.Items.Add(new VarType(VarTypeCode.Error));
                listBox.Items.Add(new VarType(VarTypeCode.Bool));
                listBox.Items.Add(new VarType(VarTypeCode.Variant));
                listBox.Items.Add(new VarType(VarTypeCode.Unknown));
                listBox.Items.Add(new VarType(VarTypeCode.Decimal));
                listBox.Items.Add(new VarType(VarTypeCode.Record));
                listBox.Items.Add(new VarType(VarTypeCode.I1));
                listBox.Items.Add(new VarType(VarTypeCode.UI1));
                listBox.Items.Add(new VarType(VarTypeCode.UI2));
                listBox.Items.Add(new VarType(VarTypeCode.UI4));
                listBox.Items.Add(new VarType(VarTypeCode.Int));
                listBox.Items.Add(new VarType(VarTypeCode.UInt));

                // The two blank strings pad the scalar group to 24 entries before the array group
                // starts. They are not VarType objects, so picking one is handled below.
                listBox.Items.Add("");
                listBox.Items.Add("");

                // Each array entry ORs the Array flag with a base code; the 20 base codes are the
                // scalar list without Empty and Null.
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.I2));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.I4));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.R4));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.R8));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.CY));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Date));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.BStr));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Dispatch));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Error));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Bool));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Variant));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Unknown));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Decimal));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Record));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.I1));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.UI1));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.UI2));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.UI4));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.Int));
                listBox.Items.Add(new VarType(VarTypeCode.Array | VarTypeCode.UInt));

                // Matching is by display text, so the current value must format through ToString
                // exactly as a listed entry does. If no entry matches, FindStringExact returns -1,
                // which leaves nothing selected.
                var varType = value as VarType;
                if (varType != null)
                    listBox.SelectedIndex = listBox.FindStringExact(varType.ToString());

                // Blocks until the drop-down closes, either through ListBox_ItemSelected or by the
                // user dismissing it.
                _editorService.DropDownControl(listBox);

                object selectedItem = listBox.SelectedItem;
                // Nothing selected means no choice was made, so the original value is returned
                // unchanged.
                if (selectedItem == null)
                    return value;

                varType = selectedItem as VarType;
                // A selected blank padding string is not a VarType, so the cast gives null and the
                // result becomes an Empty VarType.
                return varType ?? new VarType(VarTypeCode.Empty);
            }
        }

        /// <summary>
        /// Returning DropDown makes the property grid show a drop-down arrow that calls EditValue.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) =>
            UITypeEditorEditStyle.DropDown;

        #endregion


        #region Private methods

        /// <summary>
        /// Closing on selection lets a single click commit the choice.
        /// </summary>
        private void ListBox_ItemSelected(object sender, EventArgs e)
        {
            // The field is null when the last EditValue call found no editor service.
            if (_editorService != null)
                _editorService.CloseDropDown();
        }

        #endregion


        #region Private fields

        /// <summary>
        /// Overwritten on every EditValue call and read by ListBox_ItemSelected while the drop-down
        /// is open.
        /// </summary>
        [CanBeNull]
        private IWindowsFormsEditorService _editorService;

        #endregion
    }
}
