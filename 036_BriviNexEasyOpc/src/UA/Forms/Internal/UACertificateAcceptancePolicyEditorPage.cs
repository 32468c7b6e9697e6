namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Facets;
    using BriviNex.EasyOpc.UA.Engine;

    /// <summary>
    /// The editor page for an <see cref="UACertificateAcceptancePolicy"/>.
    /// </summary>
    internal class UACertificateAcceptancePolicyEditorPage : IEditorPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateAcceptancePolicyEditorPage"/> class.
        /// </summary>
        /// <param name="policy">The policy to edit.</param>
        public UACertificateAcceptancePolicyEditorPage(
            [NotNull] UACertificateAcceptancePolicy policy)
        {
            Policy = policy;
        }

        /// <summary>
        /// Gets the policy being edited.
        /// </summary>
        /// <value>
        /// The policy being edited.
        /// </value>
        [NotNull]
        public UACertificateAcceptancePolicy Policy { get; private set; }

        #region IEditorPage Members

        /// <summary>
        /// Creates the user interface control.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c>, the editor will be shown in a read-only mode.</param>
        /// <returns>
        /// The user interface control.
        /// </returns>
        public System.Windows.Forms.Control CreateControl(bool isReadOnly)
        {
            // Only an editable control exists for this page, so asking for a read-only one throws.
            if (isReadOnly)
                throw new System.NotImplementedException();

            return new UACertificateAcceptancePolicyControl();
        }

        /// <summary>
        /// Gets the data from the object being edited, into the user interface control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void GetData(System.Windows.Forms.Control control)
        {
            // The cast fails unless the control was made by CreateControl on this page.
            var myControl = (UACertificateAcceptancePolicyControl) control;
            myControl.allowUserAcceptCertificateCheckBox.Checked = Policy.AllowUserAcceptCertificate;
        }

        /// <summary>
        /// Sets data from the the user interface control, back into the object being edited.
        /// </summary>
        /// <param name="control">The control.</param>
        public void SetData(System.Windows.Forms.Control control)
        {
            var myControl = (UACertificateAcceptancePolicyControl) control;
            // This is the only field that is copied back, and the policy object is changed in
            // place.
            Policy.AllowUserAcceptCertificate = myControl.allowUserAcceptCertificateCheckBox.Checked;
        }

        #endregion

        /// <summary>
        /// Object invariant method - contains contract expressions that describe the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
