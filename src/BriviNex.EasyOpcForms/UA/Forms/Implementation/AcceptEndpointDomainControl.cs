/*
 * Shows a user control in which an endpoint URL and its domain names are displayed read-only,
 * along with a remember check box, Yes and No buttons and a button to view the server certificate.
 * The caller fills EndpointUrl, Domains, Remember and Certificate, and reads Remember back
 * afterwards. The Yes and No buttons carry DialogResult values for the hosting form to pick up.
 * Viewing the certificate runs the standard certificate dialog on a separate background thread,
 * parented to this control's window handle.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
/// <summary>
/// Provides a form to let the user accept endpoint URL and/or domain names.
/// </summary>
[ToolboxItem(false)]
internal class AcceptEndpointDomainControl : UserControl
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public AcceptEndpointDomainControl()
    {
        // Creates the text boxes and check box that the properties read and write, so it must run
        // before any property is used.
        InitializeComponent();
    }

    private static void ViewCertificate([NotNull] X509Certificate2 certificate, nint hwndParent)
    {
        // Runs on the worker thread and uses only the handle value captured earlier, not the
        // control itself.
        X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
    }

    //=== Properties ===================================================================================================

    /// <summary>
    /// Gets or sets the certificate.
    /// </summary>
    [CanBeNull]
    public IPkiCertificate? Certificate { get; set; }

    /// <summary>
    /// Gets or sets the domains to accept.
    /// </summary>
    /// <value>The domains to accept.</value>
    [NotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public string Domains
    {
        // Never returns null: a null Text becomes an empty string.
        get => domainsTextBox.Text ?? "";
        set => domainsTextBox.Text = value;
    }

    /// <summary>
    /// Gets or sets the endpoint URL to accept.
    /// </summary>
    /// <value>The endpoint URL to accept.</value>
    [NotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public string EndpointUrl
    {
        get => endpointUrlTextBox.Text ?? "";
        set => endpointUrlTextBox.Text = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to remember the acceptance of the domain.
    /// </summary>
    /// <value><c>true</c> if the acceptance should be remembered; otherwise, <c>false</c>.</value>
    public bool Remember
    {
        // Starts out true, because InitializeComponent checks the box.
        get => rememberCheckBox.Checked;
        set => rememberCheckBox.Checked = value;
    }

    //=== Methods ======================================================================================================

    /// <summary>
    /// Invariant method. Must be used in every method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void viewCertificateButton_Click([NotNull] object sender, [NotNull] System.EventArgs e)
    {
        // Only certificates that are also X509Certificate2 can be shown; for any other value, or
        // for null, the click does nothing.
        X509Certificate2? x509Certificate = Certificate as X509Certificate2;
        if (x509Certificate is not null)
            ViewCertificate(x509Certificate);
    }

    private void ViewCertificate([NotNull] X509Certificate2 certificate)
    {
        // Read on the UI thread, before the worker starts.
        var hwndParent = Handle;

        var thread = ThreadFactory.Instance.Create(() => ViewCertificate(certificate, hwndParent));
        // A background thread does not keep the process alive while the dialog is still open, and
        // the click handler returns without waiting for the dialog to close.
        thread.IsBackground = true;
        thread.Name = nameof(AcceptEndpointDomainControl) + "." + nameof(ViewCertificate);
        thread.Start();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcceptEndpointDomainControl));
        System.Windows.Forms.Button acceptButton = new System.Windows.Forms.Button();
        this.endpointUrlTextBox = new System.Windows.Forms.TextBox();
        System.Windows.Forms.Label endpointUrlLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label domainNamesLabel = new System.Windows.Forms.Label();
        this.domainsTextBox = new System.Windows.Forms.TextBox();
        System.Windows.Forms.TextBox bottomTextBox = new System.Windows.Forms.TextBox();
        System.Windows.Forms.Button rejectButton = new System.Windows.Forms.Button();
        this.rememberCheckBox = new System.Windows.Forms.CheckBox();
        this.viewCertificateButton = new System.Windows.Forms.Button();
        this.topLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // yesButton
        // 
        resources.ApplyResources(acceptButton, "yesButton");
        acceptButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
        acceptButton.Name = "yesButton";
        acceptButton.UseVisualStyleBackColor = true;
        // 
        // endpointUrlTextBox
        // 
        resources.ApplyResources(this.endpointUrlTextBox, "endpointUrlTextBox");
        this.endpointUrlTextBox.Name = "endpointUrlTextBox";
        this.endpointUrlTextBox.ReadOnly = true;
        // 
        // endpointUrlLabel
        // 
        resources.ApplyResources(endpointUrlLabel, "endpointUrlLabel");
        endpointUrlLabel.Name = "endpointUrlLabel";
        // 
        // domainNamesLabel
        // 
        resources.ApplyResources(domainNamesLabel, "domainNamesLabel");
        domainNamesLabel.Name = "domainNamesLabel";
        // 
        // domainsTextBox
        // 
        resources.ApplyResources(this.domainsTextBox, "domainsTextBox");
        this.domainsTextBox.Name = "domainsTextBox";
        this.domainsTextBox.ReadOnly = true;
        // 
        // bottomTextBox
        // 
        resources.ApplyResources(bottomTextBox, "bottomTextBox");
        bottomTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        bottomTextBox.Name = "bottomTextBox";
        bottomTextBox.ReadOnly = true;
        bottomTextBox.TabStop = false;
        // 
        // noButton
        // 
        resources.ApplyResources(rejectButton, "noButton");
        rejectButton.DialogResult = System.Windows.Forms.DialogResult.No;
        rejectButton.Name = "noButton";
        rejectButton.UseVisualStyleBackColor = true;
        // 
        // rememberCheckBox
        // 
        resources.ApplyResources(this.rememberCheckBox, "rememberCheckBox");
        this.rememberCheckBox.Checked = true;
        this.rememberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.rememberCheckBox.Name = "rememberCheckBox";
        this.rememberCheckBox.UseVisualStyleBackColor = true;
        // 
        // viewCertificateButton
        // 
        resources.ApplyResources(this.viewCertificateButton, "viewCertificateButton");
        this.viewCertificateButton.Name = "viewCertificateButton";
        this.viewCertificateButton.UseVisualStyleBackColor = true;
        this.viewCertificateButton.Click += new System.EventHandler(this.viewCertificateButton_Click);
        // 
        // topLabel
        // 
        this.topLabel.BackColor = System.Drawing.Color.Gold;
        resources.ApplyResources(this.topLabel, "topLabel");
        this.topLabel.Name = "topLabel";
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.topLabel);
        this.Controls.Add(this.viewCertificateButton);
        this.Controls.Add(this.rememberCheckBox);
        this.Controls.Add(bottomTextBox);
        this.Controls.Add(this.domainsTextBox);
        this.Controls.Add(domainNamesLabel);
        this.Controls.Add(this.endpointUrlTextBox);
        this.Controls.Add(endpointUrlLabel);
        this.Controls.Add(rejectButton);
        this.Controls.Add(acceptButton);
        this.Name = "AcceptEndpointDomainControl";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    [CanBeNull]
    private System.ComponentModel.IContainer components;

    [NotNull]
    private System.Windows.Forms.TextBox endpointUrlTextBox;

    [NotNull]
    private System.Windows.Forms.TextBox domainsTextBox;

    [NotNull]
    private System.Windows.Forms.CheckBox rememberCheckBox;

    [NotNull]
    private System.Windows.Forms.Button viewCertificateButton;

    [NotNull]
    private System.Windows.Forms.Label topLabel;
}
}
