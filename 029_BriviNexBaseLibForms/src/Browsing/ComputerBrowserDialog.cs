/*
 * Lets the user pick a computer by wrapping a shell browse-for-folder dialog in a common-dialog
 * component. RunDialog shows the shell dialog on a separate STA thread, blocks until that thread
 * ends, and then copies the shell dialog's display name into SelectedName only when a non-zero
 * PIDL was selected. Description is not stored here but passed straight through to the shell
 * dialog. The explicit _ComputerBrowserDialog members forward to the class's own members, except
 * that the interface Description setter turns null into the default rather than throwing.
 */
using System;
using System.ComponentModel;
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
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Shell;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents a dialog box from which the user can select a computer.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_ComputerBrowserDialog))]
    [ComVisible(true)]
    [Description("Displays a dialog box from which the user can select a computer.")]
    [Designable]
    [Designer("BriviNex.BaseLib.Design.ComputerBrowserDialogDesigner, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("E33FFD82-3956-4642-8C3B-EC04B9E297B6")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(ComputerBrowserDialog))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.FormsToolboxItem, BriviNex.BaseLibToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComputerBrowserDialog : ConcreteCommonDialog, _ComputerBrowserDialog
    {
        /// <summary>Default value for the <see cref="Description"/> property.</summary>
        public const string DefaultDescription = "";
        private const string CaptionValue = "Browse For Computer";

        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Reference to the shell browsing dialog.
        /// </summary>
        [NotNull, NonSerialized]
        private readonly ShellBrowseForFolderDialog _shellBrowseForFolderDialog = new ShellBrowseForFolderDialog();

        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerBrowserDialog()
        {
            // InitializeComponent creates the components container that Dispose releases later.
            InitializeComponent();
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ComputerBrowserDialog([NotNull] IContainer container)
        {
            // This overload checks its argument, adds the dialog to the container, and then runs
            // the same setup as the default constructor.
            ContractUtils.RequiresNotNull(container, "container");
            // The dialog is added to the caller's container before setup, so the container can
            // dispose it along with its other components.
            container.Add(this);
            InitializeComponent();
            Construct();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The handler only checks that both arguments are non-null and does nothing else. Being
        /// static, it touches no dialog state.
        /// </summary>
        [SecurityCritical]
        private static void shellBrowseForFolderDialog_OnInitialized([NotNull] object sender, [NotNull] ShellBrowseForFolderDialog.InitializedEventArgs args)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(args, "args");
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The name of the computer selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [Description("The name of the computer selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultDescription)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string SelectedName
        {
            // Returns the empty string until a RunDialog call ends with a selection. After that it
            // keeps the last selected name, and a later cancelled run leaves it unchanged.
            get
            {
                return _selectedName;
            }
            // The setter is private and is set only by RunDialog. Rejecting null keeps the
            // invariant that _selectedName is never null.
            private set { ContractUtils.RequiresNotNull(value, "value"); _selectedName = value; }
        }
        [NotNull, DefaultValue(DefaultDescription)]
        [Description("The descriptive text displayed above the tree view control in the dialog box.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            // The text lives only in the shell dialog, so reading and writing both go through
            // _shellBrowseForFolderDialog.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _shellBrowseForFolderDialog.Description; }
            set { ContractUtils.RequiresNotNull(value, "value"); _shellBrowseForFolderDialog.Description = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        public override void Reset()
        {
            // Only Description is reset, and SelectedName keeps whatever was last selected.
            Description = DefaultDescription;
        }
        #endregion

        #region Explicit Interface Implementation of "_ComputerBrowserDialog"

        /// <summary>
        /// The interface exposes the component's ToString result as its display string.
        /// </summary>
        string _ComputerBrowserDialog.DisplayString
        {
            get { return ToString(); }
        }

        string _ComputerBrowserDialog.Description
        {
            get { return Description; }
            // Unlike the public setter, which throws on null, this path maps null to
            // DefaultDescription, so setting null through the interface gives the empty string.
            set { Description = value ?? DefaultDescription; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts as the empty string so SelectedName is never null before any selection.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selectedName = "";

        /// <summary>
        /// Runs the common dialog box function.
        /// </summary>
        /// <param name="hwndOwner">The handle of the owner window.</param>
        /// <returns><b>true</b> if the dialog box returns a valid value; otherwise, <b>false</b>.</returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Shell browse dialogs use COM and need a single-threaded apartment. Showing the
            // dialog on a new STA thread makes it work whatever apartment the calling thread is
            // in.
            Thread dialogThread = new Thread(ShowDialogThread);
            dialogThread.SetApartmentState(ApartmentState.STA);

            // Join blocks the caller until the dialog thread ends, so the shell dialog's results
            // are complete before they are read below.
            dialogThread.Start();
            dialogThread.Join();

            // A non-zero PIDL means the user chose an item. Zero, as after Cancel, makes RunDialog
            // return false and leaves SelectedName untouched.
            bool result = _shellBrowseForFolderDialog.PidlSelected != IntPtr.Zero;
            if (result)
                SelectedName = _shellBrowseForFolderDialog.DisplayName;
            return result;
        }

        /// <summary>
        /// Code Contracts checks these invariants, so neither the selected name nor the shell
        /// dialog reference may become null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_selectedName != null);
            Contract.Invariant(_shellBrowseForFolderDialog != null);
        }

        /// <summary>
        /// Runs on the worker thread started by RunDialog. A ShellException is caught here and
        /// reported rather than passed back to RunDialog.
        /// </summary>
        private void ShowDialogThread()
        {
            try
            {
                _shellBrowseForFolderDialog.ShowDialog();
            }
            catch (ShellException shellException)
            {
                // The message box has no owner window. Its text is the exception's base message
                // and its caption comes from the resource string.
                RtlAwareMessageBox.Show(null, shellException.GetBaseMessage(), Resource1.ComputerBrowserDialog_ShellError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
            }
        }

        #endregion

        #region Boilerplate
        /// <summary>
        /// Managed components are released only when disposing is true, and the base class is
        /// always given the chance to clean up afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Constructor implementation.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// These explicit members expose the class's own GetType, Tag and ShowDialog through the
        /// _ComputerBrowserDialog interface.
        /// </summary>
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
        /// Forwards to the inherited ShowDialog overload that takes an owner window.
        /// </summary>
        DialogResult _ComputerBrowserDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }
        #endregion
    }
}
