using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Editor page of a .<see cref="UACertificateAcceptancePolicy"/> to be able to be edited in a property grid.
    /// </summary>
    internal class UACertificateAcceptancePolicyEditorPage : IEditorPage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="policy">Policy.</param>
        public
        UACertificateAcceptancePolicyEditorPage([NotNull] UACertificateAcceptancePolicy policy)
        {
            Policy = policy;
        }

        /// <summary>
        /// Gets the policy.
        /// </summary>
        [NotNull]
        public UACertificateAcceptancePolicy Policy { get; }

        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The created <see cref="UserControl"/>.</returns>
        public Control CreateControl(bool isReadOnly)
        {
            // Only an editable control exists for this policy; asking for a read-only one throws.
            if (isReadOnly)
                throw new NotImplementedException();

            return new UACertificateAcceptancePolicyControl();
        }

        /// <summary>
        /// Copies the data from the underlying <see cref="UACertificateAcceptancePolicy"/> to the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void GetData(Control control)
        {
            // The cast throws InvalidCastException for any control not created by this page.
            UACertificateAcceptancePolicyControl control_ =
                (UACertificateAcceptancePolicyControl) control;

            control_.allowUserAcceptCertificateCheckBox.Checked = Policy.AllowUserAcceptCertificate;
        }

        /// <summary>
        /// Copies the data from the user control to the underlying <see cref="UACertificateAcceptancePolicy"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void SetData(Control control)
        {
            UACertificateAcceptancePolicyControl control_ =
                (UACertificateAcceptancePolicyControl) control;

            // Only the user-accept flag is carried both ways; other policy settings are left
            // untouched.
            Policy.AllowUserAcceptCertificate = control_.allowUserAcceptCertificateCheckBox.Checked;
        }
    }
}
