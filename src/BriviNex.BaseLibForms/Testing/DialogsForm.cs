using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides a form presenting specific dialogs, and allowing to show and manipulate them.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("Dialogs Form")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DialogsForm : Form
    {
        [CanBeNull]
        private readonly IButtonControl _initialCancelButton;

        [CanBeNull]
        private readonly string _initialText;

        /// <summary>
        /// Selected dialog.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommonDialog _selectedDialog;

        /// <remarks/>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Collection<Type> _types;

        /// <summary>
        /// Construction of the form instance. 
        /// </summary>
        public DialogsForm()
        {
            InitializeComponent();

            // Show name of the selected property in description area
            dialogPropertyGrid.ShowPropertyNameInDescription();

            // Create a context menu for the property grid (it will be initialized upon each dialog change)
            dialogPropertyGrid.ContextMenuStrip = PropertyGridExtension.CreateContextMenuStrip(dialogPropertyGrid);

            // Captured only after InitializeComponent, so the designer-assigned close button and
            // resource-loaded caption become the defaults that the Reset and ShouldSerialize
            // methods compare against. Moving these above InitializeComponent would make the
            // defaults null.
            _initialCancelButton = CancelButton;
            _initialText = Text;

            // Guarantees Types is a non-null, empty collection before Load reads it.
            ResetTypes();
        }

        /// <summary>
        /// Gets the types of all concrete dialogs in the specified assembly.
        /// </summary>
        /// <param name="assembly">The assembly to analyze.</param>
        [NotNull]
        public static IEnumerable<Type> GetConcreteDialogTypes([NotNull] Assembly assembly)
        {
            Always.RequiresNotNull(assembly, nameof(assembly));

            // GetTypes runs when this method is called and can throw ReflectionTypeLoadException
            // if some types fail to load. The filtering runs only when the result is enumerated.
            // IsSubclassOf excludes CommonDialog itself.
            return from type in assembly.GetTypes()
                where type.IsSubclassOf(typeof(CommonDialog)) && !type.IsAbstract
                select type;
        }

        /// <summary>Gets or sets the button control that is clicked when the user presses the ESC key.</summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [DisplayName("Cancel Button")]
        public new IButtonControl CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        /// <summary>The dialog types that the form provides.</summary>
        [Description("The dialog types that the form provides.")]
        [DisplayName("Types")]
        [ItemNotNull]
        [NotNull]
        public Collection<Type> Types
        {
            get { return _types; }
            private set { _types = Check.PassThroughAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Resets CancelButton property to the default value.
        /// </summary>
        protected void ResetCancelButton()
        {
            CancelButton = _initialCancelButton;
        }

        /// <summary>
        /// Returns <c>true</c> if the CancelButton property is not equal to the default value, <c>false</c> otherwise.
        /// </summary>
        protected bool ShouldSerializeCancelButton()
        {
            // Reference comparison, so only assigning a different button is serialized.
            return !ReferenceEquals(CancelButton, _initialCancelButton);
        }

        /// <summary>
        /// Resets Text property to the default value.
        /// </summary>
        protected void ResetText()
        {
            Text = _initialText;
        }

        /// <summary>
        /// Returns <c>true</c> if the Text property is not equal to the default value, <c>false</c> otherwise.
        /// </summary>
        protected bool ShouldSerializeText()
        {
            return (Text != _initialText);
        }

        #region Private Properties

        [CanBeNull]
        private CommonDialog SelectedDialog
        {
            get { return _selectedDialog; }
            set
            {
                // Keeps the grid and the Show button in step with the selection; null disables the
                // button.
                _selectedDialog = value;

                dialogPropertyGrid.SelectedObject = value;
                showButton.Enabled = (value != null);
            }
        }

        #endregion

        /// <remarks/>
        private void closeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // closeButton's DialogResult already closes a modal form; Close is still needed when
            // the form is shown modelessly.
            Close();
        }

        /// <remarks/>
        private void dialogListBox_Format([NotNull] object sender, [NotNull] ListControlConvertEventArgs e)
        {
            // Safe only because Load fills the list solely with Type items.
            var type = (Type) e.Value;

            // Show only the name of the type
            e.Value = type.Name;
        }

        /// <remarks/>
        private void dialogListBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Get the type
            var selectedType = (Type) dialogListBox.SelectedItem;
            // When the selection is cleared, the previous dialog stays selected. The creation
            // below needs a public parameterless constructor and throws otherwise.
            if (selectedType == null)
                return;

            // Create an instance
            object newInstance = Activator.CreateInstance(selectedType);

            // Use the instance as the dialog
            SelectedDialog = (CommonDialog) newInstance;
        }

        /// <remarks/>
        private void DialogsForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Types is read only here, so later changes to it are not shown in the list. Clearing
            // first prevents duplicates if Load runs again.
            dialogListBox.Items.Clear();

            foreach (Type type in Types)
                dialogListBox.Items.Add(type);
        }

        /// <remarks/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <remarks/>
        private void ShowDialogButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            CommonDialog selectedDialog = SelectedDialog;
            if (selectedDialog == null)
                return;

            // The dialog is modal and its result is ignored. The grid is refreshed afterwards
            // because the dialog may change its own properties, such as a chosen file name.
            selectedDialog.ShowDialog();
            dialogPropertyGrid.Refresh();

        }

        /// <remarks/>
        private void ResetTypes()
        {
            Types = new Collection<Type>();
        }

        /// <remarks/>
        private bool ShouldSerializeTypes()
        {
            // An empty collection is the default and is not serialized.
            return (Types.Count != 0);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null because InitializeComponent never creates it.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogsForm));
            Label label1 = new Label();
            dialogPropertyGrid = new PropertyGrid();
            Label label2 = new Label();
            dialogListBox = new ListBox();
            showButton = new Button();
            closeButton = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // dialogPropertyGrid
            // 
            resources.ApplyResources(dialogPropertyGrid, "dialogPropertyGrid");
            dialogPropertyGrid.CategoryForeColor = SystemColors.InactiveCaptionText;
            dialogPropertyGrid.Name = "dialogPropertyGrid";
            // 
            // dialogListBox
            // 
            resources.ApplyResources(dialogListBox, "dialogListBox");
            dialogListBox.FormattingEnabled = true;
            dialogListBox.Name = "dialogListBox";
            dialogListBox.SelectedIndexChanged += dialogListBox_SelectedIndexChanged;
            dialogListBox.Format += dialogListBox_Format;
            // 
            // showButton
            // 
            resources.ApplyResources(showButton, "showButton");
            showButton.Name = "showButton";
            showButton.UseVisualStyleBackColor = true;
            showButton.Click += ShowDialogButton_Click;
            // 
            // closeButton
            // 
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += closeButton_Click;
            // 
            // DialogsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(closeButton);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(showButton);
            Controls.Add(dialogListBox);
            Controls.Add(dialogPropertyGrid);
            Name = "DialogsForm";
            Load += DialogsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <remarks/>
        [CanBeNull]
        private IContainer components;

        /// <remarks/>
        [NotNull]
        private PropertyGrid dialogPropertyGrid;

        /// <remarks/>
        [NotNull]
        private ListBox dialogListBox;

        /// <remarks/>
        [NotNull]
        private Button showButton;

        /// <remarks/>
        [NotNull]
        private Button closeButton;


        #endregion
    }
}
