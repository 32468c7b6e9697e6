/*
 * Combines several certificate password providers into one that asks each of them in list order
 * for a password. The first password that is not null is the result.
 */
#nullable enable
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk
{
    #region Type 'CompositeCertificatePasswordProvider'

    /// <summary>
    /// Composite certificate password provider.
    /// </summary>
    internal class CompositeCertificatePasswordProvider : ICertificatePasswordProvider
    {
        #region Public Methods

        /// <summary>
        /// Gets the password for the private key associated with the specified certificate identifier.
        /// </summary>
        [CanBeNull]
        public string GetPassword([NotNull] CertificateIdentifier certificateIdentifier)
        {
            // Select is lazy, so FirstOrDefault stops at the first non-null password and later
            // providers are not asked. An empty string counts as a found password. With an empty
            // list, or when every provider returns null, the result is null.
            return _certificatePasswordProviderList.Select(provider => provider.GetPassword(certificateIdentifier)).FirstOrDefault(password => password is not null);
        }

        #endregion

        #region Constructor

        public CompositeCertificatePasswordProvider([ItemNotNull, NotNull] List<ICertificatePasswordProvider> certificatePasswordProviderList)
        {
            // The caller's list is stored by reference, so later changes to it change which
            // providers are asked.
            this._certificatePasswordProviderList = certificatePasswordProviderList;
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private readonly List<ICertificatePasswordProvider> _certificatePasswordProviderList;

        #endregion
    }

    #endregion
}
