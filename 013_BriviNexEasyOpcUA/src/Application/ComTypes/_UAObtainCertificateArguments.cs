using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
    // ReSharper disable RedundantNameQualifier
    [ComVisible(true),
    Guid("E6C0371C-459F-43EA-B7BD-E78F9EE03937"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper restore RedundantNameQualifier
    public interface _UAObtainCertificateArguments
    {
        /// <summary>
        /// Gets the display string.
        /// </summary>
        string DisplayString
        {
            // Never null; COM clients receive a string even when empty.
            [NotNull]
            get;
        }

        /// <summary>
        /// Sub-identification of the certificate whose arguments to operate on.
        /// </summary>
        [DispId(3)]
        string CertificateSubId
        {
            // COM callers may pass null; implementations map it to an empty string.
            [NotNull] get;
            [NotNull] set;
        }

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [DispId(4), ThrowsNothing]
        string HostNamesString
        {
            // Comma-separated form of the host names; null from COM is stored as empty.
            [NotNull] get;
            [NotNull] set;
        }

        /// <summary>
        /// If a new private key is generated, this string value contains a password used to encrypt the private key
        /// in the certificate.
        /// </summary>
        /// <value>
        /// The new private key password.
        /// </value>
        [DispId(5), DefaultValue("")]
        string NewPrivateKeyPassword
        {
            // Null from COM is mapped to empty before assignment.
            [NotNull] get;
            [NotNull] set;
        }

        /// <summary>
        /// Returns the implementing object's runtime type for COM callers.
        /// </summary>
        [NotNull]
        Type GetType();
    }
}
