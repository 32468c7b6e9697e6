using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Gds
{
/// -------------------------------------------------------------------------------------------------
/// <summary>
/// Defines which trusted lists are specified.
/// </summary>
/// -------------------------------------------------------------------------------------------------

    [ComVisible(true)]
    [Guid("286D09A5-BF7D-425D-94B5-65C5EAFD1D4A")]
    [Description("Defines which trusted lists are specified.")]
    [Designable]
    [DisplayName2("OPC-UA Trust List Masks")]
    [Flags]
    public enum UATrustListMasks
    {
        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// No fields are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("No fields are provided.")]
        [DisplayName2("None")]
        None = 0,

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// The Trusted Certificates are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("The Trusted Certificates are provided.")]
        [DisplayName2("Trusted Certificates")]
        TrustedCertificates = 0x0001,

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// The Trusted CRLs are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("The Trusted CRLs are provided.")]
        [DisplayName2("Trusted CRLs")]
        TrustedCrls = 0x0002,

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// The Issuer Certificates are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("The Issuer Certificates are provided.")]
        [DisplayName2("Issuer Certificates")]
        IssuerCertificates = 0x0004,

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// The Issuer CRLs are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("The Issuer CRLs are provided.")]
        [DisplayName2("Issuer CRLs")]
        IssuerCrls = 0x0008,

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// All fields are provided.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------

        [Description("All fields are provided.")]
        [DisplayName2("All")]
        All = TrustedCertificates | TrustedCrls | IssuerCertificates | IssuerCrls,
    }
}
