using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common
{

partial class MessageListForm
{
    // Required designer variable.
    [CanBeNull]
    private System.ComponentModel.IContainer components;

    // Clean up any resources being used.
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    // Required method for Designer support - do not modify
    // the contents of this method with the code editor.
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageListForm));
        this.messagesListView = new System.Windows.Forms.ListView();
        this.detailsButton = new System.Windows.Forms.Button();
        this.copyButton = new System.Windows.Forms.Button();
        this.clearButton = new System.Windows.Forms.Button();
        this.closeButton = new System.Windows.Forms.Button();
        this.messageColumnHeader = new System.Windows.Forms.ColumnHeader();
        this.SuspendLayout();
        // 
        // messagesListView
        // 
        resources.ApplyResources(this.messagesListView, "messagesListView");
        this.messagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.messageColumnHeader});
        this.messagesListView.Name = "messagesListView";
        this.messagesListView.UseCompatibleStateImageBehavior = false;
        this.messagesListView.View = System.Windows.Forms.View.Details;
        this.messagesListView.SelectedIndexChanged += new System.EventHandler(this.messagesListView_SelectedIndexChanged);
        // 
        // detailsButton
        // 
        resources.ApplyResources(this.detailsButton, "detailsButton");
        this.detailsButton.Name = "detailsButton";
        this.detailsButton.UseVisualStyleBackColor = true;
        this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
        // 
        // copyButton
        // 
        resources.ApplyResources(this.copyButton, "copyButton");
        this.copyButton.Name = "copyButton";
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
        // 
        // clearButton
        // 
        resources.ApplyResources(this.clearButton, "clearButton");
        this.clearButton.Name = "clearButton";
        this.clearButton.UseVisualStyleBackColor = true;
        this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
        // 
        // closeButton
        // 
        resources.ApplyResources(this.closeButton, "closeButton");
        this.closeButton.Name = "closeButton";
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // messageColumnHeader
        // 
        resources.ApplyResources(this.messageColumnHeader, "messageColumnHeader");
        // 
        // MessageListForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.clearButton);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.detailsButton);
        this.Controls.Add(this.messagesListView);
        this.Name = "MessageListForm";
        this.ResumeLayout(false);
    }

    #endregion

    [NotNull]
    private System.Windows.Forms.ListView messagesListView;
    [NotNull]
    private System.Windows.Forms.Button detailsButton;
    [NotNull]
    private System.Windows.Forms.Button copyButton;
    [NotNull]
    private System.Windows.Forms.Button clearButton;
    [NotNull]
    private System.Windows.Forms.Button closeButton;
    [NotNull]
    private System.Windows.Forms.ColumnHeader messageColumnHeader;
}

}
