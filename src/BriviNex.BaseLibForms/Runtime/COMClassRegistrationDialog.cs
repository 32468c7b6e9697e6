/*
 * Shows or edits the CLSID, ProgID and version-independent ProgID of a COM class through a modal
 * dialog component that wraps a separate form. Construction builds the form through a virtual
 * factory and fills the registration with a fresh default, so both backing fields are non-null
 * from then on. Each run copies values from the registration into the form and shows the form.
 * Only an OK result outside read-only mode copies the edited values back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics; // DebuggerBrowsable, ...
using System.Runtime.InteropServices; // ComVisible
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Runtime
{
    /// <summary>
    /// Represents a common dialog box that displays registration data of a COM class.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [DisplayName("COM Class Registration Dialog")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ComClassRegistrationDialog : FormCommonDialog
    {
        /// <summary>The default value for the <c>ReadOnly</c> property.</summary>
        public const bool DefaultReadOnly = false;

        /// <summary>
        /// Holds the data the dialog reads from and writes back to; it is assigned only through the
        /// property setter, which refuses null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComClassRegistration _comClassRegistration;

        /// <summary>
        /// Created once in Construct and reused on every run of the dialog.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComClassRegistrationForm _comClassRegistrationForm;

        [CanBeNull]
        private IContainer components;


        /// <summary>
        /// The constructor.
        /// </summary>
        public ComClassRegistrationDialog()
        {
            Construct();
        }

        /// <summary/>
        public ComClassRegistrationDialog([NotNull] IContainer container)
        {
            // Checked before Construct, so a null container causes no construction work.
            Always.RequiresNotNull(container, nameof(container));

            Construct();

            // Added after Construct, so the container only ever receives a fully built dialog.
            container.Add(this);
        }

        /// <summary>
        /// Specifies the registration data of the COM class.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("Inputs/Outputs")]
        [Description("Contains registration data of a COM class.")]
        [DisplayName("COM Class Registration")]
        [NotNull]
        public ComClassRegistration ComClassRegistration
        {
            get
            {
                return _comClassRegistration;
            }
            set
            {
                // Refusing null keeps the field non-null after construction.
                Always.RequiresNotNull(value, nameof(value));

                _comClassRegistration = value;
            }
        }

        /// <summary>
        /// Specifies whether the information in the dialog is read-only.
        /// </summary>
        [DefaultValue(false)]
        [Category("Mode")]
        [Description("Determines whether the information in the dialog is read-only.")]
        [DisplayName("Read-Only")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Resets the dialog to its default values.
        /// </summary>
        public override void Reset()
        {
            // Only the registration is restored; ReadOnly keeps its current value.
            ResetArguments();
        }

        /// <summary>
        /// Gets or sets the on-board form.
        /// </summary>
        [NotNull]
        protected ComClassRegistrationForm ComClassRegistrationForm
        {
            get
            {
                return _comClassRegistrationForm;
            }
            private set
            {
                // Rejects a null form, such as one returned by an overridden CreateForm.
                _comClassRegistrationForm = Check.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Called to create the <c>ComClassRegistration</c> object.
        /// </summary>
        /// <returns>
        /// Newly created <c>ComClassRegistration</c>.
        /// </returns>
        [NotNull]
        protected virtual ComClassRegistration CreateComClassRegistration()
        {
            // Overrides change the default used by Construct, Reset and
            // ShouldSerializeComClassRegistration alike.
            return new ComClassRegistration();
        }

        /// <summary>
        /// Called to create the Windows form.
        /// </summary>
        [NotNull]
        protected virtual ComClassRegistrationForm CreateForm()
        {
            return new ComClassRegistrationForm();
        }

        /// <summary>
        /// Runs the dialog box with a specified owner.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // When the base class reports that the appearance needs refresh, Windows chooses the
            // location; otherwise the form keeps its manually set position.
            ComClassRegistrationForm.StartPosition =
                AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            // The form displays the CLSID in braced format, so Guid.Empty appears as
            // {00000000-0000-0000-0000-000000000000}.
            ComClassRegistrationForm.Clsid = ComClassRegistration.Clsid;
            ComClassRegistrationForm.ProgId = ComClassRegistration.ProgId;
            ComClassRegistrationForm.VersionIndependentProgId = ComClassRegistration.VersionIndependentProgId;
            ComClassRegistrationForm.ReadOnly = ReadOnly;

            // Cancel leaves the registration untouched and returns false. In read-only mode even
            // OK returns false, because nothing could have been edited.
            if (ComClassRegistrationForm.ShowDialog(hwndOwner) != DialogResult.OK || ReadOnly)
            {
                return false;
            }

            // The form turns CLSID text that does not parse into Guid.Empty, so typing "abc"
            // writes Guid.Empty back here.
            ComClassRegistration.Clsid = ComClassRegistrationForm.Clsid;
            ComClassRegistration.ProgId = ComClassRegistrationForm.ProgId;
            ComClassRegistration.VersionIndependentProgId = ComClassRegistrationForm.VersionIndependentProgId;

            // True tells the caller that the registration now holds the edited values.
            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Construct()
        {
            // Order matters: the form must exist before ResetArguments runs. The virtual factories
            // are called here, inside the constructor, so overrides execute before a derived
            // class's constructor body.
            InitializeComponent();

            ComClassRegistrationForm = CreateForm();

            ReadOnly = DefaultReadOnly;

            // Gives the registration its first non-null value. The setter would reject a null
            // returned by the factory.
            ResetArguments();
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetArguments()
        {
            ResetComClassRegistration();
        }

        protected void ResetComClassRegistration()
        {
            // Goes through the property setter, so an override of CreateComClassRegistration that
            // returns null is rejected.
            ComClassRegistration = CreateComClassRegistration();
        }

        protected bool ShouldSerializeComClassRegistration()
        {
            // Persists the registration only when != reports a difference from a newly created
            // default. The outcome depends on how ComClassRegistration defines that operator.
            return (ComClassRegistration != CreateComClassRegistration());
        }
    }
}
