/*
 * Lets the user pick a computer by driving a shell browse-for-folder dialog that is rooted at the
 * network folder and set to accept only computers. Both constructors configure that inner dialog
 * in Construct, including a handler that retitles the native window once it has been created.
 * RunDialog shows the inner dialog on the calling thread when that thread is STA, and otherwise on
 * a spawned STA thread that it waits for. A run counts as successful only when the inner dialog
 * reports a selected item, and only then is SelectedName updated. The explicit interface members
 * pass COM calls through to the public members.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Utilities;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Shell;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing.Specialized
{
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Displays a dialog box from which the user can select a " + "computer.")]
    [Designable]
    [Designer(typeof(ComputerBrowserDialogDesigner))]
    [DisplayName("Computer Browser Dialog")]
    [Guid("E33FFD82-3956-4642-8C3B-EC04B9E297B6")]
    [Serializable]
    [ToolboxBitmap(typeof(ComputerBrowserDialog))]
public sealed
    class ComputerBrowserDialog : ConcreteCommonDialog, BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog
    {
        /// <summary>
        /// Also used as the default value that designers show for SelectedName.
        /// </summary>
        public const string DefaultDescription = "";
        /// <summary>
        /// Written into the native dialog's title bar by the initialization handler.
        /// </summary>
        private const string CaptionValue = "Browse For Computer";


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        public ComputerBrowserDialog()
        {
            // InitializeComponent runs first so the components container exists before Construct
            // configures the inner dialog.
            InitializeComponent();
            Construct();
        }


        public ComputerBrowserDialog([NotNull] IContainer container)
        {
            // The null check runs before any setup, so a null container leaves no half-built
            // component behind.
            Always.RequiresNotNull(container, "container");

            InitializeComponent();
            Construct();
            // Added only after Construct, so the container receives a fully configured dialog and
            // will dispose it together with its other components.
            container.Add(this);
        }


        /// <summary>
        /// Field initializers have already created the inner dialog, so it can be configured safely
        /// at this point.
        /// </summary>
        private void Construct()
        {
            // Starts empty so SelectedName is never null, even before the first run.
            SelectedName = "";
            // The edit box and new style are on, the new-folder button is removed and
            // browse-for-computer limits which items the user can accept.
            _shellBrowseForFolderDialog.DetailsFlags =
                ShellBrowseForFolderDialog.BrowseInfoFlags.BIF_EDITBOX |
                ShellBrowseForFolderDialog.BrowseInfoFlags.BIF_NEWDIALOGSTYLE |
                ShellBrowseForFolderDialog.BrowseInfoFlags.BIF_NONEWFOLDERBUTTON |
                ShellBrowseForFolderDialog.BrowseInfoFlags.BIF_BROWSEFORCOMPUTER;
            // A special-folder root combined with the network ID makes the tree start at the
            // network, where computers are listed.
            _shellBrowseForFolderDialog.RootType = ShellBrowseForFolderDialog.RootTypeOption.Special;
            _shellBrowseForFolderDialog.RootSpecialFolder = CSIDL.CSIDL_NETWORK;
            _shellBrowseForFolderDialog.OnInitialized += shellBrowseForFolderDialog_OnInitialized;
        }


        /// <summary>
        /// Static because it only touches the native window handle carried in the event arguments.
        /// </summary>
        private static void shellBrowseForFolderDialog_OnInitialized(
            [NotNull] object sender, [NotNull] ShellBrowseForFolderDialog.InitializedEventArgs args)
        {
            // SetWindowTextW returns zero on failure, and the parameterless Win32Exception then
            // takes the thread's last Win32 error code.
            if (NativeMethods.SetWindowTextW(args.Hwnd, CaptionValue) == 0)
                throw (new Win32Exception().SetErrorId("BriviNex.{1AF90FAE}"));
        }


        #region Component Designer generated code

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose and never from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Component Designer generated code


        #region _ComputerBrowserDialog Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.DisplayString
        {
            // Returns whatever ToString produces for this component.
            get { return this.ToString(); }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.Description
        {
            get { return Description; }
            // COM callers may pass null, and it is mapped to an empty string because the public
            // setter rejects null.
            set { Description = value ?? ""; }
        }

        DialogResult BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.ShowDialog(IWin32Window owner)
        {
            // Goes to the inherited CommonDialog.ShowDialog, which in turn calls RunDialog below.
            return ShowDialog(owner);
        }

        System.Type BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.GetType()
        {
            // Calls object.GetType, so COM clients get the runtime type of this dialog.
            return GetType();
        }

        object BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }
        #endregion _ComputerBrowserDialog Members


        #region Inputs

        /// <summary>
        /// Gets or sets the descriptive text displayed above the tree view control in the dialog box.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The provided value is a null reference.</exception>
        /// <returns>The type <see cref="System.String"/> value representing the descriptive
        /// text displayed above the tree view control.</returns>
        [NotNull]
        [Description("The descriptive text displayed above the tree " + "view control in the dialog box.")]
        [DefaultValue(DefaultDescription)]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Description
        {
            // The description is stored only as the inner dialog's Title, which the shell shows
            // above the tree.
            get { return _shellBrowseForFolderDialog.Title; }
            set
            {
                // Null is rejected here, so the getter can promise a non-null value.
                Always.RequiresNotNull(value, "value");

                _shellBrowseForFolderDialog.Title = value;
            }
        }

        #endregion Inputs


        #region Ouputs

        /// <summary>
        /// Gets the name of the computer selected in the dialog box.
        /// </summary>
        /// <returns>The type <see cref="System.String"/> value representing the name of the computer
        /// selected using <see cref="ComputerBrowserDialog"/>.</returns>
        [Category("Outputs")]
        [Description("The name of the computer selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultDescription)]
        [DisplayName("Selected Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string SelectedName
        {
            get { return _selectedName; }
            // Set only by Construct and by a successful RunDialog, and a cancelled run keeps the
            // name from the previous successful one.
            private set { _selectedName = value; }
        }

        #endregion Ouputs


        /// <summary>
        /// Resets the properties of a dialog box to their default values.
        /// </summary>
        public override void Reset()
        {
        }


        /// <summary>
        /// CommonDialog maps a true return to OK and a false one to Cancel.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Shell browse dialogs need an STA thread, so the dialog is shown directly only when
            // the caller already has one.
            if (ThreadUtilities.IsCurrentThreadSta())
            {
                _shellBrowseForFolderDialog.HwndOwner = hwndOwner;
                ShowDialogThread(hwndOwner);
                // The owner is cleared afterwards so the inner dialog does not keep a handle that
                // may no longer be valid.
                _shellBrowseForFolderDialog.HwndOwner = IntPtr.Zero;
            }
            else
            {
                // The dialog runs without an owner window in this branch.
                _shellBrowseForFolderDialog.HwndOwner = IntPtr.Zero;
                var thread = ThreadFactory.Instance.Create(ShowDialogThread);
                thread.InitializeSpawnedFrom(Thread.CurrentThread, "BriviNex.ComputerBrowserDialog.ShowDialogThread");
                thread.IsBackground = true;
                // Must be called before Start, because the apartment state cannot be changed once
                // the thread is running.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Join blocks until the dialog closes, so the selection read below is final.
                thread.Join();
                // Refer to ColorDialog.RunDialog(IntPtr hwndOwner)
                FormUtilities.GetForm(hwndOwner)?.Activate();
            }


            // A non-zero PIDL means the user accepted an item. If the user cancels, the PIDL is
            // zero, the result is false, SelectedName keeps its old value and ShowDialog returns
            // Cancel.
            bool result = _shellBrowseForFolderDialog.PidlSelected != IntPtr.Zero;
            if (result)
                SelectedName = _shellBrowseForFolderDialog.DisplayName;
            return result;
        }


        /// <summary>
        /// Used as the body for both the same-thread and the spawned-thread paths.
        /// </summary>
        private void ShowDialogThread([CanBeNull] object obj)
        {
            try
            {
                _shellBrowseForFolderDialog.ShowDialog();
            }
            catch (ShellException exception)
            {
                // A ShellException is reported in an error box instead of being thrown. The run
                // then ends through the PIDL check in RunDialog.
                ErrorBox.ShowText(obj as IWin32Window,
                    Resource1.ComputerBrowserDialog_ShellError, exception.GetBaseMessage());
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _selectedName;
        /// <summary>
        /// Marked NonSerialized so the native dialog wrapper is left out when this component is
        /// serialized.
        /// </summary>
        [NotNull] [NonSerialized] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BriviNex.BaseLib.Shell.ShellBrowseForFolderDialog _shellBrowseForFolderDialog =
            new ShellBrowseForFolderDialog();
    }
}
