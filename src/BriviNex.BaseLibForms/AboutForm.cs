using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// The form of the <see cref="AboutBox"/>: the product name and version of the application, and the legal notices of
/// the <see cref="LegalInfoProvider"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
internal sealed class AboutForm : Form
{
   public AboutForm()
   {
      Text = "About";
      FormBorderStyle = FormBorderStyle.Sizable;
      MinimizeBox = false;
      MaximizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(480, 320);

      _productLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 48, Padding = new Padding(8), TextAlign = ContentAlignment.MiddleLeft };
      _noticesTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, WordWrap = true };
      var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
      var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
      okButton.Location = new Point(buttonPanel.Width - okButton.Width - 8, 8);
      buttonPanel.Controls.Add(okButton);

      Controls.Add(_noticesTextBox);
      Controls.Add(buttonPanel);
      Controls.Add(_productLabel);
      AcceptButton = okButton;
      CancelButton = okButton;
   }

   /// <summary>
   /// Gets or sets the provider of the legal notices shown. Can be <b>null</b>: no notices are shown then.
   /// </summary>
   [CanBeNull]
   public ILegalInfoProvider? LegalInfoProvider { get; set; }

   protected override void OnLoad(EventArgs e)
   {
      Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
      AssemblyName assemblyName = assembly.GetName();
      _productLabel.Text = $"{Application.ProductName}{Environment.NewLine}Version {assemblyName.Version}";

      var builder = new StringBuilder();
      if (LegalInfoProvider != null)
         foreach (string notice in LegalInfoProvider.GetNotices())
            builder.AppendLine(notice).AppendLine();
      _noticesTextBox.Text = builder.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");

      base.OnLoad(e);
   }

   [NotNull]
   private readonly Label _productLabel;

   [NotNull]
   private readonly TextBox _noticesTextBox;
}
