using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// User interface operations on a PKI store.
    /// </summary>
    internal static class IPkiStoreExtension2
    {
        /// <summary>
        /// Lets the user choose a certificate file, and adds the certificate it holds to the store. A file that cannot be
        /// read as a certificate, or a certificate the store refuses, is reported in an error box. Returns
        /// <see langword="true"/> when the certificate has been added.
        /// </summary>
        public static bool UIImportCertificate([NotNull] this IPkiStore pkiStore, [CanBeNull] IWin32Window owner)
        {
            string fileName;
            using (var dialog = new OpenFileDialog
            {
                Filter = "Certificate files (*.der;*.cer;*.crt;*.pem)|*.der;*.cer;*.crt;*.pem|All files (*.*)|*.*",
                Title = "Import PKI Certificate",
            })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = dialog.FileName ?? "";
            }

            var exception = pkiStore.ImportCertificate(fileName, PkiFileFormat.Der, false, "", _ => null);
            if (exception != null)
            {
                ErrorBox.ShowException(owner, "Error Importing PKI Certificate", exception);
                return false;
            }
            return true;
        }
    }
}
