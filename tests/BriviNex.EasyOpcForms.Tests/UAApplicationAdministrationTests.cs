using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Forms.Application;
using BriviNex.EasyOpc.UA.Forms.Application.Implementation;
using Opc.Ua;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC UA application administration that EasyUAFormsApplication puts into a form's system menu, on the
	// application whose certificate stores the fixture has put in a temporary directory.
	[Collection(UAServerCollection.Name)]
	public class UAApplicationAdministrationTests
	{
		private readonly UAServerFixture _fixture;

		public UAApplicationAdministrationTests(UAServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void TheSystemMenuOpensTheAdministrationOfTheOwnAndTrustedCertificatesAndTheManifest()
		{
			var manifest = EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest;
			// The files lie in the temporary directory itself, which stays: Mono's file dialog opens next in the folder it
			// was last used in (see UiThread).
			var prefix = Path.Combine(Path.GetTempPath(), "BriviNexAdministration-" + Guid.NewGuid().ToString("N") + "-");
			try
			{
				// A peer certificate to trust, and a file that is no certificate.
				var peerCertificate = CertificateFactory.CreateCertificate("urn:localhost:BriviNex:Peer", "Peer", "CN=BriviNexPeer",
					new[] { "localhost" }).CreateForRSA();
				var peerFile = prefix + "peer.der";
				File.WriteAllBytes(peerFile, peerCertificate.RawData);
				var junkFile = prefix + "junk.der";
				File.WriteAllText(junkFile, "This is not a certificate.");
				var junkMessage = X509Certificate2Utilities.ImportFromFile(junkFile, PkiFileFormat.Der, "", out _).GetBaseException().Message;

				bool PeerStored() => Directory.GetFiles(manifest.InstanceTrustedStorePath, "*", SearchOption.AllDirectories)
					.Any(file => file.Contains(peerCertificate.Thumbprint));
				UiThread.Run(() =>
				{
					using var application = new EasyUAFormsApplication();
					application.AssureOwnCertificateOrCertificatePack(new UAAssureCertificateArguments());
					var ownCertificateThumbprint = application.GetOwnCertificatePack("", true).Values.First(c => c != null).SafeGetThumbprint();

					using var form = new Form { Text = "Administered" };
					form.Show();
					application.AddToSystemMenu(form);
					UiThread.Pump(200);
					var systemMenuTable = (ConditionalWeakTable<Form, SystemMenu>)typeof(EasyUAFormsApplication)
						.GetField("SystemMenuTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
					Assert.True(systemMenuTable.TryGetValue(form, out var systemMenu));
					var administerItem = systemMenu.Items.Single(item => item.Text.Contains("Administer"));

					var stage = 0;
					string ownCertificateShown = null, ownCertificateListed = null, peerAfterImport = null, errorShown = null;
					bool peerGoneAfterDelete = false, manifestShown = false, closed = false;
					UiThread.WhenFormOpens(f => f is UAAdministerApplicationForm, Step);
					bool Step(Form f)
					{
						var administration = (UAAdministerApplicationForm)f;
						var trusted = administration.TrustedCertificatesControl;
						var menuItems = UiThread.Find<ToolStripMenuPanel>(trusted).Items.Cast<ToolStripItem>().ToList();
						var grid = UiThread.Find<DataGridView>(trusted);
						TrustedCertificateInfo Listed(string thumbprint) => grid.Rows.Cast<DataGridViewRow>()
							.Select(row => (TrustedCertificateInfo)row.DataBoundItem).FirstOrDefault(info => info.Thumbprint == thumbprint);
						bool PeerListed() => Listed(peerCertificate.Thumbprint) != null;
						switch (stage)
						{
							case 0:
								// The own certificate, as the application created it; then import the peer into the trusted store.
								ownCertificateShown = string.Join(";", UiThread.Find<ListView>(administration.OwnCertificatePackControl)
									.Items.Cast<ListViewItem>().Select(item => item.SubItems[4].Text));
								// The trusted certificates list it too: the application keeps it in its own and trusted stores.
								ownCertificateListed = Listed(ownCertificateThumbprint)?.TrustStatus.ToString();
								ChooseFile(peerFile);
								f.BeginInvoke((Action)(() => menuItems.Single(item => (item.Tag as string) == "ImportTrusted").PerformClick()));
								stage = 1;
								return false;
							case 1:
								if (!PeerListed())
									return false;
								var peerRow = grid.Rows.Cast<DataGridViewRow>()
									.Single(row => ((TrustedCertificateInfo)row.DataBoundItem).Thumbprint == peerCertificate.Thumbprint);
								peerAfterImport = ((TrustedCertificateInfo)peerRow.DataBoundItem).TrustStatus + (PeerStored() ? ", stored" : "");
								// Delete it again: select it, choose Delete and confirm.
								grid.CurrentCell = peerRow.Cells[0];
								WhenDialogOpens("PKI Certificate Delete Confirmation", "Yes");
								f.BeginInvoke((Action)(() => menuItems.Single(item => (item.Tag as string) == "Delete").PerformClick()));
								stage = 2;
								return false;
							case 2:
								if (PeerListed())
									return false;
								peerGoneAfterDelete = true;
								// A file that is not a certificate is refused.
								ChooseFile(junkFile);
								UiThread.WhenFormOpens(d => d.Text.Contains("Application Error"), d =>
								{
									errorShown = string.Join("\n", AllTexts(d));
									d.Close();
									return true;
								});
								f.BeginInvoke((Action)(() => menuItems.Single(item => (item.Tag as string) == "ImportTrusted").PerformClick()));
								stage = 3;
								return false;
							default:
								if (errorShown == null)
									return false;
								// The manifest tab shows the effective manifest, with the store paths set above.
								manifestShown = UiThread.Find<TextBox>(administration.ApplicationManifestControl,
									t => t.Text == manifest.InstanceTrustedStorePath) != null;
								f.Close();
								closed = true;
								return true;
						}
					}

					// Choosing the command: the system command message, as the form's message loop filters it.
					var message = Message.Create(form.Handle, 0x0112, (IntPtr)administerItem.Id, IntPtr.Zero);
					Assert.True(Application.FilterMessage(ref message));
					var end = DateTime.UtcNow.AddSeconds(90);
					while (!closed && DateTime.UtcNow < end)
						UiThread.Pump(100);
					UiThread.Pump(300);
					form.Close();

					Assert.Contains(ownCertificateThumbprint, ownCertificateShown);
					Assert.Equal("Own, Trusted", ownCertificateListed);
					Assert.Equal("Trusted, stored", peerAfterImport);
					Assert.True(peerGoneAfterDelete);
					Assert.Contains("Error Importing PKI Certificate", errorShown);
					Assert.Contains(junkMessage, errorShown);
					Assert.True(manifestShown);
				}, 180000);
				Assert.False(PeerStored(), "The deleted certificate is still in the trusted store.");
			}
			finally
			{
				File.Delete(prefix + "peer.der");
				File.Delete(prefix + "junk.der");
			}
		}

		[Fact]
		public void TheManifestTabShowsItsMessageOverTheManifestWhenThereIsNoManifest()
		{
			UiThread.Run(() =>
			{
				using var form = new Form { Size = new System.Drawing.Size(700, 450) };
				var control = new UAManageApplicationManifestControl { Dock = DockStyle.Fill };
				form.Controls.Add(control);
				form.Show();
				control.SetControlValue(null);
				var overlay = control.Controls.Cast<Control>().Single(c => c.Name == "overlayMessageLabel");
				Assert.True(overlay.Visible);
				Assert.Same(overlay, control.GetChildAtPoint(new System.Drawing.Point(overlay.Left + 10, overlay.Top + 10)));
				form.Close();
			});
		}

		// Under Mono the open file dialog is a form: type the file name and choose Open.
		private static void ChooseFile(string path) =>
			UiThread.WhenFormOpens(d => d.Text == "Import PKI Certificate", d =>
			{
				UiThread.Find<ComboBox>(d, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				UiThread.Find<Button>(d, b => b.Text == "Open").PerformClick();
				return true;
			});

		private static void WhenDialogOpens(string title, string buttonText) =>
			UiThread.WhenFormOpens(d => d.Text == title, d =>
			{
				UiThread.Find<Button>(d, b => b.Text.Replace("&", "") == buttonText).PerformClick();
				return true;
			});

		private static System.Collections.Generic.IEnumerable<string> AllTexts(Control control) =>
			new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(AllTexts));
	}
}
