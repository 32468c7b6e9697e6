/*
 * Wraps the certificate and trust-list operations of an OPC UA client/server application in
 * Windows Forms dialogs. Each method calls the matching application operation and catches
 * OperationModel.UAException. On failure it shows an error box and returns false; it also returns
 * false when the user cancels, and true on success. A null certificate type id stands for the
 * whole certificate pack and a non-null one for a single certificate, and captions and texts
 * switch wording on that. Flags let callers ask for confirmation first and report success
 * afterwards, and the GDS-backed operations let the user retry after an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Gds;
using PasswordBox = BriviNex.BaseLib.Forms.Common.PasswordBox;

namespace BriviNex.EasyOpc.UA.Forms.Application
{
	// ReSharper disable once InconsistentNaming
	[ComVisible(false)]
	public static class IEasyUAClientServerApplicationExtension2
	{
		/// <summary>
		/// Opens the administration of the application (own certificates, trusted certificates, application manifest)
		/// as a modal dialog. The flags decide whether the certificate pull (GDS) commands and the private key password
		/// commands are offered.
		/// </summary>
		internal static void UIAdministerApplication([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] EasyUAClientSelector clientSelector, bool allowPullCertificateManagement,
			bool allowChangePrivateKeyPassword)
		{
			// The using declaration disposes the form once the modal dialog has closed; both flags
			// are passed straight to the form.
			using var form = new Implementation.UAAdministerApplicationForm(application, allowPullCertificateManagement,
				allowChangePrivateKeyPassword);
			// Blocks until the user closes the administration form; the dialog result is not used.
			form.ShowDialog(owner);
		}

		/// <summary>
		/// Ensures the application has its own certificate or certificate pack. Returns false after
		/// showing an error, so the caller can stop the operation that needed it.
		/// </summary>
		internal static bool UIAssureOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] UAAssureCertificateArguments assureCertificateArguments)
		{
			try
			{
				application.AssureOwnCertificateOrCertificatePack(assureCertificateArguments);
			}
			catch (OperationModel.UAException exception)
			{
				// A null CertificateTypeId means the whole pack, which selects the pack wording of
				// the caption.
				var caption = (assureCertificateArguments.CertificateTypeId == null)
					? "Error Assuring OPC UA Application Instance Certificate Pack"
					: "Error Assuring OPC UA Application Instance Certificate";
				// The box is given the inner exception, not the UAException itself.
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Creates the application's own certificate or pack. When reportSuccess is set, a message
		/// names the subject that the certificate was created for.
		/// </summary>
		internal static bool UICreateOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] UACreateCertificateArguments createCertificateArguments, bool reportSuccess)
		{
			// Declared outside the try so the success message can use it; it is always assigned
			// when the catch block does not return.
			string subjectName;
			try
			{
				// Earlier than calling "create".
				// ReSharper disable once AccessToModifiedClosure
				subjectName = application.GetCertificateSubjectName();

				// Any UAException from either the subject-name lookup or the creation is handled
				// by the same catch block below.
				application.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (createCertificateArguments.CertificateTypeId == null)
					? "Error Creating OPC UA Application Instance Certificate Pack"
					: "Error Creating OPC UA Application Instance Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}

			// When reportSuccess is false, the method returns true without any message.
			if (reportSuccess)
			{
				var text = (createCertificateArguments.CertificateTypeId == null)
					? "The application instance certificate pack with subject name \"" + subjectName + "\" for this application has been successfully created."
					: "The application instance certificate with subject name \"" + subjectName + "\" for this application has been successfully created.";
				var caption = (createCertificateArguments.CertificateTypeId == null)
					? "OPC UA Application Instance Certificate Pack Created"
					: "OPC UA Application Instance Certificate Created";
				RtlAwareMessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return true;
		}

		/// <summary>
		/// Exports the own certificate or pack to a file the user picks. With a private key, the
		/// user first chooses a new password. The offered formats are filtered to those that can
		/// hold what is exported.
		/// </summary>
		internal static bool UIExportOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [CanBeNull] AddressSpace.UANodeId certificateTypeId, bool withPrivateKey)
		{
			// PFX is the default when no private key is exported; the private-key branch switches
			// the default to PKCS #12.
			var defaultPkiFileFormat = PkiFileFormat.Pfx;

			// Stays empty when no private key is exported, and is passed as NewPrivateKeyPassword
			// either way.
			var newPrivateKeyPassword = "";
			if (withPrivateKey)
			{
				var caption = (certificateTypeId == null)
					? "Exported OPC UA Certificate Pack Private Key Password"
					: "Exported OPC UA Certificate Private Key Password";
				// The user enters a new password; cancelling returns false before any file dialog
				// appears.
				if (!PasswordBox.Show(owner, PasswordAction.New, caption, ref newPrivateKeyPassword))
					return false;

				// The "private key" version of PKCS #12 is basically the only one that can contain the private key.
				defaultPkiFileFormat = PkiFileFormat.Pkcs12;
			}

			string subjectName;
			try
			{
				// The subject name is only needed to suggest a file name, but a failure to read it
				// still aborts the export.
				subjectName = application.GetCertificateSubjectName();
			}
			catch (OperationModel.UAException exception)
			{
				ErrorBox.ShowException(owner, "Error Getting OPC UA Application Certificate Subject Name", exception.InnerException);
				return false;
			}
			// The suggested file name is the common name taken from the subject's distinguished
			// name.
			var fileName = X500DistinguishedNameUtilities.FindCommonName(subjectName);
			// A format is kept only if export is supported, it has a filter description and, when
			// a private key is exported, it supports private keys. Each entry's key is
			// "description|pattern", and the entries are sorted by key. "All files|*.*" is
			// appended last and mapped to the default format. For example, if formats A and B
			// survive, the filter becomes "descA|patA|descB|patB|All files|*.*".
			var pairs = Enum.GetValues(typeof(PkiFileFormat))
				.Cast<PkiFileFormat>()
				.Where(format => format.IsExportSupported())
				.Where(format => !String.IsNullOrEmpty(PkiFileFormatExtension.FileNameFilterDescription(format)))
				.Where(format => !withPrivateKey || format.SupportsPrivateKey())
				.Select(format => new KeyValuePair<string, PkiFileFormat>(
					PkiFileFormatExtension.FileNameFilterDescription(format) + "|" + PkiFileFormatExtension.FileNameFilterPattern(format), format))
				.OrderBy(pair => pair.Key)
				.AppendOne(new KeyValuePair<string, PkiFileFormat>("All files|*.*", defaultPkiFileFormat))
				.ToArray();
			// SaveFileDialog.DefaultExt is set without a leading dot, so the extension is taken
			// from its second character on.
			var defaultExt = defaultPkiFileFormat.DefaultExtension().Mid(1);
			var filter = String.Join("|", pairs.Select(pair => pair.Key));
			// FilterIndex is 1-based, hence the +1. The "All files" entry maps to the default
			// format, so a match always exists and the index is at least 1. For example, if the
			// default format's own entry is second, the index is 2.
			var filterIndex = pairs.FindIndex(pair => pair.Value == defaultPkiFileFormat) + 1;
			var title = certificateTypeId == null
				? (withPrivateKey ? "Export OPC UA Application Certificate Pack With Private Key" : "Export OPC UA Application Certificate Pack")
				: (withPrivateKey ? "Export OPC UA Application Certificate With Private Key" : "Export OPC UA Application Certificate");
			// OverwritePrompt makes the dialog confirm before an existing file is replaced.
			var dialog = new SaveFileDialog
			{
				DefaultExt = defaultExt,
				FileName = fileName,
				Filter = filter,
				FilterIndex = filterIndex,
				Title = title,
				OverwritePrompt = true,
			};
			// Cancelling the file dialog returns false without exporting.
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return false;

			// FilterIndex now reflects the user's choice, and subtracting 1 maps it back into
			// pairs. Picking "All files" exports in the default format.
			var exportCertificateArguments = new UAExportCertificateArguments
			{
				CertificateSubId = "", CertificateTypeId = certificateTypeId,
				FilePath = dialog.FileName ?? "", NewPrivateKeyPassword = newPrivateKeyPassword,
				PkiFileFormat = pairs[dialog.FilterIndex - 1].Value,
				WithPrivateKey = withPrivateKey
			};
			try
			{
				application.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (certificateTypeId == null)
					? "Error Exporting OPC UA Application Certificate Pack"
					: "Error Exporting OPC UA Application Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Imports the own certificate or pack from a file. If the file's private key needs a
		/// password, the user is asked for it and the import is retried.
		/// </summary>
		internal static bool UIImportOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [CanBeNull] AddressSpace.UANodeId certificateTypeId)
		{
			var title = (certificateTypeId == null)
				? "Import OPC UA Application Certificate Pack From File"
				: "Import OPC UA Application Certificate From File";
			// Only PFX files are offered, besides "All files".
			var dialog = new OpenFileDialog
			{
				DefaultExt = "pfx",
				Filter = "PFX files|*.pfx|All files|*.*",
				Title = title,
			};
			// Cancelling the open dialog returns false without importing.
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return false;

			// A null FileName becomes an empty path; the type id decides between a single
			// certificate and the pack.
			var importCertificateArguments = new UAImportCertificateArguments(dialog.FileName ?? "") {CertificateTypeId = certificateTypeId};
			// The loop exits with break on success. It returns false when the user cancels the
			// password box or a different error occurs.
			while (true)
			{
				try
				{
					application.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
					break;
				}
				catch (OperationModel.UAException exception)
				{
					// Only a CryptographicException that reports an invalid password leads to a
					// password prompt; every other failure is shown and ends the import.
					var innerException = exception.InnerException as System.Security.Cryptography.CryptographicException;
					if ((innerException != null) && innerException.IsInvalidPasswordError())
					{
						// The PFX file needs password; ask the user for it.

						var oldPrivateKeyPassword = importCertificateArguments.OldPrivateKeyPassword;

						var caption = (certificateTypeId == null)
							? "Certificate Pack Private Key Password"
							: "Certificate Private Key Password";
						// The current password is passed by ref and replaced with the user's
						// entry; cancelling ends the import with false.
						if (!PasswordBox.Show(owner, PasswordAction.Enter, caption, ref oldPrivateKeyPassword))
							return false;

						// The entered password is stored in the arguments and the import is tried
						// again. A wrong password leads to another prompt, with no limit on
						// attempts.
						importCertificateArguments.OldPrivateKeyPassword = oldPrivateKeyPassword;
						continue;
					}

					var errorCaption = (certificateTypeId == null)
						? "Error Importing OPC UA Application Certificate Pack"
						: "Error Importing OPC UA Application Certificate";
					// Non-password failures are reported with the inner exception and end the
					// import.
					ErrorBox.ShowException(owner, errorCaption, exception.InnerException);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Obtains a new certificate or pack from a GDS certificate manager behind a progress box,
		/// offering Retry on failure. On success it can show a summary with a command to view the
		/// received certificates. The service provider supplies both the owner window and the
		/// certificate viewers.
		/// </summary>
		internal static bool UIObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[NotNull] IServiceProvider serviceProvider, [NotNull] UAObtainCertificateArguments obtainCertificateArguments, bool askForConfirmation,
			bool reportSuccess)
		{
			// GetService returns null when no IWin32Window is registered, so owner may be null.
			var owner = serviceProvider.GetService<IWin32Window>();
			if (askForConfirmation)
			{
				var text = (obtainCertificateArguments.CertificateTypeId == null)
					? "Do you want to obtain a new instance certificate pack for this OPC UA application from the certificate " +
						$"manager on GDS endpoint \"{obtainCertificateArguments.Parameters.GdsEndpointDescriptor}\"?"
					: "Do you want to obtain a new instance certificate for this OPC UA application from the certificate " +
						$"manager on GDS endpoint \"{obtainCertificateArguments.Parameters.GdsEndpointDescriptor}\"?";
				var caption = (obtainCertificateArguments.CertificateTypeId == null)
					? "Confirm Obtaining New OPC UA Application Certificate Pack"
					: "Confirm Obtaining New OPC UA Application Certificate";
				// The note about the GDS registration update is appended to both wordings;
				// anything but OK returns false.
				if (RtlAwareMessageBox.Show(owner, text + "\n\nNote: The application's registration in GDS will be updated first.", caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					return false;
			}

			// ReSharper disable once AccessToModifiedClosure
			UANodeIdPkiCertificateDictionary pkiCertificateDictionary = null;

			// Each pass resets exception and the dictionary, so a failed earlier attempt leaves no
			// result behind.
			while (true)
			{
				// ReSharper disable once AccessToModifiedClosure
				Exception exception = null;

				pkiCertificateDictionary = null;

				// Use the progress bar box.
				IAsyncResult asyncResult = null;
				// The lambda starts the asynchronous operation and waits for its end, reporting
				// through progress. The cancel callback reads asyncResult from the same closure,
				// so it sees the value the lambda stored. A false result from ProgressBox.Show
				// ends the method with false.
				if (!ProgressBox.Show(owner,
					progress =>
					{
						// ReSharper disable once AccessToModifiedClosure
						asyncResult = application.BeginObtainNewCertificateOrCertificatePack(obtainCertificateArguments, progress);

						// ReSharper disable once AccessToModifiedClosure
						var endResult = BaseLib.OperationModel.ValueResult.PerformOperation(() => application.EndObtainNewCertificateOrCertificatePack(asyncResult));
						// PerformOperation captures the exception instead of throwing, so the
						// error is reported after the progress box has returned.
						exception = endResult.Exception;
						pkiCertificateDictionary = endResult.Value;
					},
					() => application.CancelObtainNewCertificateOrCertificatePack(asyncResult)))
				{
					return false;
				}

				// Here the full exception is shown, not an inner exception as in the other
				// methods.
				if (exception != null)
				{
					var caption = (obtainCertificateArguments.CertificateTypeId == null)
						? "Error Obtaining New OPC UA Application Certificate Pack"
						: "Error Obtaining New OPC UA Application Certificate";
					// Retry repeats the whole obtain operation with the same arguments; Cancel
					// returns false.
					if (ErrorBox.ShowException(owner, caption, exception, MessageBoxButtons.RetryCancel) == DialogResult.Retry)
						continue;

					return false;
				}
				break;
			}

			if (reportSuccess)
			{
				// We only want to display the actually received new certificates - as filtered here.
				var certificates = pkiCertificateDictionary.Values.Where(certificate => certificate != null).ToList();

				// For a pack, one certificate is requested per entry of PackCertificateTypeIds,
				// otherwise one. For example, a pack with 3 types returning 2 non-null
				// certificates shows "2/3".
				var certificateCount = certificates.Count;
				var requestedCertificateCount = (obtainCertificateArguments.CertificateTypeId == null)
					? application.PackCertificateTypeIds.Count
					: 1;
				var showCertificates = false;
				// The command is disabled when no certificate was received.
				var showCertificatesCommand = new KryptonTaskDialogCommand
				{
					Enabled = certificateCount != 0, Image = Resource1.arrow_right_green,
					Text = (obtainCertificateArguments.CertificateTypeId == null) ? "&Show Certificates..." : "&Show Certificate...",
				};
				// The flag is only set here and acted on after the task dialog has closed.
				showCertificatesCommand.Execute += delegate { showCertificates = true; };

				var issuer = certificates.Select(certificate => certificate.SafeGetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, forIssuer: true))
					.SameElementOrDefault();

				// Zero certificates shows "(none)", and a null from SameElementOrDefault shows
				// "(varies)". The subject and validity texts below follow the same rule.
				var issuerText = (certificateCount == 0)
					? "(none)"
					: (issuer == null ? "(varies)" : $"\"{issuer}\"");
				var subject = certificates.Select(certificate => certificate.SafeGetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, forIssuer: false))
					.SameElementOrDefault();
				var subjectText = (certificateCount == 0)
					? "(none)"
					: (subject == null ? "(varies)" : $"\"{subject}\"");
				// The cast to DateTime? lets null stand for "(varies)". A single date is formatted
				// with "D", the long date pattern.
				var validTill = certificates.Select(certificate => (DateTime?) certificate.SafeGetNotAfter())
					.SameElementOrDefault();
				var validTillText = (certificateCount == 0)
					? "(none)"
					: (validTill == null ? "(varies)" : $"{validTill:D}");

				var mainInstruction = (obtainCertificateArguments.CertificateTypeId == null)
					? "The application has successfully obtained a new instance certificate pack for OPC UA."
					: "The application has successfully obtained a new instance certificate for OPC UA.";
				var informationText = (obtainCertificateArguments.CertificateTypeId == null)
					? "The certificate pack was issued by the certificate manager on GDS endpoint " +
						$"\"{obtainCertificateArguments.Parameters.GdsEndpointDescriptor}\" successfully."
					: "The certificate was issued by the certificate manager on GDS endpoint " +
						$"\"{obtainCertificateArguments.Parameters.GdsEndpointDescriptor}\" successfully.";
				informationText += $" Issuer: {issuerText}, subject: {subjectText}, valid till: {validTillText}.";

				// Each variant has its own prompt id, shown in the dialog footer.
				var promptId = (obtainCertificateArguments.CertificateTypeId == null)
					? "BriviNex.{AAF34C33}"
					: "BriviNex.{A00D4B3C}";
				var windowTitle = (obtainCertificateArguments.CertificateTypeId == null)
					? "New OPC UA Application Certificate Pack Obtained"
					: "New OPC UA Application Certificate Obtained";
				// The using block disposes the task dialog after ShowDialog returns.
				using (KryptonTaskDialog taskDialog = new KryptonTaskDialog
				{
					AllowDialogClose = true,
					CommandButtons = {showCertificatesCommand},
					CommonButtons = TaskDialogButtons.OK,
					Content =
						"\n" +
						informationText + "\n" + "\n" +
						$"Number of certificates obtained/requested: {certificateCount}/{requestedCertificateCount}." + "\n" + "\n" +
						"The application's issuer certificates have been updated with certificates required to validate the new certificate(s), and " +
						"the new application certificate(s) will be used subsequently.",
					FooterText = "Prompt Id: " + promptId,
					Icon = MessageBoxIcon.Asterisk,
					MainInstruction = mainInstruction,
					WindowTitle = windowTitle,
				})
					taskDialog.ShowDialog(owner);

				// For a pack, all received certificates are shown as a sequence; for a single
				// type, only the first one is shown.
				if (showCertificates)
				{
					// Select is deferred, so the PkiCertificateInfo objects are created only when
					// the viewer enumerates them.
					var piCertificateInfos = certificates.Select(certificate => new PkiCertificateInfo(certificate));
					if (obtainCertificateArguments.CertificateTypeId == null)
						WindowsFormsInteractionProvider.UserDriven.ViewSequence(serviceProvider, piCertificateInfos, "Certificates Obtained");
					else
						WindowsFormsInteractionProvider.UserDriven.ViewValue(serviceProvider, piCertificateInfos.FirstOrDefault(), "Certificate Obtained");
				}
			}
			return true;
		}

		/// <summary>
		/// Refreshes the application's trust lists from a GDS endpoint, with an optional
		/// confirmation and Retry on failure. The success report lists which of the four trust-list
		/// kinds were refreshed.
		/// </summary>
		internal static bool UIRefreshTrustLists([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool askForConfirmation, bool reportSuccess)
		{
			if (askForConfirmation)
			{
				var text = "Do you want to refresh trust lists for this OPC UA application from the certificate " +
					$"manager on GDS endpoint \"{gdsEndpointDescriptor}\"?" + "\n" + "\n" + "Note: The application's registration in GDS will be updated first.";
				if (RtlAwareMessageBox.Show(owner, text, "Confirm Refreshing OPC UA Application Trust Lists", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					return false;
			}

			// Assigned inside the loop; the break is reached only after a successful refresh, so
			// the value is set when the loop ends.
			UATrustListMasks utlm;
			while (true)
			{
				try
				{
					utlm = application.RefreshTrustLists(gdsEndpointDescriptor);
				}
				catch (OperationModel.UAException exception)
				{
					var caption = "Error Refreshing OPC UA Application Trust Lists";
					DialogResult result = ErrorBox.ShowException(owner, caption, exception.InnerException,
						MessageBoxButtons.RetryCancel);
					// Retry calls RefreshTrustLists again; Cancel returns false.
					if (result == DialogResult.Retry)
						continue;

					return false;
				}
				break;
			}

			if (reportSuccess)
			{
				// Each of the four mask flags becomes one line with a checked or unchecked mark.
				// For example, a mask holding TrustedCertificates and IssuerCertificates marks the
				// first and third lines.
				var str = new System.Text.StringBuilder();
				str.AppendLine(((utlm & UATrustListMasks.TrustedCertificates) != 0).ToBallotBoxWithCheck() +
					" Trusted certificates (application and CA)");
				str.AppendLine(((utlm & UATrustListMasks.TrustedCrls) != 0).ToBallotBoxWithCheck() +
					" Certificate revocation lists for the trusted certificates");
				str.AppendLine(((utlm & UATrustListMasks.IssuerCertificates) != 0).ToBallotBoxWithCheck() + " Issuer certificates (for trust validation)");
				str.AppendLine(((utlm & UATrustListMasks.IssuerCrls) != 0).ToBallotBoxWithCheck() +
					" Certificate revocation lists for the issuer certificates");
				// The built list is appended after the fixed explanation text.
				RtlAwareMessageBox.Show(owner,
					"The application has successfully retrieved the current trust lists from the certificate manager, " +
						"and refreshed its own certificate stores accordingly.\n\n" +
						"Following trust lists were refreshed:\n" + str,
					"OPC UA Application Trusts Lists Refreshed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return true;
		}

		/// <summary>
		/// Protects the own certificate or pack with the given new private key password; failures
		/// are shown and return false.
		/// </summary>
		internal static bool UIProtectOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] string certificateSubId, [CanBeNull] AddressSpace.UANodeId certificateTypeId,
			[NotNull] string newPrivateKeyPassword)
		{
			try
			{
				application.ProtectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (certificateTypeId == null)
					? "Error Protecting OPC UA Application Instance Certificate Pack"
					: "Error Protecting OPC UA Application Instance Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes the own certificate or pack, optionally reporting success together with the
		/// subject name.
		/// </summary>
		internal static bool UIRemoveOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] string certificateSubId, [CanBeNull] AddressSpace.UANodeId certificateTypeId, bool mustExist,
			bool reportSuccess)
		{
			string subjectName;
			try
			{
				// The subject name is read before removal so the success message can still name
				// the certificate.
				subjectName = application.GetCertificateSubjectName(certificateSubId);

				application.RemoveOwnCertificatesOrCertificatePack(certificateSubId, certificateTypeId, mustExist, true);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (certificateTypeId == null)
					? "Error Removing OPC UA Application Instance Certificate Pack"
					: "Error Removing OPC UA Application Instance Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}

			if (reportSuccess)
			{
				var text = (certificateTypeId == null)
					? "The application instance certificate pack with subject name \"" + subjectName +
						"\" for this application has been successfully removed. The application may create a new self-signed certificate pack for itself upon next operation."
					: "The application instance certificate with subject name \"" + subjectName +
						"\" for this application has been successfully removed. The application may create a new self-signed certificate for itself upon next operation.";
				var caption = (certificateTypeId == null)
					? "OPC UA Application Instance Certificate Pack Removed"
					: "OPC UA Application Instance Certificate Removed";
				RtlAwareMessageBox.Show(owner, text, caption, MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
			return true;
		}

		/// <summary>
		/// Revokes the own certificate or pack at a GDS endpoint after an optional confirmation.
		/// The success report names the subject and, for a pack, the count returned by the
		/// revocation.
		/// </summary>
		internal static bool UIRevokeOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] string certificateSubId,
			[CanBeNull] AddressSpace.UANodeId certificateTypeId, bool askForConfirmation, bool reportSuccess)
		{
			if (askForConfirmation)
			{
				if (RtlAwareMessageBox.Show(owner, "Do you want to revoke the certificate pack for this application from the certificate " +
					$"manager on GDS endpoint \"{gdsEndpointDescriptor}\"?\n",
					"Confirm Revoking OPC UA Certificate Pack", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					return false;
			}

			int count;
			string subjectName;
			try
			{
				subjectName = application.GetCertificateSubjectName(certificateSubId);
				// The revocation's result count is used only in the pack wording of the success
				// message.
				count = application.RevokeOwnCertificatesOrCertificatePack(gdsEndpointDescriptor, certificateSubId, certificateTypeId);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (certificateTypeId == null)
					? "Error Revoking OPC UA Application Instance Certificate Pack"
					: "Error Revoking OPC UA Application Instance Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}

			if (reportSuccess)
			{
				// The message names the endpoint by its URL string, not by the full descriptor.
				var url = gdsEndpointDescriptor.UrlString;
				var text = (certificateTypeId == null)
					? $"The application instance certificate pack with subject name \"{subjectName}\" for this application ({count} certificates) has been successfully revoked from Global Discovery Server \"{url}\"."
					: "The application instance certificate with subject name \"" + subjectName + "\" for this application has been successfully revoked from Global Discovery Server \"" + url + "\".";
				var caption = (certificateTypeId == null)
					? "OPC UA Application Instance Certificate Pack Revoked"
					: "OPC UA Application Instance Certificate Revoked";
				RtlAwareMessageBox.Show(owner, text, caption, MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
			return true;
		}

		/// <summary>
		/// Sets the private key password for the certificate with the given sub id; failures are
		/// shown and return false.
		/// </summary>
		internal static bool UISetPrivateKeyPassword([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] string certificateSubId, [NotNull] string privateKeyPassword)
		{
			try
			{
				application.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
			}
			catch (OperationModel.UAException exception)
			{
				ErrorBox.ShowException(owner, "Error Setting OPC UA Application Certificate Private Key Password",
					exception.InnerException);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes the password protection from the own certificate or pack; failures are shown and
		/// return false.
		/// </summary>
		internal static bool UIUnprotectOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
			[CanBeNull] IWin32Window owner, [NotNull] string certificateSubId, [CanBeNull] AddressSpace.UANodeId certificateTypeId)
		{
			try
			{
				application.UnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId);
			}
			catch (OperationModel.UAException exception)
			{
				var caption = (certificateTypeId == null)
					? "Error Unprotecting OPC UA Application Instance Certificate Pack"
					: "Error Unprotecting OPC UA Application Instance Certificate";
				ErrorBox.ShowException(owner, caption, exception.InnerException);
				return false;
			}
			return true;
		}
	}
}
