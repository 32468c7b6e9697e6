/*
 * Offers a design-time "View Certificate" verb for a PkiCertificateInfo value. When the held
 * certificate is an X509Certificate2, the verb opens the standard Windows certificate dialog;
 * otherwise the verb is shown disabled. The verb list is rebuilt from the current Value on each
 * read.
 */
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Design-time designer for the <see cref="PkiCertificateInfo"/> type.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PkiCertificateInfoDesigner : ValueDesigner<PkiCertificateInfo>
    {
        /// <summary>
        /// Gets the verbs that the component designer wants to make available.
        /// </summary>
        /// <value>The designer verbs.</value>
        [CanBeNull]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                var pkiCertificateInfo = Value;
                // With no value, no verbs are offered at all: null is returned rather than an
                // empty collection.
                if (pkiCertificateInfo is null)
                {
                    return null;
                }
                var certificate = pkiCertificateInfo.Certificate;
                // The `as` cast gives null for a null certificate or any other certificate type,
                // and that null drives both Enabled and the guard in the command.
                var x509Certificate2 = certificate as X509Certificate2;
                return new DesignerVerbCollection
                {
                    new CommandVerb("&View Certificate", () =>
                    {
                        // Enabled only greys the menu item out, so the command checks the captured
                        // certificate again before using it.
                        if (x509Certificate2 is null)
                        {
                            return;
                        }
                        var windowService = Component?.Site?.GetService<IWin32Window>();
                        // Without an IWin32Window service, a zero handle is passed instead of an
                        // owner window handle.
                        X509Certificate2UI.DisplayCertificate(x509Certificate2, windowService?.Handle ?? default);
                    })
                    {
                        Enabled = x509Certificate2 is not null,
                    },
                };
            }
        }
    }
}
