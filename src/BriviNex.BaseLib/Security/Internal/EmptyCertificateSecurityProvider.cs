using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Empty certificate security provider.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EmptyCertificateSecurityProvider : ICertificateSecurityProvider
    {
        /// <summary>
        /// The singleton instance of this class.
        /// </summary>
        [NotNull]
        public static readonly EmptyCertificateSecurityProvider Instance = new EmptyCertificateSecurityProvider();

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(GetCertificatesInput input)
        {
            // Arguments are still checked, so this provider fails on bad input the same way the
            // others do.
            Always.RequiresNotNull(input, nameof(input));

            // Not handled
            return null;
        }

        /// <summary>
        /// Selects a local certificate given the sender.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="target">The associated target.</param>
        /// <param name="localCertificates">The local certificates.</param>
        /// <param name="remoteCertificate">The remote certificate.</param>
        /// <param name="acceptableIssuers">The acceptable issuers.</param>
        /// <returns>The selected local certificate.</returns>
        public IPkiCertificate SelectLocalCertificate(object? sender, object target,
            PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate, string[]? acceptableIssuers)
        {
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(target, nameof(target));
            Always.RequiresNullOrAllNotNull(localCertificates, nameof(localCertificates));
            Always.RequiresNullOrAllNotNull(acceptableIssuers, nameof(acceptableIssuers));

            // Null also means "not handled" here.
            return null; // Not handled
        }

        /// <summary>
        /// Validates a remote certificate.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><see langword="true" /> if validation was successful.</returns>
        public bool ValidateRemoteCertificate(ValidateCertificateInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // False rejects the certificate. Inside a compositor, false lets another provider
            // decide, since any single true is enough there.
            return false; // Not handled
        }
    }
}
