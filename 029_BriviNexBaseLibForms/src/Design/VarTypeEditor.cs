/*
 * Lets a property grid user pick a COM VARIANT type from a drop-down list. GetEditStyle reports
 * DropDown, so the grid calls EditValue, which fills a two-column ListBox with VarType items,
 * preselects the entry matching the current value and blocks in DropDownControl until the
 * drop-down closes. The item selected then becomes the new value; without an editor service the
 * base editor handles the edit.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Drawing.Design;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Design
{
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class VarTypeEditor : CommonUITypeEditor
    {
        /// <summary>
        /// Set on each EditValue call; null when the provider offers no IWindowsFormsEditorService.
        /// </summary>
        [CanBeNull]
        private IWindowsFormsEditorService _editorService;

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public VarTypeEditor()
        {
        }

        [CanBeNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object EditValue(ITypeDescriptorContext context,
                IServiceProvider provider, object value)
        {
            NoContract.RequiresNotNull(provider, "provider");
            _editorService = provider.GetService<IWindowsFormsEditorService>();
            // Without the service no drop-down can be shown, so the base overload taking provider
            // and value is used; the context is not passed on.
            if (_editorService == null)
                return base.EditValue(provider, value);
            // The list box is disposed when this block exits, after the selected item has been
            // read.
            using (var listBox = new System.Windows.Forms.ListBox())
            {
                listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
                // ColumnWidth 96 in a 192-pixel-wide box gives two visible columns, filled top to
                // bottom before wrapping.
                listBox.ColumnWidth = 96;
                listBox.HorizontalScrollbar = false;
                listBox.MultiColumn = true;
                listBox.Size = new System.Drawing.Size(192, 288);
                listBox.SelectedIndexChanged += new System.EventHandler(ListBox_ItemSelected);

                // 22 scalar types, then two empty strings, then 20 VT_ARRAY combinations: 44
                // entries.
                listBox.Items.Add(new VarType(VarTypes.VT_EMPTY));
                listBox.Items.Add(new VarType(VarTypes.VT_NULL));
                listBox.Items.Add(new VarType(VarTypes.VT_I2));
                listBox.Items.Add(new VarType(VarTypes.VT_I4));
                listBox.Items.Add(new VarType(VarTypes.VT_R4));
                listBox.Items.Add(new VarType(VarTypes.VT_R8));
                listBox.Items.Add(new VarType(VarTypes.VT_CY));
                listBox.Items.Add(new VarType(VarTypes.VT_DATE));
                listBox.Items.Add(new VarType(VarTypes.VT_BSTR));
                listBox.Items.Add(new VarType(VarTypes.VT_DISPATCH));
                listBox.Items.Add(new VarType(VarTypes.VT_ERROR));
                listBox.Items.Add(new VarType(VarTypes.VT_BOOL));
                listBox.Items.Add(new VarType(VarTypes.VT_VARIANT));
                listBox.Items.Add(new VarType(VarTypes.VT_UNKNOWN));
                listBox.Items.Add(new VarType(VarTypes.VT_DECIMAL));
                listBox.Items.Add(new VarType(VarTypes.VT_RECORD));
                listBox.Items.Add(new VarType(VarTypes.VT_I1));
                listBox.Items.Add(new VarType(VarTypes.VT_UI1));
                listBox.Items.Add(new VarType(VarTypes.VT_UI2));
                listBox.Items.Add(new VarType(VarTypes.VT_UI4));
                listBox.Items.Add(new VarType(VarTypes.VT_INT));
                listBox.Items.Add(new VarType(VarTypes.VT_UINT));
                // Spacers between the scalar and array groups; selecting one yields a new VT_EMPTY
                // VarType, not the string.
                listBox.Items.Add("");
                listBox.Items.Add("");
                // Array entries OR the VT_ARRAY flag onto the element type, e.g. VT_ARRAY | VT_I4.
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_I2));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_I4));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_R4));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_R8));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_CY));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_DATE));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_BSTR));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_DISPATCH));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_ERROR));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_BOOL));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_VARIANT));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_UNKNOWN));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_DECIMAL));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_RECORD));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_I1));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_UI1));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_UI2));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_UI4));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_INT));
                listBox.Items.Add(new VarType(VarTypes.VT_ARRAY | VarTypes.VT_UINT));

                var varType = value as VarType;
                if (varType != null)
                    listBox.SelectedIndex = listBox.FindStringExact(varType.ToString());

                _editorService.DropDownControl(listBox);

                object selectedItem = listBox.SelectedItem;
                // Nothing selected returns the incoming value; a VarType item is returned as is; a
                // spacer string becomes VT_EMPTY.
                return (selectedItem == null) ? value : ((selectedItem as VarType) ?? new VarType(VarTypes.VT_EMPTY));
            }
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle([CanBeNull] ITypeDescriptorContext context)
        {
            // DropDown makes the grid show a drop-down arrow that calls EditValue.
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Apart from null checks it takes no action, so a selection change does not itself close
        /// the drop-down.
        /// </summary>
        private void ListBox_ItemSelected([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }
    }

}
