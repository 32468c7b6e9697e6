/*
 * Lets the user pick a computer by wrapping a shell browse-for-folder dialog set up to show only
 * computers, starting from the Network folder. The constructors create a component container and
 * then call Construct, which sets the dialog flags and root and hooks the dialog's initialization
 * so the window caption can be set. ShowDialog reaches RunDialog, which shows the shell dialog on
 * a separate single-threaded apartment thread and waits for it to close. If an item was chosen,
 * its display name is copied into SelectedName. Description holds no value of its own: it reads
 * and writes the shell dialog's Title.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Shell;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select a computer.
    /// </summary>
    [ComVisible(true)]
    [Guid("E33FFD82-3956-4642-8C3B-EC04B9E297B6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ComputerBrowserDialog))]
    [Description("Displays a dialog box from which the user can select a computer.")]
    [Designable]
    [Designer("BriviNex.BaseLib.Design.ComputerBrowserDialogDesigner, BriviNex.BaseLibDesign, Version=5.35.1173.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [DesignerCategory("Component")]
    [ToolboxBitmap(typeof(ComputerBrowserDialog))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.FormsToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.1173.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class ComputerBrowserDialog : ConcreteCommonDialog, _ComputerBrowserDialog
    {
        /// <summary>
        /// Default value for the <see cref="Description"/> property.
        /// </summary>
        public const string DefaultDescription = "";

        /// <summary>
        /// This caption is written onto the native dialog window once the shell dialog reports that
        /// it has been initialized.
        /// </summary>
        private const string CaptionValue = "Browse For Computer";

        /// <summary>
        /// In the container constructor this instance is replaced before Construct runs, so the
        /// setup always applies to the instance that is actually shown.
        /// </summary>
        [NonSerialized]
        [NotNull]
        private readonly ShellBrowseForFolderDialog _shellBrowseForFolderDialog =
            new ShellBrowseForFolderDialog();

        /// <summary>
        /// Set to "" by Construct and changed only by a run that ends with a selection, so a
        /// cancelled run keeps the previous name.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selectedName;

        [CanBeNull]
        private IContainer components = null;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerBrowserDialog()
        {
            // The component container is created first, and then the shell dialog is set up for
            // browsing computers.
            InitializeComponent();
            Construct();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ComputerBrowserDialog([NotNull] IContainer container)
        {
            // A null container is rejected before any state is built.
            Contract.Requires<ArgumentNullException>(container != null);
            _shellBrowseForFolderDialog = new BriviNex.BaseLib.Shell.ShellBrowseForFolderDialog();
            InitializeComponent();
            Construct();
            // Adding the dialog to the container means that disposing the container also disposes
            // this dialog.
            container.Add(this);
        }


        [SecurityCritical]
        private static void shellBrowseForFolderDialog_OnInitialized([NotNull] object sender,
            [NotNull] ShellBrowseForFolderDialog.InitializedEventArgs args)
        {
            // SetWindowTextW returns zero on failure, and a parameterless Win32Exception picks up
            // the last Win32 error code.
            if (NativeMethods.SetWindowTextW(args.Hwnd, CaptionValue) == 0)
                throw new Win32Exception();
        }


        /// <summary>
        /// The name of the computer selected in the dialog box.
        /// Filled by ShowDialog method (if successful).
        /// </summary>
        [DefaultValue(DefaultDescription)]
        [Category("Outputs")]
        [Description("The name of the computer selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.1173.1" +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string SelectedName
        {
            get { return _selectedName; }
            private set { _selectedName = value; }
        }


        /// <summary>
        /// The descriptive text displayed above the tree view control in the dialog box.
        /// </summary>
        [NotNull]
        [DefaultValue(DefaultDescription)]
        [Description("The descriptive text displayed above the tree view control in the dialog box.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.1173.1" +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            // Reading this returns whatever Title was last set on the shell dialog, including
            // values set through the COM interface.
            get { return _shellBrowseForFolderDialog.Title; }
            set
            {
                // Public callers must not pass null, while the COM setter below turns null into ""
                // before it gets here.
                Contract.Requires<ArgumentNullException>(value != null);
                _shellBrowseForFolderDialog.Title = value;
            }
        }


        /// <summary>
        /// Resets the properties of a dialog box to their default values.
        /// </summary>
        public override void Reset()
        {
        }


        // ReSharper disable InconsistentNaming
        string _ComputerBrowserDialog.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }
        string _ComputerBrowserDialog.Description
        {
            get { return Description; }
            // A null value from COM becomes "", so the contract on the public setter is still met.
            set { Description = value ?? ""; }
        }
        // ReSharper restore InconsistentNaming


        //  Called from ShowDialog. 
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The shell browse dialog uses COM and needs a single-threaded apartment, so it runs
            // on a new STA thread whatever the caller's apartment is.
            var thread = new Thread(ShowDialogThread);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks until the dialog closes, so the selection is read only after the user
            // has finished.
            thread.Join();
            // A non-zero PIDL counts as a selection. For example, Cancel leaves it zero, RunDialog
            // returns false and ShowDialog reports Cancel, while SelectedName keeps its earlier
            // value.
            bool retValue = _shellBrowseForFolderDialog.PidlSelected != IntPtr.Zero;
            if (retValue)
                SelectedName = _shellBrowseForFolderDialog.DisplayName;
            return retValue;
        }


        [SecuritySafeCritical]
        private void Construct()
        {
            SelectedName = "";
            // These flags allow only computers to be chosen, hide the new-folder button, use the
            // newer dialog layout and add an edit box for typing a name.
            _shellBrowseForFolderDialog.DetailsFlags =
                ShellBrowseForFolderDialog.BrowseInfoFlags.BrowseForComputer |
                ShellBrowseForFolderDialog.BrowseInfoFlags.NoNewFolderButton |
                ShellBrowseForFolderDialog.BrowseInfoFlags.NewDialogStyle |
                ShellBrowseForFolderDialog.BrowseInfoFlags.EditBox;
            _shellBrowseForFolderDialog.RootType = ShellBrowseForFolderDialog.RootTypeOption.Special;
            // Rooting the dialog at the Network special folder makes browsing start from the
            // network's computers rather than the desktop.
            _shellBrowseForFolderDialog.RootSpecialFolder = ShellApi.CSIDL.NETWORK;
            // The handler is static and only sets the constant caption, so it holds no reference
            // to this instance's state.
            _shellBrowseForFolderDialog.OnInitialized += shellBrowseForFolderDialog_OnInitialized;
        }


        private void ShowDialogThread()
        {
            try
            {
                _shellBrowseForFolderDialog.ShowDialog();
            }
            catch (ShellException exception)
            {
                // A ShellException is shown in an ownerless message box on the dialog thread, so
                // it never reaches the caller of RunDialog; the result is then decided only by the
                // PIDL check.
                RtlAwareMessageBox.Show(null, exception.GetBaseMessage(), Resource1.ComputerBrowserDialog_ShellError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
            }
        }


        #region Dispose, Initialize

        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only when Dispose is called explicitly, not from a
            // finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        #region _ComputerBrowserDialog Members

        Type _ComputerBrowserDialog.GetType()
        {
            return GetType();
        }

        object _ComputerBrowserDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        /// <summary>
        /// COM clients go through the same ShowDialog path that ends in RunDialog.
        /// </summary>
        DialogResult _ComputerBrowserDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        #endregion
    }
}
