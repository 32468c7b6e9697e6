using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// Interface for non-serializable internal implementation of token information.
    /// </summary>
    [ContractClassFor(typeof(_UserIdentity))]
    internal abstract class _UserIdentityContract : _UserIdentity
    {
        #region Property implementations

        /// <summary>
        /// Returns a string that represents the user identity, for user display and information purposes.
        /// Used mainly for tooltips and other debugging purposes.
        /// </summary>
        /// <value>A string that represents the item identification, for user display purposes.</value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets an informal (special) name of a network security object.
        /// </summary>
        /// <value>The informal name.</value>
        /// <remarks>
        /// <para>
        /// Some standard special user identities
        /// will reply with non-<b>null</b> <b>StandardName</b> value, with the <b>Equality</b>
        /// implementation used to compare the standard names.
        /// </para>
        /// <para>
        /// User-defined network security objects are free to set any value. Only values uniquely
        /// identifying a user are suitable for meaningful use of this property.
        /// </para>
        /// <para>
        /// If the object gets serialized, but a non-<b>null</b> value of <b>StandardName</b> is
        /// encountered during serialization, an exception leading to abortion of the
        /// serialization is raised (since the serialization would not produce reliable results).
        /// </para>
        /// </remarks>
        public abstract string StandardName { get; set; }

        /// <summary>
        /// Gets the <see cref="AnonymousTokenInfo"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="AnonymousTokenInfo"/> object.
        /// </value>
        public AnonymousTokenInfo AnonymousTokenInfo { get { ContractUtils.EnsuresNotNullResult<AnonymousTokenInfo>(); return default(AnonymousTokenInfo); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        /// <summary>
        /// Gets the <see cref="KerberosTokenInfo"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="KerberosTokenInfo"/> object.
        /// </value>
        public KerberosTokenInfo KerberosTokenInfo { get { ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>(); return default(KerberosTokenInfo); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        /// <summary>
        /// Gets the <see cref="UserNameTokenInfo"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="UserNameTokenInfo"/> object.
        /// </value>
        public UserNameTokenInfo UserNameTokenInfo { get { ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>(); return default(UserNameTokenInfo); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        /// <summary>
        /// Gets the <see cref="X509CertificateTokenInfo"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="X509CertificateTokenInfo"/> object.
        /// </value>
        public X509CertificateTokenInfo X509CertificateTokenInfo { get { ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>(); return default(X509CertificateTokenInfo); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        #endregion

        #region Method implementations

        /// <summary>
        /// Forwards the interface member to Object.GetType.
        /// </summary>
        Type _UserIdentity.GetType()
        {
            // Returns the concrete runtime type of the implementation.
            return this.GetType();
        }

        #endregion
    }
}
