using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
    // ReSharper disable RedundantNameQualifier
    [ComVisible(true),
    Guid("B37C4E4C-5B75-4A27-98BF-D84AEC663695"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper restore RedundantNameQualifier
    public interface _UAValidateCertificateArguments
    {
        /// <summary>
        /// Gets the display string.
        /// </summary>
        [NotNull]
        string DisplayString
        {
            // Never null.
            get;
        }

        /// <summary>
        /// Sub-identification of the certificate whose arguments to operate on.
        /// </summary>
        [DispId(3)]
        string CertificateSubId
        {
            // Empty selects the primary certificate; null from COM is mapped to empty.
            [NotNull] get;
            [NotNull] set;
        }

        /// <summary>
        /// Returns the implementing object's runtime type.
        /// </summary>
        [NotNull]
        Type GetType();
    }
}
