/*
 * Shows an application manifest in a form. SetControlValue stores the manifest, hands it to the
 * nested application element control, copies each manifest property into its text box, and runs
 * the manifest value analyzer to fill the messages panel and derive ExaminationSeverity. A change
 * of that severity raises ExaminationSeverityChanged. RequestReadWrite is pushed down to the
 * nested control and to every text box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Analysis.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Administration.Analysis;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    partial class UAApplicationManifestControl : UserValueControl
    {
        /// <summary>
        /// Written only through the private setter of ExaminationSeverity, so every change passes
        /// its equality check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once RedundantDefaultFieldInitializer
        private BaseLib.Examination.ExaminationSeverity _examinationSeverity = default(BaseLib.Examination.ExaminationSeverity);
        /// <summary>
        /// Holds whatever object was last passed to SetControlValue, including null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private IUAReadOnlyApplicationManifest _manifest;

        public UAApplicationManifestControl()
        {
            InitializeComponent();
        }

        [DefaultValue(BaseLib.Examination.ExaminationSeverity.Unknown)]
        [DisplayName("Examination Severity")] // Display name
        public BaseLib.Examination.ExaminationSeverity ExaminationSeverity
        {
            get { return _examinationSeverity; }
            private set
            {
                // Assigning the current value again raises no event, so listeners hear only real
                // changes.
                if (value == _examinationSeverity)
                    return;
                _examinationSeverity = value;
                OnExaminationSeverityChanged();
            }
        }

        [Browsable(true)]
        [Description("Occurs when the examination severity has changed.")]
        [DisplayName("Examination Severity Changed")] // Display name
        [field: NonSerialized]
        public event EventHandler ExaminationSeverityChanged;

        public override bool IsNullable
        {
            get { return false; }
        }

        public override bool IsPolymorphic
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the stored manifest object. Text typed into the boxes is not read back here.
        /// </summary>
        public override object GetControlValue()
        {
            return _manifest;
        }

        /// <summary>
        /// A non-null value that is not an IUAReadOnlyApplicationManifest makes the cast throw
        /// InvalidCastException before anything is updated.
        /// </summary>
        public override void SetControlValue(object value)
        {
            _manifest = (IUAReadOnlyApplicationManifest) value;
            applicationElementControl1.SetControlValue(_manifest);

            // On null, only the severity is reset and the text boxes keep the text of the previous
            // manifest.
            if (_manifest == null)
            {
                ExaminationSeverity = BaseLib.Examination.ExaminationSeverity.Unknown;
                return;
            }

            organizationNameTextBox.Text = _manifest.OrganizationName;
            organizationalUnitTextBox.Text = _manifest.OrganizationalUnitName;
            localityTextBox.Text = _manifest.LocalityName;
            stateOrProvinceTextBox.Text = _manifest.StateOrProvinceName;
            countryTextBox.Text = _manifest.CountryName;
            instanceCertificateSubjectTextBox.Text = _manifest.InstanceCertificateSubject;
            // Each URI goes on its own line of the multiline box; an empty collection gives empty
            // text.
            securityPolicyUriStringsTextBox.Text =
                String.Join(Environment.NewLine, _manifest.SecurityPolicyUriStrings);
            instanceOwnStorePathTextBox.Text = _manifest.InstanceOwnStorePath;
            instanceTrustedStorePathTextBox.Text = _manifest.InstanceTrustedStorePath;
            instanceIssuerStorePathTextBox.Text = _manifest.InstanceIssuerStorePath;
            rejectedStorePathTextBox.Text = _manifest.RejectedStorePath;
            httpsTrustedStorePathTextBox.Text = _manifest.HttpsTrustedStorePath;
            httpsIssuerStorePathTextBox.Text = _manifest.HttpsIssuerStorePath;

            // The same analyzer instance feeds both the message list and the severity. The highest
            // severity found becomes ExaminationSeverity, which raises the change event only when
            // it differs from the current value.
            messagesPanel1.UpdateFromValueAnalysis(UAReadOnlyApplicationManifestValueAnalyzer.Instance, _manifest);
            ExaminationSeverity =
                UAReadOnlyApplicationManifestValueAnalyzer.Instance.GetHighestSeverity(_manifest).ToExaminationSeverity();
        }

        /// <summary>
        /// The base handler runs first, then the flag is copied down. ReadOnly is the inverse of
        /// RequestReadWrite, so false locks all thirteen boxes.
        /// </summary>
        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);
            applicationElementControl1.RequestReadWrite = RequestReadWrite;
            organizationNameTextBox.ReadOnly = !RequestReadWrite;
            organizationalUnitTextBox.ReadOnly = !RequestReadWrite;
            localityTextBox.ReadOnly = !RequestReadWrite;
            stateOrProvinceTextBox.ReadOnly = !RequestReadWrite;
            countryTextBox.ReadOnly = !RequestReadWrite;
            instanceCertificateSubjectTextBox.ReadOnly = !RequestReadWrite;
            securityPolicyUriStringsTextBox.ReadOnly = !RequestReadWrite;
            instanceOwnStorePathTextBox.ReadOnly = !RequestReadWrite;
            instanceTrustedStorePathTextBox.ReadOnly = !RequestReadWrite;
            instanceIssuerStorePathTextBox.ReadOnly = !RequestReadWrite;
            rejectedStorePathTextBox.ReadOnly = !RequestReadWrite;
            httpsTrustedStorePathTextBox.ReadOnly = !RequestReadWrite;
            httpsIssuerStorePathTextBox.ReadOnly = !RequestReadWrite;
        }

        /// <summary>
        /// The null-conditional call skips raising when no handler is attached.
        /// </summary>
        private void OnExaminationSeverityChanged()
        {
            ExaminationSeverityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
