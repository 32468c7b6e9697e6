namespace BriviNex.BaseLib.Security
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel.Internal;

    /// <summary>
    /// Specifies source of security certificates.
    /// </summary>
    [Description("Specifies a source of security certificates.")]
    [Designable]
    [DisplayName2("Certificate Source Type")]
    [Guid("F890E635-A028-4857-888D-E35E86A6C098")]
    [Flags]
    [CLSCompliant(true)]
    [ComVisible(true)]
    public enum CertificateSourceType
    {
        /// <summary>
        /// No certificate source.
        /// </summary>
        [Description("No certificate source.")]
        [DisplayName2("None")]
        None = 0,

        /// <summary>
        /// Certificate will be read from a file.
        /// </summary>
        [Description("Certificate will be read from a file.")]
        [DisplayName2("File")]
        File = 0x0001,

        /// <summary>
        /// Certificate will be obtained from a PKI certificate store.
        /// </summary>
        [Description("Certificate will be obtained from a PKI certificate store.")]
        [DisplayName2("PKI Store")]
        PkiStore = 0x0002,
    }
}
