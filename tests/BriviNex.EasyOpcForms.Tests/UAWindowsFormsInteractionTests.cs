using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// The Windows Forms interaction plug-in, on by default in the client's shared parameters: a client (the engine-level
	/// client) connecting securely to an EasyUAServer whose certificate it does not trust shows the certificate acceptance
	/// prompt, and the user's answer decides whether the session opens.
	/// </summary>
	[Collection(UAServerCollection.Name)]
	public class UAWindowsFormsInteractionTests
	{
		// Two endpoints of one server: a session per endpoint, each asking about the server's certificate.
		private const string RejectedEndpointUrl = "opc.tcp://localhost:48401/BriviNex/CertificatePrompt";
		private const string AcceptedEndpointUrl = "opc.tcp://localhost:48402/BriviNex/CertificatePrompt";

		private readonly UAServerFixture _fixture;

		public UAWindowsFormsInteractionTests(UAServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void TheUserAnswerToTheCertificatePromptDecidesWhetherTheSessionOpens()
		{
			using (var server = new EasyUAServer(RejectedEndpointUrl, AcceptedEndpointUrl)
			{
				MessageSecurityModes = UAMessageSecurityModes.SecuritySignAndEncrypt,
				RegisterWithLds = false
			})
			{
				UADataVariable.CreateIn(server.Objects, "Value").ReadWriteValue(7);
				UAServerFixture.RemoveLicensingStep(server);
				UAServerFixture.StartAndWaitForEndpoint(server);
				// The server's certificate (the application's own, trusted when made) is not trusted yet: it leaves the trust
				// list, and the client forgets the certificates it validated before.
				foreach (string file in Directory.GetFiles(_fixture.TrustedStorePath, "*", SearchOption.AllDirectories))
					File.Delete(file);
				EasyUAClientCore.ClearValidatedCertificates();
				// The prompt answers itself with its default (No) after AcceptNotificationTimeout (30 s by default), which a
				// loaded machine may spend before the watcher finds it: the test gives the user 5 minutes.
				UAUserInteractionParameters userInteraction = EasyUAClientCore.SharedParameters.EngineParameters.UserInteractionParameters;
				int acceptNotificationTimeout = userInteraction.AcceptNotificationTimeout;
				userInteraction.AcceptNotificationTimeout = 5 * 60 * 1000;

				try
				{
					ValueResult rejected = ReadAnswering(RejectedEndpointUrl, DialogResult.No);
					Assert.False(rejected.Succeeded);

					ValueResult accepted = ReadAnswering(AcceptedEndpointUrl, DialogResult.Yes);
					Assert.True(accepted.Succeeded, accepted.ErrorMessageBrief);
					Assert.Equal(7, accepted.Value);
				}
				finally
				{
					userInteraction.AcceptNotificationTimeout = acceptNotificationTimeout;
					// What the test started goes: the notifications form, and the rejection it left in the rejected store.
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						form.Invoke((Action)form.Close);
					string rejectedStorePath = Path.Combine(_fixture.CertificateStoreDirectory, "rejected");
					if (Directory.Exists(rejectedStorePath))
						Directory.Delete(rejectedStorePath, true);
				}
			}
		}

		/// <summary>
		/// Reads the value through a secure connection with a new engine-level client, answering the certificate prompt
		/// with the given button.
		/// </summary>
		private static ValueResult ReadAnswering(string endpointUrl, DialogResult answer)
		{
			var endpoint = new UAEndpointDescriptor(endpointUrl)
			{
				EndpointSelectionPolicy = new UAEndpointSelectionPolicy(UAMessageSecurityModes.SecuritySignAndEncrypt,
					"http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256")
			};
			var node = new UANodeDescriptor("nsu=" + EasyUAServerCore.DefaultObjectsNamespaceUriString + ";s=Value");
			string prompt = null;
			using (var stop = new CancellationTokenSource())
			{
				Task answering = Task.Run(() => prompt = Answer(answer, stop.Token));
				var client = EngineClients.CreateUAClient();
				ValueResult result;
				try
				{
					result = client.ReadMultipleValues(new[] { new UAReadArguments(endpoint, node) })[0];
				}
				finally
				{
					((IDisposable)client).Dispose();
					stop.Cancel();
					answering.Wait();
				}
				Assert.NotNull(prompt);
				Assert.Contains(endpointUrl, prompt);
				return result;
			}
		}

		/// <summary>
		/// Waits for the certificate acceptance prompt (in the notifications form, on its own thread), clicks the button of
		/// the answer, and returns the information the prompt showed.
		/// </summary>
		private static string Answer(DialogResult answer, CancellationToken stop)
		{
			while (!stop.IsCancellationRequested)
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					string information = null;
					form.Invoke((Action)(() =>
					{
						var control = UiThread.Find<Control>(form, c => c.GetType().Name == "AcceptCertificateControl");
						Button button = control == null ? null : UiThread.Find<Button>(control, b => b.DialogResult == answer);
						if (button == null || !button.Visible)
							return;
						information = UiThread.Find<TextBox>(control).Text;
						button.PerformClick();
					}));
					if (information != null)
						return information;
				}
				Thread.Sleep(100);
			}
			return null;
		}
	}
}
